// Stands in for the IP*Works ZIP list helper, written from the wrappers' calls.
namespace nsoftware.core
{
	/// <summary>Turns an engine item into the public object that stands for it (ZIPFileList.Wrap).</summary>
	internal delegate object wfc_unwrap_method(object item);
}
