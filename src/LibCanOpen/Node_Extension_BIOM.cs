/*
 * Adapts a CANopen extension node with twelve digital inputs, four relay outputs and two
 * temperature readings to the monitoring framework. The constructor creates the object dictionary
 * entries and the relay expressions. The DigInput properties decode bits of the OD_gpi word, and
 * twelve alarms compare each input with its configured normally-closed flag. RefreshSlow turns the
 * four relay expressions into a bitmask, hands it with OD_gpo to the equipment link, then writes
 * the heartbeat entry. The Add* methods fill caller-supplied tables, and AddToAlarmTable must run
 * before AddToConfigTable because the config entries read the alarm objects' names straight away.
 */
using System.Collections.Generic;
using System;
using Minenor.LibElements;
using Minenor.ExpressionEvaluation;
using Minenor.LibCanOpen;

namespace Minenor.LibCanOpen
{
  /// <summary>
  /// Node class chosen for a node whose SW_Info passes Node_IsOfMyType; it owns its OD entries and
  /// the alarm objects it registers.
  /// </summary>
  public class Node_Extension_BIOM : Minenor.LibCanOpen.CanOpenNode
  {
    // two specific OD local entries 
    public Minenor.LibCanOpen.ODEnt_UInt OD_gpi;
    /// <summary>
    /// Output word whose low four bits carry the relay states computed in RefreshSlow (relay 1 in
    /// bit 0 to relay 4 in bit 3); it is never read back in this class.
    /// </summary>
    public Minenor.LibCanOpen.ODEnt_UInt OD_gpo;

    // minenor heartbeat indication as standard OD entry
    public Minenor.LibCanOpen.ODEnt_UInt CO_HeartBeatMinenor;

    // analog inputs are read via standard mapped OD entries, but should be renamed here in the node specific
    public Minenor.LibCanOpen.ODEnt_Float OD_TEMP_1;
    /// <summary>
    /// Shares OD index 0x2001 with OD_TEMP_1 and differs only by subindex 2; both are shown in the
    /// data table with one decimal.
    /// </summary>
    public Minenor.LibCanOpen.ODEnt_Float OD_TEMP_2;


    // relay is energized condition
    public ExpressionEval eval_Relay1Energized;
    /// <summary>
    /// Each relay expression starts as "False" in the constructor, so until configured its relay
    /// bit stays 0; the config setters may replace the object through a ref parameter, so other
    /// code should not cache these references.
    /// </summary>
    public ExpressionEval eval_Relay2Energized;
    public ExpressionEval eval_Relay3Energized;
    public ExpressionEval eval_Relay4Energized;


    // normally closed for digital inputs
    bool Digin1_NormallyClosed = true;
    /// <summary>
    /// All twelve flags default to true, so with no configuration an input alarms when its bit
    /// reads false; only the config setters change them, and the alarm lambdas read them live on
    /// each evaluation.
    /// </summary>
    bool Digin2_NormallyClosed = true;
    bool Digin3_NormallyClosed = true;
    bool Digin4_NormallyClosed = true;
    bool Digin5_NormallyClosed = true;
    bool Digin6_NormallyClosed = true;
    bool Digin7_NormallyClosed = true;
    bool Digin8_NormallyClosed = true;
    bool Digin9_NormallyClosed = true;
    bool Digin10_NormallyClosed = true;
    bool Digin11_NormallyClosed = true;
    bool Digin12_NormallyClosed = true;
    
    // alarms managed at this node level
    ElementAlarm EA_GInput1;
    /// <summary>
    /// These alarm fields stay null until AddToAlarmTable runs; AddToConfigTable reads their name
    /// property immediately while building its entries.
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



    /// <summary>
    /// Identifies this node type by a prefix match on the software info string; StartsWith(string)
    /// with no comparison argument compares using the current culture.
    /// </summary>
    public static bool Node_IsOfMyType(CanOpenNode anode)
    {
      return (anode.SW_Info.StartsWith("SOFT 000037"));
    }

    /// <summary>
    /// DigInput1 to DigInput12 each mask one bit of OD_gpi.value, input N using 2^(N-1), and pass
    /// the result to SomeFunctions.byteToBool; for example, a value of 5 (bits 0 and 2) makes
    /// inputs 1 and 3 true and all others false.
    /// </summary>
    public bool DigInput1
    {
      get { return (SomeFunctions.byteToBool(OD_gpi.value & 1)); }
    }

