/*
 * Site is the root of the equipment tree for one monitored installation. It owns an energy system,
 * a system definition, a heartbeat timer and the user-facing site description. Unless it is built
 * as a fake, the constructor loads the stored configuration, events and data records from files
 * and applies network and time settings. The InitTable* methods fill the description, alarm, data,
 * config and control tables with entries whose getter and setter lambdas read and write state held
 * mostly in the shared minenorMonitoringGlobals. RefreshSlow, UpdateAlarmTableAndStatus and
 * SetLedAndStatus are the periodic work: measuring memory, posting heartbeats, folding child
 * alarms into the site status and driving the status byte sent to the CAN driver.
 */
using Minenor.LibAssemblyVersion;
using Minenor.LibCan;
using Minenor.LibCanOpen;
using Minenor.LibCE;
using Minenor.LibLAN;
using Minenor.LibSNMP;
using Minenor.LibTime;
using Minenor.LibWeb;
using Minenor.LibZip;
using Minenor.Languages;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using Minenor.LibElements;
using static Minenor.LibElements.SomeEnum;
using Minenor.LibSecurity;
using Minenor.LibModels;

namespace Minenor.LibEquipment
{

    /// <summary>
    /// Root equipment: the base constructor gets a null parent, and RefreshSlow refreshes only this
    /// level of sub-elements.
    /// </summary>
    public class Site : Equipment 
    {
        // The Energy System
        EnergySystem energySystem1; public EnergySystem EnergySystem1
        { get { return energySystem1; } set { energySystem1 = value; } }
        /// <summary>
        /// Backing store for description entries 2 to 33: name, texts, contact, postal address and
        /// GPS position. Each setter lambda writes straight into this object.
        /// </summary>
        public Description_user the_description_user;

        // Extension
        public string RS485_extensions_config;

        /// <summary>
        /// Written by the heartbeat post callbacks in RefreshSlow and forced to false there when
        /// the heartbeat period is 0. Alarm 21 returns it directly.
        /// </summary>
        public bool HearBeatPostFailure;
        /// <summary>
        /// Kept in a field, unlike the other alarms, so that delay_set can be changed after the
        /// ElementAlarm has been built in InitTableAlarm.
        /// </summary>
        ElementAlarm EA03_MissingCanBusNodeIds;

        /// <summary>
        /// Set to true when a registry clear or a binary flash starts. Alarm 11 ORs it with the
        /// time-zone reboot flag. Nothing in this class sets it back to false.
        /// </summary>
        public bool Must_reboot;
        /// <summary>
        /// Read and written through config entry 93 with GetConfig and LoadFromString. RefreshSlow
        /// calls CheckIfNewEquipmentToCreate on it each cycle.
        /// </summary>
        public SystemDefinition mySystemDefinition;

        /// <summary>
        /// Full path of the binary to flash. UpdateOS sets it before starting ThreadUpdateOS, which
        /// reads it. Each UpdateOS call overwrites the previous value.
        /// </summary>
        string file_os_to_udpate;
        /// <summary>
        /// Bare file name matching file_os_to_udpate. It is used only in the text of the flash
        /// events.
        /// </summary>
        string filename_os_to_update;

        /// <summary>
        /// Set in RefreshSlow from GC.GetTotalMemory, so it counts the managed heap only, divided
        /// by 1000 and not 1024.
        /// </summary>
        public float MemoryUsedByMinenorInKo;    // Measured in kilo octet  = 1000 octets
        /// <summary>
        /// Data element 32 reports it as text with two decimals and as a float.
        /// </summary>
        public float CPUUsage;                  // In percent
        /// <summary>
        /// Heartbeat period timer. A new instance replaces it after each heartbeat post and
        /// whenever config entry 51 accepts a new period. A changed period therefore starts
        /// counting from the change, not from the old deadline.
        /// </summary>
        WaitForTicks Wait_SendHeartbeat;
        /// <summary>
        /// Toggled by SetLedAndStatus on each non-emulator call to alternate the low bit of the
        /// status byte. It starts as true, so the first call adds 1.
        /// </summary>
        bool lastValueStatus;



        /// <summary>
        /// Rebuilds dicoOfSensorsAndActuators from the current sub-equipment. SaveCSVRecords
        /// iterates that dictionary, so sensors added or removed only appear there after this has
        /// run.
        /// </summary>
        public override void ExecuteOnSubEquipmentListChanged()
        {
            // Passed by ref because the helper may replace the dictionary instance, not just its
            // contents.
            UpdateDicoOfType<SensorsAndActuators>(ref this.dicoOfSensorsAndActuators);
        }

        // The Constructor for the Site
        public Site(MinenorMonitoringGlobals _minenorMonitoringGlobals, uint anID, bool IsFake)
            : base(_minenorMonitoringGlobals, null, "Site", "site", anID, 0, "", "", "", "s")
        {
            // Every field that a table getter dereferences is created here. Table lambdas such as
            // the description and RS485 entries would otherwise throw on first use.
            the_description_user = new Description_user();

            RS485_extensions_config = "";

            // Empty until UpdateOS accepts a file. ThreadUpdateOS checks File.Exists on it first,
            // so an empty path makes the thread return at once.
            file_os_to_udpate = "";
            filename_os_to_update = "";
            lastValueStatus = true;

            // energySystem1 must be set before any call to UpdateRS485Configuration, because that
            // method calls energySystem1.UpdateListOfRS485PM9C without a null check.
            EnergySystem1 = new EnergySystem(minenorMonitoringGlobals, this, 1);

            mySystemDefinition = new SystemDefinition(minenorMonitoringGlobals);

            // Post targets start empty here. RefreshSlow passes them to postClient as they stand
            // when a heartbeat is due.
            PostTargetURLPrimary = "";
            PostTargetURLSecondary = "";
            TrapTargetIPs = "";

            // Makes the energy system part of the tree walked by RefreshSubElements and by the
            // child severity loop in UpdateAlarmTableAndStatus.
            ListOfSubEquipment.Add(EnergySystem1);

            // The period comes from the global value as it is at construction, so the first
            // heartbeat is due one full period after the Site is built.
            Wait_SendHeartbeat = new WaitForTicks(TimeSpan.FromMinutes(minenorMonitoringGlobals.HeartBeatTimeMinutes));


            // A fake Site gets the in-memory objects only: no files are read, no network is
            // reconfigured and no SNTP request is made.
            if (!IsFake)
            {
                // The configuration file is loaded before ApplyChanges and UpdateTimeFromSNTP so
                // that those two calls work with whatever the load stored in the network and time
                // settings.
                LoadMyXMLFileConfig();
                LoadMyFileXMLEvents();
                minenorMonitoringGlobals.networkConfig.ApplyChanges();
                minenorMonitoringGlobals.time.UpdateTimeFromSNTP();
                // Data records are loaded last, after the time update, and only for a real site.
                LoadMyFileXMLDataRecords();


            }
        }

        /// <summary>
        /// Parses a list of the form NAME(number);NAME(number). Every item is split and parsed, but
        /// only items named exactly PM9C contribute a node id. For example, "PM9C(1);XX(4);PM9C(3)"
        /// gives ids 1 and 3. The ids go to the energy system and the string is stored. Any
        /// malformed item makes the whole call return false with nothing changed.
        /// </summary>
        public bool UpdateRS485Configuration(string newconfig)
        {
            // An empty string is accepted as a no-op. It neither clears RS485_extensions_config
            // nor sends an empty list to the energy system.
            if (newconfig == "")
                return true;

            // A trailing ';' yields an empty last item. Its IndexOf('(') is -1, Substring(0, -1)
            // throws, and the catch returns false.
            string[] items = newconfig.Split(';');

            // Collected first and handed over only after the loop, so a failure part-way through
            // never reaches the energy system.
            List<byte> pm9cNodeIds = new List<byte>();

            try
            {
                
                for (int iName = 0; iName < items.Length; iName++)
                {
                    // The name is everything before the first '(' and the comparison below is
                    // case-sensitive, so "pm9c(1)" parses but is ignored.
                    string name = items[iName].Substring(0, items[iName].IndexOf('('));
                    string subs = items[iName].Substring(items[iName].IndexOf('(') + 1);
                    // Keeps only the text between '(' and the following ')'. A missing ')' makes
                    // IndexOf return -1, Substring throws, and the method returns false.
                    subs = subs.Substring(0, subs.IndexOf(')'));

                    // int.Parse throws on an empty or non-numeric value such as "PM9C()", which
                    // also ends in the catch.
                    int adressingNumber = int.Parse(subs);

                    if (name == "PM9C")
                        pm9cNodeIds.Add((byte)adressingNumber);

                }

                // Reached only when every item parsed, so the stored string always parsed in full.
                RS485_extensions_config = newconfig;

                // Replaces the energy system's PM9C list with the collected ids, which may be
                // empty if no item is named PM9C.
                energySystem1.UpdateListOfRS485PM9C(pm9cNodeIds);

                return true;

            }
            catch
            {
                // Every parse or call failure above lands here, including exceptions raised inside
                // UpdateListOfRS485PM9C.
                return false;
            }

           
        }

        /// <summary>
        /// The recursive flag is passed through unchanged to the base default implementation.
        /// </summary>
        public override void RefreshSubElements(bool recursive)
        {
            RefreshSubElements_Default(recursive);
        }


