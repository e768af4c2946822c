// Stands in for the IP*Works ZIP engine of the Tar component, written from the wrappers' calls (not from the vendor's code);
// the tar and gzip formats are SharpZipLib's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace nsoftware.core
{
	/// <summary>Tar archives, gzip-compressed (.tar.gz) when UseGzipCompression is set; Append adds one file under a given
	/// name, Delete rewrites the archive without the entries named.</summary>
	internal class TarEngine : ArchiveEngine
	{
		bool gzip;

		public TarEngine(object owner, object sink) : base(owner, sink) { }

		public void c(bool value) { gzip = value; }
		public bool bm() { return gzip; }
		public IList bo() { return files; }
		public void cx(string decompressedName, string compressedName)
		{
			ZIPFile added = new ZIPFile(compressedName, decompressedName);
			Run(() => { Rewrite("", tar => Put(tar, added, files.Count)); files.Add(added); });
		}

		protected override void Reset()
		{
			base.Reset();
			gzip = false;
		}

		TarOutputStream Writer(Stream s)
		{
			if (!gzip) return new TarOutputStream(s, Encoding.UTF8) { IsStreamOwner = false };
			return new TarOutputStream(new GZipOutputStream(s) { IsStreamOwner = false }, Encoding.UTF8);
		}

		TarInputStream Reader(Stream s)
		{
			if (!gzip) return new TarInputStream(s, Encoding.UTF8) { IsStreamOwner = false };
			return new TarInputStream(new GZipInputStream(s) { IsStreamOwner = false }, Encoding.UTF8);
		}

		protected override void Compress()
		{
			Write(s =>
			{
				using (TarOutputStream tar = Writer(s))
					for (int i = 0; i < files.Count; i++) Put(tar, files[i], i);
			});
		}

		void Put(TarOutputStream tar, ZIPFile file, int index)
		{
			Entry(index, file.EntryName, () =>
			{
				using (Stream source = Source(file))
				{
					TarEntry entry = TarEntry.CreateTarEntry(file.EntryName);
					entry.Size = source.Length;
					entry.ModTime = Date(file);
					tar.PutNextEntry(entry);
					Copy(source, tar, entry.Name, entry.Size);
					tar.CloseEntry();
					Entered(file, entry);
				}
			});
		}

		static void Entered(ZIPFile file, TarEntry entry)
		{
			file.compressedName = entry.Name;
			file.compressedSize = file.decompressedSize = entry.Size;
			file.compressedDate = Millis(entry.ModTime);
			file.attributes = entry.TarHeader.Mode;
		}

		/// <summary>Reads the archive entry by entry; Files becomes its entries.</summary>
		void Each(Action<TarInputStream, TarEntry, ZIPFile, int> use)
		{
			files.Clear();
			Read(s =>
			{
				using (TarInputStream tar = Reader(s))
					for (TarEntry entry; (entry = tar.GetNextEntry()) != null; )
					{
						ZIPFile file = new ZIPFile(entry.Name, "");
						Entered(file, entry);
						files.Add(file);
						use(tar, entry, file, files.Count - 1);
					}
			});
		}

		protected override void Scan() { Each((tar, entry, file, i) => { }); }

		protected override void Extract(string masks)
		{
			Each((tar, entry, file, i) =>
			{
				if (Matches(masks, entry.Name)) Entry(i, entry.Name, () =>
				{
					string path = Target(extractTo, entry.Name);
					if (entry.IsDirectory) { Directory.CreateDirectory(path); return; }
					path = Overwrite(path, overwrite);
					if (path == null) return;
					using (Stream to = Create(path)) Copy(tar, to, entry.Name, entry.Size);
					file.decompressedName = path;
				});
			});
		}

		protected override void Delete(string masks) { Rewrite(masks, null); }

		/// <summary>Writes the archive again, without the entries that match the masks, then with what add puts.</summary>
		void Rewrite(string masks, Action<TarOutputStream> add)
		{
			List<KeyValuePair<TarEntry, byte[]>> kept = new List<KeyValuePair<TarEntry, byte[]>>();
			if (Exists) Each((tar, entry, file, i) =>
			{
				MemoryStream content = new MemoryStream();
				tar.CopyEntryContents(content);
				if (!Matches(masks, entry.Name)) kept.Add(new KeyValuePair<TarEntry, byte[]>(entry, content.ToArray()));
			});
			Write(s =>
			{
				using (TarOutputStream tar = Writer(s))
				{
					foreach (KeyValuePair<TarEntry, byte[]> k in kept)
					{
						tar.PutNextEntry(k.Key);
						tar.Write(k.Value, 0, k.Value.Length);
						tar.CloseEntry();
					}
					if (add != null) add(tar);
				}
			});
			files.RemoveAll(file => Matches(masks, file.compressedName));
		}
	}
}
