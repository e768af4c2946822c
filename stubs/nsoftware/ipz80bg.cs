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
    public class ipz80bg
    {
        public ipz80bg(object owner, object sink) { }
        public bool b0() { throw new NotImplementedException(); }
        public bool b2() { throw new NotImplementedException(); }
        public int b4() { throw new NotImplementedException(); }
        public object bp() { throw new NotImplementedException(); }
        public object cg() { throw new NotImplementedException(); }
        public string a1(string s) { throw new NotImplementedException(); }
        public string b1() { throw new NotImplementedException(); }
        public string b6() { throw new NotImplementedException(); }
        public string bh() { throw new NotImplementedException(); }
        public string bz() { throw new NotImplementedException(); }
        public void a4(object s) { throw new NotImplementedException(); }
        public void a5(object s) { throw new NotImplementedException(); }
        public void a8(object o) { throw new NotImplementedException(); }
        public void aa(int i) { throw new NotImplementedException(); }
        public void af(string s) { throw new NotImplementedException(); }
        public void ag(string s) { throw new NotImplementedException(); }
        public void am(string s) { throw new NotImplementedException(); }
        public void ao(string s) { throw new NotImplementedException(); }
        public void ap(string s) { throw new NotImplementedException(); }
        public void aq(string s) { throw new NotImplementedException(); }
        public void ba(string s) { throw new NotImplementedException(); }
        public void bc() { throw new NotImplementedException(); }
        public void bd() { throw new NotImplementedException(); }
        public void bj() { throw new NotImplementedException(); }
        public void bt() { throw new NotImplementedException(); }
        public void bx() { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
        public void e(bool b) { throw new NotImplementedException(); }
        public void f(bool b) { throw new NotImplementedException(); }
        public void m(ipz80d e) { throw new NotImplementedException(); }
        public void x() { throw new NotImplementedException(); }
    }
}
