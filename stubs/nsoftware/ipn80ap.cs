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
    public static class ipn80ap
    {
        public static bool a9() { throw new NotImplementedException(); }
        public static byte[] EmptyBytes;
        public static string EmptyString;
        public static string d;
    }
}
