/*
 * Holds one row that pairs a verify circuit id with a verifier string, and has its own separate
 * int Id.
 */
namespace Model
{
    class VerifyCircuit
    {
        private int _id;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Several rows can carry the same value, since nothing here makes it unique.
        /// </summary>
        private int _verifycircuitid;
        public int VerifyCircuitId
        {
            get { return _verifycircuitid; }
            set { _verifycircuitid = value; }
        }
        private string _verifypeople;
        public string VerifyPeople
        {
            get { return _verifypeople; }
            set { _verifypeople = value; }
        }
    }
}
