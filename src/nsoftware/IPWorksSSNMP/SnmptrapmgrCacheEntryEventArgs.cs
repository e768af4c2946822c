/*
 * Read-only event data for one cache entry: engine ID bytes, boots and time counters, user name,
 * and authentication and encryption settings and passwords, all as plain values. No property has a
 * setter, so only code in the assembly fills it in, through the internal fields.
 */
using nsoftware.core.j2cs;
using System;

namespace nsoftware.IPWorksSSNMP {
    public class SnmptrapmgrCacheEntryEventArgs : EventArgs {
        public byte[] EngineIdB { get { return _EngineIdB; } }
	/// <summary>
	/// Rebuilt from EngineIdB by calling HexCodec.b on every read, not stored.
	/// </summary>
	public string EngineId { get { return HexCodec.b(EngineIdB);}}
	public int EngineBoots { get { return _EngineBoots; } }
	public int EngineTime { get { return _EngineTime; } }
	public string User { get { return _User; } }
	public string AuthenticationProtocol { get { return _AuthenticationProtocol; } }
	public string AuthenticationPassword { get { return _AuthenticationPassword; } }
	public string EncryptionAlgorithm { get { return _EncryptionAlgorithm; } }
	public string EncryptionPassword { get { return _EncryptionPassword; } }

	internal byte[] _EngineIdB = null;
	internal int _EngineBoots = 0;
	internal int _EngineTime = 0;
	internal string _User = null;
	internal string _AuthenticationProtocol = null;
	internal string _AuthenticationPassword = null;
	internal string _EncryptionAlgorithm = null;
	internal string _EncryptionPassword = null;
    }
}
