// Stands in for the IP*Works ZIP entry lists of Jar and Tar, written from the wrappers' calls (not from the vendor's code).
using System.Collections;

namespace nsoftware.IPWorksZip
{
	/// <summary>The Files of a Jar or Tar component: its engine's entries, each as a ZIPFile , to walk (foreach).</summary>
	public abstract class ArchiveFileList : IEnumerable
	{
		readonly ZIPFileList files;

		internal ArchiveFileList(IList list, bool readOnly) { files = new ZIPFileList(list, readOnly); }

		public IEnumerator GetEnumerator() { return ((IEnumerable)files).GetEnumerator(); }
	}
}
