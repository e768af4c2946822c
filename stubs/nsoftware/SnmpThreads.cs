// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): thread helpers of the event fork
// (see SnmpEngine.SignalFork and DoEvents), written from the calls of the wrappers and of SnmpAgentEngine/SnmpManagerEngine/SnmpEventDispatcher.cs.
using System.Threading;

namespace nsoftware.core
{
    public static class SnmpThreads
    {
        public static object GetForkThread() { return Thread.CurrentThread; }

        // A forked callback has run: wake the engine thread waiting in SignalFork.
        public static void Finish(object forkingControl)
        {
            lock (forkingControl) Monitor.PulseAll(forkingControl);
        }

        // Wait while an event marshalled through InvokeThrough completes.
        public static void e(object component, int millis) { Thread.Sleep(millis); }
    }
}
