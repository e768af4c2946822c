/*
 * Holds the state, alarm, data and configuration elements of a DC power system and the commands it
 * sends to its master MCU node. InitConfig picks a rectifier model and a system model from the
 * master's software type, and InitTableDescription builds a description table whose entries read
 * or write fields through lambdas. Most commands write 1, or a given value, to objects on the
 * master node; the battery current offset command can also write to slave nodes. The ambient and
 * humidity alarm helpers compare fields with limits and use their alarm's current is_on state to
 * add hysteresis. Paired helpers turn the rectifier id lists into comma-separated text and back.
 */
using System;
using System.Collections.Generic;
using Minenor.LibCanOpen;
using Minenor.LibElements;
using Minenor.ExpressionEvaluation;
using Minenor.LibModels;
using Minenor.LibTime;

namespace Minenor.LibEquipment
{
    public partial class DC_System : Equipment
    {

        /// <summary>
        /// Parent energy system; it starts as null and is not assigned anywhere in the code shown
        /// here.
        /// </summary>
        EnergySystem myParentEnergySystem = null;
        /// <summary>
        /// Slave MCU nodes; CMD_CorrectIbatOffset indexes entries 0 and 1 by battery string count.
        /// </summary>
        public List<Node_MCU> myNodesMCUSlave;
        
        /// <summary>
        /// Defaults used until InitConfig matches the master's software type; InitConfig leaves
        /// both unchanged when no branch matches.
        /// </summary>
        public RectifierModel2 theRectifierModel = RectifierModel2.CAR1848TN;
        public DCSystemModel SysModel = DCSystemModel.DCSystem6x1800W;

        public DateTime LastSmartMonitoring = new DateTime(1980, 7, 29, 18, 0, 0);

        uint NumberOfRack_withMCU = 1;
        uint NumberRect_Max_Total = 10;    //  26th Sept 2013, to assure the setting of rectifier's off state, which is not assured if the system is not configured yet & is running with a slave.
        public uint NumberRect_Max_ByRack  = 16; // 26th Sept 2013, user can enter to this object only after configuring online system or via NMS login/i_2_0_1/i_2_0_3.d77.
        uint NumberRect_Present = 0;
        uint NumberRect_Present_Previous = 0xFFFF;
        uint NumberRect_Absent = 0;
        uint NumberRect_Active_Previous = 0xFFFF;
        uint NumberRect_Active = 0;
        uint NumberRect_ACFail = 0;
        uint NumberRect_DCFail = 0;
        uint NumberRect_RemoteOff = 0;
        uint NumberRect_OVT = 0;
        uint NumberRect_EfficiencyOptimised = 0;
        
        
        float DCSystemLoad; //user
        
        uint MinutesSinceLastACFailEnd = 0;     //user
        uint MinutesSinceLastACFailBegin = 0;   //user
        float BatteryChargeCapacity = 100; //user
        float CalculatedMinutesAutonomy = 100; //user
        
        SomeEnum.BatteryTestState myBatteryTestState = SomeEnum.BatteryTestState.Ongoing;//user
        SomeEnum.BatteryTestState myPreviousBatteryTestState = SomeEnum.BatteryTestState.Ongoing;//user
        uint MinutesSinceLastBatteryTest = 0xFFFFFF; //user

        float ActualBatteryCurrentIntegrationAs = 0; //user
        float ActualBatteryCurrentIntegrationAh = 0; //user

        float LastBatTest_Discharged_Capacity = 0; //user
        float LastBatTest_Discharged_Capacity_Ah = 0; //user
        float LastBatTest_FinalVoltage = 0;//user
        float PreviousBatTest_Discharged_Capacity = 0; //user
        float PreviousBatTest_Discharged_Capacity_Ah = 0; //user
        float PreviousBatTest_FinalVoltage = 0;//user

        uint EnergyMeter_PulsePerkWh = 0;
        float EnergyMeter_Value = 0;    //user
        
        public uint RelayVector = 0;
        uint _AlarmVector = 0;

        public uint Conf_MinimalNumberOfRectifiers = 2; //user
        public SomeEnum.DCMode myDCMode = SomeEnum.DCMode.Float; //user
        public SomeEnum.DCMode myPreviousDCMode = SomeEnum.DCMode.Float; //user
        public output the_output = new output();
        
        public bool Must_Command_PLD = false;
        
        public battery the_battery = new battery();
        public battery_predefined_configurations  the_battery_predefined_configurations = new battery_predefined_configurations();

