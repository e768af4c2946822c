/*
 * MIB node kinds numbered contiguously 0 to 8 in declaration order.
 */
namespace nsoftware.IPWorksSSNMP
{
	public enum MibbrowserNodeTypes
	{
		mcrObjectType = 0,
		mcrObjectIdentity = 1,
		mcrModuleIdentity = 2,
		mcrNotificationType = 3,
		mcrTrapType = 4,
		mcrObjectGroup = 5,
		mcrNotificationGroup = 6,
		mcrCompliance = 7,
		mcrCapabilities = 8
	}
}
