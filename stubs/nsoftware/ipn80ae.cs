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
    public interface ipn80ae
    {
        void c(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort, bool isNew, bool[] accept);
        void c(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string sourceAddress, int sourcePort, bool[] respond);
        void c(byte[] engineId, int engineBoots, int engineTime, string user, string authenticationProtocol, string authenticationPassword, string encryptionAlgorithm, string encryptionPassword);
        void c(byte[] packet, int direction, string packetAddress, int packetPort);
        void c(byte[] packet, string sourceAddress, int sourcePort, int errorCode, string errorDescription, bool[] report);
        void c(int errorCode, string description);
        void c(int passwordType, string user, byte[] engineId, string[] password, int[] encryptionAlgorithm);
        void c(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond);
        void c(int requestId, int SNMPVersion, string community, string user, int securityLevel, string trapOID, int timeStamp, string agentAddress, string sourceAddress, int sourcePort);
        void c(string password, int authAlgorithm, string[] hash);
        void c(string user, byte[] engineId, int[] securityLevel);
    }
}
