/*
 * Agent protocol versions 1 to 3, equal to SnmpmgrSNMPVersions' values.
 */
namespace nsoftware.IPWorksSSNMP
{
	public enum SnmpagentSNMPVersions
	{
		snmpverV1 = 1,
		snmpverV2c = 2,
		snmpverV3 = 3
	}
}
