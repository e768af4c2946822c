// Stands in for the IP*Works ZIP engine's archive entry, written from the wrappers' calls (nsoftware.IPWorksZip.ZIPFile wraps it).
using System.IO;

namespace nsoftware.core
{
	/// <summary>One entry of an archive: the local file (or stream) and the name, sizes, CRC and date in the archive.
	/// Dates are milliseconds since 1970-01-01 UTC.</summary>
	internal class ZIPFile
	{
		internal int attributes, encryption;
		internal string comment = "", compressedName = "", decompressedName = "", password = "";
		internal long compressedDate, compressedSize = -1, crc, decompressedSize = -1;
		internal Stream inputStream;
		internal bool passwordRequired;

		public ZIPFile() { }
		public ZIPFile(string decompressedName) { this.decompressedName = decompressedName; }
		public ZIPFile(string compressedName, string decompressedName) { this.compressedName = compressedName; this.decompressedName = decompressedName; }
		public ZIPFile(string compressedName, Stream inputStream) { this.compressedName = compressedName; this.inputStream = inputStream; }

		public int getAttributes() { return attributes; }
		public void setAttributes(int value) { attributes = value; }
		public string getComment() { return comment; }
		public void setComment(string value) { comment = value; }
		public long getCompressedDate() { return compressedDate; }
		public void setCompressedDate(long value) { compressedDate = value; }
		public string getCompressedName() { return compressedName; }
		public void setCompressedName(string value) { compressedName = value; }
		public long getCompressedSize() { return compressedSize; }
		public long getCRC() { return crc; }
		public string getDecompressedName() { return decompressedName; }
		public void setDecompressedName(string value) { decompressedName = value; }
		public long getDecompressedSize() { return decompressedSize; }
		public int getEncryptionAlgorithm() { return encryption; }
		public void setEncryptionAlgorithm(int value) { encryption = value; }
		public Stream getInputStream() { return inputStream; }
		public void setInputStream(Stream value) { inputStream = value; }
		public string getPassword() { return password; }
		public void setPassword(string value) { password = value; }
		public bool getPasswordRequired() { return passwordRequired; }
		public object clone() { return MemberwiseClone(); }

		/// <summary>The name in the archive: CompressedName, else the local file's name.</summary>
		internal string EntryName { get { return compressedName != "" ? compressedName : Path.GetFileName(decompressedName); } }
	}
}