        /// <summary>
        /// Ambient temperature in the same unit as the limits below; AmbientTemperatureSenseError
        /// treats any reading under -60 as a failed sensor.
        /// </summary>
        float Temperature_Ambient = 25;
        /// <summary>
        /// Low and high alarm limits plus the hysteresis band that the ambient alarm helpers use to
        /// hold an active alarm.
        /// </summary>
        float Temperature_Ambient_Conf_Low = 5;
        float Temperature_Ambient_Conf_High = 40;
        float Temperature_Ambient_Conf_Hysteresis = 1;

        /// <summary>
        /// Relative humidity compared by HumidityRelAlarm with min_humidity and max_humidity,
        /// widened by humidity_hysteresis while EA_24 is on.
        /// </summary>
        float humidity = 50;
        public float max_humidity = 90;
        public float min_humidity = 30;
        public float humidity_hysteresis = 5;

        float phase1_voltage = 0;  //user
        float phase2_voltage = 0;  //user
        float phase3_voltage = 0;  //user
        
        ExpressionEval eval_AC_Phase1Voltage;
        ExpressionEval eval_AC_Phase2Voltage;
        ExpressionEval eval_AC_Phase3Voltage;

        float phase123_low_limit = 0;//user
        float phase123_high_limit = 0;//user
        float phase123_hysteresis = 0;//user

        public bool SenseDec = false;
        public float VSense_1 = 0;
        public float VSense_2 = 0;
        public float VSense_3 = 0;

        //input1_Is_NC à input8_Is_NC sont mappées anciennement sur la variable input_Is_NC = 8bits, plus vraiment utilisées maintenant
        public bool input1_Is_NC = false;
        public bool input2_Is_NC = false;
        public bool input3_Is_NC = false;
        public bool input4_Is_NC = false;
        public bool input5_Is_NC = false;
        public bool input6_Is_NC = false;
        public bool input7_Is_NC = false;
        public bool input8_Is_NC = false;
        public bool input9_Is_NC = false;
        public bool input10_Is_NC = false;
        public bool input11_Is_NC = false;
        public bool input12_Is_NC = false;       

        /// <summary>
        /// Packs the normally-closed flags of inputs 1 to 8 into bits 0 to 7, with input N adding 2
        /// to the power N-1. Inputs 9 to 12 add nothing, so the result always fits in 8 bits.
        /// Example: only input1 and input3 set gives 1 + 4 = 5.
        /// </summary>
        public uint Vector_Inputs_Is_NC
        {
            get 
            {
                uint vector = 0;
                if (input1_Is_NC) vector += 1;
                if (input2_Is_NC) vector += 2;
                if (input3_Is_NC) vector += 4;
                if (input4_Is_NC) vector += 8;
                if (input5_Is_NC) vector += 16;
                if (input6_Is_NC) vector += 32;
                if (input7_Is_NC) vector += 64;
                if (input8_Is_NC) vector += 128;
                return vector;
            }
        }       

        /// <summary>
        /// Rectifier id lists; the forced-off and declared lists are rebuilt from text by the
        /// FromString helpers below, which keep them sorted ascending.
        /// </summary>
        public List<uint> ListAutomaticRectifierOffId = new List<uint>();
        public List<uint> ListForcedRectifierOffId = new List<uint>();
        public List<uint> ListRectifierDeclared = new List<uint>();

        /// <summary>
        /// Tests bit num-1 of value, so num counts from 1; any num outside 1 to 32 returns false
        /// before the switch runs. The switch maps num to a one-bit mask, which leaves the default
        /// case unreachable. Example: num 3 gives mask 0x0004, and value 0x0006 masked gives 4,
        /// which is handed to SomeFunctions.byteToBool. A clear bit always hands it 0.
        /// </summary>
        bool AlarmVector(int num, uint value)
        {
            if ((num > 32) || (num <= 0))
            {
                return false;
            }
            else
            {
                uint byte_position = 0x00;
                switch (num)
                {
                    case 1: byte_position = 0x0001; break;
                    case 2: byte_position = 0x0002; break;
                    case 3: byte_position = 0x0004; break;
                    case 4: byte_position = 0x0008; break;
                    case 5: byte_position = 0x0010; break;
                    case 6: byte_position = 0x0020; break;
                    case 7: byte_position = 0x0040; break;
                    case 8: byte_position = 0x0080; break;
                    case 9: byte_position = 0x0100; break;
                    case 10: byte_position = 0x0200; break;
                    case 11: byte_position = 0x0400; break;
                    case 12: byte_position = 0x0800; break;
                    case 13: byte_position = 0x1000; break;
                    case 14: byte_position = 0x2000; break;
                    case 15: byte_position = 0x4000; break;
                    case 16: byte_position = 0x8000; break;
                    case 17: byte_position = 0x00010000; break;
                    case 18: byte_position = 0x00020000; break;
                    case 19: byte_position = 0x00040000; break;
                    case 20: byte_position = 0x00080000; break;
                    case 21: byte_position = 0x00100000; break;
                    case 22: byte_position = 0x00200000; break;
                    case 23: byte_position = 0x00400000; break;
                    case 24: byte_position = 0x00800000; break;
                    case 25: byte_position = 0x01000000; break;
                    case 26: byte_position = 0x02000000; break;
                    case 27: byte_position = 0x04000000; break;
                    case 28: byte_position = 0x08000000; break;
                    case 29: byte_position = 0x10000000; break;
                    case 30: byte_position = 0x20000000; break;
                    case 31: byte_position = 0x40000000; break;
                    case 32: byte_position = 0x80000000; break;
                    default: break;
                }
                // For num 32 the masked value 0x80000000 becomes a negative number when cast to
                // int in the default unchecked context, so byteToBool receives int.MinValue rather
                // than a positive value.
                return SomeFunctions.byteToBool((int)(value & byte_position));
            }
        }

