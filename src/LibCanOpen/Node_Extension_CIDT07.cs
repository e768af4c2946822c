/*
 * Models a CANopen extension node that reports 24 digital inputs packed into one object-dictionary
 * word, eight temperatures and four counters, and turns them into monitoring alarms, data and
 * settings. The constructor marks every input normally closed and binds each OD entry to this
 * node. AddToAlarmTable creates one alarm per input, comparing the input's bit with its
 * normally-closed flag. AddToDataTable exposes the temperatures. AddToConfigTable lets a user
 * rename each alarm and flip each flag; it reads EA_GInputN.name while it runs, so AddToAlarmTable
 * must come first. Rules, getters and setters are lambdas over the node's fields, so each run sees
 * current values.
 */
using System;
using System.Collections.Generic;

using Minenor.LibElements;

namespace Minenor.LibCanOpen
{
    /// <summary>
    /// Node_IsOfMyType matches on the SW_Info prefix alone, so any text after "SOFT 000095" is
    /// ignored. A null SW_Info would make StartsWith throw instead of returning false.
    /// </summary>
    public class Node_Extension_CIDT07 : CanOpenNode
    {
        // OD necessary for this Node
        public ODEnt_UInt OD_gpi;        // Digital Inputs
        // OD necessary for this Node
        public ODEnt_Float OD_TEMP_1;        // Temperature 1
        /// <summary>
        /// Temperatures 1 to 8 are bound in the constructor to 0x6400 followed by their own number,
        /// so OD_TEMP_2 uses 2. The data table reads their values as float.
        /// </summary>
        public ODEnt_Float OD_TEMP_2;        // Temperature 2
        public ODEnt_Float OD_TEMP_3;        // Temperature 3
        public ODEnt_Float OD_TEMP_4;        // Temperature 4
        public ODEnt_Float OD_TEMP_5;        // Temperature 5
        public ODEnt_Float OD_TEMP_6;        // Temperature 6
        public ODEnt_Float OD_TEMP_7;        // Temperature 7
        public ODEnt_Float OD_TEMP_8;        // Temperature 8
        // OD necessary for this Node
        public ODEnt_UInt OD_DIG_COUNTER_1;        // Digital Input Counter 1
        /// <summary>
        /// Counters 1 to 4 are bound in the constructor to 0x6402 followed by the counter number,
        /// with OD_UIntDelegate_Nothing as their delegate, like the input word.
        /// </summary>
        public ODEnt_UInt OD_DIG_COUNTER_2;        // Digital Input Counter 2
        public ODEnt_UInt OD_DIG_COUNTER_3;        // Digital Input Counter 3
        public ODEnt_UInt OD_DIG_COUNTER_4;        // Digital Input Counter 4
        /// <summary>
        /// SetCounter entries 1 to 4 are created in the constructor at 0x2040, numbered in the same
        /// order as the counters above.
        /// </summary>
        public ODEnt_UInt OD_SetCounter1;
        public ODEnt_UInt OD_SetCounter2;
        public ODEnt_UInt OD_SetCounter3;
        public ODEnt_UInt OD_SetCounter4;

        //ALARM DIGIN.
        ElementAlarm EA_GInput1;
        /// <summary>
        /// Each alarm field stays null until AddToAlarmTable assigns it. AddToConfigTable
        /// dereferences these fields both inside its lambdas and directly as constructor arguments,
        /// so building the config table before the alarm table would throw NullReferenceException
        /// while those arguments are evaluated.
        /// </summary>
        ElementAlarm EA_GInput2;
        ElementAlarm EA_GInput3;
        ElementAlarm EA_GInput4;
        ElementAlarm EA_GInput5;
        ElementAlarm EA_GInput6;
        ElementAlarm EA_GInput7;
        ElementAlarm EA_GInput8;
        ElementAlarm EA_GInput9;
        ElementAlarm EA_GInput10;
        ElementAlarm EA_GInput11;
        ElementAlarm EA_GInput12;
        ElementAlarm EA_GInput13;
        ElementAlarm EA_GInput14;
        ElementAlarm EA_GInput15;
        ElementAlarm EA_GInput16;
        ElementAlarm EA_GInput17;
        ElementAlarm EA_GInput18;
        ElementAlarm EA_GInput19;
        ElementAlarm EA_GInput20;
        ElementAlarm EA_GInput21;
        ElementAlarm EA_GInput22;
        ElementAlarm EA_GInput23;
        ElementAlarm EA_GInput24;

