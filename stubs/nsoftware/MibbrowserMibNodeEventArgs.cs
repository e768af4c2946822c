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

namespace nsoftware.IPWorksSSNMP
{
    public class MibbrowserMibNodeEventArgs : System.EventArgs
    {
        public int _NodeAccess;
        public int _NodeSyntax;
        public int _NodeType;
        public string _NodeDescription;
        public string _NodeFileName;
        public string _NodeIndex;
        public string _NodeLabel;
        public string _NodeModuleName;
        public string _NodeOid;
        public string _NodeParentName;
        public string _NodeSyntaxString;
        public string _NodeTypeString;
    }
}
