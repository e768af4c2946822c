/*
 * Event data giving a handler a user name and engine ID; the handler may set SecurityLevel, which
 * stays 0 unless assigned.
 */
using nsoftware.core.j2cs;
using System;

namespace nsoftware.IPWorksSSNMP {
    public class SnmptrapmgrGetUserSecurityLevelEventArgs : EventArgs {
        public string User { get { return _User; } }
	public byte[] EngineIdB { get { return _EngineIdB; } }
	public string EngineId { get { return HexCodec.b(EngineIdB);}}
	public int SecurityLevel { get { return _SecurityLevel; } set { _SecurityLevel = value; } }

	internal string _User = null;
	internal byte[] _EngineIdB = null;
	internal int _SecurityLevel = 0;
    }
}
