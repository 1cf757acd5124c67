/*
 * Reads and writes monthly work summaries through stored procedures run by a DataStructure
 * instance. get chooses a month-and-department query only for that exact field pair. add, the two
 * attachment updates, editMonthSummary and GetSummaryById each use one fixed procedure name and
 * pass the caller's array straight through.
 */
using System.Data;
using System.Data.SqlClient;
using DAL;
namespace BLL
{
    public class MonthSummary
    {
        private DataStructure dllDataStructure = new DataStructure();
        /// <summary>
        /// Only MonthDate and Department are compared in this class, and only by get.
        /// </summary>
        public enum field { MonthDate, PreMonthSummary, MonthSummary, Sponsor, SponsorId, AttachmentPath, Department }

        /// <summary>
        /// 摘要：获取月度工作小结
        /// </summary>
        /// <param name="_field1">按月去查询</param>
        /// <param name="_field2">按月份和部门去查询</param>
        /// <param name="_value">对应随field动态变化的参数数组</param>
        /// <returns> MonthDate,PreMonthSummary,MonthDate</returns>
        public DataTable get(string _field1, string _field2, object[] _value)
        {
            string sSql = "Select_MonthSummary";
            // Both names must match in this order; otherwise plain Select_MonthSummary runs with
            // the same array. A null field throws at ToString.
            if (_field1.ToString() == "MonthDate" && _field2.ToString() == "Department")
            {
                sSql += "ByMonthDateAndDepartment";
            }
            return dllDataStructure.getDataTable(sSql, _value);
        }

        /// <summary>
        /// 增加月度小结
        /// </summary>
        /// <param name="_value">月份,上月小结,月小结,发起人,发起人Id</param>
        /// <returns>1 增加成功，0 增加失败</returns>
        public int add(object[] _value)
        {
            string sSql = "Insert_PreMonthSummary";//注意，此处增加工作小结是上月初增加
            int resultValue = dllDataStructure.getAffectRows(sSql, _value);//返回增加成功条数  
            return resultValue;
        }

        /// <summary>
        /// 上传附件
        /// </summary>
        /// <param name="_value">附件位置,发起人Id</param>
        /// <returns>1成功，0失败</returns>
        public int editAttachmentPath(object[] _value)
        {
            // This and editPreAttachmentPath differ only in the procedure they run; both take the
            // path followed by an id.
            string sSql = "Update_MonthSummaryAttachmentPathById";
            return dllDataStructure.getAffectRows(sSql, _value);
        }
        /// <summary>
        /// 上传附件
        /// </summary>
        /// <param name="_value">附件位置,当前小结Id</param>
        /// <returns>1成功，0失败</returns>
        public int editPreAttachmentPath(object[] _value)
        {
            string sSql = "Update_MonthSummaryPreAttachmentPathById";
            return dllDataStructure.getAffectRows(sSql, _value);
        }

        /// <summary>
        /// 编辑月度小结
        /// </summary>
        /// <param name="_value">月度小结对应的参数数组</param>
        /// <returns>1成功，0失败</returns>
        public int editMonthSummary(object[] _value)
        {
            // The array must match the update procedure's parameters, since it reaches the
            // procedure unchanged.
            string sSql = "Update_MonthSummaryById";
            return dllDataStructure.getAffectRows(sSql, _value);
        }

        /// <summary>
        /// 根据编号得到月度工作小结
        /// </summary>
        /// <param name="_value">月度小结对应的参数数组</param>
        /// <returns>返回当前月度工作本身，上月小结和附件名称以及路径等 PreMonthSummary,CurrMonthSummary,AttachmentPath</returns>
        public DataTable GetSummaryById(object[] _value)
        {
            string sSql = "Select_MonthSummaryById";
            return dllDataStructure.getDataTable(sSql, _value);
        }
    }
}
