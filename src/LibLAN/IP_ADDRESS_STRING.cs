/*
 * Copies a fixed 16-byte ASCII field, at a byte offset in unmanaged memory, into a managed string.
 */
using System;

namespace Minenor.LibLAN
{
    public class IP_ADDRESS_STRING
    {
        public string String;

        public IP_ADDRESS_STRING(IntPtr baseAddress, int offset)
        {
            String = CustomMarshal.PtrToStringAscii(baseAddress, offset, 16);
        }
    }
}
