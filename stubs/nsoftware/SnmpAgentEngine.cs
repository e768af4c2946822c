// Stands in for the IP*Works! S/SNMP agent engine (nsoftware, not available), with src/nsoftware/core/
// SnmpAgentEngine.cs: the members Snmpagent calls, written from the wrapper's calls and docs.
// It answers Get, GetNext, GetBulk and Set requests through the wrapper's events, and sends responses and traps.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace nsoftware.core
{
    internal partial class SnmpAgentEngine
    {
        public int m_TrapPort = 162;
        public byte[] m_Packets = ipn80ap.EmptyBytes;        // the last trap sent
        private string trapAgentAddress = "", trapCommunity = "public", trapEnterprise = "", trapOid = "";
        private int authProtocol = 1, trapId;
        private long upTimeBase = SnmpBytes.GetHighLimit();

        public string GetTrapAgentAddress() { return trapAgentAddress; }
        public void SetTrapAgentAddress(string s) { trapAgentAddress = s ?? ""; }
        public string GetTrapCommunity() { return trapCommunity; }
        public void SetTrapCommunity(string s) { trapCommunity = s ?? ""; }
        public string GetTrapEnterprise() { return trapEnterprise; }
        public void SetTrapEnterprise(string s) { trapEnterprise = SnmpBytes.NormalizeString(s); }
        // The protocol of users added with an authentication password but no protocol.
        public int GetAuthenticationProtocol() { return authProtocol; }
        public void SetAuthenticationProtocol(int p) { authProtocol = p; }

        // SysUpTime, in hundredths of a second.
        public int bw() { return (int)(SnmpBytes.GetHighLimit() - upTimeBase); }
        public void ak(int v) { upTimeBase = SnmpBytes.GetHighLimit() - v; }

        // AddUser / RemoveUser
        public void dv(string user, int authenticationProtocol, string authenticationPassword, int encryptionAlgorithm, string encryptionPassword)
        {
            CacheEntry u = new CacheEntry();
            u.Name = user ?? "";
            u.AuthPassword = authenticationPassword ?? "";
            u.AuthProto = authenticationProtocol == 0 && u.AuthPassword != "" ? authProtocol : authenticationProtocol;
            u.PrivAlgo = encryptionAlgorithm;
            u.PrivPassword = encryptionPassword ?? "";
            AddEntry(u);
        }

        public void aw(string user) { lock (Sync) cache.RemoveAll(x => x.Name == user); }

        protected override void Process(SnmpMessage m, string addr, int port)
        {
            int t = m.PduType;
            if (t != SnmpCoder.GET && t != SnmpCoder.GETNEXT && t != SnmpCoder.SET && t != SnmpCoder.GETBULK) return;
            if (m.Version != 3 && !cache.Exists(x => x.Name == "")) return;    // v1/v2c are served to the "other" user
            objects.Clear();
            foreach (SnmpEngineObject w in m.Bindings) objects.Add(w);
            requestId = m.RequestId;
            version = m.ApiVersion;
            int[] ei = { 0 }, es = { 0 };
            bool[] respond = { false };
            if (t == SnmpCoder.GET) OnGetRequest(m.RequestId, version, m.Community, m.User, m.SecurityLevel, addr, port, ei, es, "", respond);
            else if (t == SnmpCoder.GETNEXT) OnGetNextRequest(m.RequestId, version, m.Community, m.User, m.SecurityLevel, addr, port, ei, es, "", respond);
            else if (t == SnmpCoder.SET) OnSetRequest(m.RequestId, version, m.Community, m.User, m.SecurityLevel, addr, port, ei, es, "", respond);
            else OnGetBulkRequest(m.RequestId, version, m.Community, m.User, m.SecurityLevel, addr, port, m.ErrorStatus, m.ErrorIndex, ei, es, "", respond);
            if (HandlerFailed()) { es[0] = 5; ei[0] = 0; }
            if (respond[0] || es[0] != 0) Answer(m, es[0], ei[0], addr, port);
        }

        // SendResponse (v3: with the first user of the cache)
        public void i(string remoteHost, int remotePort, int requestId, string community, int errorStatus, int errorIndex)
        {
            if (version == 3)
            {
                CacheEntry u = FirstUser();
                w(remoteHost, remotePort, requestId, errorStatus, errorIndex, u.Name, u.AuthProto, u.AuthPassword, u.PrivAlgo, u.PrivPassword);
                return;
            }
            SnmpMessage req = new SnmpMessage();
            req.ApiVersion = version;
            req.Community = community;
            req.RequestId = requestId;
            lock (Sync) Answer(req, errorStatus, errorIndex, remoteHost, remotePort);
        }

        // SendSecureResponse
        public void w(string remoteHost, int remotePort, int requestId, int errorStatus, int errorIndex, string user, int authenticationProtocol, string authenticationPassword, int encryptionAlgorithm, string encryptionPassword)
        {
            SnmpMessage r = Secure(SnmpCoder.RESPONSE, requestId, user, authenticationProtocol, authenticationPassword, encryptionAlgorithm, encryptionPassword);
            r.MsgId = requestId;
            r.ErrorStatus = errorStatus;
            r.ErrorIndex = errorIndex;
            lock (Sync)
            {
                foreach (SnmpEngineObject o in objects) r.Bindings.Add(o);
                SendSecure(r, Entry(r, authenticationProtocol, authenticationPassword, encryptionAlgorithm, encryptionPassword), remoteHost, remotePort);
            }
        }

        // SendTrap: through SnmpAgentEngine.cs SendTrap(dest) -> SendTrap(dest, NextIP()) -> SendTrapPacket
        public void x(string remoteHost, string trapOID)
        {
            lock (Sync)
            {
                trapOid = SnmpBytes.NormalizeString(trapOID);
                SendTrap(remoteHost);
            }
        }

        public void SendTrap(string dest, int id)
        {
            SendTrapPacket(dest, id, m_TrapPort, trapOid, version, trapCommunity);
        }

        public int NextIP() { return Interlocked.Increment(ref trapId) & 0x7FFFFFFF; }

        // A v1 (RFC 3584 3.2 mapping of the trap OID) or v2c trap with the objects; v3 with the first user of the cache.
        public void SendTrapPacket(string host, int id, int port, string oid, int ver, string community)
        {
            if (ver == 3)
            {
                CacheEntry u = FirstUser();
                @do(host, oid, u.Name, u.AuthProto, u.AuthPassword, u.PrivAlgo, u.PrivPassword);
                return;
            }
            SnmpMessage m = new SnmpMessage();
            m.ApiVersion = ver;
            m.Community = community;
            if (ver == 1)
            {
                string[] p = oid.Split('.');
                int last = int.Parse(p[p.Length - 1]);
                m.PduType = SnmpCoder.TRAPV1;
                if (oid.StartsWith(SnmpCoder.SnmpTraps + ".") && p.Length == 10 && last >= 1 && last <= 6)
                {
                    m.Generic = last - 1;
                    m.Enterprise = trapEnterprise != "" ? trapEnterprise : SnmpCoder.SnmpTraps;
                }
                else
                {
                    m.Generic = 6;
                    m.Specific = last;
                    m.Enterprise = string.Join(".", p, 0, p.Length - (p.Length > 2 && p[p.Length - 2] == "0" ? 2 : 1));
                }
                m.AgentAddress = trapAgentAddress != "" ? trapAgentAddress : LocalAddressFor(host);
                m.TimeStamp = bw();
                foreach (SnmpEngineObject o in objects) m.Bindings.Add(o);
            }
            else
            {
                m.PduType = SnmpCoder.TRAP;
                m.RequestId = id;
                TrapBindings(m, oid);
            }
            m_Packets = SnmpCoder.Encode(m);
            Send(m_Packets, host, port);
        }

        // SendSecureTrap
        public void @do(string remoteHost, string trapOID, string user, int authenticationProtocol, string authenticationPassword, int encryptionAlgorithm, string encryptionPassword)
        {
            SnmpMessage m = Secure(SnmpCoder.TRAP, NextIP(), user, authenticationProtocol, authenticationPassword, encryptionAlgorithm, encryptionPassword);
            m.MsgId = NextMsgId();
            lock (Sync)
            {
                TrapBindings(m, SnmpBytes.NormalizeString(trapOID));
                m_Packets = SendSecure(m, Entry(m, authenticationProtocol, authenticationPassword, encryptionAlgorithm, encryptionPassword), remoteHost, m_TrapPort);
            }
        }

        private void TrapBindings(SnmpMessage m, string oid)
        {
            m.Bindings.Add(new SnmpEngineObject(SnmpCoder.SysUpTimeOid, Encoding.ASCII.GetBytes(bw().ToString()), 67));
            m.Bindings.Add(new SnmpEngineObject(SnmpCoder.TrapOidOid, Encoding.ASCII.GetBytes(oid), 6));
            foreach (SnmpEngineObject o in objects) m.Bindings.Add(o);
        }

        private SnmpMessage Secure(int pdu, int id, string user, int ap, string apw, int ea, string epw)
        {
            SnmpMessage m = new SnmpMessage();
            m.Version = 3;
            m.PduType = pdu;
            m.RequestId = id;
            m.User = user ?? "";
            m.SecurityLevel = ap == 0 || string.IsNullOrEmpty(apw) ? 0 : ea == 0 || string.IsNullOrEmpty(epw) ? 1 : 2;
            return m;
        }

        private CacheEntry Entry(SnmpMessage m, int ap, string apw, int ea, string epw)
        {
            CacheEntry u = new CacheEntry();
            u.Name = m.User; u.AuthProto = ap; u.AuthPassword = apw ?? ""; u.PrivAlgo = ea; u.PrivPassword = epw ?? "";
            return u;
        }

        private CacheEntry FirstUser()
        {
            CacheEntry u = cache.Find(x => x.Name != "");
            if (u == null) throw new SnmpEngineException(null, 213, "No SNMPv3 user in the cache.");
            return u;
        }

        // The local address a packet to that host leaves from (v1 trap agent-addr).
        private static string LocalAddressFor(string host)
        {
            using (Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                s.Connect(Address(host), 9);
                return ((IPEndPoint)s.LocalEndPoint).Address.ToString();
            }
        }

        // Request id of a packet; -1 when it is not an SNMP message.
        public int FindPacket(byte[] packet)
        {
            try { return SnmpCoder.Decode(packet).RequestId; }
            catch (SnmpEngineException) { return -1; }
        }

        // Reports a packet that went wrong (BadPacket event).
        public void EmitDoneEvents(byte[] packet, int port, int errorCode)
        {
            OnBadPacket(packet, "", port, errorCode, "Invalid SNMP packet", new bool[1]);
        }
    }
}
