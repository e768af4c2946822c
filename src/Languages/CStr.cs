/*
 * Keeps every English text the program displays as const strings grouped in nested classes, and
 * translates those texts at run time. CreateEmptyDico reflects over the nested classes and builds
 * the shared Dico list with one entry per distinct text, sorted by that text. LoadDico then reads
 * each .csv file in the translation folder. Every accepted file gets one slot in each entry's
 * translations array and one slot in dicoline's static language-name and language-code arrays.
 * Translate finds a text in Dico and returns the slot whose code matches the request, or the
 * English text when nothing usable is found. CreateEmptyDico must run before LoadDico, because
 * file lines are only matched against entries already in Dico.
 */
namespace Minenor.Languages
{
	using System;
	using System.IO;
	using System.Text;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Reflection;

	/// <summary>
	/// Constants are used as CStr._gen.True, CStr._site.SiteName and so on. Because they are const,
	/// C# copies their text into each place that uses them, so a changed value only takes effect
	/// where the using code is recompiled. The value, not the field name, is both the text shown
	/// and the key that a translation file line must start with. Editing a value therefore cuts it
	/// off from existing translation lines until the files are edited to match.
	/// </summary>
	public class CStr 
	{
		/// <summary>
		/// Shared dictionary that Translate reads and LoadDico fills. CreateEmptyDico replaces it
		/// with a new list sorted by each entry's english text with duplicates removed, so each
		/// English text has at most one entry. LoadDico resizes every entry's translations array in
		/// step with dicoline.LANGArray, so a slot index found in LANGArray can be used on any
		/// entry it has processed.
		/// </summary>
		public static List<dicoline> Dico;

		/// <summary>
		/// General interface texts: boolean words, event and alarm table headings, page labels,
		/// statistics names and status words. Keys are matched exactly, so capitalisation and
		/// spacing in a value must be copied exactly by translation file lines.
		/// </summary>
		public class _gen
		{
            /// <summary>
            /// A translation line must start with exactly "True;" to translate this. A line
            /// starting with "true;" would be ignored, because LoadDico and Translate compare with
            /// ==.
            /// </summary>
            public const string True = "True";
            public const string False = "False";
            public const string CommandSent = "Command Sent";
            public const string AllowedUsers = "Allowed Users";
            public const string Event = "Event";
            public const string ClearMyEvents = "Clear My Events";
            public const string ClearAllEvents = "Clear All Events";
            public const string RestDefaultNames = "Reset Default Names";
            public const string AddEvent = "Add Event";
            public const string AddMajorEvent = "Add Major Event";
            public const string ReadAccessUserNumbers = "Read Access User Numbers";
            public const string WriteAccessUserNumbers = "Write Access User Numbers";
            public const string EventTableLength = "Event Table Length";
            public const string SNMPTrapTargetsIP = "SNMP Trap Targets IP";
            public const string MinimalEventSeverityForTraps = "Minimal Event Severity For Traps";
            public const string XMLEventsPrimaryPostURL = "XML Events Primary Post URL";
            public const string XMLEventsPrimaryPostLogin = "XML Events Primary Post Login";
            public const string XMLEventsPrimaryPostPassword = "XML Events Primary Post Password";
            public const string XMLEventsSecondaryPostURL = "XML Events Secondary Post URL";
            public const string XMLEventsSecondaryPostLogin = "XML Events Secondary Post Login";
            public const string XMLEventsSecondaryPostPassword = "XML Events Secondary Post Password";
            public const string NumberOfPLCData = "Number Of PLC Data";
            public const string NumberOfPLCAlarm = "Number Of PLC Alarm";
            public const string PLC = "PLC";
            public const string MyEventsCleared = "My Events Cleared";
            public const string AllEventsCleared = "All Events Cleared";
            public const string EventAdded = "Event Added";
            public const string TestEvent = "Test Event";
            public const string TestMajorEvent = "Test Major Event";
            /// <summary>
            /// This text is in sentence case while "No Event To Display" below is in title case.
            /// Each form is its own key, and a file must spell each one as declared.
            /// </summary>
            public const string NoAlarmToDisplay = "No alarm to display";
            public const string ID = "ID";
            public const string Name = "Name";
            public const string StartTime = "Start Time";
            public const string StopTime = "Stop Time";
            public const string Severity = "Severity";
            public const string SeverityType = "Severity Type";
            public const string SeverityLevel = "Severity Level";
            public const string Relay = "Relay";
            public const string IsSet = "Is Set";
            public const string SetDelay = "Set Delay";
            public const string ClearDelay = "Clear Delay";
            public const string Modify = "Modify";
            public const string Execute = "Execute";
            public const string DateTime = "DateTime";
            public const string NoDescriptionToDisplay = "No description to display";
            public const string NoDataToDisplay = "No data to display";
            public const string NoConfigurationToDisplay = "No configuration to display";
            public const string NoControlFunctionsToDisplay = "No Control functions to display";
            public const string NoEventToDisplay = "No Event To Display";
            /// <summary>
            /// The same text is declared in _dc_syst. CreateEmptyDico keeps only one "Description"
            /// entry, so both constants share one translation.
            /// </summary>
            public const string Description = "Description";
            public const string Alarm = "Alarm";
            public const string Data = "Data";
            public const string Record = "Record";
            public const string Configuration = "Configuration";
            public const string Control = "Control";

            public const string AccessDenied = "Access Denied";
            public const string PathNotFound = "Path Not Found";
            public const string NotAvailableNotRunningForEnoughTime = "Not Available, Not Running For Enough Time";
            public const string Minimum = "Minimum";
            public const string Maximum = "Maximum";
            public const string Average = "Average";
            public const string StandardDeviation = "Standard Deviation";
            public const string ListOfTheAvailableRecordedData = "List Of The Available Recorded Data";
            public const string DataName = "Data Name";
            public const string Group = "Group";
            public const string Value = "Value";
            public const string RecordPeriod = "Record Period";
            public const string LicenseRequired = "License Required";
            public const string DownloadAllDataRecordsInCSVFormat = "Download All Data Records In CSV Format";
            public const string RecordsOfAverage = "Records Of Average";
            public const string RecordsOfMinimum = "Records Of Minimum";
            public const string RecordsOfMaximum = "Records Of Maximum";
            public const string NoRecordToDisplay = "No Record To Display";
            public const string NoRecordAvailable = "No Record Available";
            public const string LastRefresh = "Last Refresh";
            public const string LoggedAs = "Logged as";
            public const string Uptime = "Uptime";
            public const string Logout = "Logout";
            public const string MainPage = "Main Page";
            public const string MainPageWithoutJavascript = "Main Page Without JavaScript";
            public const string Summary = "Summary";
            public const string NormalMode = "Normal Mode";
            public const string EditMode = "Edit Mode";
            public const string Advanced = "Advanced";
            public const string LoadingTree = "Loading Tree";
            public const string LoadingContent = "Loading Content";
            /// <summary>
            /// The text here differs from the field name. Only the text matters for display and for
            /// translation lookup, so a translation file must list this value, not the identifier.
            /// </summary>
            public const string MinenorTheDaltaliaInnovationsMonitoringSystem = "Comp@s : the Northwind Power Monitoring System";
            public const string MinenorOnlineHelp = "Comp@s Online Help";
            public const string StatusIs = "Status is";
            /// <summary>
            /// These lower-case status words are separate keys from any capitalised form. A file
            /// needs a line beginning with "normal;" to translate this one.
            /// </summary>
            public const string normal = "normal";
            public const string absent = "absent";
            public const string alarms = "alarms";
            public const string unknown = "unknown";
            public const string none = "none";
            public const string warning = "warning";
            public const string minor = "minor";
            public const string major = "major";
            public const string critical = "critical";
            public const string disabled = "disabled";
            public const string AlarmSet = "Alarm Set";
            public const string AlarmClear = "Alarm Clear";
        }

		/// <summary>
		/// Texts for logged events such as start-up, CAN bus node changes, lock state changes and
		/// the results of saving configuration, events and records.
		/// </summary>
		public class _event
		{
			public const string MinenorMonitoringStarted = "Comp@s Monitoring Started";
			public const string CANBusNodeDetected = "CAN Bus Node Detected";
			public const string CANBusNodeRemoved = "CAN Bus Node Removed";      
			public const string BadgeReaderErrorCode = "Badge Reader Error Code";
			public const string ElectronicLock1Disabled = "Electronic Lock 1 Disabled";
			public const string ElectronicLock2Disabled = "Electronic Lock 2 Disabled";
			public const string ElectronicLock1Enabled = "Electronic Lock 1 Enabled";
			public const string ElectronicLock2Enabled = "Electronic Lock 2 Enabled";
			public const string AccessRequestBadgeReader1 = "Access Request Badge Reader 1";

