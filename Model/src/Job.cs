/*
 * Holds one job record, which is an id, a name and the int id of its department, as unchecked
 * get/set properties over private fields.
 */
namespace Model
{
    class Job
    {
        private int _jobid;
        public int JobId
        {
            get { return _jobid; }
            set { _jobid = value; }
        }
        private string _jobname;
        public string JobName
        {
            get { return _jobname; }
            set { _jobname = value; }
        }
        private int _departmentid;
        public int DepartmentId
        {
            get { return _departmentid; }
            set { _departmentid = value; }
        }
        /// <summary>
        /// An int, not a bool, so callers decide which values count as deleted; it starts at 0.
        /// </summary>
        private int _isdelete;
        public int IsDelete
        {
            get { return _isdelete; }
            set { _isdelete = value; }
        }
    }
}
