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
    internal partial class ipn80al
    {
        public bool ba() { throw new NotImplementedException(); }
        public bool cc() { throw new NotImplementedException(); }
        public bool co() { throw new NotImplementedException(); }
        public byte[] b5() { throw new NotImplementedException(); }
        public byte[] bx() { throw new NotImplementedException(); }
        public object by() { throw new NotImplementedException(); }
        public int a9() { throw new NotImplementedException(); }
        public int bb() { throw new NotImplementedException(); }
        public int bc() { throw new NotImplementedException(); }
        public int bm() { throw new NotImplementedException(); }
        public int bs() { throw new NotImplementedException(); }
        public int bv() { throw new NotImplementedException(); }
        public int c5() { throw new NotImplementedException(); }
        public int cr() { throw new NotImplementedException(); }
        public int cs() { throw new NotImplementedException(); }
        public int bq() { throw new NotImplementedException(); }
        public int bj() { throw new NotImplementedException(); }
        public int bd() { throw new NotImplementedException(); }
        public object de() { throw new NotImplementedException(); }
        public string a7(string s) { throw new NotImplementedException(); }
        public string ay(string s) { throw new NotImplementedException(); }
        public string b3() { throw new NotImplementedException(); }
        public string b4() { throw new NotImplementedException(); }
        public string b6() { throw new NotImplementedException(); }
        public string be() { throw new NotImplementedException(); }
        public string bl() { throw new NotImplementedException(); }
        public string cd() { throw new NotImplementedException(); }
        public string cv() { throw new NotImplementedException(); }
        public void a(bool b) { throw new NotImplementedException(); }
        public void b(bool b) { throw new NotImplementedException(); }
        public void e(bool b) { throw new NotImplementedException(); }
        public void a0(string s) { throw new NotImplementedException(); }
        public void a2(string s) { throw new NotImplementedException(); }
        public void a4(string s) { throw new NotImplementedException(); }
        public void aw(string s) { throw new NotImplementedException(); }
        public void h(string s) { throw new NotImplementedException(); }
        public void t(string s) { throw new NotImplementedException(); }
        public void u(string s) { throw new NotImplementedException(); }
        public void ab(int i) { throw new NotImplementedException(); }
        public void ac(int i) { throw new NotImplementedException(); }
        public void ad(int i) { throw new NotImplementedException(); }
        public void ae(int i) { throw new NotImplementedException(); }
        public void ag(int i) { throw new NotImplementedException(); }
        public void ah(int i) { throw new NotImplementedException(); }
        public void ai(int i) { throw new NotImplementedException(); }
        public void aq(int i) { throw new NotImplementedException(); }
        public void ar(int i) { throw new NotImplementedException(); }
        public void n(int i) { throw new NotImplementedException(); }
        public void j(int a, int b) { throw new NotImplementedException(); }
        public void b2() { throw new NotImplementedException(); }
        public void b7() { throw new NotImplementedException(); }
        public void b9() { throw new NotImplementedException(); }
        public void bf() { throw new NotImplementedException(); }
        public void bg() { throw new NotImplementedException(); }
        public void bo() { throw new NotImplementedException(); }
        public void bp() { throw new NotImplementedException(); }
        public void br() { throw new NotImplementedException(); }
        public void c1() { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
        public void dl(object o) { throw new NotImplementedException(); }
        public void dp(ipn80t e) { throw new NotImplementedException(); }
        public void r(byte[] b) { throw new NotImplementedException(); }
        public void s(byte[] b) { throw new NotImplementedException(); }
    }
}
