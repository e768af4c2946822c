/*
 * Represents one CANopen extension module with eight digital inputs, eight relay outputs, two
 * temperature readings, two shunt readings and four voltage readings, and publishes them to the
 * monitoring tables. The constructor binds each reading to an object-dictionary entry. The
 * table-building methods wrap those entries, the per-input normal-state flags and the relay
 * expressions in alarm, data and config elements, and the element delegates read the fields live
 * each time they are called. On every slow refresh the configured shunt ratings are sent to the
 * node, and the eight relay expressions are evaluated into one output bit word, OR-ed with
 * dc_alarm_relay and handed to the output entry. The config-table methods read the alarm elements'
 * names while they build, so an alarm-table method has to run before a config-table method.
 */
using System;
using System.Collections.Generic;
using Minenor;
using Minenor.LibElements;
using Minenor.ExpressionEvaluation;

namespace Minenor.LibCanOpen
{
    /// <summary>
    /// Node type picked out by the software-info prefix test in Node_IsOfMyType. Its fields are the
    /// object-dictionary entries, relay expressions and per-input settings that the refresh loop
    /// and the table delegates share.
    /// </summary>
    public class Node_Extension_UCCMCU : CanOpenNode
    {
        /// <summary>
        /// Input bit word read from the node. Bit 0 (0x01) is input 1 and bit 7 (0x80) is input 8,
        /// which is how the DigInput properties decode it.
        /// </summary>
        public ODEnt_UInt OD_gpi;
        /// <summary>
        /// Output bit word for the relays, with relay n at bit n-1. RefreshSlow and RefreshSlow2
        /// hand it to the equipment link's CheckAndUpdateIfNecessary.
        /// </summary>
        public ODEnt_UInt OD_gpo;

        /// <summary>
        /// Two temperature readings at subindexes 1 and 2 of index 0x6400, both built with the
        /// 8-bit converter. The data tables show them with one decimal.
        /// </summary>
        public ODEnt_Float OD_TEMP_1;
        public ODEnt_Float OD_TEMP_2;
        /// <summary>
        /// The shunt and voltage readings share index 0x6401: subindexes 1 and 2 are the shunts and
        /// subindexes 3 to 6 are the four voltages.
        /// </summary>
        public ODEnt_Float OD_SHUNT_1;
        public ODEnt_Float OD_SHUNT_2;
        /// <summary>
        /// The four voltages appear in both data tables in the order 1 to 4, under the Volt unit.
        /// </summary>
        public ODEnt_Float OD_VOLTAGE_1;
        public ODEnt_Float OD_VOLTAGE_2;
        public ODEnt_Float OD_VOLTAGE_3;
        public ODEnt_Float OD_VOLTAGE_4;

        /// <summary>
        /// Target entries for the shunt ratings. On every RefreshSlow2, entry 1 receives
        /// ShuntRatingAt60mV_1 and entry 2 receives ShuntRatingAt60mV_2.
        /// </summary>
        public ODEnt_Float CO_Conf_ConfShuntCurrentMax1;
        public ODEnt_Float CO_Conf_ConfShuntCurrentMax2;

        /// <summary>
        /// One boolean expression per relay; when an expression evaluates true, that relay's bit is
        /// set in the output word. The refresh and the config setters pass these fields by ref, so
        /// the object in a field can be replaced. Read the field each time instead of keeping a
        /// copy.
        /// </summary>
        public ExpressionEval eval_Relay1Energized;
        public ExpressionEval eval_Relay2Energized;
        public ExpressionEval eval_Relay3Energized;
        public ExpressionEval eval_Relay4Energized;
        public ExpressionEval eval_Relay5Energized;
        public ExpressionEval eval_Relay6Energized;
        public ExpressionEval eval_Relay7Energized;
        public ExpressionEval eval_Relay8Energized;

        /// <summary>
        /// Extra output bits OR-ed into the relay word after the expressions are evaluated. A bit
        /// set here stays set whatever its expression gives; for example, 0x80 keeps relay 8
        /// energized.
        /// </summary>
        public uint dc_alarm_relay = 0;

        private bool Digin1_NormallyClosed;  // Default is closed (true) so that the input is valid when closed.
        /// <summary>
        /// Inputs 2 to 8 follow the same rule as input 1: the alarm for input n is active while
        /// DigInputN differs from its flag.
        /// </summary>
        private bool Digin2_NormallyClosed;
        private bool Digin3_NormallyClosed;
        private bool Digin4_NormallyClosed;
        private bool Digin5_NormallyClosed;
        private bool Digin6_NormallyClosed;
        private bool Digin7_NormallyClosed;
        private bool Digin8_NormallyClosed;

        // alarm table
        private ElementAlarm EA_GInput1 = null;
        /// <summary>
        /// Alarm elements for inputs 2 to 8. Whichever alarm-table method ran last owns these
        /// references, and the config delegates read and rename the alarms through them.
        /// </summary>
        private ElementAlarm EA_GInput2 = null;
        private ElementAlarm EA_GInput3 = null;
        private ElementAlarm EA_GInput4 = null;
        private ElementAlarm EA_GInput5 = null;
        private ElementAlarm EA_GInput6 = null;
        private ElementAlarm EA_GInput7 = null;
        private ElementAlarm EA_GInput8 = null;

