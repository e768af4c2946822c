// Stands in for the IP*Works ZIP engine of the Zipstream component, written from the wrappers' calls (not from the vendor's code);
// deflate, zlib and gzip are SharpZipLib's.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace nsoftware.core
{
	/// <summary>Compresses and decompresses data and streams in the StreamFormat: 0 raw deflate, 1 zlib, 2 gzip;
	/// CompressionLevel 0-9; CloseBaseStream: closing a returned stream closes the base stream.</summary>
	internal class ZipstreamEngine
	{
		object sync = new object();
		bool closeBase = true;
		int level = 4, format;

		public ZipstreamEngine(object owner, object sink) { }

		public void b(bool value) { closeBase = value; }
		public bool bh() { return closeBase; }
		public void w(int value) { level = value; }
		public int bb() { return level; }
		public void x(int value) { format = value; }
		public int be() { return format; }
		public object cg() { return sync; }
		public void a8(object value) { sync = value; }
		public string a1(string setting) { return ZipEngine.NoConfig(setting); }

		public byte[] cq(byte[] data)
		{
			return Guard(() =>
			{
				MemoryStream result = new MemoryStream();
				using (Stream z = Compressor(result, false)) z.Write(data, 0, data.Length);
				return result.ToArray();
			});
		}

		public byte[] cp(byte[] data)
		{
			return Guard(() =>
			{
				MemoryStream result = new MemoryStream();
				using (Stream z = Decompressor(new MemoryStream(data), false)) z.CopyTo(result);
				return result.ToArray();
			});
		}

		public Stream cn(Stream baseStream) { return Guard(() => Compressor(baseStream, closeBase)); }
		public Stream co(Stream baseStream) { return Guard(() => Decompressor(baseStream, closeBase)); }

		/// <summary>Holds nothing between calls.</summary>
		public void Dispose() { }

		Stream Compressor(Stream s, bool owner)
		{
			DeflaterOutputStream z;
			if (format == 2) { GZipOutputStream gz = new GZipOutputStream(s); gz.SetLevel(level); z = gz; }
			else z = new DeflaterOutputStream(s, new Deflater(level, format == 0));
			z.IsStreamOwner = owner;
			return z;
		}

		Stream Decompressor(Stream s, bool owner)
		{
			InflaterInputStream z = format == 2 ? new GZipInputStream(s) : new InflaterInputStream(s, new Inflater(format == 0));
			z.IsStreamOwner = owner;
			return z;
		}

		/// <summary>Runs one method under the lock; any failure comes out as an ZipEngineException.</summary>
		T Guard<T>(Func<T> work)
		{
			lock (sync)
			{
				try { return work(); }
				catch (Exception ex) { throw new ZipEngineException(ex, ex is IOException ? ZipEngine.ErrFile : ZipEngine.ErrData, ex.Message); }
			}
		}
	}
}
