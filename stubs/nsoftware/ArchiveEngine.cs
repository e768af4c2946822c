// Stands in for the IP*Works ZIP engines, written from the wrappers' calls (not from the vendor's code):
// the members the Zip, Jar and Tar components call alike, over the archive format of each (SharpZipLib).
using System;
using System.Collections.Generic;
using System.IO;

namespace nsoftware.core
{
	/// <summary>
	/// An archive of entries (Files): IncludeFiles lists local files, Compress writes them, Scan lists the archive,
	/// Extract/ExtractAll write its entries under ExtractToPath, Delete removes entries. The archive is ArchiveFile,
	/// or the streams given by SetArchiveInputStream / SetArchiveOutputStream.
	/// </summary>
	internal abstract class ArchiveEngine : ZipEngine
	{
		protected string archive = "", excluded = "", extractTo = "";
		protected bool overwrite = true, recurse = true;
		protected Stream input, output;
		protected byte[] data;
		protected readonly List<ZIPFile> files = new List<ZIPFile>();

		protected ArchiveEngine(object owner, object sink) : base(owner, sink) { }

		public void ba(string value) { archive = value; }
		public string b6() { return archive; }
		public void ap(string value) { excluded = value; }
		public string b1() { return excluded; }
		public void aq(string value) { extractTo = value; }
		public string bz() { return extractTo; }
		public void f(bool value) { overwrite = value; }
		public bool b2() { return overwrite; }
		public void e(bool value) { recurse = value; }
		public bool b0() { return recurse; }
		public object cg() { return sync; }
		public void a8(object value) { sync = value; }
		public void m(ZipEngineException error) { Raise(error); }
		public string a1(string setting) { return NoConfig(setting); }
		public void a5(Stream stream) { input = stream; }
		public void a4(Stream stream) { output = stream; }

		public void x() { Abort(); }
		public void bc() { Run(Compress); }
		public void bd() { Run(Scan); }
		public void am(string masks) { Run(() => Extract(masks)); }
		public void bx() { Run(() => Extract("*")); }
		public void ag(string masks) { Run(() => Delete(masks)); }
		public void ao(string masks) { Run(() => Include(masks)); }
		public void bj() { Reset(); }
		public void Dispose() { Abort(); Reset(); }

		protected abstract void Compress();
		protected abstract void Scan();
		protected abstract void Extract(string masks);
		protected abstract void Delete(string masks);

		/// <summary>Back to the values the component's constructor sets.</summary>
		protected virtual void Reset()
		{
			archive = excluded = extractTo = "";
			overwrite = recurse = true;
			input = output = null;
			data = null;
			files.Clear();
		}

		/// <summary>Files becomes the local files named by the masks ('|' between them; a folder takes its files),
		/// less ExcludedFiles; the name in the archive is the path below the mask's folder.</summary>
		void Include(string masks)
		{
			files.Clear();
			foreach (string mask in Masks(masks))
			{
				if (File.Exists(mask)) { Add(Path.GetFileName(mask), mask); continue; }
				bool folder = Directory.Exists(mask);
				string dir = folder ? mask : Path.GetDirectoryName(mask);
				string prefix = folder ? Path.GetFileName(mask.TrimEnd('/', '\\')) + "/" : "";
				if (dir == "") dir = ".";
				string[] paths = Directory.GetFiles(dir, folder ? "*" : Path.GetFileName(mask), recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
				Array.Sort(paths, StringComparer.Ordinal);
				foreach (string path in paths)
					Add(prefix + path.Substring(dir.Length).TrimStart('/', '\\').Replace('\\', '/'), path);
			}
		}

		void Add(string name, string path)
		{
			if (!Matches(excluded, name)) files.Add(new ZIPFile(name, path));
		}

		/// <summary>Reads the archive: the input stream, else the archive data, else ArchiveFile.</summary>
		protected void Read(Action<Stream> reader)
		{
			if (input != null) reader(input);
			else if (data != null) reader(new MemoryStream(data));
			else using (Stream s = File.OpenRead(archive)) reader(s);
		}

		/// <summary>Writes the archive: to the output stream, else to ArchiveFile.</summary>
		protected void Write(Action<Stream> writer)
		{
			if (output != null) writer(output);
			else using (Stream s = File.Create(archive)) writer(s);
		}

		/// <summary>Whether there is an archive to read.</summary>
		protected bool Exists { get { return input != null || data != null || File.Exists(archive); } }

		/// <summary>The data of an entry to add, from its input stream or its local file.</summary>
		protected static Stream Source(ZIPFile file)
		{
			if (file.inputStream == null) return File.OpenRead(file.decompressedName);
			MemoryStream copy = new MemoryStream();
			file.inputStream.CopyTo(copy);
			copy.Position = 0;
			return copy;
		}

		/// <summary>The date of an entry to add: its CompressedDate, else the local file's.</summary>
		protected static DateTime Date(ZIPFile file)
		{
			if (file.compressedDate != 0) return Time(file.compressedDate);
			return file.inputStream == null ? File.GetLastWriteTime(file.decompressedName) : DateTime.Now;
		}
	}
}
