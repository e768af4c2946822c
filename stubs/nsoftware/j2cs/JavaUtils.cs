// Stands in for the IP*Works ZIP byte helper (both generations of wrappers), written from their calls.
using System.Text;

namespace nsoftware.core.j2cs
{
	internal static class JavaUtils
	{
		/// <summary>One character per byte (ISO-8859-1), so binary data goes through a string unchanged.</summary>
		internal static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

		public static string bytesToString(byte[] bytes) { return bytes == null ? null : Latin1.GetString(bytes); }
		public static byte[] stringToBytes(string text) { return text == null ? null : Latin1.GetBytes(text); }
	}
}
