// Stands in for an event-args class of IP*Works! S/SNMP (nsoftware, not available), written from mibbrowser.cs:
// the fields it sets (no handler of the program reads them).
namespace nsoftware.IPWorksSSNMP
{
    public class MibbrowserErrorEventArgs : System.EventArgs
    {
        internal int _ErrorCode = 0;
        internal string _Description = null;
    }
}