            public const string DCSystemDying = "DC System Dying";
			public const string DCSystemStarted = "DC System Started";
            public const string DCModeChanged = "DC Mode Changed";
            public const string ConfigurationSaved = "Configuration Saved";
            public const string ErrorWhileSavingConfiguration = "Error While Saving Configuration";
            public const string ErrorWhileSavingRecords = "Error While Saving Records";
			public const string EventsSaved = "Events Saved";
			public const string RecordsSaved = "Records Saved";
            public const string RecordsArchived = "Records Archived";
            public const string ErrorWhileSavingEvents = "Error While Saving Events";
		}

		/// <summary>
		/// Unit names and symbols shown next to values. Symbols and abbreviations are keys like any
		/// other text, so a translation file can give them per-language forms.
		/// </summary>
		public class _unit
		{
				public const string DegreeCelcius = "degree C";
				public const string DegreeKelvin = "degree K";      
				public const string Degree = "degree";
				public const string Volt = "Volt";
				public const string mVolt = "mVolt";
				public const string Ampere = "Ampere";
				public const string mAmpere = "mAmpere";
				public const string Watt = "Watt";
				public const string RPM = "RPM";
				/// <summary>
				/// The key is the single character, so its translation line starts with "%;" and
				/// everything after the first semicolon is the replacement.
				/// </summary>
				public const string percent = "%";
				public const string day = "day";
				public const string hour = "hour";
				public const string minute = "minute";
				public const string second = "second";
				public const string millisecond = "millisecond";      
				public const string kiloJoule = "kJ";
				public const string AmpereSecond = "As";
				public const string AmpereHour = "Ah";
				public const string KiloByte = "Kb";
				public const string mVbyDegreeC = "mV/degree";
				public const string kWh = "kWh";      
		}

		/// <summary>
		/// Display texts for mode and battery-test states. "Boost" and "Mains Failure" also exist
		/// in _dc_syst, and "Battery Test" also exists in _dc_syst and _rect. After CreateEmptyDico
		/// each of those texts has one entry, so a state label and an alarm label with the same
		/// text cannot be translated differently.
		/// </summary>
		public class _enum
		{
				public const string FLOAT = "Float";
				public const string BOOST = "Boost";
				public const string BATTERY_TEST = "Battery Test";
				public const string Mains_Failure = "Mains Failure";
				public const string Slave = "Slave";
				public const string Safe = "Safe";
				public const string NeverTested  = "Never Tested";
				public const string Success = "Success";
				public const string OnGoing = "On Going";
				/// <summary>
				/// LoadDico splits file lines at the first semicolon, so a constant containing ';'
				/// could never be matched: for a key "A;B" the line "A;B;x" yields key "A". Colons,
				/// as in these failure texts, are harmless.
				/// </summary>
				public const string FAILED_TIMEOUT = "Failed : Timeout";
				public const string FAILED_VBUS_TOO_LOW = "Failed : Bus Voltage Too Low";
				public const string FAILED_LOAD_TOO_LOW = "Failed : Load Too Low";
				public const string FAILED_AC_FAILURE = "Failed : Mains Failure";
				public const string FAILED_CANCELED = "Failed : Canceled";
				public const string FAILED_LVD_OPENED = "Failed : LVD Opened";
		}

		/// <summary>
		/// Texts for site identity, address, GPS position, system status, network, web server,
		/// event posting, SNMP, user accounts, license, translation and maintenance commands.
		/// </summary>
		public class _site
		{
			public const string SiteNumber = "Site Number";
			public const string SiteName = "Site Name";
			public const string ShortDescription = "Short Description";
			public const string Info = "Info";
			public const string ContactName = "Contact Name";
			public const string PhoneNumber = "Phone Number";

			public const string Site = "Site";
			public const string Contact = "Contact";
			public const string Street = "Street";
			public const string City = "City";
			public const string Province = "Province";
			public const string PostalCode = "Postal Code";
			public const string Region = "Region";
			public const string Country = "Country";
			public const string Address = "Address";	

			public const string GPSPosition = "GPS Position";      
			public const string Latitude = "Latitude";
			public const string Longitude = "Longitude";
			public const string Altitude = "Altitude";

			public const string SoftwareRevision = "Software Revision";
			public const string OSRevision = "Operating System Revision";
			public const string _Minenor = "Comp@s";
			public const string CANBusFailure = "CAN Bus Failure";
			public const string CANBusAddressingError = "CAN Bus Addressing Error";
			public const string MissingCANBusNodeIDs = "Missing CAN Bus Node IDs";
			public const string MonitoringRebootRequired = "Monitoring Reboot Required";
			public const string XMLHearbeatPostFailure = "XML Hearbeat Post Failure";
			public const string XMLHeartbeatTime = "XML Heartbeat Time";
			public const string Heartbeat = "Heartbeat";
			public const string CurrentIPAddress = "Current IP Address";
			public const string CurrentIPMask = "Current IP Mask";
			public const string CurrentMACAddress = "Current MAC Address";
			public const string Network = "Network";

			public const string License = "License";
			public const string LicensedOptions = "Licensed Options";

			public const string Time = "Time";
			public const string DateAndTimeLocal = "Date And Time Local";
			public const string DateAndTimeUTC = "Date And Time UTC";

			public const string MonitoringMemoryUsed = "Monitoring Memory Used";
			public const string CPUPercentageUsage = "CPU Percentage Usage";
			public const string FreeFlashMemorySpace = "Free Flash Memory Space";
			public const string OperatingSystemInfo = "Operating System Info";
			public const string CANBusNodeIDs = "CAN Bus Node IDs";
			public const string CANBus = "CAN Bus";

			public const string DHCPEnabled = "DHCP Enabled";
			public const string IPAddressIfStatic = "IP Address If Static";
			public const string SubnetMaskIfStatic = "Subnet Mask If Static";
			public const string DefaultGatewayIfStatic = "Default Gateway If Static";
			public const string DNSIfStatic = "DNS If Static";      
			public const string SNTPTimeServer = "SNTP Time Server";
			public const string TimeZoneName = "Time Zone Name";      

			public const string WebServerActivated = "Web Server Activated";
			public const string WebServer = "Web Server";
			public const string WebServerSecurityEnabled = "Web Server Security Enabled";
			public const string WebServerPort = "Web Server Port";
			public const string WebAuthenticationMethod = "Web Authentication Method";

			public const string EventPosting = "Event Posting";
			public const string XMLEventPostingActivated = "XML Event Posting Activated";
			public const string XMLEventPostingRefreshTime = "XML Event Posting Refresh Time";
			public const string XMLEventPostingTimeout = "XML Event Posting Timeout";
			public const string XMLEventsSecondaryPostOnlyIfPrimaryFailure = "XML Event Posting To Secondary Only If Primary Failure";
			public const string SNMPActivated = "SNMP Activated";
			public const string SNMPTrapVersion = "SNMP Trap Version";      

			public const string SNMPGETMinimumSecurityLevel = "SNMP GET Minimum Security Level";
			public const string SNMPSETMinimumSecurityLevel = "SNMP SET Minimum Security Level";
			public const string SNMPV3AuthAlgorithm = "SNMP V3 Auth Algorithm";
			public const string SNMPV3PrivacyAlgorithm = "SNMP V3 Privacy Algorithm";
			public const string SNMPV3PrivacyPassword = "SNMP V3 Privacy Password";
			public const string SNMPV3EngineID = "SNMP V3 Engine ID";

			public const string SNMPV3TrapAuthAlgorithm = "SNMP V3 Trap Auth Algorithm";
			public const string SNMPV3TrapPrivacyAlgorithm = "SNMP V3 Trap Privacy Algorithm";
			public const string SNMPV3TrapUsername = "SNMP V3 Trap Username";
			public const string SNMPV3TrapAuthPassword = "SNMP V3 Trap Auth Password";
			public const string SNMPV3TrapPrivacyPassword = "SNMP V3 Trap Privacy Password";
			public const string GenerateEventOnConfigurationChanges = "Generate Event On Configuration Changes";
			public const string RequiredCANBusNodeIDs = "Required CAN Bus Node IDs";
			public const string RectifierRangeNodeIDs = "Rectifier Range Node IDs";

			public const string SNMP = "SNMP";
			public const string SNMPSecurityEnabled = "SNMP Security Enabled";      

			public const string AdministratorLogPass = "Administrator Login:Password";
			public const string Users = "Users";
			public const string User1LogPass = "User 1 Login:Password";
			public const string User2LogPass = "User 2 Login:Password";      
			public const string User3LogPass = "User 3 Login:Password";
			public const string User4LogPass = "User 4 Login:Password";
			public const string User5LogPass = "User 5 Login:Password";      

