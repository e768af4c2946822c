/*
 * Models one rectifier module on the CAN bus as monitored equipment under a DC system, reading
 * every value from a Node_Rectifier_Alpha object dictionary. The Init methods build the
 * description, alarm, data and control tables from delegates, so each read goes to the node's
 * entries at the time it is evaluated. RefreshSlow drives the periodic work. It drops the
 * rectifier once its node leaves the CANopen rectifier registry, paces alarm refresh requests, and
 * sends the start/stop commands the DC system calls for. It also works off load-share and ccc
 * offsets in small steps. Every command is an 8-byte frame sent through RPDO_Send to PDO 2 of the
 * node, told apart by its first byte.
 */
using System;
using System.Windows.Forms;
using Minenor.LibCanOpen;
using Minenor.LibElements;


namespace Minenor.LibEquipment
{
    public class Rectifier_Alpha : Equipment
    {
        #region Enums
        /// <summary>
        /// Members have values 0 to 10 by position, and cordex_status_mode casts the low four bits
        /// of the status word straight to this type, so the order must not change.
        /// </summary>
        public enum Cordex_status_mode
        {
            OD_STATUS_NO_MODE,
            OD_STATUS_FLOAT_MODE,
            OD_STATUS_EQUALIZE_MODE,
            OD_STATUS_BATTERY_TEST_MODE,
            OD_STATUS_SAFE_MODE,
            OD_STATUS_SOFT_START_MODE,
            OD_STATUS_SYSTEM_START_DELAY,
            OD_STATUS_MODULE_START_DELAY,
            OD_STATUS_MODULE_OFF,
            OD_STATUS_THERMAL_SHUTDOWN,
            OD_STATUS_INPUT_SHUTDOWN
        }
        #endregion


        #region Var Class
        public Minenor.LibCanOpen.Node_Rectifier_Alpha myCANRectifier;
        public DC_System_Cordex myDCSystem;
        public bool IsWaitingCurrentUpdate = false;

        Cordex_Boolean_Settings cordex_boolean_settings;

        #region Commands
        ElementControl ECO_LocateRect = null;
        ElementControl ECO_ChangePhase = null;

        #region Controls
        #endregion
        #endregion
        #region Variables
        #region alarms
        public ElementAlarm EA_AC_FAIL = null;
        public ElementAlarm EA_RECTIFIER_FAIL = null;


        public ElementAlarm EA_TEMP_ERROR = null;
        public ElementAlarm EA_REMOTE_OFF = null;

        public ElementAlarm EA_AC_HIGH = null;
        public ElementAlarm EA_SHORT_ERROR = null;
        public ElementAlarm EA_FAN_ERROR = null;
        public ElementAlarm EA_DERATING_ERROR = null;
        public ElementAlarm EA_AC_DERATING = null;
        public ElementAlarm EA_THERMAL_DERATING = null;
        public ElementAlarm EA_BATTERY_TEST = null;
        public ElementAlarm EA_Comm_Error = null;


        #endregion

        #region Data
        public ElementData ED_OutputPower = null;
        public ElementData ED_OutputVoltage = null;
        public ElementData ED_OutputCurrent = null;
        public ElementData ED_OutputPowerMax = null;
        public ElementData ED_OutputCurrentMax = null;
        public ElementData ED_RectMode = null;

        public ElementData ED_InputVoltage = null;
        public ElementData ED_Temperature = null;

        public ElementData ED_TemperatureMaxReached = null;
        public ElementData ED_FanVoltage = null;
        public ElementData ED_PowerRating = null;

        public ElementData ED_ServiceTime = null;

        public ElementData ED_ThermalAging = null;
        public ElementData ED_ConvertedEnergy = null;
        public ElementData ED_Low_Temperature_Count = null;
        public ElementData ED_HighInputVoltageCount = null;

        bool test = false;
        #endregion

        #endregion
        #endregion

