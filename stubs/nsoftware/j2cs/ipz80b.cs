// Stands in for the IP*Works ZIP byte helper (obfuscated generation), written from the wrappers' calls.
namespace nsoftware.core.j2cs
{
	internal static class ipz80b
	{
		public static byte[] a(string text) { return text == null ? null : JavaUtils.Latin1.GetBytes(text); }
		public static string b(byte[] bytes) { return JavaUtils.bytesToString(bytes); }
	}
}
