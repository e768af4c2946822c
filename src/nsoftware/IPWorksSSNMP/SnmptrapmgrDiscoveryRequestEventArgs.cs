/*
 * Event data for a discovery request from a source address and port, carrying engine ID bytes,
 * boots, time, user and security level read-only.
 */
using nsoftware.core.j2cs;
using System;

namespace nsoftware.IPWorksSSNMP {
    public class SnmptrapmgrDiscoveryRequestEventArgs : EventArgs {
        public byte[] EngineIdB { get { return _EngineIdB; } }
	public string EngineId { get { return HexCodec.b(EngineIdB);}}
	public int EngineBoots { get { return _EngineBoots; } }
	public int EngineTime { get { return _EngineTime; } }
	public string User { get { return _User; } }
	public int SecurityLevel { get { return _SecurityLevel; } }
	public string SourceAddress { get { return _SourceAddress; } }
	public int SourcePort { get { return _SourcePort; } }
	/// <summary>
	/// Respond is the only setter and starts false; it changes only if a handler assigns it or
	/// _Respond was set first.
	/// </summary>
	public bool Respond { get { return _Respond; } set { _Respond = value; } }

	internal byte[] _EngineIdB = null;
	internal int _EngineBoots = 0;
	internal int _EngineTime = 0;
	internal string _User = null;
	internal int _SecurityLevel = 0;
	internal string _SourceAddress = null;
	internal int _SourcePort = 0;
	internal bool _Respond = false;
    }
}
