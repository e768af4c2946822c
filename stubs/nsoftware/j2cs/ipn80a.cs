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
    public class ipn80a
    {
        public static void c(object component) { throw new NotImplementedException(); }
        public static void d(object component) { throw new NotImplementedException(); }
    }
}
