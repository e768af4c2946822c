// Stands in for the IP*Works ZIP entry list of the Jar component, written from the wrappers' calls (not from the vendor's code).
using System.Collections;

namespace nsoftware.IPWorksZip
{
	/// <summary>The entries of a Jar archive (Files), each as a ZIPFile.</summary>
	public class JARFileList : ArchiveFileList
	{
		internal JARFileList(IList list, bool readOnly) : base(list, readOnly) { }
	}
}
