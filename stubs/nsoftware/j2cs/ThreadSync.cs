using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace nsoftware.core.j2cs
{
    public class ThreadSync
    {
        public static void BeginWait(object o) { throw new NotImplementedException(); }
        public static void EndWait(object o) { throw new NotImplementedException(); }
    }
}
