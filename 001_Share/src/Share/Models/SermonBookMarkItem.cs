using System.Collections.Generic;
using System.Diagnostics;

namespace Share.Models
{
    public class SermonBookMarkItem : BaseItem
    {

        public List<SermonBookMarkItems> Items { get; set; }
    }

    public class SermonBookMarkItems
    {

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int mIdx;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int mMid;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string mSiSubject;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string mSubject;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string mActorName;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string mSermonDate;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string mRegDate;

        public int Idx
        {
            set { this.mIdx = value; }
        }

        public int Mid
        {
            set { this.mMid = value; }
        }

        public string SISubject
        {
            set { this.mSiSubject = value; }
        }

        public string Subject
        {
            set { this.mSubject = value; }
        }

        public string ActorName
        {
            set { this.mActorName = value; }
        }

        public string SermonDate
        {
            set { this.mSermonDate = value; }
        }

        public string RegDate
        {
            set { this.mRegDate = value; }
        }
    }
}
