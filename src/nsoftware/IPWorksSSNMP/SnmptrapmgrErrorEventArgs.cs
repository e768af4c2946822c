/*
 * Read-only error code and description for error handlers; they default to 0 and null.
 */
using System;

namespace nsoftware.IPWorksSSNMP {
    public class SnmptrapmgrErrorEventArgs : EventArgs {
        public int ErrorCode { get { return _ErrorCode; } }
	public string Description { get { return _Description; } }

	internal int _ErrorCode = 0;
	internal string _Description = null;
    }
}
