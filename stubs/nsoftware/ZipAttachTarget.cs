// Stands in for an IP*Works ZIP engine type, written from the code that names it.
namespace nsoftware.core
{
	/// <summary>Named only by IZipConnection.Attach (src/nsoftware/core/CoreInterfaces.cs), which nothing implements or calls.</summary>
	internal class ZipAttachTarget
	{
	}
}
