/*
 * Describes an incoming request as event data: request id, version, community or user, security
 * level and source address and port are all read-only. ErrorIndex, ErrorStatus and Respond have
 * public setters, so they are the only values a handler can write into this object;
 * ErrorDescription stays read-only.
 */
using System;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

using System.Timers;
using nsoftware;
using nsoftware.core;
using nsoftware.IPWorksSSNMP;

namespace nsoftware.IPWorksSSNMP {
	public class SnmpagentGetNextRequestEventArgs : System.EventArgs {
		public int RequestId {
			get {
				int retval = _RequestId;
				return retval; 
			}
		}
		internal int _RequestId  = 0;
		public int SNMPVersion {
			get {
				int retval = _SNMPVersion;
				return retval; 
			}
		}
		internal int _SNMPVersion  = 0;
		public string Community {
			get {
				string retval = _Community;
				return retval; 
			}
		}
		internal string _Community  = null;
		public string User {
			get {
				string retval = _User;
				return retval; 
			}
		}
		internal string _User  = null;
		public int SecurityLevel {
			get {
				int retval = _SecurityLevel;
				return retval; 
			}
		}
		internal int _SecurityLevel  = 0;
		public string SourceAddress {
			get {
				string retval = _SourceAddress;
				return retval; 
			}
		}
		internal string _SourceAddress  = null;
		public int SourcePort {
			get {
				int retval = _SourcePort;
				return retval; 
			}
		}
		internal int _SourcePort  = 0;
		/// <summary>
		/// ErrorIndex and ErrorStatus start at 0 unless the assembly assigns them first, so a
		/// handler that leaves them alone keeps them at 0.
		/// </summary>
		public int ErrorIndex {
			get {
				int retval = _ErrorIndex;
				return retval; 
			}
			set {
                _ErrorIndex = value;
			}
		}
		internal int _ErrorIndex  = 0;
		public int ErrorStatus {
			get {
				int retval = _ErrorStatus;
				return retval; 
			}
			set {
                _ErrorStatus = value;
			}
		}
		internal int _ErrorStatus  = 0;
		public string ErrorDescription {
			get {
				string retval = _ErrorDescription;
				return retval; 
			}
		}
		internal string _ErrorDescription  = null;
		/// <summary>
		/// Respond defaults to false, so it stays false unless a handler or the assembly sets it to
		/// true.
		/// </summary>
		public bool Respond {
			get {
				bool retval = _Respond;
				return retval; 
			}
			set {
                _Respond = value;
			}
		}
		internal bool _Respond  = false;

	}
}
