// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): the engine's object list
// (SNMP variable bindings), written from the calls of the wrappers and of ipn80al.cs.

namespace nsoftware.core.j2cs
{
    public class ipn80j : System.Collections.ArrayList
    {
        public void AddAll(ipn80j l) { AddRange(l); }
        public object Get(int i) { return this[i]; }
    }
}
