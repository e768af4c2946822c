using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Minenor.LibCE;

namespace Minenor.LibTime
{
    public class Time
    {
        private MinenorMonitoringGlobals minenorMonitoringGlobals;
        public bool MustRebootBecauseTimeZoneChanged;
        public DateTime StartTimeUTC;
        internal int SNTPPort = 123;

        // key of the time service of the device (HKEY_LOCAL_MACHINE)
        const string TimeServiceKey = "Services\\TIMESVC";
        static readonly DateTime NtpEpoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public Time(MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
            StartTimeUTC = DateTime.UtcNow;
        }

        public TimeSpan GetUptime()
        {
            return DateTime.UtcNow - StartTimeUTC;
        }

        // syntax: 2007-11-19T13:02:34
        static bool ParseTime(string s, out DateTime t)
        {
            return DateTime.TryParseExact(s, "s", CultureInfo.InvariantCulture, DateTimeStyles.None, out t);
        }

        public bool SetLocalTimeFromString(string s)
        {
            DateTime t;
            if (!ParseTime(s, out t))
                return false;
            WIN32_API_TIME.SetLocalTime(t);
            return true;
        }

        public bool SetUTCTimeFromString(string s)
        {
            DateTime t;
            if (!ParseTime(s, out t))
                return false;
            WIN32_API_TIME.SetUTCTime(t);
            return true;
        }

        //the target restart at 1st jan 2009 after a power cut: the date goes on from the last date written in the user files
        public void CorrectRTCBugIfNecessary()
        {
            if (DateTime.Now.Year > 2009)
                return;
            DateTime lastKnown = DateTime.MinValue;
            foreach (string file in new string[] { minenorMonitoringGlobals.GetXMLConfigurationFilePath(), minenorMonitoringGlobals.GetXMLDocEventsUserFilePath(), minenorMonitoringGlobals.GetXMLDocDataRecordsUserFilePath() })
                if (!string.IsNullOrEmpty(file) && File.GetLastWriteTime(file) > lastKnown)
                    lastKnown = File.GetLastWriteTime(file);
            if (lastKnown > DateTime.Now)
                WIN32_API_TIME.SetLocalTime(lastKnown + (DateTime.Now - new DateTime(2009, 1, 1)));
        }

        public string GetRegistrySNTPServer()
        {
            return WINCE_API.GetRegistryString(TimeServiceKey, "Server");
        }

        public void SetRegistrySNTPServer(string s)
        {
            WINCE_API.SetRegistryValue(TimeServiceKey, "Server", s);
        }

        // time zones known by their name in the zone database, as long as the name fits in the time zone information
        public List<string> GetTimeZones()
        {
            List<string> zones = new List<string>();
            foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
                if (zone.Id.Length < 32)
                    zones.Add(zone.Id);
            return zones;
        }

        public string GetRegistryTimeZoneName()
        {
            return WIN32_API_TIME.GetTimeZone().standardName;
        }

        // the new time zone is used by the program after a reboot
        public bool WriteTimeZoneInRegistryIfNameExist(string s)
        {
            if (!GetTimeZones().Contains(s))
                return false;
            if (s == GetRegistryTimeZoneName())
                return true;

            TimeZoneInfo zone = TimeZoneInfo.FindSystemTimeZoneById(s);
            WIN32_API_TIME.TimeZoneInformation tzi = new WIN32_API_TIME.TimeZoneInformation();
            tzi.bias = -(int)zone.BaseUtcOffset.TotalMinutes;
            tzi.standardName = s;
            tzi.daylightName = s;
            foreach (TimeZoneInfo.AdjustmentRule rule in zone.GetAdjustmentRules())
            {
                if (rule.DateStart > DateTime.Now || rule.DateEnd < DateTime.Now || rule.DaylightDelta == TimeSpan.Zero)
                    continue;
                tzi.daylightBias = -(int)rule.DaylightDelta.TotalMinutes;
                tzi.standardDate = Transition(rule.DaylightTransitionEnd);
                tzi.daylightDate = Transition(rule.DaylightTransitionStart);
            }
            WIN32_API_TIME.SetTimeZone(tzi);
            MustRebootBecauseTimeZoneChanged = true;
            return true;
        }

