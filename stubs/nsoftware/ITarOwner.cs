// Stands in for the IP*Works ZIP engine interface, written from the wrappers' calls.
namespace nsoftware.core
{
	/// <summary>Marks the Tar component as the owner of its engine; it asks nothing of it.</summary>
	internal interface ITarOwner
	{
	}
}
