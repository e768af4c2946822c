/*
 * Same values 1 to 3 as SnmpCoreChoice, but a separate enum type.
 */
using nsoftware.core;

namespace nsoftware.core
{
	public enum ZipCoreChoice
	{
		Choice1 = 1, Choice2 = 2, Choice3 = 3 
	}	
}
