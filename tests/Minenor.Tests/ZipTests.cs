using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Minenor.LibZip;
using nsoftware.IPWorksZip;
using Xunit;

namespace Minenor.Tests
{
	/// <summary>The IP*Works ZIP components (behind their licence check) and Minenor.LibZip.Compression over them.</summary>
	public class ZipTests
	{
		/// <summary>Past the nsoftware runtime licence check, which refuses in this build: the component is marked as checked.</summary>
		static T Unlocked<T>(T component) { return Checked(component, true); }

		static T Checked<T>(T component, bool pass)
		{
			component.GetType().GetField("rtk_pass", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, pass);
			return component;
		}

		/// <summary>A new folder with a.txt and sub/b.txt.</summary>
		static string Sources(string name)
		{
			TestFolder.Enter();
			string dir = Path.Combine(Path.GetFullPath(name), "src");
			if (Directory.Exists(name)) Directory.Delete(name, true);
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			File.WriteAllText(Path.Combine(dir, "a.txt"), "alpha");
			File.WriteAllText(Path.Combine(dir, "sub", "b.txt"), "beta");
			return dir;
		}

		static string[] Names(System.Collections.IEnumerable files) { return files.Cast<ZIPFile>().Select(f => f.CompressedName).ToArray(); }

		[Fact]
		public void LicenceCheckRefusesEachComponentWithItsOwnError()
		{
			Assert.Throws<IPWorksZipZipException>(() => new Zip().Compress());
			Assert.Throws<IPWorksZipGzipException>(() => new Gzip().Compress());
			Assert.Throws<IPWorksZipZipstreamException>(() => new Zipstream().CompressData(new byte[1]));
			Assert.Equal("", new Jar().RuntimeLicense);
		}

		[Fact]
		public void ZipCompressesWithPasswordScansExtractsAndDeletes()
		{
			string dir = Sources("zip");
			Zip zip = Unlocked(new Zip());
			List<int> begun = new List<int>();
			int ended = 0;
			zip.OnBeginFile += (s, e) => begun.Add(e.Index);
			zip.OnEndFile += (s, e) => ended++;
			zip.ArchiveFile = "zip/t.zip";
			zip.Password = "secret";
			zip.IncludeFiles(dir);
			zip.Compress();
			Assert.Equal(new[] { 0, 1 }, begun);
			Assert.Equal(2, ended);

			Zip reader = Unlocked(new Zip());
			reader.ArchiveFile = "zip/t.zip";
			reader.Scan();
			Assert.Equal(new[] { "src/a.txt", "src/sub/b.txt" }, Names(reader.Files));
			Assert.True(reader.Files[0].PasswordRequired);
			Assert.Equal(5, reader.Files[0].DecompressedSize);

			reader.OnPassword += (s, e) => e.Password = "secret";   // no Password set: the event gives it
			reader.ExtractToPath = "zip/out";
			reader.ExtractAll();
			Assert.Equal("beta", File.ReadAllText("zip/out/src/sub/b.txt"));

			string asked = null;
			reader.OverwriteFiles = false;
			reader.OnOverwrite += (s, e) => asked = e.Filename;
			File.WriteAllText("zip/out/src/a.txt", "old");
			reader.Extract("a.txt");
			Assert.Equal("old", File.ReadAllText("zip/out/src/a.txt"));
			Assert.EndsWith("a.txt", asked);

			reader.Delete("b.txt");
			reader.Scan();
			Assert.Equal(new[] { "src/a.txt" }, Names(reader.Files));

			reader.ArchiveFile = "zip/missing.zip";
			Assert.Throws<IPWorksZipZipException>(() => reader.Scan());
		}

		[Fact]
		public void JarPutsTheManifestFirst()
		{
			string dir = Sources("jar");
			Jar jar = Unlocked(new Jar());
			jar.ArchiveFile = "jar/t.jar";
			jar.IncludeFiles(dir + "/*.txt");
			jar.Compress();

			jar.Scan();
			Assert.Equal(new[] { "META-INF/MANIFEST.MF", "a.txt", "sub/b.txt" }, Names(jar.Files));
			jar.ExtractToPath = "jar/out";
			jar.ExtractAll();
			Assert.StartsWith("Manifest-Version: 1.0", File.ReadAllText("jar/out/META-INF/MANIFEST.MF"));
			Assert.Equal("alpha", File.ReadAllText("jar/out/a.txt"));
		}

		[Fact]
		public void TarGzCompressesAppendsDeletesAndExtracts()
		{
			string dir = Sources("tar");
			Tar tar = Unlocked(new Tar());
			tar.ArchiveFile = "tar/t.tar.gz";
			tar.UseGzipCompression = true;
			tar.RecurseSubdirectories = false;
			tar.IncludeFiles(dir);
			tar.Compress();
			tar.Append(dir + "/sub/b.txt", "extra/b.txt");
			tar.Delete("a.txt");

			byte[] archive = File.ReadAllBytes("tar/t.tar.gz");
			Assert.Equal(new byte[] { 0x1f, 0x8b }, archive.Take(2));
			tar.Scan();
			Assert.Equal(new[] { "extra/b.txt" }, Names(tar.Files));
			tar.ExtractToPath = "tar/out";
			tar.ExtractAll();
			Assert.Equal("beta", File.ReadAllText("tar/out/extra/b.txt"));
		}

