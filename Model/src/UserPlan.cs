/*
 * Holds one user plan entry that ties an int user id to plan text, a verifier string and an int
 * consensus flag, with no validation.
 */
namespace Model
{
    class UserPlan
    {
        private int _userplanid;
        public int UserPlanId
        {
            get { return _userplanid; }
            set { _userplanid = value; }
        }
        /// <summary>
        /// An int, matching UserInfo.UserId in type, while VerifyPeople below is a string.
        /// </summary>
        private int _userid;
        public int UserId
        {
            get { return _userid; }
            set { _userid = value; }
        }
        private string _plancontents;
        public string PlanContents
        {
            get { return _plancontents; }
            set { _plancontents = value; }
        }
        private string _verifypeople;
        public string VerifyPeople
        {
            get { return _verifypeople; }
            set { _verifypeople = value; }
        }
        /// <summary>
        /// Any int is accepted, not only 0 and 1.
        /// </summary>
        private int _isconsensus;
        public int IsConsensus
        {
            get { return _isconsensus; }
            set { _isconsensus = value; }
        }
    }
}
