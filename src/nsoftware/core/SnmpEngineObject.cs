using System;
using System.Net.Sockets;

namespace nsoftware.core
{
    /// <summary>
    /// One variable binding: an identifier, a type code and a value. The type codes are the ones
    /// GetTypeStr names; a code it does not list is reported as an empty string.
    /// </summary>
    internal class SnmpEngineObject
    {
        internal string m_ident;
        internal int m_type;
        internal byte[] m_value;
        private static string emptyIdent = "";
        private static byte[] emptyValue = new byte[0];

        /// <summary>
        /// Constructors that take no type use 0x05, which GetTypeStr reports as "Null".
        /// </summary>
        public SnmpEngineObject() : this(emptyIdent, emptyValue, 0x05 )
        {
        }

        public SnmpEngineObject(String ident) : this(ident, emptyValue, 0x05 )
        {
        }

        public SnmpEngineObject(String id, byte[] value) : this(id, value, 0x05 )
        {
        }

        /// <summary>
        /// The identifier is stored through SnmpBytes.NormalizeString, so GetIdent returns the
        /// normalized form, not necessarily the argument.
        /// </summary>
        public SnmpEngineObject(String id, byte[] value, int type)
        {
            SetIdent(id);
            SetType(type);
            SetValue(value);
        }

        public String GetIdent()
        {
            String newValue = m_ident;
            return newValue;
        }

        public int GetType()
        {
            int newValue = m_type;
            return newValue;
        }

        /// <summary>
        /// Returns the stored array itself, so writing into it changes this object.
        /// </summary>
        public byte[] GetValue()
        {
            byte[] newValue = m_value;
            return newValue;
        }

        public String GetTypeStr()
        {
            String newValue;
            switch (m_type)
            {
                case 1:
                    newValue = "Boolean";
                    break;
                case 2:
                    newValue = "Integer";
                    break;
                case 4:
                    newValue = "OctetString";
                    break;
                case 5:
                    newValue = "Null";
                    break;
                case 6:
                    newValue = "ObjectId";
                    break;
                case 64:
                    newValue = "IpAddress";
                    break;
                case 65:
                    newValue = "Counter32";
                    break;
                case 66:
                    newValue = "Gauge32";
                    break;
                case 67:
                    newValue = "TimeTicks";
                    break;
                case 68:
                    newValue = "Opaque";
                    break;
                case 69:
                    newValue = "NSAP";
                    break;
                case 70:
                    newValue = "Counter64";
                    break;
                case 71:
                    newValue = "UnsignedInteger32";
                    break;
                case 128:
                    newValue = "noSuchObject";
                    break;
                case 129:
                    newValue = "noSuchInstance";
                    break;
                case 130:
                    newValue = "endOfMibView";
                    break;
                default:
                    newValue = emptyIdent;
                    break;
            }

            return newValue;
        }

        public void SetIdent(String value)
        {
            m_ident = SnmpBytes.NormalizeString(value);
        }

        public void SetType(int value)
        {
            m_type = value;
        }

        public void SetValue(byte[] value)
        {
            // A null array is passed on with length 0.
            SetValue(value, 0, (value != null) ? value.Length : 0);
        }

        public void SetValue(byte[] value, int offset, int len)
        {
            m_value = SnmpBytes.CopyBytes(value, offset, len);
        }

        /// <summary>
        /// MemberwiseClone is shallow. The clone shares m_value's array with the original, so a
        /// write into either one's GetValue() is seen by both.
        /// </summary>
        public object Clone()
        {
            object cloned = MemberwiseClone();
            return cloned;
        }
    }
}
