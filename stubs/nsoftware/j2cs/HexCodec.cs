// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): hexadecimal codec of engine ids and
// packets ("engine ID as a hexadecimal-encoded string"), written from the wrappers' calls.
using System;
using System.Text;

namespace nsoftware.core.j2cs
{
    public class HexCodec
    {
        public static byte[] a(string s)
        {
            if (s == null) return new byte[0];
            s = s.Replace(" ", "").Replace(":", "");
            if (s.StartsWith("0x") || s.StartsWith("0X")) s = s.Substring(2);
            if (s.Length % 2 != 0) throw new SnmpEngineException(null, 301, "Invalid hexadecimal string: " + s);
            byte[] r = new byte[s.Length / 2];
            for (int i = 0; i < r.Length; i++) r[i] = Convert.ToByte(s.Substring(2 * i, 2), 16);
            return r;
        }

        public static string b(byte[] b)
        {
            StringBuilder sb = new StringBuilder();
            if (b != null) foreach (byte x in b) sb.Append(x.ToString("X2"));
            return sb.ToString();
        }
    }
}
