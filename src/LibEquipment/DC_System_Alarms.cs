/*
 * Builds the DC system's alarm table: each alarm is an ElementAlarm registered in TableAlarm with
 * an index, a name, a severity, a numeric argument, a rule delegate and a description. The rule
 * delegate is stored and evaluated later, not at construction. Most rules read the bit matching
 * their index from _AlarmVector through AlarmVector. Others derive their state from rectifier
 * counts, phase voltages, battery state or the master MCU's digital inputs. Which alarms get
 * created depends on MCUMasterType and, for MCU_0948, on the node's CO_Conf_SoftSpecificID, so
 * that information must be readable when InitTableAlarm runs. Some rules read other alarms' fields
 * or rules, so those alarms must be assigned before any rule is first evaluated.
 */
using Minenor.LibCanOpen;
using Minenor.LibElements;
using Minenor.LibModels;
using System;

namespace Minenor.LibEquipment
{
#region Equip Specific CLASS _DC_System_ target OVERRIDE

    ///Definition of specific class <DC_System>
    public partial class DC_System : Equipment 
    {
        #region Alarms

        /// <summary>
        /// Creates and configures all alarms in one pass. Alarms excluded by an MCU condition are
        /// simply not constructed here. The final block renames digital-input alarms that the
        /// earlier blocks created under the same condition.
        /// </summary>
        public override void InitTableAlarm()
        {

            // Alarms 1 to 5 mirror bits 1 to 5 of _AlarmVector directly. The two "extra"
            // bus-voltage alarms are major and numbered 1 in the fifth argument, while plain low
            // and high are minor and numbered 2.
            this.EA_01_DCBusExtraLow = new ElementAlarm(this.TableAlarm, 1, "DC Bus Extra Low", SomeEnum.severity_type.major, 1, ()
                                        => this.AlarmVector(1, this._AlarmVector), "The bus voltage is extra low ");

            this.EA_02_DCBusLow = new ElementAlarm(this.TableAlarm, 2, "DC Bus Low", SomeEnum.severity_type.minor, 2, ()
                                        => this.AlarmVector(2, this._AlarmVector), "The bus voltage is low");

            this.EA_03_DcBusHigh = new ElementAlarm(this.TableAlarm, 3, "DC Bus High", SomeEnum.severity_type.minor, 2, ()
                                        => this.AlarmVector(3, this._AlarmVector), "The bus voltage is high");

            this.EA_04_DcBusExtraHigh = new ElementAlarm(this.TableAlarm, 4, "DC Bus Extra High", SomeEnum.severity_type.major, 1, ()
                                        => this.AlarmVector(4, this._AlarmVector), "The bus voltage is extra high");

            this.EA_05_BusVoltageSenseFailure = new ElementAlarm(this.TableAlarm, 5, "DC Bus Voltage Sense Failure", SomeEnum.severity_type.major, 1, ()
                                        => this.AlarmVector(5, this._AlarmVector), "The DC bus voltage sense is defect or unconnected");
            // Among the bus alarms, only the sense-failure alarm gets a delay_set, here 1. The
            // others keep the value ElementAlarm starts with.
            this.EA_05_BusVoltageSenseFailure.delay_set = 1;

            // Mains failure comes from rectifier counts, not the alarm vector. It needs no active
            // rectifier and at least one rectifier in AC failure, so if no rectifier reports AC
            // failure it stays off even when none is active.
            this.EA_06_MainsFailure = new ElementAlarm(this.TableAlarm, 6, "Mains Failure", SomeEnum.severity_type.minor, 4, ()
                                        => this.NumberRect_Active == 0 && this.NumberRect_ACFail != 0, "All the phases are down");


            // The NumberRect_Active != 0 test makes this alarm exclusive with EA_06. For example,
            // 3 rectifiers in AC failure with 0 active gives Mains Failure, and with 1 active
            // gives Partial Mains Failure.
            this.EA_07_PartialMainsFailure = new ElementAlarm(this.TableAlarm, 7, "Mains Partial Failure", SomeEnum.severity_type.minor, 4, ()
                                        => this.NumberRect_ACFail > 0 && this.NumberRect_Active != 0, "Some rectifiers are in AC Failure");
            this.EA_07_PartialMainsFailure.delay_set = 10;

            // For MCU_30110, MCU_3096 and MCU_3048M6 the rule compares the three phase voltages
            // itself. For any other master it falls back to bit 8 of the alarm vector.
            this.EA_08_Mains_LOW = new ElementAlarm(this.TableAlarm, 8, "Mains Low", SomeEnum.severity_type.warning, 4, () =>
            {
                if (this.MCUMasterType(DaltaliaProducts.MCU_30110.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_3096.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC))
                {
                    // Hysteresis: while the alarm is on, the threshold is raised by
                    // phase123_hysteresis. With a limit of 200 and a hysteresis of 5, a phase at
                    // 198 sets the alarm, and it holds until every phase is at 205 or more (or
                    // reads -1).
                    float AC_Low_Alarm_Limit = this.phase123_low_limit;
                    if (this.EA_08_Mains_LOW.is_on)
                        AC_Low_Alarm_Limit = AC_Low_Alarm_Limit + this.phase123_hysteresis;

                    // A phase reading of exactly -1 never counts, so it can neither raise nor hold
                    // the alarm. Any single other phase below the threshold is enough to raise it.
                    bool Phase1_alarm = (this.phase1_voltage < AC_Low_Alarm_Limit) && (this.phase1_voltage != (float)(-1));
                    bool Phase2_alarm = (this.phase2_voltage < AC_Low_Alarm_Limit) && (this.phase2_voltage != (float)(-1));
                    bool Phase3_alarm = (this.phase3_voltage < AC_Low_Alarm_Limit) && (this.phase3_voltage != (float)(-1));
                    return (Phase1_alarm || Phase2_alarm || Phase3_alarm);
                }

                return this.AlarmVector(8, this._AlarmVector);
            }, "The main voltage is low on one or more phases");
            this.EA_08_Mains_LOW.delay_set = 10;


            // Mains High is created only for these three masters; for any other master,
            // EA_09_Mains_HIGH is not assigned here.
            if (this.MCUMasterType(DaltaliaProducts.MCU_30110.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_3096.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC))
            {
                this.EA_09_Mains_HIGH = new ElementAlarm(this.TableAlarm, 9, "Mains High", SomeEnum.severity_type.major, 4, () =>
                {
                    // The rule checks the master type again and returns false when none of the
                    // three matches.
                    if (this.MCUMasterType(DaltaliaProducts.MCU_30110.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_3096.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC))
                    {
                        // This mirrors the low case: while the alarm is on, the threshold drops by
                        // the hysteresis. With a limit of 260 and a hysteresis of 5, a phase above
                        // 260 sets the alarm, and it clears only once all phases are at or below
                        // 255.
                        float AC_High_Alarm_Limit = this.phase123_high_limit;
                        if (this.EA_09_Mains_HIGH.is_on)
                            AC_High_Alarm_Limit = AC_High_Alarm_Limit - this.phase123_hysteresis;

                        bool Phase1_alarm = (this.phase1_voltage > AC_High_Alarm_Limit) && (this.phase1_voltage != (float)(-1));
                        bool Phase2_alarm = (this.phase2_voltage > AC_High_Alarm_Limit) && (this.phase2_voltage != (float)(-1));
                        bool Phase3_alarm = (this.phase3_voltage > AC_High_Alarm_Limit) && (this.phase3_voltage != (float)(-1));
                        return (Phase1_alarm || Phase2_alarm || Phase3_alarm);
                    }
                    return false;
                }, "The main voltage is high on one or more phases");
                this.EA_09_Mains_HIGH.delay_set = 10;
            }

            // This rule reads EA_11's rule at evaluation time, so EA_11, assigned just below, must
            // exist before any rule runs. It checks the raw rules of EA_06 and EA_11, not their
            // delayed state. With NumberRect_DCFail = 1 and mains up, this alarm fires; with 2,
            // EA_11 takes over and this one goes off; during a mains failure, neither fires.
            this.EA_10_OneRectifierFailure = new ElementAlarm(this.TableAlarm, 10, "One Rectifier Failure", SomeEnum.severity_type.minor, 2, () => this.NumberRect_DCFail > 0 && !this.EA_06_MainsFailure.myActivationRules() && !this.EA_11_MoreThanOneRectifierFailure.myActivationRules(), "One rectifier must be replaced");
            this.EA_10_OneRectifierFailure.delay_set = 5;

            this.EA_11_MoreThanOneRectifierFailure = new ElementAlarm(this.TableAlarm, 11, "More Than One Rectifier Failure", SomeEnum.severity_type.major, 1, () => this.NumberRect_DCFail > 1 && !this.EA_06_MainsFailure.myActivationRules(), "More than one rectifier must be replaced");

            // Compares the number of rectifiers present with the configured minimum, and equal
            // counts do not alarm. For example, 4 present against a minimum of 4 is fine, while 3
            // raises the alarm.
            this.EA_12_Missing_Rectifiers = new ElementAlarm(this.TableAlarm, 12, "Missing Rectifiers", SomeEnum.severity_type.major, 1, () => this.NumberRect_Present < this.Conf_MinimalNumberOfRectifiers, "There is not enough rectifier according to the minimal number of rectifier configuration element");

            // Bit 13 alone is not enough: the alarm stays off while myBatteryTestState is
            // FAILED_CANCELED.
            this.EA_13_BatteryLastTestFailed = new ElementAlarm(this.TableAlarm, 13, "Battery Last Test Failed", SomeEnum.severity_type.minor, 3, () => this.AlarmVector(13, this._AlarmVector) && this.myBatteryTestState != SomeEnum.BatteryTestState.FAILED_CANCELED, "The last battery test did not succeed. Maybe the battery should be replaced.");

            this.EA_14_BatteryOnDischarge = new ElementAlarm(this.TableAlarm, 14, "Battery On Discharge", SomeEnum.severity_type.minor, 3, () => this.AlarmVector(14, this._AlarmVector), "The battery is discharging. This means that the load is too high for the installed rectifiers. This alarm is inactive when the system in AC Failure or during a battery test.");

            // The rule is wrapped in try/catch. Any exception thrown while reading the_battery or
            // the vector is logged to the exception list, and the alarm is reported as off.
            this.EA_17_LVDOpened = new ElementAlarm(this.TableAlarm, 17, "Battery LVD Relay Open", SomeEnum.severity_type.major, 3, () =>
            {
                try
                {
                    // For MCU_1848 and MCU_1X6, only the battery's Must_Open_LVD request drives
                    // the alarm. Other masters also raise it from bit 17 of the vector.
                    if (this.MCUMasterType(DaltaliaProducts.MCU_1848.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_1X6.Software12NC))
                        return (this.the_battery.Must_Open_LVD);
                    else
                        return (this.AlarmVector(17, this._AlarmVector) || this.the_battery.Must_Open_LVD)
                                ;
                }
                catch (Exception e1)
                {
                    minenorMonitoringGlobals.debug.AddToList_Exceptions(e1);
                    return false;
                }
            }, "The battery Low Voltage Disconnector is open. On Systems without LVD_Status signal, the alarm is present only if the signal LVD_COM asks to open the LVD");

            this.EA_18_BatteryTemperatureHigh = new ElementAlarm(this.TableAlarm, 18, "Battery Temperature Too High", SomeEnum.severity_type.minor, 3, () => this.AlarmVector(18, this._AlarmVector), "The temperature of the battery is too high.");

            this.EA_19_BatteryTemperatureLow = new ElementAlarm(this.TableAlarm, 19, "Battery Temperature Too Low", SomeEnum.severity_type.minor, 3, () => this.AlarmVector(19, this._AlarmVector), "The temperature of the battery is too low.");

            this.EA_20_BatteryTemperatureSensorFailure = new ElementAlarm(this.TableAlarm, 20, "Battery Temperature Sensor Fail", SomeEnum.severity_type.minor, 3, () => this.AlarmVector(20, this._AlarmVector), "The battery temperature sense (NTC) is not connected or is defect.");

            // The ambient temperature alarms are built only for the masters listed here. Their
            // rules call the AmbientTemperature helper methods rather than reading the vector.
            if (this.MCUMasterType(DaltaliaProducts.MCU_1848.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_1X6.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_30110.Software12NC)
                || this.MCUMasterType(DaltaliaProducts.MCU_3096.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_30125.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_0024.Software12NC)
                || this.MCUMasterType(DaltaliaProducts.MCU_0948.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_0548.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_0348M4.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_0948DW.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC))
                {
                this.EA_21_AmbientTemperatureHigh = new ElementAlarm(this.TableAlarm, 21, "Ambient Temperature Too High", SomeEnum.severity_type.minor, 0, () => AmbientTemperatureHighAlarm(), "The ambient temperature is too high.");

                this.EA_22_AmbientTemperatureLow = new ElementAlarm(this.TableAlarm, 22, "Ambient Temperature Too Low", SomeEnum.severity_type.minor, 0, () => AmbientTemperatureLowAlarm(), "The ambient temperature is too low.");

                this.EA_23_AmbientTemperatureSensorFailure = new ElementAlarm(this.TableAlarm, 23, "Ambient Temperature Sensor Fail", SomeEnum.severity_type.minor, 0, () => AmbientTemperatureSenseError(), "The ambiant temperature sense (NTC) is not connected or is defect");
                }

            // The humidity alarm is created only when the master is MCU_0548.
            if (this.MCUMasterType(DaltaliaProducts.MCU_0548.Software12NC))
                {
                    this.EA_24_HumidityOutOfRange = new ElementAlarm(this.TableAlarm, 24, "Humidity Out Of Range", SomeEnum.severity_type.warning, 0, () => HumidityRelAlarm(), "The humidity is out of range");
                }

            // Digital inputs 1 to 4 are created for every master and map to vector bits 25 to 28.
            // Inputs 1 and 2 carry breaker names and fixed severities, while inputs 3 and 4 start
            // with severity none.
            this.EA_25_DigitalInput1 = new ElementAlarm(this.TableAlarm, 25, "Distribution Breaker Open", SomeEnum.severity_type.major, 1, () => this.AlarmVector(25, this._AlarmVector), "This alarm is related to digital input 1");
            this.EA_26_DigitalInput2 = new ElementAlarm(this.TableAlarm, 26, "Battery Breaker Open", SomeEnum.severity_type.minor, 2, () => this.AlarmVector(26, this._AlarmVector), "This alarm is related to digital input 2");
            this.EA_27_DigitalInput3 = new ElementAlarm(this.TableAlarm, 27, "Digital Input 3", SomeEnum.severity_type.none, 0, () => this.AlarmVector(27, this._AlarmVector), "This alarm is related to digital input 3");
            this.EA_28_DigitalInput4 = new ElementAlarm(this.TableAlarm, 28, "Digital Input 4", SomeEnum.severity_type.none, 0, () => this.AlarmVector(28, this._AlarmVector), "This alarm is related to digital input 4");

            // Inputs 5 and 6 are created for the listed masters. For MCU_0948 they are created
            // only when its soft-specific ID is valid and equals 1 or 2, and the ID 2 rename block
            // below relies on that.
            if (this.MCUMasterType(DaltaliaProducts.MCU_30110.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_30125.Software12NC)
                || this.MCUMasterType(DaltaliaProducts.MCU_3096.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_0024.Software12NC)
                || this.MCUMasterType(DaltaliaProducts.MCU_0548.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_0948DW.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_0348M4.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC)
                || this.MCUMasterType(DaltaliaProducts.MCU_1X6.Software12NC)
                || (this.MCUMasterType(DaltaliaProducts.MCU_0948.Software12NC)
                && this.myNodeMCUMaster.CO_Conf_SoftSpecificID.valid && (this.myNodeMCUMaster.CO_Conf_SoftSpecificID.value == 1 || this.myNodeMCUMaster.CO_Conf_SoftSpecificID.value == 2)))
            {
                this.EA_29_DigitalInput5 = new ElementAlarm(this.TableAlarm, 29, "Digital Input 5", SomeEnum.severity_type.none, 0, () => this.AlarmVector(29, this._AlarmVector), "This alarm is related to digital input 5");
                this.EA_30_DigitalInput6 = new ElementAlarm(this.TableAlarm, 30, "Digital Input 6", SomeEnum.severity_type.none, 0, () => this.AlarmVector(30, this._AlarmVector), "This alarm is related to digital input 6");

                // On MCU_1X6 these inputs are still created, but their severity is set to
                // disabled.
                if (this.MCUMasterType(DaltaliaProducts.MCU_1X6.Software12NC))
                {
                    this.EA_29_DigitalInput5.SeverityType = SomeEnum.severity_type.disabled;
                    this.EA_30_DigitalInput6.SeverityType = SomeEnum.severity_type.disabled;
                }

            }

            // Inputs 7 and 8 use a narrower condition than inputs 5 and 6: MCU_0348M4 is absent,
            // and MCU_0948 needs an ID of exactly 1. So on MCU_0948 with ID 2, these alarms are
            // not created.
            if (this.MCUMasterType(DaltaliaProducts.MCU_30110.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_30125.Software12NC)
                || this.MCUMasterType(DaltaliaProducts.MCU_3096.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_0024.Software12NC)
                || this.MCUMasterType(DaltaliaProducts.MCU_0548.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_0948DW.Software12NC) || this.MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC)
                || this.MCUMasterType(DaltaliaProducts.MCU_1X6.Software12NC)
                || (this.MCUMasterType(DaltaliaProducts.MCU_0948.Software12NC)
                && this.myNodeMCUMaster.CO_Conf_SoftSpecificID.valid && this.myNodeMCUMaster.CO_Conf_SoftSpecificID.value == 1))
            {
                this.EA_31_DigitalInput7 = new ElementAlarm(this.TableAlarm, 31, "Digital Input 7", SomeEnum.severity_type.none, 0, () => this.AlarmVector(31, this._AlarmVector), "This alarm is related to digital input 7");
                this.EA_32_DigitalInput8 = new ElementAlarm(this.TableAlarm, 32, "Digital Input 8", SomeEnum.severity_type.none, 0, () => this.AlarmVector(32, this._AlarmVector), "This alarm is related to digital input 8");

                if (this.MCUMasterType(DaltaliaProducts.MCU_1X6.Software12NC))
                {
                    this.EA_31_DigitalInput7.SeverityType = SomeEnum.severity_type.disabled;
                    this.EA_32_DigitalInput8.SeverityType = SomeEnum.severity_type.disabled;
                }
            }

