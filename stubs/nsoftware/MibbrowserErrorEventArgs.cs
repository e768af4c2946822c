// Stands in for an event-args class of IP*Works! S/SNMP (nsoftware, not available), written from mibbrowser.cs in
// the pattern of mibbrowsertrapnodeeventargs.cs.
namespace nsoftware.IPWorksSSNMP
{
    public class MibbrowserErrorEventArgs : System.EventArgs
    {
        public int ErrorCode { get { return _ErrorCode; } }
        internal int _ErrorCode = 0;
        public string Description { get { return _Description; } }
        internal string _Description = null;
    }
}
