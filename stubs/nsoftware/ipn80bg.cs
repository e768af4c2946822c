// Stands in for the IP*Works! S/SNMP licence manager (nsoftware, not available), written from the wrappers' calls.
// There is no key to check against: no runtime key is found and the per-method check always refuses.
using System;
using nsoftware.IPWorksSSNMP;

namespace nsoftware.core
{
    public static class ipn80bg
    {
        public static string v(int productCode, Type componentType, ref int status)
        {
            status = -1;
            return "";
        }

        public static void b(int productCode, Type componentType, string runtimeKey)
        {
            SnmpEngineException e = new SnmpEngineException(null, 812, "No valid runtime license found for " + (componentType == null ? "the component" : componentType.Name) + " (RuntimeLicense).");
            if (componentType == typeof(Snmpagent)) throw new IPWorksSSNMPSnmpagentException(e);
            if (componentType == typeof(Snmpmgr)) throw new IPWorksSSNMPSnmpmgrException(e);
            if (componentType == typeof(Snmptrapmgr)) throw new IPWorksSSNMPSnmptrapmgrException(e);
            if (componentType == typeof(Mibbrowser)) throw new IPWorksSSNMPMibbrowserException(e);
            throw new IPWorksSSNMPException(e);
        }
    }
}
