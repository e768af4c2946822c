/*
 * MIB node syntax codes; values are sparse and out of order, with stxUnknown = 59 listed after 71,
 * so they cannot be used as a contiguous range or array index.
 */
namespace nsoftware.IPWorksSSNMP
{
	public enum MibbrowserNodeSyntaxes
	{
		stxBoolean = 1,
		stxInteger = 2,
		stxBitString = 3,
		stxOctetString = 4,
		stxNull = 5,
		stxObjectId = 6,
		stxEnumerated = 10,
		stxSequenceOf = 15,
		stxSequence = 16,
		stxSet = 17,
		stxChoice = 18,
		stxNetworkAddress = 21,
		stxIpAddress = 64,
		stxCounter = 65,
		stxGauge = 66,
		stxTimeTicks = 67,
		stxOpaque = 68,
		stxNSAP = 69,
		stxCounter64 = 70,
		stxUInteger = 71,
		stxUnknown = 59
	}
}
