// Stands in for the IP*Works ZIP stream helper (obfuscated generation), written from the wrappers' calls.
using System.IO;

namespace nsoftware.core.j2cs
{
	internal static class ipz80d
	{
		public static Stream p(Stream stream) { return StreamConverter.System2JavaStream(stream); }
	}
}
