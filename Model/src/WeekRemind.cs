/*
 * Holds one weekly reminder row with a plan sponsor, department name, completion time and two
 * reminder texts for the previous and the current week, as unchecked properties over private
 * fields. Its layout matches MonthRemind, with week fields in place of month fields.
 */
using System;

namespace Model
{
    class WeekRemind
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
        /// Kept apart from TheWeekRemind; nothing here copies or merges the two texts.
        /// </summary>
        private string _prvweekremind;

        public string PrvWeekRemind
        {
            get { return _prvweekremind; }
            set { _prvweekremind = value; }
        }
        private string _theweekremind;

        public string TheWeekRemind
        {
            get { return _theweekremind; }
            set { _theweekremind = value; }
        }
    }
}
