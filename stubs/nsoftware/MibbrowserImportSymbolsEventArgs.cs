// Stands in for an event-args class of IP*Works! S/SNMP (nsoftware, not available), written from mibbrowser.cs:
// the fields it sets (no handler of the program reads them).
namespace nsoftware.IPWorksSSNMP
{
    public class MibbrowserImportSymbolsEventArgs : System.EventArgs
    {
        internal string _Symbols = null;
        internal string _ModuleName = null;
    }
}
