/*
 * Three codes 1 to 3; the default enum value 0 matches no member.
 */
namespace nsoftware.core
{
	public enum SnmpCoreChoice
	{
		Choice1 = 1, Choice2 = 2, Choice3 = 3 
	}	
}
