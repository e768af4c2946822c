// Stands in for the IP*Works! S/SNMP manager engine (nsoftware, not available), with src/nsoftware/core/
// SnmpManagerEngine.cs: the members Snmpmgr calls, written from the wrapper's calls and docs.
// Get, GetNext, GetBulk, Set and Inform requests to RemoteHost:RemotePort (waiting up to Timeout seconds for the
// response when Timeout is not 0), Walk (SnmpManagerEngine.cs AddObject), SNMPv3 discovery, and traps and informs received.
using System;
using System.Text;
using System.Threading;

namespace nsoftware.core
{
    internal partial class SnmpManagerEngine
    {
        public long m_Offset;
        private string authPassword = "", community = "public", encPassword = "", remoteHost = "", user = "", errorDescription = "", report;
        private int authProto = 1, encAlgo = 1, remoteBoots, remotePort = 161, timeout = 60, errorStatus, errorIndex, lastSent = -1, waitingMsg = -1;
        private byte[] remoteEngineId = ipn80ap.EmptyBytes;
        private long remoteTimeBase = SnmpBytes.GetHighLimit();        // hundredths clock at which the remote engine time was 0
        private bool discovering;
        private ManualResetEvent answered = new ManualResetEvent(false);

        public void t(string s) { authPassword = s ?? ""; }
        public string b4() { return authPassword; }
        public void ai(int p) { authProto = p; }
        public int bq() { return authProto; }
        public void a0(string s) { community = s ?? ""; }
        public string bl() { return community; }
        public void ah(int a) { encAlgo = a; }
        public int bj() { return encAlgo; }
        public void u(string s) { encPassword = s ?? ""; }
        public string be() { return encPassword; }
        public string b3() { return errorDescription; }
        public int bs() { return errorIndex; }
        public int bm() { return errorStatus; }
        public void ac(int b) { remoteBoots = b; }
        public int a9() { return remoteBoots; }
        public void r(byte[] b) { remoteEngineId = b ?? ipn80ap.EmptyBytes; }
        public byte[] bx() { return remoteEngineId; }
        public void ad(int t) { remoteTimeBase = SnmpBytes.GetHighLimit() - 100L * t; }
        public int bc() { return (int)((SnmpBytes.GetHighLimit() - remoteTimeBase) / 100); }
        public void h(string s) { remoteHost = s ?? ""; }
        public string cv() { return remoteHost; }
        public void ae(int p) { remotePort = p; }
        public int cr() { return remotePort; }
        public void ar(int t) { timeout = t; }
        public int c5() { return timeout; }
        public void a2(string s) { user = s ?? ""; }
        public string b6() { return user; }
        public void b(bool b) { SetAutoTableIndex(b); }           // StoreWalkObjects
        public bool ba() { return GetAutoTableIndex(); }
        public void ab(int i) { SetTableIndex(i); }                // WalkLimit
        public int bb() { return GetTableIndex(); }
        public void br() { e(false); }                              // Interrupt
        public void aw(string tableOid) { CheckDestroyed(); AddObject(SnmpBytes.NormalizeString(tableOid)); }   // Walk

        public void bp() { Request(SnmpCoder.GET, 0, 0); }
        public void bf() { Request(SnmpCoder.GETNEXT, 0, 0); }
        public void b2() { Request(SnmpCoder.SET, 0, 0); }
        public void bo() { Request(SnmpCoder.INFORM, 0, 0); }
        public void j(int nonRepeaters, int maxRepetitions) { Request(SnmpCoder.GETBULK, nonRepeaters, maxRepetitions); }

        // One step of a walk: the objects go out as a GetNext and come back as the answer.
        public void RetrieveVariableBindings_UNCHECKED() { Request(m_Coder.WalkPdu(), 0, 0); }
        public int GetBindingCount() { return errorStatus; }

        public override void bg()
        {
            base.bg();
            if (authPassword != "") Ku(authPassword, authProto);
            if (encPassword != "") Ku(encPassword, authProto);
        }

        // Discover: the agent's engine id, boots and time, from the report to an empty request.
        public void b7()
        {
            SnmpMessage m = new SnmpMessage();
            m.Version = 3;
            m.Flags = 4;
            m.PduType = SnmpCoder.GET;
            discovering = true;
            try { Exchange(m); }
            finally { discovering = false; }
        }

