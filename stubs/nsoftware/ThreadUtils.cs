// Stands in for the IP*Works ZIP threading helper (both generations of wrappers), written from their calls.
using System.Threading;

namespace nsoftware.core
{
	internal static class ThreadUtils
	{
		/// <summary>Waits between two polls of an event marshalled to the InvokeThrough control.</summary>
		public static void Sleep(object component, int milliseconds) { Thread.Sleep(milliseconds); }
	}
}
