/*
 * Carries a return code, a return message and a total row count as plain settable properties for
 * derived model types to inherit. The private backing fields are hidden from the debugger, so only
 * the properties show.
 */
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
            get { return this.mReturnCode; }
            set { this.mReturnCode = value; }
        }

        public string ReturnMessage
        {
            get { return this.mReturnMessage; }
            set { this.mReturnMessage = value; }
        }

        /// <summary>
        /// Defaults to 0 and is never computed here; whatever assigns it decides its value.
        /// </summary>
        public int TotalRowCount
        {
            get { return this.mTotalRowCount; }
            set { this.mTotalRowCount = value; }
        }

    }

}