			public const string RebootMonitoring = "Reboot Monitoring";
			public const string SaveConfigurationAndRebootMonitoring = "Save Configuration And Reboot Monitoring";
			public const string RebootMonitoringWithoutSavingRecords = "Reboot Monitoring Without Saving Records";
			public const string ApplyLANConfiguration = "Apply LAN Configuration";
			public const string ForceSNTPTimeRefresh = "Force SNTP Time Refresh";
			public const string SetLocalTime = "Set Local Time";
			public const string SetUTCTime = "Set UTC Time";
			public const string ResetUptime = "Reset Uptime";

			public const string ReloadTranslations = "Reload Translations";
			public const string Translation = "Translation";
			public const string ReloadLicense = "Reload License";

			public const string Save = "Save";
			public const string SaveXMLUserConfiguration = "Save XML User Configuration";
			public const string SaveEvents = "Save Events";
			public const string ResetCANBusNode = "Reset CAN Bus Node";
			public const string UpgradeNodeFirmware = "Upgrade Node Firmware";      

			public const string CanceFirmwareUpgrade = "Cancel Firmware Upgrade";
			public const string SaveDataRecords = "Save Data Records";
			public const string ExportDataRecordsinCSV = "Export Data Records in CSV";
			public const string EmulateRecords = "Emulate Records";
		}

		/// <summary>
		/// Labels for the energy meter: pulse counter, pulses per kWh and the counter value with
		/// its set command.
		/// </summary>
		public class _e_syst
		{
				public const string EnergyMeterPulseCounterPointer = "Energy Meter  Pulse Counter Pointer";
				public const string EnergyMeterCounterSetFunctionPointer = "Energy Meter  Counter Set Function Pointer";
				public const string EnergyMeter = "Energy Meter";
				public const string EnergyMeterPulsePerkWh = "Energy Meter Pulse Per kWh";
				public const string EnergyMeterCounterValue = "Energy Meter Counter Value";
				public const string SetEnergyMeterCounterValuekWh = "Set Energy Meter Counter Value in kWh";
		}
    
		/// <summary>
		/// DC power system texts: identity, alarms, measurements, thresholds, battery settings,
		/// digital inputs and commands. Many values repeat texts from _rect and _sensact, such as
		/// product-info fields, "Temperature 1" and digital input names. Each repeat becomes a
		/// single Dico entry.
		/// </summary>
		public class _dc_syst
		{
			public const string DCSystem = "DC System";
			public const string EnergySystem = "Energy System";

			/// <summary>
			/// Same text as _gen.Description, so there is one shared entry after duplicate removal.
			/// </summary>
			public const string Description = "Description";
			public const string Reference = "Reference";
			public const string ProductInfo = "Product Info";
			public const string Customer = "Customer";
			public const string Monitoring = "Monitoring";
			public const string ProductName = "Product Name";
			public const string HardwareReference = "Hardware Reference";
			public const string HardwareRevision = "Hardware Revision";
			public const string SoftwareReference = "Software Reference";
			public const string SerialNumber = "Serial Number";
			public const string ManufacturingID = "Manufacturing ID";
			public const string ManufacturingDate = "Manufacturing Date";

			public const string DCBusExtraLow = "DC Bus Extra Low";
			public const string DCBusLow = "DC Bus Low";
			public const string DCBusHigh = "DC Bus High";
			public const string DCBusExtraHigh = "DC Bus Extra High";
			public const string DCBusVoltageSenseFailure = "DC Bus Voltage Sense Failure";
			public const string MainsFailure = "Mains Failure";
			public const string MainsPartialFailure = "Mains Partial Failure";
			public const string MainsLow = "Mains Low";
			public const string MainsHigh = "Mains High";
			public const string OneRectifierFailure = "One Rectifier Failure";
			public const string MoreThanOneRectifierFailure = "More Than One Rectifier Failure";
			public const string MissingRectifiers = "Missing Rectifiers";
			public const string MissingRectifiersCommLost = "Missing Rectifiers - Comm Lost";
			public const string BatteryLastTestFailed = "Battery Last Test Failed";
			public const string BatteryOnDischarge = "Battery On Discharge";
			public const string BatteryLVDRelayOpen = "Battery LVD Relay Open";
			public const string BatteryTemperatureTooHigh = "Battery Temperature Too High";
			public const string BatteryTemperatureTooLow = "Battery Temperature Too Low";
			public const string BatteryTemperatureSensorFail = "Battery Temperature Sensor Fail";
			public const string AmbientTemperatureTooHigh = "Ambient Temperature Too High";
			public const string AmbientTemperatureTooLow = "Ambient Temperature Too Low";      
			public const string AmbientTemperatureSensorFail = "Ambient Temperature Sensor Fail";
			public const string HumidityOutOfRange = "Humidity Out Of Range";
			public const string DistributionBreakerOpen = "Distribution Breaker Open";
			public const string BatteryBreakerOpen = "Battery Breaker Open";
			public const string DigitalInput1 = "Digital Input 1";
			public const string DigitalInput2 = "Digital Input 2";
			public const string DigitalInput3 = "Digital Input 3";
			public const string DigitalInput4 = "Digital Input 4";
			public const string DigitalInput5 = "Digital Input 5";
			public const string DigitalInput6 = "Digital Input 6";
			public const string DigitalInput7 = "Digital Input 7";
			public const string DigitalInput8 = "Digital Input 8";
			public const string DigitalInput9 = "Digital Input 9";
			public const string DigitalInput10 = "Digital Input 10";
			public const string DigitalInput11 = "Digital Input 11";
			public const string DigitalInput12 = "Digital Input 12";

			public const string General = "General";      
			public const string DCMode = "DC Mode";
			public const string PreviousDCMode = "Previous DC Mode";
			public const string BusVoltage = "Bus Voltage";
			public const string RatioDeliveredOnAvailablePower = "Ratio Delivered On Available Power";
			public const string MinutesSinceLastACFailureBegin = "Minutes Since Last AC Failure Begin";      
			public const string MinutesSinceLastACFailureEnd = "Minutes Since Last AC Failure End";      
			public const string Mains = "Mains";
			public const string Rectifiers = "Rectifiers";      
			public const string RectifiersOutputPower = "Rectifiers Output Power";
			public const string RectifiersOutputCurrent = "Rectifiers Output Current";

			public const string RectifiersOutputPowerMax = "Rectifiers Output Power Max";
			public const string RectifiersOutputCurrentMax = "Rectifiers Output Current Max";
			public const string NumberOfRectifierMax = "Number Of Rectifier Max";
			public const string NumberOfPresentRectifier = "Number Of Present Rectifier";
			public const string NumberOfAbsentRectifier = "Number Of Absent Rectifier";
			public const string NumberOfActiveRectifier = "Number Of Active Rectifier";
			public const string NumberOfACFailRectifier = "Number Of AC-Fail Rectifier";
			public const string NumberOfDCFailRectifier = "Number Of DC-Fail Rectifier";
			public const string NumberOfRemoteOffRectifier = "Number Of Remote Off Rectifier";
			public const string NumberOfOverTemperatureRectifier = "Number Of Over Temperature Rectifier";
			public const string NumberOfCommFailRectifier = "Number Of Comm Fail Rectifier";
			public const string MainsPhase1Voltage = "Mains Phase 1 Voltage";
			public const string MainsPhase2Voltage = "Mains Phase 2 Voltage";
			public const string MainsPhase3Voltage = "Mains Phase 3 Voltage";
			public const string Load = "Load";
    		public const string LoadPower = "Load Power";
    		public const string LoadCurrent = "Load Current";   

			public const string Battery = "Battery";	
			public const string BatteryInputCurrent = "Battery Input Current";
			public const string BatteryString1InputCurrent = "Battery String 1 Input Current";
			public const string BatteryString2InputCurrent = "Battery String 2 Input Current";
			public const string BatteryString3InputCurrent = "Battery String 3 Input Current";
			public const string BatteryInputPower = "Battery Input Power";
			public const string BatteryTemperature = "Battery Temperature";    
			public const string BatteryTestState = "Battery Test State";
			public const string BatteryTestDischargedCapacity = "Battery Test Discharged Capacity";
			public const string BatteryTestDischargedCapacityAh = "Battery Test Discharged Capacity Ah";    
			public const string BatteryTestFinalVoltage = "Battery Test Final Voltage";
			public const string PreviousBatteryTestState = "Previous Battery Test State";
			public const string MinutesSinceLastTestBattery = "Minutes Since Last Test Battery";
			public const string BatteryChargeCapacity = "Battery Charge Capacity";
			public const string CalculatedAutonomy = "Calculated Autonomy";
			public const string BatteryCurrentIntegrationAs = "Battery Current Integration As";
			public const string BatteryCurrentIntegrationAm = "Battery Current Integration Am";
			public const string BatteryCurrentIntegrationAh = "Battery Current Integration Ah";
			public const string AmbientTemperature = "Ambient Temperature";      

