/*
 * Read-only event data for a received trap: request ID, SNMP version, community, user, security
 * level, trap OID, timestamp, an agent address kept apart from the source address, and the source
 * port. No property has a setter, so only code in the assembly fills it in, through the internal
 * fields.
 */
using System;

namespace nsoftware.IPWorksSSNMP {
    public class SnmptrapmgrTrapEventArgs : EventArgs {
        public int RequestId { get { return _RequestId; } }
	public int SNMPVersion { get { return _SNMPVersion; } }
	public string Community { get { return _Community; } }
	public string User { get { return _User; } }
	public int SecurityLevel { get { return _SecurityLevel; } }
	public string TrapOID { get { return _TrapOID; } }
	public int TimeStamp { get { return _TimeStamp; } }
	public string AgentAddress { get { return _AgentAddress; } }
	public string SourceAddress { get { return _SourceAddress; } }
	public int SourcePort { get { return _SourcePort; } }

	internal int _RequestId = 0;
	internal int _SNMPVersion = 0;
	internal string _Community = null;
	internal string _User = null;
	internal int _SecurityLevel = 0;
	internal string _TrapOID = null;
	internal int _TimeStamp = 0;
	internal string _AgentAddress = null;
	internal string _SourceAddress = null;
	internal int _SourcePort = 0;
    }
}
