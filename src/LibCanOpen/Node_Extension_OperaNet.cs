/*
 * Adapts one kind of CANopen extension node to the monitoring framework. Node_IsOfMyType
 * recognises the node by a prefix of its software info. The constructor maps object dictionary
 * entries for eight packed digital inputs, four temperatures, eight shunts, one voltage and four
 * pulse counters. The AddTo...Table overrides publish these as alarms, data points, configuration
 * items and control commands, each built around delegates that read this instance's fields when
 * invoked. The eight DiginN_NormallyClosed flags are shared by the alarm conditions and the
 * configuration setters. AddToAlarmTable must run before AddToConfigTable, because the
 * configuration entries read the alarm objects that AddToAlarmTable creates.
 */
using System;
using System.Collections.Generic;

namespace Minenor.LibCanOpen
{
    /// <summary>
    /// Node subclass that owns one entry object per value the node exposes. The public OD_ fields
    /// are read by the table delegates further down. The private flags and alarm fields hold the
    /// per-input configuration and the alarm objects built for it.
    /// </summary>
    public class Node_Extension_OperaNet : CanOpenNode
    {
        /// <summary>
        /// Static type test that decides whether a generic node should be handled by this class. It
        /// only compares the start of SW_Info with a fixed literal, so any software info beginning
        /// with that text matches, whatever follows. A null SW_Info would throw a
        /// NullReferenceException here rather than return false.
        /// </summary>
        public static bool Node_IsOfMyType(CanOpenNode anode)
        {
            return (anode.SW_Info.StartsWith("SOFT 000094"));
        }

        #region Definition of the Object Dictionary
        // DIGITAL INPUTS
        public ODEnt_UInt OD_gpi;

        // TEMP SENSORS
        public ODEnt_Float OD_TEMP_1;
        /// <summary>
        /// The four temperature fields, TEMP_1 through TEMP_4, are filled by the constructor from
        /// one dictionary index, 0x6400, at subindexes 1 to 4.
        /// </summary>
        public ODEnt_Float OD_TEMP_2;
        public ODEnt_Float OD_TEMP_3;
        public ODEnt_Float OD_TEMP_4;

        // SHUNTS
        public ODEnt_Float OD_SHUNT_1;
        /// <summary>
        /// The eight shunt fields share index 0x6401 with subindexes 1 to 8. OD_VOLTAGE_1 continues
        /// the same index at subindex 9, so any change to the shunt subindexes must keep 9 free for
        /// the voltage.
        /// </summary>
        public ODEnt_Float OD_SHUNT_2;
        public ODEnt_Float OD_SHUNT_3;
        public ODEnt_Float OD_SHUNT_4;
        public ODEnt_Float OD_SHUNT_5;
        public ODEnt_Float OD_SHUNT_6;
        public ODEnt_Float OD_SHUNT_7;
        public ODEnt_Float OD_SHUNT_8;

        // VOLTAGE SENSORS
        public ODEnt_Float OD_VOLTAGE_1;

        // DIG COUNTERS
        public ODEnt_UInt OD_DIG_COUNTER_1;
        /// <summary>
        /// The four DIG_COUNTER fields are the read values under index 0x6402. The value shown for
        /// each counter comes from these, not from the SetCounter entries.
        /// </summary>
        public ODEnt_UInt OD_DIG_COUNTER_2;
        public ODEnt_UInt OD_DIG_COUNTER_3;
        public ODEnt_UInt OD_DIG_COUNTER_4;
        /// <summary>
        /// The four SetCounter fields live under index 0x2040, subindexes 1 to 4. They are only
        /// ever written, by the control commands in AddToControlTable. Reading them is not how the
        /// counter values are shown; the GetArgument delegates read DIG_COUNTER instead.
        /// </summary>
        public ODEnt_UInt OD_SetCounter1;
        public ODEnt_UInt OD_SetCounter2;
        public ODEnt_UInt OD_SetCounter3;
        public ODEnt_UInt OD_SetCounter4;

        // DIGITAL INPUT NORMALLY OPEN OR NORMALLY CLOSED OR AT STARTUP
        private bool Digin1_NormallyClosed;
        /// <summary>
        /// Each DiginN_NormallyClosed flag, this one and its neighbours, is the state input N is
        /// expected to rest in. The alarm delegate for input N fires whenever the live bit differs
        /// from this flag. The flags start true in the constructor and can be changed only through
        /// the boolean configuration entries.
        /// </summary>
        private bool Digin2_NormallyClosed;
        private bool Digin3_NormallyClosed;
        private bool Digin4_NormallyClosed;
        private bool Digin5_NormallyClosed;
        private bool Digin6_NormallyClosed;
        private bool Digin7_NormallyClosed;
        private bool Digin8_NormallyClosed;

