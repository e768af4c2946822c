// Stands in for a helper of the IP*Works! S/SNMP MIB browser (nsoftware, not available): a MIB file read as
// characters (MibTokenizer's reader; MibNode re-reads a DESCRIPTION from its offset), written from MibNode.cs.
using System.IO;
using System.Text;

namespace nsoftware.core.mib
{
    internal class MibFileReader : IMibCharReader
    {
        private StreamReader reader;

        public MibFileReader(string path) { reader = new StreamReader(path, Encoding.UTF8); }
        public int k() { return reader.Read(); }
        public void n(long offset) { for (long i = 0; i < offset && reader.Read() >= 0; i++) { } }
        public void ak() { reader.Close(); }
    }
}
