/*
 * Week handshake records are stored and queried by building command names and passing them with
 * caller values to a private DataStructure. Deletions can be sent as a list through the data
 * layer's transaction call, while single edits go through getAffectRows. The nested field enum
 * supplies the strings that pick each name suffix.
 */
using Model;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using DAL;

namespace BLL
{
    public class WeekHandShakeManager
    {
        public int add(object[] _value)
        {
            string _func = "Insert_WeekHandShake";
            return dllDataStructure.getAffectRows(_func, _value);
        }
        /// <summary>
        /// Every array in the list is handed over with the single name
        /// Del_WeekHandShakeByHandShakeId; the return is whatever count
        /// getAffectRowsWithTransaction reports.
        /// </summary>
        public int delWithTransaction(List<object[]> _valueList)
        {

            string _func = "Del_WeekHandShakeByHandShakeId";
            return dllDataStructure.getAffectRowsWithTransaction(_func, _valueList);

        }

        /// <summary>
        /// The field argument is not used; Del_WeekHandShake is sent on every call.
        /// </summary>
        public int del(string _field, object[] _value)
        {
            string _func = "Del_WeekHandShake";
            return dllDataStructure.getAffectRows(_func, _value);
        }



        /// <summary>
        /// HandShakeId gives Update_WeekHandShakeByHandShakeId and MeetingContent gives
        /// Update_WeekHandShakeMeetingContentByHandShakeId; other strings send plain
        /// Update_WeekHandShake.
        /// </summary>
        public int edit(string _field, object[] _value)
        {
            string _func = "Update_WeekHandShake";
            if (_field == field.HandShakeId.ToString())
            {
                _func += "ByHandShakeId";
            }
            else if (_field == field.MeetingContent.ToString())
            {
                _func += "MeetingContentByHandShakeId";
            }
            return dllDataStructure.getAffectRows(_func, _value);
        }
        /// <summary>
        /// 非事务
        /// </summary>
        public int editWeekHandShakeContent(object[] _value)
        {
            string _func = "Update_WeekHandShakeContents";
            return dllDataStructure.getAffectRows(_func, _value);
        }

        public DataTable get()
        {
            string _func = "Select_WeekHandShake";
            return dllDataStructure.getDataTable(_func);
        }

        /// <summary>
        /// WeekDate and HandShakeId select their By suffix; any other field queries
        /// Select_WeekHandShake with the values unchanged.
        /// </summary>
        public DataTable get(string _field, object[] _value)
        {
            string _func = "Select_WeekHandShake";
            if (_field == field.WeekDate.ToString())
            {
                _func += "ByWeekDate";
            }
            else if (_field == field.HandShakeId.ToString())
            {
                _func += "ByHandShakeId";
            }
            return dllDataStructure.getDataTable(_func, _value);
        }

        #region 会议安排 与 结论承接
        /// <summary>
        /// 本周会议安排
        /// </summary>
        public DataTable getWeekHandkShakeByWeekDateAndIsConsensus(object[] _value)
        {
            // The name is fixed, so which week and consensus state are read depends only on the
            // values passed.
            string _func = "Select_WeekHandShakeByWeekDateAndIsConsensus";
            return dllDataStructure.getDataTable(_func, _value);
        }
        #endregion

        private DataStructure dllDataStructure = new DataStructure();

        #region 枚举成员
        public enum field
        {
            HandShakeId, Sponsor, Participant, HandShakeContents, IsConsensus, WeekDate, MeetingContent
        }
        #endregion
    }
}
