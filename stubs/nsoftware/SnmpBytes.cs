// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): byte and string helpers, written from the
// calls of the wrappers, SnmpEngineObject.cs, SnmpManagerEngine.cs and the MIB files (MibTokenizer.cs, MibNode.cs).
using System;
using System.Text;

namespace nsoftware.core
{
    public static class SnmpBytes
    {
        public static byte[] ah(byte[] b, int off, int len) { return CopyBytes(b, off, len); }

        public static byte[] CopyBytes(byte[] b, int off, int len)
        {
            byte[] r = new byte[b == null ? 0 : len];
            if (b != null) Array.Copy(b, off, r, 0, len);
            return r;
        }

        // An OID as the engine keeps it: no blanks, no leading dot.
        public static string NormalizeString(string s)
        {
            return s == null ? "" : s.Trim().TrimStart('.');
        }

        // The clock of the time ticks (hundredths of a second).
        public static long GetHighLimit() { return DateTime.UtcNow.Ticks / 100000L; }

        public static string j(string s, int i) { return s.Substring(i); }

        // A MIB DESCRIPTION text with its source indentation and line breaks folded into single spaces.
        public static string t(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string w in s.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                sb.Append(sb.Length > 0 ? " " : "").Append(w);
            return sb.ToString();
        }
    }
}
