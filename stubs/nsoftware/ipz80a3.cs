// Stands in for the IP*Works ZIP licence manager (obfuscated generation), written from the wrappers' calls.
using System;

namespace nsoftware.core
{
	internal static class ipz80a3
	{
		public static string v(int product, Type component, ref int status) { return LicenseManager.getLicenseKey(product, component, ref status); }
		public static void b(int product, Type component, string key) { LicenseManager.setLicenseKey(product, component, key); }
	}
}
