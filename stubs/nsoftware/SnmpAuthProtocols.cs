// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): names of the authentication protocols
// (1 HMAC-MD5-96, 2 HMAC-SHA-96), written from the Config calls in SnmpAgentEngine.cs.
namespace nsoftware.core
{
    public static class SnmpAuthProtocols
    {
        public static int parse(string s)
        {
            string u = (s ?? "").Trim().ToUpperInvariant();
            if (u == "1" || u == "MD5" || u == "HMAC-MD5-96") return 1;
            if (u == "2" || u == "SHA" || u == "HMAC-SHA-96") return 2;
            throw new SnmpEngineException(null, 302, "Unknown authentication protocol: " + s);
        }

        public static string toString(int v)
        {
            return v == 1 ? "MD5" : v == 2 ? "SHA" : "";
        }
    }
}
