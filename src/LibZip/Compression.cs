using nsoftware.IPWorksZip;

namespace Minenor.LibZip
{
    /// <summary>
    /// Compression for the web server and the site controls, over the IP*Works ZIP components:
    /// gzip of a web file (name.ext.zip is served as application/x-gzip) and extraction of an uploaded zip file.
    /// </summary>
    public static class Compression
    {
        // one component of each, shared by the web server threads and the controls (hence the locks)
        static readonly Zipstream gzipper = new Zipstream { StreamFormat = ZipstreamStreamFormats.sfGzip };
        static readonly Zip unzipper = new Zip();

        /// <summary>The data compressed in the gzip format.</summary>
        public static byte[] GetCompressedZipOf(byte[] data)
        {
            lock (gzipper)
                return gzipper.CompressData(data);
        }

        /// <summary>Extracts all the files of the zip file into the folder (existing files are overwritten); false if the zip component fails.</summary>
        public static bool ExtractZipFile(string zip, string dir)
        {
            lock (unzipper)
            {
                try
                {
                    unzipper.ArchiveFile = zip;
                    unzipper.ExtractToPath = dir;
                    unzipper.ExtractAll();
                    return true;
                }
                catch (IPWorksZipException)
                {
                    return false;
                }
            }
        }
    }
}
