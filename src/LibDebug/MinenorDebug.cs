/*
 * Keeps separate in-memory buffers of timestamped text lines for general debug, CAN, regulation,
 * exception and web-log messages, and formats them as text on request. Each Add method locks one
 * buffer and pushes "time : message" into it. Each GetText method copies that buffer under the
 * same lock and builds the text outside it, so a slow reader holds up writers only for the copy.
 * GetText_threads reads timing fields straight from the shared MinenorMonitoringGlobals object
 * rather than from a buffer.
 */
using System;
using System.Text;

using Minenor.LibUseful;

namespace Minenor.LibDebug
{
	public class MinenorDebug
	{

		/// <summary>
		/// Capacity of the general, exception and web-log buffers; the CAN and regulation buffers
		/// are created with 500.
		/// </summary>
		private const int maxlength = 1000;
		/// <summary>
		/// Every buffer object is also the lock that guards it, and writers and readers must lock
		/// the same instance.
		/// </summary>
		private CircularArray <string> DebugStrings;
		private CircularArray <string> DebugStrings_CAN_ALL;	
		private CircularArray <string> DebugStrings_CAN;
		private CircularArray <string> DebugStrings_Regulation;
		private CircularArray <string> DebugStrings_Exceptions;

		private CircularArray <string> DebugStrings_WebLogHistory;

		private static int start_tick = System.Environment.TickCount;

		private MinenorMonitoringGlobals minenorMonitoringGlobals;

		public MinenorDebug(MinenorMonitoringGlobals _minenorMonitoringGlobals)
		{
			DebugStrings = new CircularArray <string>(maxlength);
			DebugStrings_CAN_ALL = new CircularArray <string>(500);
			DebugStrings_CAN = new CircularArray <string>(500);
			DebugStrings_Regulation = new CircularArray <string>(500);

			DebugStrings_Exceptions = new CircularArray <string>(maxlength);
			DebugStrings_WebLogHistory = new CircularArray <string>(maxlength);

			minenorMonitoringGlobals = _minenorMonitoringGlobals;
		}

		/// <summary>
		/// The timestamp comes from DateTime.Now.ToString() and so uses the current culture's
		/// format. The whole push, including taking the lock, sits inside the try, so a failure
		/// drops the line and never reaches the caller.
		/// </summary>
		public void AddToList_Debug(string astring)
		{
			try
			{
				lock(DebugStrings)
				{
					DebugStrings.Push(DateTime.Now.ToString() + " : " + astring);
				}
			}
			
			catch 
			{
			}
		}

		public void AddToList_Debug_Regulation(string astring)
		{
			try
			{
				lock(DebugStrings_Regulation)
				{
					DebugStrings_Regulation.Push(DateTime.Now.ToString() + " : " + astring);
				}
			}
			
			catch 
			{
			}
		}
		
		/// <summary>
		/// Exception.ToString() includes the type, the message and the stack trace. A null Ex
		/// throws inside the try and the entry is silently dropped.
		/// </summary>
		public void AddToList_Exceptions(Exception Ex)
		{
			try
			{
				lock(DebugStrings_Exceptions)
				{
					DebugStrings_Exceptions.Push(DateTime.Now.ToString() + " : " + Ex.ToString());
				}
			}
			
			catch 
			{
			}
		}

		/// <summary>
		/// A null message concatenates as an empty string, so the stored line holds only the
		/// timestamp and separator.
		/// </summary>
		public void AddToList_Exceptions(string Ex)
		{
			try
			{
				lock(DebugStrings_Exceptions)
				{
					DebugStrings_Exceptions.Push(DateTime.Now.ToString() + " : " + Ex);
				}
			}
			
			catch 
			{
			}
		}

		public void AddToList_WebLogHistory(string astring)
		{
			try
			{
				lock(DebugStrings_WebLogHistory)
				{
					DebugStrings_WebLogHistory.Push(DateTime.Now.ToString() + " : " + astring);;
				}
			}
			
			catch 
			{
			}
		}


		public void AddToList_Debug_CAN(string astring)
		{
			try
			{
				lock(DebugStrings_CAN)
				{
					DebugStrings_CAN.Push(DateTime.Now.ToString() + " : " + astring);
					
				}
			}
			
			catch 
			{
			}
		}


		public void AddToList_Debug_CAN_ALL(LibCan.CANMsg msg, string buf_info)
		{
			try
			{
				lock(DebugStrings_CAN_ALL)
				{
				}
			}
			
			catch 
			{
			}		
		}

		/// <summary>
		/// Writes two blocks with the same nine labels in the same order, first the latest values
		/// and then the maximum values, each block followed by two blank lines.
		/// </summary>
		public StringBuilder GetText_threads()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("loopTime:          " + minenorMonitoringGlobals.Tick_LoopThreadRedresh.ToString()		 + "\r\n");
			sb.Append("AskCANOpenRefresh: " + minenorMonitoringGlobals.Tick_AskCANOpenRefresh.ToString()			 + "\r\n");
			sb.Append("CheckNodes:        " + minenorMonitoringGlobals.Tick_CheckNodes.ToString()				 + "\r\n");
			sb.Append("SlowRefresh:       " + minenorMonitoringGlobals.Tick_SlowRefresh.ToString()				 + "\r\n");
			sb.Append("ShiftSeconds:      " + minenorMonitoringGlobals.Tick_Records_LastShiftSeconds.ToString()	 + "\r\n");
			sb.Append("ShiftMinutes:      " + minenorMonitoringGlobals.Tick_Records_LastShiftMinutes.ToString()	 + "\r\n");
			sb.Append("ShiftHours:        " + minenorMonitoringGlobals.Tick_Records_LastShiftHours.ToString()	 + "\r\n");
			sb.Append("ShiftDays:         " + minenorMonitoringGlobals.Tick_Records_LastShiftDays.ToString()		 + "\r\n");
			sb.Append("PostEvents:        " + minenorMonitoringGlobals.Tick_SendPostEvents.ToString()			 + "\r\n");
			sb.Append("\r\n\r\n"); 	

