/*
 * Plain data holders for question-and-answer entries. WestminsterItem extends BaseItem with a list
 * of WestminsterItems, and each entry carries an index, a read flag, a question number, the
 * question and the answer. The backing fields are hidden from the debugger's variable view, so
 * values appear through the properties.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Share.Models
{
    public class WestminsterItem : BaseItem
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private List<WestminsterItems> mItems = new List<WestminsterItems>();

        /// <summary>
        /// Returns the live list created by the field initializer, not a copy, so callers add or
        /// remove entries directly.
        /// </summary>
        public List<WestminsterItems> Items { get { return mItems; } }
    }

    /// <summary>
    /// Setters do no validation, so Idx stays 0, Read false and the strings null until assigned.
    /// </summary>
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
            get { return this.mIdx; }
            set { this.mIdx = value; }
        }

        public bool Read
        {
            get { return this.mRead; }
            set { this.mRead = value; }
        }

        /// <summary>
        /// Stored as text, so any numbering format passes through unchanged.
        /// </summary>
        public string Qnum
        {
            get { return this.mQnum; }
            set { this.mQnum = value; }
        }

        public string Question
        {
            get { return this.mQuestion; }
            set { this.mQuestion = value; }
        }

        public string Answer
        {
            get { return this.mAnswer; }
            set { this.mAnswer = value; }
        }

    }

}
