/*
 * Acts as a shared hub for the monitoring program: one object holds a single instance of each
 * subsystem, each built with a reference back to it, along with tick counters and their limits,
 * runtime settings and the list of element data records. Its helpers find and read the XML files
 * for configuration, events and data records under the flash root held in
 * MinenorStaticVars.FlashPath, which UpdateFlashPath sets. In emulator mode the helpers use bare
 * file names in the working directory instead. A missing configuration file under User falls back
 * to the Factory folder. Most failures are logged through debug and come back as null or an empty
 * string rather than an exception.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
namespace Minenor
{
	public class MinenorMonitoringGlobals
	{
		public bool MustEmulateRefreshJob;

		public Minenor.LibDebug.MinenorDebug debug; 
		public Minenor.LibTime.Time time;
		public Minenor.LibWeb.HTML_Generator html_Generator;
		
		public Minenor.LibCan.Bootloader    bootloader;
		public Minenor.LibSNMP.SNMP          snmp;
		public Minenor.LibLAN.NetConnection  netConnection;
		public Minenor.LibLAN.NetworkConfig  networkConfig;
		public Minenor.LibCan.CANDriver     cANDriver;
		public Minenor.LibCanOpen.CANOpen        cANOpen;
		public Minenor.LibSecurity.Authenticator authenticator;
		public Minenor.LibWeb.PostClient     postClient; 
		public Minenor.LibWeb.XMLGenerator   xMLGenerator;
		public Minenor.LibUserManual.Manual manual; 
		public Minenor.LibCanOpen.NodeMinenor nodeMinenor; 
		public Minenor.LibEmulation.EmulationOfNodes emulationOfNodes;
		public Minenor.LibRegistration.MyLicence myLicense;

		public Minenor.LibWeb.WebServer webserver;
		public WaitTicks waitTicks;

		public string BspVersion;

		//TICK TIMER
		public int Tick_LoopThreadRedresh_start;
		public int Tick_LoopThreadRedresh;
		public int Tick_temp;
		public int Tick_AskCANOpenRefresh;
		public int Tick_CheckNodes;
		public int Tick_SlowRefresh;
		public int Tick_Records_LastShiftSeconds;
		public int Tick_Records_LastShiftMinutes;
		public int Tick_Records_LastShiftHours;
		public int Tick_Records_LastShiftDays;
		public int Tick_SendPostEvents;

		public int Tick_START_MAX;

		public int Tick_Delay_MAX;
		public int Tick_LoopThreadRedresh_max;
		public int Tick_AskCANOpenRefresh_MAX;
		public int Tick_CheckNodes_MAX;
		public int Tick_SlowRefresh_MAX;
		public int Tick_Records_LastShiftSeconds_MAX;
		public int Tick_Records_LastShiftMinutes_MAX;
		public int Tick_Records_LastShiftHours_MAX;
		public int Tick_Records_LastShiftDays_MAX;
		public int Tick_SendPostEvents_MAX;
		
		public int AutoArchivePeriodInHour;
		public int AutoArchivePeriodInHourCounter;
		public bool EventPostActivated;
		public uint PostTimeout;
		public bool XMLEventsSecondaryPostOnlyIfPrimaryFailure;
		public float HeartBeatTimeMinutes;
		public bool StructureNeedRefresh;
		public string default_admin_password;
		public bool web_security_enabled;
		
		public Minenor.LibEquipment.Site site;
		public List<Minenor.LibElements.ElementDataRecord> elementDataRecords;
		public Minenor.LibModbus.Device.ModbusTcpSlave theModbusSlave; 
		
		public DateTime Records_LastShiftSeconds;
		public DateTime Records_LastShiftMinutes;
		public DateTime Records_LastShiftHours;
		public DateTime Records_LastShiftDays;
		
		/// <summary>
		/// Sets defaults and then builds every subsystem, passing this object to each so they can
		/// reach one another and the shared fields; debug is created before the others.
		/// </summary>
		public MinenorMonitoringGlobals()
		{
			BspVersion = "UNKNOWN";
			// Environment.TickCount is milliseconds since system start and wraps around, so later
			// readings are meant to be compared by subtraction from this start value.
			Tick_LoopThreadRedresh_start = Environment.TickCount;
			
			Tick_Delay_MAX = 30000;
			
			EventPostActivated = true;
			
			PostTimeout = 2000;
			
			XMLEventsSecondaryPostOnlyIfPrimaryFailure = true;	
			
			default_admin_password = "minenor";
			
			web_security_enabled = true;
			
			// Zero ticks is DateTime.MinValue, so the first comparison against any real time shows
			// every record shift as due.
			Records_LastShiftSeconds = new DateTime(0L);
			Records_LastShiftMinutes = new DateTime(0L);
			Records_LastShiftHours = new DateTime(0L);
			Records_LastShiftDays = new DateTime(0L);
			
			debug = new Minenor.LibDebug.MinenorDebug(this);
			time = new Minenor.LibTime.Time(this);
			html_Generator = new Minenor.LibWeb.HTML_Generator(this);
			
			bootloader = new Minenor.LibCan.Bootloader (this);
			snmp = new Minenor.LibSNMP.SNMP(this);
			netConnection = new Minenor.LibLAN.NetConnection(this);
			cANDriver = new Minenor.LibCan.CANDriver (this);
			cANOpen = new Minenor.LibCanOpen.CANOpen (this);
			authenticator = new Minenor.LibSecurity.Authenticator (this);
			postClient = new Minenor.LibWeb.PostClient(this);
			xMLGenerator = new Minenor.LibWeb.XMLGenerator(this);
			manual = new Minenor.LibUserManual.Manual(this);
			nodeMinenor = new Minenor.LibCanOpen.NodeMinenor(this);
			emulationOfNodes = new Minenor.LibEmulation.EmulationOfNodes( this );
			myLicense = new Minenor.LibRegistration.MyLicence(this);
			webserver = new Minenor.LibWeb.WebServer(this);
			networkConfig = new Minenor.LibLAN.NetworkConfig(this);
			waitTicks = new WaitTicks();
			
			elementDataRecords = new List<Minenor.LibElements.ElementDataRecord>();
		}
		
		public System.Xml.XmlReader GetXMLReaderAndGoToXpath(string filepath, string xpath)
		{
			System.Xml.XmlReader reader = null;
			try {
				if( File.Exists(filepath) ) {
					XmlReaderSettings settings = new XmlReaderSettings();
					// Fragment conformance lets a file with several top-level elements be read
					// without an error.
					settings.ConformanceLevel = ConformanceLevel.Fragment;
					settings.IgnoreWhitespace = true;
					settings.IgnoreComments = true;
					// The reader owns the stream from File.OpenRead, so closing the reader also
					// closes the file.
					settings.CloseInput = true;
					reader = XmlReader.Create( File.OpenRead(filepath), settings);
					
					// A leading slash is dropped so that Split does not produce an empty first
					// segment.
					if(xpath.StartsWith("/")) {
						xpath = xpath.Substring(1);
					}
					
					
					// Example: "/site/node[@id=3]" becomes "site" and "node[@id=3]". The second
					// segment has idindex 4, leaving "3]" and then "3", so the search looks for a
					// "node" element whose id attribute is "3".
					string[] elementnames = xpath.Split('/');
					for (int i=0; i<elementnames.Length; i++) {
						// recherche d'éventuel champ id
						int id_expected = -1;
						string elementname_to_search = elementnames[i];
						
						int idindex = elementnames[i].IndexOf("[@id=");
						if(idindex != -1 && elementnames[i].EndsWith("]") ) {
							string id_str_in_brackets = elementnames[i].Substring(idindex + ("[@id=").Length);
							id_str_in_brackets = id_str_in_brackets.Substring(0, id_str_in_brackets.Length - 1);
							Minenor.LibElements.SomeFunctions.TryParseAndWriteInt (id_str_in_brackets, ref id_expected, false, 0, int.MaxValue);
							
							elementname_to_search = elementnames[i].Substring( 0, idindex );
			
						}
						bool test = false;
						// ReadToFollowing moves forward in document order and is not limited to
						// descendants of the previous match, so each segment searches on from
						// wherever the last one stopped.
						while (!test) {
							if(reader.ReadToFollowing(elementname_to_search ) ) {
								if(id_expected != -1 ) {
									string current_id = reader.GetAttribute("id");
									// This is a string comparison against the parsed number, so an
									// attribute written as "03" does not match an expected id of
									// 3.
									if ( current_id == id_expected.ToString() )
										test = true;
									// For an element named "site", the first one found is accepted
									// whatever its id.
									if ( elementname_to_search == "site")
										test = true;
								}
								else {
									test = true;
								}
							}
							else {
								// Reaching the end of the document without a match closes the
								// reader, and the file with it, before returning null.
								reader.Close();
								return null;
							}
						} //end while
					} //end for
				} else {
					return null;
				}
				return reader;
			}
			catch(Exception ex) {
				debug.AddToList_Exceptions(ex);
				return null;
			}
		}
		
		/// <summary>
		/// Returns the User configuration path if that file exists. Otherwise it returns the first
		/// file in Factory, in the order Directory.GetFiles lists them, whose full path contains
		/// "configuration" and ends in ".xml". It returns "" when nothing is found or an error
		/// occurs.
		/// </summary>
		public string GetXMLConfigurationFilePath()
		{
			
			string filePath, filePathFactoryCell;
			filePath = MinenorStaticVars.FlashPath + "\\User\\configuration.xml";
			filePathFactoryCell = MinenorStaticVars.FlashPath + "\\Factory\\configuration.xml";
			
			if(MinenorStaticVars.mode_emulator)
				filePath = "configuration.xml";
			
			try {
				if( File.Exists(filePath) ) {
					return filePath;
				} else {
					//FactoryCell
					
					if( Directory.Exists(MinenorStaticVars.FlashPath + "\\Factory")) {
						try  {
							String[] files = Directory.GetFiles(MinenorStaticVars.FlashPath + "\\Factory");
							for(int i = 0; i < files.Length; i++) {
								if( (files[i].IndexOf("configuration")!= -1) && files[i].EndsWith(".xml")) {
									return files[i];
								}
							}
							return "";
						}
						catch {
							// An error while listing Factory returns "" without logging; only the
							// outer catch records exceptions.
							return "";
						}
					} else {
						return "";
					}
				}
			}
			catch(Exception ex) {
				debug.AddToList_Exceptions(ex);
				return "";
			}
			
		}
		
		/// <summary>
		/// Uses the same User-then-Factory lookup as GetXMLConfigurationFilePath, but loads the
		/// whole file into a new XmlDocument on every call. It returns the first node matching
		/// xpath, or null when there is no file, no match or an error.
		/// </summary>
		public System.Xml.XmlNode GetXMLDocConfigUser( string xpath ) {
			string filePath, filePathFactoryCell;
			filePath = MinenorStaticVars.FlashPath + "\\User\\configuration.xml";
			filePathFactoryCell = MinenorStaticVars.FlashPath + "\\Factory\\configuration.xml";
			
			if (MinenorStaticVars.mode_emulator) {
				filePath = "configuration.xml";
			}
			
			try {
				if (File.Exists(filePath)) {
					XmlDocument docconfig = new XmlDocument();
					// With a null XmlResolver, the load does not fetch external DTDs or entities
					// that the file refers to.
					docconfig.XmlResolver = null;
					using(FileStream stream = File.OpenRead(filePath)) {
						docconfig.Load(stream);
					}
					XmlNode antennaNode = docconfig.SelectSingleNode(xpath);
					return antennaNode;
				} else {
					//FactoryCell
					
					if( Directory.Exists(MinenorStaticVars.FlashPath + "\\Factory")) {
						try  {
							String[] files = Directory.GetFiles(MinenorStaticVars.FlashPath + "\\Factory");
							for(int i = 0; i < files.Length; i++) {
								if( (files[i].IndexOf("configuration")!= -1) && files[i].EndsWith(".xml")) {
									XmlDocument docconfig = new XmlDocument();
									docconfig.XmlResolver = null;
									using(FileStream stream = File.OpenRead(files[i])) {
										docconfig.Load(stream);
									}
									XmlNode antennaNode = docconfig.SelectSingleNode(xpath);
									return antennaNode;
								}
							}
							return null;
						}
						catch {
							return null;
						}
					} else {
						return null;
					}
				}
			}
			catch(Exception ex) {
				debug.AddToList_Exceptions(ex);
				return null;
			}
		}
		//==========================

		public string GetXMLDocEventsUserFilePath()
		{
			string filePath = MinenorStaticVars.FlashPath + "\\User\\events.xml";
			if(MinenorStaticVars.mode_emulator)
				filePath = "events.xml";
			
			try {
				if(File.Exists(filePath)) 
					return filePath;
				else {
					return "";
				}
			}
			catch(Exception ex) {
				debug.AddToList_Exceptions(ex);
				return null;
			}
		}
		/// <summary>
		/// Each call reloads and parses the whole events file, so repeated queries on one file are
		/// best made with a single broader xpath.
		/// </summary>
		public System.Xml.XmlNode GetXMLDocEventsUser(string xpath)
		{
			string filePath = MinenorStaticVars.FlashPath + "\\User\\events.xml";
			if(MinenorStaticVars.mode_emulator){
				filePath = "events.xml";
			}
			try {
				if(File.Exists(filePath)) {
					XmlDocument docconfig = new XmlDocument();
					docconfig.XmlResolver = null;
					
					using(FileStream stream = File.OpenRead(filePath))
						docconfig.Load(stream);
					
					XmlNode antennaNode = docconfig.SelectSingleNode(xpath);
					
					return antennaNode;
				}
				else {
					return null;
				}
			}
			catch(Exception ex) {
				debug.AddToList_Exceptions(ex);
				return null;
			}
		}

		//==========================
		public string GetXMLDocDataRecordsUserFilePath()
		{
			string filePath = MinenorStaticVars.FlashPath + "\\User\\data_records.xml";
			if(MinenorStaticVars.mode_emulator)
				filePath = "data_records.xml";
			
			try {
				if(File.Exists(filePath)) 
					return filePath;
				else {
					return "";
				}
			}
			catch(Exception ex) {
				debug.AddToList_Exceptions(ex);
				return null;
			}
		}
		/// <summary>
		/// Each call reparses the whole data records file and returns only the first node that
		/// matches xpath.
		/// </summary>
		public System.Xml.XmlNode GetXMLDocDataRecordsUser(string xpath)
		{
			
			string filePath = MinenorStaticVars.FlashPath + "\\User\\data_records.xml";
			if(MinenorStaticVars.mode_emulator)
				filePath = "data_records.xml";
			
			try {
				if(File.Exists(filePath)) {
					XmlDocument docconfig = new XmlDocument();
					docconfig.XmlResolver = null;
					int tick1 = Environment.TickCount;
					using(FileStream stream = File.OpenRead(filePath)) {
						docconfig.Load(stream);
					}
					int tick2 = Environment.TickCount - tick1;
					GC.KeepAlive(tick2);
					XmlNode antennaNode = docconfig.SelectSingleNode(xpath);
					return antennaNode;
				}
				else {
					return null;
				}
			}
			catch(Exception ex) {
				debug.AddToList_Exceptions(ex);
				return null;
			}
		}
		
		//==========================
		
		
		
		public void UpdateFlashPath()
		{
			if(Directory.Exists("\\NOR Flash")) {
				MinenorStaticVars.FlashPath = "\\NOR Flash";
			} else {
				MinenorStaticVars.FlashPath = "\\FlashDisk";
			}
		}
		/// <summary>
		/// GetSizeRecords_Seconds
		/// </summary>
		/// <returns></returns>
		public int GetSizeRecords_Seconds() {
			int size = 0;
			for(int i = 0; i < elementDataRecords.Count; i++)
				size += elementDataRecords[i].Size_last_seconds;
			
			return size;
		}
		/// <summary>
		/// GetSizeRecords_Minutes
		/// </summary>
		/// <returns></returns>
		public int GetSizeRecords_Minutes() {
			int size = 0;
			for(int i = 0; i < elementDataRecords.Count; i++)
				size += elementDataRecords[i].Size_last_minutes;
			
			return size;
		}
		/// <summary>
		/// GetSizeRecords_Hours
		/// </summary>
		/// <returns></returns>
		public int GetSizeRecords_Hours() {
			int size = 0;
			for(int i = 0; i < elementDataRecords.Count; i++)
				size += elementDataRecords[i].Size_last_hours;
			
			return size;
		}
		/// <summary>
		/// GetSizeRecords_Days
		/// </summary>
		/// <returns></returns>
		public int GetSizeRecords_Days() {
			int size = 0;
			for(int i = 0; i < elementDataRecords.Count; i++)
				size += elementDataRecords[i].Size_last_days;
			
			return size;
		}
		/// <summary>
		/// GetTotalSizeRecords
		/// </summary>
		/// <returns></returns>
		public int GetTotalSizeRecords() {
			return GetSizeRecords_Seconds() +
			GetSizeRecords_Minutes() +
			GetSizeRecords_Hours() +
			GetSizeRecords_Days();
		}
		
	}
}
