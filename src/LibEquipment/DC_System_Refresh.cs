/*
 * Runs the slow periodic refresh of a DC power system that is monitored over CANopen. A master MCU
 * node, found by node id 100 plus the system id, must be present before anything else runs. Its
 * optional slave MCUs, one per extra rack, are then refreshed. Each call discovers rectifiers and
 * removes them from the system, and copies measurements and alarm counts from the boards into the
 * system's fields. It then derives output, battery and load figures. Last, it writes relay
 * vectors, LVD commands, rectifier remote-off masks and configuration values back to the master
 * and slave boards.
 */
namespace Minenor.LibEquipment
{
  using System;
  using System.Collections.Generic;

  using Minenor.LibCanOpen;
  using Minenor.LibElements;
  using Minenor.LibModels;
  using Minenor.LibTime;
  //Monitored equipment
  //
  public partial class DC_System : Equipment
  {
    #region Callback methods...

    /// <summary>
    /// Called repeatedly. The first call that sees a usable master node also loads configuration,
    /// tables, events and data records. Every later call assumes that state exists. When the master
    /// node disappears, the method clears presence and returns early until the node is found again.
    /// </summary>
    public override void RefreshSlow()
    {
      // 1/ Check dynamic topology Inputs
      //
      if (myNodeMCUMaster == null)
      {
        // The master MCU of this system is looked up by CANopen node id 100 + id, so system 1 uses
        // node 101 and system 2 uses node 102.
        if (minenorMonitoringGlobals.cANOpen.DicoNodeMCU.ContainsKey(100 + this.id))
        {
          Node_MCU presm = minenorMonitoringGlobals.cANOpen.DicoNodeMCU[100 + this.id];
          // The node is accepted only once its digital inputs are valid. Its soft-specific ID must
          // also be either valid or answered with a non-zero SDO abort code, so a board that
          // rejects that read is still accepted.
          if ((presm.CO_DigitalInputs.valid)
            && ((presm.CO_Conf_SoftSpecificID.valid)
            || (presm.CO_Conf_SoftSpecificID.SDO_AbortErrorCode != 0)))
          {
            myNodeMCUMaster = presm;
            Present = true;
            // These initialisation steps run only on the transition to present, because
            // myNodeMCUMaster is non-null on later calls. They must run in this order:
            // configuration first, then the rectifier node id range, then tables and XML files.
            // The "DC System Started" event is added last.
            InitConfig();

            // Rack-relative rectifier node range. With NumberRect_Max_ByRack = 8 and id = 2,
            // first_rect_node_id = 9 and last_rect_node_id = 16. It uses the per-rack maximum held
            // at this moment, which is refreshed from the board only later in each call.
            first_rect_node_id = 1 + NumberRect_Max_ByRack * (id - 1);
            last_rect_node_id = NumberRect_Max_ByRack * id;

            InitTableAll();
            LoadMyXMLFileConfig();
            LoadMyFileXMLEvents();
            LoadMyFileXMLDataRecords();
            AddEvent(new ElementEvent(GetUniqueEventID(), "DC System Started", SomeEnum.severity_type.major, SomeEnum.EventType.cold_start));
          }
        }
      }
      else
      {
        // A known master is dropped only when its node has left the CANopen dictionary. Invalid
        // readings alone do not drop it. Configuration is not reloaded until it reappears.
        if (!minenorMonitoringGlobals.cANOpen.DicoNodeMCU.ContainsKey(100 + this.id))
        {
          myNodeMCUMaster = null;
          Present = false;
        }
      }

      // Everything below dereferences myNodeMCUMaster, so the method stops here while no master is
      // known.
      if (myNodeMCUMaster == null)
        return;

      // 2/ Check dynamic topology rects
      //
      this.RefreshMCUSlaveList();

      // 3/ Read Values
      //
      this.myNodeMCUMaster.CO_HeartBeatMinenor.Write(1);

      // A heartbeat is sent to every non-null slave MCU. A failed write is only logged, and the
      // loop goes on with the other slaves.
      foreach (Node_MCU pres in myNodesMCUSlave)
      {
        if (pres != null)
        {
          bool commok = false;
          commok = pres.CO_HeartBeatMinenor.Write(1);
          if (!commok)
          {
            minenorMonitoringGlobals.debug.AddToList_Debug("Cannot send MCU slave heartbeat");
          }
        }
      }

      test_debug++;
      // 3.1 Determine number of rects, according to NumrectSynch
      //
      NumberOfRack_withMCU = (UInt32)((UInt32)myNodesMCUSlave.Count + 1);

      // For the MCU_3048M6 master the rectifier total comes from the node id range. For other
      // masters it is racks times rectifiers per rack, e.g. 3 racks × 8 = 24.
      if (MCUMasterType(LibModels.DaltaliaProducts.MCU_3048M6.Software12NC))
      {
        NumberRect_Max_Total = (last_rect_node_id - first_rect_node_id) + 1;
      }
      else
      {
        NumberRect_Max_Total = NumberOfRack_withMCU * NumberRect_Max_ByRack;
      }


      int nRackSlave;
      int id_in_rack;
      // Rectifier ids are global and 1-based. Each one maps to a rack and a 1-based position in
      // that rack. With 8 per rack, id 11 gives nRackSlave = 10 / 8 = 1 and id_in_rack = 11 − 8 =
      // 3, so it is read from slave 0 at position 3. Ids 1 to 8 stay on the master.
      foreach (UInt32 id in DicoOfRectifiers.Keys)
      {
        nRackSlave = (int)(id - 1) / (int)NumberRect_Max_ByRack;
        id_in_rack = (int)(id - (NumberRect_Max_ByRack * nRackSlave));
        Node_MCU pMCU = this.myNodeMCUMaster;
        if (nRackSlave > 0)
        {
          // If the rack number needs more slaves than are listed, no MCU can report this
          // rectifier.
          if (myNodesMCUSlave.Count >= nRackSlave)
          {
            pMCU = myNodesMCUSlave[nRackSlave - 1] as Node_MCU;
          }
          else
          {
            pMCU = null;
          }
        }

        // A rectifier with no reporting MCU is kept if it has its own CANopen node or is in the
        // declared list. Otherwise it is removed.
        if (pMCU == null)
        {
          if ((DicoOfRectifiers[id].myCanOpen != null) || (ListRectifierDeclared.Contains(id)))
          {
            continue;
          }
          RemoveSubEquipment(DicoOfRectifiers[id]);
          // The loop stops after a removal, so at most one rectifier is removed per call. Others
          // are handled on later calls.
          break;
        }
        // If the MCU no longer reports the rectifier at that position, the rectifier is removed
        // and the loop ends, as above.
        if (pMCU.RectIsPresent((int)id_in_rack) == false)
        {
          RemoveSubEquipment(DicoOfRectifiers[id]);
          break;
        }
        // The MCU's per-position status flags and output current are copied into the rectifier's
        // analog fields.
        DicoOfRectifiers[id].analog_DC_Fail = pMCU.RectIsDCFail((int)id_in_rack);
        DicoOfRectifiers[id].analog_PRESENT = pMCU.RectIsPresent((int)id_in_rack);
        DicoOfRectifiers[id].analog_OVT = pMCU.RectIsOVT((int)id_in_rack);
        DicoOfRectifiers[id].analog_REMOTEOFF = pMCU.RectIsRemoteOff((int)id_in_rack);
        DicoOfRectifiers[id].analog_AC_Fail = pMCU.RectIsACFail((int)id_in_rack);
        DicoOfRectifiers[id].analog_Current = pMCU.RectOutputCurrent((int)id_in_rack);
      }

      #region Rettification updating
      // 4/ Update Rectification information
      //
      UInt32 i;
      // Scans every MCU slot from 1 to racks × per-rack and adds a Rectifier for each present
      // position not yet in the dictionary. Slots above the first rack are read from the matching
      // slave. With 8 per rack, i = 17 gives slave number 2, read from myNodesMCUSlave[1] at
      // position 1.
      for (i = 1; i <= (NumberRect_Max_ByRack * NumberOfRack_withMCU); i++)
      {
        if (i > NumberRect_Max_ByRack)
        {
          int rectifier_slave_number = (int)((i - 1) / NumberRect_Max_ByRack);
          int rectifier_id_slave_number = (int)(i - NumberRect_Max_ByRack * rectifier_slave_number);

          if (myNodesMCUSlave[rectifier_slave_number - 1] != null
            && myNodesMCUSlave[rectifier_slave_number - 1].RectIsPresent(rectifier_id_slave_number)
            && !DicoOfRectifiers.ContainsKey(i))
          {

            AddSubEquipment(new Rectifier(this.minenorMonitoringGlobals, i, this.SNMP_relOID, myLevel + 1, this));
          }
        }
        else
        {
          // Slots 1 to NumberRect_Max_ByRack belong to the master's own rack and use i directly as
          // the position.
          if (myNodeMCUMaster.RectIsPresent((int)i) && !DicoOfRectifiers.ContainsKey(i))
          {
            AddSubEquipment(new Rectifier(this.minenorMonitoringGlobals, i, this.SNMP_relOID, myLevel + 1, this));
          }
        }
      }

      // Somes changes for Daltalia6
      UInt32 i2;
      if (MCUMasterType(LibModels.DaltaliaProducts.MCU_3048M6.Software12NC))
      {
        // For MCU_3048M6, offset i2 maps rectifier id i2 + 1 to CANopen node first_rect_node_id +
        // i2. With first = 9, id 1 is node 9.
        for (i2 = 0; i2 <= (last_rect_node_id - first_rect_node_id); i2++)
        {
          // A rectifier with its own CANopen node gets that node attached as myCanOpen. A declared
          // rectifier with no node is still added, with myCanOpen null.
          if (!DicoOfRectifiers.ContainsKey(i2 + 1) && minenorMonitoringGlobals.cANOpen.DicoNodeRectifiers.ContainsKey(first_rect_node_id + i2))
          {
            // Adding daltalia6 id on internal can bus
            AddSubEquipment(new Rectifier(this.minenorMonitoringGlobals, i2 + 1, this.SNMP_relOID, myLevel + 1, this));
            DicoOfRectifiers[i2 + 1].myCanOpen = minenorMonitoringGlobals.cANOpen.DicoNodeRectifiers[first_rect_node_id + i2];
          }
          else if (!DicoOfRectifiers.ContainsKey(i2 + 1) && ListRectifierDeclared.Contains(i2 + 1))
          {
            // Adding daltalia6 id on external can bus
            AddSubEquipment(new Rectifier(this.minenorMonitoringGlobals, i2 + 1, this.SNMP_relOID, myLevel + 1, this));
            DicoOfRectifiers[i2 + 1].myCanOpen = null;
          }
          else if (
            i2 + 1 > NumberRect_Max_ByRack * NumberOfRack_withMCU
            && DicoOfRectifiers.ContainsKey(i2 + 1)
            && !ListRectifierDeclared.Contains(i2 + 1)
            && !minenorMonitoringGlobals.cANOpen.DicoNodeRectifiers.ContainsKey(i2 + first_rect_node_id))
          {
            RemoveSubEquipment(DicoOfRectifiers[i2 + 1]);
            break;
          }
        }
      }
      #endregion

      // The LVD node is the first entry of ElectronicNodeIdList. It is bound once, when first
      // found, and stays bound until the list becomes empty, which also disables the predefined
      // battery configurations.
      if (ElectronicNodeIdList.Count > 0)
      {
        if (myNodeLVD == null)
        {
          if (minenorMonitoringGlobals.cANOpen.DicoNodeLVDs.ContainsKey(ElectronicNodeIdList[0]))
          {
            myNodeLVD = minenorMonitoringGlobals.cANOpen.DicoNodeLVDs[ElectronicNodeIdList[0]];
            the_battery_predefined_configurations.enabled = true;
          }
        }
      }
      else
      {
        myNodeLVD = null;
        the_battery_predefined_configurations.enabled = false;
      }
      if (myNodeLVD != null)
      {
        // Only configuration ids 0 to 2 are used. They index the predefined capacity and
        // charge-limit arrays, which then override the battery model. Any other value leaves the
        // model unchanged.
        int idBat = myNodeLVD.GetBatConfigId();
        if (idBat >= 0 && idBat <= 2)
        {
          the_battery_predefined_configurations.actual_lvd_requested_config = idBat;
          SysModel.MyConfig_Battery.Capacity = the_battery_predefined_configurations.batcapacity[idBat];
          SysModel.MyConfig_Battery.ICh_Lim1 = the_battery_predefined_configurations.imax[idBat];
        }
      }

      // 5/ Write Commands
      //

      if (myNodeMCUMaster.CO_DC_Mode.value != (UInt32)myDCMode)
      {
        // When the board reports mode value 2, the current time is stored as the start of the
        // discharge window used below.
        if (myNodeMCUMaster.CO_DC_Mode.value == 2)
        {
          BatteryTestStartTime = System.DateTime.Now;
        }
        else if (myDCMode == SomeEnum.DCMode.BATTERY_TEST)
        {

          try
          {
            ElementBatteryDischargingRecord batDischarge = new ElementBatteryDischargingRecord(ED_BatteryCurrent.theElementDataRecord
              , ED_BusVoltage.theElementDataRecord
              , ED_TempBat.theElementDataRecord
              , BatteryTestStartTime);

            PreviousBatTest_Discharged_Capacity = LastBatTest_Discharged_Capacity;
            PreviousBatTest_Discharged_Capacity_Ah = LastBatTest_Discharged_Capacity_Ah;
            PreviousBatTest_FinalVoltage = LastBatTest_FinalVoltage;

            LastBatTest_Discharged_Capacity_Ah = batDischarge.GetDischargedAh();
            // Discharged capacity as a percentage of the configured capacity. For example, 50 Ah
            // from a 200 Ah battery gives 25.
            LastBatTest_Discharged_Capacity = LastBatTest_Discharged_Capacity_Ah * 100f / (float)SysModel.MyConfig_Battery.Capacity;
            LastBatTest_FinalVoltage = batDischarge.GetFinalVoltage();

            batDischarge.SaveAsCSV(id);
          }
          catch (Exception exc)
          {
            // Any failure while building or saving the record is logged. The mode change below is
            // still stored and reported.
            minenorMonitoringGlobals.debug.AddToList_Exceptions(exc);
          }



        }

        // The stored mode follows the board, and a "DC Mode Changed" event is logged with its
        // text.
        myDCMode = (SomeEnum.DCMode)myNodeMCUMaster.CO_DC_Mode.value;
        AddEvent(new ElementEvent(GetUniqueEventID(), "DC Mode Changed : " + Minenor.LibElements.SomeEnum.DCModeToString(myDCMode), SomeEnum.severity_type.none));
      }

      myPreviousDCMode = (SomeEnum.DCMode)myNodeMCUMaster.CO_Previous_DC_Mode.value;
      _AlarmVector = myNodeMCUMaster.CO_AlarmStateVector.value;

      // The per-rack maximum is taken from the board only when valid. Most index arithmetic
      // earlier in this call used the previous value, so a change takes effect fully on the next
      // call.
      if (myNodeMCUMaster.CO_NumberRect_Max.valid)
      {
        NumberRect_Max_ByRack = myNodeMCUMaster.CO_NumberRect_Max.value;
      }

      // System totals start from the master's counters, and the counters of each non-null slave
      // are added to them.
      UInt32 _NumberRect_Present = myNodeMCUMaster.CO_NumberRect_Present.value;
      UInt32 _NumberRect_Absent = myNodeMCUMaster.CO_NumberRect_Absent.value;
      UInt32 _NumberRect_Active = myNodeMCUMaster.CO_NumberRect_Active.value;
      UInt32 _NumberRect_ACFail = myNodeMCUMaster.CO_NumberRect_ACFail.value;
      UInt32 _NumberRect_DCFail = myNodeMCUMaster.CO_NumberRect_DCFail.value;
      UInt32 _NumberRect_RemoteOff = myNodeMCUMaster.CO_NumberRect_RemoteOff.value;
      UInt32 _NumberRect_OVT = myNodeMCUMaster.CO_NumberRect_OVT.value;
      foreach (Node_MCU pres in myNodesMCUSlave)
      {
        if (pres != null)
        {
          _NumberRect_Present += pres.CO_NumberRect_Present.value;
          _NumberRect_Absent += pres.CO_NumberRect_Absent.value;
          _NumberRect_Active += pres.CO_NumberRect_Active.value;
          _NumberRect_ACFail += pres.CO_NumberRect_ACFail.value;
          _NumberRect_DCFail += pres.CO_NumberRect_DCFail.value;
          _NumberRect_RemoteOff += pres.CO_NumberRect_RemoteOff.value;
          _NumberRect_OVT += pres.CO_NumberRect_OVT.value;
        }
      }

      // For MCU_3048M6, rectifiers with ids beyond the MCU-managed slots are counted from their
      // own flags. The state priority is remote-off, then DC fail, then AC fail, otherwise active.
      // OVT is counted independently.
      if (MCUMasterType(LibModels.DaltaliaProducts.MCU_3048M6.Software12NC))
      {
        foreach (UInt32 id in DicoOfRectifiers.Keys)
        {
          if (id > (this.NumberOfRack_withMCU * this.NumberRect_Max_ByRack))
          {
            if (DicoOfRectifiers[id].Present)
            {
              _NumberRect_Present++;
              if (DicoOfRectifiers[id].REMOTE_OFF)
              {
                _NumberRect_RemoteOff++;
              }
              else if (DicoOfRectifiers[id].DC_FAIL)
              {
                _NumberRect_DCFail++;
              }
              else if (DicoOfRectifiers[id].AC_FAIL)
              {
                _NumberRect_ACFail++;
              }
              else
              {
                _NumberRect_Active++;
              }

              if (DicoOfRectifiers[id].OVT)
              {
                _NumberRect_OVT++;
              }
            }
          }
        }
      }

      // The previous present and active counts are kept before overwriting, so a change between
      // calls can be seen.
      NumberRect_Present_Previous = NumberRect_Present;

      NumberRect_Present = _NumberRect_Present;
      NumberRect_Absent = _NumberRect_Absent;

      NumberRect_Active_Previous = NumberRect_Active;
      NumberRect_Active = _NumberRect_Active;

      NumberRect_ACFail = _NumberRect_ACFail;

      // Remote-off units are subtracted from the DC-fail count, which is clamped at zero so the
      // unsigned subtraction cannot wrap. DCFail 3 and RemoteOff 1 give 2. RemoteOff 4 and DCFail
      // 2 give 0.
      if (_NumberRect_RemoteOff > _NumberRect_DCFail)
        NumberRect_DCFail = 0;
      else
        NumberRect_DCFail = _NumberRect_DCFail - _NumberRect_RemoteOff;

      NumberRect_RemoteOff = _NumberRect_RemoteOff;
      NumberRect_OVT = _NumberRect_OVT;


      MinutesSinceLastACFailBegin = myNodeMCUMaster.CO_MinutesSinceLastACFailBegin.value;
      MinutesSinceLastACFailEnd = myNodeMCUMaster.CO_MinutesSinceLastACFailEnd.value;
      BatteryChargeCapacity = myNodeMCUMaster.CO_BatteryChargeCapacity.value;
      CalculatedMinutesAutonomy = myNodeMCUMaster.CO_CalculatedMinutesAutonomy.value;

      myBatteryTestState = (SomeEnum.BatteryTestState)myNodeMCUMaster.CO_BatteryTestState.value;
      myPreviousBatteryTestState = (SomeEnum.BatteryTestState)myNodeMCUMaster.CO_BatteryPreviousTestState.value;

      MinutesSinceLastBatteryTest = myNodeMCUMaster.CO_MinutesSinceLastBatteryTest.value;

      ActualBatteryCurrentIntegrationAs = myNodeMCUMaster.CO_ActualBatteryCurrentIntegrationAs.value;
      // Converts ampere-seconds to ampere-hours. For example, 7200 As gives 2 Ah.
      ActualBatteryCurrentIntegrationAh = ActualBatteryCurrentIntegrationAs / 3600f;

      this.the_output.voltage = myNodeMCUMaster.CO_Vbus.value;
      this.the_battery.currentString1 = myNodeMCUMaster.CO_Ibat.value;

      // For MCU_3048M6, battery strings 2 and 3 are measured by slave 0 and slave 1. A reading is
      // used only if the battery has that many strings and the value is valid. Each slave also
      // gets its shunt rating from the battery model. Other masters have a single string.
      if (MCUMasterType(LibModels.DaltaliaProducts.MCU_3048M6.Software12NC))
      {
        if (myNodesMCUSlave.Count > 0)
        {
          if (this.the_battery.NumberOfString > 1 && myNodesMCUSlave[0].CO_Ibat.valid)
          {
            this.the_battery.currentString2 = myNodesMCUSlave[0].CO_Ibat.value;
            CheckAndUpdateIfNecessary(SysModel.MyConfig_Battery.Shunt2RatingAt60mV, myNodesMCUSlave[0].CO_Conf_ConfShuntCurrentMax1);
          }
          else
            this.the_battery.currentString2 = 0;
        }
        if (myNodesMCUSlave.Count > 1)
        {
          if (this.the_battery.NumberOfString > 2 && myNodesMCUSlave[1].CO_Ibat.valid)
          {
            this.the_battery.currentString3 = myNodesMCUSlave[1].CO_Ibat.value;
            CheckAndUpdateIfNecessary(SysModel.MyConfig_Battery.Shunt3RatingAt60mV, myNodesMCUSlave[1].CO_Conf_ConfShuntCurrentMax1);
          }
          else
            this.the_battery.currentString3 = 0;
        }
      }
      else
      {
        the_battery.currentString2 = 0;
        the_battery.currentString3 = 0;
      }
      // Total battery current is the sum of all three strings, with unused strings at 0.
      this.the_battery.current = this.the_battery.currentString1 + this.the_battery.currentString2 + this.the_battery.currentString3;

      this.the_battery.temperature = myNodeMCUMaster.CO_Temp_Bat.value;

      VSense_1 = myNodeMCUMaster.CO_VBat1.value;
      VSense_2 = myNodeMCUMaster.CO_VBat2.value;
      VSense_3 = myNodeMCUMaster.CO_VBat3.value;
      // The energy meter value is the pulse count on digital counter 4 divided by pulses per kWh.
      EnergyMeter_Value = (float)(myNodeMCUMaster.CO_CounterDig4.value) / EnergyMeter_PulsePerkWh;

      bool phase1Ok = false;
      bool phase2Ok = false;
      bool phase3Ok = false;

      // Each phase voltage comes first from its evaluation expression, when one is set. An
      // expression that throws is ignored, and the phase falls back to the rectifiers below.
      if (eval_AC_Phase1Voltage.Expression != "")
      {
        try
        {
          phase1_voltage = (float)GetFloatFromEval(ref eval_AC_Phase1Voltage);
          phase1Ok = true;
        }
        catch
        {

        }
      }

      if (eval_AC_Phase2Voltage.Expression != "")
      {
        try
        {
          phase2_voltage = (float)GetFloatFromEval(ref eval_AC_Phase2Voltage);
          phase2Ok = true;
        }
        catch
        {

        }

      }
      if (eval_AC_Phase3Voltage.Expression != "")
      {
        try
        {
          phase3_voltage = (float)GetFloatFromEval(ref eval_AC_Phase3Voltage);
          phase3Ok = true;
        }
        catch
        {

        }
      }

      // A phase still unset takes the AC input voltage of the first rectifier found on that phase.
      // Rectifiers with any other phase number are ignored.
      foreach (Rectifier rec in DicoOfRectifiers.Values)
      {

        switch (rec.phaseNumber)
        {
          case 1:
            if (!phase1Ok)
            {
              phase1_voltage = rec.ACInputVoltage;
              phase1Ok = true;
            }
            break;

          case 2:
            if (!phase2Ok)
            {
              phase2_voltage = rec.ACInputVoltage;
              phase2Ok = true;
            }
            break;

          case 3:
            if (!phase3Ok)
            {
              phase3_voltage = rec.ACInputVoltage;
              phase3Ok = true;
            }
            break;

          default:

            break;
        }
      }
      // -1 marks a phase with no expression and no rectifier to read it from.
      if (!phase1Ok)
      {
        phase1_voltage = -1.0f;
      }

      if (!phase2Ok)
      {
        phase2_voltage = -1.0f;
      }

      if (!phase3Ok)
      {
        phase3_voltage = -1.0f;
      }


      Temperature_Ambient = myNodeMCUMaster.CO_Temp_Amb.value;
      humidity = myNodeMCUMaster.CO_RelHumidity.value;

      // Output capacity and current are the sums over all known rectifiers. Power is the bus
      // voltage times that current.
      float _power_max = 0;
      float _current_max = 0;
      float _current = 0;
      foreach (Rectifier rec in DicoOfRectifiers.Values)
      {
        _current_max += rec.OutputCurrentMax;
        _power_max += rec.OutputPowerMax;
        _current += rec.OutputCurrent;
      }
      this.the_output.power_max = _power_max;
      this.the_output.current_max = _current_max;
      this.the_output.current = _current;

      this.the_output.power = this.the_output.voltage * this.the_output.current;

      the_battery.power = the_output.voltage * the_battery.current;
      // Load current is rectifier output minus battery current. For example, 40 A output with 10 A
      // into the battery gives a 30 A load.
      the_output.current_load = the_output.current - the_battery.current;
      the_output.power_load = the_output.voltage * the_output.current_load;
      // Load percentage of rated power. 1500 W of 3000 W gives 50. With no rated power known, the
      // load is reported as 100.
      if (the_output.power_max != 0)
        this.DCSystemLoad = 100 * the_output.power / the_output.power_max;
      else
        DCSystemLoad = 100;

      // The LVD and PLD command is written only when a requested state differs from what the
      // master node holds. Open is requested when the battery must or is forced to open.
      if ((the_battery.Must_Open_LVD || the_battery.Force_Open_LVD) != myNodeMCUMaster.Must_OpenLVD || the_battery.Must_Unlock_LVD != myNodeMCUMaster.Must_UnlockLVD || this.Must_Command_PLD != myNodeMCUMaster.Must_CommandPLD)
      {
        myNodeMCUMaster.WriteLVD_Lock_Command(the_battery.Must_Open_LVD || the_battery.Force_Open_LVD, the_battery.Must_Unlock_LVD, this.Must_Command_PLD);
      }

      // Initialization of local RelayVector is made with local Network Management Alarm Tables
      RelayVector = GetRelayVector(4);

      // Then we ADD eval computed outputs
      try
      {
        // Bits 1, 2, 4 and 8 set dry alarm relays 1 to 4 from the master's expressions. They are
        // ORed onto the vector from the alarm tables. One failing expression skips the remaining
        // bits and the PLD update, and is then logged.
        if (GetBoolFromEval(ref myNodeMCUMaster.eval_DryAlarm_1))
        {
          RelayVector = (UInt32)(RelayVector | 1);
        }
        if (GetBoolFromEval(ref myNodeMCUMaster.eval_DryAlarm_2))
        {
          RelayVector = (UInt32)(RelayVector | 2);
        }
        if (GetBoolFromEval(ref myNodeMCUMaster.eval_DryAlarm_3))
        {
          RelayVector = (UInt32)(RelayVector | 4);
        }
        if (GetBoolFromEval(ref myNodeMCUMaster.eval_DryAlarm_4))
        {
          RelayVector = (UInt32)(RelayVector | 8);
        }

        if (MCUMasterType(LibModels.DaltaliaProducts.MCU_3048M6.Software12NC))
        {
          this.Must_Command_PLD = GetBoolFromEval(ref myNodeMCUMaster.eval_PLD_1);
        }
      }
      catch (Exception exc)
      {
        minenorMonitoringGlobals.debug.AddToList_Exceptions(exc);
      }

      // The combined relay vector is passed to the master's relay object.
      CheckAndUpdateIfNecessary(RelayVector, myNodeMCUMaster.CO_Vector_Relays);
      // The optimal rectifier count is computed from present output power and the number of
      // present rectifiers.
      NumberRect_EfficiencyOptimised = theRectifierModel.GetOptimalNumberOfRect(this.the_output.power,
                                                                                this.NumberRect_Present);

      // 2/ Smart Function
      //
      SmartMonitoring();



      // Boards declaration: Writting RelayVector
      int[] rectVector = new int[this.NumberOfRack_withMCU];
      // One remote-off bit mask per rack, starting empty.
      for (int i3 = 0; i3 < rectVector.Length; i3++)
      {
        rectVector[i3] = 0;
      }
      // With smart rectifier mode on, the automatic off list is used. Otherwise the forced off
      // list is used.
      List<UInt32> ListToMakeOff = null;
      if (smartRectOn)
      {
        // 3/ SMART RF: Switch off some idle rectifiers
        ListToMakeOff = ListAutomaticRectifierOffId;
      }
      else
      {

        ListToMakeOff = ListForcedRectifierOffId;
      }
      int int_rect_node_number;
      int rect_node_relayno;
      // Ids not in the dictionary are skipped. With 8 per rack, id 11 gives rack 1 and relay 3, so
      // bit 1 << 2 = 4 is added to rectVector[1]. Ids for racks beyond the array are ignored.
      foreach (UInt32 rectIdx in ListToMakeOff)
      {
        if (DicoOfRectifiers.ContainsKey(rectIdx))
        {
          int_rect_node_number = (int)((rectIdx - 1) / NumberRect_Max_ByRack);
          rect_node_relayno = (int)(rectIdx - NumberRect_Max_ByRack * int_rect_node_number);
          if (rectVector.Length > int_rect_node_number)
          {
            rectVector[int_rect_node_number] += 1 << (rect_node_relayno - 1);
          }
        }
      }

      // Index 0 is the master's own rack. Index k goes to slave k − 1, and null slaves are
      // skipped.
      CheckAndUpdateIfNecessary((UInt32)rectVector[0], myNodeMCUMaster.CO_RECT_REMOTE_OFF);
      for (int rackIdx = 1; rackIdx < rectVector.Length; rackIdx++)
      {
        if (myNodesMCUSlave[rackIdx - 1] != null)
        {
          CheckAndUpdateIfNecessary((UInt32)rectVector[rackIdx], myNodesMCUSlave[rackIdx - 1].CO_RECT_REMOTE_OFF);
        }
      }


      // Regulation loop for other shunts
      if (MCUMasterType(LibModels.DaltaliaProducts.MCU_3048M6.Software12NC))
      {

        // For MCU_3048M6 this regulation runs at most every 3 seconds. If string 2 or 3 carries
        // more than its charge limit plus shunt rating / 200, the voltage setpoint offset drops by
        // 0.04 while above -10. With a 200 A shunt the margin is 1 A.
        if (TimerRegulationLoopOtherShunts == null || TimerRegulationLoopOtherShunts.TimeIsUp)
        {
          TimerRegulationLoopOtherShunts = new WaitForTicks(new TimeSpan(0, 0, 3));
          float theIchLim = SysModel.MyConfig_Battery.ICh_Lim1;
          float current2 = this.the_battery.currentString2 - SysModel.MyConfig_Battery.ICh_Lim2;
          float current3 = this.the_battery.currentString3 - SysModel.MyConfig_Battery.ICh_Lim3;
          float Shunt1CalCoef = SysModel.MyConfig_Battery.ShuntRatingAt60mV / 200.0f;
          float Shunt2CalCoef = SysModel.MyConfig_Battery.Shunt2RatingAt60mV / 200.0f;
          float Shunt3CalCoef = SysModel.MyConfig_Battery.Shunt3RatingAt60mV / 200.0f;
          if (current2 > Shunt2CalCoef || current3 > Shunt3CalCoef)
          {

            if (this.MinenorVoltageConsigneOffset > -10)
            {
              this.MinenorVoltageConsigneOffset = this.MinenorVoltageConsigneOffset - 0.04f;
            }
          }
          else
          {
            // When both extra strings are below their limits, a non-zero offset rises by 0.03 and
            // is capped at 0. The result is written to the master on each 3-second pass.
            if (MinenorVoltageConsigneOffset != 0 && current2 < 0.0f && current3 < 0.0f)
            {
              this.MinenorVoltageConsigneOffset = this.MinenorVoltageConsigneOffset + 0.03f;
              if (MinenorVoltageConsigneOffset > 0.0f)
              {
                MinenorVoltageConsigneOffset = 0.0f;
              }
            }
          }
          myNodeMCUMaster.CO_MinenorVoltageConsigneOffset.value = MinenorVoltageConsigneOffset;
        }
      }



      // Update config inside boards
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Vbus.Float_25, myNodeMCUMaster.CO_Conf_Vbus_Float_25);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Vbus.Extra_Low, myNodeMCUMaster.CO_Conf_Vbus_Extra_Low);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Vbus.Extra_Low_Hyst, myNodeMCUMaster.CO_Conf_Vbus_Extra_Low_Hyst);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Vbus.Low, myNodeMCUMaster.CO_Conf_Vbus_Low);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Vbus.Low_Hyst, myNodeMCUMaster.CO_Conf_Vbus_Low_Hyst);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Vbus.High, myNodeMCUMaster.CO_Conf_Vbus_High);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Vbus.High_Hyst, myNodeMCUMaster.CO_Conf_Vbus_High_Hyst);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Vbus.Extra_High, myNodeMCUMaster.CO_Conf_Vbus_Extra_High);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Vbus.Extra_High_Hyst, myNodeMCUMaster.CO_Conf_Vbus_Extra_High_Hyst);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Vbus.LVD_DisconnectVoltage, myNodeMCUMaster.CO_Conf_Vbus_LVD_DisconnectVoltage);

      CheckAndUpdateIfNecessary(SysModel.MyConfig_TempCompensation.Slope, myNodeMCUMaster.CO_Conf_Temp_Compensation_Slope);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_TempCompensation.Max_Positive_Temp_Compensation, myNodeMCUMaster.CO_Conf_Temp_Compensation_Max_Positive_Temp_Compensation);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_TempCompensation.Max_Negative_Temp_Compensation, myNodeMCUMaster.CO_Conf_Temp_Compensation_Max_Negative_Temp_Compensation);

      CheckAndUpdateIfNecessary(SysModel.MyConfig_Battery.ICh_Lim1, myNodeMCUMaster.CO_Conf_Bat_ICh_Lim);
      CheckAndUpdateIfNecessary((float)SysModel.MyConfig_Battery.Capacity, myNodeMCUMaster.CO_Conf_Bat_Capacity);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Battery.Temp_Low, myNodeMCUMaster.CO_Conf_Bat_Temp_Low);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Battery.Temp_High, myNodeMCUMaster.CO_Conf_Bat_Temp_High);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Battery.Temp_Hysteresis, myNodeMCUMaster.CO_Conf_Bat_Temp_Hysteresis);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Battery.IsDischargingCurrent, myNodeMCUMaster.CO_Conf_BatIsDischargingCurrent);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Battery.IsDischargingCurrentHyst, myNodeMCUMaster.CO_Conf_BatIsDischargingCurrentHyst);
      // The main shunt rating is pushed only to the MCU models listed here.
      if (MCUMasterType(LibModels.DaltaliaProducts.MCU_30110.Software12NC)
        || MCUMasterType(LibModels.DaltaliaProducts.MCU_3096.Software12NC)
        || MCUMasterType(LibModels.DaltaliaProducts.MCU_30125.Software12NC)
        || MCUMasterType(LibModels.DaltaliaProducts.MCU_1848.Software12NC)
        || MCUMasterType(LibModels.DaltaliaProducts.MCU_1X6.Software12NC)
        || MCUMasterType(LibModels.DaltaliaProducts.MCU_0024.Software12NC)
        || MCUMasterType(LibModels.DaltaliaProducts.MCU_3048M6.Software12NC)
        )
      {
        CheckAndUpdateIfNecessary(SysModel.MyConfig_Battery.ShuntRatingAt60mV, myNodeMCUMaster.CO_Conf_ConfShuntCurrentMax1);

      }
      // Booststuff

      CheckAndUpdateIfNecessary(SysModel.MyConfig_Boost.BoostAutomatic, myNodeMCUMaster.CO_Conf_Boost_BoostAutomatic);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Boost.ActivationLowVoltage, myNodeMCUMaster.CO_Conf_Boost_ActivationLowVoltage);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Boost.TerminationVoltage, myNodeMCUMaster.CO_Conf_Boost_TerminationVoltage);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Boost.TerminationCurrent, myNodeMCUMaster.CO_Conf_Boost_TerminationCurrent);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_Boost.TerminationTime, myNodeMCUMaster.CO_Conf_Boost_TerminationTime);

      // Config battery test
      CheckAndUpdateIfNecessary(SysModel.MyConfig_TestBat.End_Voltage, myNodeMCUMaster.CO_Config_BatTest_End_Voltage);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_TestBat.Discharge_RatioCapacity, myNodeMCUMaster.CO_Config_BatTest_DischargeRatioCapacity);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_TestBat.DaysPeriod, myNodeMCUMaster.CO_Config_BatTest_DaysPeriod);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_TestBat.Discharge_Current, myNodeMCUMaster.CO_Config_BatTest_Discharge_Current);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_TestBat.Discharge_Current_Min, myNodeMCUMaster.CO_Config_BatTest_Discharge_Current_Min);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_TestBat.TimeOut_InMinutes, myNodeMCUMaster.CO_Config_BatTest_TimeOut);
      CheckAndUpdateIfNecessary(SysModel.MyConfig_TestBat.Only_After_NoACfail_Minutes, myNodeMCUMaster.CO_Config_BatTest_Only_After_NoACfail_Minutes);

      // dry contact

      CheckAndUpdateIfNecessary(Vector_Inputs_Is_NC, myNodeMCUMaster.CO_Config_DigitalInputs_AlarmValue);

      // conf config

      CheckAndUpdateIfNecessary(Conf_MinimalNumberOfRectifiers, myNodeMCUMaster.CO_Config_MinimalNumberOfRectifiers);

      CheckAndUpdateIfNecessary(Temperature_Ambient_Conf_Low, myNodeMCUMaster.CO_Config_AmbTemp_Low);
      CheckAndUpdateIfNecessary(Temperature_Ambient_Conf_High, myNodeMCUMaster.CO_Config_AmbTemp_High);
      CheckAndUpdateIfNecessary(Temperature_Ambient_Conf_Hysteresis, myNodeMCUMaster.CO_Config_AmbTemp_Hysteresis);

      #region alarms relays to write
      // Each board alarm relay object is paired with the matching system alarm.
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_01_DCBusExtraLow, EA_01_DCBusExtraLow);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_02_DCBusLow, EA_02_DCBusLow);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_03_DCBusHigh, EA_03_DcBusHigh);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_04_DCBusExtraHigh, EA_04_DcBusExtraHigh);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_05_BusVoltageSensefailure, EA_05_BusVoltageSenseFailure);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_06_MainsFailure, EA_06_MainsFailure);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_07_PartialMainsFailure, EA_07_PartialMainsFailure);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_08_Mains_LOW, EA_08_Mains_LOW);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_10_OneRectifierFailure, EA_10_OneRectifierFailure);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_11_MoreThanOneRectifierFailure, EA_11_MoreThanOneRectifierFailure);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_13_LastBatTestFailed, EA_13_BatteryLastTestFailed);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_14_BatteryOnDischarge, EA_14_BatteryOnDischarge);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_17_LVD_Opened, EA_17_LVDOpened);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_18_BatTempTooHigh, EA_18_BatteryTemperatureHigh);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_19_BatTempTooLow, EA_19_BatteryTemperatureLow);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_20_BattTempSensorFailure, EA_20_BatteryTemperatureSensorFailure);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_21_AmbTempTooHigh, EA_21_AmbientTemperatureHigh);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_22_AmbTempTooLow, EA_22_AmbientTemperatureLow);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_23_AmbTempSensorFailure, EA_23_AmbientTemperatureSensorFailure);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_25_DigIn1, EA_25_DigitalInput1);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_26_DigIn2, EA_26_DigitalInput2);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_27_DigIn3, EA_27_DigitalInput3);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_28_DigIn4, EA_28_DigitalInput4);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_29_DigIn5, EA_29_DigitalInput5);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_30_DigIn6, EA_30_DigitalInput6);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_31_DigIn7, EA_31_DigitalInput7);
      writeAlarmRelayIfPossibleAndNecessary(myNodeMCUMaster.CO_rel_AL_32_DigIn8, EA_32_DigitalInput8);
      #endregion

      // test oOfPage : dysfonctionnement pin de LVD
      if ((myNodeMCUMaster.CO_Vbus.valid == true)
        && (the_output.voltage > 5)
        && (the_output.voltage < SysModel.MyConfig_Vbus.LVD_DisconnectVoltage)
        && !EA_05_BusVoltageSenseFailure.is_on)

      {
        // On the first such call, the delay timer starts, a "DC System Dying" event is logged, and
        // events and records are saved. LVD opening is requested only on a later call, once the
        // delay has elapsed or is configured as 0.
        if (LVDWillBeDisconnected == false)
        {
          LVDWillBeDisconnected = true;
          LVDDisconnectTimer = new WaitForTicks(new TimeSpan(0, 0, (int)SysModel.MyConfig_Vbus.LVD_DisconnectDelaySeconds));
          AddEvent(new ElementEvent(GetUniqueEventID(), "DC System Dying", SomeEnum.severity_type.major));
          minenorMonitoringGlobals.site.SaveEvents();
          minenorMonitoringGlobals.xMLGenerator.SaveRecords("", false);
        }
        else
        {
          if (LVDDisconnectTimer == null)
          {
            the_battery.Must_Open_LVD = true;
          }
          else if (LVDDisconnectTimer.TimeIsUp || SysModel.MyConfig_Vbus.LVD_DisconnectDelaySeconds == 0)
          {
            the_battery.Must_Open_LVD = true;
          }
        }
      }
      else
      {
        // Any call outside the window resets the sequence and withdraws the open request. A full
        // new delay is needed next time.
        LVDWillBeDisconnected = false;
        LVDDisconnectTimer = null;
        the_battery.Must_Open_LVD = false;
      }


      // Each slave builds its relay vector from four expressions. Each expression has its own try,
      // so one failing expression does not stop the others from setting bits 1, 2, 4 or 8.
      foreach (Node_MCU pres in myNodesMCUSlave)
      {
        UInt32 rel_vector_slave = 0;
        try
        {
          if (GetBoolFromEval(ref pres.eval_DryAlarm_1))
          {
            rel_vector_slave += 1;
          }
        }
        catch (Exception exc)
        {
          minenorMonitoringGlobals.debug.AddToList_Exceptions(exc);
        }
        try
        {
          if (GetBoolFromEval(ref pres.eval_DryAlarm_2))
          {
            rel_vector_slave += 2;
          }
        }
        catch (Exception exc)
        {
          minenorMonitoringGlobals.debug.AddToList_Exceptions(exc);
        }
        try
        {

          if (GetBoolFromEval(ref pres.eval_DryAlarm_3))
          {
            rel_vector_slave += 4;
          }
        }
        catch (Exception exc)
        {
          minenorMonitoringGlobals.debug.AddToList_Exceptions(exc);
        }
        try
        {
          if (GetBoolFromEval(ref pres.eval_DryAlarm_4))
          {
            rel_vector_slave += 8;
          }
        }
        catch (Exception exc)
        {
          minenorMonitoringGlobals.debug.AddToList_Exceptions(exc);
        }
        CheckAndUpdateIfNecessary(rel_vector_slave, pres.CO_Vector_Relays);

        try
        {
          // The slave's LVD open command follows its eval_CMD_1 expression, with unlock and PLD
          // always false. It is written only when it differs from the slave's current state.
          bool lvd = GetBoolFromEval(ref pres.eval_CMD_1);
          if (pres.Must_OpenLVD != lvd)
          {
            pres.WriteLVD_Lock_Command(lvd, false, false);
          }
        }
        catch (Exception exc)
        {
          minenorMonitoringGlobals.debug.AddToList_Exceptions(exc);
        }
      }
    }
    #endregion
  }
}
