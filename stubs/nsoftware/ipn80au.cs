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
    internal partial class ipn80au
    {
        public int m_TrapPort;
        public string GetTrapAgentAddress() { throw new NotImplementedException(); }
        public void SetTrapAgentAddress(string s) { throw new NotImplementedException(); }
        public string GetTrapCommunity() { throw new NotImplementedException(); }
        public void SetTrapCommunity(string s) { throw new NotImplementedException(); }
        public string GetTrapEnterprise() { throw new NotImplementedException(); }
        public void SetTrapEnterprise(string s) { throw new NotImplementedException(); }
        public int GetAuthenticationProtocol() { throw new NotImplementedException(); }
        public void SetAuthenticationProtocol(int p) { throw new NotImplementedException(); }
        public bool cc() { throw new NotImplementedException(); }
        public bool co() { throw new NotImplementedException(); }
        public byte[] b5() { throw new NotImplementedException(); }
        public object by() { throw new NotImplementedException(); }
        public int bv() { throw new NotImplementedException(); }
        public int bw() { throw new NotImplementedException(); }
        public int cs() { throw new NotImplementedException(); }
        public int bd() { throw new NotImplementedException(); }
        public object de() { throw new NotImplementedException(); }
        public string a7(string s) { throw new NotImplementedException(); }
        public string ay(string s) { throw new NotImplementedException(); }
        public string cd() { throw new NotImplementedException(); }
        public void a(bool b) { throw new NotImplementedException(); }
        public void e(bool b) { throw new NotImplementedException(); }
        public void a4(string s) { throw new NotImplementedException(); }
        public void aw(string s) { throw new NotImplementedException(); }
        public void ag(int i) { throw new NotImplementedException(); }
        public void ak(int i) { throw new NotImplementedException(); }
        public void aq(int i) { throw new NotImplementedException(); }
        public void n(int i) { throw new NotImplementedException(); }
        public void b8() { throw new NotImplementedException(); }
        public void b9() { throw new NotImplementedException(); }
        public void bg() { throw new NotImplementedException(); }
        public void bn() { throw new NotImplementedException(); }
        public void c1() { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
        public void dl(object o) { throw new NotImplementedException(); }
        public void dp(ipn80t e) { throw new NotImplementedException(); }
        public void @do(string a, string b, string c, int d, string e, int f, string g) { throw new NotImplementedException(); }
        public void dv(string a, int b, string c, int d, string e) { throw new NotImplementedException(); }
        public void i(string a, int b, int c, string d, int e, int f) { throw new NotImplementedException(); }
        public void w(string a, int b, int c, int d, int e, string f, int g, string h, int i, string j) { throw new NotImplementedException(); }
        public void x(string a, string b) { throw new NotImplementedException(); }
        public void s(byte[] b) { throw new NotImplementedException(); }
    }
}
