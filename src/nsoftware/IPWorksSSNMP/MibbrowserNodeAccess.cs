/*
 * MIB node access levels coded 0, unknown, through 6.
 */
namespace nsoftware.IPWorksSSNMP
{
	public enum MibbrowserNodeAccess
	{
		accUnknown = 0,
		accNoAccess = 1,
		accReadOnly = 2,
		accReadCreate = 3,
		accReadWrite = 4,
		accWriteOnly = 5,
		accForNotify = 6
	}
}
