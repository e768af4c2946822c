/*
 * Event data about an engine seen from a remote address and port: engine ID, boots, time, user,
 * security level and IsNew are read-only. EngineId is rebuilt from EngineIdB by HexCodec.b on each
 * read.
 */
using nsoftware.core.j2cs;
using System;

namespace nsoftware.IPWorksSSNMP {
    public class SnmptrapmgrCheckEngineEventArgs : EventArgs {
        public byte[] EngineIdB { get { return _EngineIdB; } }
	public string EngineId { get { return HexCodec.b(EngineIdB);}}
	public int EngineBoots { get { return _EngineBoots; } }
	public int EngineTime { get { return _EngineTime; } }
	public string User { get { return _User; } }
	public int SecurityLevel { get { return _SecurityLevel; } }
	public string RemoteAddress { get { return _RemoteAddress; } }
	public int RemotePort { get { return _RemotePort; } }
	public bool IsNew { get { return _IsNew; } }
	/// <summary>
	/// Accept is the only setter and starts false unless the raiser assigns _Accept beforehand.
	/// </summary>
	public bool Accept { get { return _Accept; } set { _Accept = value; } }

	internal byte[] _EngineIdB = null;
	internal int _EngineBoots = 0;
	internal int _EngineTime = 0;
	internal string _User = null;
	internal int _SecurityLevel = 0;
	internal string _RemoteAddress = null;
	internal int _RemotePort = 0;
	internal bool _IsNew = false;
	internal bool _Accept = false;
    }
}
