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

namespace nsoftware.core
{
    public interface ipn80ah
    {
        void a(int errorCode, string description);
        void a(string nodeLabel, string nodeOid, int nodeType, string nodeTypeString, int nodeSyntax, string nodeSyntaxString, int nodeAccess, string nodeIndex, string nodeParentName, string nodeDescription, string nodeModuleName, string nodeFileName);
        void a(string symbols, string moduleName);
        void a(string trapName, int specificTrap, string trapEnterprise, string trapVariables, string trapDescription, string trapReferences, string trapModuleName, string trapFileName);
    }
}