            // Inputs 9 to 11 exist only on MCU_0948 with a valid soft-specific ID of 1.
            if (this.MCUMasterType(DaltaliaProducts.MCU_0948.Software12NC) && this.myNodeMCUMaster.CO_Conf_SoftSpecificID.valid
                && this.myNodeMCUMaster.CO_Conf_SoftSpecificID.value == 1)
            {
                // These rules read the master node's DIG_09 to DIG_11 directly instead of the
                // vector. Each fires when the input differs from its matching input*_Is_NC flag,
                // and stays off if myNodeMCUMaster is null when the rule is evaluated.
                this.EA_33_DigitalInput9 = new ElementAlarm(this.TableAlarm, 33, "Digital Input 9", SomeEnum.severity_type.none, 0, () => this.myNodeMCUMaster != null && (this.myNodeMCUMaster.DIG_09 != this.input9_Is_NC), "This alarm is related to digital input 9");
                this.EA_34_DigitalInput10 = new ElementAlarm(this.TableAlarm, 34, "Digital Input 10", SomeEnum.severity_type.none, 0, () => this.myNodeMCUMaster != null && (this.myNodeMCUMaster.DIG_10 != this.input10_Is_NC), "This alarm is related to digital input 10");
                this.EA_35_DigitalInput11 = new ElementAlarm(this.TableAlarm, 35, "Digital Input 11", SomeEnum.severity_type.none, 0, () => this.myNodeMCUMaster != null && (this.myNodeMCUMaster.DIG_11 != this.input11_Is_NC), "This alarm is related to digital input 11");
            }

