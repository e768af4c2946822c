/*
 * Event data handed to handlers for a packet that could not be processed, giving its raw bytes,
 * source address and port, error code and description read-only, plus one writable Report flag
 * that starts false.
 */
using nsoftware.core.j2cs;
using System;

namespace nsoftware.IPWorksSSNMP {
    public class SnmptrapmgrBadPacketEventArgs : EventArgs {
        public byte[] PacketB { get { return _PacketB; } }
	/// <summary>
	/// Rebuilt from PacketB by calling HexCodec.b on every read; nothing is cached.
	/// </summary>
	public string Packet { get { return HexCodec.b(PacketB);}}
	public string SourceAddress { get { return _SourceAddress; } }
	public int SourcePort { get { return _SourcePort; } }
	public int ErrorCode { get { return _ErrorCode; } }
	public string ErrorDescription { get { return _ErrorDescription; } }
	public bool Report { get { return _Report; } set { _Report = value; } }

	internal byte[] _PacketB = null;
	internal string _SourceAddress = null;
	internal int _SourcePort = 0;
	internal int _ErrorCode = 0;
	internal string _ErrorDescription = null;
	internal bool _Report = false;
    }
}
