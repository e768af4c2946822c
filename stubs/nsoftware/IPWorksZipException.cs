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

namespace nsoftware.IPWorksZip
{
    public class IPWorksZipException : System.Exception
    {
        public IPWorksZipException() { throw new NotImplementedException(); }
        public IPWorksZipException(string msg) { throw new NotImplementedException(); }
        public IPWorksZipException(string msg, Exception e) { throw new NotImplementedException(); }
        public IPWorksZipException(ZIPException e) { throw new NotImplementedException(); }
        public IPWorksZipException(ipz80d e) { throw new NotImplementedException(); }
    }
}
