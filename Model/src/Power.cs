/*
 * Holds one permission record that ties an int department id to a page URL string and a permission
 * name, as plain get/set properties.
 */
namespace Model
{
    class Power
    {
        private int _powerid;
        public int PowerId
        {
            get { return _powerid; }
            set { _powerid = value; }
        }
        private int _departmentid;
        public int DepartmentId
        {
            get { return _departmentid; }
            set { _departmentid = value; }
        }
        /// <summary>
        /// Stored as given; no URL format or path normalisation is applied.
        /// </summary>
        private string _pageurl;
        public string PageUrl
        {
            get { return _pageurl; }
            set { _pageurl = value; }
        }
        private string _powername;
        public string PowerName
        {
            get { return _powername; }
            set { _powername = value; }
        }
    }
}
