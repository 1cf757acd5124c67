/*
 * Holds one monthly plan item as a flat set of properties over private fields: dates, source and
 * work text, the responsible and supporting departments and people, and several int state and flag
 * fields. No property validates or derives anything, so every rule about ranges, date order or
 * allowed state values must be kept by the callers. WeekPlan has the same fields except that
 * MonthDate and VerifyCircuitIdL take the place of WeekDate and VerifyCircuitId.
 */
using System;

namespace Model
{
    class MonthPlan
    {
        private int _monthplanid;
        public int MonthPlanId
        {
            get { return _monthplanid; }
            set { _monthplanid = value; }
        }
        /// <summary>
        /// A DateTime struct, so a plan that is never given a date reads as DateTime.MinValue, not
        /// null.
        /// </summary>
        private DateTime _createdate;
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }
        private string _source;
        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }
        /// <summary>
        /// Nothing here requires StartTime to come before CompleteTime; both are stored exactly as
        /// given.
        /// </summary>
        private DateTime _starttime;
        public DateTime StartTime
        {
            get { return _starttime; }
            set { _starttime = value; }
        }
        private DateTime _completetime;
        public DateTime CompleteTime
        {
            get { return _completetime; }
            set { _completetime = value; }
        }
        private string _workitem;
        public string WorkItem
        {
            get { return _workitem; }
            set { _workitem = value; }
        }
        /// <summary>
        /// Departments and people are plain strings here, not the int ids used by DepartmentInfo
        /// and UserInfo, so any match between them depends on the text.
        /// </summary>
        private string _masterdepartment;
        public string MasterDepartment
        {
            get { return _masterdepartment; }
            set { _masterdepartment = value; }
        }
        private string _masterpeople;
        public string MasterPeople
        {
            get { return _masterpeople; }
            set { _masterpeople = value; }
        }
        private string _slavedepartment;
        public string SlaveDepartment
        {
            get { return _slavedepartment; }
            set { _slavedepartment = value; }
        }
        private string _slavedepartmentduty;
        public string SlaveDepartmentDuty
        {
            get { return _slavedepartmentduty; }
            set { _slavedepartmentduty = value; }
        }
        /// <summary>
        /// Stored as a string, while EvaluatePeople further down is an int.
        /// </summary>
        private string _verifypeople;
        public string VerifyPeople
        {
            get { return _verifypeople; }
            set { _verifypeople = value; }
        }
        /// <summary>
        /// An int state with no range check; any value can be set.
        /// </summary>
        private int _plansendstate;
        public int PlanSendState
        {
            get { return _plansendstate; }
            set { _plansendstate = value; }
        }
        /// <summary>
        /// Another int used as a flag; values other than 0 and 1 are accepted.
        /// </summary>
        private int _isconsensus;
        public int IsConsensus
        {
            get { return _isconsensus; }
            set { _isconsensus = value; }
        }
        private string _remart;
        public string Remart
        {
            get { return _remart; }
            set { _remart = value; }
        }
        private int _isdelete;
        public int IsDelete
        {
            get { return _isdelete; }
            set { _isdelete = value; }
        }
        /// <summary>
        /// An int kept apart from the DateTime fields; nothing in this class ties it to CreateDate
        /// or StartTime.
        /// </summary>
        private int _monthdate;
        public int MonthDate
        {
            get { return _monthdate; }
            set { _monthdate = value; }
        }
        private string _checknote;
        public string CheckNote
        {
            get { return _checknote; }
            set { _checknote = value; }
        }
        /// <summary>
        /// The name ends in an extra L, unlike WeekPlan.VerifyCircuitId, so code that maps both
        /// plan types has to use each name as written.
        /// </summary>
        private int _verifycircuitidl;
        public int VerifyCircuitIdL
        {
            get { return _verifycircuitidl; }
            set { _verifycircuitidl = value; }
        }
        private string _sponsor;
        public string Sponsor
        {
            get { return _sponsor; }
            set { _sponsor = value; }
        }
        private int _iscontinue;
        public int IsContinue
        {
            get { return _iscontinue; }
            set { _iscontinue = value; }
        }
        /// <summary>
        /// An int, unlike the string people fields above.
        /// </summary>
        private int _evaluatePeople;
        public int EvaluatePeople
        {
            get { return _evaluatePeople; }
            set { _evaluatePeople = value; }
        }
        
    }
}
