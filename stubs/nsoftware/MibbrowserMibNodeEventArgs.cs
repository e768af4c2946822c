// Stands in for an event-args class of IP*Works! S/SNMP (nsoftware, not available), written from mibbrowser.cs in
// the pattern of mibbrowsertrapnodeeventargs.cs.
namespace nsoftware.IPWorksSSNMP
{
    public class MibbrowserMibNodeEventArgs : System.EventArgs
    {
        public string NodeLabel { get { return _NodeLabel; } }
        internal string _NodeLabel = null;
        public string NodeOid { get { return _NodeOid; } }
        internal string _NodeOid = null;
        public int NodeType { get { return _NodeType; } }
        internal int _NodeType = 0;
        public string NodeTypeString { get { return _NodeTypeString; } }
        internal string _NodeTypeString = null;
        public int NodeSyntax { get { return _NodeSyntax; } }
        internal int _NodeSyntax = 0;
        public string NodeSyntaxString { get { return _NodeSyntaxString; } }
        internal string _NodeSyntaxString = null;
        public int NodeAccess { get { return _NodeAccess; } }
        internal int _NodeAccess = 0;
        public string NodeIndex { get { return _NodeIndex; } }
        internal string _NodeIndex = null;
        public string NodeParentName { get { return _NodeParentName; } }
        internal string _NodeParentName = null;
        public string NodeDescription { get { return _NodeDescription; } }
        internal string _NodeDescription = null;
        public string NodeModuleName { get { return _NodeModuleName; } }
        internal string _NodeModuleName = null;
        public string NodeFileName { get { return _NodeFileName; } }
        internal string _NodeFileName = null;
    }
}
