/*
 * Event data for hashing a password: Password and AuthAlgorithm are read-only, and Hash is the
 * single property a handler can set.
 */
using System;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

using System.Timers;
using nsoftware;
using nsoftware.core;
using nsoftware.IPWorksSSNMP;

namespace nsoftware.IPWorksSSNMP {
	public class SnmpagentHashPasswordEventArgs : System.EventArgs {
		public string Password {
			get {
				string retval = _Password;
				return retval; 
			}
		}
		internal string _Password  = null;
		public int AuthAlgorithm {
			get {
				int retval = _AuthAlgorithm;
				return retval; 
			}
		}
		internal int _AuthAlgorithm  = 0;
		public string Hash {
			get {
				string retval = _Hash;
				return retval; 
			}
			set {
                _Hash = value;
			}
		}
		/// <summary>
		/// Hash stays null until a handler or the assembly assigns it.
		/// </summary>
		internal string _Hash  = null;

	}
}
