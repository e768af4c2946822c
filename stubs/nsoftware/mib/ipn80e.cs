// Stands in for a helper of the IP*Works! S/SNMP MIB browser (nsoftware, not available): the character reader of
// the MIB tokenizer, in the obfuscation map of the MIB files (src/com/.../nsoftware.core/ipn80a8.cs, ipn80am.cs),
// where ipn80e, ipn80c and ipn80j name other classes than in the rest of nsoftware.core (namespace nsoftware.core.mib).
namespace nsoftware.core.mib
{
    internal interface ipn80e
    {
        // The next character, or -1 at the end.
        int k();
    }
}
