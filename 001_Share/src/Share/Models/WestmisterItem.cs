using System.Collections.Generic;
using System.Diagnostics;

namespace Share.Models
{
    public class WestminsterItem : BaseItem
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private List<WestminsterItems> mItems;

        public List<WestminsterItems> Items { get { return mItems; } }
    }

    public class WestminsterItems
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int mIdx;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private bool mRead;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string mQnum;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string mQuestion;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string mAnswer;


        public int Idx
        {
            set { this.mIdx = value; }
        }

        public bool Read
        {
            set { this.mRead = value; }
        }

        public string Qnum
        {
            set { this.mQnum = value; }
        }

        public string Question
        {
            set { this.mQuestion = value; }
        }

        public string Answer
        {
            set { this.mAnswer = value; }
        }

    }

}