        // configuration table
        private ElementConfig EC_ShuntRatingAt60mV_1 = null;
        /// <summary>
        /// Config element for the second shunt rating; each config-table method assigns it again.
        /// </summary>
        private ElementConfig EC_ShuntRatingAt60mV_2 = null;
        /// <summary>
        /// Shunt ratings in amperes at 60 mV, both 100 after construction. The config setters write
        /// them through ref, and RefreshSlow2 copies them to the node.
        /// </summary>
        private float ShuntRatingAt60mV_1;
        private float ShuntRatingAt60mV_2;


        public static bool Node_IsOfMyType(CanOpenNode anode)
        {
            // Matches by prefix only, so any suffix after the prefix is accepted.
            // StartsWith(string) compares using the current culture, and a null SW_Info throws
            // NullReferenceException.
            return anode.SW_Info.StartsWith("SOFT 000099");
        }

        /// <summary>
        /// Builds a node that has no hardware behind it. It fills emulated values into the four
        /// software-identifier words, whose characters taken in order read "SOFT 000099 01" (the
        /// same prefix that Node_IsOfMyType tests), and then marks the node IsEmulated.
        /// </summary>
        public static Node_Extension_UCCMCU GetEmulatedNode(MinenorMonitoringGlobals _comp, uint nodeid)
        {
            Node_Extension_UCCMCU nodeemul = new Node_Extension_UCCMCU(_comp, nodeid);
            // Each identifier word packs four characters into one uint.
            nodeemul.theStdOD.OD_SW12NC_0.EmulValue((uint)Minenor.LibElements.SomeFunctions.Convert4Chars('S', 'O', 'F', 'T'));
            nodeemul.theStdOD.OD_SW12NC_1.EmulValue((uint)Minenor.LibElements.SomeFunctions.Convert4Chars(' ', '0', '0', '0'));
            nodeemul.theStdOD.OD_SW12NC_2.EmulValue((uint)Minenor.LibElements.SomeFunctions.Convert4Chars('0', '9', '9', ' '));
            // The last word carries only two characters and pads the rest with NUL characters.
            nodeemul.theStdOD.OD_SW12NC_3.EmulValue((uint)Minenor.LibElements.SomeFunctions.Convert4Chars('0', '1', '\0', '\0'));
            nodeemul.IsEmulated = true;
            return nodeemul;
        }

