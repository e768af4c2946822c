// Stands in for the IP*Works ZIP engine of the Gzip component (readable generation), written from the wrappers' calls
// (not from the vendor's code); deflate, the gzip writer and the LZC reader are SharpZipLib's.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Lzw;
using ICSharpCode.SharpZipLib.Zip.Compression;

namespace nsoftware.core
{
	/// <summary>
	/// A .gz archive of one file per member. Compress writes FileDecompressedName (or the file input stream) into
	/// ArchiveFile under the name FileCompressedName, Append adds it as a further member. Scan reads the header of
	/// the next member (FileCompressedName, FileCompressedDate), Extract writes that member under ExtractToPath and
	/// goes on to the next one, ExtractAll takes them all; HasMoreData tells whether a member is left.
	/// Compression method 0 is deflate; 1 (LZC, the "compress" .Z format) can be extracted, not written.
	/// </summary>
	internal class Gzip : ZipEngine
	{
		string archive = "", extractTo = "", compressedName = "", decompressedName = "";
		int level = 4, method;
		long compressedDate;
		Stream archiveInput, archiveOutput, fileInput;
		byte[] data;
		int next, index;

		public Gzip(object owner, object sink) : base(owner, sink) { }

		public string getArchiveFile() { return archive; }
		public void setArchiveFile(string value) { archive = value; data = null; }
		public int getCompressionLevel() { return level; }
		public void setCompressionLevel(int value) { level = value; }
		public int getCompressionMethod() { return method; }
		public void setCompressionMethod(int value) { method = value; }
		public string getExtractToPath() { return extractTo; }
		public void setExtractToPath(string value) { extractTo = value; }
		public string getFileCompressedName() { return compressedName; }
		public void setFileCompressedName(string value) { compressedName = value; }
		public string getFileDecompressedName() { return decompressedName; }
		public void setFileDecompressedName(string value) { decompressedName = value; }
		public long getFileCompressedDate() { return compressedDate; }
		public bool getHasMoreData() { return data != null && next < data.Length; }
		public object getSyncObject() { return sync; }
		public void addSyncObject(object value) { sync = value; }
		public void set_Error(ZIPException error) { Raise(error); }
		public string config(string setting) { return NoConfig(setting); }
		public void setArchiveInputStream(Stream stream) { archiveInput = stream; data = null; }
		public void setArchiveOutputStream(Stream stream) { archiveOutput = stream; }
		public void setFileInputStream(Stream stream) { fileInput = stream; }

		public void abort() { Abort(); }
		public void compress() { Run(() => Write(FileMode.Create)); }
		public void append() { Run(() => Write(FileMode.Append)); }
		public void scan() { Run(() => Header()); }
		public void extract() { Run(ExtractNext); }
		public void extractAll() { Run(() => { do ExtractNext(); while (next < data.Length); }); }
		public void Dispose() { Abort(); }

		void Write(FileMode mode)
		{
			if (method != 0) throw new ZipEngineException(null, ErrData, "LZC compression is not supported: use cmDeflate.");
			string name = compressedName != "" ? compressedName : Path.GetFileName(decompressedName);
			Entry(0, name, () =>
			{
				Stream source = fileInput ?? File.OpenRead(decompressedName);
				Stream target = archiveOutput ?? new FileStream(archive, mode);
				try
				{
					DateTime date = fileInput == null ? File.GetLastWriteTime(decompressedName) : DateTime.Now;
					using (GZipOutputStream gz = new GZipOutputStream(target) { IsStreamOwner = false, FileName = name, ModifiedTime = date })
					{
						gz.SetLevel(level);
						Copy(source, gz, name, source.CanSeek ? source.Length : 0);
					}
					compressedDate = Millis(date);
				}
				finally
				{
					if (fileInput == null) source.Dispose();
					if (archiveOutput == null) target.Dispose();
				}
			});
		}

		/// <summary>Reads the header of the next member; gives where its compressed data begins.</summary>
		int Header()
		{
			if (data == null)
			{
				MemoryStream all = new MemoryStream();
				if (archiveInput != null) archiveInput.CopyTo(all);
				else using (Stream s = File.OpenRead(archive)) s.CopyTo(all);
				data = all.ToArray();
				next = index = 0;
			}
			int p = next;
			if (data.Length - p < 3) throw new ZipEngineException(null, ErrData, "No more data in the archive.");
			if (data[p] == 0x1f && data[p + 1] == 0x9d)
			{
				compressedName = Path.GetFileNameWithoutExtension(archive);
				compressedDate = 0;
				return p;
			}
			if (data.Length - p < 18 || data[p] != 0x1f || data[p + 1] != 0x8b || data[p + 2] != 8) throw new ZipEngineException(null, ErrData, "Not a gzip archive.");
			int flags = data[p + 3];
			compressedDate = BitConverter.ToUInt32(data, p + 4) * 1000L;
			compressedName = Path.GetFileNameWithoutExtension(archive);
			p += 10;
			if ((flags & 4) != 0) p += 2 + (data[p] | data[p + 1] << 8);
			if ((flags & 8) != 0)
			{
				int end = Array.IndexOf(data, (byte)0, p);
				compressedName = j2cs.JavaUtils.Latin1.GetString(data, p, end - p);
				p = end + 1;
			}
			if ((flags & 16) != 0) p = Array.IndexOf(data, (byte)0, p) + 1;
			if ((flags & 2) != 0) p += 2;
			return p;
		}

		void ExtractNext()
		{
			int start = Header();
			MemoryStream content = new MemoryStream();
			if (data[next + 1] == 0x9d)
			{
				using (LzwInputStream lzc = new LzwInputStream(new MemoryStream(data, start, data.Length - start))) lzc.CopyTo(content);
				next = data.Length;
			}
			else
				next = Inflate(start, content);
			int i = index++;
			Entry(i, compressedName, () =>
			{
				string path = Overwrite(Path.Combine(extractTo, compressedName), true);
				if (path == null) return;
				content.Position = 0;
				using (Stream to = Create(path)) Copy(content, to, compressedName, content.Length);
				decompressedName = path;
			});
		}

		/// <summary>Inflates one member and checks its CRC; gives where the next member begins.</summary>
		int Inflate(int start, MemoryStream content)
		{
			Inflater inflater = new Inflater(true);
			inflater.SetInput(data, start, data.Length - start);
			byte[] buffer = new byte[65536];
			while (!inflater.IsFinished)
			{
				int n = inflater.Inflate(buffer);
				if (n == 0 && inflater.IsNeedingInput) throw new ZipEngineException(null, ErrData, "The gzip data is cut short.");
				content.Write(buffer, 0, n);
			}
			int end = data.Length - inflater.RemainingInput;
			Crc32 crc = new Crc32();
			crc.Update(new ArraySegment<byte>(content.GetBuffer(), 0, (int)content.Length));
			if (data.Length - end < 8 || BitConverter.ToUInt32(data, end) != (uint)crc.Value) throw new ZipEngineException(null, ErrData, "Bad gzip CRC.");
			return end + 8;
		}
	}
}
