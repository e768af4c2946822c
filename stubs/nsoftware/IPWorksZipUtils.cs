// Stands in for the IP*Works ZIP runtime licence check (readable generation), written from the wrappers' calls.
namespace nsoftware.core
{
	internal static class IPWorksZipUtils
	{
		/// <summary>Whether an IP*Works ZIP runtime licence is installed: this build has none, so each component
		/// checks its licence key per method call (LicenseManager), where it is refused.</summary>
		public static bool CheckIPWorksZipRuntimeS() { return false; }
	}
}