        // InitTable Description
        public override void InitTableDescription()
        {

            // Each ElementDescription registers itself in TableDescription with an index, a label,
            // a group, a getter and a setter returning a SetValueCode. The site id accepts 0 to
            // 2147483647, which is int.MaxValue. A value outside that range, or text that does not
            // parse, returns INVALID_DATA and leaves id as it was.
            new ElementDescription
                (TableDescription, 1, "Site Number", "Site", "", () => { return id.ToString(); },
                    (value) =>
                    {
                        uint Id = 0;
                        if (SomeFunctions.TryParseAndWriteUInt(value, ref Id, 0, 2147483647))
                        {
                            id = Id;
                            return (SetValueCode.OK);
                        }
                        return (SetValueCode.INVALID_DATA);
                    },
                    "The identification number of the site");

            // The free-text fields from here to Country accept any string, including an empty one,
            // and always return OK.
            new ElementDescription
                (TableDescription, 2, "Site Name", "Site", "", () => { return the_description_user.name; },
                    (value) => { the_description_user.name = value; return (SetValueCode.OK); },
                    "The name of the site");

            new ElementDescription
                (TableDescription, 3, "Short Description", "Site", "", () => { return the_description_user.short_description; },
                    (value) => { the_description_user.short_description = value; return (SetValueCode.OK); },
                    "A short description of the site");

            new ElementDescription
                (TableDescription, 4, "Info", "Site", "", () => { return the_description_user.info; },
                    (value) => { the_description_user.info = value; return (SetValueCode.OK); },
                    "Some more information about the site");


            new ElementDescription
                (TableDescription, 7, "Contact Name", "Contact", "", () => { return the_description_user.contact_name; },
                    (value) => { the_description_user.contact_name = value; return (SetValueCode.OK); },
                    "Contact Name");

            new ElementDescription
                (TableDescription, 8, "Phone Number", "Contact", "", () => { return the_description_user.phone_number; },
                    (value) => { the_description_user.phone_number = value; return (SetValueCode.OK); },
                    "Contact Name");


            new ElementDescription
                (TableDescription, 11, "Street", "Address", "", () => { return the_description_user.the_address.street; },
                    (value) => { the_description_user.the_address.street = value; return (SetValueCode.OK); },
                    "Street part of the site address");

            new ElementDescription
                (TableDescription, 12, "City", "Address", "", () => { return the_description_user.the_address.city; },
                    (value) => { the_description_user.the_address.city = value; return (SetValueCode.OK); },
                    "City part of the site address");

            new ElementDescription
                (TableDescription, 13, "Province", "Address", "", () => { return the_description_user.the_address.province; },
                    (value) => { the_description_user.the_address.province = value; return (SetValueCode.OK); },
                    "Province part of the site address");

            new ElementDescription
                (TableDescription, 14, "Postal Code", "Address", "", () => { return the_description_user.the_address.postal_code; },
                    (value) => { the_description_user.the_address.postal_code = value; return (SetValueCode.OK); },
                    "Postal Code part of the site address");
            new ElementDescription
                (TableDescription, 15, "Region", "Address", "", () => { return the_description_user.the_address.region; },
                    (value) => { the_description_user.the_address.region = value; return (SetValueCode.OK); },
                    "Region part of the site address");

            new ElementDescription
                (TableDescription, 16, "Country", "Address", "", () => { return the_description_user.the_address.country; },
                    (value) => { the_description_user.the_address.country = value; return (SetValueCode.OK); },
                    "Country part of the site address");


            // Latitude is limited to -90 to +90. TrySet turns the parser's bool into a
            // SetValueCode. The getter formats with MinenorStaticVars.theNumberFormat so the
            // decimal separator does not depend on the device culture.
            new ElementDescription
                (TableDescription, 31, "Latitude", "GPS Position", "", () => { return the_description_user.the_gps_position.latitude.ToString(MinenorStaticVars.theNumberFormat); },
                    (value) =>
                    {
                        return (TrySet(SomeFunctions.TryParseAndWriteFloat(value, ref the_description_user.the_gps_position.latitude,true,-90,+90)));
                    },
                    "The latitude of the site",
                    
                    SomeEnum.LicOptions.Asset);

            // Longitude uses the same parser with the range -180 to +180.
            new ElementDescription
                (TableDescription, 32, "Longitude", "GPS Position", "", () => { return the_description_user.the_gps_position.longitude.ToString(MinenorStaticVars.theNumberFormat); },
                    (value) =>
                    {
                        return (TrySet(SomeFunctions.TryParseAndWriteFloat(value, ref the_description_user.the_gps_position.longitude, true, -180, +180)));
                    },
                    "The longitude of the site",
                    SomeEnum.LicOptions.Asset);

            // Altitude is limited to -6000 to +6000. Like latitude and longitude, this entry
            // carries LicOptions.Asset, while the plain text entries above pass no license option.
            new ElementDescription
                (TableDescription, 33, "Altitude", "GPS Position", "", () => { return the_description_user.the_gps_position.altitude.ToString(MinenorStaticVars.theNumberFormat); },
                    (value) =>
                    {
                        return (TrySet(SomeFunctions.TryParseAndWriteFloat(value, ref the_description_user.the_gps_position.altitude, true, -6000f, +6000f)));
                    },
                    "The altitude of the site",
                    SomeEnum.LicOptions.Asset);

            // A null setter makes the entry read-only. The value comes from the running assembly's
            // version string.
            new ElementDescription
                (TableDescription, 91, "Software Revision", "Comp@s", "", () => { return AssemblyFunctions.AssemblyVersion; }, null,
                    "The software revision of Comp@s (read only)");

            // Read-only as well. It shows the BSP version kept in the globals.
            new ElementDescription
                (TableDescription, 92, "Operating System Revision", "Comp@s", "", () => { return minenorMonitoringGlobals.BspVersion; }, null,
                    "The operating system of Comp@s (read only)");

        }

        public override void InitTableAlarm()
        {

            // Each ElementAlarm stores its activation lambda as myActivationRules.
            // UpdateAlarmTableAndStatus invokes every one of them on each pass and decides the
            // alarm state from the result.
            new ElementAlarm
                (TableAlarm, 1, "CAN Bus Failure", SomeEnum.severity_type.major, 0,
                    () => { return minenorMonitoringGlobals.cANDriver.CANBusProblem; },
                    "This alarm is active when there is a problem with the CAN Bus.");

            // Its lambda asks the CANopen layer whether any configured node is missing. The
            // configured list is edited through config entry 91.
            EA03_MissingCanBusNodeIds = new ElementAlarm
                (TableAlarm, 3, "Missing CAN Bus Node IDs", SomeEnum.severity_type.major, 0,
                    () => { return minenorMonitoringGlobals.cANOpen.MissingNodeOnTheBus(); },
                    "This alarm is active if configured node ids are not detected on the bus");

            // The only alarm here given a delay_set value.
            EA03_MissingCanBusNodeIds.delay_set = 10;

            // Warning-level alarm. Its lambda returns true while the LSS master reports device
            // discovery in progress.
            new ElementAlarm
                (TableAlarm, 4, "Running CAN LSS Device Detection", SomeEnum.severity_type.warning, 0,
                    () => { return minenorMonitoringGlobals.cANOpen.LLSMaster.IsDiscoveringDevices(); },
                    "This alarm is active when new devices are beeing detected.");

            // Active when either a time-zone change or Must_reboot asks for a restart. Must_reboot
            // is never cleared here, so only an actual restart ends it.
            new ElementAlarm
                (TableAlarm, 11, "Monitoring Reboot Required", SomeEnum.severity_type.major, 0,
                    () => { return minenorMonitoringGlobals.time.MustRebootBecauseTimeZoneChanged || Must_reboot; },
                    "This alarm is active if the system should be rebooted for some reason");

            // Follows HearBeatPostFailure, which RefreshSlow clears when the heartbeat period is
            // 0. This keeps the alarm inactive whenever heartbeats are disabled.
            new ElementAlarm
                (TableAlarm, 21, "XML Hearbeat Post Failure", SomeEnum.severity_type.major, 0,
                    () => { return HearBeatPostFailure; },
                    "This alarm is active when the heartbeat is not accepted by the primary or the secondary post server. Please note that this alarm is inactive if the heartbeat mechanism is inactive.");

        }

        public override void InitTableData()
        {
            // Each ElementData takes a text getter for display and a numeric getter. The network,
            // license and CAN entries have no numeric meaning and return 0. Only entries 31 and 32
            // pass true for the boolean argument.
            new ElementData
                (TableData, elementDataRecords, 1, "Current IP Address", "Network", "", SomeEnum.Unit.None, () => { return this.minenorMonitoringGlobals.netConnection.myIP; }, () => { return 0; }, false,
                    "This is the actual IP address of the Comp@s platform. If the Ethernet cable is not correctly connected, the address will be 0.0.0.0.");

            new ElementData
                (TableData, elementDataRecords, 2, "Current IP Mask", "Network", "", SomeEnum.Unit.None, () => { return this.minenorMonitoringGlobals.netConnection.myMask; }, () => { return 0; }, false,
                    "This is the actual IP address of the Comp@s platform. If the Ethernet cable is not correctly connected, the address will be 0.0.0.0.");

            new ElementData
                (TableData, elementDataRecords, 3, "Current MAC Address", "Network", "", SomeEnum.Unit.None, () => { return this.minenorMonitoringGlobals.netConnection.MacAddressString; }, () => { return 0; }, false,
                    "This is the MAC address of IP interface.");

            // The license options are shown with their ToString form. They are the same options
            // that entries tagged LicOptions.Asset depend on.
            new ElementData
                (TableData, elementDataRecords, 11, "Licensed Options", "License", "", SomeEnum.Unit.None, () => { return this.minenorMonitoringGlobals.myLicense.options.ToString(); }, () => { return 0; }, false,
                    "This is the options of the actual license.");

            // Format "s" is the sortable ISO form, e.g. 2007-11-19T13:02:34, the same syntax
            // control entries 12 and 13 accept.
            new ElementData
                (TableData, elementDataRecords, 21, "Date And Time Local", "Time", "", SomeEnum.Unit.None, () => { return DateTime.Now.ToString("s"); }, () => { return DateTime.Now; }, false,
                    "This is the local time of the monitoring.");

            // The same as entry 21 but based on DateTime.UtcNow, so the two differ by the
            // configured time-zone offset.
            new ElementData
                (TableData, elementDataRecords, 22, "Date And Time UTC", "Time", "", SomeEnum.Unit.None, () => { return DateTime.UtcNow.ToString("s"); }, () => { return DateTime.UtcNow; }, false,
                    "This is the UTC time of the monitoring.");


            // Reports the field last computed by RefreshSlow, not a fresh measurement, so it can
            // be one refresh period old.
            new ElementData
                (TableData, elementDataRecords, 31, "Monitoring Memory Used", "Operating System Info", "", SomeEnum.Unit.kiloOctet, () => { return this.MemoryUsedByMinenorInKo.ToString(); }, () => { return MemoryUsedByMinenorInKo; }, true,
                    "This is actual amount of RAM memory used by the application.");

            new ElementData
                (TableData, elementDataRecords, 32, "CPU Percentage Usage", "Operating System Info", "", SomeEnum.Unit.percent, () => { return this.CPUUsage.ToString("F2", MinenorStaticVars.theNumberFormat); }, () => { return CPUUsage; }, true,
                    "This is actual percentage of CPU used");

            // Each getter calls the platform API separately, so the text and numeric values come
            // from two separate measurements.
            new ElementData
                (TableData, elementDataRecords, 33, "Free Flash Memory Space", "Operating System Info", "", SomeEnum.Unit.MB, () => { return WINCE_API.GetFreeDiskSpaceInMegabyte().ToString("F2", MinenorStaticVars.theNumberFormat); }, () => { return WINCE_API.GetFreeDiskSpaceInMegabyte(); }, false,
                    "This is free flash memory available on the Comp@s card, in Megabytes");


            // The four FIFO entries differ only in which record size they read from the globals.
            // The numeric getter casts to float to fit the numeric getter's return type.
            new ElementData
                (TableData, elementDataRecords, 41, "Total Fifo Size Of Second Records", "Data Records Info", "", SomeEnum.Unit.None, () => { return this.minenorMonitoringGlobals.GetSizeRecords_Seconds().ToString(); }, () => { return (float)this.minenorMonitoringGlobals.GetSizeRecords_Seconds(); }, false, "");

            new ElementData
                (TableData, elementDataRecords, 42, "Total Fifo Size Of Minute Records", "Data Records Info", "", SomeEnum.Unit.None, () => { return this.minenorMonitoringGlobals.GetSizeRecords_Minutes().ToString(); }, () => { return (float)this.minenorMonitoringGlobals.GetSizeRecords_Minutes(); }, false, "");

            new ElementData
                (TableData, elementDataRecords, 43, "Total Fifo Size Of Hour Records", "Data Records Info", "", SomeEnum.Unit.None, () => { return this.minenorMonitoringGlobals.GetSizeRecords_Hours().ToString(); }, () => { return (float)this.minenorMonitoringGlobals.GetSizeRecords_Hours(); }, false, "");

            new ElementData
                (TableData, elementDataRecords, 44, "Total Fifo Size Of Day Records", "Data Records Info", "", SomeEnum.Unit.None, () => { return this.minenorMonitoringGlobals.GetSizeRecords_Days().ToString(); }, () => { return (float)this.minenorMonitoringGlobals.GetSizeRecords_Days(); }, false, "");

            // GetCSVNodeIdList is called with an empty string argument and returns the
            // comma-separated ids currently seen on the bus.
            new ElementData
                (TableData, elementDataRecords, 51, "CAN Bus Node IDs", "CAN Bus", "", SomeEnum.Unit.None, () => { return this.minenorMonitoringGlobals.cANOpen.GetCSVNodeIdList(""); }, () => { return 0; }, false,
                    "The coma separated list of the node ids present on the CAN bus.");

        }

