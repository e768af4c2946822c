/*
 * Models one up-converter rack as monitoring equipment that is refreshed from CANopen central
 * nodes. RefreshSlow finds the rack's master node and up to three slave nodes by node id, then
 * decodes 17 slot status bytes from the master. From those bytes it derives converter counts, the
 * lists of powered and monitored sites, and live readings for the remote sites. Each slot's
 * configured site ids in rack_site_relation drive the site lists and the output-channel masks
 * written to each monitoring card's node. The Init* methods publish these values as description,
 * data, alarm and config entries, and UpdateAlarmTableAndStatus turns the alarm rules into the
 * equipment status.
 */
using System;
using System.Collections.Generic;

using Minenor.LibCanOpen;
using Minenor.LibElements;
using Minenor.ExpressionEvaluation;

namespace Minenor.LibEquipment
{
    /// <summary>
    /// Holds the per-slot site mapping, the decoded slot states and the CAN node references for one
    /// rack; every figure it publishes is recomputed on each RefreshSlow pass.
    /// </summary>
    public class Up_Converter_System : Equipment
    {

        /// <summary>
        /// Owns the shared remote-site dictionary that UpdateRemoteSiteInfos fills and that
        /// RackSiteRelation_SetString asks to rebuild.
        /// </summary>
        Remote_Power_Feeding_System myParentConverterSystem;

        /// <summary>
        /// The master is found at the rack's base node id and slaves 1 to 3 at base minus 1, 2 and
        /// 3. They are null while that node is absent from the CANopen node dictionary.
        /// </summary>
        public Node_Central myCONode_Central_Master;
        public Node_Central myCONode_Central_Slave1;
        public Node_Central myCONode_Central_Slave2;
        public Node_Central myCONode_Central_Slave3;
        /// <summary>
        /// Slot indices of the first four slots whose status is 6, in slot order. GetSlotInfo uses
        /// them to tell which monitoring card a slot holds. An entry that is not overwritten on a
        /// pass keeps its earlier value, or its initial 255.
        /// </summary>
        byte[] MonitoSlots = new byte[] { 255, 255, 255, 255 };
        
        /// <summary>
        /// One row per slot (0 to 16) with four site ids, one per output line, where 0 means no
        /// site. It is written by RackSiteRelation_SetString and read by the site lists, the line
        /// counter and UpdateRemoteSiteInfos.
        /// </summary>
        public uint[,] rack_site_relation = new uint[17, 4];
        /// <summary>
        /// These counters are recomputed from scratch on every RefreshSlow pass while the master is
        /// present, so they never accumulate across passes.
        /// </summary>
        public uint NumberOfUpConverterOK = 0;
        public uint NumberOfUpConverterFailure = 0;
        /// <summary>
        /// Counts cards with at least one failed converter, not converters. One card at status 3
        /// adds 1 here and 2 to NumberOfUpConverterFailure.
        /// </summary>
        public uint NumberOfSlotWithFailure = 0;
        /// <summary>
        /// Counts the slots at status 6 among slots 1 to 15. Its running value during the pass
        /// selects which CAN node UpdateRemoteSiteInfos reads.
        /// </summary>
        public uint NumberOfMonitoring = 0;
        public uint NumberOfRemoteSiteMonitored = 0;
        public uint NumberOfRemoteSiteNotMonitored = 0;
        string customerDescription = "";
        string customerReference = "";

        ElementAlarm EA_01_OneUpConverterFailure;
        ElementAlarm EA_02_MoreThanOneUpConverterFailure;
        ElementAlarm EA_03_MoreThanOneUpConverterCardFailure;
        ElementAlarm EA_11_OneFANFailure;
        ElementAlarm EA_12_MoreThanOneFANFailure;
                
        /// <summary>
        /// Slot marked with the literal "MINENOR" config value, or -1 when no slot is marked. Only
        /// one slot can hold the mark at a time, and the mark overrides the decoded status text in
        /// GetSlotInfo.
        /// </summary>
        int minenor_slot = -1;

        /// <summary>
        /// These are boolean conditions set through config entries 51 and 52. The relay override is
        /// only sent when both are non-empty.
        /// </summary>
        public ExpressionEval eval_RelayUrgentEnergized = new ExpressionEval();
        public ExpressionEval eval_RelayNonUrgentEnergized = new ExpressionEval();

        /// <summary>
        /// Copied from the master node on each refresh. The data table shows the input voltage with
        /// one decimal and the temperature with default formatting.
        /// </summary>
        float InputVoltage = 0;
        float Temperature = 0;

        /// <summary>
        /// Each byte is one slot state as reported by the master. The initial 255 matches no known
        /// state, so until the first read it shows as "ERROR" and raises the multiple-fan alarm.
        /// </summary>
        byte[] slot_status = new byte[17] 
            {
                255,255,255,255,255,      //first row of slots, Slot_0 for input, four Slot up 
                255,255,255,255,      //second row of slots
                255,255,255,255,      //third row of slots
                255,255,255,        //fourth row of slots
                255                        //Fan
            };
        /// <summary>
        /// These site-id lists are rebuilt as new list objects on refresh rather than edited in
        /// place, so a reader holding an old reference keeps a consistent snapshot.
        /// </summary>
        public List<uint> ListOfMonitoredSiteId = new List<uint>();
        public List<uint> ListOfPoweredSiteId = new List<uint>();
        /// <summary>
        /// Sites fed by any card in slots 1 to 15 whose status is 2 to 5, each id once. Replaced
        /// wholesale at the end of each master-present refresh.
        /// </summary>
        public List<uint> ListOfPoweredSiteIdWithPossibleFeedProblem = new List<uint>();
        /// <summary>
        /// Bit 1 is the urgent relay, bit 0 the non-urgent relay and 0x80 marks the override as
        /// active. A value of 0 means no override.
        /// </summary>
        uint relays_override = 0;

