// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): one SNMP message of any version, as the
// codec (SnmpCoder) decodes it or encodes it for the agent, manager and trap manager engines.
using System.Collections.Generic;

namespace nsoftware.core
{
    internal class SnmpMessage
    {
        internal int Version = 1;                      // on the wire: 0 = v1, 1 = v2c, 3 = v3
        internal string Community = "";
        internal int PduType, RequestId, ErrorStatus, ErrorIndex;   // GetBulk: non-repeaters, max-repetitions
        internal List<SnmpEngineObject> Bindings = new List<SnmpEngineObject>();

        // SNMPv1 trap fields
        internal string Enterprise = "", AgentAddress = "0.0.0.0";
        internal int Generic, Specific;
        internal long TimeStamp;

        // SNMPv3 (USM) fields: flags 1 = auth, 2 = priv, 4 = reportable
        internal int MsgId, Flags, Boots, Time;
        internal byte[] EngineId = ipn80ap.EmptyBytes, ContextEngineId = ipn80ap.EmptyBytes;
        internal string User = "", ContextName = "";
        internal byte[] PrivParams = ipn80ap.EmptyBytes, Encrypted, Raw;
        internal int AuthOffset;
        internal int AuthProto, PrivAlgo;              // 1 MD5 / 2 SHA; 1 DES / 2 AES
        internal byte[] AuthKey, PrivKey;              // keys localized to the authoritative engine

        // 0 noAuthNoPriv, 1 authNoPriv, 2 authPriv
        internal int SecurityLevel
        {
            get { return (Flags & 1) == 0 ? 0 : (Flags & 2) == 0 ? 1 : 2; }
            set { Flags = (Flags & 4) | (value == 0 ? 0 : value == 1 ? 1 : 3); }
        }

        // The SNMPVersion numbering of the components: 1 = V1, 2 = V2c, 3 = V3
        internal int ApiVersion
        {
            get { return Version == 0 ? 1 : Version == 1 ? 2 : 3; }
            set { Version = value == 1 ? 0 : value == 2 ? 1 : 3; }
        }
    }
}
