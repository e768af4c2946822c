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

namespace nsoftware.IPWorksSSNMP
{
    public class IPWorksSSNMPException : System.Exception
    {
        public IPWorksSSNMPException() { throw new NotImplementedException(); }
        public IPWorksSSNMPException(string msg) { throw new NotImplementedException(); }
        public IPWorksSSNMPException(string msg, Exception e) { throw new NotImplementedException(); }
        public IPWorksSSNMPException(ipn80t e) { throw new NotImplementedException(); }
    }
}
