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
    public static class ipn80bf
    {
        public static object GetForkThread() { throw new NotImplementedException(); }
        public static void Finish(object o) { throw new NotImplementedException(); }
        public static void e(object component, int n) { throw new NotImplementedException(); }
    }
}
