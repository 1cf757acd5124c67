/*
 * Strategic plan operations built on DataStructure. Add and delete each have a single-array form
 * and a list form that sends the whole batch in one call. Reads and deletes extend their base name
 * according to the field string. Update always uses the by-id name, so its values must fit the
 * parameters of Update_StrategicPlanByStrategicPlanId.
 */
using System.Collections.Generic;
using System.Data;
using IFactory;
using DAL;
using Utility;

namespace BLL
{
    /// <summary>
    /// 年度重点工作管理表
    /// </summary>
    public class StrategicPlanMgr
    {
        private DAL.DataStructure dllDataStructure = new DAL.DataStructure();
        /// <summary>
        /// The member names include the field strings tested below, StrategicPlanDate and
        /// StrategicPlanId.
        /// </summary>
        public enum field
        {
            StrategicPlanId,
            StrategicPlanDate,
            StrategicPlanSortId,
            StrategicPlanYear,
            CreateDate,
            StartTime,
            CompleteTime,
            WorkItem,
            MasterDepartment,
            MasterPeople,
            IsDelete
        }
        #region 添加
        public int add(object[] _value)
        {
            string sql = "Insert_StrategicPlan";

            return dllDataStructure.getAffectRows(sql, _value);
        }
        /// <summary>
        /// This uses the same name as add. The only difference is the call: the whole list goes to
        /// getAffectRowsWithTransaction in one step instead of one array going to getAffectRows.
        /// </summary>
        public int addWithTransaction(List<object[]> _valueList)
        {
            string sql = "Insert_StrategicPlan";

            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }
        #endregion

        #region 查询

        /// <summary>
        /// "StrategicPlanDate" gives Select_StrategicPlanByStrategicPlanDate, and "StrategicPlanId"
        /// gives Select_StrategicPlanByStrategicPlanId. Any other field runs plain
        /// Select_StrategicPlan with the same values.
        /// </summary>
        public DataTable get(string _field, object[] _value)
        {
            string sql = "Select_StrategicPlan";
            if (_field == "StrategicPlanDate")
            {
                sql += "ByStrategicPlanDate";
            }
            if (_field == "StrategicPlanId")
            {
                sql += "ByStrategicPlanId";
            }
            return dllDataStructure.getDataTable(sql, _value);
        }
        #endregion

        #region 删除

        /// <summary>
        /// "StrategicPlanId" gives Del_StrategicPlanByStrategicPlanId, and the whole list is sent
        /// in one call.
        /// </summary>
        public int delWithTransaction(string _field, List<object[]> _valueList)
        {
            string sql = "Del_StrategicPlan";

            if (_field == "StrategicPlanId")
            {
                sql += "ByStrategicPlanId";
            }

            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }
        #endregion


        #region 编辑

        public int Update(object[] _value)
        {
            string sql = "Update_StrategicPlanByStrategicPlanId";

            return dllDataStructure.getAffectRows(sql, _value);
        }


        /// <summary>
        /// This is the single-array twin of delWithTransaction, with the same naming rule, placed
        /// in the edit region.
        /// </summary>
        public int del(string _field, object[] _value)
        {
            string sql = "Del_StrategicPlan";
            if (_field == "StrategicPlanId")
            {
                sql += "ByStrategicPlanId";
            }
            return dllDataStructure.getAffectRows(sql, _value);
        }
        #endregion


    }
}
