/*
 * Read-only trace of one packet: raw bytes, an integer Direction code, address and port. Packet is
 * rebuilt from PacketB by HexCodec.b on every read.
 */
using nsoftware.core.j2cs;
using System;

namespace nsoftware.IPWorksSSNMP {
    public class SnmptrapmgrPacketTraceEventArgs : EventArgs {
        public byte[] PacketB { get { return _PacketB; } }
	public string Packet { get { return HexCodec.b(PacketB);}}
	public int Direction { get { return _Direction; } }
	public string PacketAddress { get { return _PacketAddress; } }
	public int PacketPort { get { return _PacketPort; } }

	internal byte[] _PacketB = null;
	internal int _Direction = 0;
	internal string _PacketAddress = null;
	internal int _PacketPort = 0;
    }
}