        /// <summary>
        /// Joins the forced-off ids with commas and no spaces, so [1,3] becomes "1,3" and an empty
        /// list becomes "". ListForcedRectifierIdFromString reads this text back.
        /// </summary>
        public string ListForcedRectifierIdToString()
        {
            string str = "";
            foreach(uint uiv in ListForcedRectifierOffId)
            {
                if(str != "") 
                    str += ",";
                str += uiv.ToString();
            }
            return str;
        }

        /// <summary>
        /// Replaces the list with a new one before parsing, so earlier ids are always dropped, and
        /// an empty string leaves it empty. A null value passes the empty-string test and then
        /// throws NullReferenceException at Split, after the list has already been cleared.
        /// </summary>
        public void ListForcedRectifierIdFromString(string value)
        {
            ListForcedRectifierOffId = new List<uint>();
            if (value == "") return;

            // Split never returns null and returns at least one element, so the following guard
            // never returns early; input "," yields two empty strings, and the loop skips both.
            string[] strArray = value.Split(',');

            if ((strArray == null) || (strArray.Length==0)) return;

            for (int i = 0; i < strArray.Length; i++)
            {
                uint uiv = 0;

                // Each entry is kept only when SomeFunctions.TryParseAndWriteUInt accepts it, with
                // 1 and 100 passed as arguments. Entries with spaces, letters or rejected numbers
                // are dropped silently, and duplicates are kept.
                if ((strArray[i] != "") && (SomeFunctions.TryParseAndWriteUInt(strArray[i], ref uiv, 1, 100)))
                    ListForcedRectifierOffId.Add(uiv);
            }
            // Sorting makes the order independent of the input, so "5,2,5" is stored as [2,5,5]
            // and written back as "2,5,5".
            ListForcedRectifierOffId.Sort();
        }

        /// <summary>
        /// Same comma-joining as ListForcedRectifierIdToString, applied to the declared rectifier
        /// ids.
        /// </summary>
        public string ListRectifierDeclaredToString()
        {
            string str = "";
            foreach (uint uiv in ListRectifierDeclared)
            {
                if (str != "")
                    str += ",";
                str += uiv.ToString();
            }
            return str;
        }

        /// <summary>
        /// Same parsing as ListForcedRectifierIdFromString: the list is replaced, empty or
        /// unaccepted entries are skipped, duplicates are kept, and the result is sorted ascending.
        /// </summary>
        public void ListRectifierDeclaredFromString(string value)
        {
            ListRectifierDeclared = new List<uint>();
            if (value == "") return;

            string[] strArray = value.Split(',');

            if ((strArray == null) || (strArray.Length == 0)) return;

            for (int i = 0; i < strArray.Length; i++)
            {
                uint uiv = 0;

                if ((strArray[i] != "") && (SomeFunctions.TryParseAndWriteUInt(strArray[i], ref uiv, 1, 100)))
                    ListRectifierDeclared.Add(uiv);
            }
            ListRectifierDeclared.Sort();
        }

        /// <summary>
        /// Rectifier sub-equipment keyed by uint; ExecuteOnSubEquipmentListChanged rebuilds it
        /// whenever the sub-equipment list changes.
        /// </summary>
        public Dictionary<uint, Rectifier> DicoOfRectifiers = new Dictionary<uint, Rectifier>();

