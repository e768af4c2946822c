using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using Minenor.LibEquipment;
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

		static byte[] ReadAll(Stream s)
		{
			MemoryStream all = new MemoryStream();
			s.CopyTo(all);
			return all.ToArray();
		}

		/// <summary>One request to the program's web server as admin: the response's head and body ("" when the server closes without an answer).</summary>
		static byte[] Http(int port, string head, byte[] body, out string response)
		{
			using (TcpClient client = new TcpClient("127.0.0.1", port))
			{
				client.ReceiveTimeout = 10000;
				byte[] request = Encoding.ASCII.GetBytes(head + "\r\nHost: 127.0.0.1\r\nAuthorization: Basic YWRtaW46bWluZW5vcg==\r\nContent-Length: " + body.Length + "\r\n\r\n");
				NetworkStream stream = client.GetStream();
				stream.Write(request.Concat(body).ToArray(), 0, request.Length + body.Length);
				byte[] all = ReadAll(stream);
				int end = Encoding.ASCII.GetString(all).IndexOf("\r\n\r\n");
				response = end < 0 ? "" : Encoding.ASCII.GetString(all, 0, end);
				return end < 0 ? all : all.Skip(end + 4).ToArray();
			}
		}

		/// <summary>Uploads a file by upload.cgi, then runs the site's control 113 (Extract Zip File in user-upload) on it by SetValue.cgi.</summary>
		static string UploadAndExtract(int port, string name, byte[] data)
		{
			string response;
			byte[] form = Encoding.ASCII.GetBytes("--XyZ\r\nContent-Disposition: form-data; name=\"uploadedfile\"; filename=\"" + name + "\"\r\nContent-Type: application/zip\r\n\r\n")
				.Concat(data).Concat(Encoding.ASCII.GetBytes("\r\n--XyZ--\r\n")).ToArray();
			Assert.Equal("OK", Encoding.ASCII.GetString(Http(port, "POST /upload.cgi HTTP/1.1\r\nContent-Type: multipart/form-data; boundary=XyZ", form, out response)));
			return Encoding.ASCII.GetString(Http(port, "POST /SetValue.cgi HTTP/1.1", Encoding.ASCII.GetBytes("path=/site/1/control_table/control/113&value=" + name), out response));
		}

		[Fact]
		public void CompressionGzipsTheSiteViewAndControl113ExtractsAnUploadedZip()
		{
			TestFolder.Enter();
			MinenorMonitoringGlobals g = new MinenorMonitoringGlobals();
			g.authenticator.Init();
			g.site = new Site(g, 1, false);
			g.webserver.port = WebTests.FreePort();
			new Thread(g.webserver.Activate) { IsBackground = true }.Start();
			SpinWait.SpinUntil(() => { try { new TcpClient("127.0.0.1", g.webserver.port).Close(); return true; } catch (SocketException) { return false; } }, 5000);
			string upload = MinenorStaticVars.FlashPath + "\\user\\upload";   // a literal folder name under Mono
			Directory.CreateDirectory("pack");
			File.WriteAllText("pack/note.xml", "<note>Minenor</note>");
			File.Delete("pack.zip");
			System.IO.Compression.ZipFile.CreateFromDirectory("pack", "pack.zip", CompressionLevel.Optimal, true);
			byte[] zip = File.ReadAllBytes("pack.zip");
			object[] components = { typeof(Compression).GetField("gzipper", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null),
				typeof(Compression).GetField("unzipper", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) };
			string response;
			try
			{
				Assert.Equal("COMMAND_ERROR", UploadAndExtract(g.webserver.port, "pack.zip", zip));   // the licence check refuses
				Assert.Empty(Http(g.webserver.port, "GET /site.xml.zip HTTP/1.1", new byte[0], out response));
				Assert.Equal("", response);

				foreach (object component in components) Checked(component, true);
				Assert.Equal("OK", UploadAndExtract(g.webserver.port, "pack.zip", zip));
				Assert.Equal("<note>Minenor</note>", File.ReadAllText(Path.Combine(upload, "pack", "note.xml")));
				Assert.Equal("COMMAND_ERROR", UploadAndExtract(g.webserver.port, "bad.zip", Encoding.ASCII.GetBytes("not a zip")));

				byte[] gzip = Http(g.webserver.port, "GET /site.xml.zip HTTP/1.1", new byte[0], out response);
				Assert.Contains("Content-Type: application/x-gzip", response);
				XmlDocument view = new XmlDocument();
				view.Load(new GZipStream(new MemoryStream(gzip), CompressionMode.Decompress));
				Assert.Equal("1", view.SelectSingleNode("/site/@id").Value);
				Assert.NotNull(view.SelectSingleNode("/site/config_table"));
			}
			finally
			{
				foreach (object component in components) Checked(component, false);
				g.webserver.Terminate();
			}
		}
	}
}
