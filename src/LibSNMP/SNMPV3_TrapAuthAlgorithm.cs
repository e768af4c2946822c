/*
 * Trap authentication codes start at 1, unlike SNMPV3_AuthAlgorithm's MD5 = 0.
 */
namespace Minenor.LibSNMP
{
	public enum SNMPV3_TrapAuthAlgorithm { MD5 = 0x01, SHA = 0x02}
}
