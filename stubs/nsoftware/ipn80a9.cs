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
    public static class ipn80a9
    {
        public static byte[] CopyBytes(byte[] b, int off, int len) { throw new NotImplementedException(); }
        public static long GetHighLimit() { throw new NotImplementedException(); }
        public static byte[] ah(byte[] b, int off, int len) { throw new NotImplementedException(); }
        public static string j(string s, int i) { throw new NotImplementedException(); }
        public static string NormalizeString(string s) { throw new NotImplementedException(); }
        public static string t(string s) { throw new NotImplementedException(); }
    }
}
