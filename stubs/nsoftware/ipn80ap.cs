// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): shared constants and the runtime licence
// check, written from the wrappers' calls.
namespace nsoftware.core
{
    public static class ipn80ap
    {
        public static byte[] EmptyBytes = new byte[0];
        public static string EmptyString = "";
        public static string d = "";

        // Runtime licence of the deployed product: no licence is installed with this stand-in.
        public static bool a9() { return false; }
    }
}