        #region Accessor
        public string CordexStatusModeToString(Cordex_status_mode csm) 
        {
            // Any value without a case here maps to "???", including 11 to 15, which the four-bit
            // mask in cordex_status_mode can also produce.
            switch (csm)
            {
                case Cordex_status_mode.OD_STATUS_NO_MODE: return "Unknown";
                case Cordex_status_mode.OD_STATUS_FLOAT_MODE: return "Float";
                case Cordex_status_mode.OD_STATUS_EQUALIZE_MODE: return "Equalize";
                case Cordex_status_mode.OD_STATUS_BATTERY_TEST_MODE: return "Battery Test";
                case Cordex_status_mode.OD_STATUS_SAFE_MODE: return "Safe";
                case Cordex_status_mode.OD_STATUS_SOFT_START_MODE: return "Soft Start Mode";
                case Cordex_status_mode.OD_STATUS_SYSTEM_START_DELAY: return "System Start Delay";
                case Cordex_status_mode.OD_STATUS_MODULE_START_DELAY: return "Module Start Delay";
                case Cordex_status_mode.OD_STATUS_MODULE_OFF: return "Module Off";
                case Cordex_status_mode.OD_STATUS_THERMAL_SHUTDOWN: return "Thermal Shutdown";
                default: return "???";
            }
        }
        public Cordex_status_mode cordex_status_mode
        {
            get
            {
                // Only bits 0 to 3 are kept. For example, a status of 0x0C01 gives 1 (float mode),
                // while bits 10 and 11 are left to the Status_ properties.
                uint mode = myCANRectifier.OD_RECT_Status.value & (uint)0x000F;
                return (Cordex_status_mode)mode;
            }
        }

        public bool IsActive
        {
            get
            {
                // Active means float, equalize or battery-test mode, and also that the node has
                // answered within the 10000 passed to DeviceIsNotRespondingSince.
                return (cordex_status_mode == Cordex_status_mode.OD_STATUS_FLOAT_MODE ||
                             cordex_status_mode == Cordex_status_mode.OD_STATUS_BATTERY_TEST_MODE ||
                             cordex_status_mode == Cordex_status_mode.OD_STATUS_EQUALIZE_MODE)
                             && !Rect_Comms_Lost;
            }
        }

        public float OutputVoltage
        {
            get { return myCANRectifier.OD_VOUT.value; }
        }
        public float OutputCurrent
        {
            get { return myCANRectifier.OD_IOUT.value; }
        }
        public float OutputPower
        {
            get { return myCANRectifier.OD_POUT.value; }
        }
        public float OutputCurrentMax
        {
            get { return myCANRectifier.OD_IMAX_HW.value; }
        }
        public float OutputCurrentMax_Nominal
        {
            get { return myCANRectifier.OD_Current_Limit_Nominal.value; }
        }
        public float OutputPowerMax//Hardware Power
        {
            get { return (float)myCANRectifier.OD_PMAX.value; }
        }
        public float OutputPowerMax_Nominal
        {
            get { return myCANRectifier.OD_Power_Limit_Nominal.value; }
        }
        public float ACInputVoltage
        {
            get { return myCANRectifier.OD_VIN.value; }
        }


        public bool Status_CurrentLimitEnabled
        {
            // Each Status_ flag tests one bit of the same status word that holds the mode. Here it
            // is bit 10 (mask 0x400), and ToBool turns any nonzero result into true.
            get { return ToBool(myCANRectifier.OD_RECT_Status.value & (uint)(1 << 10)); }
        }
        public bool Status_PowerLimitEnabled
        {
            get { return ToBool(myCANRectifier.OD_RECT_Status.value & (uint)(1 << 11)); }
        }
        public bool Status_FoldBackEnabled
        {
            get { return ToBool(myCANRectifier.OD_RECT_Status.value & (uint)(1 << 14)); }
        }
        public bool Status_AlarmChange
        {
            get { return ToBool(myCANRectifier.OD_RECT_Status.value & (uint)(1 << 9)); }
        }
        public bool Status_LocateModule
        {
            get { return ToBool(myCANRectifier.OD_RECT_Status.value & (uint)(1 << 7)); }
        }

        public bool Status_ChargeCurrent
        {
            get { return ToBool(myCANRectifier.OD_RECT_Status.value & (uint)(1 << 6)); }
        }
        #endregion

