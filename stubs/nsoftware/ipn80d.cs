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
    public class ipn80d
    {
        public int e() { throw new NotImplementedException(); }
        public string f() { throw new NotImplementedException(); }
        public void a(char c) { throw new NotImplementedException(); }
        public void d(int i) { throw new NotImplementedException(); }
        public void g(string s) { throw new NotImplementedException(); }
        public void h(object o) { throw new NotImplementedException(); }
    }
}
