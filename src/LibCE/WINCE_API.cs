using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Minenor.LibCE
{
    public static class WINCE_API
    {
        [DllImport("coredll.dll")]
        static extern bool GetSystemMemoryDivision(ref uint storePages, ref uint ramPages, ref uint pageSize);

        [DllImport("coredll.dll")]
        static extern bool GetStoreInformation(ref STORE_INFORMATION info);

        [DllImport("coredll.dll")]
        static extern uint SetSystemMemoryDivision(uint storePages);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        static extern bool GetDiskFreeSpaceExW(string directory, out ulong freeBytesAvailable, out ulong totalBytes, out ulong totalFreeBytes);

        [DllImport("coredll.dll")]
        static extern bool KernelIoControl(uint ioControlCode, IntPtr inBuf, uint inBufSize, IntPtr outBuf, uint outBufSize, IntPtr bytesReturned);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        static extern int RegCreateKeyExW(UIntPtr hKey, string subKey, uint reserved, string keyClass, uint options, uint samDesired, IntPtr security, out UIntPtr result, IntPtr disposition);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        static extern int RegSetValueExW(UIntPtr hKey, string valueName, uint reserved, uint type, byte[] data, uint size);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        static extern int RegQueryValueExW(UIntPtr hKey, string valueName, IntPtr reserved, out uint type, byte[] data, ref uint size);

        [DllImport("coredll.dll")]
        static extern int RegCloseKey(UIntPtr hKey);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr CreateFileW(string fileName, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template);

        [DllImport("coredll.dll")]
        static extern bool DeviceIoControl(IntPtr device, uint ioControlCode, byte[] inBuf, uint inBufSize, IntPtr outBuf, uint outBufSize, IntPtr bytesReturned, IntPtr overlapped);

        [DllImport("coredll.dll")]
        static extern bool CloseHandle(IntPtr handle);

        struct STORE_INFORMATION
        {
            public uint dwStoreSize;
            public uint dwFreeSize;
        }

        static readonly UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);
        const uint REG_SZ = 1;
        const uint REG_DWORD = 4;
        const uint IOCTL_HAL_REBOOT = 0x0101003C;
        const uint IOCTL_NDIS_REBIND_ADAPTER = 0x0017002E;

        // the program memory gets all the RAM pages that the object store does not use
        public static void SetProgramMemory()
        {
            uint storePages = 0, ramPages = 0, pageSize = 0;
            STORE_INFORMATION info = new STORE_INFORMATION();
            if (!GetSystemMemoryDivision(ref storePages, ref ramPages, ref pageSize) || !GetStoreInformation(ref info) || pageSize == 0)
                return;
            uint usedPages = (info.dwStoreSize - info.dwFreeSize + pageSize - 1) / pageSize;
            if (usedPages < storePages)
                SetSystemMemoryDivision(usedPages);
        }

        public static float GetFreeDiskSpaceInMegabyte()
        {
            ulong free, total, totalFree;
            if (!GetDiskFreeSpaceExW(MinenorStaticVars.FlashPath, out free, out total, out totalFree))
                return 0;
            return free / (1024f * 1024f);
        }

        public static void HardReset()
        {
            KernelIoControl(IOCTL_HAL_REBOOT, IntPtr.Zero, 0, IntPtr.Zero, 0, IntPtr.Zero);
        }

        // registry of the device, key under HKEY_LOCAL_MACHINE: string values (REG_SZ) and numbers (REG_DWORD)
        internal static void SetRegistryValue(string key, string name, object value)
        {
            UIntPtr hKey;
            if (RegCreateKeyExW(HKEY_LOCAL_MACHINE, key, 0, null, 0, 0, IntPtr.Zero, out hKey, IntPtr.Zero) != 0)
                throw new InvalidOperationException("cannot open registry key " + key);
            try
            {
                byte[] data = value is string ? Encoding.Unicode.GetBytes((string)value + "\0") : BitConverter.GetBytes(Convert.ToUInt32(value));
                if (RegSetValueExW(hKey, name, 0, value is string ? REG_SZ : REG_DWORD, data, (uint)data.Length) != 0)
                    throw new InvalidOperationException("cannot write registry value " + key + "\\" + name);
            }
            finally
            {
                RegCloseKey(hKey);
            }
        }

        internal static string GetRegistryString(string key, string name)
        {
            UIntPtr hKey;
            if (RegCreateKeyExW(HKEY_LOCAL_MACHINE, key, 0, null, 0, 0, IntPtr.Zero, out hKey, IntPtr.Zero) != 0)
                return "";
            try
            {
                uint type, size = 1024;
                byte[] data = new byte[size];
                if (RegQueryValueExW(hKey, name, IntPtr.Zero, out type, data, ref size) != 0 || type != REG_SZ)
                    return "";
                return Encoding.Unicode.GetString(data, 0, (int)size).TrimEnd('\0');
            }
            finally
            {
                RegCloseKey(hKey);
            }
        }

        // the adapter takes again its settings from the registry
        internal static bool RebindAdapter(string adapterName)
        {
            IntPtr ndis = CreateFileW("NDS0:", 0, 0, IntPtr.Zero, 3 /* OPEN_EXISTING */, 0, IntPtr.Zero);
            if (ndis == new IntPtr(-1))
                return false;
            try
            {
                byte[] name = Encoding.Unicode.GetBytes(adapterName + "\0\0");
                return DeviceIoControl(ndis, IOCTL_NDIS_REBIND_ADAPTER, name, (uint)name.Length, IntPtr.Zero, 0, IntPtr.Zero, IntPtr.Zero);
            }
            finally
            {
                CloseHandle(ndis);
            }
        }
    }
}