        #region Base Method
        // The rectifier id is its CAN node id
        public Rectifier_Alpha(MinenorMonitoringGlobals _minenorMonitoringGlobals, DC_System_Cordex _myDCSystem, Node_Rectifier_Alpha aNode)
            : base(_minenorMonitoringGlobals, _myDCSystem, "Rectifier", "rectifier", aNode.myNodeId, _myDCSystem.myLevel + 1,
                _myDCSystem.SNMP_relOID + "23." + aNode.myNodeId.ToString() + ".", _myDCSystem.GetAbolutePath(), _myDCSystem.GetAboluteXPath(), "rect")
        {
            // The base arguments place the rectifier one level below the DC system. Its SNMP
            // relative OID is the system's OID plus "23.", the node id and a dot, so a system at
            // "1.4." with node 7 gives "1.4.23.7.".
            myDCSystem = _myDCSystem;
            myCANRectifier = aNode;
            // Holds the boolean settings that RefreshSlow passes to CheckAndUpdateIfNecessary
            // together with the node's configuration entry.
            cordex_boolean_settings = new Cordex_Boolean_Settings();
        }

        public override void ExecuteOnSubEquipmentListChanged()
        {

        }
        #region refresh
        public override void RefreshSubElements(Boolean recursive)//refresh: data,alarms,compute status
        {
            //NOTHING to do, no SubElements;
        }
        #endregion

        #region Init
        public override void InitTableDescription()
        {
            #region list
            // Each entry reads the dictionary through a lambda when evaluated, not once here. The
            // numbers 1, 4, 5 and 21 are the entry ids.
            new ElementDescription(TableDescription, 1,
                "Product Name", "Product Info", "", 
                () => myCANRectifier.OD_Manufacturer_Device_Name.GetEntryAsString(),
                null, "The rectifier product name", SomeEnum.LicOptions.Asset);
            new ElementDescription(TableDescription, 4,
                "Software Reference", "Product Info", "",
                () => myCANRectifier.OD_Manufacturer_Software_Version.GetEntryAsString(),
                null, "The rectifier software reference",SomeEnum.LicOptions.Asset);
            new ElementDescription(TableDescription, 5,
                "Serial Number", "Product Info", "", 
                () => myCANRectifier.theCAnOpenStdEntry.OD_SerialNumber.value.ToString(),
                null, "The rectifier serial number", SomeEnum.LicOptions.Asset);

            new ElementDescription(TableDescription, 21,
                "CAN Node Id", "CAN Bus", "", 
                () => myCANRectifier.myNodeId.ToString(), 
                null, "The CAN Bus Node ID", SomeEnum.LicOptions.Basic);
            #endregion
        }

        #region LLS Master
        //getter
        public uint GetPhaseNumber()
        {
            // The LSS dictionary is keyed by the node id narrowed to a byte. A node without an
            // entry there reads as phase 0, which the Phase Number data describes as unconfigured.
            if (minenorMonitoringGlobals.cANOpen.LLSMaster.dicoLssDevices.ContainsKey((Byte)myCANRectifier.myNodeId))
            {
                return (uint)minenorMonitoringGlobals.cANOpen.LLSMaster.dicoLssDevices[(Byte)myCANRectifier.myNodeId].phase;
            }
            else return 0;
        }
        //setter
        public bool SetPhaseNumber(uint newphase)
        {
            // Without an LSS entry, nothing is changed and false is returned, which the Change
            // Phase control reports as COMMAND_CANCELED.
            if (minenorMonitoringGlobals.cANOpen.LLSMaster.dicoLssDevices.ContainsKey((Byte)myCANRectifier.myNodeId))
            {
                minenorMonitoringGlobals.cANOpen.LLSMaster.dicoLssDevices[(Byte)myCANRectifier.myNodeId].phase = newphase;
                return true;
            }
            else return false;
        }
        