            // The renames rely on the alarms created above under the same MCU_0948 condition. With
            // ID 1, all of EA_26 to EA_35 exist, and EA_25 keeps its breaker name.
            if (this.MCUMasterType(DaltaliaProducts.MCU_0948.Software12NC) && this.myNodeMCUMaster.CO_Conf_SoftSpecificID.valid
                && this.myNodeMCUMaster.CO_Conf_SoftSpecificID.value == 1)
            {
                // With S/S id = 1 renames shifts the digital inputs by one
                this.EA_26_DigitalInput2.name = "Digital Input 1";
                this.EA_27_DigitalInput3.name = "Digital Input 2";
                this.EA_28_DigitalInput4.name = "Digital Input 3";
                this.EA_29_DigitalInput5.name = "Digital Input 4";
                this.EA_30_DigitalInput6.name = "Digital Input 5";
                this.EA_31_DigitalInput7.name = "Digital Input 6";
                this.EA_32_DigitalInput8.name = "Digital Input 7";
                this.EA_33_DigitalInput9.name = "Digital Input 8";
                this.EA_34_DigitalInput10.name = "Digital Input 9";
                this.EA_35_DigitalInput11.name = "Digital Input 10";
            }
            else if (this.MCUMasterType(DaltaliaProducts.MCU_0948.Software12NC) && this.myNodeMCUMaster.CO_Conf_SoftSpecificID.valid
                && this.myNodeMCUMaster.CO_Conf_SoftSpecificID.value == 2)
            {
                // With S/S id = 2 renames shifts the digital inputs by two
                this.EA_27_DigitalInput3.name = "Digital Input 1";
                // With ID 2, only EA_27 to EA_30 are renamed. EA_25 and EA_26 keep their breaker
                // names, and EA_31 onward are not created for this ID.
                this.EA_28_DigitalInput4.name = "Digital Input 2";
                this.EA_29_DigitalInput5.name = "Digital Input 3";
                this.EA_30_DigitalInput6.name = "Digital Input 4";
            }
        }
        #endregion


    }
    #endregion

}
