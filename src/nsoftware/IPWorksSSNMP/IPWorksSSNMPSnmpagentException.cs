/*
 * Exception type for the SNMP agent layer. The internal constructor lets assembly code convert an
 * SnmpEngineException into this type.
 */
using System;
using System.Runtime.CompilerServices;

using nsoftware;
using nsoftware.core;
using nsoftware.IPWorksSSNMP;

namespace nsoftware.IPWorksSSNMP{
    public class IPWorksSSNMPSnmpagentException : IPWorksSSNMPException {
        public IPWorksSSNMPSnmpagentException() { }
        public IPWorksSSNMPSnmpagentException(string msg) : base(msg) { }
        public IPWorksSSNMPSnmpagentException(string msg, System.Exception e) : base(msg, e) { }
        internal IPWorksSSNMPSnmpagentException(SnmpEngineException e) : base(e) { }
    }
}
