/*
 * Holds one meeting record with its id, time, content text and a path string, each a plain
 * property over a private field.
 */
using System;

namespace Model
{
    class MeetRecord
    {
        private int _meetid;
        public int MeetId
        {
            get { return _meetid; }
            set { _meetid = value; }
        }
        /// <summary>
        /// A DateTime struct, so an unset record reads as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _meettime;
        public DateTime MeetTime
        {
            get { return _meettime; }
            set { _meettime = value; }
        }
        private string _meetcontent;
        public string MeetContent
        {
            get { return _meetcontent; }
            set { _meetcontent = value; }
        }
        private string _meetpath;
        public string MeetPath
        {
            get { return _meetpath; }
            set { _meetpath = value; }
        }
    }
}
