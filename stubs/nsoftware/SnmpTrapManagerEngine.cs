// Stands in for the IP*Works! S/SNMP trap manager engine (nsoftware, not available), written from the calls and
// docs of Snmptrapmgr (src/nsoftware/IPWorksSSNMP/Snmptrapmgr.cs): it listens on LocalHost:LocalPort (162) while
// Active, and receives v1/v2c/v3 traps and informs; for SNMPv3 it keeps the remote engines and their users.
using System;
using System.Collections.Generic;

namespace nsoftware.core
{
    internal class SnmpTrapManagerEngine : SnmpEngine
    {
        private ISnmpEventSink _Module;
        private Dictionary<string, long[]> engines = new Dictionary<string, long[]>();   // id -> boots, time, clock

        public SnmpTrapManagerEngine(object parent, object forkingControl) : base(parent, forkingControl)
        {
            _Module = parent as ISnmpEventSink;
            m_type = 3;
        }

        // AddEngine / RemoveEngine
        public void dq(byte[] engineId, int engineBoots, int engineTime)
        {
            lock (engines) engines[j2cs.HexCodec.b(engineId)] = new long[] { engineBoots, engineTime, SnmpBytes.GetHighLimit() };
        }

        public void t(byte[] engineId) { lock (engines) engines.Remove(j2cs.HexCodec.b(engineId)); }

        // AddUser / RemoveUser (an empty engine id: the user of any engine)
        public void dn(string user, byte[] engineId, int authenticationProtocol, string authenticationPassword, int encryptionAlgorithm, string encryptionPassword)
        {
            CacheEntry u = new CacheEntry();
            u.Name = user ?? ""; u.EngineId = engineId ?? ipn80ap.EmptyBytes;
            u.AuthProto = authenticationProtocol; u.AuthPassword = authenticationPassword ?? "";
            u.PrivAlgo = encryptionAlgorithm; u.PrivPassword = encryptionPassword ?? "";
            AddEntry(u);
        }

        public void av(string user, byte[] engineId)
        {
            lock (Sync) cache.RemoveAll(x => x.Name == user && Same(x.EngineId, engineId ?? ipn80ap.EmptyBytes));
        }

        // A new engine, or one whose boots or time moved, is accepted by the CheckEngine event.
        protected override bool CheckEngine(SnmpMessage m, string addr, int port)
        {
            string k = j2cs.HexCodec.b(m.EngineId);
            long[] e;
            lock (engines) engines.TryGetValue(k, out e);
            if (e != null && e[0] == m.Boots && Math.Abs(e[1] + (SnmpBytes.GetHighLimit() - e[2]) / 100 - m.Time) <= 150) return true;
            bool[] accept = { true };
            OnAuthenticationCheck(m.EngineId, m.Boots, m.Time, m.User, m.SecurityLevel, addr, port, e == null, accept);
            if (accept[0]) dq(m.EngineId, m.Boots, m.Time);
            return accept[0];
        }

        protected override void Process(SnmpMessage m, string addr, int port)
        {
            if (m.PduType == SnmpCoder.TRAP || m.PduType == SnmpCoder.TRAPV1 || m.PduType == SnmpCoder.INFORM)
                Notification(m, addr, port);
        }

        #region Callbacks to Snmptrapmgr (forked to the DoEvents thread when there is one)
        public override void OnBadPacket(byte[] packet, string remoteAddress, int remotePort, int errorCode, string errorDescription, bool[] respond)
        {
            if (MustFork()) { m_forker.BadPacket(packet, remoteAddress, remotePort, errorCode, errorDescription, respond); SignalFork(); }
            else if (_Module != null) _Module.OnEvent(packet, remoteAddress, remotePort, errorCode, errorDescription, respond);
        }

        public override void OnUserEntry(byte[] engineId, int engineBoots, int engineTime, string user, string value1, string value2, string value3, string value4)
        {
            if (MustFork()) { m_forker.UserEntry(engineId, engineBoots, engineTime, user, value1, value2, value3, value4); SignalFork(); }
            else if (_Module != null) _Module.OnEvent(engineId, engineBoots, engineTime, user, value1, value2, value3, value4);
        }