    public bool DigInput2
    {
      get { return (SomeFunctions.byteToBool(OD_gpi.value & 2)); }
    }

    public bool DigInput3
    {
      get { return (SomeFunctions.byteToBool(OD_gpi.value & 4)); }
    }

    public bool DigInput4
    {
      get { return (SomeFunctions.byteToBool(OD_gpi.value & 8)); }
    }
    public bool DigInput5
    {
      get { return (SomeFunctions.byteToBool(OD_gpi.value & 16)); }
    }

    public bool DigInput6
    {
      get { return (SomeFunctions.byteToBool(OD_gpi.value & 32)); }
    }

    public bool DigInput7
    {
      get { return (SomeFunctions.byteToBool(OD_gpi.value & 64)); }
    }

    public bool DigInput8
    {
      get { return (SomeFunctions.byteToBool(OD_gpi.value & 128)); }
    }

    /// <summary>
    /// From this input on the masks lie above the low byte (256, 512, 1024, 2048), so inputs 9 to
    /// 12 depend on the upper bits of the OD_gpi value.
    /// </summary>
    public bool DigInput9
    {
      get { return (SomeFunctions.byteToBool(OD_gpi.value & 256)); }
    }
    public bool DigInput10
    {
      get { return (SomeFunctions.byteToBool(OD_gpi.value & 512)); }
    }

    public bool DigInput11
    {
      get { return (SomeFunctions.byteToBool(OD_gpi.value & 1024)); }
    }

    public bool DigInput12
    {
      get { return (SomeFunctions.byteToBool(OD_gpi.value & 2048)); }
    }