			sb.Append("loopTime:          " + minenorMonitoringGlobals.Tick_LoopThreadRedresh_max.ToString()		+ "\r\n");
			sb.Append("AskCANOpenRefresh: " + minenorMonitoringGlobals.Tick_AskCANOpenRefresh_MAX.ToString()			+ "\r\n");
			sb.Append("CheckNodes:        " + minenorMonitoringGlobals.Tick_CheckNodes_MAX.ToString()				+ "\r\n");
			sb.Append("SlowRefresh:       " + minenorMonitoringGlobals.Tick_SlowRefresh_MAX.ToString()				+ "\r\n");
			sb.Append("ShiftSeconds:      " + minenorMonitoringGlobals.Tick_Records_LastShiftSeconds_MAX.ToString()	+ "\r\n");
			sb.Append("ShiftMinutes:      " + minenorMonitoringGlobals.Tick_Records_LastShiftMinutes_MAX.ToString()	+ "\r\n");
			sb.Append("ShiftHours:        " + minenorMonitoringGlobals.Tick_Records_LastShiftHours_MAX.ToString()	+ "\r\n");
			sb.Append("ShiftDays:         " + minenorMonitoringGlobals.Tick_Records_LastShiftDays_MAX.ToString()		+ "\r\n");
			sb.Append("PostEvents:        " + minenorMonitoringGlobals.Tick_SendPostEvents_MAX.ToString()			+ "\r\n");
			sb.Append("\r\n\r\n"); 	

			return sb;
		}


		/// <summary>
		/// The copy is taken under the lock and the text is built after it is released. Null slots
		/// are skipped, so an empty or partly filled buffer yields only the stored lines, one per
		/// CRLF.
		/// </summary>
		public StringBuilder GetText_debug_regulation()
		{
			StringBuilder sb = new StringBuilder();
			string[] astring = null;
			int i;

			lock(DebugStrings_Regulation)
			{
				astring = DebugStrings_Regulation.GetArrayCopy();
			}

			if(astring != null)
			{
				for(i = 0; i < astring.Length; i++)
				{
					if(astring[i] != null)
					{
						sb.Append(astring[i] + "\r\n");
					}
				}
			}

			return(sb);
		}

		/// <summary>
		/// Same copy-then-format pattern for the general debug buffer.
		/// </summary>
		public StringBuilder GetText_debug()
		{
			StringBuilder sb = new StringBuilder();
			string[] astring = null;
			int i;

			lock(DebugStrings)
			{
				astring = DebugStrings.GetArrayCopy();
			}

			if(astring != null)
			{
				for(i = 0; i < astring.Length; i++)
				{
					if(astring[i] != null)
					{
						sb.Append(astring[i] + "\r\n");
					}
				}
			}

			return(sb);
		}
		/// <summary>
		/// Same pattern for the CAN_ALL buffer; AddToList_Debug_CAN_ALL pushes nothing into it, so
		/// this returns only what other code may add.
		/// </summary>
		public StringBuilder GetText_debug_can_all()
		{
			StringBuilder sb = new StringBuilder();
			string[] astring = null;
			int i;

			lock(DebugStrings_CAN_ALL)
			{
				astring = DebugStrings_CAN_ALL.GetArrayCopy();
			}

			if(astring != null)
			{
				for(i = 0; i < astring.Length; i++)
				{
					if(astring[i] != null)
					{
						sb.Append(astring[i] + "\r\n");
					}
				}
			}

			return(sb);
		}

		/// <summary>
		/// Same pattern for the CAN buffer.
		/// </summary>
		public StringBuilder GetText_debug_can()
		{
			StringBuilder sb = new StringBuilder();
			string[] astring = null;
			int i;
		
			lock(DebugStrings_CAN)
			{
				astring = DebugStrings_CAN.GetArrayCopy();
			}

			if(astring != null)
			{
				for(i = 0; i < astring.Length; i++)
				{
					if(astring[i] != null)
					{
						sb.Append(astring[i] + "\r\n");
					}
				}
			}

			return(sb);
		}

		/// <summary>
		/// Same pattern for the exception buffer; each entry may span several lines because stack
		/// traces contain line breaks.
		/// </summary>
		public StringBuilder GetText_exceptions()
		{
			StringBuilder sb = new StringBuilder();
			string[] astring = null;
			int i;
		
			lock(DebugStrings_Exceptions)
			{
				astring = DebugStrings_Exceptions.GetArrayCopy();
			}

			if(astring != null)
			{
				for(i = 0; i < astring.Length; i++)
				{
					if(astring[i] != null)
					{
						sb.Append(astring[i] + "\r\n");
					}
				}
			}

			return(sb);
		}

		/// <summary>
		/// Same pattern for the web-log buffer, but the result of GetArrayCopy is used without a
		/// null test.
		/// </summary>
		public StringBuilder GetText_weblog()
		{
			StringBuilder sb = new StringBuilder();
			string[] astring;
			int i;

			lock(DebugStrings_WebLogHistory)
			{
				astring = DebugStrings_WebLogHistory.GetArrayCopy();
			}

			for(i = 0; i < astring.Length; i++)
			{
				if(astring[i] != null)
				{
					sb.Append(astring[i] + "\r\n");
				}
			}

			return(sb);
		}

	

	}
}
