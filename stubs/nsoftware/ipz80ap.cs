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
    public interface ipz80ap
    {
        void q(byte[] data, string filename, long bytesProcessed, int percentProcessed);
        void r(string[] filename, bool[] overwrite);
        void s(string description, int errorCode, int index, string filename, bool[] ignore);
        void t(int index, bool[] skip);
        void u(int index);
    }
}