        public override void InitTableConfig()
        {

            // Setting DHCP changes only the wanted value. The interface changes when control 6
            // runs ApplyChanges, or at the next start, where the constructor calls it.
            new ElementConfig
                (TableConfig, 1, "DHCP Enabled", "Network", "", SomeEnum.Unit.None,
                    () => { return minenorMonitoringGlobals.networkConfig.WantedDhcpEnabled.ToString(); },
                    (value) =>
                    {
                        // ToLower makes the match case-insensitive, so "TRUE" and "False" work.
                        // Any other text returns BAD_ARGUMENT and leaves the setting unchanged.
                        if (value.ToLower() == "false")
                        {
                            minenorMonitoringGlobals.networkConfig.WantedDhcpEnabled = false;
                            return SetValueCode.OK;
                        }

                        else if (value.ToLower() == "true")
                        {
                            minenorMonitoringGlobals.networkConfig.WantedDhcpEnabled = true;
                            return SetValueCode.OK;
                        }


                        else return SetValueCode.BAD_ARGUMENT;
                    },
                    SomeEnum.EC_Type.boolean,
                    "The monitoring will try to get an IP with the DHCP protocol if this parameter is set to True. By default, this parameter is set to False.",
                     SomeFunctions.TrueFalseRange(false));

            // CheckIP validates the text before it is stored as the wanted static address. Like
            // the other Wanted* values, it takes effect only through ApplyChanges. The final
            // string argument is the default text shown for the entry.
            new ElementConfig(TableConfig, 2, "IP Address If Static", "Network", "", Unit.None,
                    () => { return minenorMonitoringGlobals.networkConfig.WantedIpAddress.ToString(); },
                    (value) =>
                    {
                        if (value.CheckIP())
                        {
                            minenorMonitoringGlobals.networkConfig.WantedIpAddress = value;
                            return SetValueCode.OK;
                        }
                      
                        return SetValueCode.BAD_ARGUMENT;
                    },
                    "The static IP address of the monitoring. This configuration parameter is not used if the DHCP is enabled. The default IP is 192.168.45.2.", "192.168.45.1"
);

            // Same pattern as entry 2 for the subnet mask: validate with CheckIP, then store the
            // wanted value.
            new ElementConfig
                (TableConfig, 3, "Subnet Mask If Static", "Network", "", Unit.None,
                    () => { return minenorMonitoringGlobals.networkConfig.WantedSubNetMask.ToString(); },
                    (value) =>
                    {
                        if (value.CheckIP())
                        {
                            minenorMonitoringGlobals.networkConfig.WantedSubNetMask = value;
                            return SetValueCode.OK;
                        }
                       
                        return SetValueCode.BAD_ARGUMENT;
                    },
                    "The static Subnet Mask of the monitoring. This configuration parameter is not used if the DHCP is enabled. The default mask is 255.255.255.0.", "255.255.255.0"
                );

            // Same pattern for the gateway. Like the address and mask, it is ignored while DHCP is
            // enabled.
            new ElementConfig
                (TableConfig, 4, "Default Gateway If Static", "Network", "", Unit.None,
                    () => { return minenorMonitoringGlobals.networkConfig.WantedDefaultGateway.ToString(); },
                    (value) =>
                    {
                        if (value.CheckIP())
                        {
                            minenorMonitoringGlobals.networkConfig.WantedDefaultGateway = value;
                            return SetValueCode.OK;
                        }
                       
                        return SetValueCode.BAD_ARGUMENT;
                    },
                    "The static Default Gateway of the monitoring. This configuration parameter is not used if DHCP is enabled. This is only useful if the monitoring have to use a gateway, this is generally not necessary. The default gateway is 192.168.45.1.", "192.168.45.1"
                );

            // Same pattern for the DNS server used to resolve server names in post URLs and the
            // SNTP server.
            new ElementConfig
                (TableConfig, 5, "DNS If Static", "Network", "", Unit.None,
                    () => { return minenorMonitoringGlobals.networkConfig.WantedDNS.ToString(); },
                    (value) =>
                    {
                        if (value.CheckIP())
                        {
                            minenorMonitoringGlobals.networkConfig.WantedDNS = value;
                            return SetValueCode.OK;
                        }
                       
                        return SetValueCode.BAD_ARGUMENT;
                    },
                    "The static DNS of the monitoring. This configuration parameter is used to resolve URI and server name. This is not necessary if you are only IP address as target server. The default DNS server is 192.168.45.1.", "192.168.45.1"
                );

            // The getter maps each of the five NetworkMode values to its text. Any other value
            // yields "ERROR".
            new ElementConfig
                (TableConfig, 9, "Ethernet Mode", "Network", "", Unit.None,
                    () =>
                    {
                        switch (minenorMonitoringGlobals.networkConfig.myNetworkMode)
                        {
                            case NetworkConfig.NetworkMode.auto: return "auto";
                            case NetworkConfig.NetworkMode.full_100M: return "full_100M";
                            case NetworkConfig.NetworkMode.full_10M: return "full_10M";
                            case NetworkConfig.NetworkMode.half_100M: return "half_100M";
                            case NetworkConfig.NetworkMode.half_10M: return "half_10M";
                        }

                        return "ERROR";
                    },
                    (value) =>
                    {
                        // Matching is case-insensitive, so "FULL_100M" selects full_100M. Each
                        // branch returns at once, and unmatched text falls through to
                        // BAD_ARGUMENT. The new mode is stored only and not applied here.
                        if (value.ToLower() == "auto")
                        { minenorMonitoringGlobals.networkConfig.myNetworkMode = NetworkConfig.NetworkMode.auto; return SetValueCode.OK; }
                        if (value.ToLower() == "full_100m")
                        { minenorMonitoringGlobals.networkConfig.myNetworkMode = NetworkConfig.NetworkMode.full_100M; return SetValueCode.OK; }
                        if (value.ToLower() == "full_10m")
                        { minenorMonitoringGlobals.networkConfig.myNetworkMode = NetworkConfig.NetworkMode.full_10M; return SetValueCode.OK; }
                        if (value.ToLower() == "half_100m")
                        { minenorMonitoringGlobals.networkConfig.myNetworkMode = NetworkConfig.NetworkMode.half_100M; return SetValueCode.OK; }
                        if (value.ToLower() == "half_10m")
                        { minenorMonitoringGlobals.networkConfig.myNetworkMode = NetworkConfig.NetworkMode.half_10M; return SetValueCode.OK; }
                      
                        return SetValueCode.BAD_ARGUMENT;
                    },
                    SomeEnum.EC_Type.Ethernet_Mode,
                    "The monitoring will try to get an IP with the DHCP protocol if this parameter is set to True. By default, this parameter is set to False.",
                      SomeFunctions.TrueFalseRange(false));


            // The server text is not validated. It is written to the registry and a time update is
            // attempted at once, and the setter returns OK whether or not that server answers.
            new ElementConfig(TableConfig, 11, "SNTP Time Server", "Time", "", SomeEnum.Unit.None,
                    () => { return minenorMonitoringGlobals.time.GetRegistrySNTPServer(); },
                    (value) =>
                    {
                        minenorMonitoringGlobals.time.SetRegistrySNTPServer(value);
                        minenorMonitoringGlobals.time.UpdateTimeFromSNTP();
                        return SetValueCode.OK;
                    },
                    "The address of the server acting as SNTP timer server. If this server is not valid, the monitoring cannot update automatically his time. The default SNTP Time server is 192.168.45.1.",
                        "192.168.45.1");


            // Only names that WriteTimeZoneInRegistryIfNameExist recognises are accepted. The time
            // layer's MustRebootBecauseTimeZoneChanged flag then feeds alarm 11.
            new ElementConfig
                (TableConfig, 14, "Time Zone Name", "Time", "", Unit.None,
                    () => { return minenorMonitoringGlobals.time.GetRegistryTimeZoneName(); },
                    (value) =>
                    {
                        if (!minenorMonitoringGlobals.time.WriteTimeZoneInRegistryIfNameExist(value))
                        return (SetValueCode.BAD_ARGUMENT);

                        return (SetValueCode.OK);
                    },
                    "The Time Zone of the site",
                     "((GMT+01:00) Brussels, Copenhagen, Madrid, Paris)");



            // The setter returns OK whatever TryParseAndWriteBoolean returns, so unparsable text
            // is reported as accepted. The field then holds whatever that helper left in it.
            new ElementConfig
                (TableConfig, 22, "Web Server Security Enabled", "Web Server", "", Unit.None,
                    () => { return minenorMonitoringGlobals.web_security_enabled.ToString(); },
                    (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref minenorMonitoringGlobals.web_security_enabled); return (SetValueCode.OK); },
                    SomeEnum.EC_Type.boolean,
                "This is a True/False parameter used to activate or deactivate the access control to the web server.",
                      SomeFunctions.TrueFalseRange(true));

            // The port must parse within 0 to 65535, otherwise BAD_ARGUMENT is returned before
            // anything changes. An accepted port is stored and the web server is restarted so it
            // listens on the new port at once.
            new ElementConfig
                (TableConfig, 23, "Web Server Port", "Web Server", "", Unit.None,
                    () => { return minenorMonitoringGlobals.webserver.port.ToString(); },
                    (value) =>
                    {
                        uint passwordid = 0;
                        
                        if (!(SomeFunctions.TryParseAndWriteUInt(value, ref passwordid, 0, 65535)))
                           return SetValueCode.BAD_ARGUMENT;

                        minenorMonitoringGlobals.webserver.port = (int)passwordid;

                        if (minenorMonitoringGlobals.webserver != null)
                        {
                            minenorMonitoringGlobals.webserver.Restart();
                            return SetValueCode.OK;
                        }
                        return SetValueCode.BAD_ARGUMENT;
                    },
                "This is an unsigned integer parameter used to configure the port at which the web server is accessible. By default, the port is 80. If you change this port, you must be sure that the traffic is allowed by your switches and routers on this port.",
                        SomeFunctions.Range(0, 65535, 80));

            // The getter shows Digest only for Digest_access and Basic for any other mode.
            new ElementConfig
                (TableConfig, 24, "Web Authentication Method", "Web Server", "", Unit.None,
                    () => { return (Authenticator.theAuthenticationMode == Authenticator.AuthenticationMode.Digest_access ? "Digest access" : "Basic access"); },
                    (value) =>
                    {
                        // The setter compares exactly and case-sensitively: "Basic access" or
                        // "Digest access". A refusal from SetAuthenticationMode becomes
                        // COMMAND_CANCELED rather than BAD_ARGUMENT.
                        if (value == "Basic access")
                        {
                            if (!Authenticator.SetAuthenticationMode(Authenticator.AuthenticationMode.Basic_access))
                                return SetValueCode.COMMAND_CANCELED;

                            return SetValueCode.OK;
                        }
                        if (value == "Digest access")
                        {
                            if (!Authenticator.SetAuthenticationMode(Authenticator.AuthenticationMode.Digest_access))
                                return SetValueCode.COMMAND_CANCELED;
                            return SetValueCode.OK;
                        }

                        return SetValueCode.BAD_ARGUMENT;
                    },
                    SomeEnum.EC_Type.web_authentification,
                "The web access security can be managed with 2 authentication methods: Basic Access or Digest Access. It is recommended to use the secured Digest access if security is an issue for you.",
                    "");


