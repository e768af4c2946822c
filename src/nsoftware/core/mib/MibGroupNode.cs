/*
 * A MibNode built with kind 4 and nothing added to the base.
 */
namespace nsoftware.core.mib
{
	internal class MibGroupNode : MibNode
	{
		internal MibGroupNode(MibTokenizer tokenizer, string name) : base(tokenizer, name, 4)
		{
		}
	}
}
