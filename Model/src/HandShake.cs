/*
 * Carries one record that links a sponsor and a participant, both as strings, with its contents
 * text and an int consensus flag; each property reads and writes its own private field and nothing
 * is checked.
 */
namespace Model
{
    class HandShake
    {
        private int _handshakeid;
        public int HandShakeId
        {
            get { return _handshakeid; }
            set { _handshakeid = value; }
        }
        private string _sponsor;
        public string Sponsor
        {
            get { return _sponsor; }
            set { _sponsor = value; }
        }
        private string _participant;
        public string Participant
        {
            get { return _participant; }
            set { _participant = value; }
        }
        private string _handshakecontents;
        public string HandShakeContents
        {
            get { return _handshakecontents; }
            set { _handshakecontents = value; }
        }
        /// <summary>
        /// Stored as an int rather than a bool, so any value is accepted; nothing here limits it to
        /// 0 and 1.
        /// </summary>
        private int _isconsensus;
        public int IsConsensus
        {
            get { return _isconsensus; }
            set { _isconsensus = value; }
        }

    }
}
