// Stands in for the IP*Works ZIP threading helper (obfuscated generation), written from the wrappers' calls.
namespace nsoftware.core
{
	internal static class ipz80bx
	{
		public static void d(object component, int milliseconds) { ThreadUtils.Sleep(component, milliseconds); }
	}
}
