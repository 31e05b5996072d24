/*
 * Shapes a bookmark result: SermonBookMarkItem inherits the return code, message and total row
 * count from BaseItem and adds a list of SermonBookMarkItems entries, each a flat set of get/set
 * properties over debugger-hidden fields.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Share.Models
{
    public class SermonBookMarkItem : BaseItem
    {

        /// <summary>
        /// Null until assigned, since there is no initializer; TotalRowCount from BaseItem is set
        /// separately and is not tied to this list's Count.
        /// </summary>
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

        /// <summary>
        /// Idx and Mid are plain ints that default to 0 when never set.
        /// </summary>
        public int Idx
        {
            get { return this.mIdx; }
            set { this.mIdx = value; }
        }

        public int Mid
        {
            get { return this.mMid; }
            set { this.mMid = value; }
        }

        public string SISubject
        {
            get { return this.mSiSubject; }
            set { this.mSiSubject = value; }
        }

        public string Subject
        {
            get { return this.mSubject; }
            set { this.mSubject = value; }
        }

        public string ActorName
        {
            get { return this.mActorName; }
            set { this.mActorName = value; }
        }

        /// <summary>
        /// Dates are kept as strings with no parsing or format check, so whatever text is assigned
        /// comes back unchanged.
        /// </summary>
        public string SermonDate
        {
            get { return this.mSermonDate; }
            set { this.mSermonDate = value; }
        }

        public string RegDate
        {
            get { return this.mRegDate; }
            set { this.mRegDate = value; }
        }
    }
}
