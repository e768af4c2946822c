/*
 * Polls one power meter over Modbus RTU and exposes its readings, reset commands and configuration
 * as table entries. The constructor opens the port. AddToDataTable, AddToControlTable and
 * AddToConfigTable then register entries whose delegates read or set this object's private fields.
 * RefreshData is the only method that uses the bus in a cycle: it first writes any reset code
 * latched by a control entry, then reads 56 measurement registers and 5 configuration registers
 * into those fields, and enables or disables measurement entries by the system type read back.
 * AddToDataTable must run before RefreshData, since the enable step dereferences the element
 * fields that it assigns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Minenor.LibElements;

namespace Minenor.LibModbusDevice
{
    /// <summary>
    /// One instance per meter; each owns its own serial master and keeps the last values read, so
    /// table getters return cached numbers and never touch the bus.
    /// </summary>
    public class ModbusDevice_PM9C
    {
        /// <summary>
        /// Unit address put in every read and write request of RefreshData; the default of 1 is
        /// always replaced by the constructor argument.
        /// </summary>
        public byte RS485_address = 1;

        // monitoring
        private float current_phase1 = 0;
        private float current_phase2 = 0;
        private float current_phase3 = 0;
        private float current_neutral = 0;
        private float voltage_12 = 0;
        private float voltage_23 = 0;
        private float voltage_31 = 0;
        private float voltage_1N = 0;
        private float voltage_2N = 0;
        private float voltage_3N = 0;
        private float frequency = 0;
        private float power_active_total = 0;
        private float power_reactive_total = 0;
        private float power_apparent_total = 0;
        private float power_factor_total = 0;
        /// <summary>
        /// Holds the raw sector code from the meter, truncated from float; the data table shows 1
        /// as Inductive, 2 as Capacitive and anything else, including the 0 before the first read,
        /// as Error.
        /// </summary>
        private UInt32 power_factor_sector = 0;
        private float power_demand = 0;
        private float power_demand_max = 0;
        /// <summary>
        /// Operating time and the three energy counters below stay at 0 until RefreshData first
        /// reads them; the energy counters are stored unscaled, while the time counter is divided
        /// by 100.
        /// </summary>
        private float operating_time_counter = 0;
        private float Active_energy_total_counter = 0;
        private float Reactive_energy_total_counter = 0;
        private float Active_energy_partial_counter = 0;
        private float active_power_phase1 = 0;
        private float active_power_phase2 = 0;
        private float active_power_phase3 = 0;
        private float reactive_power_phase1 = 0;
        private float reactive_power_phase2 = 0;
        private float reactive_power_phase3 = 0;

        // configuration
        private UInt16 CONF_Current_transformer_ratio = 8;
        /// <summary>
        /// These values are set by the config table entries and start at these defaults; a
        /// CONF_System_type of 3 corresponds to "2-1 Ct" in the config table's text mapping.
        /// </summary>
        private float CONF_Voltage_transformer_ratio = 1.0f;
        private UInt16 CONF_System_type = 3;
        private UInt16 CONF_Type_of_power_demand = 0;
        private UInt16 CONF_Demand_calculation_interval = 5;

        // configuration read back
        private UInt16 CONF_Current_transformer_ratio_READ = 0;
        /// <summary>
        /// Filled from register 101 divided by 10, so a raw 15 reads back as a ratio of 1.5; the
        /// config entry prints it with one decimal.
        /// </summary>
        private float CONF_Voltage_transformer_ratio_READ = 0;
        /// <summary>
        /// Stays 0 until the second read of RefreshData succeeds, so before then the System Type
        /// entry shows "4-3 Ct" and the Type Of Power Demand entry shows "Active Power" rather than
        /// an error text.
        /// </summary>
        private UInt16 CONF_System_type_READ = 0;
        private UInt16 CONF_Type_of_power_demand_READ = 0;
        private UInt16 CONF_Demand_calculation_interval_READ = 0;

        /// <summary>
        /// Supplies the element record store passed to every ElementData, and the debug list that
        /// RefreshData's catch writes exceptions to.
        /// </summary>
        public MinenorMonitoringGlobals minenorMonitoringGlobals;

        /// <summary>
        /// Created with the object; the constructor calls InitPort on it before any table or
        /// refresh method can run.
        /// </summary>
        public ModbusRTUSerialLight myModbusMaster = new ModbusRTUSerialLight();

        /* the table elements */
        ElementData ED_I1;
        /// <summary>
        /// These fields are null until AddToDataTable assigns them; RefreshData sets their disabled
        /// flags after each successful read.
        /// </summary>
        ElementData ED_I2;
        ElementData ED_I3;
        ElementData ED_IN;
        ElementData ED_U12;
        ElementData ED_U23;
        ElementData ED_U31;
        ElementData ED_V1N;
        ElementData ED_V2N;
        ElementData ED_V3N;
        ElementData ED_Frequency;
        ElementData ED_Ptot;
        ElementData ED_Qtot;
        ElementData ED_Stot;
        ElementData ED_PF;
        ElementData ED_PFSector;
        ElementData ED_PowerDemand;
        ElementData ED_PowerDemandMax;
        ElementData ED_OperatingTimeCounter;
        ElementData ED_ActiveEnergyTotalCounter;
        ElementData ED_ReactiveEnergyTotalCounter;
        ElementData ED_ActiveEnergyPartialCounter;
        ElementData ED_P1;
        ElementData ED_P2;
        ElementData ED_P3;
        ElementData ED_Q1;
        ElementData ED_Q2;
        ElementData ED_Q3;

        /* CONSTRUCTOR */
        public ModbusDevice_PM9C(byte _address, MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {
            this.RS485_address = _address;
            this.minenorMonitoringGlobals = _minenorMonitoringGlobals;

            // Port setup happens here, once per instance, so no separate setup call is needed
            // before RefreshData.
            myModbusMaster.InitPort();
        }

        /// <summary>
        /// Registers 28 measurement entries with ids start_id to start_id + 27, in the same order
        /// as the register pairs that RefreshData decodes; a further block starting at start_id +
        /// 28 does not overlap. Each entry gets a text getter and a numeric getter closed over one
        /// field, so the table shows whatever the last refresh stored; number only labels the group
        /// as "PM9C " plus number.
        /// </summary>
        public void AddToDataTable(List<ElementData> TableData, int start_id, UInt32 number)
        {
            // Currents and voltages are formatted with two decimals using
            // MinenorStaticVars.theNumberFormat; the closures capture this instance, so each entry
            // keeps reading live field values, not the 0 present at registration.
            ED_I1 = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id, "I1", "PM9C " + number.ToString(), "", SomeEnum.Unit.Ampere,
                delegate { return current_phase1.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return current_phase1; }, true, "Current Phase 1");

            ED_I2 = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 1, "I2", "PM9C " + number.ToString(), "", SomeEnum.Unit.Ampere,
                delegate { return current_phase2.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return current_phase2; }, true, "Current Phase 2");

            ED_I3 = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 2, "I3", "PM9C " + number.ToString(), "", SomeEnum.Unit.Ampere,
                delegate { return current_phase3.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return current_phase3; }, true, "Current Phase 3");

            ED_IN = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 3, "IN", "PM9C " + number.ToString(), "", SomeEnum.Unit.Ampere,
                delegate { return current_neutral.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return current_neutral; }, true, "Current Neutral");

            ED_U12 = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 4, "U12", "PM9C " + number.ToString(), "", SomeEnum.Unit.Volt,
                delegate { return voltage_12.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return voltage_12; }, true, "line 1 to line 2 voltage");

            ED_U23 = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 5, "U23", "PM9C " + number.ToString(), "", SomeEnum.Unit.Volt,
                delegate { return voltage_23.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return voltage_23; }, true, "line 2 to line 3 voltage");

            ED_U31 = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 6, "U31", "PM9C " + number.ToString(), "", SomeEnum.Unit.Volt,
                delegate { return voltage_31.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return voltage_31; }, true, "line 3 to line 1 voltage");

            ED_V1N = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 7, "V1N", "PM9C " + number.ToString(), "", SomeEnum.Unit.Volt,
                delegate { return voltage_1N.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return voltage_1N; }, true, "line 1 to Neutral voltage");

            ED_V2N = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 8, "V2N", "PM9C " + number.ToString(), "", SomeEnum.Unit.Volt,
                delegate { return voltage_2N.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return voltage_2N; }, true, "line 2 to Neutral voltage");

            ED_V3N = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 9, "V3N", "PM9C " + number.ToString(), "", SomeEnum.Unit.Volt,
                delegate { return voltage_3N.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return voltage_3N; }, true, "line 3 to Neutral voltage");

            // Frequency is stored after division by 100, so a raw pair of 0 and 5000 shows as
            // "50.00".
            ED_Frequency = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 10, "Frequency", "PM9C " + number.ToString(), "", SomeEnum.Unit.hertz,
                delegate { return frequency.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return frequency; }, true, "frequency");

            // Ptot and Qtot are decoded as signed 32-bit values, so they can show negative power;
            // Stot is decoded unsigned.
            ED_Ptot = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 11, "Ptot", "PM9C " + number.ToString(), "", SomeEnum.Unit.kW,
                delegate { return power_active_total.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return power_active_total; }, true, "total active power");

            ED_Qtot = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 12, "Qtot", "PM9C " + number.ToString(), "", SomeEnum.Unit.kvar,
                delegate { return power_reactive_total.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return power_reactive_total; }, true, "total reactive power");

            ED_Stot = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 13, "Stot", "PM9C " + number.ToString(), "", SomeEnum.Unit.kVA,
                delegate { return power_apparent_total.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return power_apparent_total; }, true, "total apparent power");

            // PF is signed and divided by 100: high word 0xFFFF with low word 0xFFA6 is -90 as an
            // int, shown as "-0.90".
            ED_PF = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 14, "PF", "PM9C " + number.ToString(), "", SomeEnum.Unit.None,
                delegate { return power_factor_total.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return power_factor_total; }, true, "total power factor");

            ED_PFSector = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 15, "PF Sector", "PM9C " + number.ToString(), "", SomeEnum.Unit.None,
                delegate
                {
                    // Maps the sector code to text; the numeric getter below returns the raw code,
                    // and this entry passes false where most entries pass true.
                    return power_factor_sector == 1 ? "Inductive" :
                           power_factor_sector == 2 ? "Capacitive" : "Error";
                },
                delegate { return power_factor_sector; }, false, "Power factor sector - Inductive or Capacitive");

            ED_PowerDemand = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 16, "Power Demand", "PM9C " + number.ToString(), "", SomeEnum.Unit.kW,
                delegate { return power_demand.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return power_demand; }, true, "Power demand");

            ED_PowerDemandMax = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 17, "Power Demand Max", "PM9C " + number.ToString(), "", SomeEnum.Unit.kW,
                delegate { return power_demand_max.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return power_demand_max; }, true, "Power Demand Max");

            ED_OperatingTimeCounter = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 18, "Operating Time Counter", "PM9C " + number.ToString(), "", SomeEnum.Unit.hour,
                delegate { return operating_time_counter.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return operating_time_counter; }, false, "Operating Time Counter");

            // Energy counters are shown with "F0" because RefreshData stores them as whole units
            // without scaling.
            ED_ActiveEnergyTotalCounter = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 19, "Active Energy Total Counter", "PM9C " + number.ToString(), "", SomeEnum.Unit.kWh,
                delegate { return Active_energy_total_counter.ToString("F0", MinenorStaticVars.theNumberFormat); },
                delegate { return Active_energy_total_counter; }, true, "Active energy total counter");

            ED_ReactiveEnergyTotalCounter = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 20, "Reactive Energy Total Counter", "PM9C " + number.ToString(), "", SomeEnum.Unit.kvarh,
                delegate { return Reactive_energy_total_counter.ToString("F0", MinenorStaticVars.theNumberFormat); },
                delegate { return Reactive_energy_total_counter; }, true, "Reactive energy total counter");

            ED_ActiveEnergyPartialCounter = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 21, "Active Energy Partial Counter", "PM9C " + number.ToString(), "", SomeEnum.Unit.kWh,
                delegate { return Active_energy_partial_counter.ToString("F0", MinenorStaticVars.theNumberFormat); },
                delegate { return Active_energy_partial_counter; }, true, "Active energy partial counter");

            ED_P1 = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 22, "P1", "PM9C " + number.ToString(), "", SomeEnum.Unit.kW,
                delegate { return active_power_phase1.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return active_power_phase1; }, true, "phase 1 active power");

            ED_P2 = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 23, "P2", "PM9C " + number.ToString(), "", SomeEnum.Unit.kW,
                delegate { return active_power_phase2.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return active_power_phase2; }, true, "phase 2 active power");

            ED_P3 = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 24, "P3", "PM9C " + number.ToString(), "", SomeEnum.Unit.kW,
                delegate { return active_power_phase3.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return active_power_phase3; }, true, "phase 3 active power");

            ED_Q1 = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 25, "Q1", "PM9C " + number.ToString(), "", SomeEnum.Unit.kvar,
                delegate { return reactive_power_phase1.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return reactive_power_phase1; }, true, "phase 1 reactive power");

            ED_Q2 = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 26, "Q2", "PM9C " + number.ToString(), "", SomeEnum.Unit.kvar,
                delegate { return reactive_power_phase2.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return reactive_power_phase2; }, true, "phase 2 reactive power");

            ED_Q3 = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id + 27, "Q3", "PM9C " + number.ToString(), "", SomeEnum.Unit.kvar,
                delegate { return reactive_power_phase3.ToString("F2", MinenorStaticVars.theNumberFormat); },
                delegate { return reactive_power_phase3; }, true, "phase 3 reactive power");
        }

        /// <summary>
        /// Registers five command entries with ids start_id to start_id + 4. Each delegate ignores
        /// the text it is given, only latches a reset code through PrepareSendResetCmd, and returns
        /// COMMAND_EXECUTED at once. The actual write to the meter happens in the next RefreshData,
        /// so a failure there shows up only in the exception list.
        /// </summary>
        public void AddToControlTable(List<ElementControl> TableControl, int start_id, UInt32 number)
        {
            // Codes 1, 2, 8, 16 and 0x1000 are written unchanged to register 200; each entry's own
            // description names what it resets.
            ElementControl dummy1 = new ElementControl(TableControl, start_id, "Reset Active Energy Partial Counter", "PM9C " + number.ToString(), "",
                delegate(string value) { PrepareSendResetCmd(1); return SomeEnum.SetValueCode.COMMAND_EXECUTED; },
                "Reset active energy partial counter", false, null);
            ElementControl dummy2 = new ElementControl(TableControl, start_id + 1, "Reset Reactive Energy Total Counter", "PM9C " + number.ToString(), "",
                delegate(string value) { PrepareSendResetCmd(2); return SomeEnum.SetValueCode.COMMAND_EXECUTED; },
                "Reset reactive energy total counter", false, null);
            ElementControl dummy3 = new ElementControl(TableControl, start_id + 2, "Reset Operating Time Counter", "PM9C " + number.ToString(), "",
                delegate(string value) { PrepareSendResetCmd(8); return SomeEnum.SetValueCode.COMMAND_EXECUTED; },
                "Reset operating time counter", false, null);
            ElementControl dummy4 = new ElementControl(TableControl, start_id + 3, "Reset Maximum Power Demand", "PM9C " + number.ToString(), "",
                delegate(string value) { PrepareSendResetCmd(16); return SomeEnum.SetValueCode.COMMAND_EXECUTED; },
                "Reset maximum power demand", false, null);
            // Pressing several entries before the next refresh leaves only the last code pending,
            // because the latch holds a single value.
            ElementControl dummy5 = new ElementControl(TableControl, start_id + 4, "Reset All", "PM9C " + number.ToString(), "",
                delegate(string value) { PrepareSendResetCmd(0x1000); return SomeEnum.SetValueCode.COMMAND_EXECUTED; },
                "Reset active energy partial counter, reactive energy total counter, operating time counter, maximum power demand", false, null);
        }

        /// <summary>
        /// Registers four configuration entries with ids start_id to start_id + 3. Getters show the
        /// values read back from the meter (the _READ fields), while setters store into the
        /// matching CONF_ field, so a displayed value changes only after RefreshData reads it
        /// again.
        /// </summary>
        public void AddToConfigTable(List<ElementConfig> TableConfig, int start_id, UInt32 number)
        {
            // Text is parsed into CONF_Current_transformer_ratio through a ref parameter; the same
            // 1 and 500 limits go to Range, which receives the field's value at registration time.
            ElementConfig dummy1 = new ElementConfig(TableConfig, start_id, "Current Transformer Ratio", "PM9C " + number.ToString(), "", SomeEnum.Unit.None,
                delegate { return CONF_Current_transformer_ratio_READ.ToString("F0", MinenorStaticVars.theNumberFormat); },
                delegate(string value) { SomeFunctions.TryParseAndWriteUShort(value, ref CONF_Current_transformer_ratio, 1, 500); return SomeEnum.SetValueCode.OK; },
                "Current transformer Ratio", SomeFunctions.Range(1, 500, CONF_Current_transformer_ratio));
            // Voltage ratio uses float limits of 0.1 to 500; the read-back getter shows one
            // decimal, matching the tenth-unit register scale.
            ElementConfig dummy2 = new ElementConfig(TableConfig, start_id + 1, "Voltage Transformer Ratio", "PM9C " + number.ToString(), "", SomeEnum.Unit.None,
                delegate { return CONF_Voltage_transformer_ratio_READ.ToString("F1", MinenorStaticVars.theNumberFormat); },
                delegate(string value) { SomeFunctions.TryParseAndWriteFloat(value, ref CONF_Voltage_transformer_ratio, false, 0.1f, 500.0f); return SomeEnum.SetValueCode.OK; },
                "Voltage Transformer Ratio", SomeFunctions.Range(0.1, 500, CONF_Voltage_transformer_ratio));

            // System Type text and code are paired both ways: 0 "4-3 Ct", 1 "3-3 Ct", 2 "3-2 Ct",
            // 3 "2-1 Ct"; a read-back code above 3 shows "ERROR".
            ElementConfig dummy3 = new ElementConfig(TableConfig, start_id + 2, "System Type", "PM9C " + number.ToString(), "", SomeEnum.Unit.None,
                delegate
                {
                    return CONF_System_type_READ == 0 ? "4-3 Ct" :
                           CONF_System_type_READ == 1 ? "3-3 Ct" :
                           CONF_System_type_READ == 2 ? "3-2 Ct" :
                           CONF_System_type_READ == 3 ? "2-1 Ct" : "ERROR";
                },
                delegate(string value)
                {
                    // Matching is exact and case-sensitive, so "4-3 ct" is rejected with
                    // BAD_ARGUMENT and CONF_System_type keeps its old value.
                    if (value == "4-3 Ct") CONF_System_type = 0;
                    else if (value == "3-3 Ct") CONF_System_type = 1;
                    else if (value == "3-2 Ct") CONF_System_type = 2;
                    else if (value == "2-1 Ct") CONF_System_type = 3;
                    else return SomeEnum.SetValueCode.BAD_ARGUMENT;
                    return SomeEnum.SetValueCode.OK;
                }, SomeEnum.EC_Type.PM9C_SystemType, "System type: 0(4-3 Ct); 1(3-3 Ct); 2(3-2 Ct); 3(2-1 Ct)", "");

            // Demand type uses codes 0 to 2 for Active, Reactive and Apparent Power; a read-back
            // code of 3 or more shows "ERROR".
            ElementConfig dummy4 = new ElementConfig(TableConfig, start_id + 3, "Type Of Power Demand", "PM9C " + number.ToString(), "", SomeEnum.Unit.None,
                delegate
                {
                    return CONF_Type_of_power_demand_READ == 0 ? "Active Power" :
                           CONF_Type_of_power_demand_READ == 1 ? "Reactive Power" :
                           CONF_Type_of_power_demand_READ == 2 ? "Apparent Power" : "ERROR";
                },
                delegate(string value)
                {
                    // Uses the same exact matching: any other text returns BAD_ARGUMENT and leaves
                    // CONF_Type_of_power_demand unchanged.
                    if (value == "Active Power") CONF_Type_of_power_demand = 0;
                    else if (value == "Reactive Power") CONF_Type_of_power_demand = 1;
                    else if (value == "Apparent Power") CONF_Type_of_power_demand = 2;
                    else return SomeEnum.SetValueCode.BAD_ARGUMENT;
                    return SomeEnum.SetValueCode.OK;
                }, SomeEnum.EC_Type.PM9C_TypeOfPowerDemand, "Active Power, Reactive Power, Apparent Power", "");
        }

        /// <summary>
        /// Only latches the code; nothing is sent until RefreshData writes it to register 200 and
        /// then clears it.
        /// </summary>
        public void PrepareSendResetCmd(UInt16 cmd)
        {
            // A later call before the next refresh overwrites an earlier code, and a code of 0
            // clears any pending command, because RefreshData treats 0 as nothing to send.
            reset_cmd_to_send = cmd;
        }

        /// <summary>
        /// 0 means no reset is pending; RefreshData writes any other value on its next run.
        /// </summary>
        UInt16 reset_cmd_to_send = 0;

        /// <summary>
        /// Runs one poll cycle against the meter. The pending reset goes out before the reads.
        /// Measurement fields are updated before the configuration read, so if that second read
        /// throws, new readings are kept but the read-back values and enable flags stay as they
        /// were. Any exception ends the cycle and is logged through minenorMonitoringGlobals.debug
        /// rather than passed to the caller.
        /// </summary>
        public void RefreshData()
        {
            try
            {
                // if something should be sent (reset), do it first
                if (reset_cmd_to_send != 0)
                {
                    // If the write throws, the clear below is skipped and the same code is retried
                    // on the next RefreshData.
                    myModbusMaster.WriteSingleRegister(RS485_address, 200, reset_cmd_to_send);
                    // Cleared only after the write returned, so each code is sent once on success.
                    reset_cmd_to_send = 0;
                }

                // first we read the values 
                UInt16[] DataBlock1 = myModbusMaster.ReadHoldingRegisters(RS485_address, 1000, 56);

                // Registers 1000 to 1055 come back as 28 high-word-first pairs; currents and
                // voltages are divided by 1000, so a pair of 0 and 23150 becomes 23.15.
                current_phase1 = GetFloatFrom2Short(DataBlock1[0], DataBlock1[1]) / 1000.0f;
                current_phase2 = GetFloatFrom2Short(DataBlock1[2], DataBlock1[3]) / 1000.0f;
                current_phase3 = GetFloatFrom2Short(DataBlock1[4], DataBlock1[5]) / 1000.0f;
                current_neutral = GetFloatFrom2Short(DataBlock1[6], DataBlock1[7]) / 1000.0f;
                voltage_12 = GetFloatFrom2Short(DataBlock1[8], DataBlock1[9]) / 1000.0f;
                voltage_23 = GetFloatFrom2Short(DataBlock1[10], DataBlock1[11]) / 1000.0f;
                voltage_31 = GetFloatFrom2Short(DataBlock1[12], DataBlock1[13]) / 1000.0f;
                voltage_1N = GetFloatFrom2Short(DataBlock1[14], DataBlock1[15]) / 1000.0f;
                voltage_2N = GetFloatFrom2Short(DataBlock1[16], DataBlock1[17]) / 1000.0f;
                voltage_3N = GetFloatFrom2Short(DataBlock1[18], DataBlock1[19]) / 1000.0f;
                frequency = GetFloatFrom2Short(DataBlock1[20], DataBlock1[21]) / 100.0f;
                // Signed powers go through GetSignedFloatFrom2Short, so raw words above 0x7FFFFFFF
                // turn negative before the divide by 100.
                power_active_total = GetSignedFloatFrom2Short(DataBlock1[22], DataBlock1[23]) / 100.0f;
                power_reactive_total = GetSignedFloatFrom2Short(DataBlock1[24], DataBlock1[25]) / 100.0f;
                power_apparent_total = GetFloatFrom2Short(DataBlock1[26], DataBlock1[27]) / 100.0f;
                power_factor_total = GetSignedFloatFrom2Short(DataBlock1[28], DataBlock1[29]) / 100.0f;
                // The sector code is taken as an unsigned whole number with no scaling; a pair of
                // 0 and 2 gives 2, shown as Capacitive.
                power_factor_sector = (UInt32)GetFloatFrom2Short(DataBlock1[30], DataBlock1[31]);
                power_demand = GetFloatFrom2Short(DataBlock1[32], DataBlock1[33]) / 100.0f;
                power_demand_max = GetFloatFrom2Short(DataBlock1[34], DataBlock1[35]) / 100.0f;
                // Operating time is divided by 100 like the power values, so a raw 12345 becomes
                // 123.45 hours.
                operating_time_counter = GetFloatFrom2Short(DataBlock1[36], DataBlock1[37]) / 100.0f;
                // The three energy counters are kept as read, with no divisor.
                Active_energy_total_counter = GetFloatFrom2Short(DataBlock1[38], DataBlock1[39]);
                Reactive_energy_total_counter = GetFloatFrom2Short(DataBlock1[40], DataBlock1[41]);
                Active_energy_partial_counter = GetFloatFrom2Short(DataBlock1[42], DataBlock1[43]);
                active_power_phase1 = GetSignedFloatFrom2Short(DataBlock1[44], DataBlock1[45]) / 100.0f;
                active_power_phase2 = GetSignedFloatFrom2Short(DataBlock1[46], DataBlock1[47]) / 100.0f;
                active_power_phase3 = GetSignedFloatFrom2Short(DataBlock1[48], DataBlock1[49]) / 100.0f;
                reactive_power_phase1 = GetSignedFloatFrom2Short(DataBlock1[50], DataBlock1[51]) / 100.0f;
                reactive_power_phase2 = GetSignedFloatFrom2Short(DataBlock1[52], DataBlock1[53]) / 100.0f;
                reactive_power_phase3 = GetSignedFloatFrom2Short(DataBlock1[54], DataBlock1[55]) / 100.0f;

                // then the actual configuration settings
                UInt16[] DataBlock2 = myModbusMaster.ReadHoldingRegisters(RS485_address, 100, 5);

                // Registers 100 to 104 are copied into the five _READ fields in order; only the
                // second value is scaled.
                CONF_Current_transformer_ratio_READ = DataBlock2[0];
                // Division by 10 turns a raw 25 into 2.5.
                CONF_Voltage_transformer_ratio_READ = DataBlock2[1] / 10.0f;
                CONF_System_type_READ = DataBlock2[2];
                CONF_Type_of_power_demand_READ = DataBlock2[3];
                CONF_Demand_calculation_interval_READ = DataBlock2[4];

                // enable or disable elements

                if (CONF_System_type_READ == 0) // 4-3
                {
                    // Code 0 enables every per-phase entry listed; entries not named in these
                    // branches, such as frequency and the totals, are never changed here.
                    ED_IN.disabled = false;
                    ED_I1.disabled = false;
                    ED_I2.disabled = false;
                    ED_I3.disabled = false;

                    ED_U12.disabled = false;
                    ED_U23.disabled = false;
                    ED_U31.disabled = false;

                    ED_V1N.disabled = false;
                    ED_V2N.disabled = false;
                    ED_V3N.disabled = false;

                    ED_P1.disabled = false;
                    ED_P2.disabled = false;
                    ED_P3.disabled = false;
                    ED_Q1.disabled = false;
                    ED_Q2.disabled = false;
                    ED_Q3.disabled = false;
                }
                else if (CONF_System_type_READ == 1) // 3-3
                {
                    // Codes 1 and 2 set identical flags: neutral current and the three
                    // line-to-neutral voltages are disabled, and every other entry listed stays
                    // enabled.
                    ED_IN.disabled = true;
                    ED_I1.disabled = false;
                    ED_I2.disabled = false;
                    ED_I3.disabled = false;

                    ED_U12.disabled = false;
                    ED_U23.disabled = false;
                    ED_U31.disabled = false;

                    ED_V1N.disabled = true;
                    ED_V2N.disabled = true;
                    ED_V3N.disabled = true;

                    ED_P1.disabled = false;
                    ED_P2.disabled = false;
                    ED_P3.disabled = false;
                    ED_Q1.disabled = false;
                    ED_Q2.disabled = false;
                    ED_Q3.disabled = false;
                }
                else if (CONF_System_type_READ == 2) // 3-2
                {
                    ED_IN.disabled = true;
                    ED_I1.disabled = false;
                    ED_I2.disabled = false;
                    ED_I3.disabled = false;

                    ED_U12.disabled = false;
                    ED_U23.disabled = false;
                    ED_U31.disabled = false;

                    ED_V1N.disabled = true;
                    ED_V2N.disabled = true;
                    ED_V3N.disabled = true;

                    ED_P1.disabled = false;
                    ED_P2.disabled = false;
                    ED_P3.disabled = false;
                    ED_Q1.disabled = false;
                    ED_Q2.disabled = false;
                    ED_Q3.disabled = false;
                }
                else if (CONF_System_type_READ == 3) // 2-1
                {
                    // Code 3 leaves only I1 and V1N enabled among these entries; any code above 3
                    // matches no branch, so the flags keep whatever the previous refresh set.
                    ED_IN.disabled = true;
                    ED_I1.disabled = false;
                    ED_I2.disabled = true;
                    ED_I3.disabled = true;

                    ED_U12.disabled = true;
                    ED_U23.disabled = true;
                    ED_U31.disabled = true;

                    ED_V1N.disabled = false;
                    ED_V2N.disabled = true;
                    ED_V3N.disabled = true;

                    ED_P1.disabled = true;
                    ED_P2.disabled = true;
                    ED_P3.disabled = true;
                    ED_Q1.disabled = true;
                    ED_Q2.disabled = true;
                    ED_Q3.disabled = true;
                }
            }
            catch (Exception e1)
            {
                // The exception is logged and swallowed, so callers see no failure; fields keep
                // their last values, apart from any assignments made before the throw.
                minenorMonitoringGlobals.debug.AddToList_Exceptions(e1);
            }
        }

        /// <summary>
        /// Combines two 16-bit registers, high word first, into an unsigned value computed in float
        /// arithmetic: hb 1 and lb 2 give 65536 + 2 = 65538.
        /// </summary>
        public float GetFloatFrom2Short(UInt16 hb, UInt16 lb)
        {
            float hb2 = hb;
            float lb2 = lb;
            // Multiplying by 256 twice shifts the high word by 16 bits; a float holds integers
            // exactly only up to 2^24, so larger results are rounded to the nearest representable
            // value.
            return (hb2 * 256.0f * 256.0f) + lb2;
        }

        /// <summary>
        /// Builds the same 32-bit word in unsigned arithmetic, then reinterprets it as a two's
        /// complement int, so a set top bit in the high word gives a negative result.
        /// </summary>
        public float GetSignedFloatFrom2Short(UInt16 hb, UInt16 lb)
        {
            UInt32 hb2 = hb;
            UInt32 lb2 = lb;
            // With hb and lb at most 65535, the sum peaks at 4294967295, which fits in UInt32, so
            // this step cannot overflow.
            UInt32 all = (hb2 * 256 * 256) + lb2;
            // unchecked makes the cast keep the bit pattern even in a checked build: 0xFFFFFFFF
            // becomes -1 and 0x80000000 becomes -2147483648.
            int all2 = unchecked((int)all);
            return (float)all2;
        }
    }
}
