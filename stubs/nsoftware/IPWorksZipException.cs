// Stands in for the IP*Works ZIP library's public exception, written from the wrappers' calls.
using System;
using nsoftware.core;

namespace nsoftware.IPWorksZip
{
	/// <summary>Base of the components' exceptions; the engine's underlying .NET exception, if any, is the InnerException.</summary>
	public class IPWorksZipException : Exception
	{
		public IPWorksZipException() { }
		public IPWorksZipException(string msg) : base(msg) { }
		public IPWorksZipException(string msg, Exception e) : base(msg, e) { }
		internal IPWorksZipException(ZIPException e) : base(e.getMessage(), e.InnerException) { }
	}
}
