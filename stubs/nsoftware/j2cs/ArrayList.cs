// Stands in for the IP*Works ZIP list type, written from the wrappers' calls.
namespace nsoftware.core.j2cs
{
	/// <summary>The list the engines hand the wrappers (ZIPFileList.Clone builds one).</summary>
	internal class ArrayList : System.Collections.ArrayList
	{
	}
}
