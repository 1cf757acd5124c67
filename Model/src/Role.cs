/*
 * Holds one role record, which is an int id, a name and an int delete flag, as unchecked get/set
 * properties.
 */
namespace Model
{
    class Role
    {
        private int _roleid;
        public int RoleId
        {
            get { return _roleid; }
            set { _roleid = value; }
        }
        private string _rolename;
        public string RoleName
        {
            get { return _rolename; }
            set { _rolename = value; }
        }
        /// <summary>
        /// An int rather than a bool, defaulting to 0.
        /// </summary>
        private int _isdelete;
        public int IsDelete
        {
            get { return _isdelete; }
            set { _isdelete = value; }
        }
    }
}