			public const string Sensors = "Sensors";
			public const string VoltageSense = "Voltage Sense";
			public const string VoltageSense1 = "Voltage Sense 1";
			public const string VoltageSense2 = "Voltage Sense 2";
			public const string VoltageSense3 = "Voltage Sense 3";
			public const string DigitalInput4Counter = "Digital Input 4 Counter";
			public const string Temperature1 = "Temperature 1";
			public const string Temperature2 = "Temperature 2";
			public const string ShuntVoltage = "Shunt Voltage";

			public const string DryAlarm1AlternativeBooleanCondition = "Dry Alarm 1 Alternative Boolean Condition";
			public const string DryAlarm2AlternativeBooleanCondition = "Dry Alarm 2 Alternative Boolean Condition";
			public const string DryAlarm3AlternativeBooleanCondition = "Dry Alarm 3 Alternative Boolean Condition";
			public const string DryAlarm4AlternativeBooleanCondition = "Dry Alarm 4 Alternative Boolean Condition";
			public const string DryAlarm1BooleanCondition = "Dry Alarm 1 Boolean Condition";
			public const string DryAlarm2BooleanCondition = "Dry Alarm 2 Boolean Condition";
			public const string DryAlarm3BooleanCondition = "Dry Alarm 3 Boolean Condition";
			public const string DryAlarm4BooleanCondition = "Dry Alarm 4 Boolean Condition";
			public const string LVD_PLDDriverOffBooleanCondition = "LVD_PLD Driver Off Boolean Condition";

			/// <summary>
			/// Several threshold texts here differ from the alarm texts above only by the word
			/// "Voltage", as in "DC Bus Low" against "DC Bus Voltage Low". They therefore stay
			/// separate keys with separate translations.
			/// </summary>
			public const string DCBusFloatVoltageat25degC =  "DC Bus Float Voltage at 25 degC";
			public const string DCBusVoltageExtraLow =  "DC Bus Voltage Extra Low";
			public const string DCBusVoltageExtraLowHysteresis =  "DC Bus Voltage Extra Low Hysteresis";
			public const string DCBusVoltageLow =  "DC Bus Voltage Low";
			public const string DCBusVoltageLowHysteresis =  "DC Bus Voltage Low Hysteresis";
			public const string DCBusVoltageHigh =  "DC Bus Voltage High";
			public const string DCBusVoltageHighHysteresis =  "DC Bus Voltage High Hysteresis";
			public const string DCBusVoltageExtraHigh =  "DC Bus Voltage Extra High";
			public const string DCBusVoltageExtraHighHysteresis =  "DC Bus Voltage Extra High Hysteresis";

			public const string LVDDisconnectVoltage = "LVD Disconnect Voltage";
			public const string LVDDisconnectDelay = "LVD Disconnect Delay";

			public const string TemperatureCompensation = "Temperature Compensation";
			public const string TemperatureCompensationSlope = "Temperature Compensation Slope";
			public const string MaximumPositiveTemperatureCompensation = "Maximum Positive Temperature Compensation";
			public const string MaximumNegativeTemperatureCompensation = "Maximum Negative Temperature Compensation";

			public const string MinimalNumberOfPresentRectifiers = "Minimal Number Of Present Rectifiers";
			public const string ForcedRemoteOffRectifers = "Forced Remote Off Rectifers";

			public const string BatteryChargeCurrentLimit = "Battery Charge Current Limit";
			public const string Battery2ChargeCurrentLimit = "Battery 2 Charge Current Limit";
			public const string Battery3ChargeCurrentLimit = "Battery 3 Charge Current Limit";
			public const string BatteryStringCapacity = "Battery String Capacity";
			public const string Battery2StringCapacity = "Battery 2 String Capacity";
			public const string Battery3StringCapacity = "Battery 3 String Capacity";

			public const string BatteryTemperatureLow = "Battery Temperature Low";
			public const string BatteryTemperatureHigh = "Battery Temperature High";
			public const string BatteryTemperatureHysteresis = "Battery Temperature Hysteresis";
			public const string MinimalCurrentForDischargingAlarm = "Minimal Current For Discharging Alarm";
			public const string CurrentHysteresisForDischargingAlarm = "Current Hysteresis For Discharging Alarm";
			public const string PeukertNumber = "Peukert Number";
			public const string ShuntRatingAt60mV = "Shunt Rating At 60mV";
			public const string Shunt1RatingAt60mV = "Shunt 1 Rating At 60mV";
			public const string Shunt2RatingAt60mV = "Shunt 2 Rating At 60mV";
			public const string Shunt3RatingAt60mV = "Shunt 3 Rating At 60mV";

			/// <summary>
			/// Same text as _enum.BOOST, so the mode state and this settings heading share one
			/// entry.
			/// </summary>
			public const string Boost = "Boost";
			public const string BoostAutomatic = "Boost Automatic";
			public const string BoostActivationLowVoltage = "Boost Activation Low Voltage";
			public const string BoostTerminationVoltage = "Boost Termination Voltage";
			public const string BoostTerminationCurrent = "Boost Termination Current";
			public const string BoostTerminationTime = "Boost Termination Time";

			public const string Equalize = "Equalize";
			public const string EqualizeAutomatic = "Equalize Automatic";
			public const string EqualizeActivationLowVoltage = "Equalize Activation Low Voltage";
			public const string EqualizeTerminationVoltage = "Equalize Termination Voltage";
			public const string EqualizeTerminationCurrent = "Equalize Termination Current";
			public const string EqualizeTerminationTime = "Equalize Termination Time";

			/// <summary>
			/// Same text as _enum.BATTERY_TEST and _rect.BatteryTest. The three constants end up as
			/// one Dico entry.
			/// </summary>
			public const string BatteryTest = "Battery Test";
			public const string BatteryTestEndVoltage = "Battery Test End Voltage";
			public const string BatteryTestDischargeRatio = "Battery Test Discharge Ratio";
			public const string BatteryTestInterval = "Battery Test Interval";
			public const string BatteryTestDischargeCurrent = "Battery Test Discharge Current";
			public const string BatteryTestMinimalDischargeCurrent = "Battery Test Minimal Discharge Current";
			public const string BatteryTestTimeOut = "Battery Test Time Out";
			public const string BatteryTestRequestedMinutesWithoutMainsFailure = "Battery Test Requested Minutes Without Mains Failure";

			public const string SmartEnergyBooleanCondition = "Smart Energy Boolean Condition";
			public const string SmartEnergy = "Smart Energy"; 
			public const string PowerSafe = "Power Safe";  
			public const string DryAlarms = "Dry Alarms"; 
			public const string DigitalInputs = "Digital Inputs";
			/// <summary>
			/// The texts for digital inputs 1 to 12, names and normally-closed flags alike, equal
			/// those in _sensact. They share translations with them.
			/// </summary>
			public const string DigitalInput1Name = "Digital Input 1 Name";
			public const string DigitalInput1NormallyClosed = "Digital Input 1 Normally Closed";
			public const string DigitalInput2Name = "Digital Input 2 Name";
			public const string DigitalInput2NormallyClosed = "Digital Input 2 Normally Closed";
			public const string DigitalInput3Name = "Digital Input 3 Name";
			public const string DigitalInput3NormallyClosed = "Digital Input 3 Normally Closed";
			public const string DigitalInput4Name = "Digital Input 4 Name";
			public const string DigitalInput4NormallyClosed = "Digital Input 4 Normally Closed";
			public const string DigitalInput5Name = "Digital Input 5 Name";
			public const string DigitalInput5NormallyClosed = "Digital Input 5 Normally Closed";
			public const string DigitalInput6Name = "Digital Input 6 Name";
			public const string DigitalInput6NormallyClosed = "Digital Input 6 Normally Closed";
			public const string DigitalInput7Name = "Digital Input 7 Name";
			public const string DigitalInput7NormallyClosed = "Digital Input 7 Normally Closed";
			public const string DigitalInput8Name = "Digital Input 8 Name";
			public const string DigitalInput8NormallyClosed = "Digital Input 8 Normally Closed";
			public const string DigitalInput9Name = "Digital Input 9 Name";
			public const string DigitalInput9NormallyClosed = "Digital Input 9 Normally Closed";
			public const string DigitalInput10Name = "Digital Input 10 Name";
			public const string DigitalInput10NormallyClosed = "Digital Input 10 Normally Closed";
			public const string DigitalInput11Name = "Digital Input 11 Name";
			public const string DigitalInput11NormallyClosed = "Digital Input 11 Normally Closed";
			public const string DigitalInput12Name = "Digital Input 12 Name";
			public const string DigitalInput12NormallyClosed = "Digital Input 12 Normally Closed";