        /// <summary>
        /// Holds the expected state of each digital input; the matching alarm rule is true whenever
        /// DigInputN differs from this flag. The constructor sets all 24 flags to true, and the
        /// config setters can change them at run time. The alarm lambdas read the field on every
        /// evaluation, so a change takes effect at the next check without the alarm being rebuilt.
        /// </summary>
        bool Digin1_NormallyClosed;
        bool Digin2_NormallyClosed;
        bool Digin3_NormallyClosed;
        bool Digin4_NormallyClosed;
        bool Digin5_NormallyClosed;
        bool Digin6_NormallyClosed;
        bool Digin7_NormallyClosed;
        bool Digin8_NormallyClosed;
        bool Digin9_NormallyClosed;
        bool Digin10_NormallyClosed;
        bool Digin11_NormallyClosed;
        bool Digin12_NormallyClosed;
        bool Digin13_NormallyClosed;
        bool Digin14_NormallyClosed;
        bool Digin15_NormallyClosed;
        bool Digin16_NormallyClosed;
        bool Digin17_NormallyClosed;
        bool Digin18_NormallyClosed;
        bool Digin19_NormallyClosed;
        bool Digin20_NormallyClosed;
        bool Digin21_NormallyClosed;
        bool Digin22_NormallyClosed;
        bool Digin23_NormallyClosed;
        bool Digin24_NormallyClosed;







        //*********************************** WE SPECIALIZE METHODS *************************

        public static bool Node_IsOfMyType(CanOpenNode anode)
        {
            // could be changed by software, but this is extremely unlikely so we'll just rely on the first part
            return anode.SW_Info.StartsWith("SOFT 000095");
        }

        // this build has no designer view of the node: nothing to hide
        private void Designer_REMOVE_CONNECTION_AND_RESOURCE()
        {
        }

