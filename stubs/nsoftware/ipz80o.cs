// Stands in for the IP*Works ZIP runtime licence check (obfuscated generation), written from the wrappers' calls.
namespace nsoftware.core
{
	internal static class ipz80o
	{
		public static bool bb() { return IPWorksZipUtils.CheckIPWorksZipRuntimeS(); }
	}
}
