/*
 * Exception type that adds no state, only constructors passing each argument set to
 * IPWorksSSNMPException, including an internal one taking SnmpEngineException.
 */
namespace nsoftware.IPWorksSSNMP {
    public class IPWorksSSNMPSnmptrapmgrException : IPWorksSSNMPException {

        public IPWorksSSNMPSnmptrapmgrException() : base() {}
	
	public IPWorksSSNMPSnmptrapmgrException(string msg) : base(msg) {}

	public IPWorksSSNMPSnmptrapmgrException(string msg, System.Exception e) : base(msg, e) {}
	

	internal IPWorksSSNMPSnmptrapmgrException(nsoftware.core.SnmpEngineException e) : base(e) {}
    }
}