        /// <summary>
        /// Free-text customer fields; table entries 1 and 2 read and write them.
        /// </summary>
        string customerDescription = ""; 
        string customerReference = ""; 

        #region __ACTIVE ALARMS ______________________________________________________________________________

        //SENSORS ALARMS-----------------------------------
        public ElementAlarm EA_01_DCBusExtraLow;
        public ElementAlarm EA_02_DCBusLow;
        public ElementAlarm EA_03_DcBusHigh;
        public ElementAlarm EA_04_DcBusExtraHigh;
        public ElementAlarm EA_05_BusVoltageSenseFailure;
        public ElementAlarm EA_06_MainsFailure;
        public ElementAlarm EA_07_PartialMainsFailure;
        public ElementAlarm EA_08_Mains_LOW;
        public ElementAlarm EA_09_Mains_HIGH;
        public ElementAlarm EA_10_OneRectifierFailure;
        public ElementAlarm EA_11_MoreThanOneRectifierFailure;
        public ElementAlarm EA_12_Missing_Rectifiers;
        public ElementAlarm EA_13_BatteryLastTestFailed;
        public ElementAlarm EA_14_BatteryOnDischarge;
        public ElementAlarm EA_15_HighStringFloatCurrent;
        public ElementAlarm EA_16_BatterySmartCapacityLow;
        public ElementAlarm EA_17_LVDOpened;
        public ElementAlarm EA_18_BatteryTemperatureHigh;
        public ElementAlarm EA_19_BatteryTemperatureLow;
        public ElementAlarm EA_20_BatteryTemperatureSensorFailure;
        public ElementAlarm EA_21_AmbientTemperatureHigh;
        public ElementAlarm EA_22_AmbientTemperatureLow;
        public ElementAlarm EA_23_AmbientTemperatureSensorFailure;
        public ElementAlarm EA_24_HumidityOutOfRange;
        public ElementAlarm EA_25_DigitalInput1;
        public ElementAlarm EA_26_DigitalInput2;
        public ElementAlarm EA_27_DigitalInput3;
        public ElementAlarm EA_28_DigitalInput4;
        public ElementAlarm EA_29_DigitalInput5;
        public ElementAlarm EA_30_DigitalInput6;
        public ElementAlarm EA_31_DigitalInput7;
        public ElementAlarm EA_32_DigitalInput8;
        public ElementAlarm EA_33_DigitalInput9;
        public ElementAlarm EA_34_DigitalInput10;
        public ElementAlarm EA_35_DigitalInput11;
        public ElementAlarm EA_36_DigitalInput12;

        #endregion _________________________________________________________________________________

        #region __DATA ELEMENTS _________________________________________________________________________________

        //OTHERS DATA
        //voltage
        public ElementData ED_BatteryCurrent;
        public ElementData ED_Battery1Current;
        public ElementData ED_Battery2Current;
        
        public ElementData ED_Battery3Current;

        public ElementData ED_BusVoltage;
        public ElementData ED_TempBat;

        //--------------------------------
        public ElementData ED_CounterDigin4;
        public ElementData ED_EnergyMeter;
        public ElementData ED_BatteryChargeCapacity;
        public ElementData ED_CalculatedAutonomy;
        public ElementData ED_BatteryCurrentIntegrationAs;
        public ElementData ED_BatteryCurrentIntegrationAh;
        //--------------------------------
        public ElementData ED_LVD_STATE;

        //--------------------------------
        public ElementData ED_EfficiencyOptimizedNumberOfRectifier;

        //--------------------------------
        public ElementData ED_Efficiency_LossWithoutOptimation;
        public ElementData ED_Efficiency_LossWithOptimation;
        #endregion __DATA ELEMENTS __________________________________________________________________________________

        #region __CONFIG SIGNALS _____________________________________________________________________________________

        //voltage---------------------
        private ElementConfig EC_DCBusVotageAt25;
        

        private ElementConfig EC_DCBusVoltageExtraLow;
        private ElementConfig EC_DCBusVoltageExtraLowHyst;
        private ElementConfig EC_DCBusVoltageLow;
        private ElementConfig EC_DCBusVoltageLowHyst;
        private ElementConfig EC_DCBusVoltageHigh;
        private ElementConfig EC_DCBusVoltageHighHyst;
        private ElementConfig EC_DCBusVoltageExtraHigh;
        private ElementConfig EC_DCBusVoltageExtraHighHyst;

