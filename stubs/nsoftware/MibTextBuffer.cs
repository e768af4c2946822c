// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): the text buffer of the MIB tokenizer,
// written from the calls in MibTokenizer.cs and MibNode.cs.
using System.Text;

namespace nsoftware.core
{
    public class MibTextBuffer
    {
        private StringBuilder sb = new StringBuilder();

        public int e() { return sb.Length; }
        public string f() { return sb.ToString(); }
        public void a(char c) { sb.Append(c); }
        public void d(int i) { sb.Length = i; }
        public void g(string s) { sb.Length = 0; sb.Append(s); }
        public void h(object o) { sb.Append(o); }
    }
}