        #endregion
        public override void InitTableAlarm()
        {
            // Clearing first lets the table be rebuilt without duplicate entries. Ids run 1 to 5
            // and 7, then 10 to 12 from the counter below.
            TableAlarm.Clear();
            EA_RECTIFIER_FAIL = new ElementAlarm(TableAlarm, 1, "Rectifier Fail", SomeEnum.severity_type.major, 0, 0,
                    delegate
                    {
                        return Rectifier_Fail;
                    }, "The rectifier must be replaced because of a DC Failure.");
            new ElementAlarm(TableAlarm, 2, "Minor Problem", SomeEnum.severity_type.minor, 0, 0,
                    delegate
                    {
                        return Rectifier_Minor;
                    }, "There is a minor problem.");

            EA_AC_FAIL = new ElementAlarm(TableAlarm, 3, "AC Failure", SomeEnum.severity_type.major, 0, 0,
                    delegate
                    {
                        return Rect_AC_Mains_Fail;
                    }, "The rectifier is in AC Failure.");

            EA_TEMP_ERROR = new ElementAlarm(TableAlarm, 4, "Over Temperature", SomeEnum.severity_type.major, 0, 0,
                    delegate
                    {
                        return Rectifier_Temperature_Error;
                    }, "The rectifier is too warm.");
            EA_REMOTE_OFF = new ElementAlarm(TableAlarm, 5, "Remote Off", SomeEnum.severity_type.warning, 0, 0,
                    delegate
                    {
                        // Remote Off is suppressed while AC Failure is active, so a mains loss
                        // that also turns the module off raises only the AC alarm. This delegate
                        // calls EA_AC_FAIL's rule when evaluated, so that alarm must already exist
                        // by then.
                        return cordex_status_mode == Cordex_status_mode.OD_STATUS_MODULE_OFF
                            && !EA_AC_FAIL.myActivationRules();
                    }, "The rectifier is in remote off.");
            EA_Comm_Error = new ElementAlarm(TableAlarm, 7, "Communication Error", SomeEnum.severity_type.warning, 0, 0,
                    delegate
                    {
                        return Rect_Comms_Lost;
                    }, "The rectifier is in remote off.");

            // The counter is pre-incremented, so the next three alarms get ids 10, 11 and 12.
            int i = 9;


            EA_FAN_ERROR = new ElementAlarm(TableAlarm, ++i, "Fan Error", SomeEnum.severity_type.major, 0, 0,
                    delegate
                    {
                        return Rect_Fan_Fail_Alarm;
                    }, "The FAN is defect");
            new ElementAlarm(TableAlarm, ++i, "Current Limitation", SomeEnum.severity_type.warning, 0, 0,
                   delegate
                   {
                       return Rectifier_Current_Limit;
                   }, "The rectifier is in current limit");
            new ElementAlarm(TableAlarm, ++i, "Power Limitation", SomeEnum.severity_type.warning, 0, 0,
                   delegate
                   {
                       return Rectifier_Power_Limit;
                   }, "The rectifier is in power limit");
        }

        public override void InitTableData()
        {
            // Ids here are 1, 3, 7, 8 and 11 to 15. Each entry has a text getter with one or two
            // decimals in the shared number format, so 54.26 shows as 54.3 under "F1", plus a raw
            // object getter.
            ED_OutputCurrent = new ElementData(TableData, elementDataRecords, 1,
                "Output Current", "Output", "", SomeEnum.Unit.Ampere, 
                () => myCANRectifier.OD_IOUT.value.ToString("F1", MinenorStaticVars.theNumberFormat),
                () => (object)myCANRectifier.OD_IOUT.value, false,
                "The current delivered by the rectifier");

            ED_OutputVoltage = new ElementData(TableData, elementDataRecords, 3,
                "Output Voltage", "Output", "", SomeEnum.Unit.Volt,
                () => myCANRectifier.OD_VOUT.value.ToString("F1", MinenorStaticVars.theNumberFormat),
                () => (object)myCANRectifier.OD_VOUT.value, false,
                "The output voltage of the rectifier");

            new ElementData(TableData, elementDataRecords, 7,
                "Power Ratio", "Output", "", SomeEnum.Unit.percent,
                () => myCANRectifier.OD_PercentLoading.value.ToString("F1", MinenorStaticVars.theNumberFormat),
                () => (object)myCANRectifier.OD_PercentLoading.value, false,
                "This is the ratio power/available power");

            // Mode has only a text form: its raw getter returns null.
            ED_RectMode = new ElementData(TableData, elementDataRecords,8,
                "Rectifier Mode", "Mode", "", SomeEnum.Unit.None,
                () => CordexStatusModeToString(cordex_status_mode),
                () => null, false,
                "The internal mode of the rectifier");

            ED_InputVoltage = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 11,
                "Input Voltage", "Input", "", SomeEnum.Unit.Volt,
                () => ACInputVoltage.ToString("F1", MinenorStaticVars.theNumberFormat),
                () => (object)ACInputVoltage, false,
                "The rectifier AC Input voltage (For CAN capable rectifiers)", SomeEnum.LicOptions.Asset);