        private ElementConfig EC_LVDDisconnectVoltage;
        private ElementConfig EC_LVDDisconnectDelay;
        private ElementConfig EC_TemperatureCompensationSlope;
        private ElementConfig EC_MaximumPositiveTemperatureCompensation;
        private ElementConfig EC_MaximumNegativeTemperatureCompensation;
        private ElementConfig EC_Rectifier_Model;
        private ElementConfig EC_MinimalNumberOfPresentRectifiers;
        
        private ElementConfig EC_ForcedRemoteOffRectifiers;
        private ElementConfig EC_RectifierRangeCANNodeIDs;

        private ElementConfig EC_RectifierDeclaredPresentCANNodeIDs;

        private ElementConfig EC_BatteryChargeCurrentLimit;

        private ElementConfig EC_BatteryChargeCurrentLimit2;

        private ElementConfig EC_BatteryChargeCurrentLimit3;

        private ElementConfig EC_BatteryStringCapacity;
            
        private ElementConfig EC_BatteryStringCapacity2;

        private ElementConfig EC_BatteryStringCapacity3;

        private ElementConfig EC_BatteryTemperatureLow;
        private ElementConfig EC_BatteryTemperatureHigh;
        private ElementConfig EC_BatteryTemperatureHysteresis;

        private ElementConfig EC_MinimalCurrentForDischargingAlarm;

        private ElementConfig EC_CurrentHysteresisForDischargingAlarm;

        private ElementConfig EC_ShuntRatingAt60mV;

        private ElementConfig EC_NumberOfBatteryString;
        private ElementConfig EC_ShuntMCU2RatingAt60mV;

        private ElementConfig EC_ShuntMCU3RatingAt60mV;

        private ElementConfig EC_BatteryLVDPredefinedConfigurations;

        private ElementConfig EC_BoostAutomatic;
        private ElementConfig EC_BoostActivationLowVoltage;
        private ElementConfig EC_BoostTerminationVoltage;
        private ElementConfig EC_BoostTerminationCurrent;
        private ElementConfig EC_BoostTerminationTime;
        private ElementConfig EC_BatteryTestEndVoltage;
        private ElementConfig EC_BatteryTestDischargeRatio;
        private ElementConfig EC_BatteryTestInterval;
        private ElementConfig EC_BatteryTestDischargeCurrent;
        private ElementConfig EC_BatteryTestMinimalDischargeCurrent;
        private ElementConfig EC_BatteryTestTimeOut;
        private ElementConfig EC_BatteryTestRequiredMinutesWithoutMainsFailure;        
        #endregion __CONFIG SIGNALS __________________________________________________________________________________

        /// <summary>
        /// Expression evaluator field, declared here but not used by any method in this file.
        /// </summary>
        ExpressionEval SmartRectOffCondition;
        
        List<uint> ElectronicNodeIdList;

        #region __CONTROL SIGNALS _____________________________________________________________________________________

        //CONTROL SIGNALS;










        #endregion __CONTROL SIGNALS __________________________________________________________________________________

        bool LVDWillBeDisconnected = false;
        /// <summary>
        /// Tick-based timer field paired with the LVDWillBeDisconnected flag; neither is read by
        /// the methods shown here.
        /// </summary>
        WaitForTicks LVDDisconnectTimer = new WaitForTicks();
        
        public DateTime BatteryTestStartTime = new DateTime(1970, 07, 29, 18, 0, 0);

        public uint first_rect_node_id = 250;
        public uint last_rect_node_id = 256;

        WaitForTicks TimerRegulationLoopOtherShunts = new WaitForTicks();
        float MinenorVBusConsigne = 0;
        float MinenorVoltageConsigneOffset = 0;


        int test_debug = 0;

        int counter_setoff = 0;
        int counter_seton = 0;

        bool smartRectOn = false;

        WaitForTicks Wait_ToSetOff = new WaitForTicks();
        WaitForTicks Wait_ToSetOn = new WaitForTicks();

        Random rand = new Random();


        public List<VODEntry> List_VOD_DCSystem = new List<VODEntry>();

