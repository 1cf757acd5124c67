/*
 * Read-only log queries. Each method passes the caller's value array to DataStructure.getDataTable
 * under a fixed select name and returns the resulting table. The quarter, month, week, user-month,
 * user-week and special-plan variants differ only in that name, so the array must fit each name's
 * parameter list. getSystemLog reads by plan id instead.
 */
using System.Data;
using DAL;
using Utility;

namespace BLL
{
    /// <summary>
    /// 系统日志
    /// </summary>
    public class SystemLog
    {
        private DAL.DataStructure dllDataStructure = new DataStructure();
      
        #region 查询
        /// <summary>
        /// 获得审核通过的季度计划的创建信息
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
       public DataTable getQuarterPlanTrueLog(object[] _value)
       {
           // The same one-call pattern is used by every method here, and no state is kept between
           // calls.
           string sql = "Select_SystemLogQuarterTrueLog";

           return dllDataStructure.getDataTable(sql, _value);
       }
        /// <summary>
        /// 获得审核通过的月计划的创建信息
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getMonthPlanTrueLog(object[] _value)
        {
            string sql = "Select_SystemLogMonthTrueLog";

            return dllDataStructure.getDataTable(sql, _value);
        }
        /// <summary>
        /// 获得审核通过的周计划的创建信息
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getWeekPlanTrueLog(object[] _value)
        {
            string sql = "Select_SystemLogWeekTrueLog";

            return dllDataStructure.getDataTable(sql, _value);
        }

        /// <summary>
        /// 获得审核通过的月计划的创建信息
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getUserMonthPlanTrueLog(object[] _value)
        {
            // The only difference from getMonthPlanTrueLog is the name,
            // Select_SystemLogUserMonthTrueLog, even though both share the same summary.
            string sql = "Select_SystemLogUserMonthTrueLog";

            return dllDataStructure.getDataTable(sql, _value);
        }

        /// <summary>
        /// 获得审核通过的周计划的创建信息
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getUserWeekPlanTrueLog(object[] _value)
        {
            // The only difference from getWeekPlanTrueLog is the name,
            // Select_SystemLogUserWeekTrueLog.
            string sql = "Select_SystemLogUserWeekTrueLog";

            return dllDataStructure.getDataTable(sql, _value);
        }
        /// <summary>
        /// 获得审核通过的专项计划的创建信息
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getSpecialPlanTrueLog(object[] _value)
        {
            string sql = "Select_SystemLogSpecialPlanTrueLog";
            return dllDataStructure.getDataTable(sql, _value);
        }
        public DataTable getSystemLog(object[] _value)
        {
            // The array must carry the plan id that Select_SystemLogByPlanId is keyed on.
            string sql = "Select_SystemLogByPlanId";
            return dllDataStructure.getDataTable(sql, _value);
        }
        #endregion
    }
}
