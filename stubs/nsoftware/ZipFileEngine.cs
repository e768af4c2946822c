// Stands in for the IP*Works ZIP engine of the Zip component, written from the wrappers' calls (not from the vendor's code);
// the zip format is SharpZipLib's.
using System;
using System.Collections;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace nsoftware.core
{
	/// <summary>
	/// Zip archives: CompressionLevel (0-9), ZipComment, Password with EncryptionAlgorithm (0 ZIP 2.0, 1 AES-128,
	/// 3 AES-256; SharpZipLib writes no AES-192), ZipData as the archive to read, AppendFiles / Update to add entries
	/// to an existing archive; the Password event asks for the password of an encrypted entry when none is set.
	/// </summary>
	internal class ZipFileEngine : ArchiveEngine
	{
		static readonly int[] aesBits = { 0, 128, 192, 256 };
		protected int level = 4, encryption;
		protected string password = "", comment = "";

		public ZipFileEngine(object owner, object sink) : base(owner, sink) { }

		public void aa(int value) { level = value; }
		public int b4() { return level; }
		public void w(int value) { encryption = value; }
		public int bl() { return encryption; }
		public void aj(string value) { password = value; }
		public string bq() { return password; }
		public void ai(string value) { comment = value; }
		public string bn() { return comment; }
		public void cp(byte[] value) { data = value; }
		public IList bp() { return files; }
		public void bt() { Run(() => Append(f => true)); }
		public void ah(string masks) { Run(() => Append(f => Matches(masks, f.EntryName))); }

		protected override void Reset()
		{
			base.Reset();
			level = 4;
			encryption = 0;
			password = comment = "";
		}

		protected override void Compress()
		{
			Write(s =>
			{
				using (ZipOutputStream zip = new ZipOutputStream(s) { IsStreamOwner = false })
				{
					zip.SetLevel(level);
					zip.SetComment(comment);
					Begin(zip);
					for (int i = 0; i < files.Count; i++)
					{
						ZIPFile file = files[i];
						Entry(i, file.EntryName, () => Put(zip, file));
					}
				}
			});
		}

		/// <summary>Entries that come before Files in a new archive (the Jar manifest).</summary>
		protected virtual void Begin(ZipOutputStream zip) { }

		void Put(ZipOutputStream zip, ZIPFile file)
		{
			using (Stream source = Source(file))
			{
				ZipEntry entry = new ZipEntry(file.EntryName) { DateTime = Date(file), Comment = file.comment, ExternalFileAttributes = file.attributes };
				string pw = file.password != "" ? file.password : password;
				zip.Password = pw == "" ? null : pw;
				if (pw != "") entry.AESKeySize = aesBits[file.encryption != 0 ? file.encryption : encryption];
				zip.PutNextEntry(entry);
				Copy(source, zip, entry.Name, source.Length);
				zip.CloseEntry();
				Entered(file, entry);
			}
		}

		protected static void Entered(ZIPFile file, ZipEntry entry)
		{
			file.compressedName = entry.Name;
			file.compressedSize = entry.CompressedSize;
			file.decompressedSize = entry.Size;
			file.crc = entry.Crc;
			file.compressedDate = Millis(entry.DateTime);
		}

		protected override void Scan()
		{
			Read(s => Open(s, zip => comment = zip.ZipFileComment));
		}

		/// <summary>Opens the archive and makes Files its entries.</summary>
		void Open(Stream s, Action<ZipFile> use)
		{
			if (!s.CanSeek) { MemoryStream copy = new MemoryStream(); s.CopyTo(copy); s = copy; }
			using (ZipFile zip = new ZipFile(s, true))
			{
				files.Clear();
				foreach (ZipEntry entry in zip)
				{
					ZIPFile file = new ZIPFile(entry.Name, "") { comment = entry.Comment ?? "", attributes = entry.ExternalFileAttributes, passwordRequired = entry.IsCrypted, encryption = Array.IndexOf(aesBits, entry.AESKeySize) };
					Entered(file, entry);
					files.Add(file);
				}
				use(zip);
			}
		}

		protected override void Extract(string masks)
		{
			Read(s => Open(s, zip =>
			{
				for (int i = 0; i < files.Count; i++)
				{
					ZipEntry entry = zip[i];
					ZIPFile file = files[i];
					if (Matches(masks, entry.Name)) Entry(i, entry.Name, () => Extract(zip, entry, file, i));
				}
			}));
		}

		void Extract(ZipFile zip, ZipEntry entry, ZIPFile file, int index)
		{
			string path = Target(extractTo, entry.Name);
			if (entry.IsDirectory) { Directory.CreateDirectory(path); return; }
			if (entry.IsCrypted) zip.Password = Password(file, index);
			path = Overwrite(path, overwrite);
			if (path == null) return;
			using (Stream from = zip.GetInputStream(entry))
			using (Stream to = Create(path))
				Copy(from, to, entry.Name, entry.Size);
			file.decompressedName = path;
		}

		/// <summary>The entry's password, else the component's, else what the Password event gives.</summary>
		string Password(ZIPFile file, int index)
		{
			string[] pw = { file.password != "" ? file.password : password };
			if (pw[0] == "" && sink is IZipExtendedEntrySink) ((IZipExtendedEntrySink)sink).Handle(index, pw);
			return pw[0];
		}

		protected override void Delete(string masks)
		{
			Update(zip =>
			{
				foreach (ZipEntry entry in zip)
					if (Matches(masks, entry.Name)) zip.Delete(entry);
			});
		}

		/// <summary>Adds the chosen Files to the archive (an entry of the same name is replaced); with no archive yet, compresses.</summary>
		void Append(Predicate<ZIPFile> chosen)
		{
			if (!Exists) { Compress(); return; }
			Update(zip =>
			{
				if (password != "") zip.Password = password;
				for (int i = 0; i < files.Count; i++)
				{
					ZIPFile file = files[i];
					if (chosen(file)) Entry(i, file.EntryName, () => zip.Add(new Data(Buffer(file)), file.EntryName));
				}
			});
		}

		MemoryStream Buffer(ZIPFile file)
		{
			MemoryStream copy = new MemoryStream();
			using (Stream source = Source(file)) Copy(source, copy, file.EntryName, source.Length);
			copy.Position = 0;
			return copy;
		}

		/// <summary>Changes the archive in memory, then writes it back.</summary>
		void Update(Action<ZipFile> change)
		{
			MemoryStream copy = new MemoryStream();
			Read(s => s.CopyTo(copy));
			using (ZipFile zip = new ZipFile(copy, true))
			{
				zip.BeginUpdate();
				change(zip);
				zip.CommitUpdate();
			}
			Write(s => s.Write(copy.GetBuffer(), 0, (int)copy.Length));
		}

		sealed class Data : IStaticDataSource
		{
			readonly Stream stream;
			public Data(Stream stream) { this.stream = stream; }
			public Stream GetSource() { return stream; }
		}
	}
}