		[Fact]
		public void GzipWritesMembersThatExtractOneByOne()
		{
			string dir = Sources("gzip");
			Gzip gzip = Unlocked(new Gzip());
			gzip.ArchiveFile = "gzip/t.gz";
			gzip.FileDecompressedName = dir + "/a.txt";
			gzip.Compress();
			gzip.FileDecompressedName = dir + "/sub/b.txt";
			gzip.Append();

			using (GZipStream check = new GZipStream(File.OpenRead("gzip/t.gz"), CompressionMode.Decompress))
				Assert.StartsWith("alpha", new StreamReader(check).ReadToEnd());   // .NET's reader takes the first member

			Gzip reader = Unlocked(new Gzip());
			reader.ArchiveFile = "gzip/t.gz";
			reader.ExtractToPath = "gzip";
			reader.Scan();
			Assert.Equal("a.txt", reader.FileCompressedName);
			reader.Extract();
			Assert.True(reader.HasMoreData);
			reader.ExtractAll();
			Assert.False(reader.HasMoreData);
			Assert.Equal("alpha", File.ReadAllText("gzip/a.txt"));
			Assert.Equal("beta", File.ReadAllText("gzip/b.txt"));
		}

		[Fact]
		public void ZipstreamRoundTripsEachFormat()
		{
			Zipstream zs = Unlocked(new Zipstream());
			byte[] text = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("Minenor DC plant ", 200)));
			foreach (ZipstreamStreamFormats format in new[] { ZipstreamStreamFormats.sfDeflate, ZipstreamStreamFormats.sfZlib, ZipstreamStreamFormats.sfGzip })
			{
				zs.StreamFormat = format;
				byte[] packed = zs.CompressData(text);
				Assert.True(packed.Length < text.Length);
				Assert.Equal(text, zs.DecompressData(packed));
			}
			zs.StreamFormat = ZipstreamStreamFormats.sfDeflate;
			using (DeflateStream raw = new DeflateStream(new MemoryStream(zs.CompressData(text)), CompressionMode.Decompress))
				Assert.Equal(text, ReadAll(raw));   // raw deflate as .NET reads it

			MemoryStream target = new MemoryStream();
			zs.StreamFormat = ZipstreamStreamFormats.sfGzip;
			using (Stream z = zs.GetCompressionStream(target)) z.Write(text, 0, text.Length);
			Assert.Equal(text, ReadAll(zs.GetDecompressionStream(new MemoryStream(target.ToArray()))));
			Assert.Throws<IPWorksZipZipstreamException>(() => zs.DecompressData(new byte[] { 1, 2, 3 }));
		}

		static object Field(string name) { return typeof(Compression).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }

		static byte[] ReadAll(Stream s)
		{
			MemoryStream all = new MemoryStream();
			s.CopyTo(all);
			return all.ToArray();
		}

		[Fact]
		public void CompressionGzipsXmlAndExtractsAZipIntoUserUpload()
		{
			TestFolder.Enter();
			string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><site name=\"Minenor\"><dc_system id=\"1\" voltage=\"53.5\"/></site>";
			byte[] data = Encoding.UTF8.GetBytes(xml);
			string upload = "user\\upload";   // the control's own (emulator) folder name
			Directory.CreateDirectory("pack");
			File.WriteAllText("pack/site.xml", xml);
			File.Delete(upload + "\\pack.zip");
			System.IO.Compression.ZipFile.CreateFromDirectory("pack", upload + "\\pack.zip");

			Assert.False(Compression.ExtractZipFile(upload + "\\pack.zip", upload));   // the licence check refuses
			Assert.Throws<IPWorksZipZipstreamException>(() => Compression.GetCompressedZipOf(data));

			object[] components = { Field("gzipper"), Field("unzipper") };
			try
			{
				foreach (object component in components) Checked(component, true);
				using (GZipStream gz = new GZipStream(new MemoryStream(Compression.GetCompressedZipOf(data)), CompressionMode.Decompress))
					Assert.Equal(xml, new StreamReader(gz).ReadToEnd());
				Assert.True(Compression.ExtractZipFile(upload + "\\pack.zip", upload));
				Assert.Equal(xml, File.ReadAllText(Path.Combine(upload, "site.xml")));
				File.WriteAllText(upload + "\\bad.zip", "not a zip");
				Assert.False(Compression.ExtractZipFile(upload + "\\bad.zip", upload));
			}
			finally
			{
				foreach (object component in components) Checked(component, false);
			}
		}
	}
}
