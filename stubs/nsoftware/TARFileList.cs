// Stands in for the IP*Works ZIP entry list of the Tar component, written from the wrappers' calls (not from the vendor's code).
using System.Collections;

namespace nsoftware.IPWorksZip
{
	/// <summary>The entries of a Tar archive (Files), each as a ZIPFile.</summary>
	public class TARFileList : ArchiveFileList
	{
		internal TARFileList(IList list, bool readOnly) : base(list, readOnly) { }
	}
}
