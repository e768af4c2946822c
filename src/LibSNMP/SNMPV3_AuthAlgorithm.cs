/*
 * V3 authentication choices, with Any = 2 after MD5 and SHA.
 */
namespace Minenor.LibSNMP
{
	public enum SNMPV3_AuthAlgorithm { MD5 = 0, SHA = 1, Any = 2}
}
