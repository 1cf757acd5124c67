/*
 * Holds one department record as plain get/set properties over private fields, with no validation;
 * ints default to 0 and the name to null until a caller sets them.
 */
namespace Model
{
    class DepartmentInfo
    {
        private int _departmentid;
        public int DepartmentId
        {
            get { return _departmentid; }
            set { _departmentid = value; }
        }
        private string _departmentname;
        public string DepartmentName
        {
            get { return _departmentname; }
            set { _departmentname = value; }
        }
        private int _departmentmanager;
        public int DepartmentManager
        {
            get { return _departmentmanager; }
            set { _departmentmanager = value; }
        }
        /// <summary>
        /// Has no property, so only code inside this class can read or write it, and it stays 0
        /// unless such code does.
        /// </summary>
        private int _isdelete;
        
    }
}