        /// <summary>
        /// Resets the battery to zero current and 25 degrees with the LVD neither opening nor
        /// locked, then picks the rectifier and system models. The chain tests the master's
        /// software type one branch at a time, so only the first match applies. When nothing
        /// matches, both models keep their previous values.
        /// </summary>
        public void InitConfig()
        {
            the_battery.current = 0;
            the_battery.temperature = 25;
            the_battery.Must_Open_LVD = false;
            the_battery.Must_Unlock_LVD = true;
            
            if (MCUMasterType(DaltaliaProducts.MCU_1848.Software12NC))
            {
                theRectifierModel = RectifierModel2.CAR1848TN;
                SysModel = DCSystemModel.DCSystem6x1800W;
            }
            else if (MCUMasterType(DaltaliaProducts.MCU_1X6.Software12NC))
            {
                // This branch reads myNodeMCUMaster.CFG_Value without a null check; a value of 1
                // selects the 24 V pair, and any other value selects the same pair as the first
                // branch.
                if (myNodeMCUMaster.CFG_Value == 1)
                {
                    // in fact Valere 1500W 24V for the moment
                    theRectifierModel = RectifierModel2.CAR_24V;
                    SysModel = DCSystemModel.DCSystem_6x1500W_24V;
                }
                else
                {
                    theRectifierModel = RectifierModel2.CAR1848TN;
                    SysModel = DCSystemModel.DCSystem6x1800W;
                }
            }
            else if (MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC))
            {
                theRectifierModel = RectifierModel2.CAR2648TN;
                SysModel = DCSystemModel.DCSystem6x2600W;
                // Only this branch sets the analog rectifier current count, to 0, and it guards
                // against a missing master before the call.
                if (myNodeMCUMaster != null) myNodeMCUMaster.SetNumberOfAnalogRectifierCurrent(0);
            }
            else if (MCUMasterType(DaltaliaProducts.MCU_1848M3.Software12NC))
            {
                theRectifierModel = RectifierModel2.CAR1848TN;
                SysModel = DCSystemModel.DCSystem3x1800W;
            }
            else if (MCUMasterType(DaltaliaProducts.MCU_1x6M3.Software12NC))
            {
                theRectifierModel = RectifierModel2.CAR1848TN;
                SysModel = DCSystemModel.DCSystem3x1800W;
            }
            else if (MCUMasterType(DaltaliaProducts.MCU_30110.Software12NC))
            {
                theRectifierModel = RectifierModel2.CAR_3KW110V;
                SysModel = DCSystemModel.DCSystem_6x3KW_110V;
            }
            else if (MCUMasterType(DaltaliaProducts.MCU_3096.Software12NC))
            {
                theRectifierModel = RectifierModel2.CAR_3KW96V;
                SysModel = DCSystemModel.DCSystem_6x3KW_96V;
            }
            else if (MCUMasterType(DaltaliaProducts.MCU_0024.Software12NC))
            {
                theRectifierModel = RectifierModel2.CAR_24V;
                SysModel = DCSystemModel.DCSystem_6x1500W_24V;
            }
            else if (MCUMasterType(DaltaliaProducts.MCU_0948.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_0948DW.Software12NC))
            {
                theRectifierModel = RectifierModel2.CAR0948TN;
                SysModel = DCSystemModel.DCSystem4x850W;
            }
            else if (MCUMasterType(DaltaliaProducts.MCU_0548.Software12NC))
            {
                theRectifierModel = RectifierModel2.CAR0548TN;
                SysModel = DCSystemModel.DCSystem4x500W;
            }
            else if (MCUMasterType(DaltaliaProducts.MCU_0348M4.Software12NC))
            {
                theRectifierModel = RectifierModel2.ECOR0348TN;
                SysModel = DCSystemModel.DCSystem_250W;
            }
            else if (MCUMasterType(DaltaliaProducts.MCU_30125.Software12NC)) // ajout pour 6*3kw 125V
            {
                theRectifierModel = RectifierModel2.CAR_3KW110V;
                SysModel = DCSystemModel.DCSystem_6x3KW_125V;
            }
        }
        
        

