/*
 * Reads and updates personal month summaries by sending fixed or suffix-built command names, with
 * caller-supplied values, to a private DataStructure. Most methods use one fixed command, and only
 * get chooses its name from the two field strings. Nothing is cached between calls.
 */
using System.Data;
using DAL;

namespace BLL
{
    /// <summary>
    /// 个人月总结管理类
    /// </summary>
    public class UserMonthSummary
    {
        /// <summary>
        /// Shared by all methods for every read and write.
        /// </summary>
        private DataStructure dllDataStructure = new DataStructure();
        /// <summary>
        /// 月总结基本信息字段
        /// </summary>
        public enum field
        {
            MonthDate,//月总结日期
            PreMonthSummary,//上月总结
            MonthSummary,//本月总结
            Sponsor,//发起人
            SponsorId,//发起人编号
            AttachmentPath,//附件路径
            Department,//部门
        }

        /// <summary>
        /// 按条件查询
        /// </summary>
        /// <param name="_field1">字段1</param>
        /// <param name="_field2">字段2</param>
        /// <param name="_value">字段值</param>
        /// <returns></returns>
        public DataTable get(string _field1, string _field2, object[] _value)
        {
            string _comName = "Select_UserMonthSummary";
            // Both field strings must match, in this order, to add ByMonthDateAndDepartment;
            // swapped or partial matches fall back to Select_UserMonthSummary. Calling ToString()
            // on a null _field1 throws NullReferenceException, and a null _field2 also throws once
            // _field1 has matched, because && then evaluates it.
            if (_field1.ToString()==field.MonthDate.ToString() && _field2.ToString() == field.Department.ToString())
            {
                _comName += "ByMonthDateAndDepartment";
            }
            return dllDataStructure.getDataTable(_comName, _value);
        }
        /// <summary>
        /// 当日第一次登录且当月无总结的情况下，添加上月总结
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int add(object[] _value)
        {
            // No check for an existing summary is made here before the insert command is sent.
            string _comName = "Insert_PreUserMonthSummary";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 修改本月总结附件
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editAttachmentPath(object[] _value)
        {
            string _comName = "Update_UserMonthSummaryAttachmentPathById";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 修改上月总结附件
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editPreAttachmentPath(object[] _value)
        {
            // Uses a separate command from editAttachmentPath. Both forward the caller's array
            // unchanged.
            string _comName = "Update_UserMonthSummaryPreAttachmentPathById";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 修改月总结
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editMonthSummary(object[] _value)
        {
            string _comName = "Update_UserMonthSummaryById";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 获取个人的总结
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable GetSummaryById(object[] _value)
        {
            string _comName = "Select_UserMonthSummaryById";
            return dllDataStructure.getDataTable(_comName, _value);
        }
    }
}
