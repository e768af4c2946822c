using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Minenor.LibLAN
{
    // the Ethernet connection of the monitoring, as the network interfaces of the machine show it now
    public class NetConnection
    {
        public NetConnection(MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {
        }

        // the first interface that is up with an IPv4 address, else the first Ethernet interface
        NetworkInterface GetEthernetInterface()
        {
            NetworkInterface ethernet = null;
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    continue;
                if (ni.OperationalStatus == OperationalStatus.Up && GetIPv4(ni) != null)
                    return ni;
                if (ethernet == null && ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                    ethernet = ni;
            }
            return ethernet;
        }

        static UnicastIPAddressInformation GetIPv4(NetworkInterface ni)
        {
            foreach (UnicastIPAddressInformation ua in ni.GetIPProperties().UnicastAddresses)
                if (ua.Address.AddressFamily == AddressFamily.InterNetwork)
                    return ua;
            return null;
        }

        // name of the adapter (e.g. AX887961, DM90001 on the boards)
        public string EthernetChip
        {
            get
            {
                NetworkInterface ni = GetEthernetInterface();
                return ni == null ? "" : ni.Name;
            }
        }

        public string MacAddressString
        {
            get
            {
                NetworkInterface ni = GetEthernetInterface();
                if (ni == null)
                    return "";
                byte[] mac = ni.GetPhysicalAddress().GetAddressBytes();
                return BitConverter.ToString(mac).Replace('-', ':');
            }
        }

        // 0.0.0.0 when the Ethernet cable is not connected
        public string myIP
        {
            get
            {
                NetworkInterface ni = GetEthernetInterface();
                UnicastIPAddressInformation ua = ni == null ? null : GetIPv4(ni);
                return ua == null ? "0.0.0.0" : ua.Address.ToString();
            }
        }

        public string myMask
        {
            get
            {
                NetworkInterface ni = GetEthernetInterface();
                UnicastIPAddressInformation ua = ni == null ? null : GetIPv4(ni);
                return (ua == null || ua.IPv4Mask == null) ? "0.0.0.0" : ua.IPv4Mask.ToString();
            }
        }

        public uint myIP_UINT()
        {
            return ToUInt(myIP);
        }

        public uint myMASK_UINT()
        {
            return ToUInt(myMask);
        }

        // first byte of the address in the most significant byte
        static uint ToUInt(string address)
        {
            byte[] b = IPAddress.Parse(address).GetAddressBytes();
            return ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
        }
    }
}