        /// <summary>
        /// Runs the base constructor first, then sets the per-input defaults, the node type and
        /// NodeFullyCreated, and last creates the OD entries, each receiving this node as its first
        /// argument. The flags have to be set here because the alarm rules built later compare
        /// against them. A flag left at the bool default of false would make its alarm fire when
        /// the bit is 1 instead of 0.
        /// </summary>
        public Node_Extension_CIDT07(MinenorMonitoringGlobals _minenorMonitoringGlobals, uint aNodeID)
            : base(_minenorMonitoringGlobals, aNodeID, true) 	// Call the base initializer
        {
            // Hide Designer, Show Monitoring Features
            Designer_REMOVE_CONNECTION_AND_RESOURCE();
            // Normally closed means the input is expected to read 1, so with these defaults a bit
            // of 0 raises the alarm. For example, OD_gpi.value 0x00000005 sets bits 0 and 2, which
            // leaves DigInput2 false: alarm 2 becomes active while alarms 1 and 3 stay off.
            Digin1_NormallyClosed = true;
            Digin2_NormallyClosed = true;
            Digin3_NormallyClosed = true;
            Digin4_NormallyClosed = true;
            Digin5_NormallyClosed = true;
            Digin6_NormallyClosed = true;
            Digin7_NormallyClosed = true;
            Digin8_NormallyClosed = true;
            Digin9_NormallyClosed = true;
            Digin10_NormallyClosed = true;
            Digin11_NormallyClosed = true;
            Digin12_NormallyClosed = true;
            Digin13_NormallyClosed = true;
            Digin14_NormallyClosed = true;
            Digin15_NormallyClosed = true;
            Digin16_NormallyClosed = true;
            Digin17_NormallyClosed = true;
            Digin18_NormallyClosed = true;
            Digin19_NormallyClosed = true;
            Digin20_NormallyClosed = true;
            Digin21_NormallyClosed = true;
            Digin22_NormallyClosed = true;
            Digin23_NormallyClosed = true;
            // This is the last of the 24 flags. Every input starts from the same expectation, so
            // on a freshly built node any input reading 0 makes its alarm rule true.
            Digin24_NormallyClosed = true;
            // Set the Node Specifics
            this.myCanOpenNodeType = CanOpenNodeType.Extensions;
            // NodeFullyCreated must be set explicitely to true, if a Node is made to function correct.
            this.NodeFullyCreated = true;

            // instance of ODEnt
            OD_gpi = new ODEnt_UInt(this, 0x6001, 1, 3, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
            // The eight temperature entries differ only in the number after 0x6400, which matches
            // the sensor number of the field being assigned. All of them use
            // SomeDelegates.FloatFromSINT8_DivBy1 as their delegate, with the same 1 and 5000
            // arguments.
            OD_TEMP_1 = new ODEnt_Float(this, 0x6400, 1, 1, 5000, SomeDelegates.FloatFromSINT8_DivBy1);
            OD_TEMP_2 = new ODEnt_Float(this, 0x6400, 2, 1, 5000, SomeDelegates.FloatFromSINT8_DivBy1);
            OD_TEMP_3 = new ODEnt_Float(this, 0x6400, 3, 1, 5000, SomeDelegates.FloatFromSINT8_DivBy1);
            OD_TEMP_4 = new ODEnt_Float(this, 0x6400, 4, 1, 5000, SomeDelegates.FloatFromSINT8_DivBy1);
            OD_TEMP_5 = new ODEnt_Float(this, 0x6400, 5, 1, 5000, SomeDelegates.FloatFromSINT8_DivBy1);
            OD_TEMP_6 = new ODEnt_Float(this, 0x6400, 6, 1, 5000, SomeDelegates.FloatFromSINT8_DivBy1);
            OD_TEMP_7 = new ODEnt_Float(this, 0x6400, 7, 1, 5000, SomeDelegates.FloatFromSINT8_DivBy1);
            OD_TEMP_8 = new ODEnt_Float(this, 0x6400, 8, 1, 5000, SomeDelegates.FloatFromSINT8_DivBy1);
            // Counter entries at 0x6402 pass 4 and 10000 where the input word passes 3 and 5000;
            // otherwise they follow the same constructor pattern.
            OD_DIG_COUNTER_1 = new ODEnt_UInt(this, 0x6402, 1, 4, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_DIG_COUNTER_2 = new ODEnt_UInt(this, 0x6402, 2, 4, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_DIG_COUNTER_3 = new ODEnt_UInt(this, 0x6402, 3, 4, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_DIG_COUNTER_4 = new ODEnt_UInt(this, 0x6402, 4, 4, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            // These entries are built in the same form as the counters but at 0x2040, and they
            // pass 0 where the counters pass 10000.
            OD_SetCounter1 = new ODEnt_UInt(this, 0x2040, 1, 4, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_SetCounter2 = new ODEnt_UInt(this, 0x2040, 2, 4, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_SetCounter3 = new ODEnt_UInt(this, 0x2040, 3, 4, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_SetCounter4 = new ODEnt_UInt(this, 0x2040, 4, 4, 0, SomeDelegates.OD_UIntDelegate_Nothing);
        }


        /// <summary>
        /// Overrides the base method with an empty body, so nothing node-specific runs when it is
        /// called. Inputs and temperatures are read through their OD entries instead.
        /// </summary>
        public override void RefreshSlow()
        {
        }


        /// <summary>
        /// Add the standard descriptions to the table
        /// </summary>
        public override void AddToDescriptionTable(List<ElementDescription> TableDescription)
        {
            // Adds only the shared description entries from the base helper; this node defines no
            // description entries of its own.
            this.AddDaltaliaStandardDescriptionTable(TableDescription);
        }

        /// <summary>
        /// Each DigInputN getter masks OD_gpi.value with bit N-1, that is 1 shifted left by N-1, so
        /// DigInput1 tests 0x00000001 and DigInput24 tests 0x00800000. The OD value is read on each
        /// call, so the result follows whatever the entry currently holds.
        /// </summary>
        public bool DigInput1
        {
            // The AND leaves either 0 or the mask itself (here 0 or 1), and that number is what
            // SomeFunctions.byteToBool receives.
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00000001); }
        }
        public bool DigInput2
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00000002); }
        }
        public bool DigInput3
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00000004); }
        }
        public bool DigInput4
        {
            // Bit 3 (0x08): an input word of 0x0F sets inputs 1 to 4, while 0x07 leaves DigInput4
            // false.
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00000008); }
        }
        public bool DigInput5
        {
            // Bit 4: with OD_gpi.value 0x00000030, DigInput5 (0x10) and DigInput6 (0x20) both see
            // their bit set, while DigInput7 (0x40) sees 0.
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00000010); }
        }
        public bool DigInput6
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00000020); }
        }
        public bool DigInput7
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00000040); }
        }
        public bool DigInput8
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00000080); }
        }
        public bool DigInput9
        {
            // Input 9 is bit 8 (0x100), the first bit of the second byte; the second byte runs
            // through input 16 at bit 15 (0x8000).
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00000100); }
        }
        public bool DigInput10
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00000200); }
        }
        public bool DigInput11
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00000400); }
        }
        public bool DigInput12
        {
            // Input 12 is bit 11 (0x800): words 0x0800 and 0x0FFF both make it true, but 0x07FF
            // does not.
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00000800); }
        }
        public bool DigInput13
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00001000); }
        }
        public bool DigInput14
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00002000); }
        }
        public bool DigInput15
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00004000); }
        }
        public bool DigInput16
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00008000); }
        }
        public bool DigInput17
        {
            // Input 17 is bit 16 (0x10000), the first bit of the third byte; inputs 17 to 24 cover
            // 0x00010000 through 0x00800000.
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00010000); }
        }
        public bool DigInput18
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00020000); }
        }
        public bool DigInput19
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00040000); }
        }
        public bool DigInput20
        {
            // Input 20 is bit 19 (0x80000). A word of 0x00070000 makes inputs 17 to 19 true and
            // leaves DigInput20 false.
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00080000); }
        }
        public bool DigInput21
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00100000); }
        }
        public bool DigInput22
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00200000); }
        }
        public bool DigInput23
        {
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00400000); }
        }
        public bool DigInput24
        {
            // Input 24 is bit 23, the highest bit any of these getters tests; bits 24 to 31 of
            // OD_gpi.value are read by none of them.
            get { return SomeFunctions.byteToBool(this.OD_gpi.value & 0x00800000); }
        }





        /// <summary>
        /// Fill the alarm table with the digital input alarms
        /// </summary>
        public override void AddToAlarmTable(List<ElementAlarm> TableAlarm)
        {
            // alarms for digital inputs
            EA_GInput1 = new ElementAlarm(TableAlarm, 0x47, "General Input 1", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput1 != Digin1_NormallyClosed); }), "Alarm related to digital input 1");
            // Alarm identifiers run upward from 0x47, one per input, so input N gets 0x47 + N - 1:
            // input 2 is 0x48 and input 24 is 0x5E. Every alarm is a warning, receives TableAlarm,
            // and is kept in its EA_GInputN field so the config table can later read and rename
            // it.
            EA_GInput2 = new ElementAlarm(TableAlarm, 0x48, "General Input 2", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput2 != Digin2_NormallyClosed); }), "Alarm related to digital input 2");
            EA_GInput3 = new ElementAlarm(TableAlarm, 0x49, "General Input 3", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput3 != Digin3_NormallyClosed); }), "Alarm related to digital input 3");
            // The rule lambda uses instance members, so it captures this node rather than the
            // current values. DigInput4 and Digin4_NormallyClosed are therefore read afresh each
            // time the rule runs; with the default flag true, input 4 reading 0 makes the rule
            // true.
            EA_GInput4 = new ElementAlarm(TableAlarm, 0x4A, "General Input 4", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput4 != Digin4_NormallyClosed); }), "Alarm related to digital input 4");
            EA_GInput5 = new ElementAlarm(TableAlarm, 0x4B, "General Input 5", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput5 != Digin5_NormallyClosed); }), "Alarm related to digital input 5");
            EA_GInput6 = new ElementAlarm(TableAlarm, 0x4C, "General Input 6", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput6 != Digin6_NormallyClosed); }), "Alarm related to digital input 6");
            EA_GInput7 = new ElementAlarm(TableAlarm, 0x4D, "General Input 7", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput7 != Digin7_NormallyClosed); }), "Alarm related to digital input 7");
            EA_GInput8 = new ElementAlarm(TableAlarm, 0x4E, "General Input 8", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput8 != Digin8_NormallyClosed); }), "Alarm related to digital input 8");
            EA_GInput9 = new ElementAlarm(TableAlarm, 0x4F, "General Input 9", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput9 != Digin9_NormallyClosed); }), "Alarm related to digital input 9");
            // Input 10 maps to 0x50, which is 0x47 + 9: the identifiers run straight from 0x4F on
            // to 0x50.
            EA_GInput10 = new ElementAlarm(TableAlarm, 0x50, "General Input 10", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput10 != Digin10_NormallyClosed); }), "Alarm related to digital input 10");
            EA_GInput11 = new ElementAlarm(TableAlarm, 0x51, "General Input 11", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput11 != Digin11_NormallyClosed); }), "Alarm related to digital input 11");
            EA_GInput12 = new ElementAlarm(TableAlarm, 0x52, "General Input 12", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput12 != Digin12_NormallyClosed); }), "Alarm related to digital input 12");
            EA_GInput13 = new ElementAlarm(TableAlarm, 0x53, "General Input 13", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput13 != Digin13_NormallyClosed); }), "Alarm related to digital input 13");
            EA_GInput14 = new ElementAlarm(TableAlarm, 0x54, "General Input 14", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput14 != Digin14_NormallyClosed); }), "Alarm related to digital input 14");
            EA_GInput15 = new ElementAlarm(TableAlarm, 0x55, "General Input 15", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput15 != Digin15_NormallyClosed); }), "Alarm related to digital input 15");
            // Input 16 gets identifier 0x47 + 15 = 0x56. The rule is true only when DigInput16 and
            // Digin16_NormallyClosed disagree, so setting the flag to false makes the alarm fire
            // on a set bit 15 instead.
            EA_GInput16 = new ElementAlarm(TableAlarm, 0x56, "General Input 16", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput16 != Digin16_NormallyClosed); }), "Alarm related to digital input 16");
            EA_GInput17 = new ElementAlarm(TableAlarm, 0x57, "General Input 17", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput17 != Digin17_NormallyClosed); }), "Alarm related to digital input 17");
            EA_GInput18 = new ElementAlarm(TableAlarm, 0x58, "General Input 18", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput18 != Digin18_NormallyClosed); }), "Alarm related to digital input 18");
            EA_GInput19 = new ElementAlarm(TableAlarm, 0x59, "General Input 19", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput19 != Digin19_NormallyClosed); }), "Alarm related to digital input 19");
            EA_GInput20 = new ElementAlarm(TableAlarm, 0x5A, "General Input 20", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput20 != Digin20_NormallyClosed); }), "Alarm related to digital input 20");
            EA_GInput21 = new ElementAlarm(TableAlarm, 0x5B, "General Input 21", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput21 != Digin21_NormallyClosed); }), "Alarm related to digital input 21");
            EA_GInput22 = new ElementAlarm(TableAlarm, 0x5C, "General Input 22", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput22 != Digin22_NormallyClosed); }), "Alarm related to digital input 22");
            EA_GInput23 = new ElementAlarm(TableAlarm, 0x5D, "General Input 23", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput23 != Digin23_NormallyClosed); }), "Alarm related to digital input 23");
            // This is the last alarm, 0x5E for input 24. All 24 alarms share warning severity and
            // the same 0 argument before their rule.
            EA_GInput24 = new ElementAlarm(TableAlarm, 0x5E, "General Input 24", SomeEnum.severity_type.warning, 0, new ElementAlarm.ActivationRules(() => { return (DigInput24 != Digin24_NormallyClosed); }), "Alarm related to digital input 24");
        }


        /// <summary>
        /// Publishes the eight temperatures with record numbers 1 to 8, each with a text getter and
        /// a numeric getter over the same OD entry. The ElementData objects are not stored here;
        /// each constructor receives TableData and the globals' elementDataRecords, and all eight
        /// pass the same true argument.
        /// </summary>
        public override void AddToDataTable(List<ElementData> TableData)
        {
            // The text getter formats with "F1", one decimal place, using
            // MinenorStaticVars.theNumberFormat for the separator. For example, 21.46 becomes
            // "21.5" under a format whose decimal separator is a point.
            new ElementData(TableData, this.minenorMonitoringGlobals.elementDataRecords, 1, "Temperature 1", "Temperature Sensor", "", SomeEnum.Unit.DegreeCelcius, () => { return ((float)OD_TEMP_1.value).ToString("F1", MinenorStaticVars.theNumberFormat); }, () => { return ((float)OD_TEMP_1.value); }, true, "Temperature Measurement 1");
            // The numeric getter casts the same value to float without rounding to one decimal, so
            // it keeps digits the text form drops: about 21.46 against "21.5".
            new ElementData(TableData, this.minenorMonitoringGlobals.elementDataRecords, 2, "Temperature 2", "Temperature Sensor", "", SomeEnum.Unit.DegreeCelcius, () => { return ((float)OD_TEMP_2.value).ToString("F1", MinenorStaticVars.theNumberFormat); }, () => { return ((float)OD_TEMP_2.value); }, true, "Temperature Measurement  2");
            new ElementData(TableData, this.minenorMonitoringGlobals.elementDataRecords, 3, "Temperature 3", "Temperature Sensor", "", SomeEnum.Unit.DegreeCelcius, () => { return ((float)OD_TEMP_3.value).ToString("F1", MinenorStaticVars.theNumberFormat); }, () => { return ((float)OD_TEMP_3.value); }, true, "Temperature Measurement  3");
            new ElementData(TableData, this.minenorMonitoringGlobals.elementDataRecords, 4, "Temperature 4", "Temperature Sensor", "", SomeEnum.Unit.DegreeCelcius, () => { return ((float)OD_TEMP_4.value).ToString("F1", MinenorStaticVars.theNumberFormat); }, () => { return ((float)OD_TEMP_4.value); }, true, "Temperature Measurement  4");
            new ElementData(TableData, this.minenorMonitoringGlobals.elementDataRecords, 5, "Temperature 5", "Temperature Sensor", "", SomeEnum.Unit.DegreeCelcius, () => { return ((float)OD_TEMP_5.value).ToString("F1", MinenorStaticVars.theNumberFormat); }, () => { return ((float)OD_TEMP_5.value); }, true, "Temperature Measurement 5");
            new ElementData(TableData, this.minenorMonitoringGlobals.elementDataRecords, 6, "Temperature 6", "Temperature Sensor", "", SomeEnum.Unit.DegreeCelcius, () => { return ((float)OD_TEMP_6.value).ToString("F1", MinenorStaticVars.theNumberFormat); }, () => { return ((float)OD_TEMP_6.value); }, true, "Temperature Measurement  6");
            new ElementData(TableData, this.minenorMonitoringGlobals.elementDataRecords, 7, "Temperature 7", "Temperature Sensor", "", SomeEnum.Unit.DegreeCelcius, () => { return ((float)OD_TEMP_7.value).ToString("F1", MinenorStaticVars.theNumberFormat); }, () => { return ((float)OD_TEMP_7.value); }, true, "Temperature Measurement  7");
            // Sensor 8 closes the list. All eight entries share the group "Temperature Sensor", an
            // empty third string and DegreeCelcius as unit.
            new ElementData(TableData, this.minenorMonitoringGlobals.elementDataRecords, 8, "Temperature 8", "Temperature Sensor", "", SomeEnum.Unit.DegreeCelcius, () => { return ((float)OD_TEMP_8.value).ToString("F1", MinenorStaticVars.theNumberFormat); }, () => { return ((float)OD_TEMP_8.value); }, true, "Temperature Measurement  8");
        }


        /// <summary>
        /// Builds two entries per input, the name first and then the normally-closed flag, with
        /// identifiers counting up from 0x47. Input N's name gets 0x47 + 2(N-1) and its flag gets
        /// the next number, so input 5 uses 0x4F and 0x50, and input 24 uses 0x75 and 0x76. These
        /// numbers overlap the alarm identifiers but go into a different list.
        /// </summary>
        public override void AddToConfigTable(List<ElementConfig> TableConfig)
        {
            // The name entry reads and writes the alarm's own name field, so renaming here renames
            // the alarm itself. The setter accepts any string and returns OK, and the last
            // argument passes the name as it stands when this method runs.
            new ElementConfig(TableConfig, 0x47, "Digital Input 1 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput1.name; }, (value) => { EA_GInput1.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 1", EA_GInput1.name);
            // The flag entry shows the bool through ToString ("True" or "False"). It writes back
            // by ref to the field through SomeFunctions.TryParseAndWriteBoolean, and the alarm
            // rule reads that field on its next evaluation. The setter returns OK in every case,
            // and SomeFunctions.TrueFalseRange receives the flag's value at build time.
            new ElementConfig(TableConfig, 0x48, "Digital Input 1 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin1_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin1_NormallyClosed); return SomeEnum.SetValueCode.OK;},SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 1 in normally closed. If this digital input is not in this default state, the related alarm is set.",SomeFunctions.TrueFalseRange( Digin1_NormallyClosed));
            new ElementConfig(TableConfig, 0x49, "Digital Input 2 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput2.name; }, (value) => { EA_GInput2.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 2", EA_GInput2.name);
            new ElementConfig(TableConfig, 0x4A, "Digital Input 2 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin2_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin2_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 2 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin2_NormallyClosed));
            new ElementConfig(TableConfig, 0x4B, "Digital Input 3 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput3.name; }, (value) => { EA_GInput3.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 3", EA_GInput3.name);
            new ElementConfig(TableConfig, 0x4C, "Digital Input 3 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin3_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin3_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 3 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin3_NormallyClosed));
            new ElementConfig(TableConfig, 0x4D, "Digital Input 4 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput4.name; }, (value) => { EA_GInput4.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 4", EA_GInput4.name);
            new ElementConfig(TableConfig, 0x4E, "Digital Input 4 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin4_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin4_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 4 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin4_NormallyClosed));
            new ElementConfig(TableConfig, 0x4F, "Digital Input 5 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput5.name; }, (value) => { EA_GInput5.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 5", EA_GInput5.name);
            // Input 5's flag is at 0x50 = 0x47 + 2·4 + 1. Passing EC_Type.boolean marks it as a
            // true/false setting; the name entries use the overload that takes no type.
            new ElementConfig(TableConfig, 0x50, "Digital Input 5 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin5_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin5_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 5 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin5_NormallyClosed));
            new ElementConfig(TableConfig, 0x51, "Digital Input 6 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput6.name; }, (value) => { EA_GInput6.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 6", EA_GInput6.name);
            new ElementConfig(TableConfig, 0x52, "Digital Input 6 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin6_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin6_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 6 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin6_NormallyClosed));
            new ElementConfig(TableConfig, 0x53, "Digital Input 7 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput7.name; }, (value) => { EA_GInput7.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 7", "Digital Input 7 Name");
            new ElementConfig(TableConfig, 0x54, "Digital Input 7 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin7_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin7_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 7 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin7_NormallyClosed));
            new ElementConfig(TableConfig, 0x55, "Digital Input 8 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput8.name; }, (value) => { EA_GInput8.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 8", EA_GInput8.name);
            new ElementConfig(TableConfig, 0x56, "Digital Input 8 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin8_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin8_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 8 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin8_NormallyClosed));
            new ElementConfig(TableConfig, 0x57, "Digital Input 9 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput9.name; }, (value) => { EA_GInput9.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 9", EA_GInput9.name);
            // Input 9's flag is at 0x58, which is 0x47 + 2·8 + 1; its name entry sits one below at
            // 0x57.
            new ElementConfig(TableConfig, 0x58, "Digital Input 9 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin9_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin9_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 9 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin9_NormallyClosed));
            new ElementConfig(TableConfig, 0x59, "Digital Input 10 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput10.name; }, (value) => { EA_GInput10.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 10", EA_GInput10.name);
            new ElementConfig(TableConfig, 0x5A, "Digital Input 10 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin10_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin10_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 10 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin10_NormallyClosed));
            new ElementConfig(TableConfig, 0x5B, "Digital Input 11 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput11.name; }, (value) => { EA_GInput11.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 11", EA_GInput11.name);
            new ElementConfig(TableConfig, 0x5C, "Digital Input 11 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin11_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin11_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 11 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin11_NormallyClosed));
            new ElementConfig(TableConfig, 0x5D, "Digital Input 12 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput12.name; }, (value) => { EA_GInput12.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 12", EA_GInput12.name);
            new ElementConfig(TableConfig, 0x5E, "Digital Input 12 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin12_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin12_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 12 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin12_NormallyClosed));
            new ElementConfig(TableConfig, 0x5F, "Digital Input 13 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput13.name; }, (value) => { EA_GInput13.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 13", EA_GInput13.name);
            // Input 13's flag is at 0x60: the sequence passes from 0x5F to 0x60 without a gap,
            // continuing at two numbers per input.
            new ElementConfig(TableConfig, 0x60, "Digital Input 13 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin13_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin13_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 13 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin13_NormallyClosed));
            new ElementConfig(TableConfig, 0x61, "Digital Input 14 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput14.name; }, (value) => { EA_GInput14.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 14", EA_GInput14.name);
            new ElementConfig(TableConfig, 0x62, "Digital Input 14 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin14_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin14_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 14 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin14_NormallyClosed));
            new ElementConfig(TableConfig, 0x63, "Digital Input 15 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput15.name; }, (value) => { EA_GInput15.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 15", EA_GInput15.name);
            new ElementConfig(TableConfig, 0x64, "Digital Input 15 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin15_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin15_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 15 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin15_NormallyClosed));
            new ElementConfig(TableConfig, 0x65, "Digital Input 16 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput16.name; }, (value) => { EA_GInput16.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 16", EA_GInput16.name);
            // Input 16's flag is at 0x66; changing it here changes which state of bit 15 the alarm
            // at 0x56 treats as normal.
            new ElementConfig(TableConfig, 0x66, "Digital Input 16 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin16_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin16_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 16 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin16_NormallyClosed));
            new ElementConfig(TableConfig, 0x67, "Digital Input 17 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput17.name; }, (value) => { EA_GInput17.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 17", EA_GInput17.name);
            new ElementConfig(TableConfig, 0x68, "Digital Input 17 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin17_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin17_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 17 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin17_NormallyClosed));
            new ElementConfig(TableConfig, 0x69, "Digital Input 18 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput18.name; }, (value) => { EA_GInput18.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 18", EA_GInput18.name);
            new ElementConfig(TableConfig, 0x6A, "Digital Input 18 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin18_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin18_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 18 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin18_NormallyClosed));
            new ElementConfig(TableConfig, 0x6B, "Digital Input 19 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput19.name; }, (value) => { EA_GInput19.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 19", EA_GInput19.name);
            new ElementConfig(TableConfig, 0x6C, "Digital Input 19 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin19_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin19_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 19 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin19_NormallyClosed));
            new ElementConfig(TableConfig, 0x6D, "Digital Input 20 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput20.name; }, (value) => { EA_GInput20.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 20", EA_GInput20.name);
            // Input 20's flag is at 0x6E, which is 0x47 + 2·19 + 1.
            new ElementConfig(TableConfig, 0x6E, "Digital Input 20 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin20_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin20_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 20 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin20_NormallyClosed));
            new ElementConfig(TableConfig, 0x6F, "Digital Input 21 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput21.name; }, (value) => { EA_GInput21.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 21", EA_GInput21.name);
            new ElementConfig(TableConfig, 0x70, "Digital Input 21 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin21_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin21_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 21 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin21_NormallyClosed));
            new ElementConfig(TableConfig, 0x71, "Digital Input 22 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput22.name; }, (value) => { EA_GInput22.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 22", EA_GInput22.name);
            new ElementConfig(TableConfig, 0x72, "Digital Input 22 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin22_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin22_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 22 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin22_NormallyClosed));
            new ElementConfig(TableConfig, 0x73, "Digital Input 23 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput23.name; }, (value) => { EA_GInput23.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 23", EA_GInput23.name);
            new ElementConfig(TableConfig, 0x74, "Digital Input 23 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin23_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin23_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 23 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin23_NormallyClosed));
            new ElementConfig(TableConfig, 0x75, "Digital Input 24 Name", "Digital Inputs", "", SomeEnum.Unit.None, () => { return EA_GInput24.name; }, (value) => { EA_GInput24.name = value; return SomeEnum.SetValueCode.OK; }, "The name of the digital input 24", EA_GInput24.name);
            // Input 24's flag is at 0x76 and ends the sequence: 48 entries in all, two for each of
            // the 24 inputs.
            new ElementConfig(TableConfig, 0x76, "Digital Input 24 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin24_NormallyClosed.ToString(); }, (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref this.Digin24_NormallyClosed); return SomeEnum.SetValueCode.OK; }, SomeEnum.EC_Type.boolean, "True/False value defining if the digital input 24 in normally closed. If this digital input is not in this default state, the related alarm is set.", SomeFunctions.TrueFalseRange(Digin24_NormallyClosed));
        }

        /// <summary>
        /// Empty override: this node adds nothing to the control table.
        /// </summary>
        public override void AddToControlTable(List<ElementControl> TableControl)
        {
        }

    }

}
