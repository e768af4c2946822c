/*
 * Holds the data for a discovery request: the engine ID as bytes with a derived string form, the
 * boots and time counters, the user, the security level, and the sender's address and port.
 * Respond is the only writable member and defaults to false, so it stays false unless a handler
 * sets it.
 */
using System;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

using System.Timers;
using nsoftware;
using nsoftware.core;
using nsoftware.IPWorksSSNMP;

namespace nsoftware.IPWorksSSNMP {
	public class SnmpagentDiscoveryRequestEventArgs : System.EventArgs {
		public byte[] EngineIdB {
			get {
				byte[] retval = _EngineIdB;
				return retval; 
			}
		}
		internal byte[] _EngineIdB  = null;
		/// <summary>
		/// Recomputed from EngineIdB by HexCodec.b on every read. When no bytes were assigned,
		/// EngineIdB is null.
		/// </summary>
		public string EngineId {
			get {
				var retval = nsoftware.core.j2cs.HexCodec.b(EngineIdB);
				return retval; 
			}
		}
		public int EngineBoots {
			get {
				int retval = _EngineBoots;
				return retval; 
			}
		}
		internal int _EngineBoots  = 0;
		public int EngineTime {
			get {
				int retval = _EngineTime;
				return retval; 
			}
		}
		internal int _EngineTime  = 0;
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
