/*
 * Wraps kernel32 calls that set the system clock as UTC or local time and that read or set the
 * time zone. Each setter copies a DateTime's fields into a 16-bit SYSTEMTIME struct and passes it
 * by reference. The time zone calls marshal a struct laid out like Win32 TIME_ZONE_INFORMATION.
 * Win32 allows clock and zone changes only for a process holding the matching privilege.
 */
using System;
using System.Runtime.InteropServices;

namespace Minenor.LibTime
{
	internal static class WIN32_API_TIME
	{
    	[DllImport("kernel32.dll")]
		static extern bool SetSystemTime(ref SYSTEMTIME time);

    	[DllImport("kernel32.dll")]
		static extern bool SetLocalTime(ref SYSTEMTIME time);

		/// <summary>
		/// SetSystemTime treats the fields as UTC, so the caller must pass a UTC value. The
		/// DateTime's Kind is not checked.
		/// </summary>
		public static void SetUTCTime(DateTime aDateTime)
		{
			WIN32_API_TIME.SYSTEMTIME time;

			time.Year = (short)aDateTime.Year;
			time.Month = (short)aDateTime.Month;
			time.DayOfWeek = (short)aDateTime.DayOfWeek;
			time.Day = (short)aDateTime.Day;
			time.Hour = (short)aDateTime.Hour;
			time.Minute = (short)aDateTime.Minute;
			time.Second = (short)aDateTime.Second;
			time.Milliseconds = (short)aDateTime.Millisecond;
			
			WIN32_API_TIME.SetSystemTime(ref time);
		}
		/// <summary>
		/// Same field copy as SetUTCTime, but Win32 reads the fields as local time.
		/// </summary>
		public static void SetLocalTime(DateTime aDateTime)
		{
			WIN32_API_TIME.SYSTEMTIME time;

			time.Year = (short)aDateTime.Year;
			time.Month = (short)aDateTime.Month;
			time.DayOfWeek = (short)aDateTime.DayOfWeek;
			time.Day = (short)aDateTime.Day;
			time.Hour = (short)aDateTime.Hour;
			time.Minute = (short)aDateTime.Minute;
			time.Second = (short)aDateTime.Second;
			time.Milliseconds = (short)aDateTime.Millisecond;
			
			WIN32_API_TIME.SetLocalTime(ref time);
		}

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		static extern int GetTimeZoneInformation(out TimeZoneInformation lpTimeZoneInformation);
		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		static extern bool SetTimeZoneInformation([In] ref TimeZoneInformation lpTimeZoneInformation);
		
		public static void SetTimeZone(TimeZoneInformation tzi)
		{
			SetTimeZoneInformation(ref tzi);
		}
		/// <summary>
		/// The struct comes back filled by GetTimeZoneInformation. Bias values are in minutes,
		/// following the Win32 layout.
		/// </summary>
		public static TimeZoneInformation GetTimeZone()
		{
			TimeZoneInformation myTzi;
			GetTimeZoneInformation(out myTzi);
			return(myTzi);
		}

		/// <summary>
		/// Eight 16-bit fields in Win32 SYSTEMTIME order. Each field is marshalled as an unsigned
		/// 16-bit value.
		/// </summary>
		private struct SYSTEMTIME
		{
			[MarshalAs(UnmanagedType.U2)] public short Year;
			[MarshalAs(UnmanagedType.U2)] public short Month;
			[MarshalAs(UnmanagedType.U2)] public short DayOfWeek;
			[MarshalAs(UnmanagedType.U2)] public short Day;
			[MarshalAs(UnmanagedType.U2)] public short Hour;
			[MarshalAs(UnmanagedType.U2)] public short Minute;
			[MarshalAs(UnmanagedType.U2)] public short Second;
			[MarshalAs(UnmanagedType.U2)] public short Milliseconds;
		}	
		
		/// <summary>
		/// Needs the same field order as SYSTEMTIME because it is embedded in TimeZoneInformation
		/// for marshalling.
		/// </summary>
		public struct SystemTime
		{
			public short year; 
			public short month; 
			public short dayOfWeek; 
			public short day; 
			public short hour; 
			public short minute; 
			public short second; 
			public short milliseconds; 
		} 

		/// <summary>
		/// Each name is marshalled as a fixed buffer of 32 Unicode characters, as in the Win32
		/// struct.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		public struct TimeZoneInformation 
		{
			public int bias;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
			public string standardName;
			public SystemTime standardDate;
			public int standardBias;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
			public string daylightName;
			public SystemTime daylightDate;
			public int daylightBias;
		}
	}
}