        // The rack id gives the CAN node id of its master central: 100 - 4 * (id - 1)
        public Up_Converter_System(MinenorMonitoringGlobals _minenorMonitoringGlobals, Remote_Power_Feeding_System _myParentConverterSystem, uint anid)
            : base(_minenorMonitoringGlobals, _myParentConverterSystem, "Up Converter System", "up_converter_system", anid, _myParentConverterSystem.myLevel + 1,
                _myParentConverterSystem.SNMP_relOID + "25." + anid.ToString() + ".", _myParentConverterSystem.GetAbolutePath(), _myParentConverterSystem.GetAboluteXPath(), "ucs")
        {
            // The base constructor receives the parent's level plus one and an SNMP relative OID
            // built as the parent OID, then "25.", the id and ".". For id 3 that appends "25.3."
            // to the parent OID.
            myParentConverterSystem = _myParentConverterSystem;
        }

        /// <summary>
        /// This equipment has no sub-equipment of its own to react to, so this override does
        /// nothing.
        /// </summary>
        public override void ExecuteOnSubEquipmentListChanged()
        {

        }

        /// <summary>
        /// Intentionally empty: remote sites are refreshed through the parent's dictionary, not as
        /// sub-elements of this rack.
        /// </summary>
        public override void RefreshSubElements(bool recursive)
        {
        }

        #region init

        /// <summary>
        /// The table is cleared first so repeated calls, such as after the master node appears,
        /// rebuild it without duplicate entries.
        /// </summary>
        public override void InitTableDescription()
        {
            this.TableDescription.Clear();
            // Both customer fields are plain in-memory strings whose setters always report OK,
            // with no validation.
            ElementDescription edcDescription = new ElementDescription(TableDescription, 1, "Description", "Customer", "", delegate() { return customerDescription; }, delegate(string value) { customerDescription = value; return SomeEnum.SetValueCode.OK; }, "A free text zone to write a system description");
            ElementDescription edcReference = new ElementDescription(TableDescription, 2, "Reference", "Customer", "", delegate() { return customerReference; }, delegate(string value) { customerReference = value; return SomeEnum.SetValueCode.OK; }, "A free text zone to write the customer reference of the system");
            // The monitoring identity entries depend on the master node. They are only added when
            // it is already attached at the time this table is built, and RefreshSlow calls
            // InitTableAll right after first attaching the master.
            if (myCONode_Central_Master != null)
            {
                ElementDescription edc; 

                // Each entry reads the master's current property on demand and has no setter, so
                // these fields are read-only.
                edc = new ElementDescription(TableDescription, 11, "Product Name", "Monitoring", "", delegate() { return myCONode_Central_Master.ProductName; }, null, "The product name of the DC system monitoring", SomeEnum.LicOptions.Basic);
                edc = new ElementDescription(TableDescription, 12, "Hardware Reference", "Monitoring", "", delegate() { return myCONode_Central_Master.HW_Info; }, null, "The hardware reference of the DC system monitoring", SomeEnum.LicOptions.Basic);
                edc = new ElementDescription(TableDescription, 14, "Software Reference", "Monitoring", "", delegate() { return myCONode_Central_Master.SW_Info; }, null, "The serial number of the DC system monitoring", SomeEnum.LicOptions.Asset);
                edc = new ElementDescription(TableDescription, 16, "Serial Number", "Monitoring", "", delegate() { return myCONode_Central_Master.MFG_WB; }, null, "The serial number of the DC system monitoring", SomeEnum.LicOptions.Asset);
                edc = new ElementDescription(TableDescription, 17, "Manufacturing ID", "Monitoring", "", delegate() { return myCONode_Central_Master.MFG_ID; }, null, "The batch id of the DC system monitoring", SomeEnum.LicOptions.Asset);
                edc = new ElementDescription(TableDescription, 18, "Manufacturing Date", "Monitoring", "", delegate() { return myCONode_Central_Master.MFG_DATE; }, null, "The production date of the DC system monitoring", SomeEnum.LicOptions.Asset);
            }
        }

        /// <summary>
        /// Each alarm rule is a delegate evaluated later by UpdateAlarmTableAndStatus against the
        /// counters and slot bytes left by the last RefreshSlow.
        /// </summary>
        public override void InitTableAlarm()
        {
            // Fires only when exactly one converter is counted as failed. Two or more failures
            // switch to alarm 2 instead, so these two never fire together.
            EA_01_OneUpConverterFailure = new ElementAlarm(this.TableAlarm, 1, "One Up Converter Failure",
                SomeEnum.severity_type.minor, 0, delegate() { return NumberOfUpConverterFailure == 1; }, "One Up converter is defect or not connected to a down converter (and enabled)");
            EA_02_MoreThanOneUpConverterFailure = new ElementAlarm(this.TableAlarm, 2, "MoreThanOneUpConverterFailure",
              SomeEnum.severity_type.major, 0, delegate() { return NumberOfUpConverterFailure > 1; }, "More than one Up converter is defect or not connected to a down converter (and enabled)");
            // Needs at least two failing cards. A single card with all four converters failed
            // raises alarm 2 but not this one.
            EA_03_MoreThanOneUpConverterCardFailure = new ElementAlarm(this.TableAlarm, 3, "More Than One Up Converter Card Failure",
              SomeEnum.severity_type.major, 0, delegate() { return NumberOfSlotWithFailure > 1; }, "More than one up converter card is defect or not connected to a down converter (and enabled)");
            // Slot 16 holds the fan state. Status 2 means one fan failure, which matches the "FAN
            // ERROR: 1 FAN Failure" text in GetSlotInfo.
            EA_11_OneFANFailure = new ElementAlarm(this.TableAlarm, 11, "One FAN Failure",
                SomeEnum.severity_type.minor, 0, delegate() { return slot_status[16] == 2; }, "One FAN has a problem");
            // Status 0 (fan missing) and any value above 2, including the initial 255 before the
            // first read, count as more than one fan failure.
            EA_12_MoreThanOneFANFailure = new ElementAlarm(this.TableAlarm, 12, "More Than One FAN Failure",
                SomeEnum.severity_type.major, 0, delegate() { return slot_status[16] > 2 || slot_status[16] == 0; }, "More Than One FAN has a problem");
        }

