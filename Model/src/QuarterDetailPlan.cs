/*
 * Holds one detailed quarterly plan row, with its own int Id and the same work, department,
 * people, date and state fields as QuarterPlan. It links to a quarter plan, a detail plan and a
 * month plan through string fields. Each property only reads and writes a private field, so no
 * link or value is checked here.
 */
using System;

namespace Model
{
    class QuarterDetailPlan
    {
        private int _id;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// A string here, while QuarterPlan.QuarterPlanId is an int, so joining the two needs a
        /// conversion.
        /// </summary>
        private string _quarterplanid;
        public string QuarterPlanId
        {
            get { return _quarterplanid; }
            set { _quarterplanid = value; }
        }
        /// <summary>
        /// Separate from the int Id above; both are kept and neither is derived from the other.
        /// </summary>
        private string _quarterdetailplanid;
        public string QuarterDetailPlanId
        {
            get { return _quarterdetailplanid; }
            set { _quarterdetailplanid = value; }
        }
        /// <summary>
        /// A string, while MonthPlan.MonthPlanId is an int.
        /// </summary>
        private string _monthplanid;
        public string MonthPlanId
        {
            get { return _monthplanid; }
            set { _monthplanid = value; }
        }
        /// <summary>
        /// DateTime structs default to DateTime.MinValue, and start and completion times are not
        /// checked against each other.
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
        private string _verifypeople;
        public string VerifyPeople
        {
            get { return _verifypeople; }
            set { _verifypeople = value; }
        }
        /// <summary>
        /// An int state and, next, an int consensus flag; neither has a range check.
        /// </summary>
        private int _plansendstate;
        public int PlanSendState
        {
            get { return _plansendstate; }
            set { _plansendstate = value; }
        }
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
    }
}
