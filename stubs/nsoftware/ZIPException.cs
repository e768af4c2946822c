// Stands in for the IP*Works ZIP engine's error (readable generation, used by Gzip and ZIPFile), written from the wrappers' calls.
using System;

namespace nsoftware.core
{
	/// <summary>An engine error: code and message; the wrappers turn it into an IPWorksZip...Exception.</summary>
	internal class ZIPException : Exception
	{
		readonly int code;

		public ZIPException(Exception inner, int code, string message) : base(message, inner) { this.code = code; }
		public int getCode() { return code; }
		public string getMessage() { return Message; }
	}
}
