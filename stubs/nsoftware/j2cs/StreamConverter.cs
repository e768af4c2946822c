// Stands in for the IP*Works ZIP stream helper (both generations of wrappers), written from their calls.
using System.IO;

namespace nsoftware.core.j2cs
{
	/// <summary>The engines here work on .NET streams themselves: the stream is handed on as it is.</summary>
	internal static class StreamConverter
	{
		public static Stream System2JavaStream(Stream stream) { return stream; }
		public static Stream Java2SystemStream(Stream stream) { return stream; }
	}
}
