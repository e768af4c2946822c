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
        public IPWorksZipException() { }
        public IPWorksZipException(string msg) { }
        public IPWorksZipException(string msg, Exception e) { }
        public IPWorksZipException(ZIPException e) { }
        public IPWorksZipException(ipz80d e) { }
    }
}
