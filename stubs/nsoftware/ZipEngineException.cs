// Stands in for the IP*Works ZIP engine's error (obfuscated generation, used by Zip, Tar, Jar, Zipstream), written from the wrappers' calls.
using System;

namespace nsoftware.core
{
	/// <summary>The same error as ZIPException under the other generation's names: b() is the code, a() the message.</summary>
	internal class ZipEngineException : ZIPException
	{
		public ZipEngineException(Exception inner, int code, string message) : base(inner, code, message) { }
		public int b() { return getCode(); }
		public string a() { return getMessage(); }
	}
}
