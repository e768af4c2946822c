/*
 * Holds one user's authentication and encryption settings as event data, exposed through five
 * getter-only string properties backed by internal fields.
 */
using System;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

using System.Timers;
using nsoftware;
using nsoftware.core;
using nsoftware.IPWorksSSNMP;

namespace nsoftware.IPWorksSSNMP {
	/// <summary>
	/// All five values are null until assigned from inside the assembly, and a handler can only
	/// read them, including the two password properties.
	/// </summary>
	public class SnmpagentCacheEntryEventArgs : System.EventArgs {
		public string User {
			get {
				string retval = _User;
				return retval; 
			}
		}
		internal string _User  = null;
		public string AuthenticationProtocol {
			get {
				string retval = _AuthenticationProtocol;
				return retval; 
			}
		}
		internal string _AuthenticationProtocol  = null;
		public string AuthenticationPassword {
			get {
				string retval = _AuthenticationPassword;
				return retval; 
			}
		}
		internal string _AuthenticationPassword  = null;
		public string EncryptionAlgorithm {
			get {
				string retval = _EncryptionAlgorithm;
				return retval; 
			}
		}
		internal string _EncryptionAlgorithm  = null;
		public string EncryptionPassword {
			get {
				string retval = _EncryptionPassword;
				return retval; 
			}
		}
		internal string _EncryptionPassword  = null;

	}
}
