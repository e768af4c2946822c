// Stands in for an event-args class of IP*Works! S/SNMP (nsoftware, not available), written from mibbrowser.cs:
// the fields it sets (no handler of the program reads them).
namespace nsoftware.IPWorksSSNMP
{
    public class MibbrowserMibNodeEventArgs : System.EventArgs
    {
        internal string _NodeLabel = null;
        internal string _NodeOid = null;
        internal int _NodeType = 0;
        internal string _NodeTypeString = null;
        internal int _NodeSyntax = 0;
        internal string _NodeSyntaxString = null;
        internal int _NodeAccess = 0;
        internal string _NodeIndex = null;
        internal string _NodeParentName = null;
        internal string _NodeDescription = null;
        internal string _NodeModuleName = null;
        internal string _NodeFileName = null;
    }
}
