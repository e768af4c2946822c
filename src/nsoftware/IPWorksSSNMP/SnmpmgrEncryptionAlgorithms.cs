/*
 * Encryption codes 1–3, equal to SNMPV3_PrivacyAlgorithm's DES, AES and _3DES.
 */
namespace nsoftware.IPWorksSSNMP
{
	public enum SnmpmgrEncryptionAlgorithms
	{
		encraDES = 1,
		encraAES = 2,
		encra3DES = 3
	}
}