            // The default argument is the current flag at the time the table is built, not a fixed
            // value.
            new ElementConfig
                (TableConfig, 41, "XML Event Posting Activated", "Event Posting", "", Unit.None,
                    () => { return minenorMonitoringGlobals.EventPostActivated.ToString(); },
                    (value) =>
                    {
                        SomeFunctions.TryParseAndWriteBoolean(value, ref minenorMonitoringGlobals.EventPostActivated);
                        return (SetValueCode.OK);
                    },
                    SomeEnum.EC_Type.boolean,
                    "This is a True/False parameter used to activate or deactivate the XML event posting.",
                    SomeFunctions.TrueFalseRange(minenorMonitoringGlobals.EventPostActivated));

            // Period in seconds, limited to 1 to 3600. The setter returns OK even when the parser
            // rejects the value, in which case the stored period depends on that helper.
            new ElementConfig
                (TableConfig, 42, "XML Event Posting Refresh Time", "Event Posting", "", Unit.second,
                    () => { return minenorMonitoringGlobals.waitTicks.period_SendPostEvents_second.ToString(); },
                    (value) => { SomeFunctions.TryParseAndWriteUInt(value, ref minenorMonitoringGlobals.waitTicks.period_SendPostEvents_second, 1, 3600); return (SetValueCode.OK); },
                    "The minimal time in second between to calculation of the XML events to send. By default, this is done every two seconds.", 
                        SomeFunctions.Range(1,3600, minenorMonitoringGlobals.waitTicks.period_SendPostEvents_second));


            // Post timeout in milliseconds, 500 to 20000. It is returned as OK unconditionally
            // like entry 42, and the heartbeat posts in RefreshSlow use the same timeout.
            new ElementConfig
                (TableConfig, 43, "XML Event Posting Timeout", "Event Posting", "", Unit.millisecond,
                    () => { return minenorMonitoringGlobals.PostTimeout.ToString(); },
                    (value) => {
                        SomeFunctions.TryParseAndWriteUInt(value, ref minenorMonitoringGlobals.PostTimeout, 500, 20000); return (SetValueCode.OK); },
                    "The timeout in millisecond when trying to post XML data to a Web Server.", SomeFunctions.Range(500, 20000, minenorMonitoringGlobals.PostTimeout));

            // Also steers the heartbeat in RefreshSlow. When true, the secondary becomes the
            // failover target of a single post. When false, primary and secondary each get their
            // own post.
            new ElementConfig
                (TableConfig, 45, "XML Event Posting To Secondary Only If Primary Failure", "Event Posting", "", Unit.None,
                    () => { return minenorMonitoringGlobals.XMLEventsSecondaryPostOnlyIfPrimaryFailure.ToString(); },
                    (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref minenorMonitoringGlobals.XMLEventsSecondaryPostOnlyIfPrimaryFailure); return (SetValueCode.OK); },
                SomeEnum.EC_Type.boolean,
                "If this parameter is set to true, the events will be sent to secondary only if primary server is not available. If this parameter is set to false, all the events will be sent to primary and secondary server",
                    SomeFunctions.TrueFalseRange(true));





            // The period in minutes is limited to 0 to 2880, which is two days, and 0 disables the
            // heartbeat. On success the timer is rebuilt at once. For example, "1.5" gives a
            // 90-second period counted from this moment.
            new ElementConfig
                (TableConfig, 51, "XML Heartbeat Time", "Heartbeat", "", Unit.minute,
                    () => { return minenorMonitoringGlobals.HeartBeatTimeMinutes.ToString(); },
                    (value) =>
                    {
                        if (SomeFunctions.TryParseAndWriteFloat(value, ref minenorMonitoringGlobals.HeartBeatTimeMinutes,false,0,2880))
                        {
                            Wait_SendHeartbeat = new WaitForTicks(TimeSpan.FromMinutes(minenorMonitoringGlobals.HeartBeatTimeMinutes));
                            return (SetValueCode.OK);
                        }
                        else
                            return (SetValueCode.BAD_ARGUMENT);

                    },
                    "This is the time between 2 XML Post of heartbeat. If set to 0, no hearbeat.",
                    "0-2880");



            // Parsed into a temporary first, so unparsable text returns BAD_ARGUMENT and leaves
            // snmp.Active unchanged. The web and event-posting flags above do not work this way.
            new ElementConfig
                (TableConfig, 61, "SNMP Activated", "SNMP", "", Unit.None,
                    () => { return minenorMonitoringGlobals.snmp.Active.ToString(); },
                    (value) => { bool tmpValueBool = false; if (!SomeFunctions.TryParseAndWriteBoolean(value, ref tmpValueBool)) return (SetValueCode.BAD_ARGUMENT); minenorMonitoringGlobals.snmp.Active = tmpValueBool; return (SetValueCode.OK); },
                SomeEnum.EC_Type.boolean,
                "This is a True/False parameter used to activate or deactivate the SNMP agent.",
                    SomeFunctions.TrueFalseRange(true));


            // Only "V1", "V2c" or "V3" are accepted, with exact case, so "v2c" is rejected.
            new ElementConfig
                (TableConfig, 63, "SNMP Trap Version", "SNMP", "", Unit.None,
                    () => { return minenorMonitoringGlobals.snmp.SNMPVersion; },
                    (value) =>
                    {
                        if ((value == "V1") || (value == "V2c") || (value == "V3"))
                        {
                            minenorMonitoringGlobals.snmp.SNMPVersion = value;
                            return (SetValueCode.OK);
                        }
                        return (SetValueCode.BAD_ARGUMENT);
                    },
                    SomeEnum.EC_Type.snmp_trap_version,
                    "Traps/Notification can be sent with SNMP V1, V2c or V3 format.",
                    "");

            // parsedLevel starts as V1_Community only to satisfy the ref parameter. It is stored
            // only when SecurityLevelFromString succeeds.
            new ElementConfig
                (TableConfig, 64, "SNMP GET Minimum Security Level", "SNMP", "", Unit.None,
                    () => { return SNMP.ToString_SecurityLevel(minenorMonitoringGlobals.snmp.GET_SecurityLevel); },
                    (value) =>
                    {
                        SNMPSecurityLevel parsedLevel = SNMPSecurityLevel.V1_Community;

                        if (minenorMonitoringGlobals.snmp.SecurityLevelFromString(value, ref parsedLevel))
                        {
                            minenorMonitoringGlobals.snmp.GET_SecurityLevel = parsedLevel;
                            return (SetValueCode.OK);
                        }
                        return (SetValueCode.BAD_ARGUMENT);
                    },
                    SomeEnum.EC_Type.snmp_min_security,
                    "4 choices are available: No Authentication, V1 Community, V2c Community or V3.",
                    "");

            // Same parsing as entry 64, but stored as the minimum level for SET requests.
            new ElementConfig
                (TableConfig, 65, "SNMP SET Minimum Security Level", "SNMP", "", Unit.None,
                    () => { return SNMP.ToString_SecurityLevel(minenorMonitoringGlobals.snmp.SET_SecurityLevel); },
                    (value) =>
                    {
                        SNMPSecurityLevel parsedLevel = SNMPSecurityLevel.V1_Community;

                        if (minenorMonitoringGlobals.snmp.SecurityLevelFromString(value, ref parsedLevel))
                        {
                            minenorMonitoringGlobals.snmp.SET_SecurityLevel = parsedLevel;
                            return (SetValueCode.OK);
                        }
                        return (SetValueCode.BAD_ARGUMENT);
                    },
                    SomeEnum.EC_Type.snmp_min_security,
                    "4 choices are available: No Authentication, V1 Community, V2c Community or V3.",
                    "");

            // After a new auth algorithm is stored, RefreshUsers is called so that SNMP v3 users
            // are rebuilt with it.
            new ElementConfig
                (TableConfig, 66, "SNMP V3 Auth Algorithm", "SNMP", "", Unit.None,
                    () => { return SNMP.ToString_SNMPV3AuthAlgo(minenorMonitoringGlobals.snmp.theAuthAlgorithm); },
                    (value) =>
                    {
                        SNMPV3_AuthAlgorithm parsedAlgo = SNMPV3_AuthAlgorithm.MD5;

                        if (minenorMonitoringGlobals.snmp.SNMPV3AuthAlgoFromString(value, ref parsedAlgo))
                        {
                            minenorMonitoringGlobals.snmp.theAuthAlgorithm = parsedAlgo;
                            minenorMonitoringGlobals.snmp.RefreshUsers();

                            return (SetValueCode.OK);
                        }
                        return (SetValueCode.BAD_ARGUMENT);
                    },
                    SomeEnum.EC_Type.snmpV3_auth_algorithm,
                    "3 choices are available: MD5, SHA, Any",
                    "");

            // Same pattern for the privacy algorithm, also followed by RefreshUsers.
            new ElementConfig
                (TableConfig, 67, "SNMP V3 Privacy Algorithm", "SNMP", "", Unit.None,
                    () => { return SNMP.ToString_SNMPV3PrivAlgo(minenorMonitoringGlobals.snmp.thePrivacyAlgorithm); },
                    (value) =>
                    {
                        SNMPV3_PrivacyAlgorithm parsedAlgo = SNMPV3_PrivacyAlgorithm.DES;

                        if (minenorMonitoringGlobals.snmp.SNMPV3PrivAlgoFromString(value, ref parsedAlgo))
                        {
                            minenorMonitoringGlobals.snmp.thePrivacyAlgorithm = parsedAlgo;
                            minenorMonitoringGlobals.snmp.RefreshUsers();
                            
                            return (SetValueCode.OK);
                        }
                        return (SetValueCode.BAD_ARGUMENT);
                    },
                    SomeEnum.EC_Type.snmpV3_enc_algorithm,
                    "3 choices are available: DES, AES, 3DES",
                    "");

            // The getter returns the property named _encrypted, while the setter passes the
            // written text to SetSNMPV3_GlobalEncryptionPassword. Any value is accepted, followed
            // by RefreshUsers.
            new ElementConfig
                (TableConfig, 68, "SNMP V3 Privacy Password", "SNMP", "", Unit.None,
                    () => { return minenorMonitoringGlobals.snmp.SNMPV3_GlobalEncryptionPassword_encrypted; },
                    (value) =>
                    {
                        minenorMonitoringGlobals.snmp.SetSNMPV3_GlobalEncryptionPassword(value);
                        minenorMonitoringGlobals.snmp.RefreshUsers();
                   
                        return (SetValueCode.OK);
                    },
                    "The global SNMP V3 Encryption Password. This one is common for all the users to avoid complexity",
                    "");

            // Any string is stored as the local engine ID without validation or a user refresh.
            new ElementConfig
                (TableConfig, 69, "SNMP V3 Engine ID", "SNMP", "", Unit.None,
                    () => { return minenorMonitoringGlobals.snmp.SNMPV3_LocalEngineID; },
                    (value) =>
                    {
                        minenorMonitoringGlobals.snmp.SNMPV3_LocalEngineID = value;
                        return (SetValueCode.OK);
                    },
                    "The SNMP V3 Local Engine ID string",
                    "");



