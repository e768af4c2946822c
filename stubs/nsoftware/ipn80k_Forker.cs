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
    public class ipn80k_Forker
    {
        public void BadPacket(byte[] a, string b, int c, int d, string e, bool[] f) { throw new NotImplementedException(); }
        public void DiscoveryRequest(byte[] a, int b, int c, string d, int e, string f, int g, bool[] h) { throw new NotImplementedException(); }
        public void DiscoveryRequestEx(byte[] a, int b, int c, string d, int e, string f, int g, bool[] h) { throw new NotImplementedException(); }
        public void DiscoveryResponse(byte[] a, int b, int c, string d, int e, string f, int g) { throw new NotImplementedException(); }
        public void DiscoveryResponseEx(byte[] a, int b, int c, string d, int e, string f, int g) { throw new NotImplementedException(); }
        public void Error(int a, string b) { throw new NotImplementedException(); }
        public void GetBulkRequest(int a, int b, string c, string d, int e, string f, int g, int h, int i, int[] j, int[] k, string l, bool[] m) { throw new NotImplementedException(); }
        public void GetNextRequest(int a, int b, string c, string d, int e, string f, int g, int[] h, int[] i, string j, bool[] k) { throw new NotImplementedException(); }
        public void GetRequest(int a, int b, string c, string d, int e, string f, int g, int[] h, int[] i, string j, bool[] k) { throw new NotImplementedException(); }
        public void GetUserPassword(int a, string b, byte[] c, string[] d, int[] e) { throw new NotImplementedException(); }
        public void GetUserSecurityLevel(string a, byte[] b, int[] c) { throw new NotImplementedException(); }
        public void InformRequest(int a, int b, string c, string d, int e, string f, int g, int[] h, int[] i, string j, bool[] k) { throw new NotImplementedException(); }
        public void PacketTrace(byte[] a, int b, string c, int d) { throw new NotImplementedException(); }
        public void Response(int a, int b, string c, string d, int e, string f, int g, int h, int i, string j) { throw new NotImplementedException(); }
        public void SetRequest(int a, int b, string c, string d, int e, string f, int g, int[] h, int[] i, string j, bool[] k) { throw new NotImplementedException(); }
        public void Trap(int a, int b, string c, string d, int e, string f, int g, string h, string i, int j) { throw new NotImplementedException(); }
        public void UserEntry(byte[] a, int b, int c, string d, string e, string f, string g, string h) { throw new NotImplementedException(); }
        public void UserLookup(string a, int b, string[] c) { throw new NotImplementedException(); }
    }
}
