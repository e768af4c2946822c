// Stands in for the public SNMPObject class of IP*Works! S/SNMP (nsoftware, not available): an SNMP object (variable
// binding) over the engine's object (SnmpEngineObject), written from its uses (src/LibEquipment/Equipment.cs, SNMP.cs).
using System.Text;
using nsoftware.core;

namespace nsoftware.IPWorksSSNMP
{
    public class SNMPObject
    {
        internal SnmpEngineObject obj;

        public SNMPObject() { obj = new SnmpEngineObject(); }
        internal SNMPObject(SnmpEngineObject o) { obj = o; }

        public string Oid
        {
            get { return obj.GetIdent(); }
            set { obj.SetIdent(value); }
        }

        // The value as text: a number, an OID, an IP address, or the string itself.
        public string Value
        {
            get { return Encoding.UTF8.GetString(obj.GetValue()); }
            set { obj.SetValue(Encoding.UTF8.GetBytes(value ?? "")); }
        }

        public SNMPObjectTypes ObjectType
        {
            get { return (SNMPObjectTypes)obj.GetType(); }
            set { obj.SetType((int)value); }
        }
    }
}
