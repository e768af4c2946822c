/*
 * Holds the data for a rejected packet: the raw bytes, the sender's address and port, and an error
 * code and description, all filled in by assembly code through the internal fields. Report is the
 * only member a handler can change, and it starts out false.
 */
using System;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

using System.Timers;
using nsoftware;
using nsoftware.core;
using nsoftware.IPWorksSSNMP;

namespace nsoftware.IPWorksSSNMP {
	public class SnmpagentBadPacketEventArgs : System.EventArgs {
		public byte[] PacketB {
			get {
				byte[] retval = _PacketB;
				return retval; 
			}
		}
		internal byte[] _PacketB  = null;
		/// <summary>
		/// Computed from PacketB by HexCodec.b on every read and never cached. PacketB returns the
		/// stored array itself, so changes to that array show up here.
		/// </summary>
		public string Packet {
			get {
				var retval = nsoftware.core.j2cs.HexCodec.b(PacketB);
				return retval; 
			}
		}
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
		public int ErrorCode {
			get {
				int retval = _ErrorCode;
				return retval; 
			}
		}
		internal int _ErrorCode  = 0;
		public string ErrorDescription {
			get {
				string retval = _ErrorDescription;
				return retval; 
			}
		}
		internal string _ErrorDescription  = null;
		public bool Report {
			get {
				bool retval = _Report;
				return retval; 
			}
			set {
                _Report = value;
			}
		}
		internal bool _Report  = false;

	}
}