			public const string AmbientTemperatureLow = "Ambient Temperature Low";
			public const string AmbientTemperatureHigh = "Ambient Temperature High";
			public const string AmbientTemperatureHysteresis = "Ambient Temperature Hysteresis";
			public const string ACVoltageHigh = "AC Voltage High";
			public const string ACVoltageLow = "AC Voltage Low";
			public const string ACVoltageHysteris = "AC Voltage Hysteresis";

			public const string BackToFloat = "Back To Float";
			public const string StartBatteryTest = "Start Battery Test";
			public const string ForceBatteryTest = "Force Battery Test";
			public const string StartBoostMode = "Start Boost Mode";
			public const string StartEqualizeMode = "Start Equalize Mode";
			public const string OpenTheLVD = "Open The LVD";
			public const string CloseTheLVD = "Close The LVD"; 
			public const string CorrectBatteryCurrentOffset = "Correct Battery Current Offset";
			public const string ResetBatteryCurrentIntegration = "Reset Battery Current Integration";
			public const string ResetLastBatteryTestState = "Reset Last Battery Test State";
			public const string SaveConfigurationInMCU = "Save Configuration In MCU";
			public const string LVD = "LVD";

			public const string EfficiencyOptimizedNumberOfRectifier = "Efficiency Optimized Number Of Rectifier";
	
			public const string AssetData = "Asset Data";
			public const string ListoftheAvailableRecordedBatteryTest = "List of the Available Recorded Battery Test";
			public const string BatteryRecordInfo = "Battery Record Info";
			public const string Download = "Download";
		}

		/// <summary>
		/// Rectifier module texts. Most product-info texts, and "General", duplicate _dc_syst ones
		/// and merge with them in Dico.
		/// </summary>
		public class _rect
		{
			public const string Rectifier = "Rectifier";

			public const string ProductInfo = "Product Info";      
			public const string ProductName = "Product Name";
			public const string HardwareReference = "Hardware Reference";
			public const string HardwareRevision = "Hardware Revision";
			public const string SoftwareReference = "Software Reference";
			/// <summary>
			/// Also declared in _site; the two merge into one entry.
			/// </summary>
			public const string SoftwareRevision = "Software Revision";
			public const string SerialNumber = "Serial Number";
			public const string ManufacturingID = "Manufacturing ID";
			public const string ManufacturingDate = "Manufacturing Date";      
			public const string ACFailure = "AC Failure";
			public const string DCFailure = "DC Failure";
			public const string OverTemperature = "Over Temperature";
			public const string RemoteOff = "Remote Off";

			public const string OutputCurrent = "Output Current";
			public const string OutputPower = "Output Power";
			public const string OutputVoltage = "Output Voltage";

			public const string OutputCurrentMax = "Output Current Max";
			public const string OutputPowerMax = "Output Power Max";

			public const string Output = "Output";

			public const string Input = "Input";
			public const string InputVoltage = "Input Voltage";
			public const string General = "General";
			public const string Temperature = "Temperature";
			public const string TemperatureMaxReached = "Temperature Max Reached";
			public const string FanSpeed = "Fan Speed";
			public const string PowerRating = "Power Rating";
			public const string ServiceTime = "Service Time";
			public const string ThermalAgingTime = "Thermal Aging Time";
			public const string ConvertedEnergy = "Converted Energy";
			public const string ACHigh = "AC High";
			public const string ShortError = "Short Error";
			public const string FanError = "Fan Error";
			public const string DeratingError = "Derating Error";    
			public const string ACDerating = "AC Derating";
			public const string ThermalDerating = "Thermal Derating";

			public const string BatteryTest = "Battery Test";
		}

		/// <summary>
		/// Texts for cabinet sensors, general inputs, doors, relays, temperature, current and
		/// voltage sensors, pulse counters, tilt, vandalism detection, badge reader, locks and
		/// access control.
		/// </summary>
		public class _sensact
		{
				public const string SensorsAndActuators = "Sensors And Actuators";
				public const string SensorsAndActuatorsStarted = "Sensors And Actuators started";
				public const string CabinetTemperatureHigh = "Cabinet Temperature High";
				public const string CabinetTemperatureLow = "Cabinet Temperature Low";      
				public const string CabinetTemperatureSensorFail = "Cabinet Temperature Sensor Fail";
				public const string CabinetHumidityHigh = "Cabinet Humidity High";
				public const string CabinetHumidityLow = "Cabinet Humidity Low";
				public const string WaterDetectionAlarm = "Water Detection Alarm";
				public const string TiltXAlarm = "Tilt X Alarm";
				public const string TiltYAlarm = "Tilt Y Alarm";
				public const string VandalismAlarm = "Vandalism Alarm";
				public const string BadgeReaderFailure = "Badge Reader Failure";      
 
				public const string GeneralInput1 = "General Input 1";
				public const string GeneralInput2 = "General Input 2";
				public const string GeneralInput3 = "General Input 3";
				public const string GeneralInput4 = "General Input 4"; 
				public const string GeneralInput5 = "General Input 5";
				public const string GeneralInput6 = "General Input 6";
				public const string GeneralInput7 = "General Input 7";
				public const string GeneralInput8 = "General Input 8"; 
				public const string GeneralInput9 = "General Input 9";
				public const string GeneralInput10 = "General Input 10";
				public const string GeneralInput11 = "General Input 11";
				public const string GeneralInput12 = "General Input 12"; 
				public const string GeneralInput13 = "General Input 13";
				public const string GeneralInput14 = "General Input 14";
				public const string GeneralInput15 = "General Input 15";
				public const string GeneralInput16 = "General Input 16";     
				public const string GeneralInput17 = "General Input 17";
				public const string GeneralInput18 = "General Input 18";
				public const string GeneralInput19 = "General Input 19";
				public const string GeneralInput20 = "General Input 20";    
				public const string GeneralInput21 = "General Input 21";
				public const string GeneralInput22 = "General Input 22";
				public const string GeneralInput23 = "General Input 23";
				public const string GeneralInput24 = "General Input 24";

				public const string Door1Open = "Door 1 Open";
				public const string Door2Open = "Door 2 Open";
				public const string Door3Open = "Door 3 Open";
				public const string Door4Open = "Door 4 Open";

				public const string DigitalOutputRelay1EnergizedBoolanCondition = "Digital Output Relay 1 Energized Boolan Condition";
				public const string DigitalOutputRelay2EnergizedBoolanCondition = "Digital Output Relay 2 Energized Boolan Condition";
				public const string DigitalOutputRelay3EnergizedBoolanCondition = "Digital Output Relay 3 Energized Boolan Condition";
				public const string DigitalOutputRelay4EnergizedBoolanCondition = "Digital Output Relay 4 Energized Boolan Condition";
				public const string DigitalOutputRelay5EnergizedBoolanCondition = "Digital Output Relay 5 Energized Boolan Condition";
				public const string DigitalOutputRelay6EnergizedBoolanCondition = "Digital Output Relay 6 Energized Boolan Condition";
				public const string DigitalOutputRelay7EnergizedBoolanCondition = "Digital Output Relay 7 Energized Boolan Condition";
				public const string DigitalOutputRelay8EnergizedBoolanCondition = "Digital Output Relay 8 Energized Boolan Condition";
				public const string DigitalOutputRelay9EnergizedBoolanCondition = "Digital Output Relay 9 Energized Boolan Condition";
				public const string DigitalOutputRelay10EnergizedBoolanCondition = "Digital Output Relay 10 Energized Boolan Condition";    

				public const string DigitalOutputs = "Digital Outputs";
				public const string CabinetTemperature = "Cabinet Temperature";
				public const string TemperatureSensor = "Temperature Sensor";
				/// <summary>
				/// "Temperature 1" and "Temperature 2" also appear in _dc_syst, so those two merge,
				/// while 3 to 8 exist only here.
				/// </summary>
				public const string Temperature1 = "Temperature 1";
				public const string Temperature2 = "Temperature 2";
				public const string Temperature3 = "Temperature 3";
				public const string Temperature4 = "Temperature 4";
				public const string Temperature5 = "Temperature 5";
				public const string Temperature6 = "Temperature 6";
				public const string Temperature7 = "Temperature 7";
				public const string Temperature8 = "Temperature 8";
				public const string CurrentSensor = "Current Sensor";   
				public const string Shunt1 = "Shunt 1";
				public const string Shunt2 = "Shunt 2";
				public const string Shunt3 = "Shunt 3";
				public const string Shunt4 = "Shunt 4";
				public const string Shunt5 = "Shunt 5";
				public const string Shunt6 = "Shunt 6";
				public const string Shunt7 = "Shunt 7";
				public const string Shunt8 = "Shunt 8";
				public const string VoltageSensor = "Voltage Sensor";
				public const string Voltage1 = "Voltage 1";
				public const string Voltage2 = "Voltage 2";
				public const string Voltage3 = "Voltage 3";
				public const string Voltage4 = "Voltage 4";

