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
    public class ZIPException : System.Exception
    {
        public ZIPException(Exception e, int code, string msg) { }
        public int getCode() { throw new NotImplementedException(); }
        public string getMessage() { throw new NotImplementedException(); }
    }
}
