/*
 * Holds a symbol name with its module; Index defaults to -1.
 */
namespace nsoftware.core
{
	internal class MibSymbolRef
	{
		internal string Name;

		internal string Module;

		internal int Index = -1;
	}
}
