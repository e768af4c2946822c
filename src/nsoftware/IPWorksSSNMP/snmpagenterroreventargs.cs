/*
 * Pairs an integer error code with a text description as event data; both are read-only to
 * handlers and default to 0 and null.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

using System.Timers;
using nsoftware;
using nsoftware.core;
using nsoftware.IPWorksSSNMP;

namespace nsoftware.IPWorksSSNMP {
	public class SnmpagentErrorEventArgs : System.EventArgs {
		public int ErrorCode {
			get {
				int retval = _ErrorCode;
				return retval; 
			}
		}
		internal int _ErrorCode  = 0;
		public string Description {
			get {
				string retval = _Description;
				return retval; 
			}
		}
		internal string _Description  = null;

	}
}
