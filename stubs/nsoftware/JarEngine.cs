// Stands in for the IP*Works ZIP engine of the Jar component, written from the wrappers' calls (not from the vendor's code).
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace nsoftware.core
{
	/// <summary>Jar archives: zip archives whose first entry is the manifest, META-INF/MANIFEST.MF, taken from
	/// ManifestFile when it is set (else a bare "Manifest-Version: 1.0" one). No encryption.</summary>
	internal class JarEngine : ZipFileEngine
	{
		const string manifestName = "META-INF/MANIFEST.MF";
		string manifest = "";

		public JarEngine(object owner, object sink) : base(owner, sink) { }

		public void af(string value) { manifest = value; }
		public string bh() { return manifest; }

		protected override void Reset()
		{
			base.Reset();
			manifest = "";
		}

		protected override void Begin(ZipOutputStream zip)
		{
			byte[] text = manifest != "" ? File.ReadAllBytes(manifest) : Encoding.ASCII.GetBytes("Manifest-Version: 1.0\r\n\r\n");
			zip.PutNextEntry(new ZipEntry(manifestName));
			zip.Write(text, 0, text.Length);
			zip.CloseEntry();
		}
	}
}