        /// <summary>
        /// All data entries are read-only views computed from fields that RefreshSlow updates. Each
        /// record delegate returns 0.
        /// </summary>
        public override void InitTableData()
        {
            new ElementData(TableData, elementDataRecords, 1, "Input Voltage", "Rack", "", SomeEnum.Unit.Volt, delegate() { return InputVoltage.ToString("F1"); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 2, "Temperature", "Rack", "", SomeEnum.Unit.DegreeCelcius, delegate() { return Temperature.ToString(); }, delegate() { return 0; }, false, "");
            // "NOK" here is the failed converter count and the failed card count from the last
            // refresh.
            new ElementData(TableData, elementDataRecords, 12, "Number Of Up Converter NOK", "Up Converters", "", SomeEnum.Unit.None, delegate() { return NumberOfUpConverterFailure.ToString(); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 13, "Number Of Up Converter Card NOK", "Up Converters", "", SomeEnum.Unit.None, delegate() { return NumberOfSlotWithFailure.ToString(); }, delegate() { return 0; }, false, "");
            // Entries 20 to 36 map to slots 0 to 16 and show the text built by GetSlotInfo for
            // each.
            new ElementData(TableData, elementDataRecords, 20, "Status Slot 0", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(0); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 21, "Status Slot 1", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(1); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 22, "Status Slot 2", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(2); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 23, "Status Slot 3", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(3); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 24, "Status Slot 4", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(4); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 25, "Status Slot 5", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(5); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 26, "Status Slot 6", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(6); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 27, "Status Slot 7", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(7); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 28, "Status Slot 8", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(8); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 29, "Status Slot 9", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(9); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 30, "Status Slot 10", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(10); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 31, "Status Slot 11", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(11); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 32, "Status Slot 12", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(12); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 33, "Status Slot 13", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(13); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 34, "Status Slot 14", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(14); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 35, "Status Slot 15", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(15); }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 36, "Status Slot 16", "Slots Status", "", SomeEnum.Unit.None, delegate() { return GetSlotInfo(16); }, delegate() { return 0; }, false, "");
            // Joins the ids with commas and no trailing separator. For the list [3, 7, 12] the
            // text is "3,7,12", and an empty list gives an empty string.
            new ElementData(TableData, elementDataRecords, 51, "Powered Site Ids", "Monitoring", "", SomeEnum.Unit.None, delegate() { string ans = ""; for (int i = 0; i < ListOfPoweredSiteId.Count; i++) { ans += ListOfPoweredSiteId[i]; if (i < ListOfPoweredSiteId.Count - 1) { ans += ","; } } return ans; }, delegate() { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 52, "Monitored Site Ids", "Monitoring", "", SomeEnum.Unit.None, delegate() { string ans = ""; for (int i = 0; i < ListOfMonitoredSiteId.Count; i++) { ans += ListOfMonitoredSiteId[i]; if (i < ListOfMonitoredSiteId.Count - 1) { ans += ","; } } return ans; }, delegate() { return 0; }, false, "");
            // The same comma join as above, applied to the possible-feed-problem list that
            // RefreshSlow replaces on each pass.
            new ElementData(TableData, elementDataRecords, 53, "Powered Site Ids with Possible Line Feed Problem", "Monitoring", "", SomeEnum.Unit.None, delegate() { string ans = ""; for (int i = 0; i < ListOfPoweredSiteIdWithPossibleFeedProblem.Count; i++) { ans += ListOfPoweredSiteIdWithPossibleFeedProblem[i]; if (i < ListOfPoweredSiteIdWithPossibleFeedProblem.Count - 1) { ans += ","; } } return ans; }, delegate() { return 0; }, false, "");
        }

        /// <summary>
        /// Returns the config text for a slot: "MINENOR" for the marked slot, otherwise its four
        /// site ids, such as "3,0,12,0".
        /// </summary>
        string RackSiteRelation_GetString(int slot)
        {
            // The marked slot's stored ids are all zero, so the mark text is returned instead of
            // "0,0,0,0".
            if (minenor_slot == slot)
            {
                return "MINENOR";
            }
            else
            {
                return rack_site_relation[slot, 0] + "," + rack_site_relation[slot, 1] + "," + rack_site_relation[slot, 2] + "," + rack_site_relation[slot, 3];
            }
        }

        /// <summary>
        /// Parses the config value for a slot and returns false on bad input without changing the
        /// table. Accepted forms are the literal "MINENOR" or exactly four comma-separated numbers.
        /// </summary>
        public bool RackSiteRelation_SetString(int slot, string astring)
        {
            // Marking a slot moves the single mark here and clears the slot's site ids. A
            // previously marked slot keeps its zeroed ids but loses the mark. The parent site
            // dictionary is not rebuilt on this path.
            if (astring == "MINENOR")
            {
                minenor_slot = slot;
                rack_site_relation[slot, 0] = 0;
                rack_site_relation[slot, 1] = 0;
                rack_site_relation[slot, 2] = 0;
                rack_site_relation[slot, 3] = 0;
                return true;
            }
            else
            {
                // "3,0,12,0" splits into four parts. "3,12" or "3,0,12,0,5" give a part count
                // other than four and are rejected below.
                string[] atable = astring.Split(',');
                if (atable.Length == 4)
                {
                    // All four parts are parsed into this temporary array first, so one bad part
                    // leaves the slot's stored ids untouched.
                    uint[] tempTable = new uint[4];
                    for (int i = 0; i < 4; i++)
                    {
                        uint t = 0;
                        // Each part goes through the shared parse helper with the bounds 0 and
                        // 100. If any part fails, the whole value is rejected.
                        if( SomeFunctions.TryParseAndWriteUInt(atable[i], ref t, 0, 100))
                        {
                            tempTable[i] = t;
                        }
                        else
                        {
                            return false;
                        }
                    }


                    // The four ids of the slot are written together under the table lock.
                    lock (rack_site_relation)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            rack_site_relation[slot, i] = tempTable[i];
                        }
                    }
                    // The parent rebuilds its remote-site dictionary, since a change in any slot
                    // can add or drop a site.
                    myParentConverterSystem.RefreshRemoteSitesDico();

                    // Writing numeric ids to the marked slot removes the mark, so the slot goes
                    // back to showing its decoded status.
                    if (minenor_slot == slot)
                    {
                        minenor_slot = -1;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Config entries 20 to 36 edit the site mapping of slots 0 to 16. Entries 51 and 52 hold
        /// the relay conditions that RefreshSlow evaluates.
        /// </summary>
        public override void InitTableConfig()
        {
            // A false result from RackSiteRelation_SetString becomes BAD_ARGUMENT. Otherwise the
            // write reports OK.
            ElementConfig eclRoomRelation0 = new ElementConfig(this.TableConfig, 20, "Slot 0", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(0); }, delegate(string value) { return RackSiteRelation_SetString(0, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation1 = new ElementConfig(this.TableConfig, 21, "Slot 1", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(1); }, delegate(string value) { return RackSiteRelation_SetString(1, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation2 = new ElementConfig(this.TableConfig, 22, "Slot 2", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(2); }, delegate(string value) { return RackSiteRelation_SetString(2, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation3 = new ElementConfig(this.TableConfig, 23, "Slot 3", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(3); }, delegate(string value) { return RackSiteRelation_SetString(3, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation4 = new ElementConfig(this.TableConfig, 24, "Slot 4", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(4); }, delegate(string value) { return RackSiteRelation_SetString(4, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation5 = new ElementConfig(this.TableConfig, 25, "Slot 5", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(5); }, delegate(string value) { return RackSiteRelation_SetString(5, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation6 = new ElementConfig(this.TableConfig, 26, "Slot 6", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(6); }, delegate(string value) { return RackSiteRelation_SetString(6, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation7 = new ElementConfig(this.TableConfig, 27, "Slot 7", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(7); }, delegate(string value) { return RackSiteRelation_SetString(7, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation8 = new ElementConfig(this.TableConfig, 28, "Slot 8", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(8); }, delegate(string value) { return RackSiteRelation_SetString(8, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation9 = new ElementConfig(this.TableConfig, 29, "Slot 9", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(9); }, delegate(string value) { return RackSiteRelation_SetString(9, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation10 = new ElementConfig(this.TableConfig, 30, "Slot 10", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(10); }, delegate(string value) { return RackSiteRelation_SetString(10, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation11 = new ElementConfig(this.TableConfig, 31, "Slot 11", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(11); }, delegate(string value) { return RackSiteRelation_SetString(11, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation12 = new ElementConfig(this.TableConfig, 32, "Slot 12", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(12); }, delegate(string value) { return RackSiteRelation_SetString(12, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation13 = new ElementConfig(this.TableConfig, 33, "Slot 13", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(13); }, delegate(string value) { return RackSiteRelation_SetString(13, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation14 = new ElementConfig(this.TableConfig, 34, "Slot 14", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(14); }, delegate(string value) { return RackSiteRelation_SetString(14, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation15 = new ElementConfig(this.TableConfig, 35, "Slot 15", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(15); }, delegate(string value) { return RackSiteRelation_SetString(15, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");
            ElementConfig eclRoomRelation16 = new ElementConfig(this.TableConfig, 36, "Slot 16", "Config Site", "", SomeEnum.Unit.None, delegate() { return RackSiteRelation_GetString(16); }, delegate(string value) { return RackSiteRelation_SetString(16, value) ? SomeEnum.SetValueCode.OK : SomeEnum.SetValueCode.BAD_ARGUMENT; }, "", "");

            // The expression object is passed by ref so PrepareExpressionEval can replace or
            // reconfigure it, and its result is returned as the set-value code.
            ElementConfig eccRelayUrgentEnergized = new ElementConfig(this.TableConfig, 51, "Urgent Relay Energized Boolean Condition", "Relays", "", SomeEnum.Unit.None, delegate() { return eval_RelayUrgentEnergized.Expression; }, delegate(string value) { return PrepareExpressionEval(ref eval_RelayUrgentEnergized, value); }, "", "");
            ElementConfig eccRelayNonUrgentEnergized = new ElementConfig(this.TableConfig, 52, "Non Urgent Relay Energized Condition", "Relays", "", SomeEnum.Unit.None,  delegate() { return eval_RelayNonUrgentEnergized.Expression; }, delegate(string value) { return PrepareExpressionEval(ref eval_RelayNonUrgentEnergized, value); }, "", "");
        }

        /// <summary>
        /// Only the standard equipment controls are offered, with nothing specific to this rack.
        /// </summary>
        public override void InitTableControl()
        {
            base.AddStandardEquipmentControl();
        }

        #endregion

        #region Refresh

        /// <summary>
        /// Lists the site ids attached to slots whose status is 6, sorted ascending. Duplicates are
        /// kept if two such slots share a site.
        /// </summary>
        public void RefreshListOfMonitoredSiteId()
        {
            lock (ListOfMonitoredSiteId)
            {
                // A new list is built and assigned rather than clearing the old one, so readers of
                // the previous list are not disturbed mid-rebuild.
                ListOfMonitoredSiteId = new List<uint>();
                for (int i = 0; i < slot_status.Length; i++)
                {
                    // RefreshSlow calls this before it reads the new slot bytes, so the list
                    // reflects the statuses from the previous pass.
                    if (slot_status[i] == 6)
                    {
                        // Unassigned lines (id 0) are skipped. Each of the four columns is checked
                        // independently.
                        if (rack_site_relation[i, 0] != 0)
                        {
                            ListOfMonitoredSiteId.Add(rack_site_relation[i, 0]);
                        }
                        if (rack_site_relation[i, 1] != 0)
                        {
                            ListOfMonitoredSiteId.Add(rack_site_relation[i, 1]);
                        }
                        if (rack_site_relation[i, 2] != 0)
                        {
                            ListOfMonitoredSiteId.Add(rack_site_relation[i, 2]);
                        }
                        if (rack_site_relation[i, 3] != 0)
                        {
                            ListOfMonitoredSiteId.Add(rack_site_relation[i, 3]);
                        }
                    }
                }
                // The ids are sorted so the published comma list is in ascending order whatever
                // the slot order.
                ListOfMonitoredSiteId.Sort();
            }
        }

        /// <summary>
        /// Lists each site id fed by a slot that is neither empty (0) nor a monitoring card (6),
        /// once and sorted. With the initial 255 bytes, every configured slot counts.
        /// </summary>
        public void RefreshListOfPoweredSiteId()
        {
            lock (ListOfPoweredSiteId)
            {
                ListOfPoweredSiteId = new List<uint>();
                for (int i = 0; i < slot_status.Length; i++)
                {
                    // This covers slot 0 and slot 16 as well as the card slots, so ids configured
                    // on those rows also enter the list.
                    if (slot_status[i] != 6 && slot_status[i] != 0)
                    {
                        // The Contains check keeps each site once even when several lines or slots
                        // feed it.
                        if ((rack_site_relation[i, 0] != 0) && (ListOfPoweredSiteId.Contains(rack_site_relation[i, 0]) == false))
                        {
                            ListOfPoweredSiteId.Add(rack_site_relation[i, 0]);
                        }
                        if (rack_site_relation[i, 1] != 0 && (ListOfPoweredSiteId.Contains(rack_site_relation[i, 1]) == false))
                        {
                            ListOfPoweredSiteId.Add(rack_site_relation[i, 1]);
                        }
                        if (rack_site_relation[i, 2] != 0 && (ListOfPoweredSiteId.Contains(rack_site_relation[i, 2]) == false))
                        {
                            ListOfPoweredSiteId.Add(rack_site_relation[i, 2]);
                        }
                        if (rack_site_relation[i, 3] != 0 && (ListOfPoweredSiteId.Contains(rack_site_relation[i, 3]) == false))
                        {
                            ListOfPoweredSiteId.Add(rack_site_relation[i, 3]);
                        }
                    }
                }
                ListOfPoweredSiteId.Sort();
            }
        }

        /// <summary>
        /// Counts how many output lines across all 17 slots are assigned to the given site,
        /// skipping slots whose status is 6. For example, site 7 on slot 2 columns 0 and 3 and on
        /// slot 5 column 1 gives 3.
        /// </summary>
        public uint GetNumberOfPowerLineConnectedToSiteID(uint anid)
        {
            uint ans = 0;
            for (int i = 0; i < 17; i++)
            { 
                // Empty slots (status 0) are not excluded, so lines configured on an empty slot
                // still count. Passing 0 counts the unassigned columns.
                if (slot_status[i]!=6)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        if (rack_site_relation[i, j] == anid)
                        {
                            ans++;
                        }
                    }
                }
            }
            return ans;
        }

        /// <summary>
        /// One polling pass. It attaches or drops the master, then tracks the slaves and rebuilds
        /// the site lists. When the master is present it decodes the slot bytes, derives the
        /// counters and site readings, and pushes the relay override.
        /// </summary>
        public override void RefreshSlow()
        {
            // The base node id for this rack is 100 - 4 * (id - 1), so id 1 gives 100, id 2 gives
            // 96 and id 3 gives 92. The slaves sit just below it.
            uint ID = 100 - (((id * 4)) - 4);
            // The first time the master is seen, the rack becomes present, its tables are rebuilt,
            // its saved config and events are loaded, the parent's site dictionary is refreshed
            // and a "Remote Rack Detected" event is logged.
            if (myCONode_Central_Master == null)
            {
                if (minenorMonitoringGlobals.cANOpen.DicoNodeCentral.ContainsKey(ID))
                {
                    myCONode_Central_Master = minenorMonitoringGlobals.cANOpen.DicoNodeCentral[ID];
                    this.Present = true;
                    // The tables are rebuilt only after the master is set, so the description
                    // entries that need it are included. The saved config is loaded afterwards so
                    // it fills the freshly built config entries.
                    this.InitTableAll();
                    this.LoadMyXMLFileConfig();
                    this.LoadMyFileXMLEvents();
                    myParentConverterSystem.RefreshRemoteSitesDico();
                    this.AddEvent(new ElementEvent(GetUniqueEventID(), "Remote Rack Detected", SomeEnum.severity_type.major));
                }
            }
            else
            {
                // When the master disappears the rack is marked absent. The slave references are
                // not touched here because the slave block below only runs while the master is
                // set.
                if (minenorMonitoringGlobals.cANOpen.DicoNodeCentral.ContainsKey(ID) == false)
                {
                    myCONode_Central_Master = null;
                    this.Present = false;
                }
            }

            // Each slave is attached when its node id appears and dropped when it vanishes,
            // independently of the others.
            if (myCONode_Central_Master != null)
            {
                if (myCONode_Central_Slave1 == null)
                {
                    if (minenorMonitoringGlobals.cANOpen.DicoNodeCentral.ContainsKey(ID - 1))
                    {
                        myCONode_Central_Slave1 = minenorMonitoringGlobals.cANOpen.DicoNodeCentral[ID - 1];
                    }
                }
                else
                {
                    if (minenorMonitoringGlobals.cANOpen.DicoNodeCentral.ContainsKey(ID - 1) == false)
                    {
                        myCONode_Central_Slave1 = null;
                    }
                }
                if (myCONode_Central_Slave2 == null)
                {
                    if (minenorMonitoringGlobals.cANOpen.DicoNodeCentral.ContainsKey(ID - 2))
                    {
                        myCONode_Central_Slave2 = minenorMonitoringGlobals.cANOpen.DicoNodeCentral[ID - 2];
                    }
                }
                else
                {
                    if (minenorMonitoringGlobals.cANOpen.DicoNodeCentral.ContainsKey(ID - 2) == false)
                    {
                        myCONode_Central_Slave2 = null;
                    }
                }
                if (myCONode_Central_Slave3 == null)
                {
                    if (minenorMonitoringGlobals.cANOpen.DicoNodeCentral.ContainsKey(ID - 3))
                    {
                        myCONode_Central_Slave3 = minenorMonitoringGlobals.cANOpen.DicoNodeCentral[ID - 3];
                    }
                }
                else
                {
                    if (minenorMonitoringGlobals.cANOpen.DicoNodeCentral.ContainsKey(ID - 3) == false)
                    {
                        myCONode_Central_Slave3 = null;
                    }
                }
                // These rebuilds use the slot bytes from the previous pass, because the new bytes
                // are decoded just below.
                RefreshListOfPoweredSiteId();
                RefreshListOfMonitoredSiteId();
           }

            if (myCONode_Central_Master != null)
            {
                // The master's voltage and temperature objects are copied as they are, with no
                // scaling.
                InputVoltage = myCONode_Central_Master.CO_TensionEntree.value;
                Temperature = (float)myCONode_Central_Master.CO_Temperature.value;

                // Slot 0 has its own object. Each following object packs four slots, lowest byte
                // first.
                slot_status[0] = (byte)myCONode_Central_Master.CO_AlarmSlot0.value;

                // The bytes are taken low byte first. A value of 0x06010201 gives slot 1 = 1, slot
                // 2 = 2, slot 3 = 1 and slot 4 = 6.
                slot_status[1] = (byte)myCONode_Central_Master.CO_AlarmSlot1to4.value;
                slot_status[2] = (byte)(myCONode_Central_Master.CO_AlarmSlot1to4.value >> 8);
                slot_status[3] = (byte)(myCONode_Central_Master.CO_AlarmSlot1to4.value >> 16);
                slot_status[4] = (byte)(myCONode_Central_Master.CO_AlarmSlot1to4.value >> 24);

                slot_status[5] = (byte)myCONode_Central_Master.CO_AlarmSlot5to8.value;
                slot_status[6] = (byte)(myCONode_Central_Master.CO_AlarmSlot5to8.value >> 8);
                slot_status[7] = (byte)(myCONode_Central_Master.CO_AlarmSlot5to8.value >> 16);
                slot_status[8] = (byte)(myCONode_Central_Master.CO_AlarmSlot5to8.value >> 24);

                slot_status[9] = (byte)myCONode_Central_Master.CO_AlarmSlot9to12.value;
                slot_status[10] = (byte)(myCONode_Central_Master.CO_AlarmSlot9to12.value >> 8);
                slot_status[11] = (byte)(myCONode_Central_Master.CO_AlarmSlot9to12.value >> 16);
                slot_status[12] = (byte)(myCONode_Central_Master.CO_AlarmSlot9to12.value >> 24);

                slot_status[13] = (byte)myCONode_Central_Master.CO_AlarmSlot13to16.value;
                slot_status[14] = (byte)(myCONode_Central_Master.CO_AlarmSlot13to16.value >> 8);
                slot_status[15] = (byte)(myCONode_Central_Master.CO_AlarmSlot13to16.value >> 16);
                // The top byte of the last packed object is slot 16, the fan state used by the fan
                // alarms.
                slot_status[16] = (byte)(myCONode_Central_Master.CO_AlarmSlot13to16.value >> 24);


                // Totals are accumulated in locals and published at the end, so readers never see
                // a half-counted pass.
                uint numberOfUpConverter = 0;
                uint numberOfUpConverterNOK = 0;
                uint numberOfSlotNOK = 0;
                uint numberMonitoring = 0;
                List<uint> listProblemTemp = new List<uint>();
                // Only card slots 1 to 15 are counted. Slot 0 (inputs) and slot 16 (fan) are
                // excluded.
                for (int i = 1; i < 16; i++)
                {
                    // A card carries four converters and status n (1 to 5) means n - 1 of them
                    // failed. Statuses 1, 3 and 6 across three slots give 4 + 2 = 6 OK, 2 failed,
                    // 1 failing card and 1 monitoring card.
                    if (slot_status[i] == 1)
                    {
                        numberOfUpConverter += 4;
                    }
                    else if (slot_status[i] == 2)
                    {
                        // Any status from 2 to 5 also counts the card once as a failing slot.
                        numberOfUpConverter += 3;
                        numberOfUpConverterNOK++;
                        numberOfSlotNOK++;
                    }
                    else if (slot_status[i] == 3)
                    {
                        numberOfUpConverter += 2;
                        numberOfUpConverterNOK += 2;
                        numberOfSlotNOK++;
                    }
                    else if (slot_status[i] == 4)
                    {
                        numberOfUpConverter += 1;
                        numberOfUpConverterNOK += 3;
                        numberOfSlotNOK++;
                    }
                    else if (slot_status[i] == 5)
                    {
                        numberOfUpConverter += 0;
                        numberOfUpConverterNOK += 4;
                        numberOfSlotNOK++;
                    }
                    else if (slot_status[i] == 6)
                    {
                        // The running count is the monitoring card's order among monitoring slots.
                        // The first card found reads from the master, the second from slave 1 and
                        // so on. The return value is not checked.
                        numberMonitoring++;
                        UpdateRemoteSiteInfos(i, numberMonitoring);
                    }


                    // Every site fed by a card with at least one failed converter is flagged once
                    // as possibly having a feed problem.
                    if (slot_status[i] > 1 && slot_status[i] < 6)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            if (rack_site_relation[i, j] != 0)
                            {
                                // The Contains check keeps a site that is fed by several failing
                                // cards to a single entry.
                                if (listProblemTemp.Contains(rack_site_relation[i, j]) == false)
                                {
                                    listProblemTemp.Add(rack_site_relation[i, j]);
                                }

                            }
                        }

                    }
                }

                // The pass results are published together here. The alarm and data delegates read
                // these values.
                NumberOfUpConverterFailure = numberOfUpConverterNOK;
                NumberOfUpConverterOK = numberOfUpConverter;
                NumberOfSlotWithFailure = numberOfSlotNOK;
                NumberOfMonitoring = numberMonitoring;
                // The list is replaced, not cleared, so an earlier reference stays a complete
                // snapshot.
                ListOfPoweredSiteIdWithPossibleFeedProblem = listProblemTemp;



                // Records the indices of the first four status-6 slots, scanning all 17 slots in
                // order. Any later ones are ignored, and GetSlotInfo reports them as "Too Many".
                uint temp = 0;
                for (byte i = 0; i < slot_status.Length; i++)
                {
                    if (slot_status[i] == 6)
                    {
                        if (temp < 4)
                        {
                            MonitoSlots[temp] = i;
                            temp++;
                        }
                    }
                }
                // The override is recomputed from zero each pass and stays 0 unless both
                // conditions are set.
                relays_override = 0;
                if (eval_RelayUrgentEnergized.Expression != "" && eval_RelayNonUrgentEnergized.Expression != "")
                {
                    // If the urgent condition is true and the non-urgent one false, the result is
                    // 2 + 0x80 = 0x82. If both are true it is 0x83.
                    if (GetBoolFromEval(ref eval_RelayUrgentEnergized)) { relays_override += 2; }
                    if (GetBoolFromEval(ref eval_RelayNonUrgentEnergized)) { relays_override += 1; }
                    relays_override += 0x80;
                }

                // The value is passed to CheckAndUpdateIfNecessary with the master's override
                // object, including 0 when no condition is configured.
                CheckAndUpdateIfNecessary(relays_override, myCONode_Central_Master.CO_OverrideRelays);
            }
        }


        /// <summary>
        /// Pushes the slot's line mask to the monitoring node chosen by monitoID and copies that
        /// node's readings for each configured remote line into the parent's Remote_Site objects.
        /// Returns false only when no node matches.
        /// </summary>
        public bool UpdateRemoteSiteInfos(int slot_id, uint monitoID)
        {
            Node_Central myCONode_Central = null;
            // monitoID 1 selects the master. The chain below does not match 1, so that choice
            // stands.
            if (monitoID == 1) myCONode_Central = myCONode_Central_Master;
            if (monitoID == 2) myCONode_Central = myCONode_Central_Slave1;
            else if (monitoID == 3) myCONode_Central = myCONode_Central_Slave2;
            else if (monitoID == 4) myCONode_Central = myCONode_Central_Slave3;

            // A monitoID above 4, or a slave that is not attached, leaves the node null and
            // nothing is written or read.
            if (myCONode_Central == null) return false;

            //setup output channel outputs
            uint val = 0;
            // Bit j is set for each assigned line. Ids 5, 0, 7, 0 give 0b0101 = 5.
            for (int j = 0; j < 4; j++)
            {
                if (rack_site_relation[slot_id, j] != 0)
                {
                    val |= (uint)1 << j;
                }
            }

            // The mask goes to the node's settings object, which ties the card's active output
            // channels to the configured site lines.
            CheckAndUpdateIfNecessary(val, myCONode_Central.CO_Settings);
            
            
            // Column j of the slot maps to remote channel j + 1 on the node, so channel 1 readings
            // go to the site in column 0.
            for (int j = 0; j < 4; j++)
            {
                uint key = rack_site_relation[slot_id, j];
                // A site id that is set but missing from the parent's dictionary is skipped. The
                // dictionary is rebuilt when the mapping changes.
                if (key != 0 && myParentConverterSystem.dicoRemoteSite.ContainsKey(key))
                {
                    Remote_Site monSite = myParentConverterSystem.dicoRemoteSite[key];
                    uint a = 0,b =0,c = 0;
                    if (j == 0)
                    {
                        monSite.RemoteType = myCONode_Central.CO_TypeRemote1.value;
                        a = myCONode_Central.CO_TensionEntreeRemote1.COEnt_value;
                        b = myCONode_Central.CO_TensionDeDesequilibre1.COEnt_value;
                        c = myCONode_Central.CO_TensionSortieRemote1.COEnt_value;
                        monSite.Temperature = (float)myCONode_Central.CO_TemperatureRemote1.value;
                        monSite.AlarmVector = myCONode_Central.CO_AlarmeRemote1.value;
                    }
                    else if (j == 1)
                    {
                        monSite.RemoteType = myCONode_Central.CO_TypeRemote2.value;
                        a = myCONode_Central.CO_TensionEntreeRemote2.COEnt_value;
                        b = myCONode_Central.CO_TensionDeDesequilibre2.COEnt_value;
                        c = myCONode_Central.CO_TensionSortieRemote2.COEnt_value;
                        monSite.Temperature = (float)myCONode_Central.CO_TemperatureRemote2.value;
                        monSite.AlarmVector = myCONode_Central.CO_AlarmeRemote2.value;
                    }
                    else if (j == 2)
                    {
                        monSite.RemoteType = myCONode_Central.CO_TypeRemote3.value;
                        a = myCONode_Central.CO_TensionEntreeRemote3.COEnt_value;
                        b = myCONode_Central.CO_TensionDeDesequilibre3.COEnt_value;
                        c = myCONode_Central.CO_TensionSortieRemote3.COEnt_value;
                        monSite.Temperature = (float)myCONode_Central.CO_TemperatureRemote3.value;
                        monSite.AlarmVector = myCONode_Central.CO_AlarmeRemote3.value;
                    }
                    else
                    {
                        monSite.RemoteType = myCONode_Central.CO_TypeRemote4.value;
                        a = myCONode_Central.CO_TensionEntreeRemote4.COEnt_value;
                        b = myCONode_Central.CO_TensionDeDesequilibre4.COEnt_value;
                        c = myCONode_Central.CO_TensionSortieRemote4.COEnt_value;
                        monSite.Temperature = (float)myCONode_Central.CO_TemperatureRemote4.value;
                        monSite.AlarmVector = myCONode_Central.CO_AlarmeRemote4.value;
                    }

                    // The two low bytes of the raw value are swapped before conversion. A raw
                    // value of 0x3412 becomes 0x1234.
                    monSite.InputVoltage = SomeFunctions.ConvertUint16ToInt((a >> 8) + ((a & 0xff) << 8));
                    monSite.InputCommonModeVoltage = SomeFunctions.ConvertUint16ToInt((b >> 8) + ((b & 0xff) << 8));
                    // The output voltage is byte-swapped and scaled by 1/10. A raw 0xE803 becomes
                    // 0x03E8 = 1000, which gives 100.0.
                    monSite.OutputVoltage = (float)((c >> 8) + ((c & 0xff) << 8)) / 10;
                }

            }
            // Returns true once the node is found, whether or not any site was updated.
            return true;
        }




        #endregion


        #region Compute status et al


       
        
        
        /// <summary>
        /// Builds the status text shown for slot id, read from the last decoded byte. The meaning
        /// depends on the slot: 0 is the inputs, 16 the fan and 1 to 15 the cards.
        /// </summary>
        public string GetSlotInfo(int id)
        {
            // Ids outside 0 to 16 fall through to the final "ERROR".
            if (id >= 0 && id < 17)
            {


                uint status = (uint)slot_status[id];

                // The marked slot always reports "MINENOR", whatever its status byte.
                if (minenor_slot == id)
                {
                    return "MINENOR";
                }
                else if (id == 0)
                {
                    // Slot 0 values 1 to 4 give the OK/NOK state of the two inputs. Anything else,
                    // including the initial 255, gives "ERROR".
                    switch (status)
                    {
                        case 0x00:
                            return "No Input Management";
                        case 1:
                            return "Input 1 OK - Input 2 OK";
                        case 2:
                            return "Input 1 NOK - Input 2 OK";
                        case 3:
                            return "Input 1 OK - Input 2 NOK";
                        case 4:
                            return "Input 1 NOK - Input 2 NOK";
                        default:
                            return "ERROR";
                    }
                }
                else if (id == 16)
                {
                    // Any fan value above 2 up to 5 reads as more than one failure, and other
                    // unknown values read as a generic fan error.
                    switch (status)
                    {
                        case 0:
                            return "FAN: missing";
                        case 1:
                            return "FAN OK";
                        case 2:
                            return "FAN ERROR: 1 FAN Failure";
                        case 3:
                        case 4:
                        case 5:
                            return "FAN ERROR: More than One Failure";
                        default:
                            return "FAN ERROR";
                    }
                }
                else
                {
                    // For the card slots, values 2 to 5 name 1 to 4 failed converters, matching
                    // the counting in RefreshSlow.
                    switch (status)
                    {
                        case 0:
                            return "Empty Slot";
                        case 1:
                            return "Up Converter Card OK";
                        case 2:
                            return "Up Converter Card ERROR: 1 Up Failure";
                        case 3:
                            return "Up Converter Card ERROR: 2 Up Failure";
                        case 4:
                            return "Up Converter Card ERROR: 3 Up Failure";
                        case 5:
                            return "Up Converter Card ERROR: 4 Up Failure";
                        case 6:
                            // The position of this slot in MonitoSlots gives the monitoring
                            // number. The text is OK only if the node that serves that position
                            // (master or slave 1, 2 or 3) is currently attached.
                            if (MonitoSlots[0] == id)
                            {
                                if (myCONode_Central_Master != null)
                                {
                                    return "Monitoring 1 - OK";
                                }
                                return "Monitoring 1 - ERROR: CAN Failure";
                            }
                            else if (MonitoSlots[1] == id)
                            {
                                if (myCONode_Central_Slave1 != null)
                                {
                                    return "Monitoring 2 - OK";
                                }
                                return "Monitoring 2 - ERROR: CAN Failure";
                            }
                            else if (MonitoSlots[2] == id)
                            {
                                if (myCONode_Central_Slave2 != null)
                                {
                                    return "Monitoring 3 - OK";
                                }
                                return "Monitoring 3 - ERROR: CAN Failure";
                            }
                            else if (MonitoSlots[3] == id)
                            {
                                if (myCONode_Central_Slave3 != null)
                                {
                                    return "Monitoring 4 - OK";
                                }
                                return "Monitoring 4 - ERROR: CAN Failure";
                            }

                            // This is reached when the slot is status 6 but not among the first
                            // four recorded monitoring slots.
                            return "Monitoring  - ERROR: Too Many";
                        default:
                            return "ERROR";
                    }
                }

            }

            return "ERROR";
        }

        /// <summary>
        /// Evaluates each alarm rule and then derives the equipment's severity and status from the
        /// whole table.
        /// </summary>
        public override void UpdateAlarmTableAndStatus()
        {
            foreach (ElementAlarm ea in TableAlarm)
            {
                // Each rule is evaluated in its own try block, so one throwing rule is logged and
                // the remaining alarms are still decided.
                try
                {
                    if (ea.myActivationRules != null)
                    {
                        DecideOfAlarmState(ea.myActivationRules(), ea);
                    }
                }
                catch (Exception ee)
                {
                    minenorMonitoringGlobals.debug.AddToList_Exceptions(ee);
                }
            }

            // The highest severity type and level across all alarms become the equipment's own.
            myAlarmSeverityType = Alarms.GetHighestAlarmSeverityType(TableAlarm);
            myAlarmSeverityLevel = Alarms.GetHighestAlarmSeverityLevel(TableAlarm);

            // Any severity other than normal puts the equipment in the alarms status. Only a fully
            // normal table gives the normal status.
            if (myAlarmSeverityType != SomeEnum.severity_type.normal)
            {
                myStatus = SomeEnum.Status.alarms;
            }
            else
            {
                myStatus = SomeEnum.Status.normal;
            }
        }

        #endregion
    }
}