        // ERROR ALARMS
        private Minenor.LibElements.ElementAlarm EA_GInput1;
        /// <summary>
        /// These EA_GInput fields stay null until AddToAlarmTable assigns them. Every name-related
        /// configuration delegate dereferences them, as does the default-value argument of those
        /// entries.
        /// </summary>
        private Minenor.LibElements.ElementAlarm EA_GInput2;
        private Minenor.LibElements.ElementAlarm EA_GInput3;
        private Minenor.LibElements.ElementAlarm EA_GInput4;
        private Minenor.LibElements.ElementAlarm EA_GInput5;
        private Minenor.LibElements.ElementAlarm EA_GInput6;
        private Minenor.LibElements.ElementAlarm EA_GInput7;
        private Minenor.LibElements.ElementAlarm EA_GInput8;

        #endregion

        /// <summary>
        /// Builds the node for one node ID and then creates every dictionary entry. The entries are
        /// handed "this", so they belong to this node instance. The digital-input flags are set
        /// first, so every input starts out expected in the closed (true) state.
        /// </summary>
        public Node_Extension_OperaNet(MinenorMonitoringGlobals _minenorMonitoringGlobals, uint aNodeID)
                : base(_minenorMonitoringGlobals, aNodeID, true)
        {
            // Initalize the normally closed / normally opened properties of the digital inputs
            this.Digin1_NormallyClosed = true;
            this.Digin2_NormallyClosed = true;
            this.Digin3_NormallyClosed = true;
            this.Digin4_NormallyClosed = true;
            this.Digin5_NormallyClosed = true;
            this.Digin6_NormallyClosed = true;
            this.Digin7_NormallyClosed = true;
            this.Digin8_NormallyClosed = true;

            // Marks this node as an extension node and sets NodeFullyCreated. These assignments
            // run before the dictionary entries below are constructed, so any code that reacts to
            // the flag during construction would see null OD_ fields.
            myCanOpenNodeType = CanOpenNodeType.Extensions;
            NodeFullyCreated = true;

            #region Init of the Object Dictionary
            // DIGITAL INPUTS
            OD_gpi = new ODEnt_UInt(this, 0x6000, 1, 1, 5000, SomeDelegates.OD_UIntDelegate_Nothing);

            // TEMP SENSORS
            OD_TEMP_1 = new ODEnt_Float(this, 0x6400, 1, 1, 5000, SomeDelegates.FloatFromSINT8_DivBy1);
            // Temperatures 1 to 4 all pass 1 and 5000 and use the SINT8 conversion delegate. A
            // change to one entry's arguments would make it differ from its siblings, since none
            // of them has special handling.
            OD_TEMP_2 = new ODEnt_Float(this, 0x6400, 2, 1, 5000, SomeDelegates.FloatFromSINT8_DivBy1);
            OD_TEMP_3 = new ODEnt_Float(this, 0x6400, 3, 1, 5000, SomeDelegates.FloatFromSINT8_DivBy1);
            OD_TEMP_4 = new ODEnt_Float(this, 0x6400, 4, 1, 5000, SomeDelegates.FloatFromSINT8_DivBy1);

            // SHUNTS
            OD_SHUNT_1 = new ODEnt_Float(this, 0x6401, 1, 2, 200, SomeDelegates.FloatFromSINT16_DivBy10);
            // Shunt 1 and the voltage entry pass 200 where shunts 2 to 8 pass 5000; apart from
            // that and the subindex, all nine use the same arguments and the SINT16 conversion
            // delegate.
            OD_SHUNT_2 = new ODEnt_Float(this, 0x6401, 2, 2, 5000, SomeDelegates.FloatFromSINT16_DivBy10);
            OD_SHUNT_3 = new ODEnt_Float(this, 0x6401, 3, 2, 5000, SomeDelegates.FloatFromSINT16_DivBy10);
            OD_SHUNT_4 = new ODEnt_Float(this, 0x6401, 4, 2, 5000, SomeDelegates.FloatFromSINT16_DivBy10);
            OD_SHUNT_5 = new ODEnt_Float(this, 0x6401, 5, 2, 5000, SomeDelegates.FloatFromSINT16_DivBy10);
            OD_SHUNT_6 = new ODEnt_Float(this, 0x6401, 6, 2, 5000, SomeDelegates.FloatFromSINT16_DivBy10);
            OD_SHUNT_7 = new ODEnt_Float(this, 0x6401, 7, 2, 5000, SomeDelegates.FloatFromSINT16_DivBy10);
            OD_SHUNT_8 = new ODEnt_Float(this, 0x6401, 8, 2, 5000, SomeDelegates.FloatFromSINT16_DivBy10);

            // VOLTAGE SENSORS
            OD_VOLTAGE_1 = new ODEnt_Float(this, 0x6401, 9, 2, 200, SomeDelegates.FloatFromSINT16_DivBy10);

            // DIG COUNTERS
            OD_DIG_COUNTER_1 = new ODEnt_UInt(this, 0x6402, 1, 4, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            // The counter entries pass 4 and 10000 and use the no-op UInt delegate, so their value
            // is used as stored. The display code later casts this value to float for the numeric
            // getter.
            OD_DIG_COUNTER_2 = new ODEnt_UInt(this, 0x6402, 2, 4, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_DIG_COUNTER_3 = new ODEnt_UInt(this, 0x6402, 3, 4, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_DIG_COUNTER_4 = new ODEnt_UInt(this, 0x6402, 4, 4, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            // The SetCounter entries pass 0 where every read entry passes a positive number. They
            // are the only entries that the control commands call Write on.
            OD_SetCounter1 = new ODEnt_UInt(this, 0x2040, 1, 4, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_SetCounter2 = new ODEnt_UInt(this, 0x2040, 2, 4, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_SetCounter3 = new ODEnt_UInt(this, 0x2040, 3, 4, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_SetCounter4 = new ODEnt_UInt(this, 0x2040, 4, 4, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            #endregion           

        }

        /// <summary>
        /// Intentionally empty override of the base slow-refresh hook. Nothing node-specific needs
        /// periodic work here, because the entry values are only read through the delegates.
        /// </summary>
        public override void RefreshSlow()
        {
            // Do nothing here
        }

        /// <summary>
        /// Delegates entirely to the base class's standard description helper with the caller's
        /// list. This node adds no description rows of its own.
        /// </summary>
        public override void AddToDescriptionTable(List<Minenor.LibElements.ElementDescription> TableDescription)
        {
            // Use the standard description table
            AddDaltaliaStandardDescriptionTable(TableDescription);
        }

        #region Returning the correct Digital Input Status
        /// <summary>
        /// Input 1 is bit 0 of the packed OD_gpi value. DigInput2 to DigInput8 repeat this with
        /// masks 0x02 to 0x80. For example, with value 0x05, the mask 0x01 leaves 0x01 and the mask
        /// 0x02 leaves 0, so inputs 1 and 3 read differently from input 2. The masked result is
        /// either the bit's mask or zero, and it goes to byteToBool for the conversion.
        /// </summary>
        public bool DigInput1
        {
            get
            {
                return Minenor.LibElements.SomeFunctions.byteToBool(this.OD_gpi.value & 0x01);
            }
        }

        /// <summary>
        /// Bit 1 of OD_gpi; with value 0x06 the mask leaves 0x02, while with 0x05 it leaves 0.
        /// </summary>
        public bool DigInput2
        {
            get
            {
                return Minenor.LibElements.SomeFunctions.byteToBool(this.OD_gpi.value & 0x02);
            }
        }

        public bool DigInput3
        {
            get
            {
                return Minenor.LibElements.SomeFunctions.byteToBool(this.OD_gpi.value & 0x04);
            }
        }

        public bool DigInput4
        {
            get
            {
                return Minenor.LibElements.SomeFunctions.byteToBool(this.OD_gpi.value & 0x08);
            }
        }

        /// <summary>
        /// Bit 4 of OD_gpi, mask 0x10; with value 0x30, inputs 5 and 6 both see a nonzero masked
        /// value.
        /// </summary>
        public bool DigInput5
        {
            get
            {
                return Minenor.LibElements.SomeFunctions.byteToBool(this.OD_gpi.value & 0x10);
            }
        }

        public bool DigInput6
        {
            get
            {
                return Minenor.LibElements.SomeFunctions.byteToBool(this.OD_gpi.value & 0x20);
            }
        }

        public bool DigInput7
        {
            get
            {
                return Minenor.LibElements.SomeFunctions.byteToBool(this.OD_gpi.value & 0x40);
            }
        }

        public bool DigInput8
        {
            get
            {
                // Bit 7, mask 0x80, is the highest input. Any bits above bit 7 in OD_gpi are never
                // looked at by these eight properties.
                return Minenor.LibElements.SomeFunctions.byteToBool(this.OD_gpi.value & 0x80);
            }
        }


        #endregion

        #region Alarms, Data and Configuration

        /// <summary>
        /// Creates one warning-severity alarm per digital input, with IDs 71 to 78, and stores each
        /// in its EA_GInput field. The condition delegates read both the live input bit and the
        /// configured flag each time they are evaluated. A later change through the configuration
        /// table takes effect on the next evaluation without rebuilding the alarms. Calling this
        /// again replaces the stored alarm objects.
        /// </summary>
        public override void AddToAlarmTable(List<Minenor.LibElements.ElementAlarm> TableAlarm)
        {
            // Alarm 71 watches input 1. The name string passed here is the starting name that the
            // matching configuration entry later reads back and may overwrite.
            EA_GInput1 = new Minenor.LibElements.ElementAlarm(TableAlarm, 71, "General Input 1", Minenor.LibElements.SomeEnum.severity_type.warning, 0, delegate()
            {
                // With the default flag true, a reading of true gives true != true, which is
                // false, so there is no alarm; a reading of false raises it. If the flag is
                // configured false, the logic inverts and a reading of true raises the alarm.
                return DigInput1 != Digin1_NormallyClosed;
            }, "Alarm related to digital input 1");

            // Alarm 72 for input 2 follows the same rule with Digin2_NormallyClosed; the IDs run
            // consecutively, so input N uses 70 + N.
            EA_GInput2 = new Minenor.LibElements.ElementAlarm(TableAlarm, 72, "General Input 2", Minenor.LibElements.SomeEnum.severity_type.warning, 0, delegate()
            {
                return DigInput2 != Digin2_NormallyClosed;
            }, "Alarm related to digital input 2");

            EA_GInput3 = new Minenor.LibElements.ElementAlarm(TableAlarm, 73, "General Input 3", Minenor.LibElements.SomeEnum.severity_type.warning, 0, delegate()
            {
                return DigInput3 != Digin3_NormallyClosed;
            }, "Alarm related to digital input 3");

            EA_GInput4 = new Minenor.LibElements.ElementAlarm(TableAlarm, 74, "General Input 4", Minenor.LibElements.SomeEnum.severity_type.warning, 0, delegate()
            {
                return DigInput4 != Digin4_NormallyClosed;
            }, "Alarm related to digital input 4");

            EA_GInput5 = new Minenor.LibElements.ElementAlarm(TableAlarm, 75, "General Input 5", Minenor.LibElements.SomeEnum.severity_type.warning, 0, delegate()
            {
                return DigInput5 != Digin5_NormallyClosed;
            }, "Alarm related to digital input 5");

            EA_GInput6 = new Minenor.LibElements.ElementAlarm(TableAlarm, 76, "General Input 6", Minenor.LibElements.SomeEnum.severity_type.warning, 0, delegate()
            {
                return DigInput6 != Digin6_NormallyClosed;
            }, "Alarm related to digital input 6");

            EA_GInput7 = new Minenor.LibElements.ElementAlarm(TableAlarm, 77, "General Input 7", Minenor.LibElements.SomeEnum.severity_type.warning, 0, delegate()
            {
                return DigInput7 != Digin7_NormallyClosed;
            }, "Alarm related to digital input 7");

            // Alarm 78 for input 8 is the last of the consecutive IDs; adding an input would
            // continue at 79.
            EA_GInput8 = new Minenor.LibElements.ElementAlarm(TableAlarm, 78, "General Input 8", Minenor.LibElements.SomeEnum.severity_type.warning, 0, delegate()
            {
                return DigInput8 != Digin8_NormallyClosed;
            }, "Alarm related to digital input 8");
        }

        /// <summary>
        /// Registers every measured value as a data element, each with a string getter and a
        /// numeric getter. Temperatures use IDs 1 to 4, shunts 71 to 78, the voltage 91 and the
        /// pulse counters 131 to 134. The getters read the entry's current value each time they are
        /// called, so they always report the latest value held by the entry.
        /// </summary>
        public override void AddToDataTable(List<Minenor.LibElements.ElementData> TableData)
        {
            // Data Record Store Data
            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                // ID
                1,
                // Name,
                "Temperature 1",
                // Category
                "Temperature Sensor",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.DegreeCelcius,
                // GetString
                delegate () { return this.OD_TEMP_1.value.ToString("F1", MinenorStaticVars.theNumberFormat); },
                // GetDouble
                delegate () { return this.OD_TEMP_1.value; },
                // Keep Data History
                true,
                // History Description
                "Temperature Measurement 1"
                );

            // Temperatures 2 to 4 repeat the pattern of temperature 1, and only the ID, the names
            // and the entry read differ.
            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                // ID
                2,
                // Name,
                "Temperature 2",
                // Category
                "Temperature Sensor",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.DegreeCelcius,
                // GetString
                delegate () { return this.OD_TEMP_2.value.ToString("F1", MinenorStaticVars.theNumberFormat); },
                // GetDouble
                delegate () { return this.OD_TEMP_2.value; },
                // Keep Data History
                true,
                // History Description
                "Temperature Measurement  2"
                );

            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                // ID
                3,
                // Name,
                "Temperature 3",
                // Category
                "Temperature Sensor",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.DegreeCelcius,
                // GetString
                delegate () { return this.OD_TEMP_3.value.ToString("F1", MinenorStaticVars.theNumberFormat); },
                // GetDouble
                delegate () { return this.OD_TEMP_3.value; },
                // Keep Data History
                true,
                // History Description
                "Temperature Measurement  3"
                );

            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                // ID
                4,
                // Name,
                "Temperature 4",
                // Category
                "Temperature Sensor",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.DegreeCelcius,
                // GetString
                delegate () { return this.OD_TEMP_4.value.ToString("F1", MinenorStaticVars.theNumberFormat); },
                // GetDouble
                delegate () { return this.OD_TEMP_4.value; },
                // Keep Data History
                true,
                // History Description
                "Temperature Measurement  4"
                );

            // Shunt values are published in amperes under the category "Current Sensor", starting
            // at ID 71. The later shunt registrations use positional arguments without the
            // labelling comments, in the same order.
            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                // ID
                71,
                // Name,
                "Shunt 1",
                // Category
                "Current Sensor",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.Ampere,
                // GetString
                delegate () { return this.OD_SHUNT_1.value.ToString("F1", MinenorStaticVars.theNumberFormat); },
                // GetDouble
                delegate () { return this.OD_SHUNT_1.value; },
                // Keep Data History
                true,
                // History Description
                "Shunt Measurement 1"
                );

            // Same argument order as the labelled block above: ID, name, category, description,
            // unit, string getter, numeric getter, history flag, history description.
            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                72,
                "Shunt 2",
                "Current Sensor",
                "",
                Minenor.LibElements.SomeEnum.Unit.Ampere,
                delegate () { return this.OD_SHUNT_2.value.ToString("F1", MinenorStaticVars.theNumberFormat); },
                delegate () { return this.OD_SHUNT_2.value; },
                true,
                "Shunt Measurement 2");

            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                73,
                "Shunt 3",
                "Current Sensor",
                "",
                Minenor.LibElements.SomeEnum.Unit.Ampere,
                delegate () { return this.OD_SHUNT_3.value.ToString("F1", MinenorStaticVars.theNumberFormat); },
                delegate () { return this.OD_SHUNT_3.value; },
                true,
                "Shunt Measurement 3");

            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                74,
                "Shunt 4",
                "Current Sensor",
                "",
                Minenor.LibElements.SomeEnum.Unit.Ampere,
                delegate () { return this.OD_SHUNT_4.value.ToString("F1", MinenorStaticVars.theNumberFormat); },
                delegate () { return this.OD_SHUNT_4.value; },
                true,
                "Shunt Measurement 4");

            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                75,
                "Shunt 5",
                "Current Sensor",
                "",
                Minenor.LibElements.SomeEnum.Unit.Ampere,
                delegate () { return this.OD_SHUNT_5.value.ToString("F1", MinenorStaticVars.theNumberFormat); },
                delegate () { return this.OD_SHUNT_5.value; },
                true,
                "Shunt Measurement 5");

            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                76,
                "Shunt 6",
                "Current Sensor",
                "",
                Minenor.LibElements.SomeEnum.Unit.Ampere,
                delegate () { return this.OD_SHUNT_6.value.ToString("F1", MinenorStaticVars.theNumberFormat); },
                delegate () { return this.OD_SHUNT_6.value; },
                true,
                "Shunt Measurement 6");

            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                77,
                "Shunt 7",
                "Current Sensor",
                "",
                Minenor.LibElements.SomeEnum.Unit.Ampere,
                delegate () { return this.OD_SHUNT_7.value.ToString("F1", MinenorStaticVars.theNumberFormat); },
                delegate () { return this.OD_SHUNT_7.value; },
                true,
                "Shunt Measurement 7");

            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                78,
                "Shunt 8",
                "Current Sensor",
                "",
                Minenor.LibElements.SomeEnum.Unit.Ampere,
                delegate () { return this.OD_SHUNT_8.value.ToString("F1", MinenorStaticVars.theNumberFormat); },
                delegate () { return this.OD_SHUNT_8.value; },
                true,
                "Shunt Measurement 8");

            // The voltage uses ID 91 and unit Volt, and keeps history like the other analogue
            // values.
            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                91,
                "Voltage 1",
                "Voltage Sensor",
                "",
                Minenor.LibElements.SomeEnum.Unit.Volt,
                delegate () { return this.OD_VOLTAGE_1.value.ToString("F1", MinenorStaticVars.theNumberFormat); },
                delegate () { return this.OD_VOLTAGE_1.value; },
                true,
                "Voltage Measurement 1");

            // Counters are the only elements registered with the history flag false. The string
            // getter formats the integer with "F0", so 1234 gives "1234" with no decimals. The
            // numeric getter casts to float, which is exact only up to 16,777,216; above that,
            // neighbouring counts map to the same float.
            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                131,
                "Pulse Counter 1",
                "Pulse Counter",
                "",
                Minenor.LibElements.SomeEnum.Unit.None,
                delegate () { return this.OD_DIG_COUNTER_1.value.ToString("F0", MinenorStaticVars.theNumberFormat); },
                delegate () { return (float)this.OD_DIG_COUNTER_1.value; },
                false,                
                "Energy Consumption Counter 1"); 

            // Counter 2, like counters 3 and 4, follows the same pattern with consecutive IDs 132
            // to 134.
            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                132,
                "Pulse Counter 2",
                "Pulse Counter",
                "",
                Minenor.LibElements.SomeEnum.Unit.None,
                delegate () { return this.OD_DIG_COUNTER_2.value.ToString("F0", MinenorStaticVars.theNumberFormat); },
                delegate () { return (float)this.OD_DIG_COUNTER_2.value; },
                false,
                "Energy Consumption Counter 2");

            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                133,
                "Pulse Counter 3",
                "Pulse Counter",
                "",
                Minenor.LibElements.SomeEnum.Unit.None,
                delegate () { return this.OD_DIG_COUNTER_3.value.ToString("F0", MinenorStaticVars.theNumberFormat); },
                delegate () { return (float)this.OD_DIG_COUNTER_3.value; },
                false,
                "Energy Consumption Counter 3");

            new Minenor.LibElements.ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,
                134,
                "Pulse Counter 4",
                "Pulse Counter",
                "",
                Minenor.LibElements.SomeEnum.Unit.None,
                delegate () { return this.OD_DIG_COUNTER_4.value.ToString("F0", MinenorStaticVars.theNumberFormat); },
                delegate () { return (float)this.OD_DIG_COUNTER_4.value; },
                false,
                "Energy Consumption Counter 4");
        }

        /// <summary>
        /// Registers a name entry and a normally-closed entry for each digital input, with IDs 71
        /// to 86 in pairs: input N has its name at 69 + 2N and its flag at 70 + 2N. The name
        /// entries read this.EA_GInput1 to EA_GInput8, both in their delegates and as the default
        /// value. AddToAlarmTable must therefore have run on this instance first, or those reads
        /// meet null fields.
        /// </summary>
        public override void AddToConfigTable(List<Minenor.LibElements.ElementConfig> TableConfig)
        {
            // Config Store Data
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                71,
                // Config Name,
                "Digital Input 1 Name",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.EA_GInput1.name; },
                // SetDelegate
                delegate(string value)
                {
                    // Assigns the text as given, with no length or empty check, and always reports
                    // OK.
                    this.EA_GInput1.name = value;
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Description
                "The name of the digital input 1",
                // Default Value
                this.EA_GInput1.name
                );

            // Input 1's flag entry is typed boolean. Its getter returns the flag as
            // bool.ToString(), giving "True" or "False", and the default value comes from
            // TrueFalseRange of the flag's current value.
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                72,
                // Config Name,
                "Digital Input 1 Normally Closed",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.Digin1_NormallyClosed.ToString(); },
                // SetDelegate
                delegate(string value)
                {
                    // The flag is passed by ref so the helper can write the parsed result straight
                    // into the field the alarm delegate reads. The OK returned next does not
                    // depend on what the helper did.
                    Minenor.LibElements.SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin1_NormallyClosed);
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Type
                Minenor.LibElements.SomeEnum.EC_Type.boolean,
                // Description
                "True/False value defining if the digital input 1 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                // Default Value
                Minenor.LibElements.SomeFunctions.TrueFalseRange(this.Digin1_NormallyClosed));

            // Input 2 name, ID 73; the name and flag entries for inputs 2 to 8 repeat the pattern
            // of input 1 with their own fields.
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                73,
                // Config Name,
                "Digital Input 2 Name",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.EA_GInput2.name; },
                // SetDelegate
                delegate(string value)
                {
                    this.EA_GInput2.name = value;
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Description
                "The name of the digital input 2",
                // Default Value
                this.EA_GInput2.name
                );

            // Input 2 flag, ID 74; changing it immediately changes when alarm 72 fires.
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                74,
                // Config Name,
                "Digital Input 2 Normally Closed",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.Digin2_NormallyClosed.ToString(); },
                // SetDelegate
                delegate(string value)
                {
                    Minenor.LibElements.SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin2_NormallyClosed);
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Type
                Minenor.LibElements.SomeEnum.EC_Type.boolean,
                // Description
                "True/False value defining if the digital input 2 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                // Default Value
                Minenor.LibElements.SomeFunctions.TrueFalseRange(this.Digin2_NormallyClosed));

            // Input 3 name, ID 75, bound to EA_GInput3.
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                75,
                // Config Name,
                "Digital Input 3 Name",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.EA_GInput3.name; },
                // SetDelegate
                delegate(string value)
                {
                    this.EA_GInput3.name = value;
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Description
                "The name of the digital input 3",
                // Default Value
                this.EA_GInput3.name
                );

            // Input 3 flag, ID 76, bound to Digin3_NormallyClosed and alarm 73.
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                76,
                // Config Name,
                "Digital Input 3 Normally Closed",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.Digin3_NormallyClosed.ToString(); },
                // SetDelegate
                delegate(string value)
                {
                    Minenor.LibElements.SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin3_NormallyClosed);
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Type
                Minenor.LibElements.SomeEnum.EC_Type.boolean,
                // Description
                "True/False value defining if the digital input 3 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                // Default Value
                Minenor.LibElements.SomeFunctions.TrueFalseRange(this.Digin3_NormallyClosed));

            // Input 4 name, ID 77, bound to EA_GInput4.
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                77,
                // Config Name,
                "Digital Input 4 Name",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.EA_GInput4.name; },
                // SetDelegate
                delegate(string value)
                {
                    this.EA_GInput4.name = value;
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Description
                "The name of the digital input 4",
                // Default Value
                this.EA_GInput4.name
                );

            // Input 4 flag, ID 78, bound to Digin4_NormallyClosed and alarm 74.
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                78,
                // Config Name,
                "Digital Input 4 Normally Closed",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.Digin4_NormallyClosed.ToString(); },
                // SetDelegate
                delegate(string value)
                {
                    Minenor.LibElements.SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin4_NormallyClosed);
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Type
                Minenor.LibElements.SomeEnum.EC_Type.boolean,
                // Description
                "True/False value defining if the digital input 4 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                // Default Value
                Minenor.LibElements.SomeFunctions.TrueFalseRange(this.Digin4_NormallyClosed));

            // Input 5 name, ID 79, bound to EA_GInput5.
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                79,
                // Config Name,
                "Digital Input 5 Name",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.EA_GInput5.name; },
                // SetDelegate
                delegate(string value)
                {
                    this.EA_GInput5.name = value;
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Description
                "The name of the digital input 5",
                // Default Value
                this.EA_GInput5.name
                );

            // Input 5 flag, ID 80, bound to Digin5_NormallyClosed and alarm 75.
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                80,
                // Config Name,
                "Digital Input 5 Normally Closed",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.Digin5_NormallyClosed.ToString(); },
                // SetDelegate
                delegate(string value)
                {
                    Minenor.LibElements.SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin5_NormallyClosed);
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Type
                Minenor.LibElements.SomeEnum.EC_Type.boolean,
                // Description
                "True/False value defining if the digital input 5 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                // Default Value
                Minenor.LibElements.SomeFunctions.TrueFalseRange(this.Digin5_NormallyClosed));

            // Input 6 name, ID 81, bound to EA_GInput6.
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                81,
                // Config Name,
                "Digital Input 6 Name",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.EA_GInput6.name; },
                // SetDelegate
                delegate(string value)
                {
                    this.EA_GInput6.name = value;
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Description
                "The name of the digital input 6",
                // Default Value
                this.EA_GInput6.name
                );

            // Input 6 flag, ID 82, bound to Digin6_NormallyClosed and alarm 76.
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                82,
                // Config Name,
                "Digital Input 6 Normally Closed",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.Digin6_NormallyClosed.ToString(); },
                // SetDelegate
                delegate(string value)
                {
                    Minenor.LibElements.SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin6_NormallyClosed);
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Type
                Minenor.LibElements.SomeEnum.EC_Type.boolean,
                // Description
                "True/False value defining if the digital input 6 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                // Default Value
                Minenor.LibElements.SomeFunctions.TrueFalseRange(this.Digin6_NormallyClosed));

            // Input 7 name, ID 83, bound to EA_GInput7.
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                83,
                // Config Name,
                "Digital Input 7 Name",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.EA_GInput7.name; },
                // SetDelegate
                delegate(string value)
                {
                    this.EA_GInput7.name = value;
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Description
                "The name of the digital input 7",
                // Default Value
                this.EA_GInput7.name
                );

            // Input 7 flag, ID 84, bound to Digin7_NormallyClosed and alarm 77.
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                84,
                // Config Name,
                "Digital Input 7 Normally Closed",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.Digin7_NormallyClosed.ToString(); },
                // SetDelegate
                delegate(string value)
                {
                    Minenor.LibElements.SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin7_NormallyClosed);
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Type
                Minenor.LibElements.SomeEnum.EC_Type.boolean,
                // Description
                "True/False value defining if the digital input 7 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                // Default Value
                Minenor.LibElements.SomeFunctions.TrueFalseRange(this.Digin7_NormallyClosed));

            // Input 8 name, ID 85, the last name entry, bound to EA_GInput8.
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                85,
                // Config Name,
                "Digital Input 8 Name",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.EA_GInput8.name; },
                // SetDelegate
                delegate(string value)
                {
                    this.EA_GInput8.name = value;
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Description
                "The name of the digital input 8",
                // Default Value
                this.EA_GInput8.name
                );

            // Input 8 flag, ID 86, the last configuration entry, bound to Digin8_NormallyClosed
            // and alarm 78.
            new Minenor.LibElements.ElementConfig(TableConfig,
                // ID
                86,
                // Config Name,
                "Digital Input 8 Normally Closed",
                // Category
                "Digital Inputs",
                // Description
                "",
                // Unit
                Minenor.LibElements.SomeEnum.Unit.None,
                // GetDelegate
                delegate() { return this.Digin8_NormallyClosed.ToString(); },
                // SetDelegate
                delegate(string value)
                {
                    Minenor.LibElements.SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin8_NormallyClosed);
                    return Minenor.LibElements.SomeEnum.SetValueCode.OK;
                },
                // Type
                Minenor.LibElements.SomeEnum.EC_Type.boolean,
                // Description
                "True/False value defining if the digital input 8 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                // Default Value
                Minenor.LibElements.SomeFunctions.TrueFalseRange(this.Digin8_NormallyClosed));
        }
        #endregion

        /// <summary>
        /// Registers four commands, IDs 101 to 104, one per pulse counter. Each takes a text
        /// argument, parses it as an unsigned integer over the full uint range, and writes it to
        /// the matching SetCounter entry. Each GetArgument delegate offers the current DIG_COUNTER
        /// value as the suggested argument, so the field starts from what the node reports.
        /// </summary>
        public override void AddToControlTable(List<Minenor.LibElements.ElementControl> TableControl)
        {
            new Minenor.LibElements.ElementControl(TableControl,
                // ID
                101,
                // Name
                "Set Pulse Counter 1",
                // Category
                "Pulse Counters",
                // Description
                "",
                // Function
                delegate(string value)
                {
                    // The parse target starts at 0 and is only written to the node when the helper
                    // reports success.
                    uint value1 = 0;
                    // Any exception from parsing or from the write is caught, and control falls
                    // through to the BAD_ARGUMENT return below, so the command never throws to its
                    // caller.
                    try
                    {
                        // For input "1500", a successful parse sets value1 to 1500, which is
                        // written, and the command reports COMMAND_EXECUTED. For "abc", or a
                        // number above uint.MaxValue (4294967295), the helper is expected to
                        // report failure and the result is BAD_ARGUMENT.
                        if (Minenor.LibElements.SomeFunctions.TryParseAndWriteUInt(value, ref value1, 0, uint.MaxValue))
                        {                            
                            // Writes to the 0x2040 entry rather than to the counter being
                            // displayed. The displayed DIG_COUNTER_1 changes only when the entry
                            // under 0x6402 itself is updated.
                            this.OD_SetCounter1.Write(value1);
                            return Minenor.LibElements.SomeEnum.SetValueCode.COMMAND_EXECUTED;
                        }
                        else return Minenor.LibElements.SomeEnum.SetValueCode.BAD_ARGUMENT;
                    }
                    catch { }
                    // Reached only after an exception, since both branches of the if return.
                    return Minenor.LibElements.SomeEnum.SetValueCode.BAD_ARGUMENT;
                },
                // Name Paramater
                "Set Counter 1 Value",
                // Initial State
                true,
                // GetArgument
                delegate() { return OD_DIG_COUNTER_1.value.ToString(); }
                );

            // Counter 2 command, ID 102; the logic is identical to counter 1, with its own local
            // and OD_SetCounter2.
            new Minenor.LibElements.ElementControl(TableControl,
                // ID
                102,
                // Name
                "Set Pulse Counter 2",
                // Category
                "Pulse Counters",
                // Description
                "",
                // Function
                delegate(string value)
                {
                    uint value2 = 0;
                    try
                    {
                        if (Minenor.LibElements.SomeFunctions.TryParseAndWriteUInt(value, ref value2, 0, uint.MaxValue))
                        {
                            this.OD_SetCounter2.Write(value2);
                            return Minenor.LibElements.SomeEnum.SetValueCode.COMMAND_EXECUTED;
                        }
                        else return Minenor.LibElements.SomeEnum.SetValueCode.BAD_ARGUMENT;
                    }
                    catch { }
                    return Minenor.LibElements.SomeEnum.SetValueCode.BAD_ARGUMENT;
                },
                // Name Paramater
                "Set Counter 2 Value",
                // Initial State
                true,
                // GetArgument
                delegate() { return OD_DIG_COUNTER_2.value.ToString(); }
                );

            // Counter 3 command, ID 103, writing OD_SetCounter3 and suggesting the
            // OD_DIG_COUNTER_3 value.
            new Minenor.LibElements.ElementControl(TableControl,
                // ID
                103,
                // Name
                "Set Pulse Counter 3",
                // Category
                "Pulse Counters",
                // Description
                "",
                // Function
                delegate(string value)
                {
                    uint value3 = 0;
                    try
                    {
                        if (Minenor.LibElements.SomeFunctions.TryParseAndWriteUInt(value, ref value3, 0, uint.MaxValue))
                        {
                            this.OD_SetCounter3.Write(value3);
                            return Minenor.LibElements.SomeEnum.SetValueCode.COMMAND_EXECUTED;
                        }
                        else return Minenor.LibElements.SomeEnum.SetValueCode.BAD_ARGUMENT;
                    }
                    catch { }
                    return Minenor.LibElements.SomeEnum.SetValueCode.BAD_ARGUMENT;
                },
                // Name Paramater
                "Set Counter 3 Value",
                // Initial State
                true,
                // GetArgument
                delegate() { return OD_DIG_COUNTER_3.value.ToString(); }
                );

            // Counter 4 command, ID 104, the last control; it writes OD_SetCounter4 and suggests
            // the current OD_DIG_COUNTER_4 value.
            new Minenor.LibElements.ElementControl(TableControl,
                // ID
                104,
                // Name
                "Set Pulse Counter 4",
                // Category
                "Pulse Counters",
                // Description
                "",
                // Function
                delegate(string value)
                {
                    uint value4 = 0;
                    try
                    {
                        if (Minenor.LibElements.SomeFunctions.TryParseAndWriteUInt(value, ref value4, 0, uint.MaxValue))
                        {
                            this.OD_SetCounter4.Write(value4);
                            return Minenor.LibElements.SomeEnum.SetValueCode.COMMAND_EXECUTED;
                        }
                        else return Minenor.LibElements.SomeEnum.SetValueCode.BAD_ARGUMENT;
                    }
                    catch { }
                    // As for the other counters, this return is reached only when an exception was
                    // swallowed above.
                    return Minenor.LibElements.SomeEnum.SetValueCode.BAD_ARGUMENT;
                },
                // Name Paramater
                "Set Counter 4 Value",
                // Initial State
                true,
                // GetArgument
                delegate() { return OD_DIG_COUNTER_4.value.ToString(); }
                ); 

        }
        
    }
}
