// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): the BER/USM codec shared by the agent,
// manager and trap manager engines (SnmpEngine.m_Coder). SNMPv1/v2c messages, SNMPv3 with USM authentication
// (HMAC-MD5-96, HMAC-SHA-96, RFC 3414) and privacy (DES-CBC, RFC 3414; AES-128-CFB, RFC 3826).
// Written from the wrappers' calls and docs; object values are kept as text (numbers, OIDs, IP addresses) or raw bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace nsoftware.core
{
    internal class SnmpCoder
    {
        internal const int GET = 0xA0, GETNEXT = 0xA1, RESPONSE = 0xA2, SET = 0xA3, TRAPV1 = 0xA4, GETBULK = 0xA5,
            INFORM = 0xA6, TRAP = 0xA7, REPORT = 0xA8;
        internal const string SysUpTimeOid = "1.3.6.1.2.1.1.3.0", TrapOidOid = "1.3.6.1.6.3.1.1.4.1.0", SnmpTraps = "1.3.6.1.6.3.1.1.5";
        internal static readonly string[] Errors = { "noError", "tooBig", "noSuchName", "badValue", "readOnly", "genErr",
            "noAccess", "wrongType", "wrongLength", "wrongEncoding", "wrongValue", "noCreation", "inconsistentValue",
            "resourceUnavailable", "commitFailed", "undoFailed", "authorizationError", "notWritable", "inconsistentName" };

        private bool walking;
        private static long salt = DateTime.UtcNow.Ticks;

        // A walk (SnmpManagerEngine.cs AddObject) goes on with GetNext requests.
        internal void SetWalking(bool b) { walking = b; }
        internal int WalkPdu() { return walking ? GETNEXT : GET; }

        #region BER writing
        internal static byte[] Tlv(int tag, byte[] content)
        {
            int n = content.Length;
            byte[] len = n < 0x80 ? new byte[] { (byte)n } : n < 0x100 ? new byte[] { 0x81, (byte)n }
                : n < 0x10000 ? new byte[] { 0x82, (byte)(n >> 8), (byte)n } : new byte[] { 0x83, (byte)(n >> 16), (byte)(n >> 8), (byte)n };
            return Cat(new byte[] { (byte)tag }, len, content);
        }

        internal static byte[] Cat(params byte[][] parts)
        {
            MemoryStream ms = new MemoryStream();
            foreach (byte[] p in parts) ms.Write(p, 0, p.Length);
            return ms.ToArray();
        }

        internal static byte[] Seq(params byte[][] parts) { return Tlv(0x30, Cat(parts)); }
        internal static byte[] Str(byte[] b) { return Tlv(0x04, b ?? ipn80ap.EmptyBytes); }
        internal static byte[] Str(string s) { return Str(Encoding.UTF8.GetBytes(s ?? "")); }
        internal static byte[] Int(long v) { return Tlv(0x02, Num(v, false)); }

        // Minimal two's complement; unsigned values get a leading zero when their top bit is set.
        private static byte[] Num(long v, bool unsigned)
        {
            byte[] b = new byte[9];
            for (int i = 8; i > 0; i--, v >>= 8) b[i] = (byte)v;
            b[0] = unsigned ? (byte)0 : (b[1] & 0x80) != 0 ? (byte)0xFF : (byte)0;
            int s = 0;
            while (s < 8 && ((b[s] == 0 && (b[s + 1] & 0x80) == 0) || (b[s] == 0xFF && (b[s + 1] & 0x80) != 0))) s++;
            return SnmpBytes.CopyBytes(b, s, 9 - s);
        }

        internal static byte[] Oid(string oid)
        {
            string[] p = SnmpBytes.NormalizeString(oid).Split('.');
            if (p.Length < 2) throw new SnmpEngineException(null, 202, "Invalid OID: " + oid);
            MemoryStream ms = new MemoryStream();
            for (int i = 1; i < p.Length; i++)
            {
                ulong v = ulong.Parse(p[i]) + (i == 1 ? 40UL * ulong.Parse(p[0]) : 0);
                byte[] t = new byte[10];
                int n = 0;
                do { t[n++] = (byte)(v & 0x7F); v >>= 7; } while (v != 0);
                while (n-- > 0) ms.WriteByte((byte)(t[n] | (n > 0 ? 0x80 : 0)));
            }
            return Tlv(0x06, ms.ToArray());
        }

        // An object value (text, or raw bytes for strings) in BER, with its type as tag.
        internal static byte[] Value(SnmpEngineObject o)
        {
            int t = o.GetType();
            byte[] v = o.GetValue() ?? ipn80ap.EmptyBytes;
            string s = Encoding.UTF8.GetString(v).Trim();
            try
            {
                switch (t)
                {
                    case 2: return Tlv(t, Num(long.Parse(s), false));
                    case 6: return Oid(s);
                    case 64:
                        byte[] ip = new byte[4];
                        string[] q = s.Split('.');
                        for (int i = 0; i < 4; i++) ip[i] = byte.Parse(q[i]);
                        return Tlv(t, ip);
                    case 65: case 66: case 67: case 70: case 71:
                        return Tlv(t, Num((long)ulong.Parse(s), true));
                    case 4: case 68: case 69: return Tlv(t, v);
                    default: return Tlv(t, ipn80ap.EmptyBytes);
                }
            }
            catch (Exception e)
            {
                if (e is SnmpEngineException) throw;
                throw new SnmpEngineException(e, 203, "Invalid value for object " + o.GetIdent() + ": " + s);
            }
        }

        private static byte[] Pdu(SnmpMessage m)
        {
            List<byte[]> vbs = new List<byte[]>();
            foreach (SnmpEngineObject o in m.Bindings) vbs.Add(Seq(Oid(o.GetIdent()), Value(o)));
            byte[] list = Seq(vbs.ToArray());
            if (m.PduType == TRAPV1)
                return Tlv(TRAPV1, Cat(Oid(m.Enterprise), Value(new SnmpEngineObject("", Encoding.ASCII.GetBytes(m.AgentAddress), 64)),
                    Int(m.Generic), Int(m.Specific), Tlv(0x43, Num(m.TimeStamp, true)), list));
            return Tlv(m.PduType, Cat(Int(m.RequestId), Int(m.ErrorStatus), Int(m.ErrorIndex), list));
        }
        #endregion

        #region Messages
        internal static byte[] Encode(SnmpMessage m)
        {
            if (m.Version != 3)
                return Seq(Int(m.Version), Str(m.Community), Pdu(m));

            byte[] field = Seq(Str(m.ContextEngineId), Str(m.ContextName), Pdu(m));
            if (m.SecurityLevel == 2)
            {
                field = Str(Encrypt(m, field));
            }
            else m.PrivParams = ipn80ap.EmptyBytes;
            byte[] header = Seq(Int(m.MsgId), Int(65507), Str(new byte[] { (byte)m.Flags }), Int(3));
            byte[][] u = { Str(m.EngineId), Int(m.Boots), Int(m.Time), Str(m.User), Str(new byte[m.SecurityLevel > 0 ? 12 : 0]), Str(m.PrivParams) };
            byte[] usmContent = Cat(u), usm = Tlv(0x30, usmContent), sec = Tlv(0x04, usm), ver = Int(3);
            byte[] whole = Seq(ver, header, sec, field);
            if (m.SecurityLevel > 0)
            {
                int off = whole.Length - ver.Length - header.Length - sec.Length - field.Length;
                off += ver.Length + header.Length + (sec.Length - usm.Length) + (usm.Length - usmContent.Length)
                    + u[0].Length + u[1].Length + u[2].Length + u[3].Length + 2;
                Array.Copy(Mac(m.AuthProto, m.AuthKey, whole), 0, whole, off, 12);
            }
            return whole;
        }

        // Decodes a message; an encrypted SNMPv3 PDU is left in Encrypted until Decrypt.
        internal static SnmpMessage Decode(byte[] data)
        {
            SnmpMessage m = new SnmpMessage();
            m.Raw = data;
            BerReader msg = new BerReader(data, 0, data.Length).Open(0x30);
            m.Version = msg.Int();
            if (m.Version == 0 || m.Version == 1)
            {
                m.Community = Encoding.UTF8.GetString(msg.Bytes(0x04));
                DecodePdu(m, msg);
                return m;
            }
            if (m.Version != 3) throw BerReader.Bad("unknown version " + m.Version);
            BerReader h = msg.Open(0x30);
            m.MsgId = h.Int();
            h.Int();
            byte[] flags = h.Bytes(0x04);
            m.Flags = flags.Length > 0 ? flags[0] : 0;
            if (h.Int() != 3) throw SnmpEngine.Unsupported("security model");
            BerReader usm = msg.Open(0x04).Open(0x30);
            m.EngineId = usm.Bytes(0x04);
            m.Boots = usm.Int();
            m.Time = usm.Int();
            m.User = Encoding.UTF8.GetString(usm.Bytes(0x04));
            usm.Expect(0x04);
            m.AuthOffset = usm.Start;
            m.PrivParams = usm.Bytes(0x04);
            if ((m.Flags & 2) != 0) m.Encrypted = msg.Bytes(0x04);
            else DecodeScoped(m, msg);
            return m;
        }

        private static void DecodeScoped(SnmpMessage m, BerReader r)
        {
            BerReader s = r.Open(0x30);
            m.ContextEngineId = s.Bytes(0x04);
            m.ContextName = Encoding.UTF8.GetString(s.Bytes(0x04));
            DecodePdu(m, s);
        }

        private static void DecodePdu(SnmpMessage m, BerReader r)
        {
            m.PduType = r.Next();
            BerReader p = r.Inner();
            if (m.PduType == TRAPV1)
            {
                p.Expect(0x06);
                m.Enterprise = p.Oid();
                p.Expect(0x40);
                m.AgentAddress = string.Join(".", Array.ConvertAll(p.Bytes(), b => b.ToString()));
                m.Generic = p.Int();
                m.Specific = p.Int();
                p.Expect(0x43);
                m.TimeStamp = (long)Unsigned(p.Bytes());
            }
            else
            {
                m.RequestId = p.Int();
                m.ErrorStatus = p.Int();
                m.ErrorIndex = p.Int();
            }
            BerReader list = p.Open(0x30);
            while (list.More())
            {
                BerReader vb = list.Open(0x30);
                vb.Expect(0x06);
                string oid = vb.Oid();
                int t = vb.Next();
                byte[] v;
                if (t == 0x02) v = Encoding.ASCII.GetBytes(vb.Number().ToString());
                else if (t == 0x06) v = Encoding.ASCII.GetBytes(vb.Oid());
                else if (t == 0x40) v = Encoding.ASCII.GetBytes(string.Join(".", Array.ConvertAll(vb.Bytes(), b => b.ToString())));
                else if (t >= 0x41 && t <= 0x47 && t != 0x44 && t != 0x45) v = Encoding.ASCII.GetBytes(Unsigned(vb.Bytes()).ToString());
                else v = vb.Bytes();
                m.Bindings.Add(new SnmpEngineObject(oid, v, t));
            }
        }

        private static ulong Unsigned(byte[] b)
        {
            ulong v = 0;
            foreach (byte x in b) v = (v << 8) | x;
            return v;
        }
        #endregion

        #region USM
        private static HashAlgorithm Hash(int proto)
        {
            if (proto == 1) return MD5.Create();
            if (proto == 2) return SHA1.Create();
            throw SnmpEngine.Unsupported("authentication protocol " + proto);
        }

        // RFC 3414 A.2: the password repeated over 1 MB, hashed.
        internal static byte[] PasswordToKey(string password, int proto)
        {
            if (string.IsNullOrEmpty(password)) throw new SnmpEngineException(null, 204, "Empty password");
            byte[] p = Encoding.UTF8.GetBytes(password), buf = new byte[64];
            using (HashAlgorithm h = Hash(proto))
            {
                for (int count = 0, i = 0; count < 1048576; count += 64)
                {
                    for (int j = 0; j < 64; j++) buf[j] = p[i++ % p.Length];
                    h.TransformBlock(buf, 0, 64, null, 0);
                }
                h.TransformFinalBlock(buf, 0, 0);
                return h.Hash;
            }
        }

        internal static byte[] Localize(byte[] ku, byte[] engineId, int proto)
        {
            using (HashAlgorithm h = Hash(proto)) return h.ComputeHash(Cat(ku, engineId, ku));
        }

        private static byte[] Mac(int proto, byte[] key, byte[] data)
        {
            using (HMAC h = proto == 1 ? (HMAC)new HMACMD5(key) : proto == 2 ? new HMACSHA1(key) : null)
            {
                if (h == null) throw SnmpEngine.Unsupported("authentication protocol " + proto);
                return SnmpBytes.CopyBytes(h.ComputeHash(data), 0, 12);
            }
        }

        internal static bool Verify(SnmpMessage m)
        {
            if (m.AuthOffset + 12 > m.Raw.Length) return false;
            byte[] copy = (byte[])m.Raw.Clone(), got = SnmpBytes.CopyBytes(m.Raw, m.AuthOffset, 12);
            Array.Clear(copy, m.AuthOffset, 12);
            byte[] mac = Mac(m.AuthProto, m.AuthKey, copy);
            for (int i = 0; i < 12; i++) if (mac[i] != got[i]) return false;
            return true;
        }

        private static byte[] Iv(SnmpMessage m, byte[] saltBytes)
        {
            byte[] iv = new byte[m.PrivAlgo == 2 ? 16 : 8];
            for (int i = 0; i < iv.Length; i++)
                iv[i] = m.PrivAlgo == 2 ? (i < 8 ? (byte)((i < 4 ? m.Boots : m.Time) >> (8 * (3 - i % 4))) : saltBytes[i - 8])
                    : (byte)(m.PrivKey[8 + i] ^ saltBytes[i]);
            return iv;
        }

        private static byte[] Encrypt(SnmpMessage m, byte[] plain)
        {
            long n = Interlocked.Increment(ref salt);
            if (m.PrivAlgo == 1) n = ((long)m.Boots << 32) | (uint)n;     // DES: engine boots, then a local counter
            byte[] s = new byte[8];
            for (int i = 0; i < 8; i++) s[i] = (byte)(n >> (8 * (7 - i)));
            m.PrivParams = s;
            return Crypt(m, plain, true);
        }

        internal static void Decrypt(SnmpMessage m)
        {
            if (m.PrivParams.Length != 8) throw new SnmpEngineException(null, 205, "Decryption error: bad privacy parameters");
            byte[] plain = Crypt(m, m.Encrypted, false);
            DecodeScoped(m, new BerReader(plain, 0, plain.Length));
        }

        private static byte[] Crypt(SnmpMessage m, byte[] data, bool encrypt)
        {
            byte[] iv = Iv(m, m.PrivParams);
            if (m.PrivAlgo == 1)
            {
                byte[] padded = new byte[(data.Length + 7) / 8 * 8];
                Array.Copy(data, padded, data.Length);
                using (DES des = DES.Create())
                {
                    des.Mode = CipherMode.CBC; des.Padding = PaddingMode.None;
                    ICryptoTransform t = encrypt ? des.CreateEncryptor(SnmpBytes.CopyBytes(m.PrivKey, 0, 8), iv) : des.CreateDecryptor(SnmpBytes.CopyBytes(m.PrivKey, 0, 8), iv);
                    return t.TransformFinalBlock(padded, 0, padded.Length);
                }
            }
            if (m.PrivAlgo != 2) throw SnmpEngine.Unsupported("privacy algorithm " + m.PrivAlgo);
            using (Aes aes = Aes.Create())            // CFB-128 built on the block cipher
            {
                aes.Mode = CipherMode.ECB; aes.Padding = PaddingMode.None;
                ICryptoTransform t = aes.CreateEncryptor(SnmpBytes.CopyBytes(m.PrivKey, 0, 16), new byte[16]);
                byte[] r = new byte[data.Length], ks = new byte[16];
                for (int i = 0; i < data.Length; i += 16)
                {
                    t.TransformBlock(iv, 0, 16, ks, 0);
                    for (int j = 0; j < 16 && i + j < data.Length; j++)
                    {
                        r[i + j] = (byte)(data[i + j] ^ ks[j]);
                        iv[j] = encrypt ? r[i + j] : data[i + j];
                    }
                }
                return r;
            }
        }
        #endregion
    }
}
