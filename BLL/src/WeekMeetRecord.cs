/*
 * Weekly meeting records are inserted, deleted, updated and read by pairing command names with
 * caller values and passing them to a private DataStructure, which returns a row count or a
 * DataTable. Member names of the nested field enum pick the suffix for the filtered calls.
 */
using IFactory;
using Model;
using System.Data;
using System.Linq.Expressions;
using DAL;

namespace BLL
{
    public class WeekMeetRecord : IBussinessLogic
    {
        public int add(object[] _value)
        {
            string _func = "Insert_WeekMeetRecord";
            return this.dllDataStructure.getAffectRows(_func, _value);
        }

        public int del(string _field, object[] _value)
        {
            string _func = "Del_WeekMeetRecord";
            if (_field == field.MeetId.ToString())
            {
                _func += "ByMeetId";
            }
            return this.dllDataStructure.getAffectRows(_func, _value);
        }

        /// <summary>
        /// Only MeetTime adds a suffix, giving Update_WeekMeetRecordByMeetTime; other fields send
        /// the bare update name.
        /// </summary>
        public int edit(string _field, object[] _value)
        {
            string _func = "Update_WeekMeetRecord";
            if (_field == field.MeetTime.ToString())
            {
                _func += "ByMeetTime";
            }
            return this.dllDataStructure.getAffectRows(_func, _value);
        }

        public DataTable getbyid(object[] _value)
        {
            string _func = "Select_WeekMeetRecord" + "ByMeetId";
            return this.dllDataStructure.getDataTable(_func, _value);
        }

        /// <summary>
        /// The unfiltered read uses Select_MeetRecord, a name without the Week prefix that the
        /// filtered get builds on.
        /// </summary>
        public DataTable get()
        {
            string _func = "Select_MeetRecord";
            return this.dllDataStructure.getDataTable(_func);
        }

        /// <summary>
        /// MeetTime and WeekDate map to By suffixes; MeetId and any other field fall back to
        /// Select_WeekMeetRecord with the values.
        /// </summary>
        public DataTable get(string _field, object[] _value)
        {
            string _func = "Select_WeekMeetRecord";
            if (_field == field.MeetTime.ToString())
            {
                _func += "ByMeetTime";
            }
            else if (_field == field.WeekDate.ToString())
            {
                _func += "ByWeekDate";
            }
            return this.dllDataStructure.getDataTable(_func, _value);
        }
        /// <summary>
        /// Returns a new empty table; no query runs.
        /// </summary>
        public DataTable get(string _field1, string _field2, object[] _value)
        {
            return new DataTable();
        }

        /// <summary>
        /// Returns -1 for every id.
        /// </summary>
        public int isExist(int _id)
        {
            return -1;
        }

        private DataStructure dllDataStructure = new DataStructure();

        #region 成员定义
        public enum field
        {
            MeetId, MeetTime, MeetContent, MeetPath, WeekDate
        }
        #endregion     
    }
}
