/*
 * Five option codes 1 to 5; the default value 0 matches no member.
 */
using System.Windows.Forms;

namespace nsoftware.core
{
	public enum SnmpCoreOption
	{
		Option1 = 1, Option2 = 2, Option3 = 3, Option4 = 4, Option5 = 5 
	}	
}
