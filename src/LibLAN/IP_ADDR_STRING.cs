/*
 * Reads one record from unmanaged memory: a pointer at offset 0, two 16-byte ASCII fields at
 * offsets 4 and 20, and an int at 36.
 */
using System;

namespace Minenor.LibLAN
{
    public class IP_ADDR_STRING
    {
        public IntPtr Next;

        public IP_ADDRESS_STRING IpAddress;

        public IP_ADDRESS_STRING IpMask;

        public int Context;

        public IP_ADDR_STRING(IntPtr baseAddress)
        {
            Next = CustomMarshal.GetIntPtr(baseAddress, 0);
            IpAddress = new IP_ADDRESS_STRING(baseAddress, 4);
            // Starts at 20 because the address field covers bytes 4 through 19.
            IpMask = new IP_ADDRESS_STRING(baseAddress, 20);
            Context = CustomMarshal.GetInt32(baseAddress, 36);
        }
    }
}
