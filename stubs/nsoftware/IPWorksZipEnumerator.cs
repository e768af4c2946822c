// Stands in for the IP*Works ZIP list helper, written from the wrappers' calls.
using System.Collections;

namespace nsoftware.core
{
	/// <summary>Enumerates an engine list, giving each item as its public object.</summary>
	internal class IPWorksZipEnumerator : IEnumerator
	{
		readonly IEnumerator inner;
		readonly wfc_unwrap_method wrap;

		public IPWorksZipEnumerator(IEnumerator inner, wfc_unwrap_method wrap) { this.inner = inner; this.wrap = wrap; }
		public object Current { get { return wrap(inner.Current); } }
		public bool MoveNext() { return inner.MoveNext(); }
		public void Reset() { inner.Reset(); }
	}
}
