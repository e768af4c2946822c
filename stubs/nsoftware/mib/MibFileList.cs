// Stands in for a helper of the IP*Works! S/SNMP MIB browser (nsoftware, not available): the list of the MIB
// files (children, module and file names of a MibNode), written from MibTokenizer.cs and MibNode.cs.
using System.Collections;

namespace nsoftware.core.mib
{
    internal class MibFileList : ArrayList
    {
        public int d() { return Count; }
        public object b(int i) { return this[i]; }
        public void f(object o) { Add(o); }
    }
}
