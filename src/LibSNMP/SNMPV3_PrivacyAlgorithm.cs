/*
 * Privacy codes start at 1, so the default 0 names none.
 */
namespace Minenor.LibSNMP
{
	public enum SNMPV3_PrivacyAlgorithm { DES = 0x01, AES = 0x02, _3DES = 0x03}

}
