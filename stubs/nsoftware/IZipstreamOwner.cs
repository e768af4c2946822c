// Stands in for the IP*Works ZIP engine interface, written from the wrappers' calls.
namespace nsoftware.core
{
	/// <summary>Marks the Zipstream component as the owner of its engine; it asks nothing of it.</summary>
	internal interface IZipstreamOwner
	{
	}
}