            // Trap algorithms use their own enum and, unlike entries 66 and 67, do not call
            // RefreshUsers.
            new ElementConfig
                (TableConfig, 72, "SNMP V3 Trap Auth Algorithm", "SNMP", "", Unit.None,
                    () => { return SNMP.ToString_SNMPV3TrapAuthAlgo(minenorMonitoringGlobals.snmp.theTrapAuthAlgorithm); },
                    (value) =>
                    {
                        SNMPV3_TrapAuthAlgorithm parsedAlgo = SNMPV3_TrapAuthAlgorithm.MD5;

                        if (minenorMonitoringGlobals.snmp.SNMPV3TrapAuthAlgoFromString(value, ref parsedAlgo))
                        {
                            minenorMonitoringGlobals.snmp.theTrapAuthAlgorithm = parsedAlgo;

                            return (SetValueCode.OK);
                        }
                        return (SetValueCode.BAD_ARGUMENT);
                    },
                    SomeEnum.EC_Type.snmpV3_authtrap_algorithm,
                    "2 choices are available: MD5, SHA",
                    "");

            // Reuses the privacy-algorithm parser of entry 67 but stores into the trap field.
            new ElementConfig
                (TableConfig, 73, "SNMP V3 Trap Privacy Algorithm", "SNMP", "", Unit.None,
                    () => { return SNMP.ToString_SNMPV3PrivAlgo(minenorMonitoringGlobals.snmp.theTrapPrivacyAlgorithm); },
                    (value) =>
                    {
                        SNMPV3_PrivacyAlgorithm parsedAlgo = SNMPV3_PrivacyAlgorithm.DES;

                        if (minenorMonitoringGlobals.snmp.SNMPV3PrivAlgoFromString(value, ref parsedAlgo))
                        {
                            minenorMonitoringGlobals.snmp.theTrapPrivacyAlgorithm = parsedAlgo;

                            return (SetValueCode.OK);
                        }
                        return (SetValueCode.BAD_ARGUMENT);
                    },
                    SomeEnum.EC_Type.snmpV3_enc_algorithm,
                    "3 choices are available: DES, AES, 3DES",
                    "");

            // The trap user name is stored as given, even when empty.
            new ElementConfig
                (TableConfig, 74, "SNMP V3 Trap Username", "SNMP", "", Unit.None,
                    () => { return minenorMonitoringGlobals.snmp.SNMPV3Trap_Login; },
                    (value) =>
                    {
                        minenorMonitoringGlobals.snmp.SNMPV3Trap_Login = value;

                        return (SetValueCode.OK);
                    },
                    "The SNMP V3 Trap UserName used for all the SNMP V3 traps",
                    "");

            // The getter shows the _Encrypted property, while the setter passes the written text
            // to SetSNMPV3Trap_Password.
            new ElementConfig
                (TableConfig, 75, "SNMP V3 Trap Auth Password", "SNMP", "", Unit.None,
                    () => { return minenorMonitoringGlobals.snmp.SNMPV3Trap_Password_Encrypted; },
                    (value) =>
                    {
                        minenorMonitoringGlobals.snmp.SetSNMPV3Trap_Password(value);

                        return (SetValueCode.OK);
                    },
                    "The SNMP V3 Trap Authentication Password",
                    "");

            // Same pattern for the trap privacy key, through SetSNMPV3Trap_EncryptionKey.
            new ElementConfig
                (TableConfig, 76, "SNMP V3 Trap Privacy Password", "SNMP", "", Unit.None,
                    () => { return minenorMonitoringGlobals.snmp.SNMPV3Trap_EncryptionKey_Encrypted; },
                    (value) =>
                    {
                        minenorMonitoringGlobals.snmp.SetSNMPV3Trap_EncryptionKey(value);

                        return (SetValueCode.OK);
                    },
                    "The SNMP V3 Trap Privacy Password",
                    "");


