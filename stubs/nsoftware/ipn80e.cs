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
    public interface ipn80e
    {
        void m(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string sourceAddress, int sourcePort, bool[] respond);
        void m(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string sourceAddress, int sourcePort);
        void m(byte[] packet, int direction, string packetAddress, int packetPort);
        void m(byte[] packet, string sourceAddress, int sourcePort, int errorCode, string errorDescription, bool[] report);
        void m(int errorCode, string description);
        void m(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int errorIndex, int errorStatus, string errorDescription);
        void m(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond);
        void m(int requestId, int SNMPVersion, string community, string user, int securityLevel, string trapOID, int timeStamp, string sourceAddress, int sourcePort);
        void m(string password, int authAlgorithm, string[] hash);
    }
}
