/*
 * Security levels ordered 0 to 3, from none to V3.
 */
namespace Minenor.LibSNMP
{
	public enum SNMPSecurityLevel { No_Authentication = 0, V1_Community = 1, V2c_Community = 2, V3 = 3}
}
