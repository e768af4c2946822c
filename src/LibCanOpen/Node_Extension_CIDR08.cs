/*
 * Adapts one CANopen node to the monitoring framework: it reads a twelve-bit digital input word
 * and five analogue values from object-dictionary entries, and drives up to ten relays from
 * configurable boolean expressions. The constructor creates the dictionary entries and the relay
 * expressions. The framework's AddTo… methods then register data, alarm and configuration rows
 * whose lambdas read and write this node's fields at the moment they are called. AddToAlarmTable
 * must run before AddToConfigTable, because the configuration rows read the alarm objects while
 * they are being built. RefreshSlow, each time it is called, turns the relay expressions into a
 * bit mask and hands it, with the output entry, to the equipment link.
 */
using System;
using System.Collections.Generic;

using Minenor.LibElements;
using Minenor.ExpressionEvaluation;

namespace Minenor.LibCanOpen
{
    /// <summary>
    /// Channels are paired by number throughout the class: input N has a polarity flag, an alarm, a
    /// property and two config rows, and relay N has an expression, an output bit and one config
    /// row. Adding or removing a channel means editing the fields, the constructor, the properties
    /// and each table method together.
    /// </summary>
    public class Node_Extension_CIDR08 : CanOpenNode
    {
        //Generic OD variables
        public ODEnt_UInt OD_gpi;
        /// <summary>
        /// OD_gpo is the output entry handed to CheckAndUpdateIfNecessary with the relay mask.
        /// OD_gpi, declared just above, is the input word whose bits the DigInput properties test.
        /// Both are assigned only in the constructor.
        /// </summary>
        public ODEnt_UInt OD_gpo;
        /// <summary>
        /// Analogue readings. Each value comes out of the conversion delegate chosen in the
        /// constructor, and AddToDataTable exposes them as data rows 1, 101, 102, 111 and 112.
        /// </summary>
        public ODEnt_Float OD_TEMP_1;
        /// <summary>
        /// The two voltage entries are unsigned integers, so their data rows cast them to float for
        /// the numeric view.
        /// </summary>
        public ODEnt_UInt OD_VOLTAGE_5V_1;
        public ODEnt_UInt OD_VOLTAGE_5V_2;
        /// <summary>
        /// The current entries are floats, unlike the voltage entries, because they use a different
        /// conversion delegate in the constructor.
        /// </summary>
        public ODEnt_Float OD_CURRENT_4_20mA_1;
        public ODEnt_Float OD_CURRENT_4_20mA_2;
      
        /// <summary>
        /// Relay expressions: eval_RelayNEnergized controls bit N-1 of the mask built in
        /// RefreshSlow. These fields are passed by ref to the equipment link, so the called method
        /// can replace the instance a field holds, and later reads see the new one.
        /// </summary>
        public ExpressionEval eval_Relay1Energized;
        public ExpressionEval eval_Relay2Energized;        
        public ExpressionEval eval_Relay3Energized;
        public ExpressionEval eval_Relay4Energized;        
        public ExpressionEval eval_Relay5Energized;
        public ExpressionEval eval_Relay6Energized;        
        public ExpressionEval eval_Relay7Energized;
        public ExpressionEval eval_Relay8Energized;        
        public ExpressionEval eval_Relay9Energized;
        /// <summary>
        /// Relay 10 is the last expression and maps to bit 0x200, the highest output bit this class
        /// sets.
        /// </summary>
        public ExpressionEval eval_Relay10Energized;

        //Alarms
        private ElementAlarm EA_GInput1;
        /// <summary>
        /// Alarm objects for the twelve inputs. They are assigned only in AddToAlarmTable and stay
        /// null until it runs, yet AddToConfigTable dereferences them.
        /// </summary>
        private ElementAlarm EA_GInput2;
        private ElementAlarm EA_GInput3;
        private ElementAlarm EA_GInput4;
        private ElementAlarm EA_GInput5;
        private ElementAlarm EA_GInput6;
        private ElementAlarm EA_GInput7;
        private ElementAlarm EA_GInput8;
        private ElementAlarm EA_GInput9;
        private ElementAlarm EA_GInput10;
        private ElementAlarm EA_GInput11;
        private ElementAlarm EA_GInput12;

