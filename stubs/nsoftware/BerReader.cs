// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): the BER (ASN.1) reader of the SNMP codec
// (SnmpCoder). PushBack steps back over the last element read (SnmpConstants.cs calls it on an empty reader, which refuses).
namespace nsoftware.core
{
    internal class BerReader
    {
        private byte[] d;
        private int pos, end, last = -1;
        internal int Tag, Start, Len;     // the last element read: tag, offset and length of its contents

        public BerReader() : this(ipn80ap.EmptyBytes, 0, 0) { }

        internal BerReader(byte[] data, int off, int len)
        {
            d = data; pos = off; end = off + len;
        }

        internal bool More() { return pos < end; }

        internal int Next()
        {
            last = pos;
            if (pos + 2 > end) throw Bad("truncated element");
            Tag = d[pos++];
            int l = d[pos++];
            if ((l & 0x80) != 0)
            {
                int n = l & 0x7F;
                if (n < 1 || n > 3 || pos + n > end) throw Bad("bad length");
                for (l = 0; n > 0; n--) l = (l << 8) | d[pos++];
            }
            if (pos + l > end) throw Bad("truncated element");
            Start = pos; Len = l; pos += l;
            return Tag;
        }

        internal void Expect(int tag)
        {
            if (Next() != tag) throw Bad("unexpected tag 0x" + Tag.ToString("X2"));
        }

        // A reader on the contents of the next element, which must have the given tag.
        internal BerReader Open(int tag)
        {
            Expect(tag);
            return Inner();
        }

        // A reader on the contents of the last element read.
        internal BerReader Inner() { return new BerReader(d, Start, Len); }

        internal byte[] Bytes() { return SnmpBytes.CopyBytes(d, Start, Len); }
        internal byte[] Bytes(int tag) { Expect(tag); return Bytes(); }

        internal long Number()
        {
            if (Len < 1 || Len > 9) throw Bad("bad integer");
            long v = (d[Start] & 0x80) != 0 ? -1 : 0;
            for (int i = 0; i < Len; i++) v = (v << 8) | d[Start + i];
            return v;
        }

        internal int Int() { Expect(0x02); return (int)Number(); }

        internal string Oid()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            long v = 0;
            for (int i = 0; i < Len; i++)
            {
                v = (v << 7) | (uint)(d[Start + i] & 0x7F);
                if ((d[Start + i] & 0x80) != 0) continue;
                if (sb.Length == 0) sb.Append(v < 80 ? v / 40 : 2).Append('.').Append(v < 80 ? v % 40 : v - 80);
                else sb.Append('.').Append(v);
                v = 0;
            }
            return sb.ToString();
        }

        public void PushBack()
        {
            if (last < 0) throw Bad("no element to push back");
            pos = last; last = -1;
        }

        internal static SnmpEngineException Bad(string what) { return new SnmpEngineException(null, 201, "Invalid SNMP packet: " + what); }
    }
}
