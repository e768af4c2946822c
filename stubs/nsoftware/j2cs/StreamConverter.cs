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
    public class StreamConverter
    {
        public static object System2JavaStream(Stream s) { throw new NotImplementedException(); }
        public static Stream Java2SystemStream(object s) { throw new NotImplementedException(); }
    }
}
