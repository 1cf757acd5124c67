/*
 * Week-calendar rows are read and written by turning each call into a command name and handing
 * that name, with the caller's values, to a private DataStructure, which returns either an
 * affected-row count or a DataTable. Each filtered method starts from a base name such as
 * Select_WeekDate. It then appends a suffix chosen by comparing the field string with a member
 * name of the nested field enum. Two helpers read back a single value: getPreWeekDate takes
 * Week_Id from the first row, and getWeekDateStart reuses get to format a date. WeekPlanofManager
 * calls getWeekDateStart when it needs a date for its sort lookup.
 */
using IFactory;
using Model;
using System;
using System.Data;
using System.Linq.Expressions;
using DAL;

namespace BLL
{
    public class WeekDateManager : IBussinessLogic
    {
        public int add(object[] _value)
        {
            string _func = "Insert_WeekDate";
            return this.dllDataStructure.getAffectRows(_func, _value);
        }

        /// <summary>
        /// A field equal to "Week_Id" gives Del_WeekDateByWeek_Id; any other string, null included,
        /// leaves Del_WeekDate, which is still sent with the same values.
        /// </summary>
        public int del(string _field, object[] _value)
        {
            string _func = "Del_WeekDate";
            if (_field == field.Week_Id.ToString())
            {
                _func += "ByWeek_Id";
            }
            return this.dllDataStructure.getAffectRows(_func, _value);
        }

        /// <summary>
        /// Same suffix rule as del: only "Week_Id" selects Update_WeekDateByWeek_Id, and everything
        /// else sends plain Update_WeekDate.
        /// </summary>
        public int edit(string _field, object[] _value)
        {
            string _func = "Update_WeekDate";
            if (_field == field.Week_Id.ToString())
            {
                _func += "ByWeek_Id";
            }
            return this.dllDataStructure.getAffectRows(_func, _value);
        }

        /// <summary>
        /// No field check is made; the by-Week_Id select name is used on every call.
        /// </summary>
        public DataTable getbyid(object[] _value)
        {
            string _func = "Select_WeekDate" + "ByWeek_Id";
            return this.dllDataStructure.getDataTable(_func, _value);
        }

        public DataTable get()
        {
            string _func = "Select_WeekDate";
            return this.dllDataStructure.getDataTable(_func);
        }

        /// <summary>
        /// Matching is exact, case-sensitive string equality against enum names. For example,
        /// "MonthName" gives Select_WeekDateByMonthName, while "monthname" or "WeekStartDay" falls
        /// through to plain Select_WeekDate with the values still passed.
        /// </summary>
        public DataTable get(string _field, object[] _value)
        {
            string _func = "Select_WeekDate";
            if (_field == field.Week_Id.ToString())
            {
                _func += "ByWeek_Id";
            }
            else if (_field == field.WeekName.ToString())
            {
                _func += "ByWeekName";
            }
            else if (_field == field.QuarterName.ToString())
            {
                _func += "ByQuarterName";
            }
            else if (_field == field.MonthName.ToString())
            {
                _func += "ByMonthName";
            }
            else if (_field == field.WeekYear.ToString())
            {
                _func += "ByWeekYear";
            }
            return this.dllDataStructure.getDataTable(_func, _value);
        }
        /// <summary>
        /// Returns a new empty DataTable without contacting the data layer, whatever the arguments.
        /// </summary>
        public DataTable get(string _field1, string _field2, object[] _value)
        {
            return new DataTable();
        }

        /// <summary>
        /// Only the exact order WeekYear, QuarterName, MonthName selects the combined suffix; any
        /// other triple queries Select_WeekDate with the values.
        /// </summary>
        public DataTable getWeekDate(string _field1, string _field2, string _field3, object[] _value)
        {
            string _func = "Select_WeekDate";
            if (_field1 == field.WeekYear.ToString()
                && _field2 == field.QuarterName.ToString()
                && _field3 == field.MonthName.ToString())
            {
                _func += "ByWeekYearAndQuarterNameAndMonthName";
            }
            return this.dllDataStructure.getDataTable(_func, _value);
        }


        /// <summary>
        /// No values are passed, so the command name alone decides which rows come back.
        /// </summary>
        public DataTable getWeekDate()
        {
            string _func = "Select_WeekDate" + "ByWeekStartDayAndWeekEndDay";
            return this.dllDataStructure.getDataTable(_func);
        }

        /// <summary>
        /// Returns the Week_Id of the first row only, converted through its string form; an empty
        /// result returns 0.
        /// </summary>
        public int getPreWeekDate(object[] _value)
        {
            string _func = "Select_PreWeekDate";
            DataTable _dt = this.dllDataStructure.getDataTable(_func, _value);
            if (_dt.Rows.Count > 0)
                return Convert.ToInt32(_dt.Rows[0]["Week_Id"].ToString());
            else
                return 0;
        }


        /// <summary>
        /// True as soon as the select returns at least one row; the row contents are not inspected.
        /// </summary>
        public bool IsEditWeekSummary(object[] _value)
        {
            string _func = "Select_IsEditWeekSummaryByDate";
            DataTable _dt = this.dllDataStructure.getDataTable(_func, _value);
            if (_dt.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns -1 for every id without running a query.
        /// </summary>
        public int isExist(int _id)
        {
            return -1;
        }

        public DataTable getWeekDateByStartDateEndDate(object[] _value)
        {
            string _func = "Select_WeekDateByStartDateEndDate";
            return this.dllDataStructure.getDataTable(_func, _value);
        }

        /// <summary>
        /// Looks up the row through get with the "Week_Id" field and formats that row's WeekEndDay
        /// column with ToShortDateString in the current culture. If no row matches, today's date is
        /// formatted instead, so a date string is returned either way; for example, id 12 with no
        /// row gives today's short date.
        /// </summary>
        public string getWeekDateStart(object[] _value)
        {
            DataTable _dt = get("Week_Id", _value);
            if (_dt.Rows.Count > 0)
            {
                return Convert.ToDateTime(_dt.Rows[0]["WeekEndDay"]).ToShortDateString();
            }
            else
            {
                return DateTime.Now.ToShortDateString();
            }
        }

        /// <summary>
        /// One DataStructure per manager instance, created with the object and shared by every
        /// query method.
        /// </summary>
        private DataStructure dllDataStructure = new DataStructure();

        #region 成员定义
        /// <summary>
        /// Members are only compared through ToString(), so their names, not their numeric values,
        /// must match the strings callers pass.
        /// </summary>
        public enum field
        {
            Week_Id, WeekName, QuarterName, MonthName, WeekYear, WeekStartDay, WeekEndDay
        }
        #endregion     
    }
}
