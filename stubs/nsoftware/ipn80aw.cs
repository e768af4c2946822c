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
    public class ipn80aw
    {
        public ipn80aw(object owner, object sink) { }
        public static Hashtable djt;
        public bool bh() { throw new NotImplementedException(); }
        public int bn() { throw new NotImplementedException(); }
        public int bk() { throw new NotImplementedException(); }
        public int bm() { throw new NotImplementedException(); }
        public int bo() { throw new NotImplementedException(); }
        public object de() { throw new NotImplementedException(); }
        public string a7(string s) { throw new NotImplementedException(); }
        public string bc() { throw new NotImplementedException(); }
        public string be() { throw new NotImplementedException(); }
        public string bg() { throw new NotImplementedException(); }
        public string bi() { throw new NotImplementedException(); }
        public string bj() { throw new NotImplementedException(); }
        public string bl() { throw new NotImplementedException(); }
        public string br() { throw new NotImplementedException(); }
        public string bt() { throw new NotImplementedException(); }
        public string bu() { throw new NotImplementedException(); }
        public void a0(string s) { throw new NotImplementedException(); }
        public void az(string s) { throw new NotImplementedException(); }
        public void bf() { throw new NotImplementedException(); }
        public void bp() { throw new NotImplementedException(); }
        public void bv() { throw new NotImplementedException(); }
        public void bw() { throw new NotImplementedException(); }
        public void c(bool b) { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
        public void dl(object o) { throw new NotImplementedException(); }
        public void dp(ipn80t e) { throw new NotImplementedException(); }
    }
}
