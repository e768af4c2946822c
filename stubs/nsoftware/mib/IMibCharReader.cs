// Stands in for a helper of the IP*Works! S/SNMP MIB browser (nsoftware, not available): the character reader of
// the MIB tokenizer (src/nsoftware/core/mib/MibTokenizer.cs, MibNode.cs).
namespace nsoftware.core.mib
{
    internal interface IMibCharReader
    {
        // The next character, or -1 at the end.
        int k();
    }
}
