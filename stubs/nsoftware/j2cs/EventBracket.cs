// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): brackets around an event that the
// wrapper marshals to its InvokeThrough control, written from the wrappers' calls.
namespace nsoftware.core.j2cs
{
    public class EventBracket
    {
        // The engines of this stand-in hold no lock while they raise an event, so the wait for the GUI thread
        // (BeginInvoke ... EndInvoke in the wrapper) has nothing to release or take back.
        public static void d(object component) { }
        public static void c(object component) { }
    }
}
