using System.Diagnostics;

namespace Share.Models
{
    public class BaseItem
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string mReturnCode;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string mReturnMessage;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int mTotalRowCount;
        public string ReturnCode
        {
            set { this.mReturnCode = value; }
        }

        public string ReturnMessage
        {
            set { this.mReturnMessage = value; }
        }

        public int TotalRowCount
        {
            set { this.mTotalRowCount = value; }
        }

    }

}
