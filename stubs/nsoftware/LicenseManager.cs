// Stands in for the IP*Works ZIP licence manager (readable generation), written from the wrappers' calls.
// This build carries no nsoftware licence: no runtime key is handed out and no key passes, so a component
// refuses each licensed method with its own licence error.
using System;

namespace nsoftware.core
{
	internal static class LicenseManager
	{
		/// <summary>The runtime key of a component (RuntimeLicense getter): there is none.</summary>
		public static string getLicenseKey(int product, Type component, ref int status) { throw Refusal(product, component); }

		/// <summary>Checks the key a component holds before a licensed method runs: every key is refused.</summary>
		public static void setLicenseKey(int product, Type component, string key) { throw Refusal(product, component); }

		/// <summary>The component's licence error: an IPWorksZip[Component]Exception.</summary>
		static Exception Refusal(int product, Type component)
		{
			string message = "No runtime license for IP*Works! ZIP " + component.Name + " (product " + product + ").";
			return (Exception)Activator.CreateInstance(component.Assembly.GetType("nsoftware.IPWorksZip.IPWorksZip" + component.Name + "Exception"), message);
		}
	}
}
