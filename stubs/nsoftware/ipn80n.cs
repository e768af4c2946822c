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
    public class ipn80n
    {
        public ipn80n(string s) { }
        public string e() { throw new NotImplementedException(); }
        public static string a() { throw new NotImplementedException(); }
        public string f() { throw new NotImplementedException(); }
    }
}
