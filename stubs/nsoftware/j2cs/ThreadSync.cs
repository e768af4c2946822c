// Stands in for the IP*Works ZIP threading helper (both generations of wrappers), written from their calls.
namespace nsoftware.core.j2cs
{
	/// <summary>Brackets the wait for an event marshalled to the InvokeThrough control: the engine's lock
	/// is let go meanwhile, so that the handler may call the component from the control's thread.</summary>
	internal static class ThreadSync
	{
		public static void BeginWait(object component) { ZipEngine.Of(component)?.BeginWait(); }
		public static void EndWait(object component) { ZipEngine.Of(component)?.EndWait(); }
	}
}
