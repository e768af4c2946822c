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
    public class ipn80bb
    {
        public ipn80bb(object owner, object sink) { }
        public bool cc() { throw new NotImplementedException(); }
        public bool co() { throw new NotImplementedException(); }
        public byte[] b5() { throw new NotImplementedException(); }
        public int bv() { throw new NotImplementedException(); }
        public int cs() { throw new NotImplementedException(); }
        public object by() { throw new NotImplementedException(); }
        public object de() { throw new NotImplementedException(); }
        public string a7(string s) { throw new NotImplementedException(); }
        public string ay(string s) { throw new NotImplementedException(); }
        public string cd() { throw new NotImplementedException(); }
        public void a(bool b) { throw new NotImplementedException(); }
        public void a4(string s) { throw new NotImplementedException(); }
        public void aq(int i) { throw new NotImplementedException(); }
        public void av(string s, byte[] b) { throw new NotImplementedException(); }
        public void b8() { throw new NotImplementedException(); }
        public void b9() { throw new NotImplementedException(); }
        public void bg() { throw new NotImplementedException(); }
        public void bn() { throw new NotImplementedException(); }
        public void c1() { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
        public void dl(object o) { throw new NotImplementedException(); }
        public void dn(string a, byte[] b, int c, string d, int e, string f) { throw new NotImplementedException(); }
        public void dp(ipn80t e) { throw new NotImplementedException(); }
        public void dq(byte[] b, int off, int len) { throw new NotImplementedException(); }
        public void e(bool b) { throw new NotImplementedException(); }
        public void n(int i) { throw new NotImplementedException(); }
        public void s(byte[] b) { throw new NotImplementedException(); }
        public void t(byte[] b) { throw new NotImplementedException(); }
    }
}
