/*
 * Drives one DC power system: the constructor wires it under its parent energy system and sets
 * empty defaults, and later calls depend on an MCU master node being found and assigned.
 * InitTableControl turns each operator command into a numbered control whose delegate calls a CMD_
 * method, sets a battery flag, or parses and checks the argument first. RefreshMCUSlaveList keeps
 * the slave list in step with the MCUs found on the CANopen dictionary, and the rest are small
 * helpers for LVD node ids, emulated rectifiers and rectifier remote-off decisions.
 */
using System;
using System.Collections.Generic;

using Minenor.LibElements;
using Minenor.LibCanOpen;
using Minenor.LibModels;
using Minenor.ExpressionEvaluation;

namespace Minenor.LibEquipment
{
    public partial class DC_System : Equipment
    {
        #region AllFields

        /// <summary>
        /// Stays null until the master MCU is assigned; MCUMasterType guards against null, but
        /// RefreshMCUSlaveList and the counter control's getter read it directly.
        /// </summary>
        public Node_MCU myNodeMCUMaster = null;
        /// <summary>
        /// The predefined battery configuration control returns COMMAND_CANCELED while this is
        /// null.
        /// </summary>
        public Node_LVD myNodeLVD = null; // Maybe in futur there will be more than one LVD
        /// <summary>
        /// Every ECO_ field below is assigned in InitTableControl; the battery current offset
        /// control (id 21) is built there without a field.
        /// </summary>
        private ElementControl ECO_BackToFloat;     // The DC system must go back in floating mode.
        private ElementControl ECO_StartBattTest;   // The DC system must start a battery test
        private ElementControl ECO_ForceBattTest;   // The DC system must force a battery test
        private ElementControl ECO_StartBoostMode;      // The DC system must go in boost mode (if no alarms are active on the system).
        private ElementControl ECO_OpenTheLVD;   // The LVD must be opened
        private ElementControl ECO_CloseTheLVD;  // The LVD must be closed
        private ElementControl ECO_ResetBatCurrentIntegration;  // Reset the integration of the battery current.                                                          
        private ElementControl ECO_ResetLastBatTestState;       // Reset the state of the last battery test. If an alarm 'Battery Last Test Failed' is set,
                                                                // the alarm will be cleared.
        private ElementControl ECO_ApplyPredefinedBatteryConfiguration; 	// Talsaro control field. 
        private ElementControl ECO_SaveConfigurationInMCU; 		// Talsaro control field. 
        private ElementControl ECO_SetCounterValue; //Controle field to set the dig input counter id # 4 value. This field is part of the counter Dashboard.

        #endregion AllFields

        // The DC system id is the MCU node id - 100; the DC system is present when its MCU is found (RefreshSlow)
        public DC_System(MinenorMonitoringGlobals _minenorMonitoringGlobals, EnergySystem _myParentEnergySystem, uint anid)
            : base(_minenorMonitoringGlobals, _myParentEnergySystem, "DC System", "dc_system", anid, _myParentEnergySystem.myLevel + 1,
                _myParentEnergySystem.SNMP_relOID + "21." + anid.ToString() + ".", _myParentEnergySystem.GetAbolutePath(), _myParentEnergySystem.GetAboluteXPath(), "dc")
        {
            myParentEnergySystem = _myParentEnergySystem;
            ElectronicNodeIdList = new List<uint>();
            // The AC phase evaluators start with empty expressions, and the smart rectifier off
            // condition starts as the constant expression False.
            eval_AC_Phase1Voltage = new ExpressionEval("", minenorMonitoringGlobals);
            eval_AC_Phase2Voltage = new ExpressionEval("", minenorMonitoringGlobals);
            eval_AC_Phase3Voltage = new ExpressionEval("", minenorMonitoringGlobals);
            SmartRectOffCondition = new ExpressionEval("False", minenorMonitoringGlobals);
            Present = false;
            InitVOD_DC();
        }

        #region MyRegion

