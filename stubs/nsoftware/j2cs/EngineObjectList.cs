// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): the engine's object list
// (SNMP variable bindings), written from the calls of the wrappers and of SnmpManagerEngine.cs.

namespace nsoftware.core.j2cs
{
    public class EngineObjectList : System.Collections.ArrayList
    {
        public void AddAll(EngineObjectList l) { AddRange(l); }
        public object Get(int i) { return this[i]; }
    }
}