        /// <summary>
        /// Sets the defaults, then creates every object-dictionary entry and relay expression. All
        /// of these must exist before any table method or refresh runs, because their delegates and
        /// loops read them without null checks.
        /// </summary>
        public Node_Extension_UCCMCU(MinenorMonitoringGlobals _minenorMonitoringGlobals, uint aNodeID)
            : base(_minenorMonitoringGlobals, aNodeID, true)
        {
            // All inputs start as normally closed. Until a flag is reconfigured, an input whose
            // bit is clear raises its alarm.
            Digin1_NormallyClosed = true;
            Digin2_NormallyClosed = true;
            Digin3_NormallyClosed = true;
            Digin4_NormallyClosed = true;
            Digin5_NormallyClosed = true;
            Digin6_NormallyClosed = true;
            Digin7_NormallyClosed = true;
            Digin8_NormallyClosed = true;
            // Default shunt ratings. RefreshSlow2 sends these to the node on its first run unless
            // a config setter changes them before that.
            ShuntRatingAt60mV_1 = 100.0f;
            ShuntRatingAt60mV_2 = 100.0f;

            NodeFullyCreated = true;
            myCanOpenNodeType = CanOpenNodeType.Extensions;
            // The arguments are owner, index, subindex, a size number and a conversion delegate.
            // The size number is 1 with the 8-bit converter and 2 with the 16-bit ones, and the
            // fifth number is passed through as given.
            OD_gpi = new ODEnt_UInt(this, 0x6000, 0x01, 0x01, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
            // Both bit-word entries use the do-nothing delegate, so their value holds the raw word
            // that the DigInput masks and the relay bits work on.
            OD_gpo = new ODEnt_UInt(this, 0x6201, 0x01, 0x01, 0x2710, SomeDelegates.OD_UIntDelegate_Nothing);

            OD_TEMP_1 = new ODEnt_Float(this, 0x6400, 0x01, 0x01, 5000, SomeDelegates.FloatFromSINT8_DivBy1);
            OD_TEMP_2 = new ODEnt_Float(this, 0x6400, 0x02, 0x01, 5000, SomeDelegates.FloatFromSINT8_DivBy1);
            OD_SHUNT_1 = new ODEnt_Float(this, 0x6401, 0x01, 0x02, 400, SomeDelegates.FloatFromSINT16_DivBy10);
            OD_SHUNT_2 = new ODEnt_Float(this, 0x6401, 0x02, 0x02, 5000, SomeDelegates.FloatFromSINT16_DivBy10);
            OD_VOLTAGE_1 = new ODEnt_Float(this, 0x6401, 0x03, 0x02, 400, SomeDelegates.FloatFromSINT16_DivBy10);
            OD_VOLTAGE_2 = new ODEnt_Float(this, 0x6401, 0x04, 0x02, 2000, SomeDelegates.FloatFromSINT16_DivBy10);
            OD_VOLTAGE_3 = new ODEnt_Float(this, 0x6401, 0x05, 0x02, 2000, SomeDelegates.FloatFromSINT16_DivBy10);
            OD_VOLTAGE_4 = new ODEnt_Float(this, 0x6401, 0x06, 0x02, 2000, SomeDelegates.FloatFromSINT16_DivBy10);
            // Entries at index 0x2020, subindexes 1 and 2, that receive the two shunt ratings.
            CO_Conf_ConfShuntCurrentMax1 = new ODEnt_Float(this, 0x2020, 0x01, 0x02, 20000, SomeDelegates.FloatFromSINT16_DivBy10);
            CO_Conf_ConfShuntCurrentMax2 = new ODEnt_Float(this, 0x2020, 0x02, 0x02, 20000, SomeDelegates.FloatFromSINT16_DivBy10);
            // Each relay starts from the constant expression False. Until a condition is
            // configured through the config table, only dc_alarm_relay can set its bit.
            eval_Relay1Energized = new ExpressionEval("False", minenorMonitoringGlobals);
            eval_Relay2Energized = new ExpressionEval("False", minenorMonitoringGlobals);
            eval_Relay3Energized = new ExpressionEval("False", minenorMonitoringGlobals);
            eval_Relay4Energized = new ExpressionEval("False", minenorMonitoringGlobals);
            eval_Relay5Energized = new ExpressionEval("False", minenorMonitoringGlobals);
            eval_Relay6Energized = new ExpressionEval("False", minenorMonitoringGlobals);
            eval_Relay7Energized = new ExpressionEval("False", minenorMonitoringGlobals);
            eval_Relay8Energized = new ExpressionEval("False", minenorMonitoringGlobals);
        }

        /// <summary>
        /// Runs RefreshSlow2, which sends the shunt ratings and the relay word. It then evaluates
        /// the eight expressions again and passes the new word to CheckAndUpdateIfNecessary a
        /// second time.
        /// </summary>
        public override void RefreshSlow()
        {
            // RefreshSlow2 runs first, so the shunt ratings are sent before this method builds its
            // own relay word.
            RefreshSlow2();

            // Starts from zero on every cycle, so a relay whose expression turns false loses its
            // bit on the next refresh.
            uint gpo = 0;
            // The empty catch swallows any exception from evaluating or updating. That cycle then
            // sends no relay word from here, and nothing is reported.
            try
            {
                // Each relay owns its own bit, so += acts as OR. With relays 1 and 3 true, the
                // word is 0x01 + 0x04 = 0x05.
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay1Energized)) gpo += 0x01;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay2Energized)) gpo += 0x02;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay3Energized)) gpo += 0x04;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay4Energized)) gpo += 0x08;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay5Energized)) gpo += 0x10;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay6Energized)) gpo += 0x20;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay7Energized)) gpo += 0x40;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay8Energized)) gpo += 0x80;
                // dc_alarm_relay is OR-ed last, so its bits survive whatever the expressions gave:
                // 0x05 | 0x80 = 0x85.
                gpo |= dc_alarm_relay;
                // Passes the finished word together with the output entry to the equipment link's
                // update helper.
                myEquipmentLink.CheckAndUpdateIfNecessary(gpo, OD_gpo);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sends both shunt ratings to their config entries, then builds and sends the relay word.
        /// The shunt calls sit outside the try, so an exception there leaves the method before any
        /// relay work is done.
        /// </summary>
        public void RefreshSlow2()
        {
            // Uses the node's own CheckAndUpdateIfNecessary with a float value. The relay word, by
            // contrast, goes through myEquipmentLink.
            CheckAndUpdateIfNecessary(ShuntRatingAt60mV_1, CO_Conf_ConfShuntCurrentMax1);
            CheckAndUpdateIfNecessary(ShuntRatingAt60mV_2, CO_Conf_ConfShuntCurrentMax2);

            // Same bit layout as in RefreshSlow: relay n is bit n-1, from 0x01 up to 0x80.
            uint gpo = 0;
            // As in RefreshSlow, the empty catch hides failures of evaluation or update, and the
            // method returns normally.
            try
            {
                // GetBoolFromEval takes the field by ref, so the call can also replace the
                // expression object stored in it.
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay1Energized)) gpo += 0x01;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay2Energized)) gpo += 0x02;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay3Energized)) gpo += 0x04;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay4Energized)) gpo += 0x08;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay5Energized)) gpo += 0x10;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay6Energized)) gpo += 0x20;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay7Energized)) gpo += 0x40;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay8Energized)) gpo += 0x80;
                // Forced bits from dc_alarm_relay are added after the eight expressions, for
                // example 0x00 | 0x80 = 0x80.
                gpo |= dc_alarm_relay;
                myEquipmentLink.CheckAndUpdateIfNecessary(gpo, OD_gpo);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Fills the description table with the base class's standard entries only; this module
        /// adds no entries of its own.
        /// </summary>
        public override void AddToDescriptionTable(List<ElementDescription> TableDescription)
        {
            AddDaltaliaStandardDescriptionTable(TableDescription);
        }

        /// <summary>
        /// Each property masks one bit of the input word, from 0x01 for input 1 to 0x80 for input
        /// 8. With a value of 0x05, inputs 1 and 3 get nonzero masks and the others get 0, and
        /// byteToBool turns each mask into the result.
        /// </summary>
        public bool DigInput1 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x01); } }
        public bool DigInput2 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x02); } }
        public bool DigInput3 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x04); } }
        public bool DigInput4 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x08); } }
        public bool DigInput5 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x10); } }
        public bool DigInput6 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x20); } }
        public bool DigInput7 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x40); } }
        public bool DigInput8 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x80); } }

        /// <summary>
        /// Adds the module to an alarm table of a DC system.
        /// </summary>
        /// <param name="TableAlarm">The alarm list from the DC system (batterry charger or inverter)</param>
        /// <param name="start_id">The alarm ID of this module.</param>
        /// <param name="group">The group as shown in the alarm table.</param>
        public void AddToAlarmTableOfDCSystem(List<ElementAlarm> TableAlarm, int start_id, string group)
        {
            // IDs count up from start_id by post-increment, so start_id 10 gives 10 to 17 for
            // inputs 1 to 8. The condition is true when the input bit differs from its flag: with
            // the flag true and the bit clear, !(false == true) is true and the alarm is active.
            // The lambdas read the flag when they run, so config changes take effect without
            // rebuilding. Each call replaces the EA_GInput references that the config delegates
            // use.
            EA_GInput1 = new ElementAlarm(TableAlarm, start_id++, "General Input 1", SomeEnum.severity_type.warning, 0, () => { return !(DigInput1 == Digin1_NormallyClosed); }, "Alarm related to digital input 1");
            EA_GInput2 = new ElementAlarm(TableAlarm, start_id++, "General Input 2", SomeEnum.severity_type.warning, 0, () => { return !(DigInput2 == Digin2_NormallyClosed); }, "Alarm related to digital input 2");
            EA_GInput3 = new ElementAlarm(TableAlarm, start_id++, "General Input 3", SomeEnum.severity_type.warning, 0, () => { return !(DigInput3 == Digin3_NormallyClosed); }, "Alarm related to digital input 3");
            EA_GInput4 = new ElementAlarm(TableAlarm, start_id++, "General Input 4", SomeEnum.severity_type.warning, 0, () => { return !(DigInput4 == Digin4_NormallyClosed); }, "Alarm related to digital input 4");
            EA_GInput5 = new ElementAlarm(TableAlarm, start_id++, "General Input 5", SomeEnum.severity_type.warning, 0, () => { return !(DigInput5 == Digin5_NormallyClosed); }, "Alarm related to digital input 5");
            EA_GInput6 = new ElementAlarm(TableAlarm, start_id++, "General Input 6", SomeEnum.severity_type.warning, 0, () => { return !(DigInput6 == Digin6_NormallyClosed); }, "Alarm related to digital input 6");
            EA_GInput7 = new ElementAlarm(TableAlarm, start_id++, "General Input 7", SomeEnum.severity_type.warning, 0, () => { return !(DigInput7 == Digin7_NormallyClosed); }, "Alarm related to digital input 7");
            EA_GInput8 = new ElementAlarm(TableAlarm, start_id++, "General Input 8", SomeEnum.severity_type.warning, 0, () => { return !(DigInput8 == Digin8_NormallyClosed); }, "Alarm related to digital input 8");
        }

        /// <summary>
        /// Adds this module to the standard alarmtable.
        /// </summary>
        /// <param name="TableAlarm">The alarm table.</param>
        public override void AddToAlarmTable(List<ElementAlarm> TableAlarm)
        {
            // Fixed IDs 71 to 78 for inputs 1 to 8, with the same mismatch condition as the
            // DC-system variant. Running this after AddToAlarmTableOfDCSystem points EA_GInput1 to
            // EA_GInput8 at these new elements.
            EA_GInput1 = new ElementAlarm(TableAlarm, 71, "General Input 1", SomeEnum.severity_type.warning, 0, () => { return !(DigInput1 == Digin1_NormallyClosed); }, "Alarm related to digital input 1");
            EA_GInput2 = new ElementAlarm(TableAlarm, 72, "General Input 2", SomeEnum.severity_type.warning, 0, () => { return !(DigInput2 == Digin2_NormallyClosed); }, "Alarm related to digital input 2");
            EA_GInput3 = new ElementAlarm(TableAlarm, 73, "General Input 3", SomeEnum.severity_type.warning, 0, () => { return !(DigInput3 == Digin3_NormallyClosed); }, "Alarm related to digital input 3");
            EA_GInput4 = new ElementAlarm(TableAlarm, 74, "General Input 4", SomeEnum.severity_type.warning, 0, () => { return !(DigInput4 == Digin4_NormallyClosed); }, "Alarm related to digital input 4");
            EA_GInput5 = new ElementAlarm(TableAlarm, 75, "General Input 5", SomeEnum.severity_type.warning, 0, () => { return !(DigInput5 == Digin5_NormallyClosed); }, "Alarm related to digital input 5");
            EA_GInput6 = new ElementAlarm(TableAlarm, 76, "General Input 6", SomeEnum.severity_type.warning, 0, () => { return !(DigInput6 == Digin6_NormallyClosed); }, "Alarm related to digital input 6");
            EA_GInput7 = new ElementAlarm(TableAlarm, 77, "General Input 7", SomeEnum.severity_type.warning, 0, () => { return !(DigInput7 == Digin7_NormallyClosed); }, "Alarm related to digital input 7");
            EA_GInput8 = new ElementAlarm(TableAlarm, 78, "General Input 8", SomeEnum.severity_type.warning, 0, () => { return !(DigInput8 == Digin8_NormallyClosed); }, "Alarm related to digital input 8");
        }

        /// <summary>
        /// Adds this module to a standard DC system data table.
        /// </summary>
        /// <param name="TableData">The data table.</param>
        /// <param name="start_id">The start id.</param>
        /// <param name="group">The group of the module as shown in the data table.</param>
        public void AddToDataTableOfDCSystem(List<ElementData> TableData, int start_id, string group)
        {
            // IDs follow start_id in the order voltages 1 to 4, shunts 1 and 2, then temperatures
            // 1 and 2, so start_id 20 gives 20 to 23, 24 to 25 and 26 to 27. Each element gets a
            // text getter with one decimal ("F1" in the shared number format, so 23.46 becomes
            // 23.5) and a raw float getter. Both read the entry's value on each call.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id++, "Voltage 1", group, "", SomeEnum.Unit.Volt,
                delegate() { return OD_VOLTAGE_1.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_VOLTAGE_1.value; }, true, "Voltage Measurement 1");
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id++, "Voltage 2", group, "", SomeEnum.Unit.Volt,
                delegate() { return OD_VOLTAGE_2.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_VOLTAGE_2.value; }, true, "Voltage Measurement 2");
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id++, "Voltage 3", group, "", SomeEnum.Unit.Volt,
                delegate() { return OD_VOLTAGE_3.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_VOLTAGE_3.value; }, true, "Voltage Measurement 3");
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id++, "Voltage 4", group, "", SomeEnum.Unit.Volt,
                delegate() { return OD_VOLTAGE_4.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_VOLTAGE_4.value; }, true, "Voltage Measurement 4");

            // The shunt readings are listed under the Ampere unit and take the two IDs after the
            // four voltages.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id++, "Shunt 1", group, "", SomeEnum.Unit.Ampere,
                delegate() { return OD_SHUNT_1.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_SHUNT_1.value; }, true, "Shunt Measurement 1");
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id++, "Shunt 2", group, "", SomeEnum.Unit.Ampere,
                delegate() { return OD_SHUNT_2.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_SHUNT_2.value; }, true, "Shunt Measurement 2");

            // Temperatures come last in this table, while AddToDataTable puts them first at IDs 1
            // and 2. The formatting and getters are the same in both.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id++, "Temperature 1", group, "", SomeEnum.Unit.DegreeCelcius,
                delegate() { return OD_TEMP_1.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_TEMP_1.value; }, true, "Temperature Measurement 1");
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, start_id++, "Temperature 2", group, "", SomeEnum.Unit.DegreeCelcius,
                delegate() { return OD_TEMP_2.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_TEMP_2.value; }, true, "Temperature Measurement  2");
        }

        /// <summary>
        /// Adds this module to the standard data table.
        /// </summary>
        /// <param name="TableData">The data table.</param>
        public override void AddToDataTable(List<ElementData> TableData)
        {
            // Uses fixed IDs grouped by sensor kind: temperatures 1 to 2, shunts 71 to 72 and
            // voltages 91 to 94. Each kind has its own fixed group text instead of a group passed
            // in by the caller.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 1, "Temperature 1", "Temperature Sensor", "", SomeEnum.Unit.DegreeCelcius,
                delegate() { return OD_TEMP_1.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_TEMP_1.value; }, true, "Temperature Measurement 1");
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 2, "Temperature 2", "Temperature Sensor", "", SomeEnum.Unit.DegreeCelcius,
                delegate() { return OD_TEMP_2.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_TEMP_2.value; }, true, "Temperature Measurement  2");

            // The shunt entries share the group "Current Sensor" and read OD_SHUNT_1 and
            // OD_SHUNT_2 live, just like the DC-system variant.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 71, "Shunt 1", "Current Sensor", "", SomeEnum.Unit.Ampere,
                delegate() { return OD_SHUNT_1.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_SHUNT_1.value; }, true, "Shunt Measurement 1");
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 72, "Shunt 2", "Current Sensor", "", SomeEnum.Unit.Ampere,
                delegate() { return OD_SHUNT_2.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_SHUNT_2.value; }, true, "Shunt Measurement 2");

            // Voltages take IDs 91 to 94 in the order of OD_VOLTAGE_1 to OD_VOLTAGE_4.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 91, "Voltage 1", "Voltage Sensor", "", SomeEnum.Unit.Volt,
                delegate() { return OD_VOLTAGE_1.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_VOLTAGE_1.value; }, true, "Voltage Measurement 1");
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 92, "Voltage 2", "Voltage Sensor", "", SomeEnum.Unit.Volt,
                delegate() { return OD_VOLTAGE_2.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_VOLTAGE_2.value; }, true, "Voltage Measurement 2");
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 93, "Voltage 3", "Voltage Sensor", "", SomeEnum.Unit.Volt,
                delegate() { return OD_VOLTAGE_3.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_VOLTAGE_3.value; }, true, "Voltage Measurement 3");
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 94, "Voltage 4", "Voltage Sensor", "", SomeEnum.Unit.Volt,
                delegate() { return OD_VOLTAGE_4.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_VOLTAGE_4.value; }, true, "Voltage Measurement 4");
        }

        /// <summary>
        /// Turns the bool from a parse helper into a set code: false becomes BAD_ARGUMENT and true
        /// becomes OK. Both shunt-rating setters pass TryParseAndWriteFloat's result through here.
        /// </summary>
        public SomeEnum.SetValueCode TrySet(bool value)
        {
            if (!value) return SomeEnum.SetValueCode.BAD_ARGUMENT;
            return SomeEnum.SetValueCode.OK;
        }

        /// <summary>
        /// Add to configuration table of a DC system.
        /// </summary>
        /// <param name="TableConfig">The configuration table.</param>
        /// <param name="start_id">The start id.</param>
        /// <param name="group">The group as presented in the configuration table.</param>
        public void AddToConfigTableOfDCSystem(List<ElementConfig> TableConfig, int start_id, string group)
        {
            // Builds 26 entries with consecutive IDs: two shunt ratings, then a name and flag pair
            // for each input, then the eight relay conditions. With start_id 100, the shunts get
            // 100 and 101, input 1's name and flag get 102 and 103, input 8's flag gets 117, and
            // relays 1 to 8 get 118 to 125. The rating setter passes the text, the field by ref
            // and the bounds 0 and 100000 to the parse helper and maps its bool through TrySet.
            EC_ShuntRatingAt60mV_1 = new ElementConfig(TableConfig, start_id++, "Shunt 1 Rating At 60mV", group, "", SomeEnum.Unit.Ampere, delegate() { return ShuntRatingAt60mV_1.ToString(MinenorStaticVars.theNumberFormat); }, 
                delegate(string value) { return TrySet(SomeFunctions.TryParseAndWriteFloat(value, ref ShuntRatingAt60mV_1, false, 0, 100000f)); }, "The rating of the shunt 1 at 60mV.", "");
            EC_ShuntRatingAt60mV_2 = new ElementConfig(TableConfig, start_id++, "Shunt 2 Rating At 60mV", group, "", SomeEnum.Unit.Ampere, delegate() { return ShuntRatingAt60mV_2.ToString(MinenorStaticVars.theNumberFormat); },
                delegate(string value) { return TrySet(SomeFunctions.TryParseAndWriteFloat(value, ref ShuntRatingAt60mV_2, false, 0, 100000f)); }, "The rating of the shunt 2 at 60mV.", "");

            // The getter, the setter and the last argument all go through EA_GInput1. That
            // argument is read now, so an alarm-table method must have run first or this line
            // throws NullReferenceException. Setting a name renames the alarm element itself.
            new ElementConfig(TableConfig, start_id++, "Digital Input 1 Name", group, "", SomeEnum.Unit.None, delegate() { return EA_GInput1.name; },
                delegate(string value) { EA_GInput1.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 1", EA_GInput1.name);
            // The flag setter writes the parsed value straight into Digin1_NormallyClosed through
            // ref and reports OK, and the input 1 alarm condition reads that field on its next
            // evaluation. The last argument is built from the flag's value at the moment the table
            // is built.
            new ElementConfig(TableConfig, start_id++, "Digital Input 1 Normally Closed", group, "", SomeEnum.Unit.None, delegate() { return Digin1_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin1_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 1 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin1_NormallyClosed));
            new ElementConfig(TableConfig, start_id++, "Digital Input 2 Name", group, "", SomeEnum.Unit.None, delegate() { return EA_GInput2.name; },
                delegate(string value) { EA_GInput2.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 2", EA_GInput2.name);
            // Same pattern as input 1: the flag written here is the one that input 2's alarm
            // lambda compares against DigInput2.
            new ElementConfig(TableConfig, start_id++, "Digital Input 2 Normally Closed", group, "", SomeEnum.Unit.None, delegate() { return Digin2_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin2_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 2 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin2_NormallyClosed));
            new ElementConfig(TableConfig, start_id++, "Digital Input 3 Name", group, "", SomeEnum.Unit.None, delegate() { return EA_GInput3.name; },
                delegate(string value) { EA_GInput3.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 3", EA_GInput3.name);
            new ElementConfig(TableConfig, start_id++, "Digital Input 3 Normally Closed", group, "", SomeEnum.Unit.None, delegate() { return Digin3_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin3_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 3 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin3_NormallyClosed));
            new ElementConfig(TableConfig, start_id++, "Digital Input 4 Name", group, "", SomeEnum.Unit.None, delegate() { return EA_GInput4.name; },
                delegate(string value) { EA_GInput4.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 4", EA_GInput4.name);
            new ElementConfig(TableConfig, start_id++, "Digital Input 4 Normally Closed", group, "", SomeEnum.Unit.None, delegate() { return Digin4_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin4_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 4 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin4_NormallyClosed));
            new ElementConfig(TableConfig, start_id++, "Digital Input 5 Name", group, "", SomeEnum.Unit.None, delegate() { return EA_GInput5.name; },
                delegate(string value) { EA_GInput5.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 5", EA_GInput5.name);
            new ElementConfig(TableConfig, start_id++, "Digital Input 5 Normally Closed", group, "", SomeEnum.Unit.None, delegate() { return Digin5_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin5_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 5 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin5_NormallyClosed));
            new ElementConfig(TableConfig, start_id++, "Digital Input 6 Name", group, "", SomeEnum.Unit.None, delegate() { return EA_GInput6.name; },
                delegate(string value) { EA_GInput6.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 6", EA_GInput6.name);
            new ElementConfig(TableConfig, start_id++, "Digital Input 6 Normally Closed", group, "", SomeEnum.Unit.None, delegate() { return Digin6_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin6_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 6 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin6_NormallyClosed));
            new ElementConfig(TableConfig, start_id++, "Digital Input 7 Name", group, "", SomeEnum.Unit.None, delegate() { return EA_GInput7.name; },
                delegate(string value) { EA_GInput7.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 7", "Digital Input 7 Name");
            new ElementConfig(TableConfig, start_id++, "Digital Input 7 Normally Closed", group, "", SomeEnum.Unit.None, delegate() { return Digin7_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin7_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 7 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin7_NormallyClosed));
            new ElementConfig(TableConfig, start_id++, "Digital Input 8 Name", group, "", SomeEnum.Unit.None, delegate() { return EA_GInput8.name; },
                delegate(string value) { EA_GInput8.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 8", EA_GInput8.name);
            new ElementConfig(TableConfig, start_id++, "Digital Input 8 Normally Closed", group, "", SomeEnum.Unit.None, delegate() { return Digin8_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin8_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 8 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin8_NormallyClosed));

            // Reading returns the current expression text. Writing passes the new text to
            // PrepareExpressionEval, which can replace eval_Relay1Energized through ref, and
            // returns that method's code to the caller. The last argument wraps the expression
            // text present at build time in parentheses.
            new ElementConfig(TableConfig, start_id++, "Digital Output Relay 1 Energized Boolan Condition", group, "", SomeEnum.Unit.None, delegate() { return eval_Relay1Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay1Energized, value); }, "PLC Boolean condition to energize the relay 1", "(" + eval_Relay1Energized.Expression + ")");
            // Relays 2 to 8 repeat this pattern. Each setter targets the same field that
            // RefreshSlow2 evaluates for that relay's bit.
            new ElementConfig(TableConfig, start_id++, "Digital Output Relay 2 Energized Boolan Condition", group, "", SomeEnum.Unit.None, delegate() { return eval_Relay2Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay2Energized, value); }, "PLC Boolean condition to energize the relay 2", "(" + eval_Relay2Energized.Expression + ")");
            new ElementConfig(TableConfig, start_id++, "Digital Output Relay 3 Energized Boolan Condition", group, "", SomeEnum.Unit.None, delegate() { return eval_Relay3Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay3Energized, value); }, "PLC Boolean condition to energize the relay 3", "(" + eval_Relay3Energized.Expression + ")");
            new ElementConfig(TableConfig, start_id++, "Digital Output Relay 4 Energized Boolan Condition", group, "", SomeEnum.Unit.None, delegate() { return eval_Relay4Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay4Energized, value); }, "PLC Boolean condition to energize the relay 4", "(" + eval_Relay4Energized.Expression + ")");
            new ElementConfig(TableConfig, start_id++, "Digital Output Relay 5 Energized Boolan Condition", group, "", SomeEnum.Unit.None, delegate() { return eval_Relay5Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay5Energized, value); }, "PLC Boolean condition to energize the relay 5", "(" + eval_Relay5Energized.Expression + ")");
            new ElementConfig(TableConfig, start_id++, "Digital Output Relay 6 Energized Boolan Condition", group, "", SomeEnum.Unit.None, delegate() { return eval_Relay6Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay6Energized, value); }, "PLC Boolean condition to energize the relay 6", "(" + eval_Relay6Energized.Expression + ")");
            new ElementConfig(TableConfig, start_id++, "Digital Output Relay 7 Energized Boolan Condition", group, "", SomeEnum.Unit.None, delegate() { return eval_Relay7Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay7Energized, value); }, "PLC Boolean condition to energize the relay 7", "(" + eval_Relay7Energized.Expression + ")");
            new ElementConfig(TableConfig, start_id++, "Digital Output Relay 8 Energized Boolan Condition", group, "", SomeEnum.Unit.None, delegate() { return eval_Relay8Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay8Energized, value); }, "PLC Boolean condition to energize the relay 8", "(" + eval_Relay8Energized.Expression + ")");
        }

        /// <summary>
        /// Adds this module to the configuration table.
        /// </summary>
        /// <param name="TableConfig">The configuration table.</param>
        public override void AddToConfigTable(List<ElementConfig> TableConfig)
        {
            // Uses fixed IDs: shunts 41 and 42, both labelled "Shunt Rating At 60mV" in group
            // "Battery"; input name and flag pairs at 71 to 86, with input n's name at 69+2n and
            // its flag at 70+2n, so input 5 gets 79 and 80; and relay conditions at 121 to 128.
            // Like the DC-system variant, it reads the EA_GInput names at once, so an alarm-table
            // method must run first.
            EC_ShuntRatingAt60mV_1 = new ElementConfig(TableConfig, 41, "Shunt Rating At 60mV", "Battery", "", SomeEnum.Unit.Ampere, delegate() { return ShuntRatingAt60mV_1.ToString(MinenorStaticVars.theNumberFormat); },
                delegate(string value) { return TrySet(SomeFunctions.TryParseAndWriteFloat(value, ref ShuntRatingAt60mV_1, false, 0, 100000f)); }, "The rating of the shunt 1 at 60mV.", "");
            EC_ShuntRatingAt60mV_2 = new ElementConfig(TableConfig, 42, "Shunt Rating At 60mV", "Battery", "", SomeEnum.Unit.Ampere, delegate() { return ShuntRatingAt60mV_2.ToString(MinenorStaticVars.theNumberFormat); },
                delegate(string value) { return TrySet(SomeFunctions.TryParseAndWriteFloat(value, ref ShuntRatingAt60mV_2, false, 0, 100000f)); }, "The rating of the shunt 2 at 60mV.", "");

            // Same delegate pattern as the DC-system table. These entries rename the alarm element
            // and set the flag that its condition compares against.
            new ElementConfig(TableConfig, 71, "Digital Input 1 Name", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return EA_GInput1.name; },
                delegate(string value) { EA_GInput1.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 1", EA_GInput1.name);
            new ElementConfig(TableConfig, 72, "Digital Input 1 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return Digin1_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin1_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 1 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin1_NormallyClosed));
            new ElementConfig(TableConfig, 73, "Digital Input 2 Name", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return EA_GInput2.name; },
                delegate(string value) { EA_GInput2.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 2", EA_GInput2.name);
            new ElementConfig(TableConfig, 74, "Digital Input 2 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return Digin2_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin2_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 2 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin2_NormallyClosed));
            new ElementConfig(TableConfig, 75, "Digital Input 3 Name", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return EA_GInput3.name; },
                delegate(string value) { EA_GInput3.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 3", EA_GInput3.name);
            new ElementConfig(TableConfig, 76, "Digital Input 3 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return Digin3_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin3_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 3 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin3_NormallyClosed));
            new ElementConfig(TableConfig, 77, "Digital Input 4 Name", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return EA_GInput4.name; },
                delegate(string value) { EA_GInput4.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 4", EA_GInput4.name);
            new ElementConfig(TableConfig, 78, "Digital Input 4 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return Digin4_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin4_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 4 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin4_NormallyClosed));
            new ElementConfig(TableConfig, 79, "Digital Input 5 Name", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return EA_GInput5.name; },
                delegate(string value) { EA_GInput5.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 5", EA_GInput5.name);
            new ElementConfig(TableConfig, 80, "Digital Input 5 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return Digin5_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin5_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 5 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin5_NormallyClosed));
            new ElementConfig(TableConfig, 81, "Digital Input 6 Name", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return EA_GInput6.name; },
                delegate(string value) { EA_GInput6.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 6", EA_GInput6.name);
            new ElementConfig(TableConfig, 82, "Digital Input 6 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return Digin6_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin6_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 6 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin6_NormallyClosed));
            new ElementConfig(TableConfig, 83, "Digital Input 7 Name", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return EA_GInput7.name; },
                delegate(string value) { EA_GInput7.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 7", "Digital Input 7 Name");
            new ElementConfig(TableConfig, 84, "Digital Input 7 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return Digin7_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin7_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 7 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin7_NormallyClosed));
            new ElementConfig(TableConfig, 85, "Digital Input 8 Name", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return EA_GInput8.name; },
                delegate(string value) { EA_GInput8.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 8", EA_GInput8.name);
            new ElementConfig(TableConfig, 86, "Digital Input 8 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, delegate() { return Digin8_NormallyClosed.ToString(); },
                delegate(string value) { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin8_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 8 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin8_NormallyClosed));

            // Relay n's condition sits at ID 120 + n. Setting it prepares the same eval field
            // again, which the next slow refresh then evaluates.
            new ElementConfig(TableConfig, 121, "Digital Output Relay 1 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None, delegate() { return eval_Relay1Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay1Energized, value); }, "PLC Boolean condition to energize the relay 1", "(" + eval_Relay1Energized.Expression + ")");
            new ElementConfig(TableConfig, 122, "Digital Output Relay 2 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None, delegate() { return eval_Relay2Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay2Energized, value); }, "PLC Boolean condition to energize the relay 2", "(" + eval_Relay2Energized.Expression + ")");
            new ElementConfig(TableConfig, 123, "Digital Output Relay 3 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None, delegate() { return eval_Relay3Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay3Energized, value); }, "PLC Boolean condition to energize the relay 3", "(" + eval_Relay3Energized.Expression + ")");
            new ElementConfig(TableConfig, 124, "Digital Output Relay 4 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None, delegate() { return eval_Relay4Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay4Energized, value); }, "PLC Boolean condition to energize the relay 4", "(" + eval_Relay4Energized.Expression + ")");
            new ElementConfig(TableConfig, 125, "Digital Output Relay 5 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None, delegate() { return eval_Relay5Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay5Energized, value); }, "PLC Boolean condition to energize the relay 5", "(" + eval_Relay5Energized.Expression + ")");
            new ElementConfig(TableConfig, 126, "Digital Output Relay 6 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None, delegate() { return eval_Relay6Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay6Energized, value); }, "PLC Boolean condition to energize the relay 6", "(" + eval_Relay6Energized.Expression + ")");
            new ElementConfig(TableConfig, 127, "Digital Output Relay 7 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None, delegate() { return eval_Relay7Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay7Energized, value); }, "PLC Boolean condition to energize the relay 7", "(" + eval_Relay7Energized.Expression + ")");
            new ElementConfig(TableConfig, 128, "Digital Output Relay 8 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None, delegate() { return eval_Relay8Energized.Expression; },
                delegate(string value) { return myEquipmentLink.PrepareExpressionEval(ref eval_Relay8Energized, value); }, "PLC Boolean condition to energize the relay 8", "(" + eval_Relay8Energized.Expression + ")");
        }

        /// <summary>
        /// Adds this module to the control table.
        /// </summary>
        /// <param name="TableControl">The control table.</param>
        public override void AddToControlTable(List<ElementControl> TableControl)
        {
        }
    }
}