				public const string Voltage5V_1 = "Voltage 5V 1";      
				public const string Voltage5V_2 = "Voltage 5V 2";
				public const string Current_420ma_sensor = "Current 4-20mA Sensor";
				public const string Current_420ma1 = "Current 4-20mA 1";
				public const string Current_420ma2 = "Current 4-20mA 2";      
				public const string PulseCounter = "Pulse Counter";
				public const string PulseCounter1 = "Pulse Counter 1";
				public const string PulseCounter2 = "Pulse Counter 2";
				public const string PulseCounter3 = "Pulse Counter 3";
				public const string PulseCounter4 = "Pulse Counter 4";
				public const string RelativeHumidity = "Relative Humidity";
				public const string TiltX = "Tilt X";
				public const string TiltY = "Tilt Y";
				public const string VandalismScore = "Vandalism Score"; 

				public const string LastUIDBadgeReader = "Last UID Badge Reader";
				public const string LastTimeBadgeReader = "Last Time Badge Reader";
				public const string Lock1Open = "Lock 1 Open";
				public const string Lock1Enabled = "Lock 1 Enabled";
				public const string Lock2Open = "Lock 2 Open";
				public const string Lock2Enabled = "Lock 2 Enabled";

				public const string BadgeReader = "Badge Reader";   
				public const string Door1 = "Door 1";
				public const string Door2 = "Door 2";      
				public const string TiltXHigh = "Tilt X High";
				public const string TiltYHigh = "Tilt Y High";
				public const string VandalismDetectionThreshold = "Vandalism Detection Threshold";

				public const string AccessControl1Enabled = "Access Control 1 Enabled";
				public const string AccessControl2Enabled = "Access Control 2 Enabled";
				public const string AccessControl1AuthorizedUID = "Access Control 1 Authorized UID";
				public const string AccessControl2AuthorizedUID = "Access Control 2 Authorized UID";
				public const string AccessControl1AutoCloseTime = "Access Control 1 Auto Close Time";
				public const string AccessControl2AutoCloseTime = "Access Control 2 Auto Close Time";
				public const string AccessControl1DisabledIfBadgeReaderFailure = "Access Control 1 Disabled If Badge Reader Failure";
				public const string AccessControl2DisabledIfBadgeReaderFailure = "Access Control 2 Disabled If Badge Reader Failure"; 
				public const string AccessControl1DoorsInputs = "Access Control 1 Doors Inputs";
				public const string AccessControl2DoorsInputs = "Access Control 2 Doors Inputs";   

 				/// <summary>
 				/// Inputs 1 to 12 duplicate _dc_syst texts, and inputs 13 to 24 exist only in this
 				/// class.
 				/// </summary>
 				public const string DigitalInput1Name = "Digital Input 1 Name";
				public const string DigitalInput1NormallyClosed = "Digital Input 1 Normally Closed";
				public const string DigitalInput2Name = "Digital Input 2 Name";
				public const string DigitalInput2NormallyClosed = "Digital Input 2 Normally Closed";
				public const string DigitalInput3Name = "Digital Input 3 Name";
				public const string DigitalInput3NormallyClosed = "Digital Input 3 Normally Closed";
				public const string DigitalInput4Name = "Digital Input 4 Name";
				public const string DigitalInput4NormallyClosed = "Digital Input 4 Normally Closed";
				public const string DigitalInput5Name = "Digital Input 5 Name";
				public const string DigitalInput5NormallyClosed = "Digital Input 5 Normally Closed";
				public const string DigitalInput6Name = "Digital Input 6 Name";
				public const string DigitalInput6NormallyClosed = "Digital Input 6 Normally Closed";
				public const string DigitalInput7Name = "Digital Input 7 Name";
				public const string DigitalInput7NormallyClosed = "Digital Input 7 Normally Closed";
				public const string DigitalInput8Name = "Digital Input 8 Name";
				public const string DigitalInput8NormallyClosed = "Digital Input 8 Normally Closed";
				public const string DigitalInput9Name = "Digital Input 9 Name";
				public const string DigitalInput9NormallyClosed = "Digital Input 9 Normally Closed";
				public const string DigitalInput10Name = "Digital Input 10 Name";
				public const string DigitalInput10NormallyClosed = "Digital Input 10 Normally Closed";
				public const string DigitalInput11Name = "Digital Input 11 Name";		
				public const string DigitalInput11NormallyClosed = "Digital Input 11 Normally Closed";
				public const string DigitalInput12Name = "Digital Input 12 Name";
				public const string DigitalInput12NormallyClosed = "Digital Input 12 Normally Closed";      
				public const string DigitalInput13Name = "Digital Input 13 Name";
				public const string DigitalInput13NormallyClosed = "Digital Input 13 Normally Closed";
				public const string DigitalInput14Name = "Digital Input 14 Name";
				public const string DigitalInput14NormallyClosed = "Digital Input 14 Normally Closed";
				public const string DigitalInput15Name = "Digital Input 15 Name";
				public const string DigitalInput15NormallyClosed = "Digital Input 15 Normally Closed";
				public const string DigitalInput16Name = "Digital Input 16 Name";
				public const string DigitalInput16NormallyClosed = "Digital Input 16 Normally Closed";
				public const string DigitalInput17Name = "Digital Input 17 Name";		
				public const string DigitalInput17NormallyClosed = "Digital Input 17 Normally Closed";
				public const string DigitalInput18Name = "Digital Input 18 Name";
				public const string DigitalInput18NormallyClosed = "Digital Input 18 Normally Closed"; 
				public const string DigitalInput19Name = "Digital Input 19 Name";
				public const string DigitalInput19NormallyClosed = "Digital Input 19 Normally Closed";
				public const string DigitalInput20Name = "Digital Input 20 Name";
				public const string DigitalInput20NormallyClosed = "Digital Input 20 Normally Closed";
				public const string DigitalInput21Name = "Digital Input 21 Name";
				public const string DigitalInput21NormallyClosed = "Digital Input 21 Normally Closed";
				public const string DigitalInput22Name = "Digital Input 22 Name";		
				public const string DigitalInput22NormallyClosed = "Digital Input 22 Normally Closed";
				public const string DigitalInput23Name = "Digital Input 23 Name";
				public const string DigitalInput23NormallyClosed = "Digital Input 23 Normally Closed";
				public const string DigitalInput24Name = "Digital Input 24 Name";
				public const string DigitalInput24NormallyClosed = "Digital Input 24 Normally Closed";    

				public const string UnlockDoor1 = "Unlock Door 1";
				public const string UnlockDoor2 = "Unlock Door 2";
				public const string LockDoor1 = "Lock Door 1";
				public const string LockDoor2 = "Lock Door 2";   

				public const string AutoCalibrateTiltZero = "Auto Calibrate Tilt Zero";

			public const string AlarmParameters = "Alarm Parameters";
			public const string AccessControl1 = "Access Control 1";
			public const string AccessControl2 = "Access Control 2";
			public const string LockControl = "Lock Control";
			public const string Calibration = "Calibration";
		}

