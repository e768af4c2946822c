/*
 * Event data asking a handler for a user's password: PasswordType, User and engine ID are
 * read-only inputs, while Password and EncryptionAlgorithm are writable answers.
 */
using nsoftware.core.j2cs;
using System;

namespace nsoftware.IPWorksSSNMP {
    public class SnmptrapmgrGetUserPasswordEventArgs : EventArgs {
        public int PasswordType { get { return _PasswordType; } }
	public string User { get { return _User; } }
	public byte[] EngineIdB { get { return _EngineIdB; } }
	public string EngineId { get { return HexCodec.b(EngineIdB);}}
	public string Password { get { return _Password; } set { _Password = value; } }
	/// <summary>
	/// An int here, unlike the string EncryptionAlgorithm in the cache-entry event data.
	/// </summary>
	public int EncryptionAlgorithm { get { return _EncryptionAlgorithm; } set { _EncryptionAlgorithm = value; } }

	internal int _PasswordType = 0;
	internal string _User = null;
	internal byte[] _EngineIdB = null;
	internal string _Password = null;
	internal int _EncryptionAlgorithm = 0;
    }
}
