// Stands in for the IP*Works ZIP entry lists of Jar and Tar, written from the wrappers' calls (not from the vendor's code).
using System;
using System.Collections;

namespace nsoftware.IPWorksZip
{
	/// <summary>The Files of a Jar or Tar component: its engine's entries, each as a ZIPFile (the list works as ZIPFileList).</summary>
	public abstract class ArchiveFileList : IList
	{
		readonly ZIPFileList files;

		internal ArchiveFileList(IList list, bool readOnly) { files = new ZIPFileList(list, readOnly); }

		public ZIPFile this[int index] { get { return files[index]; } set { files[index] = value; } }
		object IList.this[int index] { get { return files[index]; } set { files[index] = (ZIPFile)value; } }
		public int Count { get { return files.Count; } }
		public bool IsReadOnly { get { return files.IsReadOnly; } }
		public bool IsFixedSize { get { return files.IsFixedSize; } }
		public bool IsSynchronized { get { return files.IsSynchronized; } }
		public object SyncRoot { get { return files.SyncRoot; } }
		public int Add(object value) { return files.Add(value); }
		public void Clear() { files.Clear(); }
		public bool Contains(object value) { return files.Contains(value); }
		public int IndexOf(object value) { return files.IndexOf(value); }
		public void Insert(int index, object value) { files.Insert(index, value); }
		public void Remove(object value) { files.Remove(value); }
		public void RemoveAt(int index) { files.RemoveAt(index); }
		public void CopyTo(Array array, int index) { files.CopyTo(array, index); }
		public IEnumerator GetEnumerator() { return ((IEnumerable)files).GetEnumerator(); }
	}
}
