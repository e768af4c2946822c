// Stands in for the Mibbrowser exception of IP*Works! S/SNMP (nsoftware, not available), written from mibbrowser.cs.
using nsoftware.core;

namespace nsoftware.IPWorksSSNMP
{
    public class IPWorksSSNMPMibbrowserException : IPWorksSSNMPException
    {
        internal IPWorksSSNMPMibbrowserException(SnmpEngineException e) : base(e) { }
    }
}
