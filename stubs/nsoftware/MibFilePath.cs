// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): a file path, written from the MIB tokenizer's
// calls (MibTokenizer.cs SetFilePath).
using System.IO;

namespace nsoftware.core
{
    public class MibFilePath
    {
        private string path;

        public MibFilePath(string s) { path = s; }
        public string e() { return Path.GetDirectoryName(Path.GetFullPath(path)); }
        public static string a() { return Path.DirectorySeparatorChar.ToString(); }
        public string f() { return Path.GetFileName(path); }
    }
}