        /// <summary>
        /// Clears TableDescription and rebuilds it, so a repeated call gives no duplicate entries.
        /// Entries 1 and 2 are always added and can be edited: their setters store the text and
        /// always return OK. Entries 11 to 18 are added only when a master node exists. They have a
        /// null setter and read the master's properties at call time, so they always show its
        /// current values.
        /// </summary>
        public override void InitTableDescription()
        {
            TableDescription.Clear();
            ElementDescription ED01 = new ElementDescription(TableDescription, 1,
                "Description", "Customer", "",
                () => { return customerDescription; },
                (string value) => { customerDescription = value;  return SomeEnum.SetValueCode.OK; },
                "A free text zone to write a system description");

            ElementDescription ED02 = new ElementDescription(TableDescription, 2,
                "Reference", "Customer", "",
                () => { return customerReference; },
                (string value) => { customerReference = value; return SomeEnum.SetValueCode.OK; },
                "A free text zone to write the customer reference of the system");


            // Without a master node the table holds only the two customer entries; the getter
            // lambdas read the field myNodeMCUMaster each time they run.
            if (myNodeMCUMaster != null)
            {
                ElementDescription ED11 = new ElementDescription(TableDescription, 11,
                    "Product Name", "Monitoring", "",
                    () => { return myNodeMCUMaster.ProductName; },
                    null,
                    "The product name of the DC system monitoring",SomeEnum.LicOptions.Basic);

                ElementDescription ED12 = new ElementDescription(TableDescription, 12,
                    "Hardware Reference", "Monitoring", "",
                    () => { return myNodeMCUMaster.HW_Info; },
                    null,
                    "The hardware reference of the DC system monitoring",SomeEnum.LicOptions.Basic);

                ElementDescription ED14 = new ElementDescription(TableDescription, 14,
                    "Software Reference", "Monitoring", "",
                    () => { return myNodeMCUMaster.SW_Info; },
                    null,
                    "The serial number of the DC system monitoring",SomeEnum.LicOptions.Asset);

                ElementDescription ED16 = new ElementDescription(TableDescription, 16,
                    "Serial Number", "Monitoring", "",
                    () => { return myNodeMCUMaster.MFG_WB; },
                    null,
                    "The serial number of the DC system monitoring", SomeEnum.LicOptions.Asset);

                ElementDescription ED17 = new ElementDescription(TableDescription, 17,
                    "Manufacturing ID", "Monitoring", "",
                    () => { return myNodeMCUMaster.MFG_ID; },
                    null,
                    "The batch id of the DC system monitoring", SomeEnum.LicOptions.Asset);

                ElementDescription ED18 = new ElementDescription(TableDescription, 18,
                    "Manufacturing Date", "Monitoring", "",
                    () => { return myNodeMCUMaster.MFG_DATE; },
                    null,
                    "The production date of the DC system monitoring", SomeEnum.LicOptions.Asset);
            }
        }

        /// <summary>
        /// Returns true above the high limit, and keeps returning true while EA_21 is on and the
        /// temperature stays above high minus hysteresis. Example with high 40 and hysteresis 1:
        /// 40.5 raises it, 39.5 keeps it on, and 39 or below clears it. Readings under -60 count as
        /// a sensor failure and never raise this alarm.
        /// </summary>
        public bool AmbientTemperatureHighAlarm()
        {
            if (Temperature_Ambient < -60) return false;
            if (Temperature_Ambient > this.Temperature_Ambient_Conf_High) return true;
            if (EA_21_AmbientTemperatureHigh.is_on && (Temperature_Ambient > this.Temperature_Ambient_Conf_High - this.Temperature_Ambient_Conf_Hysteresis)) return true;
            return false;
        }

        /// <summary>
        /// Mirror of the high alarm: it is raised below the low limit and held while EA_22 is on
        /// and the temperature stays under low plus hysteresis. Example with low 5 and hysteresis
        /// 1: 4.5 raises it, 5.5 holds it, and 6 or above clears it.
        /// </summary>
        public bool AmbientTemperatureLowAlarm()
        {
            if (Temperature_Ambient < -60) return false;
            if (Temperature_Ambient < this.Temperature_Ambient_Conf_Low) return true;
            if (EA_22_AmbientTemperatureLow.is_on && (Temperature_Ambient < this.Temperature_Ambient_Conf_Low + this.Temperature_Ambient_Conf_Hysteresis)) return true;
            return false;
        }

        /// <summary>
        /// The same -60 threshold that suppresses the high and low alarms, so a reading under -60
        /// raises this alarm alone.
        /// </summary>
        public bool AmbientTemperatureSenseError()
        {
            if (Temperature_Ambient < -60) return true;
            return false;
        }

        /// <summary>
        /// One alarm covers both limits, each held by the same EA_24 state. Example with max 90,
        /// min 30 and hysteresis 5: 91 raises it, and it stays on down to just above 85. Likewise
        /// 29 raises it, and it stays on up to just below 35. Humidity has no sensor-failure cutoff
        /// like ambient temperature.
        /// </summary>
        public bool HumidityRelAlarm()
        {
            if (humidity > max_humidity) return true;
            if (EA_24_HumidityOutOfRange.is_on && (humidity > max_humidity - humidity_hysteresis)) return true;
            if (humidity < min_humidity) return true;
            if (EA_24_HumidityOutOfRange.is_on && (humidity < min_humidity + humidity_hysteresis)) return true;
            return false;
        }

