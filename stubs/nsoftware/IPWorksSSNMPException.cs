// Stands in for the public exception class of IP*Works! S/SNMP (nsoftware, not available), base of the components'
// exceptions; written from the constructors they call.
using System;
using nsoftware.core;

namespace nsoftware.IPWorksSSNMP
{
    public class IPWorksSSNMPException : Exception
    {
        public IPWorksSSNMPException() { }
        public IPWorksSSNMPException(string msg) : base(msg) { }
        public IPWorksSSNMPException(string msg, Exception e) : base(msg, e) { }
        internal IPWorksSSNMPException(SnmpEngineException e) : base(e.a(), e) { }
    }
}