		/// <summary>
		/// Texts for remote power feeding: up and down converters, slot and card states, fan
		/// states, relay conditions, power lines and remote site status.
		/// </summary>
		public class _Remote
		{
			public const string RemotePowerFeedingSystem = "Remote Power Feeding System";
			public const string NumberOfUpConverterNOK = "Number Of Up Converter NOK";
			public const string NumberOfUpConverterCardNOK = "Number Of Up Converter Card NOK";
			public const string PoweredSiteIds = "Powered Site Ids";
			public const string MonitoredSiteIds = "Monitored Site Ids";
			public const string PoweredSiteIdswithPossibleLineFeedProblem = "Powered Site Ids with Possible Line Feed Problem";
			public const string UpConverterSystem = "Up Converter System";
			public const string UpConverters = "Up Converters";
			public const string OneUpConverterFailure = "One Up Converter Failure";
			public const string MoreThanOneUpConverterFailure = "MoreThanOneUpConverterFailure";
			public const string MoreThanOneUpConverterCardFailure = "More Than One Up Converter Card Failure";      
			public const string OneFANFailure = "One FAN Failure";
			public const string MoreThanOneFANFailure = "More Than One FAN Failure";
			public const string SlotsStatus = "Slots Status";
			public const string StatusSlot0 = "Status Slot 0";
			public const string StatusSlot1 = "Status Slot 1";
			public const string StatusSlot2 = "Status Slot 2";
			public const string StatusSlot3 = "Status Slot 3";
			public const string StatusSlot4 = "Status Slot 4";
			public const string StatusSlot5 = "Status Slot 5";
			public const string StatusSlot6 = "Status Slot 6";
			public const string StatusSlot7 = "Status Slot 7";
			public const string StatusSlot8 = "Status Slot 8";
			public const string StatusSlot9 = "Status Slot 9";
			public const string StatusSlot10 = "Status Slot 10";
			public const string StatusSlot11 = "Status Slot 11";
			public const string StatusSlot12 = "Status Slot 12";
			public const string StatusSlot13 = "Status Slot 13";
			public const string StatusSlot14 = "Status Slot 14";
			public const string StatusSlot15 = "Status Slot 15";
			public const string StatusSlot16 = "Status Slot 16";
			public const string Slot0 = "Slot 0";
			public const string Slot1 = "Slot 1";
			public const string Slot2 = "Slot 2";
			public const string Slot3 = "Slot 3";
			public const string Slot4 = "Slot 4";
			public const string Slot5 = "Slot 5";
			public const string Slot6 = "Slot 6";
			public const string Slot7 = "Slot 7";
			public const string Slot8 = "Slot 8";
			public const string Slot9 = "Slot 9";
			public const string Slot10 = "Slot 10";
			public const string Slot11 = "Slot 11";
			public const string Slot12 = "Slot 12";
			public const string Slot13 = "Slot 13";
			public const string Slot14 = "Slot 14";
			public const string Slot15 = "Slot 15";
			public const string Slot16 = "Slot 16";
			public const string ConfigSite = "Config Site";
			public const string UrgentRelayEnergizedBooleanCondition = "Urgent Relay Energized Boolean Condition";
			public const string NonUrgentRelayEnergizedCondition = "Non Urgent Relay Energized Condition";
			public const string Relays = "Relays";      
			public const string RemoteRackDetected = "Remote Rack Detected";     
			public const string NoInputManagement = "No Input Management";      
			public const string Input1OKInput2OK = "Input 1 OK - Input 2 OK";
			public const string Input1NOKInput2OK = "Input 1 NOK - Input 2 OK";
			public const string Input1OKInput2NOK = "Input 1 OK - Input 2 NOK";
			public const string Input1NOKInput2NOK = "Input 1 NOK - Input 2 NOK";
			public const string ERROR = "ERROR";
			public const string FANmissing = "FAN: missing";
			public const string FANOK = "FAN OK";
			public const string FANERROR1FANFailure = "FAN ERROR: 1 FAN Failure";
			public const string FANERRORMorethanOneFailure = "FAN ERROR: More than One Failure";
			public const string FANERROR = "FAN ERROR";
			public const string EmptySlot = "Empty Slot";
			public const string UpConverterCardOK = "Up Converter Card OK";
			public const string UpConverterCardERROR1UpFailure = "Up Converter Card ERROR: 1 Up Failure";
			public const string UpConverterCardERROR2UpFailure = "Up Converter Card ERROR: 2 Up Failure";
			public const string UpConverterCardERROR3UpFailure = "Up Converter Card ERROR: 3 Up Failure";
			public const string UpConverterCardERROR4UpFailure = "Up Converter Card ERROR: 4 Up Failure";
			public const string Monitoring1OK = "Monitoring 1 - OK";
			public const string Monitoring1ERRORCANFailure = "Monitoring 1 - ERROR: CAN Failure";
			public const string Monitoring2OK = "Monitoring 2 - OK";
			public const string Monitoring2ERRORCANFailure = "Monitoring 2 - ERROR: CAN Failure";
			public const string Monitoring3OK = "Monitoring 3 - OK";
			public const string Monitoring3ERRORCANFailure = "Monitoring 3 - ERROR: CAN Failure";
			public const string Monitoring4OK = "Monitoring 4 - OK";
			public const string Monitoring4ERRORCANFailure = "Monitoring 4 - ERROR: CAN Failure";
			public const string MonitoringERRORTooMany = "Monitoring  - ERROR: Too Many";   
			public const string Rack = "Rack";
			public const string RemoteSite = "Remote Site";      
			public const string OneDownConverterFailure = "One Down Converter Failure";
			public const string MoreThanOneDownConverterFailure = "More Than One Down Converter Failure";
			/// <summary>
			/// This differs from OneFANFailure only in case. The two are separate Dico entries,
			/// because sorting and duplicate removal see different text.
			/// </summary>
			public const string OneFanFailure = "One Fan Failure";
			public const string PossiblePowerFeedReduced = "Possible Power Feed Reduced";
			public const string Output1Off = "Output 1 Off";
			public const string Output2Off = "Output 2 Off";
			public const string CommunicationFailure = "Communication Failure";
			public const string Lines = "Lines";
			public const string NumberofConfiguredPowerLines = "Number of Configured Power Lines";
			public const string LineConfiguredforMonitoring = "Line Configured for Monitoring";
			public const string RemoteType = "Remote Type";
			public const string RemoteDCSystem = "Remote DC System";
			public const string InputCommonModeVoltage = "Input Common Mode Voltage";      
			public const string NumberOfDeclaredDownConverters = "Number Of Declared Down Converters";      
		}

		/// <summary>
		/// Returns the translation of line for language code lang, falling back to line itself. It
		/// scans Dico for the first entry whose english equals line, then finds the position of
		/// lang in dicoline.LANGArray. It returns that slot of the entry's translations if the slot
		/// holds real text. Example: with LANGArray {"DE","FR"}, Translate("Site Name","FR") looks
		/// at translations[1]. If the FR file had "Site Name;Nom du site" the result is "Nom du
		/// site"; otherwise it is "Site Name".
		/// </summary>
		public static string Translate(string line, string lang)
		{
			int i;

			// English is the language of the constants, so "EN" and an empty code return at once.
			// The language arrays stay null until LoadDico opens a .csv file, and without them
			// there is nothing to look up.
			if(lang=="EN" || lang == "" || dicoline.LANGArray == null || dicoline.LANGUAGEArray == null ) 
				return line;

			// A linear scan in list order. It does not use the sorting, and it stops at the first
			// match, which after CreateEmptyDico's duplicate removal is the only one.
			for(i=0;i<Dico.Count;i++)
			{
				if(Dico[i].english == line)
				{
					// l stays -1 unless lang is one of the codes read from #LANG; header lines.
					// The comparison is exact, so "fr" does not find "FR". If two files declared
					// the same code, the lower slot is found first.
					int l = -1;
					int k;
					for(k=0;k<dicoline.LANGArray.Length;k++)
					{
						if(dicoline.LANGArray[k] == lang)
						{
							l = k;
							break;
						}
					}
					// For an unknown code the English text is returned rather than an error.
					if (l == -1) 
						return line;
					// A slot holds "" when the entry was absent from that language's file. A lone
					// space is treated the same way, so a line such as "Site Name; " also leaves
					// the English text.
					if (Dico[i].translations[l] != "" && Dico[i].translations[l] != " ")
                        return Dico[i].translations[l];
					else 
						return line;
				}
			}

			// The text is not in Dico, for example a string not declared in any nested class, so
			// it is returned unchanged.
			return line;
		}

		/// <summary>
		/// Rebuilds Dico from the nested classes. It collects every non-empty string constant,
		/// wraps each in a dicoline, sorts by english text and removes duplicates. Because it
		/// assigns a new list, entries created earlier are dropped along with any translations
		/// LoadDico put in them. Only LoadDico puts file translations into entries, so it must run
		/// after this to fill them again.
		/// </summary>
		public static void CreateEmptyDico()
		{
			Dico = new List<dicoline>();

			// The instances only give GetAllVariablesAsArray a type to reflect over; the constants
			// are static, so no instance data is read. Only the classes listed here contribute
			// texts, so a new nested class of texts becomes translatable only once it is added to
			// this list.
			List<string> allVar = GetAllVariablesAsArray(new _site());
			allVar.AddRange(GetAllVariablesAsArray(new _dc_syst()));
			allVar.AddRange(GetAllVariablesAsArray(new _enum()));
			allVar.AddRange(GetAllVariablesAsArray(new _sensact()));
			allVar.AddRange(GetAllVariablesAsArray(new _gen()));
			allVar.AddRange(GetAllVariablesAsArray(new _unit()));
			allVar.AddRange(GetAllVariablesAsArray(new _rect()));
			allVar.AddRange(GetAllVariablesAsArray(new _event()));
			allVar.AddRange(GetAllVariablesAsArray(new _e_syst()));
			allVar.AddRange(GetAllVariablesAsArray(new _Remote()));

			foreach(string st in allVar)
			{
				Dico.Add(new dicoline(st));
			}

			// Sorting by english text puts equal texts next to each other, which
			// DicoRemoveOneFloat relies on. string.CompareTo uses the current culture's ordering.
			Dico.Sort(delegate(dicoline line1, dicoline line2) { return line1.english.CompareTo(line2.english);});

			// Each call removes one duplicate and reports it, and the loop ends when a call finds
			// none. Three equal texts, such as "Battery Test" from _enum, _dc_syst and _rect, take
			// two removing calls and then a third call that returns false.
			while(DicoRemoveOneFloat()){}
		}