        // a yearly transition: month, week of the month (5 = last), day of the week and hour
        static WIN32_API_TIME.SystemTime Transition(TimeZoneInfo.TransitionTime t)
        {
            WIN32_API_TIME.SystemTime st = new WIN32_API_TIME.SystemTime();
            st.month = (short)t.Month;
            st.day = (short)(t.IsFixedDateRule ? t.Day : t.Week);
            st.dayOfWeek = (short)t.DayOfWeek;
            st.hour = (short)t.TimeOfDay.Hour;
            st.minute = (short)t.TimeOfDay.Minute;
            return st;
        }

        public void UpdateTimeFromSNTP()
        {
            string server = GetRegistrySNTPServer();
            if (server == "")
                return;
            Thread thread = new Thread(() =>
            {
                try
                {
                    DateTime utc;
                    if (GetSNTPTime(server, out utc))
                        WIN32_API_TIME.SetUTCTime(utc);
                    else
                        minenorMonitoringGlobals.debug.AddToList_Debug("SNTP: no valid time from " + server);
                }
                catch (Exception e)
                {
                    minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        // one SNTP exchange (RFC 4330): false if the server gives no usable time
        internal bool GetSNTPTime(string server, out DateTime utc)
        {
            utc = DateTime.MinValue;
            byte[] request = new byte[48];
            request[0] = (byte)(((int)_LeapIndicator.NoWarning << 6) | (3 << 3) | ((int)_Mode.Client + 1)); // version 3
            using (UdpClient udp = new UdpClient())
            {
                udp.Client.ReceiveTimeout = 3000;
                udp.Connect(server, SNTPPort);
                DateTime t1 = DateTime.UtcNow;
                WriteTimestamp(request, 40, t1);
                udp.Send(request, request.Length);
                IPEndPoint from = null;
                byte[] answer = udp.Receive(ref from);
                DateTime t4 = DateTime.UtcNow;

                if (answer.Length < 48 || LeapIndicator(answer) == _LeapIndicator.Alarm || Mode(answer) != _Mode.Server
                    || Stratum(answer) == _Stratum.Unspecified || Stratum(answer) == _Stratum.Reserved)
                    return false;
                for (int i = 0; i < 8; i++)  // the originate timestamp is the one we sent
                    if (answer[24 + i] != request[40 + i])
                        return false;

                DateTime t2 = ReadTimestamp(answer, 32), t3 = ReadTimestamp(answer, 40);
                long offset = ((t2 - t1).Ticks + (t3 - t4).Ticks) / 2;
                utc = DateTime.UtcNow.AddTicks(offset);
                return true;
            }
        }

        static _LeapIndicator LeapIndicator(byte[] p)
        {
            return (_LeapIndicator)(p[0] >> 6);
        }

        static _Mode Mode(byte[] p)
        {
            int mode = p[0] & 7;
            return (mode >= 1 && mode <= 5) ? (_Mode)(mode - 1) : _Mode.Unknown;
        }

        static _Stratum Stratum(byte[] p)
        {
            if (p[1] == 0) return _Stratum.Unspecified;
            if (p[1] == 1) return _Stratum.PrimaryReference;
            if (p[1] <= 15) return _Stratum.SecondaryReference;
            return _Stratum.Reserved;
        }

        static DateTime ReadTimestamp(byte[] p, int offset)
        {
            ulong seconds = ((ulong)p[offset] << 24) | ((ulong)p[offset + 1] << 16) | ((ulong)p[offset + 2] << 8) | p[offset + 3];
            ulong fraction = ((ulong)p[offset + 4] << 24) | ((ulong)p[offset + 5] << 16) | ((ulong)p[offset + 6] << 8) | p[offset + 7];
            return NtpEpoch.AddTicks((long)(seconds * TimeSpan.TicksPerSecond + (fraction * TimeSpan.TicksPerSecond >> 32)));
        }

        static void WriteTimestamp(byte[] p, int offset, DateTime t)
        {
            long ticks = (t - NtpEpoch).Ticks;
            ulong seconds = (ulong)(ticks / TimeSpan.TicksPerSecond);
            ulong fraction = ((ulong)(ticks % TimeSpan.TicksPerSecond) << 32) / TimeSpan.TicksPerSecond;
            for (int i = 0; i < 4; i++)
            {
                p[offset + i] = (byte)(seconds >> (24 - 8 * i));
                p[offset + 4 + i] = (byte)(fraction >> (24 - 8 * i));
            }
        }
    }
}
