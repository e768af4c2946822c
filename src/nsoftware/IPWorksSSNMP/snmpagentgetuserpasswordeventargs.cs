/*
 * Event data for a user's password: PasswordType and User are read-only inputs, while Password and
 * EncryptionAlgorithm have setters so a handler can supply them.
 */
using System;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

using System.Timers;
using nsoftware;
using nsoftware.core;
using nsoftware.IPWorksSSNMP;

namespace nsoftware.IPWorksSSNMP {
	public class SnmpagentGetUserPasswordEventArgs : System.EventArgs {
		public int PasswordType {
			get {
				int retval = _PasswordType;
				return retval; 
			}
		}
		internal int _PasswordType  = 0;
		public string User {
			get {
				string retval = _User;
				return retval; 
			}
		}
		internal string _User  = null;
		public string Password {
			get {
				string retval = _Password;
				return retval; 
			}
			set {
                _Password = value;
			}
		}
		/// <summary>
		/// Without any assignment, Password stays null and EncryptionAlgorithm stays 0, the field
		/// defaults.
		/// </summary>
		internal string _Password  = null;
		public int EncryptionAlgorithm {
			get {
				int retval = _EncryptionAlgorithm;
				return retval; 
			}
			set {
                _EncryptionAlgorithm = value;
			}
		}
		internal int _EncryptionAlgorithm  = 0;

	}
}
