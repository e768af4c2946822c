// Stands in for the IP*Works ZIP byte helper, written from the wrappers' calls.
using System;

namespace nsoftware.core
{
	internal static class ZipBytes
	{
		/// <summary>A copy of length bytes of data from offset.</summary>
		public static byte[] e(byte[] data, int offset, int length)
		{
			byte[] part = new byte[length];
			Array.Copy(data, offset, part, 0, length);
			return part;
		}
	}
}
