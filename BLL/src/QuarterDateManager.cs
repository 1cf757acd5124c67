/*
 * Sends insert, delete, update and lookup requests for quarter date records to stored procedures
 * through a DataStructure helper, picking the procedure suffix from a field string.
 * GetQuarterDateByIds takes a different path: it builds an inline SELECT on DS_QuarterDate from a
 * comma-separated id list and runs it on its own SqlConnection opened from SqlHelper.connStr.
 * getPreQuarterDate reduces a procedure result to the first row's Quarter_Id, or 0 when no row
 * comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IFactory;
using DAL;
using System.Data;
using System.Data.SqlClient;

namespace BLL
{
    public class QuarterDateManager:IBussinessLogic
    {
        /// <summary>
        /// 枚举类，列举数据库表字段名称
        /// </summary>
        public enum field
        {
            /// <summary>
            /// get(string, object[]) has no suffix for QuarterEndDay, so that field string queries
            /// plain Select_QuarterDate.
            /// </summary>
            Quarter_Id ,
            QuarterName ,
            QuarterYear ,
            QuarterStartDay ,
            QuarterEndDay
        }

        DataStructure dllDataStructure = new DataStructure();

        public int add(object[] _value)
        {
            string procName = "Insert_QuarterDate";
            return dllDataStructure.getAffectRows(procName, _value);
        }

        public int del(string _field, object[] _value)
        {
            // "Quarter_Id" gives Del_QuarterDateByQuarter_Id; any other field runs plain
            // Del_QuarterDate with the same values.
            string procName = "Del_QuarterDate";
            if (_field == "Quarter_Id")
            {
                procName += "ByQuarter_Id";
            }
            return dllDataStructure.getAffectRows(procName, _value);
        }

        public int edit(string _field, object[] _value)
        {
            string procName = "Update_QuarterDate";
            if (_field == "Quarter_Id")
            {
                procName += "ByQuarter_Id";
            }
            return dllDataStructure.getAffectRows(procName, _value);
        }

        public DataTable get()
        {
            string procName = "Select_QuarterDate";
            return dllDataStructure.getDataTable(procName);
        }

        public DataTable get(string _field, object[] _value)
        {
            string procName = "Select_QuarterDate";
            if (_field == "Quarter_Id")
            {
                procName += "ByQuarter_Id";
            }
            if (_field == "QuarterName")
            {
                procName += "ByQuarterName";
            }
            if (_field == "QuarterYear")
            {
                procName += "ByQuarterYear";
            }
            if (_field == "QuarterStartDay")
            {
                procName += "ByQuarterStartDay";
            }
            return dllDataStructure.getDataTable(procName, _value);
        }

        public DataTable GetQuarterDateByIds(object[] _value)
        {
            List<string> ids = new List<string>();
            // Only _value[0] is read. Convert.ToString turns null into an empty string, which
            // splits into one empty token that fails to parse.
            foreach (string id in Convert.ToString(_value[0]).Split(','))
            {
                int parsedId;
                // Each token is trimmed and must parse as an int, so "3, 7,x" keeps 3 and 7 and
                // drops x. Each kept id is written back from the parsed integer, not from the raw
                // token.
                if (int.TryParse(id.Trim(), out parsedId))
                {
                    ids.Add(parsedId.ToString());
                }
            }
            if (ids.Count == 0)
            {
                ids.Add("NULL");//没有有效的编号：IN 列表不能为空，查出空表
            }
            // IsDelete = 0 excludes soft-deleted rows. With ids 3 and 7, the text ends in
            // "Quarter_Id in (3,7)", and with the NULL placeholder the IN test matches nothing.
            string sql = "select * from DS_QuarterDate where IsDelete = 0 and Quarter_Id in (" + string.Join(",", ids) + ")";
            using (SqlConnection sqlConn = new SqlConnection(SqlHelper.connStr))
            {
                sqlConn.Open();
                SqlCommand sqlComm = new SqlCommand(sql, sqlConn);
                sqlComm.CommandType = CommandType.Text;
                SqlDataAdapter sqlAda = new SqlDataAdapter(sqlComm);
                DataSet ds = new DataSet();
                sqlAda.Fill(ds);
                sqlConn.Close();
                // Fill places the single SELECT's result in Tables[0]. The using block disposes
                // the connection even if Fill throws.
                return ds.Tables[0];
            }
        }

        public int getPreQuarterDate(object[] _value)
        {
            string procName = "Select_PreQuarterDate";
            DataTable dt = dllDataStructure.getDataTable(procName, _value);
            // With no rows the method returns 0. Otherwise Quarter_Id is parsed from its string
            // form, so a DBNull becomes an empty string and Convert.ToInt32 throws.
            if (dt.Rows.Count > 0)
            {
                return Convert.ToInt32(dt.Rows[0]["Quarter_Id"].ToString());
            }
            return 0;
        }

        public DataTable get(string _field1, string _field2, object[] _value)
        {
            string procName = "Select_QuarterDate";
            return dllDataStructure.getDataTable(procName, _value);
        }

        public DataTable getQuarterDate()
        {
            // Takes no parameters; whatever date filtering the procedure applies happens on the
            // database side.
            string procName = "Select_QuarterDateByQuarterStartDayAndQuarterEndDay";
            return dllDataStructure.getDataTable(procName);
        }


        public DataTable IsInTheQuarterDate(object[] _value)
        {
            // Returns the matching rows as a table, not a boolean, so callers test the row count
            // themselves.
            string procName = "Select_QuarterDateByQuarterYearAndQuarterNameAndQuarterStartDayAndQuarterEndDay";
            return dllDataStructure.getDataTable(procName, _value);
        }

        public int isExist(int _id)
        {
            return -1;
        }
    }
}
