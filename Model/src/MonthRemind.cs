/*
 * Holds one monthly reminder row with a plan sponsor, department name, completion time and two
 * reminder texts for the previous and the current month, as unchecked properties over private
 * fields. Its layout matches WeekRemind, with month fields in place of week fields.
 */
using System;

namespace Model
{
    class MonthRemind
    {
        private int _remindid;

        public int RemindId
        {
            get { return _remindid; }
            set { _remindid = value; }
        }
        private string _plansponsor;

        public string PlanSponsor
        {
            get { return _plansponsor; }
            set { _plansponsor = value; }
        }
        private string _departmentname;

        public string DepartmentName
        {
            get { return _departmentname; }
            set { _departmentname = value; }
        }
        /// <summary>
        /// A DateTime struct, so it defaults to DateTime.MinValue instead of null.
        /// </summary>
        private DateTime _completetime;

        public DateTime CompleteTime
        {
            get { return _completetime; }
            set { _completetime = value; }
        }
        /// <summary>
        /// Kept apart from TheMonthRemind; nothing in this class copies one into the other.
        /// </summary>
        private string _prvmonthremind;

        public string PrvMonthRemind
        {
            get { return _prvmonthremind; }
            set { _prvmonthremind = value; }
        }
        private string _themonthremind;

        public string TheMonthRemind
        {
            get { return _themonthremind; }
            set { _themonthremind = value; }
        }
    }
}
