/*
 * Fills List_VOD_DCSystem with entries keyed by a 16-bit index and an 8-bit subindex. Each entry
 * pairs a read delegate that returns the current value as a uint with an optional write delegate
 * that takes a uint. Status values (0x2000 to 0x2006, 0x2030) and the network addresses (0x2042)
 * are read-only. Configuration values (0x2021 to 0x2027) are read from SysModel and written as
 * text to the matching EC_ object. Relays (0x2031) go through TryGetRelay and TrySetRelay, and
 * commands (0x2040) read as zero and act on any write. The list holds none of these entries until
 * InitVOD_DC has run.
 */
using System;
using System.Windows.Forms;
using Minenor.LibCanOpen;

using System.Web.Services;
using System.Xml.Serialization;

namespace Minenor.LibEquipment
{
    using UnsignedByte = System.Byte;
    using UnsignedWord = System.UInt16;
    using UnsignedLongWord = System.UInt32;
    using UnsignedDoubleWord = System.UInt64;

    /// <summary>
    /// DC_System.
    /// </summary>
    /// 
    public partial class DC_System : Equipment
    {
        /// <summary>
        /// Each delegate is a closure over this instance, so a read fetches the field or property
        /// at the moment of the read, not a value fixed when InitVOD_DC runs. The new VODEntry
        /// objects are not kept in locals; the list passed as first argument is the only thing
        /// tying them to this equipment. The third argument is the subindex. The fourth is 1, 2 or
        /// 4 across the table, with 4 used for the minute counters, the integrated battery current,
        /// the alarm mask, the relays and the addresses.
        /// </summary>
        public void InitVOD_DC()
        {
            // List_VOD_DCSystem is the list of messages (VOD index, data) that this
            // equipment "knows".

            //------------------------------2000 -- 20FF -----------------------------
            // Mode du DC
            new VODEntry(List_VOD_DCSystem, 0x2000, 1, 2,
                         delegate () { return (uint)myDCMode; },
                         null);

            // The previous mode is given width 1, while the current mode at subindex 1 uses width
            // 2, so the two mode values are not sent at the same size.
            new VODEntry(List_VOD_DCSystem, 0x2000, 2, 1,
                         delegate () { return (uint)myPreviousDCMode; },
                         null);

            // Assemblage rectifieres
            new VODEntry(List_VOD_DCSystem, 0x2000, 3, 1,
                         delegate () { return NumberRect_Max_Total; },
                         null);

            //en fonction
            new VODEntry(List_VOD_DCSystem, 0x2000, 4, 1,
                         delegate () { return NumberRect_Present; },
                         null);

            //absent
            new VODEntry(List_VOD_DCSystem, 0x2000, 5, 1,
                         delegate () { return NumberRect_Absent; },
                         null);

            //active
            new VODEntry(List_VOD_DCSystem, 0x2000, 6, 1,
                         delegate () { return NumberRect_Active; },
                         null);

            //fonction Distan Arret
            new VODEntry(List_VOD_DCSystem, 0x2000, 7, 1,
                         delegate () { return NumberRect_RemoteOff; },
                         null);

            //DC fail
            new VODEntry(List_VOD_DCSystem, 0x2000, 8, 1,
                         delegate () { return NumberRect_DCFail; },
                         null);

            //OVT
            new VODEntry(List_VOD_DCSystem, 0x2000, 9, 1,
                         delegate () { return NumberRect_OVT; },
                         null);

            //AC fail
            new VODEntry(List_VOD_DCSystem, 0x2000, 10, 1,
                         delegate () { return NumberRect_ACFail; },
                         null);

            // The minute counters use width 4 and are returned as they are, with no scaling or
            // cast.
            new VODEntry(List_VOD_DCSystem, 0x2000, 11, 4,
                         delegate () { return MinutesSinceLastACFailEnd; },
                         null);

            // Counterpart of subindex 11, counted from the start rather than the end of the last
            // AC failure, with the same width.
            new VODEntry(List_VOD_DCSystem, 0x2000, 12, 4,
                         delegate () { return MinutesSinceLastACFailBegin; },
                         null);

            // Minutes since the last battery test, returned unscaled at width 4 like the two AC
            // failure counters.
            new VODEntry(List_VOD_DCSystem, 0x2000, 13, 4,
                         delegate () { return MinutesSinceLastBatteryTest; },
                         null);

            // The test state is cast to uint, so a reader receives its numeric value.
            new VODEntry(List_VOD_DCSystem, 0x2000, 14, 1,
                         delegate () { return (uint)myBatteryTestState; },
                         null);

            // The previous test state sits next to subindex 14 at the same width, so both states
            // can be read side by side.
            new VODEntry(List_VOD_DCSystem, 0x2000, 15, 1,
                         delegate () { return (uint)myPreviousBatteryTestState; },
                         null);

            // The explicit cast produces the uint the read delegate must return; if the property
            // holds a fraction, the cast drops it.
            new VODEntry(List_VOD_DCSystem, 0x2000, 16, 2,
                         delegate () { return (uint)BatteryChargeCapacity; },
                         null);

            // Same cast as subindex 16: the autonomy in minutes is truncated to a whole uint at
            // width 2.
            new VODEntry(List_VOD_DCSystem, 0x2000, 17, 2,
                         delegate () { return (uint)CalculatedMinutesAutonomy; },
                         null);

            // The integration value is cast to uint at width 4, with no scaling applied here.
            new VODEntry(List_VOD_DCSystem, 0x2000, 18, 4,
                         delegate () { return (uint)ActualBatteryCurrentIntegrationAs; },
                         null);


            //------------------------------2001 -----------------------------
            // On initialise le tableau du voltage de la sortie DC
            new VODEntry(List_VOD_DCSystem, 0x2001, 1, 2,
                         delegate () { return SomeDelegates.FloatDivideBy100FromUINT16.SetDelegate(the_output.voltage); },
                         null);

            // On initialise le tableau du voltage du sense 1
            new VODEntry(List_VOD_DCSystem, 0x2001, 2, 2,
                         delegate () { return SomeDelegates.FloatDivideBy100FromUINT16.SetDelegate(VSense_1); },
                         null);

            // On initialise le tableau du voltage du sense 2
            new VODEntry(List_VOD_DCSystem, 0x2001, 3, 2,
                         delegate () { return SomeDelegates.FloatDivideBy100FromUINT16.SetDelegate(VSense_2); },
                         null);

            // On initialise le tableau du voltage du sense 3
            new VODEntry(List_VOD_DCSystem, 0x2001, 4, 2,
                         delegate () { return SomeDelegates.FloatDivideBy100FromUINT16.SetDelegate(VSense_3); },
                         null);

            // On initialise le tableau du current de la sortie DC 
            new VODEntry(List_VOD_DCSystem, 0x2001, 5, 2,
                        delegate () { return SomeDelegates.FloatFromSINT16_DivBy10.SetDelegate(the_output.current); },
                        null);

            // On initialise le tableau du courant de la batterie
            new VODEntry(List_VOD_DCSystem, 0x2001, 6, 2,
                         delegate () { return SomeDelegates.FloatFromSINT16_DivBy10.SetDelegate(the_battery.current); },
                         null);

            // On initialise le tableau de la température de la batterie
            new VODEntry(List_VOD_DCSystem, 0x2001, 7, 2,
                         delegate () { return SomeDelegates.FloatFromSINT16_DivBy10.SetDelegate(the_battery.temperature); },
                         null);

            // On initialise le tableau de la température ambiante
            new VODEntry(List_VOD_DCSystem, 0x2001, 8, 2,
                         delegate () { return SomeDelegates.FloatFromSINT16_DivBy10.SetDelegate(Temperature_Ambient); },
                         null);


            //------------------------------2002 -----------------------------
            // On initialise le tableau du voltage d'entrée AC - Phase 1
            new VODEntry(List_VOD_DCSystem, 0x2002, 1, 2,
                         delegate () { return SomeDelegates.FloatFromSINT16_DivBy10.SetDelegate(phase1_voltage); },
                         null);

            // On initialise le tableau du voltage d'entrée AC - Phase 2
            new VODEntry(List_VOD_DCSystem, 0x2002, 2, 2,
                         delegate () { return SomeDelegates.FloatFromSINT16_DivBy10.SetDelegate(phase2_voltage); },
                         null);

            // On initialise le tableau du voltage d'entrée AC - Phase 3
            new VODEntry(List_VOD_DCSystem, 0x2002, 3, 2,
                         delegate () { return SomeDelegates.FloatFromSINT16_DivBy10.SetDelegate(phase3_voltage); },
                         null);


            //------------------------------2004 -----------------------------
            // On initialise le tableau du courant de sortie des rectifieurs DC 1 à 6 UINT16
            new VODEntry(List_VOD_DCSystem, 0x2004, 1, 2,
                         delegate () { return (uint)(TryGetRectifierCurrent(1) * 10); },
                         null);

            // Every rectifier entry scales the same way: the current is multiplied by 10 and cast,
            // so 12.5 becomes 125, and any fraction left after multiplying is dropped.
            new VODEntry(List_VOD_DCSystem, 0x2004, 2, 2,
                         delegate () { return (uint)(TryGetRectifierCurrent(2) * 10); },
                         null);

            // Rectifier 3, with the same ×10 scaling as rectifiers 1 and 2.
            new VODEntry(List_VOD_DCSystem, 0x2004, 3, 2,
                         delegate () { return (uint)(TryGetRectifierCurrent(3) * 10); },
                         null);

            // Rectifier 4, with the same ×10 scaling.
            new VODEntry(List_VOD_DCSystem, 0x2004, 4, 2,
                         delegate () { return (uint)(TryGetRectifierCurrent(4) * 10); },
                         null);

            // Rectifier 5, with the same ×10 scaling.
            new VODEntry(List_VOD_DCSystem, 0x2004, 5, 2,
                         delegate () { return (uint)(TryGetRectifierCurrent(5) * 10); },
                         null);

            // Rectifier 6 is the last one in this group; this table never asks
            // TryGetRectifierCurrent for a higher number.
            new VODEntry(List_VOD_DCSystem, 0x2004, 6, 2,
                         delegate () { return (uint)(TryGetRectifierCurrent(6) * 10); },
                         null);


            //------------------------------2006 -----------------------------
            // Etat des Relais
            new VODEntry(List_VOD_DCSystem, 0x2006, 1, 1,
                         delegate () { return RelayVector; },
                         null);


            //------------------------------2021 -----------------------------
            // Configuration du bus DC
            new VODEntry(List_VOD_DCSystem, 0x2021, 1, 2,
                         delegate () { return SomeDelegates.FloatDivideBy100FromUINT16.SetDelegate(SysModel.MyConfig_Vbus.Float_25); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_DCBusVotageAt25.@set(SomeDelegates.FloatDivideBy100FromUINT16.GetDelegate(val).ToString()); }));

