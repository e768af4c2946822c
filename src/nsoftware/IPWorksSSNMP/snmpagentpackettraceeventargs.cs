/*
 * Holds one traced packet: the raw bytes with a string form derived on every read, a direction
 * code, and the packet's address and port. Every member is read-only to code outside the assembly.
 */
using System;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

using System.Timers;
using nsoftware;
using nsoftware.core;
using nsoftware.IPWorksSSNMP;

namespace nsoftware.IPWorksSSNMP {
	public class SnmpagentPacketTraceEventArgs : System.EventArgs {
		public byte[] PacketB {
			get {
				byte[] retval = _PacketB;
				return retval; 
			}
		}
		internal byte[] _PacketB  = null;
		public string Packet {
			get {
				var retval = nsoftware.core.j2cs.HexCodec.b(PacketB);
				return retval; 
			}
		}
		/// <summary>
		/// Direction is a bare int with no enum or range check applied here.
		/// </summary>
		public int Direction {
			get {
				int retval = _Direction;
				return retval; 
			}
		}
		internal int _Direction  = 0;
		public string PacketAddress {
			get {
				string retval = _PacketAddress;
				return retval; 
			}
		}
		internal string _PacketAddress  = null;
		public int PacketPort {
			get {
				int retval = _PacketPort;
				return retval; 
			}
		}
		internal int _PacketPort  = 0;

	}
}
