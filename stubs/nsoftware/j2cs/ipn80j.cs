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
    public class ipn80j
    {
        public void Add(object o) { throw new NotImplementedException(); }
        public void AddAll(ipn80j l) { throw new NotImplementedException(); }
        public void Clear() { throw new NotImplementedException(); }
        public object Get(int i) { throw new NotImplementedException(); }
    }
}