            ED_Temperature = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 12,
                "Temperature", "General", "", SomeEnum.Unit.DegreeCelcius,
                () => myCANRectifier.OD_TAMB.value.ToString("F1", MinenorStaticVars.theNumberFormat),
                () => (object)myCANRectifier.OD_TAMB.value, false,
                "The rectifier temperature (For CAN capable rectifiers)", SomeEnum.LicOptions.Asset);

            // The phase is cast to float for the raw value, and 0 is returned when the node has no
            // LSS entry.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 13,
                "Phase Number", "General", "", SomeEnum.Unit.None,
                () => GetPhaseNumber().ToString(),
                () => (object)(float)GetPhaseNumber(), false,
                "The rectifier Phase - 0 means unconfigured", SomeEnum.LicOptions.Basic);

            ED_ServiceTime = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 14,
                "Service Time", "General", "", SomeEnum.Unit.second,
                () => myCANRectifier.OD_SERVICE_TIME.value.ToString(),
                () => (object)myCANRectifier.OD_SERVICE_TIME.value, false,
                "The rectifier total service time, in second (For CAN capable rectifiers)", SomeEnum.LicOptions.Asset);

            ED_ConvertedEnergy = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 15,
                "Converted Energy", "General", "", SomeEnum.Unit.kJ,
                () => myCANRectifier.OD_ENERGY.value.ToString("F2", MinenorStaticVars.theNumberFormat),
                () => (object)myCANRectifier.OD_ENERGY.value, false,
                "The total energy converted by the rectifier since the production. (For CAN capable rectifiers)", SomeEnum.LicOptions.Asset);
        }


        public override void InitTableConfig()
        {
            // No configuration entries exist for this rectifier; the table is only cleared.
            TableConfig.Clear();
        }
        public override void InitTableControl()
        {
            TableControl.Clear();

            ECO_LocateRect = new ElementControl(TableControl, 1, "Locate Rectifier", "Locate", "",
                delegate(String value)
                {
                    // The value argument is ignored. ClearLocate_Rectifiers on the DC system runs
                    // before Locate with this node's id.
                    myDCSystem.ClearLocate_Rectifiers();
                    myDCSystem.Locate(myCANRectifier.myNodeId);

                    return SomeEnum.SetValueCode.COMMAND_EXECUTED;
                },
                "", false);

            ECO_ChangePhase = new ElementControl(TableControl, 5, "Change Phase Number", "Phase", "",
                delegate(String value)
                {
                    try
                    {
                        // No attached node gives COMMAND_CANCELED. Text that UInt32.Parse rejects
                        // (null, empty, non-numeric, negative or above the uint range) throws, is
                        // caught and gives BAD_ARGUMENT. A parsed phase for a node without an LSS
                        // entry gives COMMAND_CANCELED.
                        if (myCANRectifier == null) return SomeEnum.SetValueCode.COMMAND_CANCELED;
                        uint phase = 0;
                        try
                        {
                            phase = UInt32.Parse(value);
                            if (SetPhaseNumber(phase)) return SomeEnum.SetValueCode.COMMAND_EXECUTED;
                            else return SomeEnum.SetValueCode.COMMAND_CANCELED;
                        }
                        catch { }
                        return SomeEnum.SetValueCode.BAD_ARGUMENT;
                    }
                    catch
                    {
                        return SomeEnum.SetValueCode.BAD_ARGUMENT;
                    }
                },
                "", true,
                delegate()
                {         
                    return GetPhaseNumber().ToString();              
                }
            );
            // A custom control whose choice list offers phases "0" to "3". Its current value is
            // read back through GetPhaseNumber.
            ECO_ChangePhase.myECType = SomeEnum.EC_Type.Custom;
            ECO_ChangePhase.myGetArrayOfAvailableArguments = delegate()
            {   
                   return new string[] { "0","1","2","3"};
            };
        }
        #endregion
        #region Update
        public override void UpdateAlarmTableAndStatus()
        {
            #region computation
            // Alarms without a rule are skipped and keep their state. Severity type and level are
            // then taken as the highest over the whole table.
            foreach (ElementAlarm a in this.TableAlarm)
            {
                if (a.myActivationRules != null)
                    DecideOfAlarmState(a.myActivationRules(), a);
            }
            this.myAlarmSeverityType = Alarms.GetHighestAlarmSeverityType(TableAlarm);
            myAlarmSeverityLevel = Alarms.GetHighestAlarmSeverityLevel(TableAlarm);

            // Absence outranks alarms: a rectifier marked absent by RefreshSlow shows absent even
            // with active alarms. Normal needs both presence and no severity.
            if (!Present)
            {
                myStatus = SomeEnum.Status.absent;
            }
            else if (myAlarmSeverityType != SomeEnum.severity_type.no_severity)
            {
                myStatus = SomeEnum.Status.alarms;
            }
            else
            {
                myStatus = SomeEnum.Status.normal;
            }      
            #endregion
        }
        #endregion

       

        /// <summary>
        /// Counts RefreshSlow calls that get past the presence check, to pace alarm vector
        /// requests.
        /// </summary>
        int counter_alarm_refresh=0;
        public override void RefreshSlow()
        {

            // Once the node is gone from the CANopen rectifier registry, this equipment is marked
            // absent and for removal, and nothing else in this refresh runs.
            if (!minenorMonitoringGlobals.cANOpen.DicoNodeRectifiersAlpha.ContainsValue(myCANRectifier))
            {
                Present = false;
                MustBeRemoved = true;
                return;
            }
            else
            {
                Present = true;
            }
            // Requests the alarm vector on the first call and on every tenth after, at counts 0,
            // 10, 20 and so on.
            if (counter_alarm_refresh % 10 == 0)
            {
                AskAlarmVectorRefresh();
            }
            counter_alarm_refresh++;
            // Start/stop is re-sent on every slow refresh until the reported mode changes. The
            // restart branch skips a rectifier in Rectifier_Fail, so a failed module is only ever
            // stopped here.
            bool myDCSystemRectMustBeRemoteOff = myDCSystem.RectifierWithIdMustBeRemoteOff(id);
            if ((cordex_status_mode != Cordex_status_mode.OD_STATUS_MODULE_OFF) && myDCSystemRectMustBeRemoteOff != false)
            {
                StartStop(true);
            }
            else if ((cordex_status_mode == Cordex_status_mode.OD_STATUS_MODULE_OFF) && !myDCSystemRectMustBeRemoteOff && !Rectifier_Fail)
                StartStop(false);


            // Acts on a valid load-share reading above 0.1 in magnitude. The entry is marked
            // invalid first so the same reading is not handled twice. The offset is then sent as
            // 0.1 voltage steps plus one final remainder: 0.35 goes out as 0.1, 0.1, 0.1, then
            // about 0.05. A positive value clears the offset before the steps, a negative one
            // after them.
            if (myCANRectifier.OD_load_share.valid && Math.Abs(myCANRectifier.OD_load_share.value) > 0.1)
            {
                myDCSystem.DEBUG_MSG("Clearing loadshare offset of rectifier " + id);
                bool negativeLoadShare = false;
                float Local_Temp_Load_Buffer = myCANRectifier.OD_load_share.value;
                myCANRectifier.OD_load_share.valid = false;
                float loadtoadjust= 0;
                if (Local_Temp_Load_Buffer < 0)
                {
                    negativeLoadShare = true;
                }
                else
                {
                    Clear_Loadshare_Offset(); 
                }
                int Failsafe = 0;
                // Failsafe counts 0 to 20, capping the steps at 21 even if float subtraction
                // leaves a residue that never reaches zero exactly.
                while (Math.Abs(Local_Temp_Load_Buffer) > 0 && Failsafe <= 20)
                {
                    loadtoadjust = Local_Temp_Load_Buffer;
                    if (Math.Abs(loadtoadjust) > 0.1f)
                    {
                        if (loadtoadjust < 0)
                        {
                            loadtoadjust = -0.1f;
                        }
                        else
                            loadtoadjust = 0.1f;
                        Local_Temp_Load_Buffer -= loadtoadjust;
                    }
                    else
                    {
                        Local_Temp_Load_Buffer = 0;
                    }
                    AdjustVoltage(loadtoadjust);
                    Failsafe++;
                }

                if (negativeLoadShare)
                {
                    Clear_Loadshare_Offset();//should only be called when negative load share. Message with 01 followed by negative value, then message with 43
                }
                // Requests a new load-share value, since the entry was marked invalid above.
                myCANRectifier.OD_load_share.ForceRefresh();


            }
            // Ccc correction is attempted on every slow refresh but acts only on a newly received
            // ccc value.
            Check_Ccc_Offset();


            #region Configuration Boolean Settings
            CheckAndUpdateIfNecessary(cordex_boolean_settings.boolean_settings, myCANRectifier.OD_CONF_Boolean_Settings);
            #endregion
        }
        public void AskAlarmVectorRefresh()
        {
            // All commands share this layout: 8 zeroed bytes sent to PDO 2 of the node, with the
            // first byte selecting the command. This one carries no other data.
            byte[] data = new byte[8];
            data[0] = 0x45;
            minenorMonitoringGlobals.cANOpen.RPDO_Send(myCANRectifier.myNodeId, 2, data);
        }
        public void AdjustVoltage(float Offset_adjustement)
        {
            // Zero sends nothing. The offset is scaled by 100, truncated and narrowed to one byte,
            // so 0.1 becomes 10 and -0.1 becomes 246 (two's complement of -10). Only -1.28 to 1.27
            // fit the byte unchanged.
            if (Offset_adjustement != 0)
            {
                byte[] data = new byte[8];
                data[0] = 0x01;
                data[1] = (byte)(int)(Offset_adjustement * 100);
                minenorMonitoringGlobals.cANOpen.RPDO_Send(myCANRectifier.myNodeId, 2, data);
            }
        }
        public void AdjustcccVoltage(int Offset_adjustement)
        {
            if (Offset_adjustement != 0)
            {
                byte[] data = new byte[8];
                data[0] = 0x02;
                // The whole integer goes into the second byte. Fix_Ccc_Offset keeps it within -100
                // to 100, so -100 is sent as 156.
                data[1] = (byte)Offset_adjustement;
                minenorMonitoringGlobals.cANOpen.RPDO_Send(myCANRectifier.myNodeId, 2, data);
            }
        }
        public void Clear_Loadshare_Offset()
        {
            byte[] data = new byte[8];
            // Carries no data besides the command byte. RefreshSlow sends it before the steps for
            // a positive load share and after them for a negative one.
            data[0] = 0x43;
            minenorMonitoringGlobals.cANOpen.RPDO_Send(myCANRectifier.myNodeId, 2, data);
        }
        public void StartStop(bool MustBeStopped)
        {
            byte[] data = new byte[8];
            data[0] = 0x3C;
            // A second byte of 0 stops the module and 1 starts it.
            if (MustBeStopped)
            {
                data[1] = 0x00;
            }
            else
                data[1] = 0x01;
            minenorMonitoringGlobals.cANOpen.RPDO_Send(myCANRectifier.myNodeId, 2, data);
        }
        public void ChangeMode(SomeEnum.DCMode dcmode)
        {
            byte[] data = new byte[8];
            data[0] = 0x3E;
            // Modes other than the four tested here return without sending a frame.
            if (dcmode == SomeEnum.DCMode.FLOAT)
            {
                data[1] = 0x00;
            }
            else if (dcmode == SomeEnum.DCMode.EQUALIZE)
            {
                data[1] = 0x01;
            }
            else if (dcmode == SomeEnum.DCMode.BATTERY_TEST)
            {
                data[1] = 0x00; //Not implemented yet
            }
            else if (dcmode == SomeEnum.DCMode.SAFE)
            {
                data[1] = 0x03;
            }
            else
                return;
            minenorMonitoringGlobals.cANOpen.RPDO_Send(myCANRectifier.myNodeId, 2, data);
        }
        /// <summary>
        /// From time to time, the ccc values of the rectifiers are checked against the value in the Accumulated offset variable
        /// if the value are DIFFERENT, the system will increment OR decrement the ccc until those two values are the same. By doing so,
        /// the system will try to nullify the "offset_hazard" accumulate by this rectifier.
        /// </summary>
        public void Check_Ccc_Offset()
        {
            // The flag is cleared only after a correction, so a value that already matches stays
            // marked as received and is compared again on the next refresh.
            if (myCANRectifier.OD_charge_current_control.UpdateReceived == false)
            {
                return;
            }
            // The difference is the DC system's accumulated ccc offset minus the rectifier's value
            // truncated to int, e.g. 250 - 0 = 250. A difference of exactly 1 passes this check,
            // but the loop in Fix_Ccc_Offset needs more than 1, so no frame is sent while the flag
            // is still cleared.
            int Ccc_Offset_Difference = myDCSystem.Accumulated_Offset_ccc - (int)myCANRectifier.OD_charge_current_control.value;

            if (Math.Abs(Ccc_Offset_Difference) >= 1)
            {
                Fix_Ccc_Offset(Ccc_Offset_Difference);
                myCANRectifier.OD_charge_current_control.UpdateReceived = false;
            }

        }
        public void Fix_Ccc_Offset(int Ccc_Offset_Difference)
        {
            int adjustment=0;
            UInt32 failsafe = 0;
            // Sends the difference in steps of at most 100, with at most 10 frames. So 250 goes
            // out as 100, 100, 50, and anything beyond 1000 is only partly sent. A remainder of
            // 100 or less is sent whole as the last step.
            while (Math.Abs(Ccc_Offset_Difference) > 1 && failsafe < 10)
            {
                adjustment = Ccc_Offset_Difference;
                if (Math.Abs(adjustment) > 100)
                {
                    if (adjustment < 0)
                    {
                        adjustment = -100;
                    }
                    else
                        adjustment = 100;
                    Ccc_Offset_Difference -= adjustment;
                }
                else
                {
                    Ccc_Offset_Difference = 0;
                }
                AdjustcccVoltage(adjustment); 
                failsafe++;
            }

        }
        public bool ToBool(uint a)
        {
            if (a == 0) return false;
            else return true;
        }
        public bool Rectifier_Fail
        {
            get
            {
                // Alarm flags are single bits of the node's alarm bytes. Rectifier_Fail is bit 1
                // (mask 0x02) of byte 1, and Rectifier_Minor is bit 0 of the same byte.
                return ToBool(myCANRectifier.OD_AlarmByte1.value & (1 << 1));
            }
        }
        public bool Rectifier_Minor
        {
            get
            {
                return ToBool(myCANRectifier.OD_AlarmByte1.value & (1 << 0));
            }
        }
        public bool Rectifier_Temperature_Error
        {
            get
            {
                return ToBool(myCANRectifier.OD_AlarmByte2.value & (1 << 4));
            }
        }
        public bool Rectifier_Power_Limit
        {
            get
            {
                return ToBool(myCANRectifier.OD_AlarmByte2.value & (1 << 3));
            }
        }
        public bool Rectifier_Current_Limit
        {
            get
            {
                return ToBool(myCANRectifier.OD_AlarmByte2.value & (1 << 2));
            }
        }
        public bool Rect_Comms_Lost
        {
            get
            {
				// True once the node has been silent past 10000 in DeviceIsNotRespondingSince's
				// unit. It feeds both IsActive and the Communication Error alarm.
				return myCANRectifier.DeviceIsNotRespondingSince(10000);
            }
        }
        public bool Rect_Equalize_Activated
        {
            get
            {
                return ToBool(myCANRectifier.OD_AlarmByte1.value & (1 << 5));
            }
        }
        public bool Rect_AC_Mains_Fail
        {
            get
            {
                return ToBool(myCANRectifier.OD_AlarmByte4.value & (1 << 2));
            }
        }
        public bool Rect_Fan_Fail_Alarm
        {
            get
            {
                // Either of two bits raises a fan failure: bit 6 of alarm byte 1 or bit 2 of alarm
                // byte 3.
                return ToBool(myCANRectifier.OD_AlarmByte1.value & (1 << 6)) || ToBool(myCANRectifier.OD_AlarmByte3.value&(1<<2));
            }
        }
        public int Rectifier_Min_Current_Ratio
        {
            get
            {
                // Both limits must be valid, otherwise 15 is returned. With valid limits and any
                // other revision, the result is 100 * minimum / maximum truncated to int, so
                // limits of 4 and 80 give 5.
                if (myCANRectifier.OD_Current_Limit_Minimum.valid && myCANRectifier.OD_Current_Limit_Maximum.valid)
                {
                    if (myCANRectifier.theCAnOpenStdEntry.OD_RevisionNumber.value == (uint)0x00000024)
                    {
                        return 5; // 5% until firmware 00000025 is widely spread in the rectifier population
                    }
                    else
                        return (int)(100 * myCANRectifier.OD_Current_Limit_Minimum.value / myCANRectifier.OD_Current_Limit_Maximum.value);
                }
                else
                {
                    return 15; // if we dont know the parameters, return 15 to have a large margin of error... ideally should be 0.83 %
                }
            }
        }
        #endregion
    }
}