        private void Request(int pdu, int a, int b)
        {
            if (remoteHost == "") throw new SnmpEngineException(null, 212, "RemoteHost is not set.");
            if (version == 3 && remoteEngineId.Length == 0) b7();
            for (int attempt = 0; attempt < 2; attempt++)
            {
                SnmpMessage m = new SnmpMessage();
                m.ApiVersion = version;
                m.Community = community;
                m.PduType = pdu;
                m.ErrorStatus = a;
                m.ErrorIndex = b;
                m.RequestId = lastSent = requestId == lastSent ? ++requestId : requestId;
                lock (Sync) foreach (SnmpEngineObject o in objects) m.Bindings.Add(o);
                if (version == 3)
                {
                    m.User = user;
                    m.Flags = pdu == SnmpCoder.TRAP ? 0 : 4;
                    m.SecurityLevel = authPassword == "" ? 0 : encPassword == "" ? 1 : 2;
                    m.EngineId = m.ContextEngineId = remoteEngineId;
                    m.Boots = remoteBoots;
                    m.Time = bc();
                    Keys(m, User(m), remoteEngineId);
                }
                Exchange(m);
                if (report != SnmpConstants.OID_UsmStatsNotInTimeWindows) break;      // the report gave the engine time: again
            }
            if (report != null) throw new SnmpEngineException(null, 215, "Report received: " + report);
        }

        // Sends a message and, with a Timeout, waits for its response or report.
        private void Exchange(SnmpMessage m)
        {
            report = null;
            if (m.Version == 3) m.MsgId = NextMsgId();
            waitingMsg = m.Version == 3 ? m.MsgId : m.RequestId;
            answered.Reset();
            Send(SnmpCoder.Encode(m), remoteHost, remotePort);
            if (timeout > 0 && !answered.WaitOne(timeout * 1000))
                throw new SnmpEngineException(null, 301, "Timeout: no response from " + remoteHost + ":" + remotePort);
        }

        protected override CacheEntry User(SnmpMessage m)
        {
            if (m.User != user) return null;
            CacheEntry u = new CacheEntry();
            u.Name = user; u.AuthProto = authProto; u.AuthPassword = authPassword;
            u.PrivAlgo = encPassword == "" ? 0 : encAlgo; u.PrivPassword = encPassword;
            return u;
        }

        protected override void Process(SnmpMessage m, string addr, int port)
        {
            bool mine = (m.Version == 3 ? m.MsgId : m.RequestId) == waitingMsg;
            if (m.PduType == SnmpCoder.RESPONSE)
            {
                objects.Clear();
                foreach (SnmpEngineObject w in m.Bindings) objects.Add(w);
                requestId = m.RequestId;
                errorStatus = m.ErrorStatus;
                errorIndex = m.ErrorIndex;
                errorDescription = errorStatus < SnmpCoder.Errors.Length ? SnmpCoder.Errors[errorStatus] : "error " + errorStatus;
                OnResponse(m.RequestId, m.ApiVersion, m.Community, m.User, m.SecurityLevel, addr, port, errorIndex, errorStatus, errorDescription);
                if (mine) answered.Set();
            }
            else if (m.PduType == SnmpCoder.REPORT)
            {
                string counter = m.Bindings.Count > 0 ? m.Bindings[0].GetIdent() : "";
                if (!mine) return;
                remoteEngineId = m.EngineId;
                remoteBoots = m.Boots;
                ad(m.Time);
                if (discovering) OnDiscoveryResponse(m.EngineId, m.Boots, m.Time, m.User, m.SecurityLevel, addr, port);
                else if (counter == SnmpConstants.OID_UsmStatsNotInTimeWindows) OnDiscoveryResponseEx(m.EngineId, m.Boots, m.Time, m.User, m.SecurityLevel, addr, port);
                if (!discovering) report = counter;
                answered.Set();
            }
            else if (m.PduType == SnmpCoder.TRAP || m.PduType == SnmpCoder.TRAPV1 || m.PduType == SnmpCoder.INFORM)
                Notification(m, addr, port);
        }
    }
}
