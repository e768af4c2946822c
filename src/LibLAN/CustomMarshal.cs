using System;
using System.Runtime.InteropServices;

namespace Minenor.LibLAN
{
    // reads the fields of the native structures (IP_ADDR_STRING...) at their offset
    public static class CustomMarshal
    {
        public static IntPtr GetIntPtr(IntPtr baseAddress, int offset)
        {
            return Marshal.ReadIntPtr(baseAddress, offset);
        }

        public static int GetInt32(IntPtr baseAddress, int offset)
        {
            return Marshal.ReadInt32(baseAddress, offset);
        }

        // a zero-terminated ASCII string in a buffer of len bytes
        public static string PtrToStringAscii(IntPtr baseAddress, int offset, int len)
        {
            byte[] bytes = new byte[len];
            Marshal.Copy(new IntPtr(baseAddress.ToInt64() + offset), bytes, 0, len);
            int end = Array.IndexOf(bytes, (byte)0);
            return System.Text.Encoding.ASCII.GetString(bytes, 0, end < 0 ? len : end);
        }
    }
}
