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
    public class ipz80d
    {
        public static object p(Stream s) { throw new NotImplementedException(); }
    }
}
