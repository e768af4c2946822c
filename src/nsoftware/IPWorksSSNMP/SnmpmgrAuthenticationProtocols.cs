/*
 * Manager authentication protocols coded 1 and 2; no member is 0.
 */
namespace nsoftware.IPWorksSSNMP
{
	public enum SnmpmgrAuthenticationProtocols
	{
		authpHMACMD596 = 1,
		authpHMACSHA96 = 2
	}
}
