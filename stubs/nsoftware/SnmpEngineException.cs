// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): the engine's exception (code and message),
// wrapped by the components into IPWorksSSNMP*Exception; written from the wrappers' calls.
using System;

namespace nsoftware.core
{
    public class SnmpEngineException : Exception
    {
        private int code;

        public SnmpEngineException(Exception e, int code, string msg) : base(msg, e) { this.code = code; }
        public int b() { return code; }
        public string a() { return Message; }
    }
}
