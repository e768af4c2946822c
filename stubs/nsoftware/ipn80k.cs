using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using nsoftware.IPWorksSSNMP;
using nsoftware.IPWorksZip;
using nsoftware.core;

namespace nsoftware.core
{
    internal class ipn80k
    {
        public ipn80k(object parent, object forkingControl) { }
        protected internal virtual string ConfigInternal(ipn80r cfg) { throw new NotImplementedException(); }
        public virtual void DoStart(string name) { throw new NotImplementedException(); }
        public virtual void DoStop(string name) { throw new NotImplementedException(); }
        public virtual void OnAuthenticationCheck(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort, bool isNew, bool[] accept) { throw new NotImplementedException(); }
        public virtual void OnBadPacket(byte[] packet, string remoteAddress, int remotePort, int errorCode, string errorDescription, bool[] respond) { throw new NotImplementedException(); }
        public virtual void OnDiscoveryRequest(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort, bool[] respond) { throw new NotImplementedException(); }
        public virtual void OnDiscoveryRequestEx(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort, bool[] respond) { throw new NotImplementedException(); }
        public virtual void OnDiscoveryResponse(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort) { throw new NotImplementedException(); }
        public virtual void OnDiscoveryResponseEx(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort) { throw new NotImplementedException(); }
        public virtual void OnError(int errorCode, string errorDescription) { throw new NotImplementedException(); }
        public virtual void OnGetBulkRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int nonRepeaters, int maxRepetitions, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) { throw new NotImplementedException(); }
        public virtual void OnGetNextRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) { throw new NotImplementedException(); }
        public virtual void OnGetRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) { throw new NotImplementedException(); }
        public virtual void OnGetUserPassword(int passwordType, string user, byte[] engineId, string[] password, int[] algorithm) { throw new NotImplementedException(); }
        public virtual void OnGetUserSecurityLevel(string user, byte[] engineId, int[] securityLevel) { throw new NotImplementedException(); }
        public virtual void OnInformRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) { throw new NotImplementedException(); }
        public virtual void OnPacketCheck(byte[] packet, byte[] data, string remoteAddress, int remotePort, bool flag) { throw new NotImplementedException(); }
        public virtual void OnPacketTrace(byte[] packet, int direction, string remoteAddress, int remotePort) { throw new NotImplementedException(); }
        public virtual void OnResponse(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int errorIndex, int errorStatus, string errorDescription) { throw new NotImplementedException(); }
        public virtual void OnSetRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) { throw new NotImplementedException(); }
        public virtual void OnTrap(int messageId, int version, string community, string user, int securityLevel, string trapOid, int timeStamp, string agentAddress, string remoteAddress, int remotePort) { throw new NotImplementedException(); }
        public virtual void OnUserEntry(byte[] engineId, int engineBoots, int engineTime, string user, string value1, string value2, string value3, string value4) { throw new NotImplementedException(); }
        public virtual void OnUserLookup(string name, int type, string[] result) { throw new NotImplementedException(); }
        public object m_forkThread;
        public ipn80k_Forker m_forker;
        public int ConnectionCount;
        public int m_type;
        public long m_Offset;
        public ipn80k_Coder m_Coder;
        public byte[] m_Packets;
        public void CheckDestroyed() { throw new NotImplementedException(); }
        public void SignalFork() { throw new NotImplementedException(); }
        public nsoftware.core.j2cs.ipn80j GetObjects() { throw new NotImplementedException(); }
        public int GetBindingCount() { throw new NotImplementedException(); }
        public void RetrieveVariableBindings_UNCHECKED() { throw new NotImplementedException(); }
        public int FindPacket(byte[] packets) { throw new NotImplementedException(); }
        public void EmitDoneEvents(byte[] packets, int a, int b) { throw new NotImplementedException(); }
        public int NextIP() { throw new NotImplementedException(); }
        public void SendTrapPacket(string host, int ip, int port, string ident, int outId, string community) { throw new NotImplementedException(); }
        public void SendTrap(string dest, int ip) { throw new NotImplementedException(); }
    }
}
