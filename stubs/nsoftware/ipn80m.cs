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
    public interface ipn80m
    {
        void e(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string sourceAddress, int sourcePort, bool[] respond);
        void e(byte[] packet, int direction, string packetAddress, int packetPort);
        void e(byte[] packet, string sourceAddress, int sourcePort, int errorCode, string errorDescription, bool[] report);
        void e(int errorCode, string description);
        void e(int passwordType, string user, string[] password, int[] encryptionAlgorithm);
        void e(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int nonRepeaters, int maxRepetitions, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond);
        void e(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond);
        void e(string password, int authAlgorithm, string[] hash);
        void e(string user, byte[] engineId, int[] securityLevel);
        void e(string user, string authenticationProtocol, string authenticationPassword, string encryptionAlgorithm, string encryptionPassword);
        void f(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond);
        void g(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond);
    }
}