    /// <summary>
    /// The third base-constructor argument is passed as true; the node creates its OD entries and
    /// default relay expressions here, before any table registration.
    /// </summary>
    public Node_Extension_BIOM(MinenorMonitoringGlobals _minenorMonitoringGlobals, uint aNodeID)
      : base(_minenorMonitoringGlobals, aNodeID,true)
    {
      // Marks the node as an extension type for code elsewhere that branches on myCanOpenNodeType.
      myCanOpenNodeType = CanOpenNodeType.Extensions;

      // Set before the OD entries below are built; nothing between here and the end of the
      // constructor reads the flag.
      NodeFullyCreated = true;

      // preinit
      eval_Relay1Energized = new ExpressionEval("False", minenorMonitoringGlobals);
      // Every relay expression gets the same "False" default, so RefreshSlow produces a GPO value
      // of 0 until conditions are configured.
      eval_Relay2Energized = new ExpressionEval("False", minenorMonitoringGlobals);
      eval_Relay3Energized = new ExpressionEval("False", minenorMonitoringGlobals);
      eval_Relay4Energized = new ExpressionEval("False", minenorMonitoringGlobals);

      // OD entries are create in all cases
      OD_gpi = new ODEnt_UInt(this, 0x2005, 1, 2, 2000, SomeDelegates.OD_UIntDelegate_Nothing);
      // The output word uses OD index 0x2006 subindex 1 and the input word (line above) uses
      // 0x2005 subindex 1; both use the no-op delegate, so their raw unsigned values are kept as
      // is.
      OD_gpo = new ODEnt_UInt(this, 0x2006, 1, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
      // Heartbeat entry at index 0x2041 subindex 2, which RefreshSlow writes with 1 on every call.
      CO_HeartBeatMinenor = new ODEnt_UInt(this, 0x2041, 2, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);


      // Both temperatures come from index 0x2001 (subindex 1 here, 2 next) and go through
      // FloatFromSINT16_DivBy10 before AddToDataTable reads them.
      OD_TEMP_1 = new ODEnt_Float(this, 0x2001, 1, 1, 5000, SomeDelegates.FloatFromSINT16_DivBy10);
      // Same conversion and parameters as OD_TEMP_1; only the subindex differs.
      OD_TEMP_2 = new ODEnt_Float(this, 0x2001, 2, 1, 5000, SomeDelegates.FloatFromSINT16_DivBy10);

    }



    /// <summary>
    /// Periodic step: builds the relay bitmask from the four expressions, lets the equipment link
    /// decide whether OD_gpo needs updating, and then always writes the heartbeat.
    /// </summary>
    public override void RefreshSlow()
    {
      // Starts at 0 so any relay whose condition is false leaves its bit clear.
      uint GPO_value = 0;
      try
      {
        // Each true condition adds its bit: relays 1 and 3 energized give 1 + 4 = 5, and all four
        // give 15.
        if (myEquipmentLink.GetBoolFromEval(ref eval_Relay1Energized)) GPO_value += 1;
        if (myEquipmentLink.GetBoolFromEval(ref eval_Relay2Energized)) GPO_value += 2;
        if (myEquipmentLink.GetBoolFromEval(ref eval_Relay3Energized)) GPO_value += 4;
        if (myEquipmentLink.GetBoolFromEval(ref eval_Relay4Energized)) GPO_value += 8;


        // Reached only if all four evaluations returned without throwing; an exception in any of
        // them skips this call for the cycle and leaves the later relays unevaluated.
        myEquipmentLink.CheckAndUpdateIfNecessary(GPO_value, OD_gpo);
      }
      catch (Exception)
      {
      }

      // Sits outside the try block, so the heartbeat is written even when relay evaluation or the
      // output update throws.
      CO_HeartBeatMinenor.Write(1);
    }


    /// <summary>
    /// This node adds no entries of its own to the description table and relies on the shared
    /// standard set.
    /// </summary>
    public override void AddToDescriptionTable(List<ElementDescription> TableDescription)
    {
      AddDaltaliaStandardDescriptionTable(TableDescription);
    }

    /// <summary>
    /// Creates twelve warning-severity alarms with ids 71 to 82, one per digital input. Each
    /// alarm's condition is true when the live input differs from its normally-closed flag. With
    /// the default flag true, a bit reading 0 raises the alarm; setting the flag to false reverses
    /// this, so a bit reading 1 raises it.
    /// </summary>
    public override void AddToAlarmTable(List<ElementAlarm> TableAlarm)
    {
      // stored alarms
      EA_GInput1 = new ElementAlarm(TableAlarm, 71, "General Input 1", SomeEnum.severity_type.warning, 0
      , () => { return (DigInput1 != Digin1_NormallyClosed); }
      ,
      "Alarm related to digital input 1");

      // Same pattern as input 1; the alarm id rises by one per input, so input N uses id 70 + N.
      EA_GInput2 = new ElementAlarm(TableAlarm, 72, "General Input 2", SomeEnum.severity_type.warning, 0
      , () => { return (DigInput2 != Digin2_NormallyClosed); }
      ,
      "Alarm related to digital input 2");

      EA_GInput3 = new ElementAlarm(TableAlarm, 73, "General Input 3", SomeEnum.severity_type.warning, 0
      , () => { return (DigInput3 != Digin3_NormallyClosed); }
      ,
      "Alarm related to digital input 3");

      EA_GInput4 = new ElementAlarm(TableAlarm, 74, "General Input 4", SomeEnum.severity_type.warning, 0
      , () => { return (DigInput4 != Digin4_NormallyClosed); }
      ,
      "Alarm related to digital input 4");

      EA_GInput5 = new ElementAlarm(TableAlarm, 75, "General Input 5", SomeEnum.severity_type.warning, 0
      , () => { return (DigInput5 != Digin5_NormallyClosed); }
      ,
      "Alarm related to digital input 5");

      EA_GInput6 = new ElementAlarm(TableAlarm, 76, "General Input 6", SomeEnum.severity_type.warning, 0
      , () => { return (DigInput6 != Digin6_NormallyClosed); }
      ,
      "Alarm related to digital input 6");

      EA_GInput7 = new ElementAlarm(TableAlarm, 77, "General Input 7", SomeEnum.severity_type.warning, 0
      , () => { return (DigInput7 != Digin7_NormallyClosed); }
      ,
      "Alarm related to digital input 7");

      EA_GInput8 = new ElementAlarm(TableAlarm, 78, "General Input 8", SomeEnum.severity_type.warning, 0
      , () => { return (DigInput8 != Digin8_NormallyClosed); }
      ,
      "Alarm related to digital input 8");

      EA_GInput9 = new ElementAlarm(TableAlarm, 79, "General Input 9", SomeEnum.severity_type.warning, 0
      , () => { return (DigInput9 != Digin9_NormallyClosed); }
      ,
      "Alarm related to digital input 9");

      EA_GInput10 = new ElementAlarm(TableAlarm, 80, "General Input 10", SomeEnum.severity_type.warning, 0
      , () => { return (DigInput10 != Digin10_NormallyClosed); }
      ,
      "Alarm related to digital input 10");

      EA_GInput11 = new ElementAlarm(TableAlarm, 81, "General Input 11", SomeEnum.severity_type.warning, 0
      , () => { return (DigInput11 != Digin11_NormallyClosed); }
      ,
      "Alarm related to digital input 11");

      EA_GInput12 = new ElementAlarm(TableAlarm, 82, "General Input 12", SomeEnum.severity_type.warning, 0
      , () => { return (DigInput12 != Digin12_NormallyClosed); }
      ,
      "Alarm related to digital input 12");

    }



    /// <summary>
    /// Publishes the two temperatures as data ids 1 and 2: one lambda gives the text form, the
    /// other the raw float.
    /// </summary>
    public override void AddToDataTable(List<ElementData> TableData)
    {
      // "F1" keeps one decimal with MinenorStaticVars.theNumberFormat, so 23.46 displays as 23.5
      // with that format's decimal separator, while the second lambda returns the unrounded value.
      new ElementData(
      TableData, minenorMonitoringGlobals.elementDataRecords, 1
      , "Temperature 1", "Sensors", "", SomeEnum.Unit.DegreeCelcius ,
      () => { return (OD_TEMP_1.value.ToString("F1", MinenorStaticVars.theNumberFormat)); }
      , () => { return(OD_TEMP_1.value); }, true
      , "The temperature 1");



      // Mirrors Temperature 1 for OD_TEMP_2 with data id 2.
      new ElementData(
      TableData, minenorMonitoringGlobals.elementDataRecords, 2
      , "Temperature 2", "Sensors", "", SomeEnum.Unit.DegreeCelcius ,
      () => { return (OD_TEMP_2.value.ToString("F1", MinenorStaticVars.theNumberFormat)); }
      , () => { return(OD_TEMP_2.value); }, true
      , "The temperature 2");


    }




    /// <summary>
    /// Registers a name entry and a normally-closed entry for each input, then one condition entry
    /// per relay. Precondition: AddToAlarmTable must already have run on this instance, since
    /// EA_GInputN.name is read as an argument at once and would be null before that.
    /// </summary>
    public override void AddToConfigTable(List<ElementConfig> TableConfig)
    {
      // Config ids start at 71 and rise by one per entry; twelve inputs with two entries each use
      // 71 to 94.
      int ECI_Index = 71;
      ElementConfig TheElementConfig;

      #region input normally closed
      // The getter and setter work on the alarm object's name, so renaming an input here renames
      // its alarm.
      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 1 Name", "Digital Inputs", "", SomeEnum.Unit.None,
        () => { return (EA_GInput1.name); }
         , (string value) => { EA_GInput1.name = value; return (SomeEnum.SetValueCode.OK); },
        "The name of the digital input 1", EA_GInput1.name);


      // The setter passes the field by ref to TryParseAndWriteBoolean, which decides whether the
      // flag changes; the last argument is built from the flag's value at registration time.
      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 1 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin1_NormallyClosed.ToString(); }
      , (string value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin1_NormallyClosed); return (SomeEnum.SetValueCode.OK); }, SomeEnum.EC_Type.boolean,
       "True/False value defining if the digital input 1 in normally closed. If this digital input is not in this default state, the related alarm is set.",
       SomeFunctions.TrueFalseRange(Digin1_NormallyClosed));


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 2 Name", "Digital Inputs", "", SomeEnum.Unit.None,
        () => { return (EA_GInput2.name); }
         , (string value) => { EA_GInput2.name = value; return (SomeEnum.SetValueCode.OK); },
        "The name of the digital input 2", EA_GInput2.name);


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 2 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin2_NormallyClosed.ToString(); }
      , (string value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin2_NormallyClosed); return (SomeEnum.SetValueCode.OK); }, SomeEnum.EC_Type.boolean,
       "True/False value defining if the digital input 2 in normally closed. If this digital input is not in this default state, the related alarm is set.",
       SomeFunctions.TrueFalseRange(Digin2_NormallyClosed));


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 3 Name", "Digital Inputs", "", SomeEnum.Unit.None,
        () => { return (EA_GInput3.name); }
         , (string value) => { EA_GInput3.name = value; return (SomeEnum.SetValueCode.OK); },
        "The name of the digital input 3", EA_GInput3.name);


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 3 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin3_NormallyClosed.ToString(); }
      , (string value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin3_NormallyClosed); return (SomeEnum.SetValueCode.OK); }, SomeEnum.EC_Type.boolean,
       "True/False value defining if the digital input 3 in normally closed. If this digital input is not in this default state, the related alarm is set.",
       SomeFunctions.TrueFalseRange(Digin3_NormallyClosed));


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 4 Name", "Digital Inputs", "", SomeEnum.Unit.None,
        () => { return (EA_GInput4.name); }
         , (string value) => { EA_GInput4.name = value; return (SomeEnum.SetValueCode.OK); },
        "The name of the digital input 4", EA_GInput4.name);


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 4 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin4_NormallyClosed.ToString(); }
      , (string value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin4_NormallyClosed); return (SomeEnum.SetValueCode.OK); }, SomeEnum.EC_Type.boolean,
       "True/False value defining if the digital input 4 in normally closed. If this digital input is not in this default state, the related alarm is set.",
       SomeFunctions.TrueFalseRange(Digin4_NormallyClosed));

      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 5 Name", "Digital Inputs", "", SomeEnum.Unit.None,
        () => { return (EA_GInput5.name); }
         , (string value) => { EA_GInput5.name = value; return (SomeEnum.SetValueCode.OK); },
        "The name of the digital input 5", EA_GInput5.name);


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 5 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin5_NormallyClosed.ToString(); }
      , (string value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin5_NormallyClosed); return (SomeEnum.SetValueCode.OK); }, SomeEnum.EC_Type.boolean,
       "True/False value defining if the digital input 5 in normally closed. If this digital input is not in this default state, the related alarm is set.",
       SomeFunctions.TrueFalseRange(Digin5_NormallyClosed));


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 6 Name", "Digital Inputs", "", SomeEnum.Unit.None,
       () => { return (EA_GInput6.name); }
        , (string value) => { EA_GInput6.name = value; return (SomeEnum.SetValueCode.OK); },
       "The name of the digital input 6", EA_GInput6.name);


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 6 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin6_NormallyClosed.ToString(); }
      , (string value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin6_NormallyClosed); return (SomeEnum.SetValueCode.OK); }, SomeEnum.EC_Type.boolean,
       "True/False value defining if the digital input 6 in normally closed. If this digital input is not in this default state, the related alarm is set.",
       SomeFunctions.TrueFalseRange(Digin6_NormallyClosed));


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 7 Name", "Digital Inputs", "", SomeEnum.Unit.None,
       () => { return (EA_GInput7.name); }
        , (string value) => { EA_GInput7.name = value; return (SomeEnum.SetValueCode.OK); },
       "The name of the digital input 7", "Digital Input 7 Name");


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 7 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin7_NormallyClosed.ToString(); }
      , (string value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin7_NormallyClosed); return (SomeEnum.SetValueCode.OK); }, SomeEnum.EC_Type.boolean,
       "True/False value defining if the digital input 7 in normally closed. If this digital input is not in this default state, the related alarm is set.",
       SomeFunctions.TrueFalseRange(Digin7_NormallyClosed));

      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 8 Name", "Digital Inputs", "", SomeEnum.Unit.None,
        () => { return (EA_GInput8.name); }
         , (string value) => { EA_GInput8.name = value; return (SomeEnum.SetValueCode.OK); },
        "The name of the digital input 8", EA_GInput8.name);


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 8 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin8_NormallyClosed.ToString(); }
      , (string value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin8_NormallyClosed); return (SomeEnum.SetValueCode.OK); }, SomeEnum.EC_Type.boolean,
       "True/False value defining if the digital input 8 in normally closed. If this digital input is not in this default state, the related alarm is set.",
       SomeFunctions.TrueFalseRange(Digin8_NormallyClosed));


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 9 Name", "Digital Inputs", "", SomeEnum.Unit.None,
        () => { return (EA_GInput9.name); }
         , (string value) => { EA_GInput9.name = value; return (SomeEnum.SetValueCode.OK); },
        "The name of the digital input 9", EA_GInput9.name);


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 9 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin9_NormallyClosed.ToString(); }
      , (string value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin9_NormallyClosed); return (SomeEnum.SetValueCode.OK); }, SomeEnum.EC_Type.boolean,
       "True/False value defining if the digital input 9 in normally closed. If this digital input is not in this default state, the related alarm is set.",
       SomeFunctions.TrueFalseRange(Digin9_NormallyClosed));


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 10 Name", "Digital Inputs", "", SomeEnum.Unit.None,
        () => { return (EA_GInput10.name); }
         , (string value) => { EA_GInput10.name = value; return (SomeEnum.SetValueCode.OK); },
        "The name of the digital input 10", EA_GInput10.name);


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 10 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin10_NormallyClosed.ToString(); }
      , (string value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin10_NormallyClosed); return (SomeEnum.SetValueCode.OK); }, SomeEnum.EC_Type.boolean,
       "True/False value defining if the digital input 10 in normally closed. If this digital input is not in this default state, the related alarm is set.",
       SomeFunctions.TrueFalseRange(Digin10_NormallyClosed));


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 11 Name", "Digital Inputs", "", SomeEnum.Unit.None,
        () => { return (EA_GInput11.name); }
         , (string value) => { EA_GInput11.name = value; return (SomeEnum.SetValueCode.OK); },
        "The name of the digital input 11", EA_GInput11.name);


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 11 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin11_NormallyClosed.ToString(); }
      , (string value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin11_NormallyClosed); return (SomeEnum.SetValueCode.OK); }, SomeEnum.EC_Type.boolean,
       "True/False value defining if the digital input 11 in normally closed. If this digital input is not in this default state, the related alarm is set.",
       SomeFunctions.TrueFalseRange(Digin11_NormallyClosed));

      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 12 Name", "Digital Inputs", "", SomeEnum.Unit.None,
        () => { return (EA_GInput12.name); }
         , (string value) => { EA_GInput12.name = value; return (SomeEnum.SetValueCode.OK); },
        "The name of the digital input 12", EA_GInput12.name);


      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Input 12 Normally Closed", "Digital Inputs", "", SomeEnum.Unit.None, () => { return Digin12_NormallyClosed.ToString(); }
      , (string value) => { SomeFunctions.TryParseAndWriteBoolean(value, ref Digin12_NormallyClosed); return (SomeEnum.SetValueCode.OK); }, SomeEnum.EC_Type.boolean,
       "True/False value defining if the digital input 12 in normally closed. If this digital input is not in this default state, the related alarm is set.",
       SomeFunctions.TrueFalseRange(Digin12_NormallyClosed));

      #endregion

      #region relay equations
      // Relay conditions get their own id block, 121 to 124, apart from the input entries that end
      // at 94.
      ECI_Index = 121;

      // The getter shows the current expression text, and the setter lets PrepareExpressionEval
      // rebuild the eval via ref and passes its result code back. The last argument wraps the
      // current text in parentheses, so the default "False" becomes "(False)".
      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Output Relay 1 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None
        , () => { return (eval_Relay1Energized.Expression); }
        , (string value) => { return (myEquipmentLink.PrepareExpressionEval(ref eval_Relay1Energized, value)); }
        , "PLC Boolean condition to energize the relay 1"
        , "(" + eval_Relay1Energized.Expression + ")");

      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Output Relay 2 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None
        , () => { return (eval_Relay2Energized.Expression); }
        , (string value) => { return (myEquipmentLink.PrepareExpressionEval(ref eval_Relay2Energized, value)); }
        , "PLC Boolean condition to energize the relay 2"
        , "(" + eval_Relay2Energized.Expression + ")");

      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Output Relay 3 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None
        , () => { return (eval_Relay3Energized.Expression); }
        , (string value) => { return (myEquipmentLink.PrepareExpressionEval(ref eval_Relay3Energized, value)); }
        , "PLC Boolean condition to energize the relay 3"
        , "(" + eval_Relay3Energized.Expression + ")");

      TheElementConfig = new ElementConfig(TableConfig, ECI_Index++, "Digital Output Relay 4 Energized Boolan Condition", "Digital Outputs", "", SomeEnum.Unit.None
        , () => { return (eval_Relay4Energized.Expression); }
        , (string value) => { return (myEquipmentLink.PrepareExpressionEval(ref eval_Relay4Energized, value)); }
        , "PLC Boolean condition to energize the relay 4"
        , "(" + eval_Relay4Energized.Expression + ")");

      #endregion
    }



    /// <summary>
    /// Adds no control entries; this node exposes no direct controls.
    /// </summary>
    public override void AddToControlTable(List<ElementControl> TableControl)
    {
    }

  }
}