        /// <summary>
        /// Tells whether the master MCU's software info starts with the given text, so each product
        /// family can be matched by its prefix; for example SW_Info "ABC-12" with astring "ABC"
        /// gives true. With no master it gives false.
        /// </summary>
        public bool MCUMasterType(string astring)
        {
            if(myNodeMCUMaster == null)
            {
                return false;
            }
            if(myNodeMCUMaster.SW_Info.StartsWith(astring))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Joins the node ids with commas and no spaces, in list order, for example [121, 123]
        /// gives "121,123"; an empty list gives "".
        /// </summary>
        public string GetLVDNodeIdString()
        {
            string str = "";
            for(int i=0; i<ElectronicNodeIdList.Count; i++)
            {
                if(i > 0)
                {
                    str += ",";
                }
                str += ElectronicNodeIdList[i].ToString();
            }
            return str;
        }

        /// <summary>
        /// Parses a comma-separated id list into a new list and swaps it in only when every entry
        /// parses, so a single bad entry returns BAD_ARGUMENT and leaves the old list unchanged.
        /// </summary>
        public SomeEnum.SetValueCode SetLVDNodeIdString(string astring)
        {
            // An empty string is the way to clear the list; it is the only input that empties it.
            if(astring == "") // Whitout this condition an error will occur with astring.Split's output.
            {
                ElectronicNodeIdList.Clear();   
                return SomeEnum.SetValueCode.OK;
            }

            string[] splitted_node_id_list;
            splitted_node_id_list = astring.Split(',');

            List<UInt32> NewElectronicNodeIdList = new List<UInt32>();
            for(int i=0; i< splitted_node_id_list.Length; i++)
            {
                UInt32 a_node_id = 0;
                // Each entry is parsed with the bounds 121u and 124u; an entry with spaces or any
                // text the parser rejects makes the whole call fail.
                if (SomeFunctions.TryParseAndWriteUInt(splitted_node_id_list[i], ref a_node_id, 121u, 124u))
                {
                    NewElectronicNodeIdList.Add(a_node_id);
                }
                else
                {
                    // Returns before the assignment below, so ElectronicNodeIdList keeps its
                    // previous content.
                    return SomeEnum.SetValueCode.BAD_ARGUMENT;
                }
            }
            // Sorted ascending, so "123,121" is stored as [121, 123]; duplicates are kept.
            NewElectronicNodeIdList.Sort();
            ElectronicNodeIdList = NewElectronicNodeIdList; 

            return SomeEnum.SetValueCode.OK;
        }

        #endregion MyRegion
        /// <summary>
        /// Builds the control table with ids grouped by theme: 1 to 4 DC mode, 11 and 12 LVD, 21 to
        /// 45 battery, 51 save, 61 counters, then the standard equipment controls are added last.
        /// </summary>
        public override void InitTableControl()
        {
            // The command delegates ignore their argument unless the control is created with true
            // after its description; only ids 45 and 61 take a value.
            ECO_BackToFloat = new ElementControl(TableControl, 1
                , "Back To Float", "DC Mode", /*AC_NotNeeded*/""
                , delegate(string value)
                {
                    CMD_BackToFloat();
                    return SomeEnum.SetValueCode.COMMAND_EXECUTED;
                }
                , "The dc system must go back in floating mode."
                , false);

            ECO_StartBattTest = new ElementControl(TableControl, 2
            , "Start Battery Test", "DC Mode", /*AC_NotNeeded*/""
            , delegate(string value)
            {
				// A false result from CMD_StartBattTest is reported as COMMAND_CANCELED instead of
				// COMMAND_EXECUTED.
				if (!CMD_StartBattTest())
				{ return SomeEnum.SetValueCode.COMMAND_CANCELED; }
                return SomeEnum.SetValueCode.COMMAND_EXECUTED;
            }
            , "The dc system must start a battery test."
            , false, null, SomeEnum.LicOptions.Battery);

            ECO_ForceBattTest = new ElementControl(TableControl, 3
            , "Force Battery Test", "DC Mode", /*AC_NotNeeded*/""
            , delegate(string value)
            {
                CMD_ForceBattTest();
                return SomeEnum.SetValueCode.COMMAND_EXECUTED;
            }
            , "The dc system must force a battery test."
            , false, null, SomeEnum.LicOptions.Battery);

            ECO_StartBoostMode = new ElementControl(TableControl, 4
            , "Start Boost Mode", "DC Mode", /*AC_NotNeeded*/""
            , delegate(string value)
            {
                CMD_StartBoost();
                return SomeEnum.SetValueCode.COMMAND_EXECUTED;
            }
            , "The dc system must go in boost mode."
            , false, null, SomeEnum.LicOptions.Battery);

            ECO_OpenTheLVD = new ElementControl(TableControl, 11
            , "Open The LVD", "LVD", /*AC_NotNeeded*/""
            , delegate(string value)
            {
                // Opening and closing the LVD only set or clear Force_Open_LVD on the battery
                // object; nothing else is sent here.
                the_battery.Force_Open_LVD = true;
                return SomeEnum.SetValueCode.COMMAND_EXECUTED;
            }
            , "The LVD must be opened", false);

            ECO_CloseTheLVD = new ElementControl(TableControl, 12
            , "Close The LVD", "LVD", /*AC_NotNeeded*/""
            , delegate(string value)
            {
                the_battery.Force_Open_LVD = false;
                return SomeEnum.SetValueCode.COMMAND_EXECUTED;
            }
            , "The LVD must be closed", false);

            new ElementControl(TableControl, 21
            , "Correct Battery Current Offset"
            , "Battery"
            , /*AC_NotNeeded*/""
            , delegate(string value)
            {
                CMD_CorrectIbatOffset();
                return SomeEnum.SetValueCode.COMMAND_EXECUTED;
            }
            , ""
            , false);

            ECO_ResetBatCurrentIntegration = new ElementControl(TableControl, 31
            , "Reset Battery Current Integration"
            , "Battery"
            , /*AC_NotNeeded*/""
            , delegate(string value)
            {
                CMD_ResetBatCurrentIntegration();
                return SomeEnum.SetValueCode.COMMAND_EXECUTED;
            }
            , "Reset the integration of the battery current."
            , false);

            ECO_ResetLastBatTestState = new ElementControl(TableControl, 41
            , "Reset Last Battery Test State", "Battery", /*AC_NotNeeded*/""
            , delegate(string value)
            {
                CMD_ResetLastBatTestState();
                return SomeEnum.SetValueCode.COMMAND_EXECUTED;
            }
            , "Reset the state of the last battery test. If an alarm 'Battery Last Test Failed' is set, the alarm will be cleared.", false, null, SomeEnum.LicOptions.Battery);

            // Decided once, when the table is built: the control exists only for an MCU_0348M4
            // master whose soft-specific id is valid and equals 2, so with no master, or another
            // type, ECO_ApplyPredefinedBatteryConfiguration stays null.
            if (MCUMasterType(DaltaliaProducts.MCU_0348M4.Software12NC))
            {
                if (myNodeMCUMaster.CO_Conf_SoftSpecificID.valid)
                {
                    if (myNodeMCUMaster.CO_Conf_SoftSpecificID.value == 2)
                    {
                        ECO_ApplyPredefinedBatteryConfiguration = new ElementControl(TableControl, 45
                            , "Apply Predefined Battery Configuration"
                            , "Battery", /*AC_NotNeeded*/ ""
                            , delegate(string value)
                            {
                                // Any exception from parsing or applying the configuration is
                                // reported as BAD_ARGUMENT.
                                try
                                {
                                    if (myNodeLVD == null)
                                    {
                                        return SomeEnum.SetValueCode.COMMAND_CANCELED;
                                    }
                                    // The value is first checked and stored as the requested
                                    // configuration; only then is its number sent to the LVD node,
                                    // whose false result gives COMMAND_CANCELED.
                                    if (the_battery_predefined_configurations.ApplyNewConfig(value) == SomeEnum.SetValueCode.OK)
                                    {
                                        int new_config = the_battery_predefined_configurations.new_minenor_requested_config;
                                        if (myNodeLVD.ApplyNewBatConfig(new_config) == true)
                                        {
                                            return SomeEnum.SetValueCode.COMMAND_EXECUTED;
                                        }
                                        else
                                        {
                                            return SomeEnum.SetValueCode.COMMAND_CANCELED;
                                        }
                                    }
                                    else
                                    {
                                        return SomeEnum.SetValueCode.BAD_ARGUMENT;
                                    }
                                }
                                catch
                                {
                                    return SomeEnum.SetValueCode.BAD_ARGUMENT;
                                }
                            }
                            , "", true
                            , delegate()
                            {
                                // Shows the configuration most recently requested, not one read
                                // back from the LVD node.
                                return the_battery_predefined_configurations.GetBatConfString(the_battery_predefined_configurations.new_minenor_requested_config);
                            }
                        );
                        // Marked Custom so the set of allowed arguments comes from the predefined
                        // configuration list below.
                        ECO_ApplyPredefinedBatteryConfiguration.myECType = SomeEnum.EC_Type.Custom;
                        ECO_ApplyPredefinedBatteryConfiguration.myGetArrayOfAvailableArguments = delegate()
                        {
                            return the_battery_predefined_configurations.GetConfigStringList();
                        };
                    }
                }
            }

            ECO_SaveConfigurationInMCU = new ElementControl(TableControl, 51
            , "Save Configuration In MCU"
            , "Save", /*AC_NotNeeded*/""
            , delegate(string value)
            {
				// A failed save returns COMMAND_ERROR, unlike the battery test, which returns
				// COMMAND_CANCELED.
				if (!CMD_SaveConfig())
				{ return SomeEnum.SetValueCode.COMMAND_ERROR; }
					
                return SomeEnum.SetValueCode.COMMAND_EXECUTED;
            }
            , "Save configuration parameters in the MCU microcontroller. If comp@s is not present, the system will be correctly managed."
            , false);

            ECO_SetCounterValue = new ElementControl(TableControl
                , 61
                , "Set Digital Input 4 Counter Value"
                , "Counters", /*AC_NotNeeded*/""
                , delegate(string value)
                {
                    // UInt32.Parse throws on empty, non-numeric, negative or too-large text, for
                    // example "-1" or "4294967296", and any exception from CMD_SetCounterDig4 also
                    // lands in the catch; both give BAD_ARGUMENT.
                    UInt32 anewval = 0;
                    try
                    {
                        anewval = UInt32.Parse(value);
                        CMD_SetCounterDig4(anewval);
                        return SomeEnum.SetValueCode.COMMAND_EXECUTED;
                    }
                    catch
                    {
                    }
                    return SomeEnum.SetValueCode.BAD_ARGUMENT;
                }
                , "Set Counter Value", true,
                delegate()
                {
                    // Displays the master MCU's digital input 4 counter value, so this getter
                    // needs myNodeMCUMaster to be set.
                    return myNodeMCUMaster.CO_CounterDig4.value.ToString();
                }
                );
            
            // Runs after every DC specific control so the standard ones come last in the table.
            AddStandardEquipmentControl();
        }

        /// <summary>
        /// Slaves must sit at node ids directly after the master's; each call adds or removes at
        /// most one slave and then calls itself again until the list length matches the count
        /// found.
        /// </summary>
        public void RefreshMCUSlaveList()
        {
            if (myNodesMCUSlave == null)
            {
                myNodesMCUSlave = new List<Node_MCU>();
            }
            uint CORD_MCU_NumberOfMCU;
            // Counts upward from master id plus 1 and stops at the first id that is missing, null,
            // or not in slave mode; for example master 101 with slaves at 102 and 103 and nothing
            // at 104 ends with the counter at 3, meaning 2 slaves.
            for (CORD_MCU_NumberOfMCU = 1;
                minenorMonitoringGlobals.cANOpen.DicoNodeMCU.ContainsKey(this.myNodeMCUMaster.myNodeId + CORD_MCU_NumberOfMCU); //Seach Slaves START
                CORD_MCU_NumberOfMCU++)
            {
                if (minenorMonitoringGlobals.cANOpen.DicoNodeMCU[this.myNodeMCUMaster.myNodeId + CORD_MCU_NumberOfMCU] == null
                    ||
                    minenorMonitoringGlobals.cANOpen.DicoNodeMCU[this.myNodeMCUMaster.myNodeId + CORD_MCU_NumberOfMCU].CO_DC_Mode.value != (uint)MCU_DC_Mode.MCU_Slave //Seach Slaves END
                    )
                {
                    break;
                }
            }

            // Too few slaves: append the node at the next id, so with 1 slave already listed, node
            // master+2 is added.
            if (myNodesMCUSlave.Count < CORD_MCU_NumberOfMCU - 1)//If Bitmap and Node dictionary have differents number of nodes.
            {
                myNodesMCUSlave.Add(minenorMonitoringGlobals.cANOpen.DicoNodeMCU[
                    (uint)(this.myNodeMCUMaster.myNodeId + myNodesMCUSlave.Count + 1)]);
                // Count has already grown by the Add, so this index points at the node just
                // appended.
                minenorMonitoringGlobals.cANOpen.DicoNodeMCU[(uint)(this.myNodeMCUMaster.myNodeId + myNodesMCUSlave.Count)].IsAssignedAsSlave = true;
                // Tables are numbered Count+1, so the first slave gets table 2.
                AddMCUSlave_DataTable(myNodesMCUSlave.Count + 1);
                AddMCUSlave_ConfigTable(myNodesMCUSlave.Count + 1);
                AddMCUSlave_DescriptionTable(myNodesMCUSlave.Count + 1);
                #region Remove current branch informations in MCU slaves

                // For these three master types each newly added slave has its analog rectifier
                // current count set to 0.
                if (
                    (MCUMasterType(DaltaliaProducts.MCU_30110.Software12NC))
                    || (MCUMasterType(DaltaliaProducts.MCU_3096.Software12NC))
                    || (MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC))
                    )
                {
                    if (myNodesMCUSlave[myNodesMCUSlave.Count - 1] != null)
                    {
                        //Remove branches #5, #6, #7 and #8
                        myNodesMCUSlave[myNodesMCUSlave.Count - 1].SetNumberOfAnalogRectifierCurrent(0);
                    }
                }
                // The recursive call rescans the dictionary and adds the next slave, or stops when
                // the counts match.
                RefreshMCUSlaveList(); // To find other MCU slaves
                #endregion
            }
            else if (myNodesMCUSlave.Count > CORD_MCU_NumberOfMCU - 1)//If Bitmap and Node dictionary have differents number of nodes.
            {
                // Too many slaves: drop the last one, clean up the tables, and recurse until the
                // counts agree; IsAssignedAsSlave is not cleared here.
                myNodesMCUSlave.RemoveAt(myNodesMCUSlave.Count - 1);
                MCUSlaveRemoveUnusedDataTable();
                MCUSlaveRemoveUnusedConfigTable();
                MCUSlaveRemoveUnusedDescriptionTable();
                RefreshMCUSlaveList(); // To find other MCU slaves
            }
        }

        /// <summary>
        /// Creates a rectifier with the given id under this DC system, one level deeper and on this
        /// system's SNMP relative OID, and adds it as sub equipment.
        /// </summary>
        public void EmulationAddRectifierWithId(uint id)
        {
            Rectifier arect = new Rectifier(this.minenorMonitoringGlobals, (uint)id, this.SNMP_relOID, this.myLevel + 1, this);
            this.AddSubEquipment(arect);
        }

        /// <summary>
        /// With smart rectifier mode on, the automatic off list decides; otherwise the forced off
        /// list does, so only one list is consulted per call.
        /// </summary>
        public bool RectifierWithIdMustBeRemoteOff(uint rect_id)
        {
            if (smartRectOn)
            {
                return ListAutomaticRectifierOffId.Contains(rect_id);
            }
            else
            {
                return ListForcedRectifierOffId.Contains(rect_id);
            }
        }
    }
}
