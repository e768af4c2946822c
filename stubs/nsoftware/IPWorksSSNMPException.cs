// Stands in for the public exception class of IP*Works! S/SNMP (nsoftware, not available), base of the components'
// exceptions; written from the constructors they call. Code is the engine's error code.
using System;
using nsoftware.core;

namespace nsoftware.IPWorksSSNMP
{
    public class IPWorksSSNMPException : Exception
    {
        public int Code { get; private set; }

        public IPWorksSSNMPException() { }
        public IPWorksSSNMPException(string msg) : base(msg) { }
        public IPWorksSSNMPException(string msg, Exception e) : base(msg, e) { }
        internal IPWorksSSNMPException(ipn80t e) : base(e.a(), e) { Code = e.b(); }
    }
}
