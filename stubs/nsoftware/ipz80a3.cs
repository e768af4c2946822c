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
    public static class ipz80a3
    {
        public static string v(int a, Type t, ref int l) { throw new NotImplementedException(); }
        public static void b(int a, Type t, string s) { throw new NotImplementedException(); }
    }
}
