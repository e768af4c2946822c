// Stands in for the public SNMPObjectList class of IP*Works! S/SNMP (nsoftware, not available): the live view of an
// engine's object list (the components' Objects property), written from the wrappers' calls and SNMP.cs.
using System;
using System.Collections;
using nsoftware.core;

namespace nsoftware.IPWorksSSNMP
{
    public class SNMPObjectList
    {
        private ArrayList list;
        private bool readOnly;

        internal SNMPObjectList(object list, bool readOnly)
        {
            this.list = (ArrayList)list;
            this.readOnly = readOnly;
        }

        public int Count { get { return list.Count; } }

        public SNMPObject this[int index] { get { return new SNMPObject((SnmpEngineObject)list[index]); } }

        public void Add(SNMPObject o)
        {
            if (readOnly) throw new InvalidOperationException("The collection is read-only.");
            list.Add(o.obj);
        }

        public void Clear()
        {
            if (readOnly) throw new InvalidOperationException("The collection is read-only.");
            list.Clear();
        }
    }
}
