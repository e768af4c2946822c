/*
 * Object type codes with the same names and values as SNMPObjectTypes, so casting between the two
 * by number keeps the member.
 */
namespace Minenor.LibSNMP
{
	public enum SnmpagentObjTypes2
	{
		otInteger = 2,
		otOctetString = 4,
		otNull = 5,
		otObjectId = 6,
		otIPAddress = 64,
		otCounter32 = 65,
		otGauge32 = 66,
		otTimeTicks = 67,
		otOpaque = 68,
		otNSAP = 69,
		otCounter64 = 70,
		otUnsignedInteger32 = 71,
		otNoSuchObject = 128,
		otNoSuchInstance = 129,
		otEndOfMibView = 130,
	}
}
