// Stands in for the IP*Works ZIP engine interface, written from the wrappers' calls.
namespace nsoftware.core
{
	/// <summary>An entry object that reports events itself (ZIPFile asks its engine entry for it; the entries here don't).</summary>
	internal interface IPWorksZipEventRaiser
	{
		string[] GetEnabledEvents();
		bool IsSecurityError();
	}
}