		/// <summary>
		/// Removes a single duplicate from the sorted Dico and returns true, or returns false if no
		/// two neighbours share english text. Each call rescans from the start, so all duplicates
		/// are gone only after it is called until it returns false, as CreateEmptyDico does. On an
		/// unsorted list, equal texts that are not neighbours would not be found.
		/// </summary>
		public static bool DicoRemoveOneFloat()
		{
			int i;
			// The bound Count-1 keeps i+1 inside the list. An empty or one-entry Dico skips the
			// loop and returns false.
			for(i=0;i<Dico.Count-1;i++)
			{
				if(Dico[i+1].english == Dico[i].english)
				{
					// Remove takes an element, not an index. Its neighbour carries the same
					// english text, so whichever of the equal pair goes, one entry for that text
					// remains. Returning right away avoids continuing over a list whose indexes
					// have just shifted.
					Dico.Remove(Dico[i+1]);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Fills Dico's translations from every .csv file in the translation folder, one language
		/// per accepted file. A file is accepted when its first line is #LANGUAGE; followed by a
		/// name and its second is #LANG; followed by a code. The remaining lines are key;text
		/// pairs. The arrays are only reset when the first .csv file is opened, so a missing
		/// folder, or a folder without .csv files, leaves earlier translations in place.
		/// </summary>
		public static void LoadDico()
		{
			// In emulator mode the path stays relative, user\translation, and is resolved against
			// the process's current directory. Otherwise it is placed under
			// MinenorStaticVars.FlashPath.
			string flash_dir = "";
			if(!MinenorStaticVars.mode_emulator) 
				flash_dir = MinenorStaticVars.FlashPath+"\\";
			flash_dir += "user\\translation";
			if (!Directory.Exists(flash_dir)) 
				return;
			// GetFiles returns paths, not bare names. Slots are assigned in the order it returns
			// them, and that order decides which file wins when two use the same #LANG; code,
			// since Translate takes the first match.
			string[] filenames = Directory.GetFiles(flash_dir);
			// i is the number of the slot being filled, so the slot index is i-1. It only advances
			// after an accepted file, so a rejected file's slot is handed to the next file.
			// Example with files A, B and C where B is rejected: A fills slot 0 and i becomes 2; B
			// uses slot 1 and leaves i at 2; C fills slot 1 again; the arrays end with two slots.
			int i=1;
			int m,j,k;
			foreach(string path in filenames)
			{
				// EndsWith here is case-sensitive, so a file ending in .CSV is skipped along with
				// every non-.csv file.
				if(!path.EndsWith(".csv"))
					continue;
				// success turns false on a bad header or on any exception, and it decides whether
				// i advances.
				bool success = true;
				try
				{
					// UTF-8 allows accented and non-Latin translations. The reader also consumes a
					// byte order mark, so the #LANGUAGE; check still sees the real start of the
					// line.
					StreamReader reader = new StreamReader(path, Encoding.UTF8);
					// For the first slot, fresh one-slot arrays replace anything a previous call
					// left, so each LoadDico call starts over rather than adding to the old
					// languages. This branch runs again for each file rejected while i is still 1.
					if(i==1)
					{
						dicoline.LANGUAGEArray = new string[1];
						dicoline.LANGArray = new string[1];
						for(m=0;m<Dico.Count;m++)
						{
							// Each entry gets an empty slot, which Translate treats as having no
							// translation.
							Dico[m].translations = new string[1];
							Dico[m].translations[0] = "";
						}
					}
					else
					{
						// For later slots, each array is replaced by one of length i with the old
						// contents copied in. CopyTo needs room for the whole source. After an
						// accepted file the old arrays hold i-1 items, and after a rejected one
						// they already hold i, so both fit.
						string[] addition;
						addition = new string[i];
						dicoline.LANGArray.CopyTo(addition,0);
						dicoline.LANGArray = addition;

						addition = new string[i];
						dicoline.LANGUAGEArray.CopyTo(addition,0);
						dicoline.LANGUAGEArray = addition;

						// Every entry grows in step with LANGArray, so any slot index Translate
						// finds is valid for every entry.
						for(k=0;k<Dico.Count;k++)
						{
							string[] add;
							add = new string[i];
							Dico[k].translations.CopyTo(add,0);
							Dico[k].translations = add;
							// A new slot would otherwise be null, and "" is what Translate treats
							// as untranslated. A slot reused after a rejected file is cleared the
							// same way before this file's lines are read.
							Dico[k].translations[i-1] = "";
						}
					}

					string str = "";
					// The first line names the language: "#LANGUAGE;Deutsch" stores "Deutsch". Any
					// other start, or nothing after the prefix, rejects the file. Translate only
					// matches codes, and this name is kept in LANGUAGEArray at the same index as
					// its code.
					if((str=reader.ReadLine())!=null && success)
					{
						if(str.StartsWith("#LANGUAGE;"))
						{
							dicoline.LANGUAGEArray[i-1] = str.Substring("#LANGUAGE;".Length);
							if(dicoline.LANGUAGEArray[i-1]=="") success = false;
						}
						else success = false;
					}

					// The second line gives the code callers pass to Translate: "#LANG;DE" stores
					// "DE", which must match exactly. It is only checked if the first line passed.
					if((str=reader.ReadLine())!=null && success )
					{
						if(str.StartsWith("#LANG;"))
						{
							dicoline.LANGArray[i-1] = str.Substring("#LANG;".Length);
							if(dicoline.LANGArray[i-1]=="") success = false;
						}
						else success = false;
					}


					// After a failed header success is already false, so the loop body never runs
					// and the slot keeps its empty texts.
					while((str=reader.ReadLine())!=null && success)
					{	
						{
							int ind;
							// Splits at the first semicolon only. "Site Name;Nom du site" gives
							// key "Site Name" and text "Nom du site", and any later semicolons
							// stay in the text. A line with no semicolon, such as a blank line, is
							// skipped.
							ind = str.IndexOf(";");
							if(ind != -1)
							{
								string st1 = str.Substring(0,ind);
								string st2 = str.Substring(ind+1);
								// The key must equal an entry's english text exactly, including
								// case and spaces. Keys not in Dico are ignored without error.
								for(j=0;j<Dico.Count;j++)
								{
									if(Dico[j].english == st1)
									{
										// If the file lists the same key twice, the later line
										// wins. An empty text after the semicolon stores "", which
										// Translate treats as untranslated.
										Dico[j].translations[i-1] = st2;
										// Duplicate removal leaves at most one matching entry, so
										// the search can stop.
										break;
									}
								}
							}
						}
					}
					reader.Close();

				}
				catch(Exception)
				{
					// Any exception while opening or reading rejects the file, including the one
					// thrown when Dico has not been built. The exception goes no further and the
					// next file is tried.
					success = false;
				}
				// Only accepted files advance i, which makes their slot permanent.
				if(success)
					i++;
			}
		}

		/// <summary>
		/// Returns the values of the public string fields of anObject's type, skipping null and
		/// empty ones. CreateEmptyDico uses it on the nested classes, where every such field is a
		/// const.
		/// </summary>
		public static List<string> GetAllVariablesAsArray(object anObject)
		{
			List<string> valuesList = new List<string>();

			// Only the runtime type matters; passing an instance is how the caller names the type.
			Type myObjectType = anObject.GetType();
			// GetFields without flags returns public instance and static fields, and const fields
			// count as static, so all the class's constants are found. Their order is not relied
			// on, because CreateEmptyDico sorts afterwards.
			FieldInfo[] myfields = myObjectType.GetFields();

			foreach (FieldInfo field in myfields)
			{
				// Fields of any other type are skipped, so only texts become Dico entries.
				if (field.FieldType == typeof(string))
				{
					// For static and const fields GetValue ignores the object argument and returns
					// the stored value.
					string val = (string)field.GetValue(anObject);
					// Empty strings never become Dico keys. A file line that starts with a
					// semicolon has an empty key and so matches no entry.
					if(val != null && val != "") valuesList.Add(val);
				}
			}
			return valuesList;
		}

	}
}
