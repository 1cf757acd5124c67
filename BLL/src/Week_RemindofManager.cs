/*
 * Week reminders are added, removed, edited and read by building command names and sending them
 * with caller values to a private DataStructure. Single-field and two-field reads pick suffixes by
 * comparing strings with the nested field enum's member names. The region methods read reminders
 * for the current week, the previous week or one person through fixed names.
 */
using IFactory;
using System.Data;
using System.Linq.Expressions;
using DAL;

namespace BLL
{
    public class Week_RemindofManager : IBussinessLogic
    {
        public int add(object[] _value)
        {
            string _func = "Insert_WeekRemind";
            return this.dllDataStructure.getAffectRows(_func, _value);
        }

        /// <summary>
        /// Only RemindId adds ByRemindId; other fields delete through plain Del_WeekRemind.
        /// </summary>
        public int del(string _field, object[] _value)
        {
            string _func = "Del_WeekRemind";
            if (_field == field.RemindId.ToString())
            {
                _func += "ByRemindId";
            }
            return this.dllDataStructure.getAffectRows(_func, _value);
        }

        public int edit(string _field, object[] _value)
        {
            string _func = "Update_WeekRemind";
            if (_field == field.RemindId.ToString())
            {
                _func += "ByRemindId";
            }
            return this.dllDataStructure.getAffectRows(_func, _value);
        }

        public DataTable get()
        {
            string _func = "Select_WeekRemind";
            return this.dllDataStructure.getDataTable(_func);
        }

        /// <summary>
        /// Suffixes are not uniform: RemindId gives Select_WeekRemindByRemindId, but PlanSponsor
        /// and DepartmentName append without By, as in Select_WeekRemindPlanSponsor. The literal
        /// "CompleteTime", which has no enum member, gives Select_WeekRemindCompleteTime, and
        /// unmatched fields use Select_WeekRemind.
        /// </summary>
        public DataTable get(string _field, object[] _value)
        {
            string _func = "Select_WeekRemind";
            if (_field == field.RemindId.ToString())
            {
                _func += "ByRemindId";
            }
            else if (_field == field.PlanSponsor.ToString())
            {
                _func += "PlanSponsor";
            }
            else if (_field == field.DepartmentName.ToString())
            {
                _func += "DepartmentName";
            }
            else if (_field == "CompleteTime")
            {
                _func += "CompleteTime";
            }
            return this.dllDataStructure.getDataTable(_func, _value);
        }
        /// <summary>
        /// DepartmentName followed by WeekDate is the only recognised pair; anything else sends
        /// Select_WeekRemind with the values.
        /// </summary>
        public DataTable get(string _field1, string _field2, object[] _value)
        {
            string _func = "Select_WeekRemind";
            if (_field1 == field.DepartmentName.ToString() && _field2 == field.WeekDate.ToString())
            {
                _func += "ByDepartmentNameAndWeekDate";
            }
            return this.dllDataStructure.getDataTable(_func, _value);
        }

        /// <summary>
        /// Returns -1 for every id without a query.
        /// </summary>
        public int isExist(int _id)
        {
            return -1;
        }

        #region 当前周提醒与上一周提醒
        /// <summary>
        /// The name is fixed, so the week that counts as previous comes entirely from the values
        /// passed.
        /// </summary>
        public DataTable getPreWeekRemind(object[] _value)
        {
            string _func = "Select_WeekRemindByPreWeekDate";
            return this.dllDataStructure.getDataTable(_func, _value);
        }

        public DataTable getWeekRemindByUser(object[] _value)
        {
            string _func = "Select_WeekRemindByRemindPeople";
            return this.dllDataStructure.getDataTable(_func, _value);
        }

        public DataTable getTheWeekRemind(object[] _value)
        {
            string _func = "Select_WeekRemindByWeekDate";
            return this.dllDataStructure.getDataTable(_func, _value);
        }
        #endregion

        private DataStructure dllDataStructure = new DataStructure();

        #region 成员定义
        /// <summary>
        /// Compared only by member name through ToString, so the numeric values play no part in
        /// name building.
        /// </summary>
        public enum field
        {
            none,
            RemindId,
            PlanSponsor,
            DepartmentName,
            WeekDate,
            PrvWeekRemind,
            TheWeekRemind

        }
        #endregion     
    }
}
