using System;
using Minenor.LibCE;

namespace Minenor.LibLAN
{
    // the wanted network configuration; ApplyChanges writes it in the TCP/IP settings of the adapter and rebinds it
    public class NetworkConfig
    {
        private MinenorMonitoringGlobals minenorMonitoringGlobals;

        public NetworkMode myNetworkMode = NetworkMode.auto;
        public bool WantedDhcpEnabled = false;
        public string WantedIpAddress = "192.168.45.2";
        public string WantedSubNetMask = "255.255.255.0";
        public string WantedDefaultGateway = "192.168.45.1";
        public string WantedDNS = "192.168.45.1";

        public enum NetworkMode
        {
            auto,
            full_100M,
            full_10M,
            half_100M,
            half_10M
        }

        public NetworkConfig(MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
        }

        public void ApplyChanges()
        {
            try
            {
                string adapter = MinenorStaticVars.EthChipName;
                string tcpip = "Comm\\" + adapter + "\\Parms\\TcpIp";
                WINCE_API.SetRegistryValue(tcpip, "EnableDHCP", WantedDhcpEnabled ? 1 : 0);
                WINCE_API.SetRegistryValue(tcpip, "IpAddress", WantedIpAddress);
                WINCE_API.SetRegistryValue(tcpip, "Subnetmask", WantedSubNetMask);
                WINCE_API.SetRegistryValue(tcpip, "DefaultGateway", WantedDefaultGateway);
                WINCE_API.SetRegistryValue(tcpip, "DNS", WantedDNS);
                WINCE_API.SetRegistryValue("Comm\\" + adapter + "\\Parms", "MediaMode", myNetworkMode.ToString());
                if (!WINCE_API.RebindAdapter(adapter))
                    minenorMonitoringGlobals.debug.AddToList_Debug("Network: the adapter " + adapter + " could not be rebound");
            }
            catch (Exception e)
            {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
            }
        }
    }
}
