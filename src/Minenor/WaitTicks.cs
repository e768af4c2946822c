using System;
using Minenor.LibTime;

namespace Minenor
{
    // the timers of the refresh loop (MinenorMonitoring.DoRefreshJob), which runs every 20 ms
    public class WaitTicks
    {
        public WaitForTicks Wait_AskCANOpenRefresh;
        public WaitForTicks Wait_CheckNodes;
        public WaitForTicks Wait_SlowRefresh;
        public WaitForTicks Wait_SendPostEvents;
        public uint period_SendPostEvents_second = 2;

        public WaitTicks()
        {
            Reset_AskCanOpenRefresh();
            Reset_CheckNodes();
            Reset_SlowRefresh();
            Reset_SendPostEvents();
        }

        // basical refresh: CANopen refresh requests and the blinking of the status led
        public void Reset_AskCanOpenRefresh() { Wait_AskCANOpenRefresh = new WaitForTicks(TimeSpan.FromMilliseconds(10)); }

        // removal of the nodes whose heartbeat is lost
        public void Reset_CheckNodes() { Wait_CheckNodes = new WaitForTicks(TimeSpan.FromSeconds(1)); }

        // slow refresh of the equipments and their alarms, emulated heartbeats
        public void Reset_SlowRefresh() { Wait_SlowRefresh = new WaitForTicks(TimeSpan.FromSeconds(1)); }

        public void Reset_SendPostEvents() { Wait_SendPostEvents = new WaitForTicks(TimeSpan.FromSeconds(period_SendPostEvents_second)); }
    }
}
