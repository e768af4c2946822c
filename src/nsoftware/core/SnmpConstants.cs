using System.Net.Sockets;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
    /// <summary>
    /// Process-wide static values. The two byte arrays start zeroed and are shared by every user of
    /// the class, not held per instance.
    /// </summary>
    internal class SnmpConstants
    {
        internal static byte[] ber_ipv4_date_time_ = new byte[12];
        internal static byte[] ber_ipv6_date_time_ = new byte[8];
        internal static string OID_UsmStatsUnsupportedSecLevels = "1.3.6.1.6.3.15.1.1.1.0";
        internal static string OID_UsmStatsNotInTimeWindows = "1.3.6.1.6.3.15.1.1.2.0";
        internal static string OID_UsmStatsUnknownUserNames = "1.3.6.1.6.3.15.1.1.3.0";
        internal static string OID_UsmStatsUnknownEngineIDs = "1.3.6.1.6.3.15.1.1.4.0";
        internal static string OID_UsmStatsWrongDigests = "1.3.6.1.6.3.15.1.1.5.0";
        internal static string OID_UsmStatsDecryptionErrors = "1.3.6.1.6.3.15.1.1.6.0";
        internal static string OID_CommunityMibObject = "1.3.6.1.6.3.18.3.0";
        internal static BerReader ASN1_REGISTERED_MANAGEMENT_APP;

        /// <summary>
        /// PushBack's SnmpEngineException is swallowed here because an exception escaping a static
        /// constructor would make every later use of SnmpConstants throw
        /// TypeInitializationException.
        /// </summary>
        static SnmpConstants()
        {
            ASN1_REGISTERED_MANAGEMENT_APP = new BerReader();
            try
            {
                ASN1_REGISTERED_MANAGEMENT_APP.PushBack();
            }
            catch (SnmpEngineException)
            {}
        }
    }
}
