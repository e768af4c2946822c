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
    public class ipz80at
    {
        public ipz80at(object owner, object sink) { }
        public bool bh() { throw new NotImplementedException(); }
        public byte[] cp(byte[] b) { throw new NotImplementedException(); }
        public byte[] cq(byte[] b) { throw new NotImplementedException(); }
        public int bb() { throw new NotImplementedException(); }
        public int be() { throw new NotImplementedException(); }
        public object cg() { throw new NotImplementedException(); }
        public string a1(string s) { throw new NotImplementedException(); }
        public Stream cn(Stream s) { throw new NotImplementedException(); }
        public Stream co(Stream s) { throw new NotImplementedException(); }
        public void a8(object o) { throw new NotImplementedException(); }
        public void b(bool b) { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
        public void w(int i) { throw new NotImplementedException(); }
        public void x(int i) { throw new NotImplementedException(); }
    }
}
