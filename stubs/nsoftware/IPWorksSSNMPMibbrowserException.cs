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
    public class IPWorksSSNMPMibbrowserException : nsoftware.IPWorksSSNMP.IPWorksSSNMPException
    {
        public IPWorksSSNMPMibbrowserException(ipn80t e) { }
    }
}
