// Stands in for a helper of the IP*Works! S/SNMP MIB browser (nsoftware, not available): the character reader of
// the MIB tokenizer, in the obfuscation map of the MIB files (src/nsoftware/core/mib/MibTokenizer.cs, MibNode.cs),
// where ipn80c and ipn80j name other classes than in the rest of nsoftware.core (namespace nsoftware.core.mib).
namespace nsoftware.core.mib
{
    internal interface ipn80e
    {
        // The next character, or -1 at the end.
        int k();
    }
}
