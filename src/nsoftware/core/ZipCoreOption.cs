/*
 * Five codes 1 to 5 like SnmpCoreOption; the default 0 names none.
 */
using nsoftware.core;

namespace nsoftware.core
{
	public enum ZipCoreOption
	{
		Option1 = 1,
		Option2 = 2,		
		Option3 = 3,		
		Option4 = 4,	
		Option5 = 5 	
	}	
}