            // A static flag on ElementConfig, so it affects every configuration entry of every
            // equipment, not only this Site.
            new ElementConfig
                (TableConfig, 81, "Generate Event On Configuration Changes", "General", "", Unit.None,
                    () => { return ElementConfig.LogConfigurationChanges.ToString(); },
                    (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref ElementConfig.LogConfigurationChanges); return (SetValueCode.OK); },
                    SomeEnum.EC_Type.boolean,
                    "This is a True/False parameter used to activate or deactivate the tracking of configuration changes",
                     SomeFunctions.TrueFalseRange(true));

            // The setter delegates to SetAutoSaveDataRecordPeriod, and the value is limited to 0
            // to 366 hours.
            new ElementConfig
                (TableConfig, 82, "Auto Archive Period Data Record", "General", "", Unit.hour,
                    () => { return minenorMonitoringGlobals.AutoArchivePeriodInHour.ToString(); },
                    (value) => { if (!SetAutoSaveDataRecordPeriod(value)) return SetValueCode.BAD_ARGUMENT; else return SetValueCode.OK; },
                    "This is a coma separated list with the required CAN bus node ids", "");




            // The text is parsed by the CANopen layer. Its rejection becomes BAD_ARGUMENT.
            new ElementConfig
                (TableConfig, 91, "Required CAN Bus Node IDs", "System Configuration CANOpen", "", Unit.None,
                    () => { return minenorMonitoringGlobals.cANOpen.GetRequiredNodeIdString(); },
                    (value) => { if (!minenorMonitoringGlobals.cANOpen.SetRequiredNodeIdsFromString(value)) return SetValueCode.BAD_ARGUMENT; else return SetValueCode.OK; },
                    "This is a coma separated list with the required CAN bus node ids",
                     "");

            // The text is a range such as "1-80" and is parsed by
            // SetRectifierNodeIdRangeFromString.
            new ElementConfig
                (TableConfig, 92, "Rectifiers LSS CAN id range", "System Configuration CANOpen", "", Unit.None,
                    () => { return minenorMonitoringGlobals.cANOpen.GetRectifierNodeIdRangeString(); },
                    (value) => { if (!minenorMonitoringGlobals.cANOpen.SetRectifierNodeIdRangeFromString(value)) return SetValueCode.BAD_ARGUMENT; else return SetValueCode.OK; },
                    "By default 1-80, means up to 80 rectifiers with CAN Id 1 to 80. To support up to 100 rectifiers, change it to 1-100.",
                     "");

            // LoadFromString checks the definition against LSS_MASTER.lss_SupportedDevices.
            // RefreshSlow then calls CheckIfNewEquipmentToCreate on this definition.
            new ElementConfig
                (TableConfig, 93, "System Nodes Definition", "System Configuration CANOpen", "", Unit.None,
                    () => { return mySystemDefinition.GetConfig(); },
                    (value) => { if (!mySystemDefinition.LoadFromString(value, LSS_MASTER.lss_SupportedDevices)) return SetValueCode.BAD_ARGUMENT; else return SetValueCode.OK; },
                    "dc3(30-100)",
                     "");

            // Round-trips the LSS master's saved-device list as a string, so it can be stored with
            // the rest of the configuration.
            new ElementConfig
                (TableConfig, 95, "LSS CANOpen Saved Configuration", "System Configuration CANOpen", "", Unit.None,
                    () => { return minenorMonitoringGlobals.cANOpen.LLSMaster.GetStringOfSavedLssDevices(); },
                    (value) => { if (!minenorMonitoringGlobals.cANOpen.LLSMaster.LoadSavedLssDevicesFromString(value)) return SetValueCode.BAD_ARGUMENT; else return SetValueCode.OK; },
                    "", "");



            // Entries 101 to 106 address authenticator slots 0 to 5, with slot 0 for the
            // administrator. The getter is static on Authenticator while the setter goes through
            // the globals' instance. Every write returns OK, and its handling is left to
            // UpdateFromConfig.
            new ElementConfig
                (TableConfig, 101, "Administrator Login:Password", "Users", "", Unit.None,
                    () => { return Authenticator.GetStringLogPassword(0); },
                    (value) =>
                    {
                        minenorMonitoringGlobals.authenticator.UpdateFromConfig(0, value);
                        return (SetValueCode.OK);
                    },
                    "This is the login and the password of the administrator. It is saved with a special syntax. First the login in clear, followed of 2 points, followed of the MD5 hashed password. If you change the login:password by entering a non hashed password, this last is automatically hashed.",
                    "(admin:minenor)");

            new ElementConfig
                (TableConfig, 102, "User 1 Login:Password", "Users", "", Unit.None,
                    () => { return Authenticator.GetStringLogPassword(1); },
                    (value) =>
                    {
                        minenorMonitoringGlobals.authenticator.UpdateFromConfig(1, value);
                        return (SetValueCode.OK);
                    },
                    "This is the login and the password of the user number 1.",
                    "(user1:minenor)");

            new ElementConfig
                (TableConfig, 103, "User 2 Login:Password", "Users", "", Unit.None,
                    () => { return Authenticator.GetStringLogPassword(2); },
                    (value) =>
                    {
                        minenorMonitoringGlobals.authenticator.UpdateFromConfig(2, value);
                        return (SetValueCode.OK);
                    },
                    "This is the login and the password of the user number 2.",
                    "(user2:minenor)");

            new ElementConfig
                (TableConfig, 104, "User 3 Login:Password", "Users", "", Unit.None,
                    () => { return Authenticator.GetStringLogPassword(3); },
                    (value) =>
                    {
                        minenorMonitoringGlobals.authenticator.UpdateFromConfig(3, value);
                        return (SetValueCode.OK);
                    },
                    "This is the login and the password of the user number 3.",
                    "(user3:minenor)");

            new ElementConfig
                (TableConfig, 105, "User 4 Login:Password", "Users", "", Unit.None,
                    () => { return Authenticator.GetStringLogPassword(4); },
                    (value) =>
                    {
                        minenorMonitoringGlobals.authenticator.UpdateFromConfig(4, value);
                        return (SetValueCode.OK);
                    },
                    "This is the login and the password of the user number 4.",
                    "(user4:minenor)");
            new ElementConfig
                (TableConfig, 106, "User 5 Login:Password", "Users", "", Unit.None,
                    () => { return Authenticator.GetStringLogPassword(5); },
                    (value) =>
                    {
                        minenorMonitoringGlobals.authenticator.UpdateFromConfig(5, value);
                        return (SetValueCode.OK);
                    },
                    "This is the login and the password of the user number 5.",
                    "(user5:minenor)");

            // Only a false result from UpdateRS485Configuration is rejected. An empty string
            // returns OK and keeps the previous configuration.
            new ElementConfig
                (TableConfig, 210, "RS485 Extensions configuration", "Extensions", "", Unit.None,
                    () => { return RS485_extensions_config; },
                    (value) =>
                    {
                        if (!UpdateRS485Configuration(value))
                        return (SetValueCode.BAD_ARGUMENT);

                        return (SetValueCode.OK);
                    },
                    "The configuration string for RS485 Extensions",
                     "PM9C(1)", LicOptions.Asset);





            // The standard entries shared by all equipment are added after the site-specific ones.
            AddStandardEquipmentConfig();
        }

        /// <summary>
        /// Accepts 0 to 366 hours. For example, "24" stores 24, while "400" or non-numeric text
        /// returns false and leaves AutoArchivePeriodInHour unchanged.
        /// </summary>
        public bool SetAutoSaveDataRecordPeriod(string text)
        {
            uint theValue = 0;
            if (SomeFunctions.TryParseAndWriteUInt(text, ref theValue, 0, 366))
            {
                // The cast to int is exact here because the parser has already limited the value
                // to 366.
                minenorMonitoringGlobals.AutoArchivePeriodInHour = (int)theValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Control setters return COMMAND_EXECUTING when the action goes on after the call returns,
        /// such as a reboot or a background job. They return COMMAND_EXECUTED when it finished
        /// inside the call.
        /// </summary>
        public override void InitTableControl()
        {
            // The written value is ignored, so any value triggers the reboot, not only '1'.
            // Records are saved first.
            new ElementControl
                (TableControl, 1, "Reboot Monitoring", "Comp@s", "",
                    (value) => { RebootMinenor(true); return (SetValueCode.COMMAND_EXECUTING); }, "Writing a '1' to this control element will reboot the monitoring.", false, null
               );

            // The configuration is saved before RebootMinenor(true) is called.
            new ElementControl
                (TableControl, 2, "Save Configuration And Reboot Monitoring", "Comp@s", "",
                    (value) => { SaveConfigAndRebootMinenor(); return (SetValueCode.COMMAND_EXECUTING); }, "Writing a '1' to this control element will first save the actual configuration and will reboot the monitoring after.", false, null);

            // Same as entry 1 but skips the records save. Events are still saved.
            new ElementControl
                (TableControl, 3, "Reboot Monitoring Without Saving Records", "Comp@s", "",
                    (value) => { RebootMinenor(false); return (SetValueCode.COMMAND_EXECUTING); }, "Writing a '1' to this control element will reboot the monitoring without saving records", false, null
               );

     
            // Applies the Wanted* network values set through config entries 1 to 9.
            new ElementControl
                (TableControl, 6, "Apply LAN Configuration", "Comp@s", "",
                    (value) => { minenorMonitoringGlobals.networkConfig.ApplyChanges(); return (SetValueCode.COMMAND_EXECUTING); }, "Writing a '1' to this control element will reconfigure the ethernet according to the Network Configuration. If you change the IP address in the config table without using this command after, the configuration is not applied.", false, null);

            


            // Starts an SNTP update with the server stored by config entry 11.
            new ElementControl
                (TableControl, 11, "Force SNTP Time Refresh", "Time", "",
                    (value) => { minenorMonitoringGlobals.time.UpdateTimeFromSNTP(); return (SetValueCode.COMMAND_EXECUTING); }, "Writing a '1' to this control element will force the monitoring to try to refresh his time with the configured SNTP Time Server.", false, null);

            // The value must be in the sortable form the getter returns, for example
            // 2007-11-19T13:02:34. A parse failure gives BAD_ARGUMENT.
            new ElementControl
                (TableControl, 12, "Set Local Time", "Time", "",
                    (value) => { if (!minenorMonitoringGlobals.time.SetLocalTimeFromString(value)) return (SetValueCode.BAD_ARGUMENT); return (SetValueCode.COMMAND_EXECUTED); }, "Writing a date and time to this control element allows to manually change the local time of the monitoring. The syntax of the date and the time is: 2007-11-19T13:02:34", true, () => { return (DateTime.Now.ToString("s")); });

            // Same as entry 12 but interpreted as UTC.
            new ElementControl
                (TableControl, 13, "Set UTC Time", "Time", "",
                    (value) => { if (!minenorMonitoringGlobals.time.SetUTCTimeFromString(value)) return (SetValueCode.BAD_ARGUMENT); return (SetValueCode.COMMAND_EXECUTED); }, "Writing a date and time to this control element allows to manually change the UTC time of the monitoring. The syntax of the date and the time is: 2007-11-19T13:02:34", true, () => { return (DateTime.UtcNow.ToString("s")); });

            // Runs ResetUptime, which moves the uptime start to the current UTC time.
            new ElementControl
                (TableControl, 14, "Reset Uptime", "Time", "",
                    (value) => { ResetUptime(); return (SetValueCode.COMMAND_EXECUTED); }, "Writing a '1' to this control element will reset the uptime of the monitoring.", false, null);
            

            // Runs SaveConfig. It reports COMMAND_EXECUTED even when saving fails, since
            // SaveConfig's result is not checked here; the outcome appears only as an event.
            new ElementControl
                (TableControl, 21, "Save XML User Configuration", "Save", "",
                    (value) => { SaveConfig(); return (SetValueCode.COMMAND_EXECUTED); }, "	Writing a '1' to this control element will save all the configuration of all the connected equipment in a XML format. This file is read when the monitoring is starting in order to configure the monitoring. This file is also accessible trough the FTP server or can be downloaded trough the web interface.", false, null);

            // Unlike entry 21, the result of SaveEvents is mapped to COMMAND_ERROR on failure.
            new ElementControl
                (TableControl, 31, "Save Events", "Save", "",
                    (value) => { if (!SaveEvents()) return (SetValueCode.COMMAND_ERROR); return (SetValueCode.COMMAND_EXECUTED); }, "Writing a '1' to this control element will force the monitoring to save all the events. This is useful if you want to unpower the Comp@s monitoring.", false, null);

            // Same pattern for the data records, through SaveRecords.
            new ElementControl
                (TableControl, 33, "Save Data Records", "Save", "",
                    (value) => { if (!SaveRecords()) return (SetValueCode.COMMAND_ERROR); return (SetValueCode.COMMAND_EXECUTED); }, "Writing a '1' to this control element will force the monitoring to save all the data records. This is useful if you want to unpower the Comp@s monitoring. This function is called automatically everyday.", false, null);

            // Writes the per-equipment CSV files of SaveCSVRecords and reports COMMAND_ERROR if
            // any write throws.
            new ElementControl
                (TableControl, 34, "Export Data Records in CSV", "Save", "",
                    (value) => { if (!SaveCSVRecords()) return (SetValueCode.COMMAND_ERROR); return (SetValueCode.COMMAND_EXECUTED); }, "Writing a '1' to this control element will force the monitoring to save all the CVS records files. The CSV files are stored in the records folder.", false, null);

            // Same pattern through ArchiveRecords.
            new ElementControl
                (TableControl, 35, "Archive Data Records", "Save", "",
                    (value) => { if (!ArchiveRecords()) return (SetValueCode.COMMAND_ERROR); return (SetValueCode.COMMAND_EXECUTED); }, "Writing a '1' to this control element will force the monitoring to save all the data records. This is useful if you want to unpower the Comp@s monitoring. This function is called automatically everyday.", false, null);



            // Registered only if the emulator mode is set when the table is built. On a real
            // device, index 40 does not exist.
            if (MinenorStaticVars.mode_emulator)
            {
                new ElementControl
                    (TableControl, 40, "Emulate Records", "", "",
                        (value) => { EmulateRecords(); return (SetValueCode.COMMAND_EXECUTED); }, "", false, null);
            }



         

            // Reloads the translation dictionary.
            new ElementControl
                (TableControl, 41, "Reload Translations", "Translation", "",
                    (value) => { CStr.LoadDico(); return (SetValueCode.COMMAND_EXECUTED); }, "Writing a '1' to this control element will reload all the csv translation files");


            // Reloads the license file.
            new ElementControl
                (TableControl, 51, "Reload License", "License", "",
                    (value) => { minenorMonitoringGlobals.myLicense.UpdateLicence(); return (SetValueCode.COMMAND_EXECUTED); }, "Writing a '1' to this control element will reload the license file");

            // The value is a node id parsed by the CANopen layer. An unparsable or unknown id
            // gives COMMAND_ERROR.
            new ElementControl
                (TableControl, 81, "Reset CAN Bus Node", "CAN Bus", "",
                    (value) => { if (!minenorMonitoringGlobals.cANOpen.ResetNodeFromString(value)) return (SetValueCode.COMMAND_ERROR); return (SetValueCode.COMMAND_EXECUTING); },
                    "Writing a valid CAN bus node id to this control element will reset the correspondent device.", true, () => { return ("1"); });

            // Entries 82 to 84 ignore the written value and call the matching LSS master action.
            new ElementControl(TableControl, 82, "Save CANOpen LSS Configuration", "CAN Bus", "",
                (value) => { minenorMonitoringGlobals.cANOpen.LLSMaster.SaveLssActualConfig(); return (SetValueCode.COMMAND_EXECUTED); }, "", false, () => { return ("1"); });

            new ElementControl(TableControl, 83, "Start New Inventory", "CAN Bus", "",
                (value) => { minenorMonitoringGlobals.cANOpen.LLSMaster.StartNewInventory(); return (SetValueCode.COMMAND_EXECUTED); }, "", false, () => { return ("1"); });

            new ElementControl(TableControl, 84, "Remove Missing Devices", "CAN Bus", "",
               (value) => { minenorMonitoringGlobals.cANOpen.LLSMaster.RemoveMissingLSSDevices(); return (SetValueCode.COMMAND_EXECUTED); }, "", false, () => { return ("1"); });


            // The bootloader parses "nodeid,filename" itself and returns its own SetValueCode,
            // which is passed straight through.
            new ElementControl
                (TableControl, 91, "Upgrade Node Firmware", "CAN Bus", "",
                    (value) => { return (minenorMonitoringGlobals.bootloader.StartBootloadFromString(value)); }, "This control element is used to start the firmware upgrade of a CAN bus Node. You need to upload first the firmware trough ftp in the /user/firmware path. Then you need to write the id number of the CAN Node, followed by a coma, followed by the file name. Example : '101,SOFT_0000030_01.txt'.", true, () => { return ("0,filename"); });

            new ElementControl
                (TableControl, 92, "Cancel Firmware Upgrade", "CAN Bus", "",
                    (value) => { minenorMonitoringGlobals.bootloader.CancelBootloading(); return (SetValueCode.COMMAND_EXECUTED); }, "This control element is used to cancel the runiing firmware upgrade of a CAN bus Node.");

            // The value is a file name in the firmware folder, or the special text "clear
            // registry". See UpdateOS.
            new ElementControl
                (TableControl, 103, "Flash Binary", "Comp@s Advanced Function", "",
                    (value) => {return ( UpdateOS(value)); }, "This control element is used to start a binary flash update. You need to upload first the firmware trough ftp in the /user/firmware path.", true, () => { return (""); });



            // The value is comma-separated: url, then optional destination name, user name and
            // password. A comma inside any field shifts every later field by one.
            new ElementControl
                (TableControl, 110, "Download File From Url", "Comp@s Advanced Function", "",
                    (value) =>
                    {
                        HttpFileDownloader downloader = new HttpFileDownloader(minenorMonitoringGlobals);

                        string[] items = value.Split(',');
                    
                        // For an empty value the url is not set here, and the code below reads
                        // whatever url the downloader already has.
                        if (value.Length > 0)
                            downloader.url = items[0];

                        if (items.Length > 1)
                            downloader.destination_file_name = items[1];
                        else
                        {
                            // Without a destination name, the last '/' segment of the url is used,
                            // but only if the split gives more than two parts. A url made of a
                            // scheme and a host alone splits into three parts, so the host name
                            // becomes the file name.
                            string[] split1 = downloader.url.Split('/');

                            if (split1.Length>2)
                            downloader.destination_file_name = split1[split1.Length- 1];

                        }

                        if (items.Length > 2)
                            downloader.username = items[2];

                        if (items.Length > 3)
                            downloader.password = items[3];

                        // Makes the downloader log its progress as events, since this setter
                        // returns before the download ends.
                        downloader.logInEvents = true;


                        // The download runs on its own thread. A refusal to start is reported as
                        // BAD_ARGUMENT.
                        if (downloader.StartDownloadInThread())
                            return (SetValueCode.COMMAND_EXECUTING);

                        

                        return SetValueCode.BAD_ARGUMENT;
                    }, "This control element is used to download a file wiht HTTP get, the argument is an url. The file is saved in the upload folder", true, () => { return (""); });



            new ElementControl
                (TableControl, 111, "Delete User Uploaded File", "Comp@s Advanced Function", "",
                    (value) =>
                    {
                        try
                        {
                            string path = "user\\upload";

                            string[] parsedArgs = value.Split(',');
                            if (parsedArgs.Length > 1)
                            {
                                if (parsedArgs[1] == "user")
                                    path = "user";

                                else if (parsedArgs[1] == "user-upload")
                                    path = "user\\upload";

                                else if (parsedArgs[1] == "user-firmware")
                                    path = "user\\firmware";
                                else
                                    return SetValueCode.COMMAND_ERROR;

                                value = parsedArgs[0];
                            }


                            // On the device the folder sits under FlashPath. In emulator mode the
                            // relative path is used as is.
                            string pathFinal = MinenorStaticVars.FlashPath + "\\" + path;

                            if (MinenorStaticVars.mode_emulator)
                            {
                                pathFinal = path;
                            }

                            // Rejects any name whose file-name part differs from the whole, i.e.
                            // one carrying a directory component. The file must sit directly in
                            // the chosen folder.
                            if (Path.GetFileName(value) != value)
                                return SetValueCode.COMMAND_ERROR;

                            // A missing file gives COMMAND_ERROR rather than success.
                            if (File.Exists(pathFinal + "\\" + value))
                            {
                                File.Delete(pathFinal + "\\" + value);
                            }
                            else
                                return SetValueCode.COMMAND_ERROR;



                            return (SetValueCode.COMMAND_EXECUTED);
                        }
                        catch (Exception)
                        {
                            return (SetValueCode.COMMAND_ERROR);
                        }
                    }, "This control element is used to delete a file in the user-upload folder. This is riskless as these files are not used, they are temporary files. ", true, () => { return (""); });



            new ElementControl
                (TableControl, 112, "Move User Uploaded File", "Comp@s Advanced Function", "",
                    (value) =>
                    {
                        try
                        {
                            string[] parsedArgs = value.Split(',');
                            string filenameSource = "";
                            string pathSource = "user\\upload";
                            string pathDest = "";
                            string filenameDest = "";
 
                            if (parsedArgs.Length!=3)
                                return (SetValueCode.BAD_ARGUMENT);


                            filenameSource = parsedArgs[0];
                            pathDest = parsedArgs[1].Replace("-", "\\");
                            filenameDest = parsedArgs[2];

                            // Both names must be plain file names and the folder must not contain
                            // "..". Any violation gives BAD_ARGUMENT.
                            if (Path.GetFileName(filenameSource) != filenameSource || Path.GetFileName(filenameDest) != filenameDest || pathDest.Contains(".."))
                                return (SetValueCode.BAD_ARGUMENT);


                            

                            // Only on the device are both paths prefixed with FlashPath. The
                            // emulator works relative to its current directory.
                            if (!MinenorStaticVars.mode_emulator)
                            {
                                pathDest = MinenorStaticVars.FlashPath + "\\" + pathDest;
                                pathSource = MinenorStaticVars.FlashPath + "\\" + pathSource;
                            }


                            // The destination folder has to exist already, because nothing here
                            // creates it.
                            if (File.Exists(pathSource + "\\" + filenameSource) && (Directory.Exists(pathDest)))
                            {
                                
                                // Copy with overwrite, then delete. If the delete throws, the
                                // catch returns COMMAND_ERROR while the copy already exists.
                                File.Copy(pathSource + "\\" + filenameSource, pathDest + "\\" + filenameDest, true);
                                File.Delete(pathSource + "\\" + filenameSource);
                            }
                            else
                                return SetValueCode.COMMAND_ERROR;



                            return (SetValueCode.COMMAND_EXECUTED);
                        }
                        catch (Exception)
                        {
                            return (SetValueCode.COMMAND_ERROR);
                        }
                    }, "This control element is used to copy a file from the user-upload folder to another one. Be aware of what your are doing !", true, () => { return (""); });

            // The value is a file name in the upload folder. The archive is extracted into that
            // same folder, and the result of Compression.ExtractZipFile decides between EXECUTED
            // and ERROR.
            new ElementControl
                (TableControl, 113, "Extract Zip File in user-upload", "Comp@s Advanced Function", "",
                    (value) =>
                    {
                        try
                        {
                            string path = MinenorStaticVars.FlashPath + "\\user\\upload";

                            if (MinenorStaticVars.mode_emulator)
                            {
                                path = "user\\upload";
                            }

                            if (File.Exists(path + "\\" + value))
                            {
                                if (Compression.ExtractZipFile(path + "\\" + value,path))
                                return (SetValueCode.COMMAND_EXECUTED);

                                else
                                return (SetValueCode.COMMAND_ERROR);
                            }
                            else
                                return SetValueCode.COMMAND_ERROR;



                        }
                        catch (Exception)
                        {
                            return (SetValueCode.COMMAND_ERROR);
                        }
                    }, "This control element is used to delete a file in the user-upload folder. This is riskless as these files are not used, they are temporary files. ", true, () => { return (""); });





            // The standard control entries shared by all equipment are added last.
            AddStandardEquipmentControl();
        }

        /// <summary>
        /// Two modes. "clear registry", in any letter case, runs update.exe /cu. Anything else must
        /// be a name ending in ".bin", matched case-sensitively, of a file in user\firmware that is
        /// flashed on a background thread. OK means only that the thread was started, and the
        /// outcome is reported through events.
        /// </summary>
        public SetValueCode UpdateOS(string filename)
        {
            if (filename.ToUpper() == "CLEAR REGISTRY")
            {
                Process process = new Process();
                try
                {
                    process.StartInfo.FileName = @"\windows\update.exe";
                    process.StartInfo.Arguments = "/cu";

                    // The event and Must_reboot are set before Start, so they remain even when
                    // Start throws and COMMAND_ERROR is returned.
                    AddEvent(new ElementEvent(GetUniqueEventID(), "Registry Cleared : Restart Required"));
                    Must_reboot = true;

                    process.Start();
                }
                catch
                {
                    return (SetValueCode.COMMAND_ERROR);
                }

                return (SetValueCode.COMMAND_EXECUTED);
            }



            // A name such as "os.BIN" fails this test and returns BAD_ARGUMENT.
            if (filename.EndsWith(".bin") == false)
                return (SetValueCode.BAD_ARGUMENT);


            string minenorFilename = "";

            // Flashing is refused in emulator mode with COMMAND_CANCELED before any field is
            // touched.
            if (!MinenorStaticVars.mode_emulator)
                minenorFilename = MinenorStaticVars.FlashPath + "\\user\\firmware\\" + filename;

            else
                return (SetValueCode.COMMAND_CANCELED);

            // Both fields are stored before the existence check, which ThreadUpdateOS repeats when
            // it starts.
            file_os_to_udpate = minenorFilename;
            filename_os_to_update = filename;

            if (!File.Exists(minenorFilename))
                return (SetValueCode.BAD_ARGUMENT);

            // The flash runs on a new normal-priority thread so that the control call returns at
            // once. ThreadUpdateOS reads the two fields set just above.
            ThreadStart ts = ThreadUpdateOS;
            new Thread(ts) { Priority = ThreadPriority.Normal }.Start();

            return (SetValueCode.OK);
            
        }

        /// <summary>
        /// Runs update.exe /u with the quoted path and blocks until it exits. Exit code 1 is the
        /// only code handled as success. It then starts /cu without waiting, logs success and tries
        /// to delete the binary. Any other exit code, or an exception, logs "Binary Flash Error".
        /// </summary>
        public void ThreadUpdateOS()
        {
            if (!File.Exists(file_os_to_udpate))
            return;

            Process process = new Process();
            try
            {
            
                    process.StartInfo.FileName = "\\windows\\update.exe";
                    // The path is wrapped in quotes so that a path containing spaces stays one
                    // argument.
                    process.StartInfo.Arguments = "/u \"" + file_os_to_udpate + "\"";

                    AddEvent(new ElementEvent(GetUniqueEventID(), "Binary Flash Started : " + filename_os_to_update));
                    Must_reboot = true;

                    process.Start();
                    process.WaitForExit();
                    // Only the exit code 1 branch clears the registry and deletes the binary.
                    // After a failure the file stays in the firmware folder.
                    if (process.ExitCode == 1)
                    {
                        process = new Process();
                        process.StartInfo.FileName = @"\windows\update.exe";
                        process.StartInfo.Arguments = "/cu";

                        process.Start();
                        AddEvent(new ElementEvent(GetUniqueEventID(), "Binary Flash Success : " + filename_os_to_update));

                        // A failed delete only produces its own event; the flash is still counted
                        // as a success.
                        try
                        {
                            File.Delete(file_os_to_udpate);
                            AddEvent(new ElementEvent(GetUniqueEventID(), "Binary File deleted : " + filename_os_to_update));
                        }
                        catch
                        {
                            AddEvent(new ElementEvent(GetUniqueEventID(), "Binary File could not be deleted : " + filename_os_to_update));
                        }
                    }
                    else
                    {
                        AddEvent(new ElementEvent(GetUniqueEventID(), "Binary Flash Error"));
                    }


            }
            catch
            {
                AddEvent(new ElementEvent(GetUniqueEventID(), "Binary Flash Error"));
            }
        }


        /// <summary>
        /// Chooses a generator for every data record by the related data's name. Names starting
        /// "Energy Meter" and ending "Counter Value" get a counter, names starting "Bus Voltage" a
        /// voltage curve, and every other record a sine wave.
        /// </summary>
        public void EmulateRecords()
        {
            foreach (ElementDataRecord edr in minenorMonitoringGlobals.elementDataRecords)
            {
                if (edr.relatedData.name.StartsWith("Energy Meter") && (edr.relatedData.name.EndsWith("Counter Value") ))
                    edr.EmulateEnergyMeterCounter();
                else if (edr.relatedData.name.StartsWith("Bus Voltage"))
                    edr.EmulateBusVoltage();
                else
                    edr.EmulateSinus();

                // Called after each emulated step to keep the record's emulated queue within its
                // size limit.
                edr.CheckEmulatedQueueSize();


            }
        }


        /// <summary>
        /// Periodic work in a fixed order: memory measurement, equipment creation from the system
        /// definition, a non-recursive refresh, and finally the heartbeat, which the early return
        /// may skip.
        /// </summary>
        public override void RefreshSlow()
        {
            // GetTotalMemory returns a long, so the division is integer division before the
            // conversion to float. For example, 2,500,999 bytes becomes 2500.
            MemoryUsedByMinenorInKo = GC.GetTotalMemory(false) / 1000;//convert to octet then kio =1000octets
            mySystemDefinition.CheckIfNewEquipmentToCreate();

            RefreshSubElements(false);// No need in recursive as it's used only by the root equipment Site

            // With heartbeats disabled, the failure flag is forced to false so that alarm 21
            // cannot stay active.
            if (minenorMonitoringGlobals.HeartBeatTimeMinutes==0)
            { HearBeatPostFailure = false; return; }

            // The timer is replaced before the post is queued, so the next heartbeat is due one
            // period after this one however long the post takes.
            if ((minenorMonitoringGlobals.HeartBeatTimeMinutes != 0) && (Wait_SendHeartbeat.TimeIsUp))
            {
                Wait_SendHeartbeat = new WaitForTicks(TimeSpan.FromMinutes(minenorMonitoringGlobals.HeartBeatTimeMinutes));
                XmlDocument doc = new XmlDocument();


                // The heartbeat payload is the site's standard XML node, built with every boolean
                // flag false and both numeric arguments 0, then wrapped by AddParentNodes.
                XmlElement myNodeHeartBeat = GetXMLStandardNode("", doc, 0,false,false,false,false,false,false,false,false,0,0, false,false);
                XmlElement resultNode = AddParentNodes(myNodeHeartBeat, doc);

                doc.AppendChild(resultNode);

                // null means the first post has no failover target. With the only-if-failure
                // setting, the secondary URL becomes that failover and the second post below is
                // skipped.
                string primary_failover_url = null;//in default try to post to all primary and failover url

                if (minenorMonitoringGlobals.XMLEventsSecondaryPostOnlyIfPrimaryFailure)
                    primary_failover_url = PostTargetURLSecondary;

                //Post to primary. PostToFailover if primary fail
                minenorMonitoringGlobals.postClient.AskToPost(new PostInfo(
                    PostTargetURLPrimary
                    , PostLoginPrimary
                    , PostPasswordPrimary
                    , ConvertXmlDocumentToByte(doc)
                    , minenorMonitoringGlobals.PostTimeout
                    , (value) => 
                        {
                            // Both callbacks write the same flag. With two independent posts,
                            // whichever completes last decides the state of alarm 21.
                            if (value == PostStatus.ok)
                            {
                                HearBeatPostFailure = false; 
                            }
                            else
                            {
                                HearBeatPostFailure = true;
                            }
                                
                        }
                        , primary_failover_url, PostLoginSecondary, PostPasswordSecondary, minenorMonitoringGlobals.PostTimeout));
                
                //To also post to secondary Xml Events
                if (!minenorMonitoringGlobals.XMLEventsSecondaryPostOnlyIfPrimaryFailure)//if not only post to secodary if primary fail
                    minenorMonitoringGlobals.postClient.AskToPost(new PostInfo(PostTargetURLSecondary, PostLoginSecondary, PostPasswordSecondary,
                ConvertXmlDocumentToByte(doc), minenorMonitoringGlobals.PostTimeout, (value) =>
                    {
                        if (value == PostStatus.ok)
                            HearBeatPostFailure = false;
                        else
                            HearBeatPostFailure = true;
                    }));
            }
        }
        /// <summary>
        /// Evaluates every alarm that has an activation rule. An exception from a rule is logged
        /// and leaves that alarm as it was. The site's severity type and level start as the highest
        /// of its own table and are raised to any higher value from a child whose status is alarms.
        /// The site is in alarms exactly when the resulting type is not none.
        /// </summary>
        public override void UpdateAlarmTableAndStatus()
        {
            foreach (ElementAlarm ea in TableAlarm)
            {
                if (ea.myActivationRules != null)
                    try
                    {
                        DecideOfAlarmState(ea.myActivationRules.Invoke(), ea);
                    }
                    catch (Exception Exc)
                    {
                        minenorMonitoringGlobals.debug.AddToList_Exceptions(Exc);
                    }
            }

            // The site's own table sets the starting values before any child is considered.
            myAlarmSeverityType = Alarms.GetHighestAlarmSeverityType(TableAlarm);
            myAlarmSeverityLevel = Alarms.GetHighestAlarmSeverityLevel(TableAlarm);

            // Only direct children in ListOfSubEquipment are inspected. Deeper levels count only
            // through the values their parent has already computed.
            foreach (Equipment equip in ListOfSubEquipment)
            {
                //pick up highest alarm state of all the children
                if (equip.myStatus == Status.alarms)
                {
                    // The > comparisons rely on the order in which the severity enum members are
                    // declared.
                    if (equip.myAlarmSeverityType > myAlarmSeverityType)
                        myAlarmSeverityType = equip.myAlarmSeverityType;

                    if (equip.myAlarmSeverityLevel > myAlarmSeverityLevel)
                        myAlarmSeverityLevel = equip.myAlarmSeverityLevel;

                }
            }

            if (myAlarmSeverityType != severity_type.none)
            {
                myStatus = Status.alarms;
            }
            else
            {
                myStatus = Status.normal;
            }
        }

        /// <summary>
        /// Builds the status byte: 2 for a major or critical alarm, 4 for a minor one and 0
        /// otherwise. Each non-emulator call alternates between adding 1 and not, so with a minor
        /// alarm successive calls send 5, 4, 5, 4. In emulator mode nothing is sent and the toggle
        /// does not change.
        /// </summary>
        public void SetLedAndStatus()
        {
            //get the highest status between the site and any subequipmnt
            //the is a major or critical alarm, turn red. Green blinking is only for minor alarms
            byte value = 0;

            if ((myAlarmSeverityType == severity_type.major) || (myAlarmSeverityType == severity_type.critical))
                value += 2;
            else
                if (myAlarmSeverityType == severity_type.minor)
                    value += 4;

            if (!MinenorStaticVars.mode_emulator)
            {
                if (lastValueStatus == true)
                {
                    CANDriver.SetMajorMinorStatus((byte)(value + 1));
                    lastValueStatus = false;
                }
                else
                {

                    CANDriver.SetMajorMinorStatus(value);
                    lastValueStatus = true;
                }
            }
        }




        /// <summary>
        /// Saves events, optionally saves records, sends CMD_ResetMinenor to DC system 1 if that
        /// system exists, then hard-resets the device. In emulator mode the reset is skipped, so
        /// only the saves and the DC command happen. The DC system is reached through the global
        /// site reference, not through this instance.
        /// </summary>
        public void RebootMinenor(bool saveRecords)
        {
            SaveEvents();

            if (saveRecords)
                minenorMonitoringGlobals.xMLGenerator.SaveRecords("", false);

            if (minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems.ContainsKey(1))
                minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].CMD_ResetMinenor();


            // The hard reset comes last because nothing after it runs on the device.
            if (!MinenorStaticVars.mode_emulator)
            {
                WINCE_API.HardReset();
            }
        }



        /// <summary>
        /// The configuration is saved before the reboot, and records are saved as part of
        /// RebootMinenor(true).
        /// </summary>
        public void SaveConfigAndRebootMinenor()
        {
            SaveConfig();

            RebootMinenor(true);
        }


        /// <summary>
        /// Writes the stream's whole content to FileName. FileMode.Create creates the file or
        /// truncates an existing one.
        /// </summary>
        public void SaveMemoryStream(System.IO.MemoryStream ms, string FileName)
        {
            byte[] myArray;
            myArray = ms.ToArray();

            //open the file
            FileStream Ok =
                new FileStream(FileName,
                FileMode.Create);

            //write the content
            Ok.Write(myArray, 0, myArray.Length);

            //flush and close the file
            Ok.Flush();
            Ok.Close();
        }


        /// <summary>
        /// Wraps the XML generator's configuration save and records an event for either outcome.
        /// Its result is also returned to the caller.
        /// </summary>
        public bool SaveConfig()
        {

            if (minenorMonitoringGlobals.xMLGenerator.SaveConfiguration())
            {

                AddEvent(new ElementEvent(GetUniqueEventID(), "Configuration Saved"));
                return true;
            }
            else
            {
                AddEvent(new ElementEvent(GetUniqueEventID(), "Error While Saving Configuration"));
                return false;
            }

        }

        /// <summary>
        /// Same pattern for events. RebootMinenor calls it before every reboot.
        /// </summary>
        public bool SaveEvents()
        {
            if (minenorMonitoringGlobals.xMLGenerator.SaveEvents())
            {

                AddEvent(new ElementEvent(GetUniqueEventID(), "Events Saved"));
                return true;
            }
            else
            {
                AddEvent(new ElementEvent(GetUniqueEventID(), "Error While Saving Events"));
                return false;
            }

        }


        /// <summary>
        /// Saves records with an empty first argument and false, the same call RebootMinenor makes
        /// directly.
        /// </summary>
        public bool SaveRecords()
        {
            if (minenorMonitoringGlobals.xMLGenerator.SaveRecords("",false))
            {

                AddEvent(new ElementEvent(GetUniqueEventID(), "Records Saved"));
                return true;
            }
            else
            {
                AddEvent(new ElementEvent(GetUniqueEventID(), "Error While Saving Records"));
                return false;
            }
        }

        /// <summary>
        /// Archives records through the XML generator, with a success event or a failure event.
        /// </summary>
        public bool ArchiveRecords()
        {
            if (minenorMonitoringGlobals.xMLGenerator.ArchiveRecords())
            {

                AddEvent(new ElementEvent(GetUniqueEventID(), "Records Archived"));
                return true;
            }
            else
            {
                AddEvent(new ElementEvent(GetUniqueEventID(), "Error While Saving Records"));
                return false;
            }
        }

        /// <summary>
        /// Writes six CSV files per DC system and per sensor or actuator: hour and day, each as
        /// plain, max and min. For example, DC system 2 gives es1dc2_records_day_max.csv. The first
        /// exception stops the loop and returns false, and files already written remain.
        /// </summary>
        public bool SaveCSVRecords()
        {
            try
            {

                // With no energy system, only the sensor and actuator files are written.
                if (energySystem1 != null)
                    foreach (DC_System dc in energySystem1.dicoDCSystems.Values)
                    {
                        dc.SaveCSVRecordsFile("es1dc" + dc.id + "_records_hour.csv", "hour", "", 4000, 200);
                        dc.SaveCSVRecordsFile("es1dc" + dc.id + "_records_hour_max.csv", "hour", "max", 4000, 200);
                        dc.SaveCSVRecordsFile("es1dc" + dc.id + "_records_hour_min.csv", "hour", "min", 4000, 200);

                        dc.SaveCSVRecordsFile("es1dc" + dc.id + "_records_day.csv", "day", "", 4000, 200);
                        dc.SaveCSVRecordsFile("es1dc" + dc.id + "_records_day_max.csv", "day", "max", 4000, 200);
                        dc.SaveCSVRecordsFile("es1dc" + dc.id + "_records_day_min.csv", "day", "min", 4000, 200);



                    }

                // Iterates the dictionary last rebuilt by ExecuteOnSubEquipmentListChanged.
                foreach (SensorsAndActuators sa in dicoOfSensorsAndActuators.Values)
                {
                    sa.SaveCSVRecordsFile("sa"+sa.id+"_records_hour.csv", "hour", "", 4000, 200);
                    sa.SaveCSVRecordsFile("sa" + sa.id + "_records_hour_max.csv", "hour", "max", 4000, 200);
                    sa.SaveCSVRecordsFile("sa" + sa.id + "_records_hour_min.csv", "hour", "min", 4000, 200);

                    sa.SaveCSVRecordsFile("sa" + sa.id + "_records_day.csv", "day", "", 4000, 200);
                    sa.SaveCSVRecordsFile("sa" + sa.id + "_records_day_max.csv", "day", "max", 4000, 200);
                    sa.SaveCSVRecordsFile("sa" + sa.id + "_records_day_min.csv", "day", "min", 4000, 200);

                }
                
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Uptime is measured from StartTimeUTC, so setting it to now restarts the count from zero.
        /// </summary>
        public void ResetUptime()
        {
            minenorMonitoringGlobals.time.StartTimeUTC = DateTime.UtcNow;
        }






    }
}
