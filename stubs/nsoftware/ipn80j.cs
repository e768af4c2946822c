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
    internal partial class ipn80j
    {
        public ipn80j() { }
        public int d() { throw new NotImplementedException(); }
        public object b(int index) { throw new NotImplementedException(); }
        public void f(object item) { throw new NotImplementedException(); }
    }
}
