/*
 * Serves month periods: each month has an id, name, quarter, year and start and end days. Every
 * query or update goes through a stored procedure run by a DataStructure instance, with the name
 * often extended by a suffix chosen from field-name strings. Several helpers turn a query result
 * into a simple value: getPreMonthDate returns an id or 0, IsEditMonthSummary returns a bool from
 * the row count, and getMonthDateStart formats a date. getMonthDateStart calls this class's own
 * get with the Month_Id field, so changing that suffix logic changes its result too.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DAL;
using IFactory;
namespace BLL
{
   public class MonthDateManager : IBussinessLogic
    {
        private DataStructure dllDataStructure = new DataStructure();
        /// <summary>
        /// Member names are the field strings the methods compare against; getMonthDateStart also
        /// passes field.Month_Id.ToString() to get.
        /// </summary>
        public enum field { Month_Id, MonthName, QuarterName, MonthYear, MonthStartDay, MonthEndDay }

        /// <summary>
        /// 摘要：增加内容
        /// </summary>
        /// <param name="_value">对应参数数组</param>
        /// <returns>1 完成增加，-1 未增加</returns>
        public int add(object[] _value)
        {
            string sSql = "Insert_MonthDate";
            int resultValue = dllDataStructure.getAffectRows(sSql, _value);//返回增加成功条数  
            return resultValue;
        }

        /// <summary>
        /// 摘要：根据编号删除当前数据
        /// </summary>
        /// <param name="_value">对应‘编号’的参数数组</param>
        /// <returns>1 删除成功， -1 删除失败，  -1 出错</returns>
        public int del(string _field, object[] _value)
        {
            string sSql = "Del_MonthDate";
            // Any field other than "Month_Id" runs plain Del_MonthDate.
            if (_field == "Month_Id")
            {
                sSql += "ByMonth_Id";
            }
            return dllDataStructure.getAffectRows(sSql, _value);
        }

        /// <summary>
        /// 摘要：编辑当前数据
        /// </summary>
        /// <param name="_value">对应参数的数组</param>
        /// <returns>1更新成功， -1 更新失败</returns>
        public int edit(string _field, object[] _value)
        {
            string sSql = "Update_MonthDate";
            if (_field == "Month_Id")
            {
                sSql += "ByMonth_Id";
            }
            return dllDataStructure.getAffectRows(sSql, _value);
        }

        /// <summary>
        /// 摘要：按Id查询月份
        /// </summary>
        /// <returns>月份数据表</returns>
        public DataTable getbyid(object[] _value)
        {
            // The name has no By part, unlike the Month_Id branch of get, so this runs a separate
            // procedure.
            string sSql = "Select_MonthDateMonth_Id";
            return dllDataStructure.getDataTable(sSql,_value);
        }

        /// <summary>
        /// 摘要：查询月份信息
        /// </summary>
        /// <returns>月份数据表</returns>
        public DataTable get()
        {
            string sSql = "Select_MonthDate";
            return dllDataStructure.getDataTable(sSql);
        }

        /// <summary>
        /// 摘要：根据条件选择查询视图
        /// </summary>
        /// <param name="_field">对应视图查询条件</param>
        /// <param name="_value">对应视图查询转入参数数组</param>
        /// <returns>根据条件查询视图视图</returns>
       public DataTable get(string _field, object[] _value)//按项目ID查询
        {
            string sSql = "Select_MonthDate";
            // The four names are distinct, so at most one suffix is added. For example,
            // "MonthYear" gives Select_MonthDateByMonthYear; anything else queries
            // Select_MonthDate with the parameters.
            if (_field == "Month_Id")
            {
                sSql += "ByMonth_Id";
            }
            if (_field == "MonthName")
            {
                sSql += "ByMonthName";
            }
            if (_field == "QuarterName")
            {
                sSql += "ByQuarterName";
            }
            if (_field == "MonthYear")
            {
                sSql += "ByMonthYear";
            }
            return dllDataStructure.getDataTable(sSql, _value);
        }

       /// <summary>
        /// 获取月份信息（按照年份和筛选）
       /// </summary>
       /// <param name="_field1">对应视图查询条件</param>
       /// <param name="_field2">对应视图查询对象</param>
       /// <param name="_value">对应视图查询转入参数数组</param>
       /// <returns>根据年份筛选后的月份信息数据表</returns>
        public DataTable getMonthDate(string _field1, string _field2, object[] _value)
       {
           string sSql = "Select_MonthDate";
           // Only the ordered pair MonthYear then QuarterName adds a suffix; other pairs run
           // Select_MonthDate with the array.
           if (_field1 == "MonthYear" && _field2 == "QuarterName")
           {
               sSql += "ByMonthYearAndQuarterName";
           }
           return dllDataStructure.getDataTable(sSql, _value);
       }

       /// <summary>
       /// 获取月份列
       /// </summary>
       /// <returns>月份列表</returns>
       public DataTable getMonthDate()
       {
           // The procedure is called without parameters, unlike the three-argument get that uses
           // the same name with an array.
           string sSql = "Select_MonthDateByMonthStartDayAndMonthEndDay";
           return dllDataStructure.getDataTable(sSql);
       }

       /// <summary>
       /// 根据参数获取月日期
       /// </summary>
       /// <param name="_startfield">开始日期</param>
       /// <param name="_endfield">结束日期</param>
       /// <param name="_value">输入参数</param>
       /// <returns>月日期数据表</returns>
       public DataTable get(string _startfield, string _endfield ,object[] _value)
       {
           string sSql = "Select_MonthDate";
           // With "MonthStartDay" and "MonthEndDay" in that order this runs the same procedure as
           // getMonthDate() but with parameters; any other pair queries Select_MonthDate.
           if (_startfield == "MonthStartDay" && _endfield == "MonthEndDay")
           {
               sSql += "ByMonthStartDayAndMonthEndDay";
           }
           return dllDataStructure.getDataTable(sSql, _value);
       }

       /// <summary>
       /// 摘要：获取上一个月编号
       /// </summary>
       /// <param name="_value">日期value</param>
       /// <returns>Month</returns>
       public int getPreMonthDate(object[] _value)
       {
           string sSql = "Select_PreMonthDate";
           DataTable dt = dllDataStructure.getDataTable(sSql, _value);
           if (dt.Rows.Count > 0)
           {
              // Reads Month_Id from the first row only; a non-numeric or DBNull value, which
              // becomes an empty string, makes Convert.ToInt32 throw FormatException. No rows
              // gives 0.
              return Convert.ToInt32(dt.Rows[0]["Month_Id"].ToString());
           }
           else
               return 0;
       }

       /// <summary>
       /// 摘要：当前月份是否能填写月度工作小结
       /// </summary>
       /// <param name="_value">日期value</param>
       /// <returns>Month</returns>
       public bool IsEditMonthSummary(object[] _value)
       {
           string sSql = "Select_IsEditMonthSummaryByDate";
           // The result only reflects whether the procedure returned any row for the given date.
           DataTable dt = dllDataStructure.getDataTable(sSql, _value);
           if (dt.Rows.Count > 0)
           {
               return true;
           }
           else
               return false;
       }

        /// <summary>
        /// 摘要：判断数据存在
        /// </summary>
        /// <param name="_id">判断数据存在的参数</param>
        /// <returns>1 证明存在,  -1 证明不存在, 2 证明执行存储过程时报错</returns>
        public int isExist(int _id)
        {
            return -1;
        }

        /// <summary>
        /// 按开始时间和结束时间获取月份数据表
        /// </summary>
        /// <param name="_value">开始时间和结束时间</param>
        /// <returns>月份数据表</returns>
        public DataTable getMonthDateByStartDateEndDate(object[] _value)
        {
            string sSql = "Select_MonthDateByStartDateEndDate";
            return dllDataStructure.getDataTable(sSql, _value);
        }

        /// <summary>
        /// 摘要：根据月份编号查询结束时间
        /// </summary>
        /// <param name="_value">参数value,月份编号</param>
        /// <returns>月份编号对应的结束时间</returns>
        public string getMonthDateStart(object[] _value)
        {
            // Goes through get with Month_Id, so the lookup runs Select_MonthDateByMonth_Id.
            DataTable dt = get(field.Month_Id.ToString(), _value);
            if (dt.Rows.Count > 0)
            {
                // Returns the first row's MonthEndDay formatted with the current culture's short
                // date pattern. When no month matches, today's date is returned instead, so the
                // string alone does not show whether the id was found.
                return Convert.ToDateTime(dt.Rows[0]["MonthEndDay"]).ToShortDateString();
            }
            else
            {
                return DateTime.Now.ToShortDateString();
            }
        }
    }
}