        public override void OnAuthenticationCheck(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort, bool isNew, bool[] accept)
        {
            if (MustFork()) { m_forker.AuthenticationCheck(engineId, engineBoots, engineTime, user, securityLevel, remoteAddress, remotePort, isNew, accept); SignalFork(); }
            else if (_Module != null) _Module.OnEvent(engineId, engineBoots, engineTime, user, securityLevel, remoteAddress, remotePort, isNew, accept);
        }

        public override void OnDiscoveryRequest(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort, bool[] respond)
        {
            if (MustFork()) { m_forker.DiscoveryRequest(engineId, engineBoots, engineTime, user, securityLevel, remoteAddress, remotePort, respond); SignalFork(); }
            else if (_Module != null) _Module.OnEvent(engineId, engineBoots, engineTime, user, securityLevel, remoteAddress, remotePort, respond);
        }

        public override void OnDiscoveryRequestEx(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort, bool[] respond)
        {
            if (MustFork()) { m_forker.DiscoveryRequestEx(engineId, engineBoots, engineTime, user, securityLevel, remoteAddress, remotePort, respond); SignalFork(); }
            else if (_Module != null) _Module.OnEvent(engineId, engineBoots, engineTime, user, securityLevel, remoteAddress, remotePort, respond);
        }

        public override void OnError(int errorCode, string errorDescription)
        {
            if (MustFork()) { m_forker.Error(errorCode, errorDescription); SignalFork(); }
            else if (_Module != null) _Module.OnEvent(errorCode, errorDescription);
        }

        public override void OnGetUserPassword(int passwordType, string user, byte[] engineId, string[] password, int[] algorithm)
        {
            if (MustFork()) { m_forker.GetUserPassword(passwordType, user, engineId, password, algorithm); SignalFork(); }
            else if (_Module != null) _Module.OnEvent(passwordType, user, engineId, password, algorithm);
        }

        public override void OnGetUserSecurityLevel(string user, byte[] engineId, int[] securityLevel)
        {
            if (MustFork()) { m_forker.GetUserSecurityLevel(user, engineId, securityLevel); SignalFork(); }
            else if (_Module != null) _Module.OnEvent(user, engineId, securityLevel);
        }

        public override void OnUserLookup(string name, int type, string[] result)
        {
            if (MustFork()) { m_forker.UserLookup(name, type, result); SignalFork(); }
            else if (_Module != null) _Module.OnEvent(name, type, result);
        }

        public override void OnInformRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond)
        {
            if (MustFork()) { m_forker.InformRequest(messageId, version, community, user, securityLevel, remoteAddress, remotePort, errorIndex, errorStatus, errorDescription, respond); SignalFork(); }
            else if (_Module != null) _Module.OnEvent(messageId, version, community, user, securityLevel, remoteAddress, remotePort, errorIndex, errorStatus, errorDescription, respond);
        }

        public override void OnPacketTrace(byte[] packet, int direction, string remoteAddress, int remotePort)
        {
            if (MustFork()) { m_forker.PacketTrace(packet, direction, remoteAddress, remotePort); SignalFork(); }
            else if (_Module != null) _Module.OnEvent(packet, direction, remoteAddress, remotePort);
        }

        public override void OnTrap(int messageId, int version, string community, string user, int securityLevel, string trapOid, int timeStamp, string agentAddress, string remoteAddress, int remotePort)
        {
            if (MustFork()) { m_forker.Trap(messageId, version, community, user, securityLevel, trapOid, timeStamp, agentAddress, remoteAddress, remotePort); SignalFork(); }
            else if (_Module != null) _Module.OnEvent(messageId, version, community, user, securityLevel, trapOid, timeStamp, agentAddress, remoteAddress, remotePort);
        }
        #endregion
    }
}
