/*
 * Holds the details of one user account as plain properties over private fields, except UserName,
 * which is kept in the ASP.NET session state of the current request instead of in the object.
 * Because of that, every UserInfo instance used in the same session shares one UserName, and
 * reading or writing it needs a live HttpContext. The other properties behave like ordinary fields
 * and start at 0 or null.
 */
using System.Web;

namespace Model
{
    /// <summary>
    /// Public, unlike the other model classes, which have no access modifier and so are internal.
    /// </summary>
    public class UserInfo
    {
        private int _userid;
        private string _username;
        private string _userpassword;
        private string _rolename;
        private int _departmentid;
        private int _parttimedepartementid;
        private string _masterjob;
        private string _slavejob;
        private string _postlevel;
        private int _isdepartmentmanager;
        private string _realname;
        private int _age;
        private string _sex;
        private int _isauthorization;
        private int _authorizedpersonid;
        private int _isdelete;
        private string _itcode;
        public string ItCode
        {
            get { return _itcode; }
            set { _itcode = value; }
        }
        public int UserId
        {
            get { return _userid; }
            set { _userid = value; }
        }
        /// <summary>
        /// Reads and writes Session["UserName"], not the _username field, so setting it on one
        /// instance changes what every instance in that session returns.
        /// </summary>
        public string UserName
        {
            get {
                // HttpContext.Current and its Session must be non-null; outside a request with
                // session state this line throws a NullReferenceException.
                if (HttpContext.Current.Session["UserName"] == null)
                {
                    // A missing entry gives the empty string, so callers never get null from this
                    // getter.
                    return "";
                }
                else
                {
                    // ToString turns any object stored under this key into text, not only a
                    // string.
                    return HttpContext.Current.Session["UserName"].ToString();
                }
            }
            // Setting null stores null, and the getter then returns the empty string.
            set { HttpContext.Current.Session["UserName"] = value; }
        }
        public string UserPassWord
        {
            get { return _userpassword; }
            set { _userpassword = value; }
        }
        public string RoleName
        {
            get { return _rolename; }
            set { _rolename = value; }
        }
        public int DepartmentId
        {
            get { return _departmentid; }
            set { _departmentid = value; }
        }
        /// <summary>
        /// Its backing field name is spelled differently from the property; the property name is
        /// the one callers use.
        /// </summary>
        public int PartTimeDepartmentId
        {
            get { return _parttimedepartementid; }
            set { _parttimedepartementid = value; }
        }
        public string MasterJob
        {
            get { return _masterjob; }
            set { _masterjob = value; }
        }
        public string SlaveJob
        {
            get { return _slavejob; }
            set { _slavejob = value; }
        }
        public string PostLevel
        {
            get { return _postlevel; }
            set { _postlevel = value; }
        }
        /// <summary>
        /// An int flag, not a bool; any value is stored.
        /// </summary>
        public int IsDepartmentManager
        {
            get { return _isdepartmentmanager; }
            set { _isdepartmentmanager = value; }
        }
        public string RealName
        {
            get { return _realname; }
            set { _realname = value; }
        }
        public int Age
        {
            get { return _age; }
            set { _age = value; }
        }
        public string Sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
       
        public int IsAuthorization
        {
            get { return _isauthorization; }
            set { _isauthorization = value; }
        }
        /// <summary>
        /// An int id with no check that it names an existing user.
        /// </summary>
        public int AuthorizedPersonId
        {
            get { return _authorizedpersonid; }
            set { _authorizedpersonid = value; }
        }
    }
}