            // The read encodes SysModel's value with SetDelegate and the write decodes the raw
            // value with GetDelegate of the same helper, so both directions of one subindex share
            // a single scaling.
            new VODEntry(List_VOD_DCSystem, 0x2021, 2, 2,
                         delegate () { return SomeDelegates.FloatDivideBy100FromUINT16.SetDelegate(SysModel.MyConfig_Vbus.Extra_Low); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_DCBusVoltageExtraLow.@set(SomeDelegates.FloatDivideBy100FromUINT16.GetDelegate(val).ToString()); }));

            // The subindexes jump from 2 to 4; 3, 5, 7 and 9 get no entries, so they are not in
            // the list.
            new VODEntry(List_VOD_DCSystem, 0x2021, 4, 2,
                         delegate () { return SomeDelegates.FloatDivideBy100FromUINT16.SetDelegate(SysModel.MyConfig_Vbus.Low); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_DCBusVoltageLow.@set(SomeDelegates.FloatDivideBy100FromUINT16.GetDelegate(val).ToString()); }));

            // The decoded number passes through ToString(), which formats with the current
            // culture, before it reaches the EC_ setter. SysModel is not changed directly by this
            // write.
            new VODEntry(List_VOD_DCSystem, 0x2021, 6, 2,
                         delegate () { return SomeDelegates.FloatDivideBy100FromUINT16.SetDelegate(SysModel.MyConfig_Vbus.High); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_DCBusVoltageHigh.@set(SomeDelegates.FloatDivideBy100FromUINT16.GetDelegate(val).ToString()); }));

            // Extra-high threshold, with the same read/write pairing and helper as the other bus
            // thresholds.
            new VODEntry(List_VOD_DCSystem, 0x2021, 8, 2,
                         delegate () { return SomeDelegates.FloatDivideBy100FromUINT16.SetDelegate(SysModel.MyConfig_Vbus.Extra_High); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_DCBusVoltageExtraHigh.@set(SomeDelegates.FloatDivideBy100FromUINT16.GetDelegate(val).ToString()); }));

            // The disconnect voltage uses the same helper as the bus thresholds, so its raw value
            // has the same scale as theirs.
            new VODEntry(List_VOD_DCSystem, 0x2021, 10, 2,
                         delegate () { return SomeDelegates.FloatDivideBy100FromUINT16.SetDelegate(SysModel.MyConfig_Vbus.LVD_DisconnectVoltage); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_LVDDisconnectVoltage.@set(SomeDelegates.FloatDivideBy100FromUINT16.GetDelegate(val).ToString()); }));

            // The delay in seconds goes through OD_UIntDelegate_Nothing instead of a scaling
            // helper, at width 2.
            new VODEntry(List_VOD_DCSystem, 0x2021, 11, 2,
                         delegate () { return SomeDelegates.OD_UIntDelegate_Nothing.SetDelegate(SysModel.MyConfig_Vbus.LVD_DisconnectDelaySeconds); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_LVDDisconnectDelay.@set(SomeDelegates.OD_UIntDelegate_Nothing.GetDelegate(val).ToString()); }));


            //------------------------------2022 -----------------------------
            // Compensation en temperature
            new VODEntry(List_VOD_DCSystem, 0x2022, 1, 2,
                         delegate () { return SomeDelegates.OD_IntDelegate_IntFromSINT16.SetDelegate(SysModel.MyConfig_TempCompensation.Slope); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_TemperatureCompensationSlope.@set(SomeDelegates.OD_IntDelegate_IntFromSINT16.GetDelegate(val).ToString()); }));


            //------------------------------2023 -----------------------------
            // Configuration de la batterie
            new VODEntry(List_VOD_DCSystem, 0x2023, 1, 2,
                         delegate () { return SomeDelegates.FloatFromSINT16_DivBy10.SetDelegate(SysModel.MyConfig_Battery.ICh_Lim1); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_BatteryChargeCurrentLimit.@set(SomeDelegates.FloatFromSINT16_DivBy10.GetDelegate(val).ToString()); }));

            // Capacity is cast to float first so it can go through the same signed helper as the
            // other battery settings; on write the decoded number is sent on as text.
            new VODEntry(List_VOD_DCSystem, 0x2023, 2, 2,
                         delegate () { return SomeDelegates.FloatFromSINT16_DivBy10.SetDelegate((float)SysModel.MyConfig_Battery.Capacity); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_BatteryStringCapacity.@set(SomeDelegates.FloatFromSINT16_DivBy10.GetDelegate(val).ToString()); }));

            // The low limit uses the same helper as the measured battery temperature at 0x2001
            // subindex 7, so the limit and the reading share one encoding.
            new VODEntry(List_VOD_DCSystem, 0x2023, 3, 2,
                         delegate () { return SomeDelegates.FloatFromSINT16_DivBy10.SetDelegate(SysModel.MyConfig_Battery.Temp_Low); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_BatteryTemperatureLow.@set(SomeDelegates.FloatFromSINT16_DivBy10.GetDelegate(val).ToString()); }));

            // High limit, encoded the same way as subindex 3.
            new VODEntry(List_VOD_DCSystem, 0x2023, 4, 2,
                         delegate () { return SomeDelegates.FloatFromSINT16_DivBy10.SetDelegate(SysModel.MyConfig_Battery.Temp_High); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_BatteryTemperatureHigh.@set(SomeDelegates.FloatFromSINT16_DivBy10.GetDelegate(val).ToString()); }));

            // Shunt rating, with the signed helper shared by the rest of this group.
            new VODEntry(List_VOD_DCSystem, 0x2023, 8, 2,
                         delegate () { return SomeDelegates.FloatFromSINT16_DivBy10.SetDelegate(SysModel.MyConfig_Battery.ShuntRatingAt60mV); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_ShuntRatingAt60mV.@set(SomeDelegates.FloatFromSINT16_DivBy10.GetDelegate(val).ToString()); }));


            //------------------------------2024 -----------------------------
            // Configuration du boost
            new VODEntry(List_VOD_DCSystem, 0x2024, 1, 1,
                         delegate () { return SysModel.MyConfig_Boost.BoostAutomatic ? 1u : 0u; },
                         new VODEntry.WriteValue(delegate (uint val)
                         {
                             // Only 1 and 0 change the setting; any other written value is ignored
                             // with no error.
                             if (val == 1)
                             {
                                 // The flag is passed to the setter as the text True, in line with
                                 // the other EC_ setters, which also take text.
                                 EC_BoostAutomatic.@set("True");
                             }
                             else if (val == 0)
                             {
                                 // A written 0 stores the text False, which the read side reports
                                 // back as 0u.
                                 EC_BoostAutomatic.@set("False");
                             }
                         }));

            // The activation voltage uses the same helper as the bus thresholds at 0x2021.
            new VODEntry(List_VOD_DCSystem, 0x2024, 2, 2,
                         delegate () { return SomeDelegates.FloatDivideBy100FromUINT16.SetDelegate(SysModel.MyConfig_Boost.ActivationLowVoltage); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_BoostActivationLowVoltage.@set(SomeDelegates.FloatDivideBy100FromUINT16.GetDelegate(val).ToString()); }));

            // The termination voltage uses the same helper as subindex 2.
            new VODEntry(List_VOD_DCSystem, 0x2024, 3, 2,
                         delegate () { return SomeDelegates.FloatDivideBy100FromUINT16.SetDelegate(SysModel.MyConfig_Boost.TerminationVoltage); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_BoostTerminationVoltage.@set(SomeDelegates.FloatDivideBy100FromUINT16.GetDelegate(val).ToString()); }));

            // The termination current uses FloatDivideBy10FromUINT16, a different helper from the
            // boost voltages at subindexes 2 and 3, so their raw values are not interchangeable.
            new VODEntry(List_VOD_DCSystem, 0x2024, 4, 2,
                         delegate () { return SomeDelegates.FloatDivideBy10FromUINT16.SetDelegate(SysModel.MyConfig_Boost.TerminationCurrent); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_BoostTerminationCurrent.@set(SomeDelegates.FloatDivideBy10FromUINT16.GetDelegate(val).ToString()); }));

            // The termination time is passed through unscaled with OD_UIntDelegate_Nothing.
            new VODEntry(List_VOD_DCSystem, 0x2024, 5, 2,
                         delegate () { return SomeDelegates.OD_UIntDelegate_Nothing.SetDelegate(SysModel.MyConfig_Boost.TerminationTime); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_BoostTerminationTime.@set(SomeDelegates.OD_UIntDelegate_Nothing.GetDelegate(val).ToString()); }));


            //------------------------------2025 -----------------------------
            // Configuration du test batterie
            new VODEntry(List_VOD_DCSystem, 0x2025, 1, 2,
                         delegate () { return SomeDelegates.OD_UIntDelegate_Nothing.SetDelegate(SysModel.MyConfig_TestBat.DaysPeriod); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_BatteryTestInterval.@set(SomeDelegates.OD_UIntDelegate_Nothing.GetDelegate(val).ToString()); }));

            // The discharge ratio shares the voltage helper FloatDivideBy100FromUINT16 rather than
            // a helper of its own.
            new VODEntry(List_VOD_DCSystem, 0x2025, 2, 2,
                         delegate () { return SomeDelegates.FloatDivideBy100FromUINT16.SetDelegate(SysModel.MyConfig_TestBat.Discharge_RatioCapacity); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_BatteryTestDischargeRatio.@set(SomeDelegates.FloatDivideBy100FromUINT16.GetDelegate(val).ToString()); }));

            // The end voltage is encoded like the bus thresholds, so the two can be compared raw.
            new VODEntry(List_VOD_DCSystem, 0x2025, 3, 2,
                         delegate () { return SomeDelegates.FloatDivideBy100FromUINT16.SetDelegate(SysModel.MyConfig_TestBat.End_Voltage); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_BatteryTestEndVoltage.@set(SomeDelegates.FloatDivideBy100FromUINT16.GetDelegate(val).ToString()); }));

            // The discharge current uses the same helper as the boost termination current at
            // 0x2024 subindex 4.
            new VODEntry(List_VOD_DCSystem, 0x2025, 4, 2,
                         delegate () { return SomeDelegates.FloatDivideBy10FromUINT16.SetDelegate(SysModel.MyConfig_TestBat.Discharge_Current); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_BatteryTestDischargeCurrent.@set(SomeDelegates.FloatDivideBy10FromUINT16.GetDelegate(val).ToString()); }));

            // The minimal discharge current is encoded like subindex 4, so the two raw values are
            // directly comparable.
            new VODEntry(List_VOD_DCSystem, 0x2025, 5, 2,
                         delegate () { return SomeDelegates.FloatDivideBy10FromUINT16.SetDelegate(SysModel.MyConfig_TestBat.Discharge_Current_Min); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_BatteryTestMinimalDischargeCurrent.@set(SomeDelegates.FloatDivideBy10FromUINT16.GetDelegate(val).ToString()); }));

            // The timeout in minutes is passed through unscaled.
            new VODEntry(List_VOD_DCSystem, 0x2025, 6, 2,
                         delegate () { return SomeDelegates.OD_UIntDelegate_Nothing.SetDelegate(SysModel.MyConfig_TestBat.TimeOut_InMinutes); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_BatteryTestTimeOut.@set(SomeDelegates.OD_UIntDelegate_Nothing.GetDelegate(val).ToString()); }));


            //------------------------------2027 -----------------------------
            // Nombre minimal de rectifieurs
            new VODEntry(List_VOD_DCSystem, 0x2027, 1, 1,
                         delegate () { return SomeDelegates.OD_UIntDelegate_Nothing.SetDelegate(Conf_MinimalNumberOfRectifiers); },
                         new VODEntry.WriteValue(delegate (uint val) { EC_MinimalNumberOfPresentRectifiers.@set(SomeDelegates.OD_UIntDelegate_Nothing.GetDelegate(val).ToString()); }));


            //------------------------------2030 -----------------------------
            new VODEntry(List_VOD_DCSystem, 0x2030, 1, 4,
                         delegate ()
                         {
                             // Declared outside the try so that the bits gathered before any
                             // exception are still returned.
                             int output = 0;
                             // Any exception during the scan is swallowed; the read then yields a
                             // partial or zero mask instead of failing.
                             try
                             {
                                 // Active alarms, one bit per alarm
                                 for (int i = 0; i < TableAlarm.Count; i++)
                                 {
                                     // An alarm counts only if all three tests hold: it is on, its
                                     // severity is not none, and its id is 32 or below so its bit
                                     // fits in 32 bits.
                                     if (TableAlarm[i].is_on == true && // is_on == true ⇒ the alarm has been activated
                                         TableAlarm[i].SeverityType != Minenor.LibElements.SomeEnum.severity_type.none && // the alarm is not just an event Information
                                         TableAlarm[i].id <= 32) // id <= 32 ⇒ only the first 32 alarms fit in the value.
                                     {
                                         // Id n sets bit n-1: with alarms 1 and 3 active the sum
                                         // is 1 + 4 = 5. The bits are summed, so the mask stays
                                         // one bit per alarm only while active ids are distinct.
                                         // Id 32 gives 1 << 31, which is negative as an int.
                                         output += 1 << (TableAlarm[i].id - 1); // Finds the correct bit
                                     }
                                 }
                             } catch (Exception) { }
                             
                             // In the default unchecked context the cast keeps the int's bits, so
                             // id 32 alone comes out as 0x80000000.
                             return (UInt32)output;
                         },
                         null);


            //------------------------------2031 -----------------------------
            new VODEntry(List_VOD_DCSystem, 0x2031, 1, 4, delegate() { return TryGetRelay(1); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(1, (int)val); }));
            // Relays 1 to 32 each get a read/write entry whose subindex equals the relay number,
            // all at width 4. A written uint is cast to int before TrySetRelay, which decides what
            // the value does.
            new VODEntry(List_VOD_DCSystem, 0x2031, 2, 4, delegate() { return TryGetRelay(2); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(2, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 3, 4, delegate() { return TryGetRelay(3); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(3, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 4, 4, delegate() { return TryGetRelay(4); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(4, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 5, 4, delegate() { return TryGetRelay(5); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(5, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 6, 4, delegate() { return TryGetRelay(6); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(6, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 7, 4, delegate() { return TryGetRelay(7); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(7, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 8, 4, delegate() { return TryGetRelay(8); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(8, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 9, 4, delegate() { return TryGetRelay(9); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(9, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 10, 4, delegate() { return TryGetRelay(10); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(10, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 11, 4, delegate() { return TryGetRelay(11); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(11, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 12, 4, delegate() { return TryGetRelay(12); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(12, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 13, 4, delegate() { return TryGetRelay(13); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(13, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 14, 4, delegate() { return TryGetRelay(14); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(14, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 15, 4, delegate() { return TryGetRelay(15); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(15, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 16, 4, delegate() { return TryGetRelay(16); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(16, (int)val); }));
            // Relay 17, with the same TryGetRelay/TrySetRelay pairing as the others.
            new VODEntry(List_VOD_DCSystem, 0x2031, 17, 4, delegate() { return TryGetRelay(17); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(17, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 18, 4, delegate() { return TryGetRelay(18); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(18, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 19, 4, delegate() { return TryGetRelay(19); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(19, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 20, 4, delegate() { return TryGetRelay(20); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(20, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 21, 4, delegate() { return TryGetRelay(21); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(21, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 22, 4, delegate() { return TryGetRelay(22); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(22, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 23, 4, delegate() { return TryGetRelay(23); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(23, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 24, 4, delegate() { return TryGetRelay(24); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(24, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 25, 4, delegate() { return TryGetRelay(25); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(25, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 26, 4, delegate() { return TryGetRelay(26); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(26, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 27, 4, delegate() { return TryGetRelay(27); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(27, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 28, 4, delegate() { return TryGetRelay(28); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(28, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 29, 4, delegate() { return TryGetRelay(29); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(29, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 30, 4, delegate() { return TryGetRelay(30); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(30, (int)val); }));
            new VODEntry(List_VOD_DCSystem, 0x2031, 31, 4, delegate() { return TryGetRelay(31); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(31, (int)val); }));
            // Relay 32 is the last; no relay above 32 has an entry at 0x2031.
            new VODEntry(List_VOD_DCSystem, 0x2031, 32, 4, delegate() { return TryGetRelay(32); }, new VODEntry.WriteValue(delegate(uint val) { TrySetRelay(32, (int)val); }));


            //------------------------------2040 -----------------------------
            new VODEntry(List_VOD_DCSystem, (ushort)0x2040, (byte)1, (byte)1, delegate() { return 0u; }, new VODEntry.WriteValue(delegate(uint val) { CMD_BackToFloat(); }));
            // Like every 0x2040 entry, reading returns 0 and the written value is discarded. The
            // write itself is the trigger, so writing 0 still runs the command.
            new VODEntry(List_VOD_DCSystem, (ushort)0x2040, (byte)2, (byte)1, delegate() { return 0u; }, new VODEntry.WriteValue(delegate(uint val) { CMD_StartBattTest(); }));
            // A separate subindex from 2 that calls CMD_ForceBattTest instead of
            // CMD_StartBattTest, with the same ignored value.
            new VODEntry(List_VOD_DCSystem, (ushort)0x2040, (byte)3, (byte)1, delegate() { return 0u; }, new VODEntry.WriteValue(delegate(uint val) { CMD_ForceBattTest(); }));
            // Writing any value here calls CMD_StartBoost.
            new VODEntry(List_VOD_DCSystem, (ushort)0x2040, (byte)4, (byte)1, delegate() { return 0u; }, new VODEntry.WriteValue(delegate(uint val) { CMD_StartBoost(); }));
            // The configuration writes at 0x2021 to 0x2027 do not call CMD_SaveConfig themselves;
            // saving is a separate write to this subindex.
            new VODEntry(List_VOD_DCSystem, (ushort)0x2040, (byte)5, (byte)1, delegate() { return 0u; }, new VODEntry.WriteValue(delegate(uint val) { CMD_SaveConfig(); }));
            // The subindexes jump from 5 to 10; 6 to 9 have no command entries.
            new VODEntry(List_VOD_DCSystem, (ushort)0x2040, (byte)10, (byte)1, delegate() { return 0u; }, new VODEntry.WriteValue(delegate(uint val) { CMD_ResetLastBatTestState(); }));

            // Read-only address from the shared network connection, returned as a uint at width 4.
            // It is fetched on each read, so a changed address shows on the next read.
            new VODEntry(List_VOD_DCSystem, (ushort)0x2042, (byte)1, (byte)4, delegate() { return minenorMonitoringGlobals.netConnection.myIP_UINT(); }, null);
            // The mask is read the same way as the address at subindex 1, with no write delegate.
            new VODEntry(List_VOD_DCSystem, (ushort)0x2042, (byte)2, (byte)4, delegate() { return minenorMonitoringGlobals.netConnection.myMASK_UINT(); }, null);

        }
    }
}
