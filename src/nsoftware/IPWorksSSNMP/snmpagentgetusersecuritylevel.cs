/*
 * Holds the user and engine ID for a security-level lookup. SecurityLevel is the only writable
 * member and starts at 0, so it stays 0 unless a handler sets it. EngineId is derived from
 * EngineIdB on each read.
 */
using System;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

using System.Timers;
using nsoftware;
using nsoftware.core;
using nsoftware.IPWorksSSNMP;

namespace nsoftware.IPWorksSSNMP {
	public class SnmpagentGetUserSecurityLevelEventArgs : System.EventArgs {
		public string User {
			get {
				string retval = _User;
				return retval; 
			}
		}
		internal string _User  = null;
		public byte[] EngineIdB {
			get {
				byte[] retval = _EngineIdB;
				return retval; 
			}
		}
		internal byte[] _EngineIdB  = null;
		public string EngineId {
			get {
				var retval = nsoftware.core.j2cs.HexCodec.b(EngineIdB);
				return retval; 
			}
		}
		public int SecurityLevel {
			get {
				int retval = _SecurityLevel;
				return retval; 
			}
			set {
                _SecurityLevel = value;
			}
		}
		internal int _SecurityLevel  = 0;

	}
}
