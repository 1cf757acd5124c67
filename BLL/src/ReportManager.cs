/*
 * Runs report and filter stored procedures and hands their results back as ADO.NET data. Every
 * method follows the same path: it builds a SqlParameter array from its arguments, then passes
 * DAL.SqlHelper.getConn, CommandType.StoredProcedure, the procedure name and the array to
 * DAL.SqlHelper.ExecuteDataset. The period reports take one int date value. The manager filters
 * take an int start and end plus a string of department or center names. The handover queries
 * return only the first table. No method keeps state between calls, so they can be called in any
 * order.
 */
using System.Data.SqlClient;
using System.Data;
using Utility;

namespace BLL
{
    public class ReportManager
    {
        private DAL.DataStructure dllDataStructure = new DAL.DataStructure();

        public DataSet getMonthReport(int _monthDate)
        {
            string sqlQuery = "Report_MonthReport";

            // _monthDate is an int variable, not the constant 0, so C# picks the
            // SqlParameter(string, object) overload, and SqlClient infers an Int32 type from the
            // boxed value.
            SqlParameter[] paras = new SqlParameter[]
            {
                 new SqlParameter("@MonthDate", _monthDate)
            };

            // A connection comes from getConn on each call. Every result set the procedure returns
            // stays in the DataSet, so callers choose which table to read.
            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras);
        }
        public DataSet getQuarterReport(int _quarterDate)
        {
            string sqlQuery = "Report_QuarterReport";

            SqlParameter[] paras = new SqlParameter[]
            {
                 new SqlParameter("@QuarterDate", _quarterDate)
            };

            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras);
        }
        public DataSet getWeekReport(int _weekDate)
        {
            string sqlQuery = "Report_WeekReport";

            SqlParameter[] paras = new SqlParameter[]
            {
                 new SqlParameter("@WeekDate", _weekDate)
            };

            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras);
        }
        #region 经理筛选查询
        /// <summary>
        /// Nothing checks the range, so a start later than the end reaches the procedure unchanged.
        /// DepartmentNames is also passed unchanged, and any splitting of it happens inside
        /// MonthPlanDepartment. If it is null, the parameter's Value is null, which SqlClient
        /// treats as not supplied: the procedure's default then applies, or the call fails if it
        /// has none.
        /// </summary>
        public DataSet getMonthDepartmentByDepartmentNames(int MonthDateStart, int MonthDateEnd, string DepartmentNames)
        {
            string sqlQuery = "MonthPlanDepartment";//sql存储过程
            SqlParameter[] paras = new SqlParameter[]//定义数据库参数列表的变量
            {
                 new SqlParameter("@MonthDateStart", MonthDateStart),//依次为数据库参数赋值
                 new SqlParameter("@MonthDateEnd", MonthDateEnd),//依次为数据库参数赋值      
                 new SqlParameter("@DepartmentNames", DepartmentNames)//依次为数据库参数赋值 
                 
            };
            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras);//执行sql操作
        }
        /// <summary>
        /// This takes the same three parameters as getMonthDepartmentByDepartmentNames but runs
        /// UserMonthPlanDepartment, so the rows come from that procedure instead.
        /// </summary>
        public DataSet getUserMonthDepartmentByDepartmentNames(int MonthDateStart, int MonthDateEnd, string DepartmentNames)
        {
            string sqlQuery = "UserMonthPlanDepartment";
            SqlParameter[] paras = new SqlParameter[]
            {
                 new SqlParameter("@MonthDateStart", MonthDateStart),
                 new SqlParameter("@MonthDateEnd", MonthDateEnd),  
                 new SqlParameter("@DepartmentNames", DepartmentNames) 
                 
            };
            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras);
        }
        public DataSet getMonthDepartmentByCenterNames(int MonthDateStart, int MonthDateEnd, string CenterNames)
        {
            string sqlQuery = "MonthPlanDepartmentCenter";//sql存储过程
            SqlParameter[] paras = new SqlParameter[]//定义数据库参数列表的变量
            {
                 new SqlParameter("@MonthDateStart", MonthDateStart),//依次为数据库参数赋值
                 new SqlParameter("@MonthDateEnd", MonthDateEnd),//依次为数据库参数赋值      
                 new SqlParameter("@CenterNames", CenterNames)//依次为数据库参数赋值 
                 
            };
            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras);//执行sql操作
        }
        /// <summary>
        /// This is the user-level center filter, with the same three parameters sent to
        /// UserMonthPlanDepartmentCenter.
        /// </summary>
        public DataSet getUserMonthDepartmentByCenterNames(int MonthDateStart, int MonthDateEnd, string CenterNames)
        {
            string sqlQuery = "UserMonthPlanDepartmentCenter";
            SqlParameter[] paras = new SqlParameter[]
            {
                 new SqlParameter("@MonthDateStart", MonthDateStart),
                 new SqlParameter("@MonthDateEnd", MonthDateEnd),  
                 new SqlParameter("@CenterNames", CenterNames) 
                 
            };
            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras);
        }
        /// <summary>
        /// It sends the same procedure and the same three parameters as
        /// getMonthDepartmentByDepartmentNames. For equal arguments the two calls reach the
        /// database in the same way, and any difference in rows comes only from the DepartmentNames
        /// the caller passes.
        /// </summary>
        public DataSet getMonthDepartmentAll(int MonthDateStart, int MonthDateEnd, string DepartmentNames)
        {
            string sqlQuery = "MonthPlanDepartment";
            SqlParameter[] paras = new SqlParameter[]
            {
                 new SqlParameter("@MonthDateStart", MonthDateStart),
                 new SqlParameter("@MonthDateEnd", MonthDateEnd),  
                 new SqlParameter("@DepartmentNames", DepartmentNames) 
                 
            };
            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras);
        }
        /// <summary>
        /// It sends the same procedure and parameters as getMonthDepartmentByCenterNames, so the
        /// CenterNames value alone decides the rows returned.
        /// </summary>
        public DataSet getMonthCenterAll(int MonthDateStart, int MonthDateEnd, string CenterNames)
        {
            string sqlQuery = "MonthPlanDepartmentCenter";
            SqlParameter[] paras = new SqlParameter[]
            {
                 new SqlParameter("@MonthDateStart", MonthDateStart),
                 new SqlParameter("@MonthDateEnd", MonthDateEnd),  
                 new SqlParameter("@CenterNames", CenterNames) 
                 
            };
            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras);
        }
        public DataSet getWeekDepartmentByDepartmentNames(int WeekDateStart, int WeekDateEnd, string DepartmentNames)
        {
            string sqlQuery = "WeekPlanDepartment";//sql存储过程
            SqlParameter[] paras = new SqlParameter[]//定义数据库参数列表的变量
            {
                 new SqlParameter("@WeekDateStart", WeekDateStart),//依次为数据库参数赋值
                 new SqlParameter("@WeekDateEnd", WeekDateEnd),//依次为数据库参数赋值      
                 new SqlParameter("@DepartmentNames", DepartmentNames)//依次为数据库参数赋值 
                 
            };
            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras);//执行sql操作
        }
        /// <summary>
        /// This is the user-level week filter by department names, sent to UserWeekPlanDepartment.
        /// </summary>
        public DataSet getUserWeekDepartmentByDepartmentNames(int WeekDateStart, int WeekDateEnd, string DepartmentNames)
        {
            string sqlQuery = "UserWeekPlanDepartment";
            SqlParameter[] paras = new SqlParameter[]
            {
                 new SqlParameter("@WeekDateStart", WeekDateStart),
                 new SqlParameter("@WeekDateEnd", WeekDateEnd),  
                 new SqlParameter("@DepartmentNames", DepartmentNames) 
                 
            };
            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras);
        }
        public DataSet getWeekDepartmentByCenterNames(int WeekDateStart, int WeekDateEnd, string CenterNames)
        {
            string sqlQuery = "WeekPlanDepartmentCenter";//sql存储过程
            SqlParameter[] paras = new SqlParameter[]//定义数据库参数列表的变量
            {
                 new SqlParameter("@WeekDateStart", WeekDateStart),//依次为数据库参数赋值
                 new SqlParameter("@WeekDateEnd", WeekDateEnd),//依次为数据库参数赋值      
                 new SqlParameter("@CenterNames", CenterNames)//依次为数据库参数赋值 
                 
            };
            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras);//执行sql操作
        }
        /// <summary>
        /// This is the user-level week filter by center names, sent to
        /// UserWeekPlanDepartmentCenter.
        /// </summary>
        public DataSet getUserWeekDepartmentByCenterNames(int WeekDateStart, int WeekDateEnd, string CenterNames)
        {
            string sqlQuery = "UserWeekPlanDepartmentCenter";
            SqlParameter[] paras = new SqlParameter[]
            {
                 new SqlParameter("@WeekDateStart", WeekDateStart),
                 new SqlParameter("@WeekDateEnd", WeekDateEnd),  
                 new SqlParameter("@CenterNames", CenterNames) 
                 
            };
            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras);
        }
        /// <summary>
        /// It uses the same procedure and parameters as getWeekDepartmentByDepartmentNames.
        /// </summary>
        public DataSet getWeekDepartmentAll(int WeekDateStart, int WeekDateEnd, string DepartmentNames)
        {
            string sqlQuery = "WeekPlanDepartment";
            SqlParameter[] paras = new SqlParameter[]
            {
                 new SqlParameter("@WeekDateStart", WeekDateStart),
                 new SqlParameter("@WeekDateEnd", WeekDateEnd),  
                 new SqlParameter("@DepartmentNames", DepartmentNames) 
                 
            };
            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras);
        }
        /// <summary>
        /// It uses the same procedure and parameters as getWeekDepartmentByCenterNames.
        /// </summary>
        public DataSet getWeekCenterAll(int WeekDateStart, int WeekDateEnd, string CenterNames)
        {
            string sqlQuery = "WeekPlanDepartmentCenter";
            SqlParameter[] paras = new SqlParameter[]
            {
                 new SqlParameter("@WeekDateStart", WeekDateStart),
                 new SqlParameter("@WeekDateEnd", WeekDateEnd),  
                 new SqlParameter("@CenterNames", CenterNames) 
                 
            };
            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras);
        }
        #endregion

        #region 交接筛选查询
        /// <summary>
        /// Only Tables[0] of the DataSet is returned, so any further result sets from
        /// SelectMonthHandShake are dropped. A DataSet with no tables makes the indexer throw; it
        /// does not return an empty table.
        /// </summary>
        public DataTable getMonthHandShake(int _monthDate)
        {
            string sqlQuery = "SelectMonthHandShake";

            SqlParameter[] paras = new SqlParameter[]
            {
                 new SqlParameter("@MonthDate", _monthDate)
            };

            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras).Tables[0];
        }

        /// <summary>
        /// This is the week counterpart of getMonthHandShake, with the same first-table-only rule
        /// and the same throw when no table comes back.
        /// </summary>
        public DataTable getWeekHandShake(int _weekDate)
        {
            string sqlQuery = "SelectWeekHandShake";

            SqlParameter[] paras = new SqlParameter[]
            {
                 new SqlParameter("@WeekDate", _weekDate)
            };

            return DAL.SqlHelper.ExecuteDataset(DAL.SqlHelper.getConn(), CommandType.StoredProcedure, sqlQuery, paras).Tables[0];
        }
        #endregion

    }
}