        /// <summary>
        /// Rebuilds the sensor and rectifier dictionaries from the current sub-equipment list,
        /// keeping DicoOfRectifiers in step with it.
        /// </summary>
        public override void ExecuteOnSubEquipmentListChanged()
        {
            UpdateDicoOfType<SensorsAndActuators>(ref dicoOfSensorsAndActuators);
            UpdateDicoOfType<Rectifier>(ref DicoOfRectifiers);
        }

        public override void RefreshSubElements(bool recursive)
        {
            RefreshSubElements_Default(recursive);
        }

        /// <summary>
        /// Starts a test only when at least the model's configured minutes have passed since the
        /// last mains failure ended. Example with a threshold of 60 and 45 minutes elapsed: it
        /// returns false and writes nothing. Otherwise it writes 1 to the start object and returns
        /// true.
        /// </summary>
        public bool CMD_StartBattTest()
        {
            if (MinutesSinceLastACFailEnd < this.SysModel.MyConfig_TestBat.Only_After_NoACfail_Minutes)
            {
                return false;
            }
            myNodeMCUMaster.CO_StartBatteryTest.Write(1);
            return true;
        }

        /// <summary>
        /// Writes the force object without the mains-failure check that CMD_StartBattTest makes.
        /// Like the other single-write commands here, any exception from the write reaches the
        /// caller.
        /// </summary>
        public void CMD_ForceBattTest()
        {
            myNodeMCUMaster.CO_ForceBatteryTest.Write(1);
        }

        public void CMD_BackToFloat()
        {
            myNodeMCUMaster.CO_ReturnFloatMode.Write(1);
        }

        public void CMD_StartBoost()
        {
            myNodeMCUMaster.CO_StartBoost.Write(1);
        }
        
        /// <summary>
        /// The only master command here that catches exceptions from its write: it logs them to the
        /// exception list and returns false, and returns true once the write completes.
        /// </summary>
        public bool CMD_SaveConfig()
        {
            try
            {
                myNodeMCUMaster.CO_SaveConfig.Write(1);
                return true;
            }
            catch (Exception e)
            {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                return false;
            }
        }
        
        /// <summary>
        /// Returns false when either argument is null or when CheckAndUpdateIfNecessary throws,
        /// which is logged. Otherwise it passes the alarm's relay_number, cast to uint, with the
        /// object and returns true.
        /// </summary>
        bool writeAlarmRelayIfPossibleAndNecessary(ODEnt_UInt anOD,ElementAlarm anEA)
        {
            try
            {
                if ((anEA == null) || (anOD == null))
                {
                    return false;
                }
                else
                {
                    CheckAndUpdateIfNecessary((uint)anEA.relay_number, anOD);
                    return true;
                }
            }
            catch (Exception e)
            {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                return false;
            }
        }
        public void CMD_LoadFactoryConfig()
        {
            myNodeMCUMaster.CO_LoadFactoryConfig.Write(1);
        }

        public void CMD_LoadCustomerConfig()
        {
            myNodeMCUMaster.CO_LoadCustomerConfig.Write(1);
        }

        public void CMD_ResetMinenor()
        {
            myNodeMCUMaster.CO_ResetMinenor.Write(1);
        }

        public void CMD_ResetBatCurrentIntegration()
        {
            myNodeMCUMaster.CO_ResetBatCurrentIntegration.Write(1);
        }

        public void CMD_ResetLastBatTestState()
        {
            myNodeMCUMaster.CO_ResetLastBatTestState.Write(1);
        }

        /// <summary>
        /// Writes the caller's value as given, not the constant 1 used by the other commands.
        /// </summary>
        public void CMD_SetCounterDig4(uint value)
        {
            myNodeMCUMaster.CO_SetCounterDig4.Write(value);
        }

        /// <summary>
        /// Always writes to the master first. For one MCU type it also writes to slave 0 when there
        /// are at least two battery strings, and to slave 1 when there are at least three, provided
        /// that many slaves exist. Example: three strings and one slave updates the master and
        /// slave 0 only.
        /// </summary>
        public void CMD_CorrectIbatOffset()
        {
            myNodeMCUMaster.CO_CorrectIbatOffset.Write(1);
            if (MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC))
            {
                try
                {
                    if (the_battery.NumberOfString > 1 && myNodesMCUSlave.Count >= 1)
                    {
                        myNodesMCUSlave[0].CO_CorrectIbatOffset.Write(1);
                    }
                    if (the_battery.NumberOfString > 2 && myNodesMCUSlave.Count >= 2)
                    {
                        myNodesMCUSlave[1].CO_CorrectIbatOffset.Write(1);
                    }
                }
                catch
                {
                    
                }
            }
        }
    }
}
