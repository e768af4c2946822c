// Stands in for an event-args class of IP*Works! S/SNMP (nsoftware, not available), written from mibbrowser.cs in
// the pattern of mibbrowsertrapnodeeventargs.cs.
namespace nsoftware.IPWorksSSNMP
{
    public class MibbrowserImportSymbolsEventArgs : System.EventArgs
    {
        public string Symbols { get { return _Symbols; } }
        internal string _Symbols = null;
        public string ModuleName { get { return _ModuleName; } }
        internal string _ModuleName = null;
    }
}
