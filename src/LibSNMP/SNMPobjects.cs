/*
 * Holds one SNMP agent value as a string together with its object type and an access flag.
 */
namespace Minenor.LibSNMP
{
    public class SNMPObject_
    {
        public string objValue;

        public SnmpagentObjTypes2 objType;

        /// <summary>
        /// Defaults to true; only the three-argument constructor can set it to false.
        /// </summary>
        public bool access_allowed = true;

        public SNMPObject_(string aobjValue, SnmpagentObjTypes2 aobjType)
        {
            this.objType = aobjType;
            this.objValue = aobjValue;
        }

        public SNMPObject_(string aobjValue, SnmpagentObjTypes2 aobjType, bool _access_allowed)
        {
            this.objType = aobjType;
            this.objValue = aobjValue;
            this.access_allowed = _access_allowed;
        }
    }
}
