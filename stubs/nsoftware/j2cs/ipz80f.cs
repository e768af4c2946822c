// Stands in for the IP*Works ZIP threading helper (obfuscated generation), written from the wrappers' calls.
namespace nsoftware.core.j2cs
{
	internal static class ipz80f
	{
		public static void d(object component) { ThreadSync.BeginWait(component); }
		public static void c(object component) { ThreadSync.EndWait(component); }
	}
}