        //Config Parameters
        private bool Digin1_NormallyClosed;
        /// <summary>
        /// Per-input polarity. The alarm for input N is active whenever DigInputN differs from
        /// DiginN_NormallyClosed. All twelve flags start true in the constructor and change only
        /// through the configuration rows.
        /// </summary>
        private bool Digin2_NormallyClosed;
        private bool Digin3_NormallyClosed;
        private bool Digin4_NormallyClosed;
        private bool Digin5_NormallyClosed;
        private bool Digin6_NormallyClosed;
        private bool Digin7_NormallyClosed;
        private bool Digin8_NormallyClosed;
        private bool Digin9_NormallyClosed;
        private bool Digin10_NormallyClosed;
        private bool Digin11_NormallyClosed;
        private bool Digin12_NormallyClosed;
       

        //Function to identify node type
        public static bool Node_IsOfMyType(CanOpenNode anode)
        {
            // Matches only when SW_Info begins with this exact text. A software string that
            // contains it anywhere but the start returns false.
            if (anode.SW_Info.StartsWith("SOFT 000096")) return (true);
            return (false);
        }

        /// <summary>
        /// Leaves the node in a fixed starting state. Every input is treated as normally closed,
        /// the node type is Extensions, all dictionary entries exist, and every relay expression is
        /// the text False.
        /// </summary>
        public Node_Extension_CIDR08(MinenorMonitoringGlobals _minenorMonitoringGlobals, UInt32 aNodeID) : base(_minenorMonitoringGlobals, aNodeID, true)
        {
            // With the default true, an input whose bit reads false raises its alarm. For example,
            // if bit 0x04 of OD_gpi is clear, DigInput3 is false, false != true holds, and the
            // General Input 3 alarm is active.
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

            // Classifies the node for the base class as an extension node.
            myCanOpenNodeType = CanOpenNodeType.Extensions;

            NodeFullyCreated = true;

            // Each entry receives this node, two numeric arguments that locate it, two further
            // settings and a conversion delegate. OD_gpi and OD_gpo hold the words whose
            // individual bits the DigInput properties and RefreshSlow address.
            OD_gpi = new ODEnt_UInt(this, 0x6001, 1, 2, 5000,SomeDelegates.OD_UIntDelegate_Nothing);
            OD_gpo = new ODEnt_UInt(this, 0x6201, 1, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            // The temperature entry uses its own delegate and settings. Its float value is
            // whatever that delegate produces from the raw data.
            OD_TEMP_1 = new ODEnt_Float(this, 0x6400, 1, 1, 5000, SomeDelegates.FloatFromSINT8_DivBy1);
            // The four entries below share the argument 0x6401 and differ only in the next one, 1
            // to 4. The first two are kept as unsigned integers and the last two as floats,
            // through their different delegates.
            OD_VOLTAGE_5V_1 = new ODEnt_UInt(this, 0x6401, 1, 2, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_VOLTAGE_5V_2 = new ODEnt_UInt(this, 0x6401, 2, 2, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_CURRENT_4_20mA_1 = new ODEnt_Float(this, 0x6401, 3, 2, 5000, SomeDelegates.FloatDivideBy10FromUINT16);
            OD_CURRENT_4_20mA_2 = new ODEnt_Float(this, 0x6401, 4, 2, 5000, SomeDelegates.FloatDivideBy10FromUINT16);
            

            // Every relay starts with the expression text False. AddToConfigTable shows this text
            // wrapped in parentheses as the row's last argument, and RefreshSlow evaluates it
            // until a configuration row replaces it.
            eval_Relay1Energized = new ExpressionEval("False", this.minenorMonitoringGlobals);
            eval_Relay2Energized = new ExpressionEval("False", this.minenorMonitoringGlobals);
            eval_Relay3Energized = new ExpressionEval("False", this.minenorMonitoringGlobals);
            eval_Relay4Energized = new ExpressionEval("False", this.minenorMonitoringGlobals);
            eval_Relay5Energized = new ExpressionEval("False", this.minenorMonitoringGlobals);
            eval_Relay6Energized = new ExpressionEval("False", this.minenorMonitoringGlobals);
            eval_Relay7Energized = new ExpressionEval("False", this.minenorMonitoringGlobals);
            eval_Relay8Energized = new ExpressionEval("False", this.minenorMonitoringGlobals);
            eval_Relay9Energized = new ExpressionEval("False", this.minenorMonitoringGlobals);
            eval_Relay10Energized = new ExpressionEval("False", this.minenorMonitoringGlobals);


        }

        /// <summary>
        /// Builds a ten-bit output mask from the relay expressions and passes it, with OD_gpo, to
        /// myEquipmentLink.CheckAndUpdateIfNecessary.
        /// </summary>
        public override void RefreshSlow()
        {
            // Starts at zero, so a relay whose expression yields false leaves its bit clear.
            // Nothing from the previous call carries over.
            UInt32 myUint32 = 0x0;
            // Any exception, from an evaluation or from the update, is swallowed by the empty
            // catch. The mask built so far is then discarded, nothing is passed on for that call,
            // and the next call rebuilds the mask from zero.
            try
            {
                // Relay N adds 1 << (N-1). Because the bits never overlap, the sums act as a
                // bitwise OR. For example, relays 1, 4 and 10 true give 0x01 + 0x08 + 0x200 =
                // 0x209. The expression field goes by ref, so GetBoolFromEval works on the field
                // itself.
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay1Energized)) myUint32 += 0x01;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay2Energized)) myUint32 += 0x02;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay3Energized)) myUint32 += 0x04;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay4Energized)) myUint32 += 0x08;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay5Energized)) myUint32 += 0x10;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay6Energized)) myUint32 += 0x20;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay7Energized)) myUint32 += 0x40;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay8Energized)) myUint32 += 0x80;
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay9Energized)) myUint32 += 0x100;
                // 0x200 is the highest bit added, so the mask ranges from 0 to 0x3FF.
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay10Energized)) myUint32 += 0x200;

                // Reached only after all ten evaluations succeed, so a partly built mask is never
                // passed on.
                myEquipmentLink.CheckAndUpdateIfNecessary(myUint32, OD_gpo);
            }
            catch { }
        }


        /// <summary>
        /// Contributes only the rows from the base-class standard helper; this node adds no
        /// description rows of its own.
        /// </summary>
        public override void AddToDescriptionTable(List<ElementDescription> TableDescription)
        {
           this.AddDaltaliaStandardDescriptionTable(TableDescription);
        }


        /// <summary>
        /// Input N tests bit N-1 of OD_gpi.value, from input 1 at 0x01 to input 12 at 0x800. The
        /// masked value itself, not a shifted 0 or 1, is passed to SomeFunctions.byteToBool. For
        /// example, a value of 0x0005 masks to 0x01 for input 1, 0x00 for input 2 and 0x04 for
        /// input 3.
        /// </summary>
        public bool DigInput1
        {
            get
            {
                // Reads OD_gpi.value on every access without caching, so each alarm evaluation
                // sees whatever value the entry holds at that moment.
                return SomeFunctions.byteToBool(this.OD_gpi.value & 0x01);
            }
        }

        public bool DigInput2
        {
            get
            {
                return SomeFunctions.byteToBool(this.OD_gpi.value & 0x02);
            }
        }

        public bool DigInput3
        {
            get
            {
                return SomeFunctions.byteToBool(this.OD_gpi.value & 0x04);
            }
        }

        public bool DigInput4
        {
            get
            {
                return SomeFunctions.byteToBool(this.OD_gpi.value & 0x08);
            }
        }

        public bool DigInput5
        {
            get
            {
                // Input 5 tests 0x10. Inputs 1 to 8 cover the low byte of the input word, and
                // inputs 9 to 12 the next four bits.
                return SomeFunctions.byteToBool(this.OD_gpi.value & 0x10);
            }
        }

        public bool DigInput6
        {
            get
            {
                return SomeFunctions.byteToBool(this.OD_gpi.value & 0x20);
            }
        }

        public bool DigInput7
        {
            get
            {
                return SomeFunctions.byteToBool(this.OD_gpi.value & 0x40);
            }
        }

        public bool DigInput8
        {
            get
            {
                return SomeFunctions.byteToBool(this.OD_gpi.value & 0x80);
            }
        }

        public bool DigInput9
        {
            get
            {
                // Input 9 tests 0x100, the first bit above the low byte.
                return SomeFunctions.byteToBool(this.OD_gpi.value & 0x100);
            }
        }

        public bool DigInput10
        {
            get
            {
                return SomeFunctions.byteToBool(this.OD_gpi.value & 0x200);
            }
        }

        public bool DigInput11
        {
            get
            {
                return SomeFunctions.byteToBool(this.OD_gpi.value & 0x400);
            }
        }

        public bool DigInput12
        {
            get
            {
                // Input 12 tests 0x800, the highest bit read. Bits above it in OD_gpi.value are
                // ignored by every property.
                return SomeFunctions.byteToBool(this.OD_gpi.value & 0x800);
            }
        }


        //Add function specific alarms
        public override void AddToAlarmTable(List<ElementAlarm> TableAlarm)
        {
            // Creates one warning alarm per input, with identifiers 0x47 to 0x52 in input order.
            // Each ElementAlarm receives TableAlarm in its constructor, and each is kept in its
            // EA_GInputN field for later use by AddToConfigTable. The activation rules are lambdas
            // over this node, so each evaluation reads the current DigInputN and the current
            // polarity flag. A later change to DiginN_NormallyClosed takes effect without
            // rebuilding the alarm.
            EA_GInput1 = new ElementAlarm(TableAlarm, 0x47, "General Input 1",
                                       SomeEnum.severity_type.warning,
                                       0,
                                       new ElementAlarm.ActivationRules(() => {
                                           // Active when the input differs from its configured
                                           // normal state. With the flag true, a reading of false
                                           // activates the alarm; with the flag false, a reading
                                           // of true activates it.
                                           return DigInput1 != Digin1_NormallyClosed; }), "Alarm related to digital input 1");

            // The identifier rises by one per input: input 2 takes 0x48, input 3 takes 0x49, and
            // so on.
            EA_GInput2 = new ElementAlarm(TableAlarm, 0x48, "General Input 2",
                                       SomeEnum.severity_type.warning,
                                       0,
                                       new ElementAlarm.ActivationRules(() => {
                                           return DigInput2 != Digin2_NormallyClosed; }), "Alarm related to digital input 2");

            EA_GInput3 = new ElementAlarm(TableAlarm, 0x49, "General Input 3",
                                       SomeEnum.severity_type.warning,
                                       0,
                                       new ElementAlarm.ActivationRules(() => {
                                           return DigInput3 != Digin3_NormallyClosed; }), "Alarm related to digital input 3");

            EA_GInput4 = new ElementAlarm(TableAlarm, 0x4A, "General Input 4",
                                       SomeEnum.severity_type.warning,
                                       0,
                                       new ElementAlarm.ActivationRules(() => {
                                           return DigInput4 != Digin4_NormallyClosed; }), "Alarm related to digital input 4");

            EA_GInput5 = new ElementAlarm(TableAlarm, 0x4B, "General Input 5",
                                       SomeEnum.severity_type.warning,
                                       0,
                                       new ElementAlarm.ActivationRules(() => {
                                           return DigInput5 != Digin5_NormallyClosed; }), "Alarm related to digital input 5");

            EA_GInput6 = new ElementAlarm(TableAlarm, 0x4C, "General Input 6",
                                       SomeEnum.severity_type.warning,
                                       0,
                                       new ElementAlarm.ActivationRules(() => {
                                           return DigInput6 != Digin6_NormallyClosed; }), "Alarm related to digital input 6");

            EA_GInput7 = new ElementAlarm(TableAlarm, 0x4D, "General Input 7",
                                       SomeEnum.severity_type.warning,
                                       0,
                                       new ElementAlarm.ActivationRules(() => {
                                           return DigInput7 != Digin7_NormallyClosed; }), "Alarm related to digital input 7");

            EA_GInput8 = new ElementAlarm(TableAlarm, 0x4E, "General Input 8",
                                       SomeEnum.severity_type.warning,
                                       0,
                                       new ElementAlarm.ActivationRules(() => {
                                           return DigInput8 != Digin8_NormallyClosed; }), "Alarm related to digital input 8");

            EA_GInput9 = new ElementAlarm(TableAlarm, 0x4F, "General Input 9",
                                       SomeEnum.severity_type.warning,
                                       0,
                                       new ElementAlarm.ActivationRules(() => {
                                           return DigInput9 != Digin9_NormallyClosed; }), "Alarm related to digital input 9");

            EA_GInput10 = new ElementAlarm(TableAlarm, 0x50, "General Input 10",
                                       SomeEnum.severity_type.warning,
                                       0,
                                       new ElementAlarm.ActivationRules(() => {
                                           return DigInput10 != Digin10_NormallyClosed; }), "Alarm related to digital input 10");

            EA_GInput11 = new ElementAlarm(TableAlarm, 0x51, "General Input 11",
                                       SomeEnum.severity_type.warning,
                                       0,
                                       new ElementAlarm.ActivationRules(() => {
                                           return DigInput11 != Digin11_NormallyClosed; }), "Alarm related to digital input 11");

            EA_GInput12 = new ElementAlarm(TableAlarm, 0x52, "General Input 12",
                                       SomeEnum.severity_type.warning,
                                       0,
                                       new ElementAlarm.ActivationRules(() => {
                                           // Input 12 takes 0x52, the last of the twelve
                                           // consecutive alarm identifiers.
                                           return DigInput12 != Digin12_NormallyClosed; }), "Alarm related to digital input 12");

        }



        /// <summary>
        /// Registers five measurement rows. Each row has a text lambda, formatted with
        /// MinenorStaticVars.theNumberFormat, and a numeric lambda, and both read the entry's value
        /// when called rather than when the row is registered.
        /// </summary>
        public override void AddToDataTable(List<ElementData> TableData)
        {
            // Temperature is shown with one decimal place ("F1"). For example, 21.46 is shown as
            // 21.5 under standard numeric formatting.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 1, "Temperature 1", "Temperature Sensor", "", SomeEnum.Unit.DegreeCelcius,
                                           () => { return OD_TEMP_1.value.ToString("F1",MinenorStaticVars.theNumberFormat); }, () => { return OD_TEMP_1.value; },
                                           true, "Temperature Measurement 1");

            // Voltages use "F0" because the values are integers. Rows 101 and 102 use the
            // millivolt unit, and the numeric lambda converts the value to float.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords,101, "Voltage 5V 1", "Voltage Sensor", "", SomeEnum.Unit.mVolt,
                                           () => { return OD_VOLTAGE_5V_1.value.ToString("F0", MinenorStaticVars.theNumberFormat); }, () => { return (float)OD_VOLTAGE_5V_1.value; },
                                           true, "Voltage Measurement 5V 1");

            // Same as the first voltage row, but reading the second voltage entry under identifier
            // 102.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 102, "Voltage 5V 2", "Voltage Sensor", "", SomeEnum.Unit.mVolt,
                                           () => { return OD_VOLTAGE_5V_2.value.ToString("F0", MinenorStaticVars.theNumberFormat); }, () => { return (float)OD_VOLTAGE_5V_2.value; },
                                           true, "Voltage Measurement 5V 2");


            // Currents are floats shown with one decimal place in milliamperes, under identifiers
            // 111 and 112.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 111, "Current 4-20mA 1", "Current 4-20mA Sensor", "", SomeEnum.Unit.mAmpere,
                                           () => { return OD_CURRENT_4_20mA_1.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, () => { return OD_CURRENT_4_20mA_1.value; },
                                           true, "Current 4-20mA Sensor 1");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 112, "Current 4-20mA 2", "Current 4-20mA Sensor", "", SomeEnum.Unit.mAmpere,
                                           () => { return OD_CURRENT_4_20mA_2.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, () => { return OD_CURRENT_4_20mA_2.value; },
                                           true, "Current 4-20mA Sensor 2");
        }

        /// <summary>
        /// For each input N, registers a name row and then a polarity row, with identifiers 0x47 +
        /// 2(N-1) and 0x48 + 2(N-1); input 12 therefore ends at 0x5E. Ten relay expression rows
        /// follow, with identifiers 0x79 to 0x82. The name rows read EA_GInputN.name directly as
        /// their last argument, so AddToAlarmTable must have run first, or a NullReferenceException
        /// is thrown here.
        /// </summary>
        public override void AddToConfigTable(List<ElementConfig> TableConfig)
        {
            //##### GENERAL INPUTS
            new ElementConfig(TableConfig, 0x47, "Digital Input 1 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return this.EA_GInput1.name; }, 
                                          (value) => { this.EA_GInput1.name = value; return SomeEnum.SetValueCode.OK; },
                                          "The name of the digital input 1", this.EA_GInput1.name);

            // The setter passes the field by ref, so TryParseAndWriteBoolean writes into
            // Digin1_NormallyClosed itself, and the lambda returns OK whatever that call does. The
            // last argument is built from the flag's value at registration time and is not
            // refreshed by this code.
            new ElementConfig(TableConfig, 0x48, "Digital Input 1 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return Digin1_NormallyClosed.ToString(); },
                                          (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin1_NormallyClosed); return SomeEnum.SetValueCode.OK; },
                                          SomeEnum.EC_Type.boolean,
                                          "True/False value defining if the digital input 1 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                                          SomeFunctions.TrueFalseRange(Digin1_NormallyClosed));

            // The name getter and setter both act on the alarm object, so the configuration row
            // and the alarm always show the same name.
            new ElementConfig(TableConfig, 0x49, "Digital Input 2 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return this.EA_GInput2.name; },
                                          (value) => { this.EA_GInput2.name = value; return SomeEnum.SetValueCode.OK; },
                                          "The name of the digital input 2", this.EA_GInput2.name);

            // Same pattern as input 1: identifier 0x4A, and a successful parse changes which
            // reading of DigInput2 activates its alarm.
            new ElementConfig(TableConfig, 0x4A, "Digital Input 2 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return Digin2_NormallyClosed.ToString(); },
                                          (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin2_NormallyClosed); return SomeEnum.SetValueCode.OK; },
                                          SomeEnum.EC_Type.boolean,
                                          "True/False value defining if the digital input 2 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                                          SomeFunctions.TrueFalseRange(Digin2_NormallyClosed));

            new ElementConfig(TableConfig, 0x4B, "Digital Input 3 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return this.EA_GInput3.name; },
                                          (value) => { this.EA_GInput3.name = value; return SomeEnum.SetValueCode.OK; },
                                          "The name of the digital input 3", this.EA_GInput3.name);

            new ElementConfig(TableConfig, 0x4C, "Digital Input 3 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return Digin3_NormallyClosed.ToString(); },
                                          (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin3_NormallyClosed); return SomeEnum.SetValueCode.OK; },
                                          SomeEnum.EC_Type.boolean,
                                          "True/False value defining if the digital input 3 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                                          SomeFunctions.TrueFalseRange(Digin3_NormallyClosed));

            new ElementConfig(TableConfig, 0x4D, "Digital Input 4 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return this.EA_GInput4.name; },
                                          (value) => { this.EA_GInput4.name = value; return SomeEnum.SetValueCode.OK; },
                                          "The name of the digital input 4", this.EA_GInput4.name);

            new ElementConfig(TableConfig, 0x4E, "Digital Input 4 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return Digin4_NormallyClosed.ToString(); },
                                          (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin4_NormallyClosed); return SomeEnum.SetValueCode.OK; },
                                          SomeEnum.EC_Type.boolean,
                                          "True/False value defining if the digital input 4 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                                          SomeFunctions.TrueFalseRange(Digin4_NormallyClosed));

            new ElementConfig(TableConfig, 0x4F, "Digital Input 5 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return this.EA_GInput5.name; },
                                          (value) => { this.EA_GInput5.name = value; return SomeEnum.SetValueCode.OK; },
                                          "The name of the digital input 5", this.EA_GInput5.name);

            new ElementConfig(TableConfig, 0x50, "Digital Input 5 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return Digin5_NormallyClosed.ToString(); },
                                          (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin5_NormallyClosed); return SomeEnum.SetValueCode.OK; },
                                          SomeEnum.EC_Type.boolean,
                                          "True/False value defining if the digital input 5 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                                          SomeFunctions.TrueFalseRange(Digin5_NormallyClosed));

            new ElementConfig(TableConfig, 0x51, "Digital Input 6 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return this.EA_GInput6.name; },
                                          (value) => { this.EA_GInput6.name = value; return SomeEnum.SetValueCode.OK; },
                                          "The name of the digital input 6", this.EA_GInput6.name);

            new ElementConfig(TableConfig, 0x52, "Digital Input 6 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return Digin6_NormallyClosed.ToString(); },
                                          (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin6_NormallyClosed); return SomeEnum.SetValueCode.OK; },
                                          SomeEnum.EC_Type.boolean,
                                          "True/False value defining if the digital input 6 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                                          SomeFunctions.TrueFalseRange(Digin6_NormallyClosed));

            new ElementConfig(TableConfig, 0x53, "Digital Input 7 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return this.EA_GInput7.name; },
                                          (value) => { this.EA_GInput7.name = value; return SomeEnum.SetValueCode.OK; },
                                          "The name of the digital input 7", this.EA_GInput7.name);

            new ElementConfig(TableConfig, 0x54, "Digital Input 7 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return Digin7_NormallyClosed.ToString(); },
                                          (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin7_NormallyClosed); return SomeEnum.SetValueCode.OK; },
                                          SomeEnum.EC_Type.boolean,
                                          "True/False value defining if the digital input 7 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                                          SomeFunctions.TrueFalseRange(Digin7_NormallyClosed));

            new ElementConfig(TableConfig, 0x55, "Digital Input 8 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return this.EA_GInput8.name; },
                                          (value) => { this.EA_GInput8.name = value; return SomeEnum.SetValueCode.OK; },
                                          "The name of the digital input 8", this.EA_GInput8.name);

            new ElementConfig(TableConfig, 0x56, "Digital Input 8 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return Digin8_NormallyClosed.ToString(); },
                                          (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin8_NormallyClosed); return SomeEnum.SetValueCode.OK; },
                                          SomeEnum.EC_Type.boolean,
                                          "True/False value defining if the digital input 8 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                                          SomeFunctions.TrueFalseRange(Digin8_NormallyClosed));

            new ElementConfig(TableConfig, 0x57, "Digital Input 9 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return this.EA_GInput9.name; },
                                          (value) => { this.EA_GInput9.name = value; return SomeEnum.SetValueCode.OK; },
                                          "The name of the digital input 9", this.EA_GInput9.name);

            new ElementConfig(TableConfig, 0x58, "Digital Input 9 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return Digin9_NormallyClosed.ToString(); },
                                          (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin9_NormallyClosed); return SomeEnum.SetValueCode.OK; },
                                          SomeEnum.EC_Type.boolean,
                                          "True/False value defining if the digital input 9 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                                          SomeFunctions.TrueFalseRange(Digin9_NormallyClosed));

            new ElementConfig(TableConfig, 0x59, "Digital Input 10 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return this.EA_GInput10.name; },
                                          (value) => { this.EA_GInput10.name = value; return SomeEnum.SetValueCode.OK; },
                                          "The name of the digital input 10", this.EA_GInput10.name);

            new ElementConfig(TableConfig, 0x5A, "Digital Input 10 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return Digin10_NormallyClosed.ToString(); },
                                          (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin10_NormallyClosed); return SomeEnum.SetValueCode.OK; },
                                          SomeEnum.EC_Type.boolean,
                                          "True/False value defining if the digital input 10 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                                          SomeFunctions.TrueFalseRange(Digin10_NormallyClosed));

            new ElementConfig(TableConfig, 0x5B, "Digital Input 11 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return this.EA_GInput11.name; },
                                          (value) => { this.EA_GInput11.name = value; return SomeEnum.SetValueCode.OK; },
                                          "The name of the digital input 11", this.EA_GInput11.name);

            new ElementConfig(TableConfig, 0x5C, "Digital Input 11 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return Digin11_NormallyClosed.ToString(); },
                                          (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin11_NormallyClosed); return SomeEnum.SetValueCode.OK; },
                                          SomeEnum.EC_Type.boolean,
                                          "True/False value defining if the digital input 11 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                                          SomeFunctions.TrueFalseRange(Digin11_NormallyClosed));

            new ElementConfig(TableConfig, 0x5D, "Digital Input 12 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return this.EA_GInput12.name; },
                                          (value) => { this.EA_GInput12.name = value; return SomeEnum.SetValueCode.OK; },
                                          "The name of the digital input 12", this.EA_GInput12.name);

            // The polarity row for input 12 takes 0x5E, the last identifier in the input block.
            new ElementConfig(TableConfig, 0x5E, "Digital Input 12 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None,
                                          () => { return Digin12_NormallyClosed.ToString(); },
                                          (value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin12_NormallyClosed); return SomeEnum.SetValueCode.OK; },
                                          SomeEnum.EC_Type.boolean,
                                          "True/False value defining if the digital input 12 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                                          SomeFunctions.TrueFalseRange(Digin12_NormallyClosed));



            //########## GENERAL OUTPUT CONFIGURATION

             new ElementConfig(TableConfig, 0x79, "Digital Output Relay 1 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None,
                                          () => { return eval_Relay1Energized.Expression; },
                                          (value) => { return (myEquipmentLink.PrepareExpressionEval(ref eval_Relay1Energized, value)); },
                                          "PLC Boolean condition to energize the relay 1", "(" + eval_Relay1Energized.Expression + ")" );

             // The setter returns whatever PrepareExpressionEval reports, so its result code
             // reaches the caller. The field goes by ref, so the equipment link can put a new
             // ExpressionEval in place, and RefreshSlow picks it up on its next call. The last
             // argument is the current expression in parentheses, for example "(False)" for a
             // relay that is still at its starting expression.
             new ElementConfig(TableConfig, 0x7A, "Digital Output Relay 2 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None,
                                           () => { return eval_Relay2Energized.Expression; },
                                           (value) => { return (myEquipmentLink.PrepareExpressionEval(ref eval_Relay2Energized, value)); },
                                           "PLC Boolean condition to energize the relay 2", "(" + eval_Relay2Energized.Expression + ")");

             new ElementConfig(TableConfig, 0x7B, "Digital Output Relay 3 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None,
                                           () => { return eval_Relay3Energized.Expression; },
                                           (value) => { return (myEquipmentLink.PrepareExpressionEval(ref eval_Relay3Energized, value)); },
                                           "PLC Boolean condition to energize the relay 3", "(" + eval_Relay3Energized.Expression + ")");

             new ElementConfig(TableConfig, 0x7C, "Digital Output Relay 4 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None,
                                           () => { return eval_Relay4Energized.Expression; },
                                           (value) => { return (myEquipmentLink.PrepareExpressionEval(ref eval_Relay4Energized, value)); },
                                           "PLC Boolean condition to energize the relay 4", "(" + eval_Relay4Energized.Expression + ")");

             // Relay 5 at 0x7D drives bit 0x10 in RefreshSlow. The row identifiers run
             // consecutively from 0x79 for relay 1.
             new ElementConfig(TableConfig, 0x7D, "Digital Output Relay 5 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None,
                                           () => { return eval_Relay5Energized.Expression; },
                                           (value) => { return (myEquipmentLink.PrepareExpressionEval(ref eval_Relay5Energized, value)); },
                                           "PLC Boolean condition to energize the relay 5", "(" + eval_Relay5Energized.Expression + ")");

             new ElementConfig(TableConfig, 0x7E, "Digital Output Relay 6 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None,
                                           () => { return eval_Relay6Energized.Expression; },
                                           (value) => { return (myEquipmentLink.PrepareExpressionEval(ref eval_Relay6Energized, value)); },
                                           "PLC Boolean condition to energize the relay 6", "(" + eval_Relay6Energized.Expression + ")");

             new ElementConfig(TableConfig, 0x7F, "Digital Output Relay 7 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None,
                                           () => { return eval_Relay7Energized.Expression; },
                                           (value) => { return (myEquipmentLink.PrepareExpressionEval(ref eval_Relay7Energized, value)); },
                                           "PLC Boolean condition to energize the relay 7", "(" + eval_Relay7Energized.Expression + ")");

             new ElementConfig(TableConfig, 0x80, "Digital Output Relay 8 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None,
                                           () => { return eval_Relay8Energized.Expression; },
                                           (value) => { return (myEquipmentLink.PrepareExpressionEval(ref eval_Relay8Energized, value)); },
                                           "PLC Boolean condition to energize the relay 8", "(" + eval_Relay8Energized.Expression + ")");

             new ElementConfig(TableConfig, 0x81, "Digital Output Relay 9 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None,
                                           () => { return eval_Relay9Energized.Expression; },
                                           (value) => { return (myEquipmentLink.PrepareExpressionEval(ref eval_Relay9Energized, value)); },
                                           "PLC Boolean condition to energize the relay 9", "(" + eval_Relay9Energized.Expression + ")");

             // Relay 10 at 0x82 closes the relay block and drives bit 0x200.
             new ElementConfig(TableConfig, 0x82, "Digital Output Relay 10 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None,
                                           () => { return eval_Relay10Energized.Expression; },
                                           (value) => { return (myEquipmentLink.PrepareExpressionEval(ref eval_Relay10Energized, value)); },
                                           "PLC Boolean condition to energize the relay 10", "(" + eval_Relay10Energized.Expression + ")");
        }


        /// <summary>
        /// Adds no control rows. The relays are driven only through the expressions evaluated in
        /// RefreshSlow.
        /// </summary>
        public override void AddToControlTable(List<ElementControl> TableControl)
        {
        }

    }

    /////// END OF CLASS
}
