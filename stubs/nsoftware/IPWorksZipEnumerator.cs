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
    public class IPWorksZipEnumerator : IEnumerator
    {
        public object Current { get { throw new NotImplementedException(); } }
        public bool MoveNext() { throw new NotImplementedException(); }
        public void Reset() { throw new NotImplementedException(); }
        public IPWorksZipEnumerator(IEnumerator e, wfc_unwrap_method m) { }
    }
}
