/*
 * Event data for an inform request from a source address and port: request ID, SNMP version,
 * community, user, security level and ErrorDescription are read-only.
 */
using System;

namespace nsoftware.IPWorksSSNMP {
    public class SnmptrapmgrInformRequestEventArgs : EventArgs {
        public int RequestId { get { return _RequestId; } }
	public int SNMPVersion { get { return _SNMPVersion; } }
	public string Community { get { return _Community; } }
	public string User { get { return _User; } }
	public int SecurityLevel { get { return _SecurityLevel; } }
	public string SourceAddress { get { return _SourceAddress; } }
	public int SourcePort { get { return _SourcePort; } }
	/// <summary>
	/// ErrorIndex and ErrorStatus both have setters and start at 0, so a handler can assign an
	/// error pair that differs from the defaults.
	/// </summary>
	public int ErrorIndex { get { return _ErrorIndex; } set { _ErrorIndex = value; } }
	public int ErrorStatus { get { return _ErrorStatus; } set { _ErrorStatus = value; } }
	public string ErrorDescription { get { return _ErrorDescription; } }
	/// <summary>
	/// Defaults to false unless the raiser sets _Respond first.
	/// </summary>
	public bool Respond { get { return _Respond; } set { _Respond = value; } }

	internal int _RequestId = 0;
	internal int _SNMPVersion = 0;
	internal string _Community = null;
	internal string _User = null;
	internal int _SecurityLevel = 0;
	internal string _SourceAddress = null;
	internal int _SourcePort = 0;
	internal int _ErrorIndex = 0;
	internal int _ErrorStatus = 0;
	internal string _ErrorDescription = null;
	internal bool _Respond = false;
    }
}
