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
    public interface GzipEventRaiser
    {
        void RaiseOnBeginFile(int index, bool[] skip);
        void RaiseOnEndFile(int index);
        void RaiseOnError(string description, int errorCode, int index, string filename, bool[] ignore);
        void RaiseOnOverwrite(string[] filename, bool[] overwrite);
        void RaiseOnProgress(byte[] data, string filename, long bytesProcessed, int percentProcessed);
    }
}
