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
    internal partial class ipn80c : ipn80e
    {
        void ipn80e.m(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string sourceAddress, int sourcePort, bool[] respond) { throw new NotImplementedException(); }
        void ipn80e.m(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string sourceAddress, int sourcePort) { throw new NotImplementedException(); }
        void ipn80e.m(byte[] packet, int direction, string packetAddress, int packetPort) { throw new NotImplementedException(); }
        void ipn80e.m(byte[] packet, string sourceAddress, int sourcePort, int errorCode, string errorDescription, bool[] report) { throw new NotImplementedException(); }
        void ipn80e.m(int errorCode, string description) { throw new NotImplementedException(); }
        void ipn80e.m(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int errorIndex, int errorStatus, string errorDescription) { throw new NotImplementedException(); }
        void ipn80e.m(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) { throw new NotImplementedException(); }
        void ipn80e.m(int requestId, int SNMPVersion, string community, string user, int securityLevel, string trapOID, int timeStamp, string sourceAddress, int sourcePort) { throw new NotImplementedException(); }
        void ipn80e.m(string password, int authAlgorithm, string[] hash) { throw new NotImplementedException(); }
        public ipn80c(string file) { }
        public void n(long offset) { throw new NotImplementedException(); }
        public void ak() { throw new NotImplementedException(); }
    }
}
