// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): the base of the agent (SnmpAgentEngine), manager
// (SnmpManagerEngine) and trap manager (SnmpTrapManagerEngine) engines, written from the wrappers' calls and from SnmpAgentEngine/SnmpManagerEngine/SnmpEventDispatcher.cs.
// It holds the UDP socket (LocalHost:LocalPort, read on its own thread while open), the object list, the SNMPv3 user
// cache and USM checks (engine discovery, time window, digest, privacy), the callbacks the engines override, and the
// event fork: while a thread is inside DoEvents, callbacks from the socket thread are run on it (SnmpEventDispatcher.Run).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace nsoftware.core
{
    internal class SnmpEngine
    {
        // An entry of the SNMPv3 user cache (an empty name is the "other" user of SNMPv1/v2c requests).
        internal class CacheEntry
        {
            internal string Name = "", AuthPassword = "", PrivPassword = "";
            internal byte[] EngineId = ipn80ap.EmptyBytes;
            internal int AuthProto, PrivAlgo, Level = -1;
        }

        internal static readonly string[] PrivNames = { "", "DES", "AES", "3DES" };

        public object m_forkThread;
        public SnmpEventDispatcher m_forker;
        public int ConnectionCount;
        public int m_type;
        public SnmpCoder m_Coder = new SnmpCoder();

        protected object m_forkingControl;
        protected j2cs.EngineObjectList objects = new j2cs.EngineObjectList();
        protected List<CacheEntry> cache = new List<CacheEntry>();
        protected int version = 2, requestId, boots = 1;
        protected DateTime started = DateTime.UtcNow;
        private UdpClient sock;
        private bool active, acceptData = true, destroyed;
        private string localHost = "";
        private int localPort, msgId = Environment.TickCount & 0xFFFF;
        private byte[] localEngineId = ipn80ap.EmptyBytes;
        private object sync, defaultSync = new object(), sockLock = new object(), runLock = new object();
        private SnmpEngineException handlerError;
        private Dictionary<string, byte[]> keys = new Dictionary<string, byte[]>();
        private Dictionary<string, int> stats = new Dictionary<string, int>();     // USM statistics counters

        public SnmpEngine(object parent, object forkingControl)
        {
            m_forkingControl = forkingControl ?? this;
            m_forker = new SnmpEventDispatcher(this, m_forkingControl);
        }

        internal object Sync { get { return sync ?? defaultSync; } }
        internal static SnmpEngineException Unsupported(string what) { return new SnmpEngineException(null, 206, "Unsupported " + what); }

        #region Members called by every component
        public object de() { return sync; }
        public void dl(object o) { sync = o; }
        public void dp(SnmpEngineException e) { handlerError = e; }          // an event handler failed
        public j2cs.EngineObjectList by() { return objects; }
        public j2cs.EngineObjectList GetObjects() { return objects; }
        public bool cc() { return acceptData; }
        public void e(bool b) { acceptData = b; }
        public bool co() { return active; }
        public void a(bool b) { if (b) DoStart("Active"); else DoStop("Active"); }
        public byte[] b5() { return localEngineId; }
        public void s(byte[] b) { localEngineId = b ?? ipn80ap.EmptyBytes; }
        public string cd() { return localHost; }
        public void a4(string s) { localHost = s ?? ""; }
        public int cs() { return localPort; }
        public void aq(int p) { if (active) throw new SnmpEngineException(null, 207, "Cannot change LocalPort while active."); localPort = p; }
        public int bv() { return requestId; }
        public void n(int i) { requestId = i; }
        public int bd() { return version; }
        public void ag(int v) { if (v < 1 || v > 3) throw new SnmpEngineException(null, 302, "Invalid SNMP version " + v); version = v; }
        public void b9() { lock (Sync) objects.Clear(); }

        public string ay(string oid)
        {
            string o = SnmpBytes.NormalizeString(oid);
            foreach (SnmpEngineObject w in objects) if (w.GetIdent() == o) return Encoding.UTF8.GetString(w.GetValue());
            throw new SnmpEngineException(null, 208, "Object not found: " + oid);
        }

        // "name=value;name2=value2" sets, "name" reads (ConfigInternal of each engine).
        public string a7(string cfg)
        {
            string r = "";
            foreach (string item in (cfg ?? "").Split(';'))
                if (item.Trim().Length > 0) r = ConfigInternal(new ConfigItem(item));
            return r;
        }

        protected internal virtual string ConfigInternal(ConfigItem cfg)
        {
            throw new SnmpEngineException(null, 302, "Unknown configuration setting: " + cfg.Name);
        }

        // DoEvents: callbacks waiting in the fork run on this thread.
        public void c1()
        {
            m_forkThread = SnmpThreads.GetForkThread();
            lock (m_forkingControl) if (m_forker.Complete()) Monitor.Wait(m_forkingControl, 10);
            lock (runLock) if (!m_forker.Complete()) m_forker.Run();
            m_forkThread = null;
        }

        // The socket thread hands a callback to the DoEvents thread and waits for it (or runs it, DoEvents being left).
        public void SignalFork()
        {
            lock (m_forkingControl)
            {
                Monitor.PulseAll(m_forkingControl);
                while (!m_forker.Complete() && m_forkThread != null) Monitor.Wait(m_forkingControl, 20);
            }
            lock (runLock) if (!m_forker.Complete()) m_forker.Run();
        }

        protected bool MustFork()
        {
            return ConnectionCount > 0 && m_forkThread != null && SnmpThreads.GetForkThread() != m_forkThread;
        }

        public void Dispose()
        {
            DoStop("Dispose");
            destroyed = true;
        }

        public void CheckDestroyed()
        {
            if (destroyed) throw new SnmpEngineException(null, 209, "The component has been disposed.");
        }

        public virtual void DoStart(string name)
        {
            CheckDestroyed();
            lock (sockLock)
            {
                Open();
                active = true;
            }
        }

        public virtual void DoStop(string name)
        {
            lock (sockLock)
            {
                active = false;
                ConnectionCount = 0;
                if (sock != null) sock.Close();
                sock = null;
            }
        }
        #endregion

        #region User cache
        protected void AddEntry(CacheEntry u)
        {
            lock (Sync)
            {
                cache.RemoveAll(x => x.Name == u.Name && x.AuthProto == u.AuthProto && Same(x.EngineId, u.EngineId));
                cache.Add(u);
            }
            UserEntry(u);
        }

        protected void UserEntry(CacheEntry u)
        {
            OnUserEntry(u.EngineId, boots, EngineTime(), u.Name, SnmpAuthProtocols.toString(u.AuthProto), u.AuthPassword,
                u.PrivAlgo >= 0 && u.PrivAlgo < 4 ? PrivNames[u.PrivAlgo] : u.PrivAlgo.ToString(), u.PrivPassword);
        }

        public void b8() { lock (Sync) cache.Clear(); }                       // ClearCache
        public void bn() { foreach (CacheEntry u in cache.ToArray()) UserEntry(u); }   // ShowCache

        // HashPasswords: the keys of every password are computed now (HashPassword event).
        public virtual void bg()
        {
            foreach (CacheEntry u in cache.ToArray())
            {
                if (u.AuthProto > 0 && u.AuthPassword != "") Ku(u.AuthPassword, u.AuthProto);
                if (u.AuthProto > 0 && u.PrivPassword != "") Ku(u.PrivPassword, u.AuthProto);
            }
        }

        // The password key (RFC 3414 A.2); the application may give it through the HashPassword event.
        protected byte[] Ku(string password, int proto)
        {
            string k = proto + ":" + password;
            lock (keys)
                if (keys.ContainsKey(k)) return keys[k];
            string[] hash = { j2cs.HexCodec.b(SnmpCoder.PasswordToKey(password, proto)) };
            OnUserLookup(password, proto - 1, hash);
            byte[] r = j2cs.HexCodec.a(hash[0]);
            lock (keys) keys[k] = r;
            return r;
        }

        // Sets the keys of a message for a user, localized to the authoritative engine.
        protected void Keys(SnmpMessage m, CacheEntry u, byte[] engineId)
        {
            m.AuthProto = u.AuthProto;
            m.PrivAlgo = u.PrivAlgo;
            if (m.SecurityLevel > 0) m.AuthKey = SnmpCoder.Localize(Ku(u.AuthPassword, u.AuthProto), engineId, u.AuthProto);
            if (m.SecurityLevel > 1) m.PrivKey = SnmpCoder.Localize(Ku(u.PrivPassword, u.AuthProto), engineId, u.AuthProto);
        }

        protected static bool Same(byte[] a, byte[] b)
        {
            if (a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; i++) if (a[i] != b[i]) return false;
            return true;
        }

        internal byte[] LocalEngineId()
        {
            if (localEngineId.Length == 0)      // RFC 3411 text format, from the host name
                localEngineId = SnmpCoder.Cat(new byte[] { 0x80, 0, 0, 0, 4 }, Encoding.ASCII.GetBytes(Dns.GetHostName()));
            return localEngineId;
        }

        internal int EngineTime() { return (int)(DateTime.UtcNow - started).TotalSeconds; }
        #endregion

        #region Sending and receiving
        private void Open()
        {
            if (sock != null) return;
            IPAddress ip = localHost == "" ? IPAddress.Any : Address(localHost);
            try { sock = new UdpClient(new IPEndPoint(ip, localPort)); }
            catch (SocketException e) { throw new SnmpEngineException(e, 210, "Cannot bind to " + ip + ":" + localPort + ": " + e.Message); }
            ConnectionCount = 1;
            UdpClient s = sock;
            Thread t = new Thread(() => Receive(s));
            t.IsBackground = true;
            t.Start();
        }

        internal static IPAddress Address(string host)
        {
            IPAddress ip;
            if (IPAddress.TryParse(host, out ip)) return ip;
            foreach (IPAddress a in Dns.GetHostAddresses(host)) if (a.AddressFamily == AddressFamily.InterNetwork) return a;
            throw new SnmpEngineException(null, 211, "Cannot resolve host " + host);
        }

        protected void Send(byte[] data, string host, int port)
        {
            IPEndPoint to = new IPEndPoint(Address(host), port);
            OnPacketTrace(data, 2, to.Address.ToString(), port);
            lock (sockLock)
            {
                if (sock == null && m_type == 1) Open();        // the manager listens for the answers
                if (sock != null) { sock.Send(data, data.Length, to); return; }
            }
            using (UdpClient u = new UdpClient()) u.Send(data, data.Length, to);
        }

        private void Receive(UdpClient s)
        {
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try { data = s.Receive(ref from); }
                catch (SocketException) { if (sock != s) return; continue; }
                catch (ObjectDisposedException) { return; }
                if (!acceptData) continue;
                try
                {
                    lock (Sync) Dispatch(data, from.Address.ToString(), from.Port);
                }
                catch (SnmpEngineException e) { OnError(e.b(), e.a()); }
                catch (Exception e) { OnError(-1, e.Message); }
            }
        }

        private void Dispatch(byte[] data, string addr, int port)
        {
            SnmpMessage m;
            try { m = SnmpCoder.Decode(data); }
            catch (Exception e)
            {
                OnBadPacket(data, addr, port, e is SnmpEngineException ? ((SnmpEngineException)e).b() : 201, e.Message, new bool[1]);
                return;
            }
            OnPacketTrace(data, 1, addr, port);
            handlerError = null;
            if (m.Version != 3 || Secure(m, addr, port)) Process(m, addr, port);
        }

        // The engine's answer to one received message.
        protected virtual void Process(SnmpMessage m, string addr, int port) { }

        // USM checks of a received SNMPv3 message; false when it was answered by a report or dropped.
        private bool Secure(SnmpMessage m, string addr, int port)
        {
            int level = m.SecurityLevel;
            bool authoritative = (m.Flags & 4) != 0;            // reportable: a request or an inform, to us
            byte[] engine = authoritative ? LocalEngineId() : m.EngineId;
            if (authoritative && !Same(m.EngineId, engine))
            {
                bool[] respond = { true };
                OnDiscoveryRequest(m.EngineId, m.Boots, m.Time, m.User, level, addr, port, respond);
                if (respond[0]) Report(m, SnmpConstants.OID_UsmStatsUnknownEngineIDs, null, addr, port);
                return false;
            }
            if (!authoritative && !CheckEngine(m, addr, port)) return false;
            List<CacheEntry> users;
            lock (Sync) users = cache.FindAll(c => c.Name == m.User && (c.EngineId.Length == 0 || Same(c.EngineId, engine)));
            CacheEntry own = User(m);
            if (own != null) users.Add(own);
            if (users.Count == 0)
                return level == 0 && m.PduType == SnmpCoder.REPORT || Refuse(m, SnmpConstants.OID_UsmStatsUnknownUserNames, null, addr, port);
            int allowed = 0;
            foreach (CacheEntry u in users)
            {
                if (u.Level < 0 && u.AuthProto == 0 && u.PrivAlgo == 0)
                {
                    int[] l = { 0 };
                    OnGetUserSecurityLevel(u.Name, engine, l);
                    u.Level = l[0];
                }
                allowed = Math.Max(allowed, u.Level >= 0 ? u.Level : u.AuthProto == 0 ? 0 : u.PrivAlgo == 0 ? 1 : 2);
            }
            if (level > allowed) return Refuse(m, SnmpConstants.OID_UsmStatsUnsupportedSecLevels, null, addr, port);
            if (level == 0) return true;
            CacheEntry key = null;
            foreach (CacheEntry u in users)         // with "any" protocol, a user has one entry per protocol
            {
                if (u.AuthProto == 0) continue;
                Password(0, u, engine);
                if (level > 1) Password(1, u, engine);
                Keys(m, u, engine);
                if (SnmpCoder.Verify(m)) { key = u; break; }
            }
            if (key == null) return Refuse(m, SnmpConstants.OID_UsmStatsWrongDigests, null, addr, port);
            if (authoritative && (m.Boots != boots || Math.Abs(m.Time - EngineTime()) > 150))
            {
                bool[] respond = { true };
                OnDiscoveryRequestEx(m.EngineId, m.Boots, m.Time, m.User, level, addr, port, respond);
                if (respond[0]) Report(m, SnmpConstants.OID_UsmStatsNotInTimeWindows, key, addr, port);
                return false;
            }
            if (level > 1)
            {
                try { SnmpCoder.Decrypt(m); }
                catch (Exception) { return Refuse(m, SnmpConstants.OID_UsmStatsDecryptionErrors, key, addr, port); }
            }
            return true;
        }

        // An engine that is not authoritative for the message checks the sender's engine (trap manager).
        protected virtual bool CheckEngine(SnmpMessage m, string addr, int port) { return true; }

        // The user of a message sent to us by an engine that knows it only through its own settings (manager).
        protected virtual CacheEntry User(SnmpMessage m) { return null; }

        private void Password(int type, CacheEntry u, byte[] engine)
        {
            if ((type == 0 ? u.AuthPassword : u.PrivPassword) != "") return;
            string[] p = { "" };
            int[] alg = { type == 0 ? u.AuthProto - 1 : u.PrivAlgo };
            OnGetUserPassword(type, u.Name, engine, p, alg);
            if (type == 0) u.AuthPassword = p[0]; else u.PrivPassword = p[0];
        }

        private bool Refuse(SnmpMessage m, string counter, CacheEntry u, string addr, int port)
        {
            if ((m.Flags & 4) != 0) Report(m, counter, u, addr, port);
            return false;
        }

        // A REPORT with one USM statistics counter, as the authoritative engine (RFC 3414 3.2).
        private void Report(SnmpMessage req, string counter, CacheEntry u, string addr, int port)
        {
            SnmpMessage r = new SnmpMessage();
            r.Version = 3;
            r.PduType = SnmpCoder.REPORT;
            r.MsgId = req.MsgId;
            r.RequestId = req.PduType != 0 ? req.RequestId : 0;
            r.User = req.User;
            int n;
            lock (stats) stats[counter] = n = (stats.ContainsKey(counter) ? stats[counter] : 0) + 1;
            r.Bindings.Add(new SnmpEngineObject(counter, Encoding.ASCII.GetBytes(n.ToString()), 65));
            if (u != null && req.SecurityLevel > 0 && u.AuthProto > 0) r.SecurityLevel = 1;
            SendSecure(r, u, addr, port);
        }

        // Encodes and sends a v3 message as the authoritative engine (responses, reports, traps).
        protected byte[] SendSecure(SnmpMessage m, CacheEntry u, string host, int port)
        {
            m.Version = 3;
            m.EngineId = m.ContextEngineId = LocalEngineId();
            m.Boots = boots;
            m.Time = EngineTime();
            if (u != null) Keys(m, u, m.EngineId);
            byte[] data = SnmpCoder.Encode(m);
            Send(data, host, port);
            return data;
        }

        protected int NextMsgId() { return Interlocked.Increment(ref msgId) & 0x7FFFFFFF; }

        // A failure of an event handler during the processing of a message (dp) makes it a genErr.
        protected bool HandlerFailed() { bool r = handlerError != null; handlerError = null; return r; }

        // Traps and informs received by the manager and the trap manager.
        protected void Notification(SnmpMessage m, string addr, int port)
        {
            objects.Clear();
            foreach (SnmpEngineObject w in m.Bindings) objects.Add(w);
            requestId = m.RequestId;
            if (m.PduType == SnmpCoder.INFORM)
            {
                int[] ei = { 0 }, es = { 0 };
                bool[] respond = { true };
                OnInformRequest(m.RequestId, m.ApiVersion, m.Community, m.User, m.SecurityLevel, addr, port, ei, es, "", respond);
                if (HandlerFailed()) { es[0] = 5; ei[0] = 0; }
                if (respond[0] || es[0] != 0) Answer(m, es[0], ei[0], addr, port);
                return;
            }
            string oid = "";
            long ts = m.TimeStamp;
            string agent = m.Version == 0 ? m.AgentAddress : addr;
            if (m.PduType == SnmpCoder.TRAPV1)       // RFC 3584 3.1
                oid = m.Generic < 6 ? SnmpCoder.SnmpTraps + "." + (m.Generic + 1) : m.Enterprise + ".0." + m.Specific;
            else
            {
                for (int i = objects.Count - 1; i >= 0; i--)
                {
                    SnmpEngineObject w = (SnmpEngineObject)objects[i];
                    string v = Encoding.UTF8.GetString(w.GetValue());
                    if (w.GetIdent() == SnmpCoder.SysUpTimeOid) long.TryParse(v, out ts);
                    else if (w.GetIdent() == SnmpCoder.TrapOidOid) oid = v;
                    else continue;
                    objects.RemoveAt(i);
                }
            }
            OnTrap(m.RequestId, m.ApiVersion, m.Community, m.User, m.SecurityLevel, oid, (int)ts, agent, addr, port);
        }

        // The Response PDU to a request, with the objects, in the request's version and security.
        protected void Answer(SnmpMessage req, int status, int index, string host, int port)
        {
            SnmpMessage r = new SnmpMessage();
            r.Version = req.Version;
            r.Community = req.Community;
            r.PduType = SnmpCoder.RESPONSE;
            r.RequestId = req.RequestId;
            if (r.Version == 0 && status > 5)            // RFC 3584 4.4: v2 errors in a v1 response
                status = new int[] { 2, 3, 3, 3, 3, 2, 3, 5, 5, 5, 2, 2, 2 }[Math.Min(status, 18) - 6];
            r.ErrorStatus = status;
            r.ErrorIndex = status == 0 ? 0 : index;
            foreach (SnmpEngineObject w in objects) r.Bindings.Add(w);
            if (r.Version == 3)         // we are the authoritative engine; the keys are those that checked the request
            {
                r.MsgId = req.MsgId;
                r.User = req.User;
                r.SecurityLevel = req.SecurityLevel;
                r.EngineId = req.EngineId;
                r.ContextEngineId = req.ContextEngineId;
                r.ContextName = req.ContextName;
                r.Boots = boots;
                r.Time = EngineTime();
                r.AuthProto = req.AuthProto; r.AuthKey = req.AuthKey;
                r.PrivAlgo = req.PrivAlgo; r.PrivKey = req.PrivKey;
            }
            Send(SnmpCoder.Encode(r), host, port);
        }
        #endregion

        #region Callbacks (overridden by the engines; run again on the DoEvents thread by SnmpEventDispatcher.Run)
        public virtual void OnAuthenticationCheck(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort, bool isNew, bool[] accept) { }
        public virtual void OnBadPacket(byte[] packet, string remoteAddress, int remotePort, int errorCode, string errorDescription, bool[] respond) { }
        public virtual void OnDiscoveryRequest(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort, bool[] respond) { }
        public virtual void OnDiscoveryRequestEx(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort, bool[] respond) { }
        public virtual void OnDiscoveryResponse(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort) { }
        public virtual void OnDiscoveryResponseEx(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort) { }
        public virtual void OnError(int errorCode, string errorDescription) { }
        public virtual void OnGetBulkRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int nonRepeaters, int maxRepetitions, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) { }
        public virtual void OnGetNextRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) { }
        public virtual void OnGetRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) { }
        public virtual void OnGetUserPassword(int passwordType, string user, byte[] engineId, string[] password, int[] algorithm) { }
        public virtual void OnGetUserSecurityLevel(string user, byte[] engineId, int[] securityLevel) { }
        public virtual void OnInformRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) { }
        public virtual void OnPacketCheck(byte[] packet, byte[] data, string remoteAddress, int remotePort, bool flag) { }
        public virtual void OnPacketTrace(byte[] packet, int direction, string remoteAddress, int remotePort) { }
        public virtual void OnResponse(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int errorIndex, int errorStatus, string errorDescription) { }
        public virtual void OnSetRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) { }
        public virtual void OnTrap(int messageId, int version, string community, string user, int securityLevel, string trapOid, int timeStamp, string agentAddress, string remoteAddress, int remotePort) { }
        public virtual void OnUserEntry(byte[] engineId, int engineBoots, int engineTime, string user, string value1, string value2, string value3, string value4) { }
        public virtual void OnUserLookup(string name, int type, string[] result) { }
        #endregion
    }
}
