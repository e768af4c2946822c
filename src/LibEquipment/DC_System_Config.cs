/*
 * Builds the device's configuration table. Each ElementConfig ties a numbered, grouped setting
 * with a unit to two delegates: a getter that formats the live value as text, and a setter that
 * parses text back into the same field and returns a SetValueCode. Most numeric entries read and
 * write fields of the SysModel configuration records, and take their parse bounds and displayed
 * range from the matching _MIN and _MAX records. MCUMasterType checks, sometimes combined with the
 * master node's SoftSpecificID, decide which entries are created, so the table's contents depend
 * on the detected master hardware. Everything is built in one pass, and AddStandardEquipmentConfig
 * runs last.
 */
using System;
using System.Windows.Forms;
using Minenor.LibElements;
using Minenor.LibModels;

namespace Minenor.LibEquipment
{
    public partial class DC_System : Equipment
    {
        /// <summary>
        /// Each delegate below is a closure over this instance, so later get and set calls always
        /// reach the current field values. The range strings and default texts passed as plain
        /// arguments are different: they are computed only once, while this method runs. For
        /// example, if Float_25 is 53.5 when this runs, whatever SomeFunctions.Range builds from
        /// 53.5 stays attached to entry 1 even after a later set changes the field to 54.
        /// </summary>
        public override void InitTableConfig()
        {
            // Entry 1 opens the Bus Voltage group (ids 1 to 11). The ElementConfig arguments come
            // in a fixed order: table, numeric id, display name, group, an empty string, unit,
            // getter, setter, description, range text. Every entry below follows that order, with
            // optional type and licence arguments at the end.
            EC_DCBusVotageAt25 = new ElementConfig(TableConfig, 1, "DC Bus Float Voltage at 25 degC",
                "Bus Voltage", "", SomeEnum.Unit.Volt,
                delegate()
                {
                    // "F2" always gives two decimals, and the number format comes from
                    // MinenorStaticVars rather than the thread culture, so 53.5 reads back as
                    // "53.50" with the same decimal separator on every machine. That keeps the
                    // text that is read back parseable by the setter.
                    return SysModel.MyConfig_Vbus.Float_25.ToString("F2", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    // The model field is passed by ref, so a successful parse writes straight into
                    // SysModel.MyConfig_Vbus. The last two arguments are the bounds for this same
                    // field, taken from the _MIN and _MAX records. TrySet turns the helper's
                    // result into the SetValueCode handed back to whoever set the value. Entries 2
                    // to 9 repeat this pattern with the flag argument false.
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Vbus.Float_25,
                                    false,
                                    SysModel.MyConfig_Vbus_MIN.Float_25,
                                    SysModel.MyConfig_Vbus_MAX.Float_25
                                    ));
                },
                "The floating dc bus voltage of the system at 25 Celsius degree",
                SomeFunctions.Range(SysModel.MyConfig_Vbus_MIN.Float_25, SysModel.MyConfig_Vbus_MAX.Float_25, SysModel.MyConfig_Vbus.Float_25)
                );

            // Entries 2 to 9 form four threshold/hysteresis pairs on MyConfig_Vbus, in the order
            // Extra_Low, Low, High, Extra_High. Each pair uses consecutive ids, the threshold
            // first and its hysteresis next.
            EC_DCBusVoltageExtraLow = new ElementConfig(TableConfig, 2, "DC Bus Voltage Extra Low",
                "Bus Voltage", "", SomeEnum.Unit.Volt,
                delegate()
                {
                    return SysModel.MyConfig_Vbus.Extra_Low.ToString("F2", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    // Each threshold is bounded only by its own _MIN/_MAX pair. No setter here
                    // compares one threshold with another, so any ordering between Extra_Low, Low,
                    // High and Extra_High comes only from how those limit records are filled.
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Vbus.Extra_Low,
                                    false,
                                    SysModel.MyConfig_Vbus_MIN.Extra_Low,
                                    SysModel.MyConfig_Vbus_MAX.Extra_Low
                                    ));
                },
                "The bus voltage under which the alarm 'DC Bus Voltage Extra Low' is set.",
                SomeFunctions.Range(SysModel.MyConfig_Vbus_MIN.Extra_Low, SysModel.MyConfig_Vbus_MAX.Extra_Low, SysModel.MyConfig_Vbus.Extra_Low)
                );

            // This hysteresis is a separate field with its own bounds. It is stored and validated
            // on its own, independent of the Extra_Low value it belongs to.
            EC_DCBusVoltageExtraLowHyst = new ElementConfig(TableConfig, 3, "DC Bus Voltage Extra Low Hysteresis",
                "Bus Voltage", "", SomeEnum.Unit.Volt,
                delegate()
                {
                    return SysModel.MyConfig_Vbus.Extra_Low_Hyst.ToString("F2", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    // Same float setter with the flag false. Only the field and the bound pair
                    // differ from the threshold entry above.
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Vbus.Extra_Low_Hyst,
                                    false,
                                    SysModel.MyConfig_Vbus_MIN.Extra_Low_Hyst,
                                    SysModel.MyConfig_Vbus_MAX.Extra_Low_Hyst
                                    ));
                },
                "The voltage hysteresis on the alarm 'DC Bus Voltage Extra Low'.",
                SomeFunctions.Range(SysModel.MyConfig_Vbus_MIN.Extra_Low_Hyst, SysModel.MyConfig_Vbus_MAX.Extra_Low_Hyst, SysModel.MyConfig_Vbus.Extra_Low_Hyst)
                );

            // Ids 4 and 5 cover the Low threshold and its hysteresis and follow the same
            // getter/setter shape as ids 2 and 3.
            EC_DCBusVoltageLow = new ElementConfig(TableConfig, 4, "DC Bus Voltage Low",
                "Bus Voltage", "", SomeEnum.Unit.Volt,
                delegate()
                {
                    return SysModel.MyConfig_Vbus.Low.ToString("F2", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Vbus.Low,
                                    false,
                                    SysModel.MyConfig_Vbus_MIN.Low,
                                    SysModel.MyConfig_Vbus_MAX.Low
                                    ));
                },
                "The bus voltage under which the alarm 'DC Bus Voltage Low' is set.",
                SomeFunctions.Range(SysModel.MyConfig_Vbus_MIN.Low, SysModel.MyConfig_Vbus_MAX.Low, SysModel.MyConfig_Vbus.Low)
                );

            // The description text passed to this entry is used as it stands.
            EC_DCBusVoltageLowHyst = new ElementConfig(TableConfig, 5, "DC Bus Voltage Low Hysteresis",
                "Bus Voltage", "", SomeEnum.Unit.Volt,
                delegate()
                {
                    return SysModel.MyConfig_Vbus.Low_Hyst.ToString("F2", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Vbus.Low_Hyst,
                                    false,
                                    SysModel.MyConfig_Vbus_MIN.Low_Hyst,
                                    SysModel.MyConfig_Vbus_MAX.Low_Hyst
                                    ));
                },
                "The voltage hysteresis on the alarm 'DC Bus Voltage Low",
                SomeFunctions.Range(SysModel.MyConfig_Vbus_MIN.Low_Hyst, SysModel.MyConfig_Vbus_MAX.Low_Hyst, SysModel.MyConfig_Vbus.Low_Hyst)
                );

            // Ids 6 to 9 mirror ids 2 to 5 for the upper thresholds. Their descriptions say "over
            // which" instead of "under which".
            EC_DCBusVoltageHigh = new ElementConfig(TableConfig, 6, "DC Bus Voltage High",
                "Bus Voltage", "", SomeEnum.Unit.Volt,
                delegate()
                {
                    return SysModel.MyConfig_Vbus.High.ToString("F2", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Vbus.High,
                                    false,
                                    SysModel.MyConfig_Vbus_MIN.High,
                                    SysModel.MyConfig_Vbus_MAX.High
                                    ));
                },
                "The bus voltage over which the alarm 'DC Bus Voltage High' is set.",
                SomeFunctions.Range(SysModel.MyConfig_Vbus_MIN.High, SysModel.MyConfig_Vbus_MAX.High, SysModel.MyConfig_Vbus.High)
                );

            // Hysteresis for High. It uses the same field-by-ref pattern with High_Hyst bounds.
            EC_DCBusVoltageHighHyst = new ElementConfig(TableConfig, 7, "DC Bus Voltage High Hysteresis",
                "Bus Voltage", "", SomeEnum.Unit.Volt,
                delegate()
                {
                    return SysModel.MyConfig_Vbus.High_Hyst.ToString("F2", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Vbus.High_Hyst,
                                    false,
                                    SysModel.MyConfig_Vbus_MIN.High_Hyst,
                                    SysModel.MyConfig_Vbus_MAX.High_Hyst
                                    ));
                },
                "The voltage hysteresis on the alarm 'DC Bus Voltage High",
                SomeFunctions.Range(SysModel.MyConfig_Vbus_MIN.High_Hyst, SysModel.MyConfig_Vbus_MAX.High_Hyst, SysModel.MyConfig_Vbus.High_Hyst)
                );

            // Extra_High threshold, id 8. It is still part of the Bus Voltage group.
            EC_DCBusVoltageExtraHigh = new ElementConfig(TableConfig, 8, "DC Bus Voltage Extra High",
                "Bus Voltage", "", SomeEnum.Unit.Volt,
                delegate()
                {
                    return SysModel.MyConfig_Vbus.Extra_High.ToString("F2", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Vbus.Extra_High,
                                    false,
                                    SysModel.MyConfig_Vbus_MIN.Extra_High,
                                    SysModel.MyConfig_Vbus_MAX.Extra_High
                                    ));
                },
                "The bus voltage over which the alarm 'DC Bus Voltage Extra High' is set.",
                SomeFunctions.Range(SysModel.MyConfig_Vbus_MIN.Extra_High, SysModel.MyConfig_Vbus_MAX.Extra_High, SysModel.MyConfig_Vbus.Extra_High)
                );

            // Last of the threshold pairs, id 9.
            EC_DCBusVoltageExtraHighHyst = new ElementConfig(TableConfig, 9, "DC Bus Voltage Extra High Hysteresis",
                "Bus Voltage", "", SomeEnum.Unit.Volt,
                delegate()
                {
                    return SysModel.MyConfig_Vbus.Extra_High_Hyst.ToString("F2", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Vbus.Extra_High_Hyst,
                                    false,
                                    SysModel.MyConfig_Vbus_MIN.Extra_High_Hyst,
                                    SysModel.MyConfig_Vbus_MAX.Extra_High_Hyst
                                    ));
                },
                "The voltage hysteresis on the alarm 'DC Bus Voltage Extra High",
                SomeFunctions.Range(SysModel.MyConfig_Vbus_MIN.Extra_High_Hyst, SysModel.MyConfig_Vbus_MAX.Extra_High_Hyst, SysModel.MyConfig_Vbus.Extra_High_Hyst)
                );

            // Entry 10 still writes to MyConfig_Vbus, but it passes the flag argument as true,
            // unlike ids 1 to 9. Whatever behaviour TryParseAndWriteFloat ties to that flag
            // therefore differs for this field.
            EC_LVDDisconnectVoltage = new ElementConfig(TableConfig, 10, "LVD Disconnect Voltage",
                "Bus Voltage", "", SomeEnum.Unit.Volt,
                delegate()
                {
                    return SysModel.MyConfig_Vbus.LVD_DisconnectVoltage.ToString("F2", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Vbus.LVD_DisconnectVoltage,
                                    true,
                                    SysModel.MyConfig_Vbus_MIN.LVD_DisconnectVoltage,
                                    SysModel.MyConfig_Vbus_MAX.LVD_DisconnectVoltage
                                    ));
                },
                "The dc bus voltage under which the battery must be disconnected of the bus. This allows preserving the battery life. The load will be unpowered.",
                SomeFunctions.Range(SysModel.MyConfig_Vbus_MIN.LVD_DisconnectVoltage, SysModel.MyConfig_Vbus_MAX.LVD_DisconnectVoltage, SysModel.MyConfig_Vbus.LVD_DisconnectVoltage)
                );

            // Entry 11 is the only integer entry in the Bus Voltage group, and its unit is seconds
            // instead of volts.
            EC_LVDDisconnectDelay = new ElementConfig(TableConfig, 11, "LVD Disconnect Delay",
                "Bus Voltage", "", SomeEnum.Unit.second,
                delegate()
                {
                    // An unsigned integer has no decimal part, so plain ToString() is used without
                    // "F2" or the shared format. 30 reads back as "30".
                    return SysModel.MyConfig_Vbus.LVD_DisconnectDelaySeconds.ToString();
                },
                delegate(String value)
                {
                    // The unsigned variant takes no flag argument, only the text, the field by ref
                    // and its min/max from the limits records.
                    return TrySet(SomeFunctions.TryParseAndWriteUInt(
                                    value,
                                    ref SysModel.MyConfig_Vbus.LVD_DisconnectDelaySeconds,
                                    SysModel.MyConfig_Vbus_MIN.LVD_DisconnectDelaySeconds,
                                    SysModel.MyConfig_Vbus_MAX.LVD_DisconnectDelaySeconds
                                    ));
                },
                "The delay in second before disconnecting the battery if the dc bus voltage is under the configured disconnected voltage. This avoids disconnection during a low bus transient.",
                SomeFunctions.Range(SysModel.MyConfig_Vbus_MIN.LVD_DisconnectDelaySeconds, SysModel.MyConfig_Vbus_MAX.LVD_DisconnectDelaySeconds, SysModel.MyConfig_Vbus.LVD_DisconnectDelaySeconds)
                );

            // Ids jump from 11 to 21 as the group changes to Temperature Compensation. Ids are
            // chosen per group and do not have to follow each other.
            EC_TemperatureCompensationSlope = new ElementConfig(TableConfig, 21, "Temperature Compensation Slope",
                "Temperature Compensation", "", SomeEnum.Unit.mVbyDegreeC,
                delegate()
                {
                    // Slope is an integer, so ToString() gives a whole number such as "-72", with
                    // no decimals.
                    return SysModel.MyConfig_TempCompensation.Slope.ToString();
                },
                delegate(String value)
                {
                    // TryParseAndWriteInt is the signed integer variant and takes the same flag as
                    // the float helper, passed true here. Bounds come from
                    // MyConfig_TempCompensation_MIN and _MAX.
                    return TrySet(SomeFunctions.TryParseAndWriteInt(
                                    value,
                                    ref SysModel.MyConfig_TempCompensation.Slope,
                                    true,
                                    SysModel.MyConfig_TempCompensation_MIN.Slope,
                                    SysModel.MyConfig_TempCompensation_MAX.Slope
                                    ));
                },
                "The slope of the battery temperature compensation in mv/degree. For a 48V system, -72mV/degree is often used.",
                SomeFunctions.Range(SysModel.MyConfig_TempCompensation_MIN.Slope, SysModel.MyConfig_TempCompensation_MAX.Slope, SysModel.MyConfig_TempCompensation.Slope)
                );

            // Ids 22 and 23 hold the two compensation limits as separate float fields in volts,
            // each with its own bounds and the flag true.
            EC_MaximumPositiveTemperatureCompensation = new ElementConfig(TableConfig, 22, "Maximum Positive Temperature Compensation",
                "Temperature Compensation", "", SomeEnum.Unit.Volt,
                delegate()
                {
                    return SysModel.MyConfig_TempCompensation.Max_Positive_Temp_Compensation.ToString("F2", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    // Same float parse with the flag true, as for the slope.
                    // Max_Positive_Temp_Compensation is written in place on success.
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_TempCompensation.Max_Positive_Temp_Compensation,
                                    true,
                                    SysModel.MyConfig_TempCompensation_MIN.Max_Positive_Temp_Compensation,
                                    SysModel.MyConfig_TempCompensation_MAX.Max_Positive_Temp_Compensation
                                    ));
                },
                "The maximal allowed positive compensation.",
                SomeFunctions.Range(SysModel.MyConfig_TempCompensation_MIN.Max_Positive_Temp_Compensation, SysModel.MyConfig_TempCompensation_MAX.Max_Positive_Temp_Compensation, SysModel.MyConfig_TempCompensation.Max_Positive_Temp_Compensation)
                );

            // The negative-side limit is configured apart from the positive one, so the two do not
            // have to match.
            EC_MaximumNegativeTemperatureCompensation = new ElementConfig(TableConfig, 23, "Maximum Negative Temperature Compensation",
                "Temperature Compensation", "", SomeEnum.Unit.Volt,
                delegate()
                {
                    return SysModel.MyConfig_TempCompensation.Max_Negative_Temp_Compensation.ToString("F2", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    // Same pattern as id 22, with the negative-side field and its bounds.
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_TempCompensation.Max_Negative_Temp_Compensation,
                                    true,
                                    SysModel.MyConfig_TempCompensation_MIN.Max_Negative_Temp_Compensation,
                                    SysModel.MyConfig_TempCompensation_MAX.Max_Negative_Temp_Compensation
                                    ));
                },
                "The maximal allowed negative compensation.",
                SomeFunctions.Range(SysModel.MyConfig_TempCompensation_MIN.Max_Negative_Temp_Compensation, SysModel.MyConfig_TempCompensation_MAX.Max_Negative_Temp_Compensation, SysModel.MyConfig_TempCompensation.Max_Negative_Temp_Compensation)
                );

            // Id 26 is created before id 25, so construction order does not follow the id order.
            // Its range argument is an empty string, so no numeric range is given, and the entry
            // is kept in EC_Rectifier_Model because its disabled flag is set right after.
            EC_Rectifier_Model = new ElementConfig(TableConfig, 26, "Rectifier Model", "Rectifiers", "", SomeEnum.Unit.None,
                delegate()
                {
                    // Both references are checked before Name is read. A missing model, or a model
                    // without a daltaliaProduct, reads back as "Unknown" instead of throwing.
                    if ((theRectifierModel != null) && (theRectifierModel.daltaliaProduct != null))
                        return theRectifierModel.daltaliaProduct.Name;
                    else
                        return "Unknown";
                },
                delegate(String value)
                {
                    // ok only becomes true on a branch that assigns theRectifierModel. Any name
                    // that falls through every check leaves the current model unchanged and
                    // returns BAD_ARGUMENT.
                    bool ok = false;

                    // The name must first be a key in RectifierModel2.listOfRectifierModels. Only
                    // then is it matched against the models allowed for the current master type,
                    // so an unknown name never reaches the type checks.
                    if (RectifierModel2.listOfRectifierModels.ContainsKey(value))
                    {
                        // The master-type tests form an else-if chain, so only the first matching
                        // type's list is tried. Example: "CAR1548TN" with an MCU_0948 master
                        // enters this branch, matches neither name, and ends as BAD_ARGUMENT even
                        // though the name is in the dictionary.
                        if (MCUMasterType(DaltaliaProducts.MCU_0948.Software12NC))
                        {
                            // The comparison uses plain string equality on the model's name field,
                            // so letter case and spacing must match exactly.
                            if (value == RectifierModel2.CAR0948TN.name)
                            {
                                theRectifierModel = RectifierModel2.CAR0948TN;
                                ok = true;
                            }
                            else if (value == RectifierModel2.CAR1048TN.name)
                            {
                                theRectifierModel = RectifierModel2.CAR1048TN;
                                ok = true;
                            }
                        }
                        else if (MCUMasterType(DaltaliaProducts.MCU_0348M4.Software12NC))
                        {
                            // The MCU_0348M4 branch accepts only this one model name.
                            if (value == RectifierModel2.ECOR0348TN.name)
                            {
                                theRectifierModel = RectifierModel2.ECOR0348TN;
                                ok = true;
                            }
                        }
                        else if (MCUMasterType(DaltaliaProducts.MCU_1X6.Software12NC))
                        {
                            // An MCU_1X6 master accepts three model names, tested in turn against
                            // the value.
                            if (value == RectifierModel2.CAR1848TN.name)
                            {
                                theRectifierModel = RectifierModel2.CAR1848TN;
                                ok = true;
                            }
                            else if (value == RectifierModel2.CAR1548TN.name)
                            {
                                theRectifierModel = RectifierModel2.CAR1548TN;
                                ok = true;
                            }
                            else if (value == RectifierModel2.CAR2648TN.name)
                            {
                                theRectifierModel = RectifierModel2.CAR2648TN;
                                ok = true;
                            }
                        }
                    }

                    // The result is reduced to one of two codes. The caller cannot tell an unknown
                    // name from a name that this master type does not allow.
                    if (ok)
                        return SomeEnum.SetValueCode.OK;
                    else
                        return SomeEnum.SetValueCode.BAD_ARGUMENT;
                },
                "The rectifier model", ""
                );
            // This must run after the constructor above, since it writes through
            // EC_Rectifier_Model. The entry is enabled only for MCU_0948 and MCU_1X6 masters and
            // marked disabled for every other master type.
            if (MCUMasterType(DaltaliaProducts.MCU_0948.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_1X6.Software12NC))
            {
                EC_Rectifier_Model.disabled = false;
            }
            else
            {
                EC_Rectifier_Model.disabled = true;
            }

            // Entry 25 stores into Conf_MinimalNumberOfRectifiers, a field of this class, not into
            // SysModel. Its bounds are the literals 0 and 100 instead of values from a limits
            // record.
            EC_MinimalNumberOfPresentRectifiers = new ElementConfig(TableConfig, 25, "Minimal Number Of Present Rectifiers",
                "Rectifiers", "", SomeEnum.Unit.None,
                delegate()
                {
                    // The getter reads the field directly, so it reflects the last stored value.
                    return Conf_MinimalNumberOfRectifiers.ToString();
                },
                delegate(String value)
                {
                    // The literal bounds 0 and 100 go to the unsigned parse helper in place of
                    // _MIN and _MAX values.
                    return TrySet(SomeFunctions.TryParseAndWriteUInt(
                                    value,
                                    ref Conf_MinimalNumberOfRectifiers,
                                    0,
                                    100
                                    ));
                },
                "The minimal number of rectifier which must be present. If there is less present rectifiers, the alarm 'Missing Rectifiers' is set.",
                SomeFunctions.Range(0, 100, 0)
                );

            // Entry 27 turns a comma-separated text into the forced-off rectifier list and back,
            // using a pair of methods on this class. Its range argument is empty.
            EC_ForcedRemoteOffRectifiers = new ElementConfig(TableConfig, 27, "Forced Remote Off Rectifers",
                "Rectifiers", "", SomeEnum.Unit.None,
                delegate()
                {
                    // The text shown is whatever ListForcedRectifierIdToString builds from the
                    // current list.
                    return this.ListForcedRectifierIdToString();
                },
                delegate(String value)
                {
                    // Parsing and storing happen inside ListForcedRectifierIdFromString. This
                    // setter then reports OK after handing the text over.
                    this.ListForcedRectifierIdFromString(value);
                    return SomeEnum.SetValueCode.OK;
                },
                "A list of rectifier which are forced in remote off. The id of the rectifier must be coma separated. Ex: 1,3 will maintain rectifier 1 and 3 off.",
                ""
                );

            // Ids 28 and 29 exist only with an MCU_3048M6 master. On other masters these two EC_
            // fields are not assigned by this method.
            if (MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC))
            {
                EC_RectifierRangeCANNodeIDs = new ElementConfig(TableConfig, 28, "Rectifier CAN Node IDs Range",
                    "Rectifiers", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        // The two node ids are joined with a hyphen. For example, first 2 and last
                        // 9 read back as "2-9", the same shape the setter is given.
                        return first_rect_node_id.ToString() + "-" + last_rect_node_id.ToString();
                    },
                    delegate(String value)
                    {
                        // SetRectifierNodeIdRangeFromString returns a bool. false maps to
                        // BAD_ARGUMENT and true to OK, and what it changes is decided inside that
                        // method.
                        return !this.SetRectifierNodeIdRangeFromString(value) ? SomeEnum.SetValueCode.BAD_ARGUMENT : SomeEnum.SetValueCode.OK;
                    },
                    "", ""
                    );

                // Entry 29 keeps the list of declared rectifier ids as text through a
                // to-string/from-string pair on this class. Both its description and range are
                // empty.
                EC_RectifierDeclaredPresentCANNodeIDs = new ElementConfig(TableConfig, 29, "Rectifier Ids Declared",
                    "Rectifiers", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        return this.ListRectifierDeclaredToString();
                    },
                    delegate(String value)
                    {
                        // As with entry 27, the text goes to the from-string method and OK is
                        // returned afterwards.
                        this.ListRectifierDeclaredFromString(value);
                        return SomeEnum.SetValueCode.OK;
                    },
                    "",
                    ""
                    );
            }

            // Ids 31 to 37 form the Battery group and read and write SysModel.MyConfig_Battery,
            // bounded by MyConfig_Battery_MIN and _MAX.
            EC_BatteryChargeCurrentLimit = new ElementConfig(TableConfig, 31, "Battery Charge Current Limit",
                "Battery", "", SomeEnum.Unit.Ampere,
                delegate()
                {
                    return SysModel.MyConfig_Battery.ICh_Lim1.ToString("F2", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    // While the_battery_predefined_configurations is in predefined mode, nothing
                    // is parsed and the field is left as it is. The setter returns
                    // COMMAND_CANCELED so that value stays under the predefined configuration's
                    // control. Outside that mode, the normal float parse runs.
                    return !the_battery_predefined_configurations.IsInPredefinedMode ? TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Battery.ICh_Lim1,
                                    false,
                                    SysModel.MyConfig_Battery_MIN.ICh_Lim1,
                                    SysModel.MyConfig_Battery_MAX.ICh_Lim1
                                    )) : SomeEnum.SetValueCode.COMMAND_CANCELED;
                },
                "The maximal battery current when the battery is charging. The monitoring regulates the bus voltage in order to satisfy this condition. This parameter is often equal to the nominal battery capacity divided by 10.",
                SomeFunctions.Range(SysModel.MyConfig_Battery_MIN.ICh_Lim1, SysModel.MyConfig_Battery_MAX.ICh_Lim1, SysModel.MyConfig_Battery.ICh_Lim1)
                );

            // Capacity is an unsigned integer in ampere-hours, and like id 31 it is locked while a
            // predefined configuration is active.
            EC_BatteryStringCapacity = new ElementConfig(TableConfig, 32, "Battery String Capacity",
                "Battery", "", SomeEnum.Unit.AmpereHour,
                delegate()
                {
                    return SysModel.MyConfig_Battery.Capacity.ToString();
                },
                delegate(String value)
                {
                    // Same predefined-mode gate as id 31. In predefined mode the setter returns
                    // COMMAND_CANCELED before TryParseAndWriteUInt is reached.
                    return !the_battery_predefined_configurations.IsInPredefinedMode ? TrySet(SomeFunctions.TryParseAndWriteUInt(
                                    value,
                                    ref SysModel.MyConfig_Battery.Capacity,
                                    SysModel.MyConfig_Battery_MIN.Capacity,
                                    SysModel.MyConfig_Battery_MAX.Capacity
                                    )) : SomeEnum.SetValueCode.COMMAND_CANCELED;
                },
                "The battery capacity in Ah.",
                SomeFunctions.Range(SysModel.MyConfig_Battery_MIN.Capacity, SysModel.MyConfig_Battery_MAX.Capacity, SysModel.MyConfig_Battery.Capacity)
                );

            // The temperature thresholds have no predefined-mode gate, so they can be changed in
            // either mode.
            EC_BatteryTemperatureLow = new ElementConfig(TableConfig, 33, "Battery Temperature Low",
                "Battery", "", SomeEnum.Unit.DegreeCelcius,
                delegate()
                {
                    // "F1" shows one decimal, unlike the "F2" used elsewhere. A low limit of -5
                    // reads back as "-5.0".
                    return SysModel.MyConfig_Battery.Temp_Low.ToString("F1", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    // The flag is true here, as for the other signed quantities such as the
                    // temperature compensation entries.
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Battery.Temp_Low,
                                    true,
                                    SysModel.MyConfig_Battery_MIN.Temp_Low,
                                    SysModel.MyConfig_Battery_MAX.Temp_Low
                                    ));
                },
                "The temperature under which the alarm 'Battery Temperature Too Low' must be set.",
                SomeFunctions.Range(SysModel.MyConfig_Battery_MIN.Temp_Low, SysModel.MyConfig_Battery_MAX.Temp_Low, SysModel.MyConfig_Battery.Temp_Low)
                );

            // The high threshold has its own field and bounds, with no check against Temp_Low.
            EC_BatteryTemperatureHigh = new ElementConfig(TableConfig, 34, "Battery Temperature High",
                "Battery", "", SomeEnum.Unit.DegreeCelcius,
                delegate()
                {
                    // Also one decimal. 45 reads back as "45.0".
                    return SysModel.MyConfig_Battery.Temp_High.ToString("F1", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Battery.Temp_High,
                                    true,
                                    SysModel.MyConfig_Battery_MIN.Temp_High,
                                    SysModel.MyConfig_Battery_MAX.Temp_High
                                    ));
                },
                "The temperature over which the alarm 'Battery Temperature Too High' must be set.",
                SomeFunctions.Range(SysModel.MyConfig_Battery_MIN.Temp_High, SysModel.MyConfig_Battery_MAX.Temp_High, SysModel.MyConfig_Battery.Temp_High)
                );

            // A single hysteresis value serves both battery temperature alarms named in the
            // description. It is shown with two decimals and parsed with the flag false.
            EC_BatteryTemperatureHysteresis = new ElementConfig(TableConfig, 35, "Battery Temperature Hysteresis",
                "Battery", "", SomeEnum.Unit.DegreeCelcius,
                delegate()
                {
                    return SysModel.MyConfig_Battery.Temp_Hysteresis.ToString("F2", MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Battery.Temp_Hysteresis,
                                    false,
                                    SysModel.MyConfig_Battery_MIN.Temp_Hysteresis,
                                    SysModel.MyConfig_Battery_MAX.Temp_Hysteresis
                                    ));
                },
                "The hysteresis on the 'Battery Temperature Too High' and 'Battery Temperature Too Low' alarms.",
                SomeFunctions.Range(SysModel.MyConfig_Battery_MIN.Temp_Hysteresis, SysModel.MyConfig_Battery_MAX.Temp_Hysteresis, SysModel.MyConfig_Battery.Temp_Hysteresis)
                );

            // Ids 36 and 37 set the current threshold and hysteresis for the discharge alarm, both
            // as floats in amperes.
            EC_MinimalCurrentForDischargingAlarm = new ElementConfig(TableConfig, 36, "Minimal Current For Discharging Alarm",
                "Battery", "", SomeEnum.Unit.Ampere,
                delegate()
                {
                    // This getter passes only the format provider and no "F2", so it uses the
                    // general format. 1.5 reads back as "1.5", not "1.50", and a whole value such
                    // as 2 as "2".
                    return SysModel.MyConfig_Battery.IsDischargingCurrent.ToString(MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Battery.IsDischargingCurrent,
                                    false,
                                    SysModel.MyConfig_Battery_MIN.IsDischargingCurrent,
                                    SysModel.MyConfig_Battery_MAX.IsDischargingCurrent
                                    ));
                },
                "The minimal discharging current to set the 'Battery On Discharge' alarm.",
                SomeFunctions.Range(SysModel.MyConfig_Battery_MIN.IsDischargingCurrent, SysModel.MyConfig_Battery_MAX.IsDischargingCurrent, SysModel.MyConfig_Battery.IsDischargingCurrent)
                );

            EC_CurrentHysteresisForDischargingAlarm = new ElementConfig(TableConfig, 37, "Current Hysteresis For Discharging Alarm",
                "Battery", "", SomeEnum.Unit.Ampere,
                delegate()
                {
                    // Also the general format, so the number of decimals shown follows the stored
                    // value.
                    return SysModel.MyConfig_Battery.IsDischargingCurrentHyst.ToString(MinenorStaticVars.theNumberFormat);
                },
                delegate(String value)
                {
                    return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                    value,
                                    ref SysModel.MyConfig_Battery.IsDischargingCurrentHyst,
                                    false,
                                    SysModel.MyConfig_Battery_MIN.IsDischargingCurrentHyst,
                                    SysModel.MyConfig_Battery_MAX.IsDischargingCurrentHyst
                                    ));
                },
                "The hysteresis on the 'Battery On Discharge' alarm.",
                SomeFunctions.Range(SysModel.MyConfig_Battery_MIN.IsDischargingCurrentHyst, SysModel.MyConfig_Battery_MAX.IsDischargingCurrentHyst, SysModel.MyConfig_Battery.IsDischargingCurrentHyst)
                );


            // Id 40 exists only on MCU_3048M6. It writes the_battery.NumberOfString instead of a
            // SysModel field, and its unit argument is SomeEnum.Unit.Ampere.
            if (MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC))
            {
                EC_NumberOfBatteryString = new ElementConfig(TableConfig, 40, "Number of Battery String",
                    "Battery", "", SomeEnum.Unit.Ampere,
                    delegate()
                    {
                        // Read from the_battery, so the value shown is the one the battery object
                        // currently holds.
                        return the_battery.NumberOfString.ToString();
                    },
                    delegate(String value)
                    {
                        // The literal bounds 1 and 3 match the "1-3" range text passed to the
                        // constructor below.
                        return TrySet(SomeFunctions.TryParseAndWriteUInt(
                                        value,
                                        ref the_battery.NumberOfString,
                                        1,
                                        3
                                        ));
                    },
                    "The Number of Battery String in the system",
                    "1-3"
                    );
            }

            // Id 41 is created for seven listed master types. MCU_0948, MCU_0548, MCU_0348M4 and
            // MCU_0948DW are absent from the list, so those masters get no shunt rating entry.
            if (MCUMasterType(DaltaliaProducts.MCU_1848.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_1X6.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_30110.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_3096.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_30125.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_0024.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC))
            {
                EC_ShuntRatingAt60mV = new ElementConfig(TableConfig, 41, "Shunt Rating At 60mV",
                    "Battery", "", SomeEnum.Unit.Ampere,
                    delegate()
                    {
                        // General format again, so 500 reads back as "500" and 62.5 as "62.5".
                        return SysModel.MyConfig_Battery.ShuntRatingAt60mV.ToString(MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        // Written into SysModel.MyConfig_Battery.ShuntRatingAt60mV, bounded by its
                        // own _MIN and _MAX values.
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref SysModel.MyConfig_Battery.ShuntRatingAt60mV,
                                        false,
                                        SysModel.MyConfig_Battery_MIN.ShuntRatingAt60mV,
                                        SysModel.MyConfig_Battery_MAX.ShuntRatingAt60mV
                                        ));
                    },
                    "The rating of the battery shunt at 60mV.",
                    SomeFunctions.Range(SysModel.MyConfig_Battery_MIN.ShuntRatingAt60mV, SysModel.MyConfig_Battery_MAX.ShuntRatingAt60mV, SysModel.MyConfig_Battery.ShuntRatingAt60mV)
                    );
            }

            // Ids 42 to 47 add charge limit, capacity and shunt entries for strings 2 and 3, on
            // MCU_3048M6 only. Their setters reuse the string-1 limit fields (ICh_Lim1, Capacity,
            // ShuntRatingAt60mV) from the _MIN and _MAX records. Unlike ids 31 and 32, they do not
            // consult IsInPredefinedMode.
            if (MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC))
            {
                EC_BatteryChargeCurrentLimit2 = new ElementConfig(TableConfig, 42, "Battery 2 Charge Current Limit",
                    "Battery 2", "", SomeEnum.Unit.Ampere,
                    delegate()
                    {
                        // ICh_Lim2 is a separate field of MyConfig_Battery, shown with two
                        // decimals.
                        return SysModel.MyConfig_Battery.ICh_Lim2.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        // The value lands in ICh_Lim2, but the bounds passed are the _MIN and _MAX
                        // values of ICh_Lim1.
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref SysModel.MyConfig_Battery.ICh_Lim2,
                                        false,
                                        SysModel.MyConfig_Battery_MIN.ICh_Lim1,
                                        SysModel.MyConfig_Battery_MAX.ICh_Lim1
                                        ));
                    },
                    "The maximal battery current when the battery is charging. The monitoring regulates the bus voltage in order to satisfy this condition. This parameter is often equal to the nominal battery capacity divided by 10.",
                    SomeFunctions.Range(SysModel.MyConfig_Battery_MIN.ICh_Lim1, SysModel.MyConfig_Battery_MAX.ICh_Lim1, SysModel.MyConfig_Battery.ICh_Lim1)
                    );

                // Capacity2 is unsigned and bounded by the Capacity limits, with no
                // predefined-mode check.
                EC_BatteryStringCapacity2 = new ElementConfig(TableConfig, 43, "Battery 2 String Capacity",
                    "Battery 2", "", SomeEnum.Unit.AmpereHour,
                    delegate()
                    {
                        return SysModel.MyConfig_Battery.Capacity2.ToString();
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteUInt(
                                        value,
                                        ref SysModel.MyConfig_Battery.Capacity2,
                                        SysModel.MyConfig_Battery_MIN.Capacity,
                                        SysModel.MyConfig_Battery_MAX.Capacity
                                        ));
                    },
                    "The battery capacity in Ah.",
                    SomeFunctions.Range(SysModel.MyConfig_Battery_MIN.Capacity, SysModel.MyConfig_Battery_MAX.Capacity, SysModel.MyConfig_Battery.Capacity)
                    );

                // The second string's shunt rating goes into Shunt2RatingAt60mV. The group name
                // "Battery 2" is what sets it apart from id 41, which shares its display name.
                EC_ShuntMCU2RatingAt60mV = new ElementConfig(TableConfig, 44, "Shunt Rating At 60mV",
                    "Battery 2", "", SomeEnum.Unit.Ampere,
                    delegate()
                    {
                        return SysModel.MyConfig_Battery.Shunt2RatingAt60mV.ToString(MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref SysModel.MyConfig_Battery.Shunt2RatingAt60mV,
                                        false,
                                        SysModel.MyConfig_Battery_MIN.ShuntRatingAt60mV,
                                        SysModel.MyConfig_Battery_MAX.ShuntRatingAt60mV
                                        ));
                    },
                    "The rating of the battery shunt at 60mV.",
                    SomeFunctions.Range(SysModel.MyConfig_Battery_MIN.ShuntRatingAt60mV, SysModel.MyConfig_Battery_MAX.ShuntRatingAt60mV, SysModel.MyConfig_Battery.ShuntRatingAt60mV)
                    );

                // The third string's charge limit has the same shape as id 42 and writes ICh_Lim3.
                EC_BatteryChargeCurrentLimit3 = new ElementConfig(TableConfig, 45, "Battery 3 Charge Current Limit",
                    "Battery 3", "", SomeEnum.Unit.Ampere,
                    delegate()
                    {
                        return SysModel.MyConfig_Battery.ICh_Lim3.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref SysModel.MyConfig_Battery.ICh_Lim3,
                                        false,
                                        SysModel.MyConfig_Battery_MIN.ICh_Lim1,
                                        SysModel.MyConfig_Battery_MAX.ICh_Lim1
                                        ));
                    },
                    "The maximal battery current when the battery is charging. The monitoring regulates the bus voltage in order to satisfy this condition. This parameter is often equal to the nominal battery capacity divided by 10.",
                    SomeFunctions.Range(SysModel.MyConfig_Battery_MIN.ICh_Lim1, SysModel.MyConfig_Battery_MAX.ICh_Lim1, SysModel.MyConfig_Battery.ICh_Lim1)
                    );

                // Capacity3 shares the Capacity bounds with the first two strings.
                EC_BatteryStringCapacity3 = new ElementConfig(TableConfig, 46, "Battery 3 String Capacity",
                    "Battery 3", "", SomeEnum.Unit.AmpereHour,
                    delegate()
                    {
                        return SysModel.MyConfig_Battery.Capacity3.ToString();
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteUInt(
                                        value,
                                        ref SysModel.MyConfig_Battery.Capacity3,
                                        SysModel.MyConfig_Battery_MIN.Capacity,
                                        SysModel.MyConfig_Battery_MAX.Capacity
                                        ));
                    },
                    "The battery capacity in Ah.",
                    SomeFunctions.Range(SysModel.MyConfig_Battery_MIN.Capacity, SysModel.MyConfig_Battery_MAX.Capacity, SysModel.MyConfig_Battery.Capacity)
                    );

                // Same display name as ids 41 and 44. Only the "Battery 3" group and the id tell
                // them apart.
                EC_ShuntMCU3RatingAt60mV = new ElementConfig(TableConfig, 47, "Shunt Rating At 60mV",
                    "Battery 3", "", SomeEnum.Unit.Ampere,
                    delegate()
                    {
                        return SysModel.MyConfig_Battery.Shunt3RatingAt60mV.ToString(MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref SysModel.MyConfig_Battery.Shunt3RatingAt60mV,
                                        false,
                                        SysModel.MyConfig_Battery_MIN.ShuntRatingAt60mV,
                                        SysModel.MyConfig_Battery_MAX.ShuntRatingAt60mV
                                        ));
                    },
                    "The rating of the battery shunt at 60mV.",
                    SomeFunctions.Range(SysModel.MyConfig_Battery_MIN.ShuntRatingAt60mV, SysModel.MyConfig_Battery_MAX.ShuntRatingAt60mV, SysModel.MyConfig_Battery.ShuntRatingAt60mV)
                    );
            }
                

                // The Boost (51 to 55) and Battery Test (70 to 76) entries sit outside any if, so
                // they are created for every master type despite their extra indentation. Each
                // carries SomeEnum.LicOptions.Battery as its last argument.
                EC_BoostAutomatic = new ElementConfig(TableConfig, 51,
                    "Boost Automatic",
                    "Boost", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        // bool.ToString() yields "True" or "False", and the setter's boolean parse
                        // is expected to read that text back.
                        return SysModel.MyConfig_Boost.BoostAutomatic.ToString();
                    },
                    delegate(String value)
                    {
                        // TryParseAndWriteBoolean takes no bounds. The Range call below still
                        // passes the _MIN and _MAX booleans, followed by EC_Type.boolean.
                        return TrySet(SomeFunctions.TryParseAndWriteBoolean(
                                        value,
                                        ref SysModel.MyConfig_Boost.BoostAutomatic
                                        ));
                    },
                    "The boost mode must be automatically after the fact that during a mains failure, the bus voltage went under the configured 'Boost Activation Low Voltage'. This allows charging the battery faster.",
                    SomeFunctions.Range(SysModel.MyConfig_Boost_MIN.BoostAutomatic, SysModel.MyConfig_Boost_MAX.BoostAutomatic, SysModel.MyConfig_Boost.BoostAutomatic), SomeEnum.EC_Type.boolean, SomeEnum.LicOptions.Battery);

                // A float voltage from MyConfig_Boost, bounded by MyConfig_Boost_MIN and _MAX and
                // shown with two decimals.
                EC_BoostActivationLowVoltage = new ElementConfig(TableConfig, 52,
                    "Boost Activation Low Voltage",
                    "Boost", "", SomeEnum.Unit.Volt,
                    delegate()
                    {
                        return SysModel.MyConfig_Boost.ActivationLowVoltage.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref SysModel.MyConfig_Boost.ActivationLowVoltage,
                                        false,
                                        SysModel.MyConfig_Boost_MIN.ActivationLowVoltage,
                                        SysModel.MyConfig_Boost_MAX.ActivationLowVoltage
                                        ));
                    },
                    "The voltage under which the boost mode can be activated.",
                    SomeFunctions.Range(SysModel.MyConfig_Boost_MIN.ActivationLowVoltage, SysModel.MyConfig_Boost_MAX.ActivationLowVoltage, SysModel.MyConfig_Boost.ActivationLowVoltage), SomeEnum.LicOptions.Battery
                    );


                // Termination voltage is bounded on its own. Nothing here compares it with
                // ActivationLowVoltage.
                EC_BoostTerminationVoltage = new ElementConfig(TableConfig, 53,
                    "Boost Termination Voltage",
                    "Boost", "", SomeEnum.Unit.Volt,
                    delegate()
                    {
                        return SysModel.MyConfig_Boost.TerminationVoltage.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref SysModel.MyConfig_Boost.TerminationVoltage,
                                        false,
                                        SysModel.MyConfig_Boost_MIN.TerminationVoltage,
                                        SysModel.MyConfig_Boost_MAX.TerminationVoltage
                                        ));
                    },
                    "The voltage over which the system must go back to floating mode.",
                    SomeFunctions.Range(SysModel.MyConfig_Boost_MIN.TerminationVoltage, SysModel.MyConfig_Boost_MAX.TerminationVoltage, SysModel.MyConfig_Boost.TerminationVoltage), SomeEnum.LicOptions.Battery
                    );


                // Termination current in amperes follows the same float pattern with the flag
                // false.
                EC_BoostTerminationCurrent = new ElementConfig(TableConfig, 54,
                    "Boost Termination Current",
                    "Boost", "", SomeEnum.Unit.Ampere,
                    delegate()
                    {
                        return SysModel.MyConfig_Boost.TerminationCurrent.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref SysModel.MyConfig_Boost.TerminationCurrent,
                                        false,
                                        SysModel.MyConfig_Boost_MIN.TerminationCurrent,
                                        SysModel.MyConfig_Boost_MAX.TerminationCurrent
                                        ));
                    },
                    "The battery charging current under which the system must go back to floating mode.",
                    SomeFunctions.Range(SysModel.MyConfig_Boost_MIN.TerminationCurrent, SysModel.MyConfig_Boost_MAX.TerminationCurrent, SysModel.MyConfig_Boost.TerminationCurrent), SomeEnum.LicOptions.Battery
                    );

                // An unsigned count of minutes. Its getter passes the shared format provider even
                // though an integer has no decimal separator, so 90 reads back as "90".
                EC_BoostTerminationTime = new ElementConfig(TableConfig, 55,
                    "Boost Termination Time",
                    "Boost", "", SomeEnum.Unit.minute,
                    delegate()
                    {
                        return SysModel.MyConfig_Boost.TerminationTime.ToString(MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        // Bounded by TerminationTime from the boost _MIN and _MAX records.
                        return TrySet(SomeFunctions.TryParseAndWriteUInt(
                                        value,
                                        ref SysModel.MyConfig_Boost.TerminationTime,
                                        SysModel.MyConfig_Boost_MIN.TerminationTime,
                                        SysModel.MyConfig_Boost_MAX.TerminationTime
                                        ));
                    },
                    "The time in minute after which the system must go back in floating mode.",
                    SomeFunctions.Range(SysModel.MyConfig_Boost_MIN.TerminationTime, SysModel.MyConfig_Boost_MAX.TerminationTime, SysModel.MyConfig_Boost.TerminationTime), SomeEnum.LicOptions.Battery);


                // Ids 70 to 76 configure the battery test through SysModel.MyConfig_TestBat and
                // its _MIN and _MAX records.
                EC_BatteryTestEndVoltage = new ElementConfig(TableConfig, 70,
                    "Battery Test End Voltage",
                    "Battery Test", "", SomeEnum.Unit.Volt,
                    delegate()
                    {
                        return SysModel.MyConfig_TestBat.End_Voltage.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref SysModel.MyConfig_TestBat.End_Voltage,
                                        false,
                                        SysModel.MyConfig_TestBat_MIN.End_Voltage,
                                        SysModel.MyConfig_TestBat_MAX.End_Voltage
                                        ));
                    },
                    "The voltage at which any battery test must be stopped.",
                    SomeFunctions.Range(SysModel.MyConfig_TestBat_MIN.End_Voltage, SysModel.MyConfig_TestBat_MAX.End_Voltage, SysModel.MyConfig_TestBat.End_Voltage), SomeEnum.LicOptions.Battery
                    );

                // Stored as a float in percent, so 30 means 30 and not 0.30. "F2" shows it as
                // "30.00".
                EC_BatteryTestDischargeRatio = new ElementConfig(TableConfig, 71,
                    "Battery Test Discharge Ratio",
                    "Battery Test", "", SomeEnum.Unit.percent,
                    delegate()
                    {
                        return SysModel.MyConfig_TestBat.Discharge_RatioCapacity.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref SysModel.MyConfig_TestBat.Discharge_RatioCapacity,
                                        false,
                                        SysModel.MyConfig_TestBat_MIN.Discharge_RatioCapacity,
                                        SysModel.MyConfig_TestBat_MAX.Discharge_RatioCapacity
                                        ));
                    },
                    "The ratio of the battery capacity to discharge. If 30 is set, 30% of the battery will be discharged during the test",
                    SomeFunctions.Range(SysModel.MyConfig_TestBat_MIN.Discharge_RatioCapacity, SysModel.MyConfig_TestBat_MAX.Discharge_RatioCapacity, SysModel.MyConfig_TestBat.Discharge_RatioCapacity), SomeEnum.LicOptions.Battery
                    );

                // An unsigned day count. Whether 0 is accepted depends on DaysPeriod in
                // MyConfig_TestBat_MIN, since those bounds are what the setter checks against.
                EC_BatteryTestInterval = new ElementConfig(TableConfig, 72,
                    "Battery Test Interval",
                    "Battery Test", "", SomeEnum.Unit.day,
                    delegate()
                    {
                        return SysModel.MyConfig_TestBat.DaysPeriod.ToString();
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteUInt(
                                        value,
                                        ref SysModel.MyConfig_TestBat.DaysPeriod,
                                        SysModel.MyConfig_TestBat_MIN.DaysPeriod,
                                        SysModel.MyConfig_TestBat_MAX.DaysPeriod
                                        ));
                    },
                    "The number of days between two automatically started battery test. If this parameter is set to 0, the battery test is not started automatically. The user can remotely or locally start or force this test.",
                    SomeFunctions.Range(SysModel.MyConfig_TestBat_MIN.DaysPeriod, SysModel.MyConfig_TestBat_MAX.DaysPeriod, SysModel.MyConfig_TestBat.DaysPeriod), SomeEnum.LicOptions.Battery
                    );

                // The discharge current the test aims for, as a float in amperes with its own
                // bounds.
                EC_BatteryTestDischargeCurrent = new ElementConfig(TableConfig, 73,
                    "Battery Test Discharge Current",
                    "Battery Test", "", SomeEnum.Unit.Ampere,
                    delegate()
                    {
                        return SysModel.MyConfig_TestBat.Discharge_Current.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref SysModel.MyConfig_TestBat.Discharge_Current,
                                        false,
                                        SysModel.MyConfig_TestBat_MIN.Discharge_Current,
                                        SysModel.MyConfig_TestBat_MAX.Discharge_Current
                                        ));
                    },
                    "The current at which the battery must be discharged during a battery test. The monitoring regulates the bus voltage in order to satisfy this condition. The load current must be of course higher than this parameter.",
                    SomeFunctions.Range(SysModel.MyConfig_TestBat_MIN.Discharge_Current, SysModel.MyConfig_TestBat_MAX.Discharge_Current, SysModel.MyConfig_TestBat.Discharge_Current), SomeEnum.LicOptions.Battery
                    );

                // A separate lower current threshold, bounded on its own and not compared with
                // Discharge_Current.
                EC_BatteryTestMinimalDischargeCurrent = new ElementConfig(TableConfig, 74,
                    "Battery Test Minimal Discharge Current",
                    "Battery Test", "", SomeEnum.Unit.Ampere,
                    delegate()
                    {
                        return SysModel.MyConfig_TestBat.Discharge_Current_Min.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref SysModel.MyConfig_TestBat.Discharge_Current_Min,
                                        false,
                                        SysModel.MyConfig_TestBat_MIN.Discharge_Current_Min,
                                        SysModel.MyConfig_TestBat_MAX.Discharge_Current_Min
                                        ));
                    },
                    "The battery current under which the battery test must be stopped because the load is too low.",
                    SomeFunctions.Range(SysModel.MyConfig_TestBat_MIN.Discharge_Current_Min, SysModel.MyConfig_TestBat_MAX.Discharge_Current_Min, SysModel.MyConfig_TestBat.Discharge_Current_Min), SomeEnum.LicOptions.Battery
                    );

                // Timeout in whole minutes, stored as an unsigned value.
                EC_BatteryTestTimeOut = new ElementConfig(TableConfig, 75,
                    "Battery Test Time Out",
                    "Battery Test", "", SomeEnum.Unit.minute,
                    delegate()
                    {
                        return SysModel.MyConfig_TestBat.TimeOut_InMinutes.ToString();
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteUInt(
                                        value,
                                        ref SysModel.MyConfig_TestBat.TimeOut_InMinutes,
                                        SysModel.MyConfig_TestBat_MIN.TimeOut_InMinutes,
                                        SysModel.MyConfig_TestBat_MAX.TimeOut_InMinutes
                                        ));
                    },
                    "The timeout in minute after which the battery test must be stopped.",
                    SomeFunctions.Range(SysModel.MyConfig_TestBat_MIN.TimeOut_InMinutes, SysModel.MyConfig_TestBat_MAX.TimeOut_InMinutes, SysModel.MyConfig_TestBat.TimeOut_InMinutes), SomeEnum.LicOptions.Battery
                    );

                // The display name says "Requested" while the field is named
                // Only_After_NoACfail_Minutes. Both refer to this same unsigned minute count.
                EC_BatteryTestRequiredMinutesWithoutMainsFailure = new ElementConfig(TableConfig, 76,
                    "Battery Test Requested Minutes Without Mains Failure",
                    "Battery Test", "", SomeEnum.Unit.minute,
                    delegate()
                    {
                        return SysModel.MyConfig_TestBat.Only_After_NoACfail_Minutes.ToString();
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteUInt(
                                        value,
                                        ref SysModel.MyConfig_TestBat.Only_After_NoACfail_Minutes,
                                        SysModel.MyConfig_TestBat_MIN.Only_After_NoACfail_Minutes,
                                        SysModel.MyConfig_TestBat_MAX.Only_After_NoACfail_Minutes
                                        ));
                    },
                    "The minimal time in minute without mains failure in order to allow a battery start. This parameter is not taken into account when the battery test is forced.",
                    SomeFunctions.Range(SysModel.MyConfig_TestBat_MIN.Only_After_NoACfail_Minutes, SysModel.MyConfig_TestBat_MAX.Only_After_NoACfail_Minutes, SysModel.MyConfig_TestBat.Only_After_NoACfail_Minutes), SomeEnum.LicOptions.Battery
                    );


                // No field keeps this instance, unlike the EC_ entries. Any later access has to go
                // through TableConfig, which the constructor receives. The range text is the
                // literal "121-125", and the entry carries LicOptions.Asset.
                new ElementConfig(TableConfig, 83,
                    "Smart Energy Boolean Condition",
                    "Smart Energy", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        // Shows the expression text currently held by SmartRectOffCondition.
                        return SmartRectOffCondition.Expression;
                    },
                    delegate(String value)
                    {
                        // SmartRectOffCondition is passed by ref, so PrepareExpressionEval can
                        // replace the evaluator object itself. Its own return value becomes the
                        // set result.
                        return this.PrepareExpressionEval(ref SmartRectOffCondition, value);
                    },
                    "This is the boolean condition which allows or not to automatically optimize the number of rectifier in remote off.",
                    "121-125", SomeEnum.LicOptions.Asset
                    );

            // Id 86 is created for every master type and tagged LicOptions.Basic. Reading and
            // writing go through GetLVDNodeIdString and SetLVDNodeIdString.
            new ElementConfig(TableConfig, 86, "Battery LVD Node Id", "LVD", "", SomeEnum.Unit.None,
                delegate()
                {
                    // The text is whatever GetLVDNodeIdString builds, which the description calls
                    // a comma-separated list.
                    return this.GetLVDNodeIdString();
                },
                delegate(String value)
                {
                    // SetLVDNodeIdString already returns a SetValueCode, so no TrySet wrapper is
                    // needed.
                    return this.SetLVDNodeIdString(value);
                },
                "This is a list of the node id of the Smart Electronic LVDs, coma separated",
                SomeFunctions.TrueFalseRange(false), SomeEnum.LicOptions.Basic
                );

            // Without braces, this if guards only the single EC_BatteryLVDPredefinedConfigurations
            // assignment below. The && chain reads SoftSpecificID.value only when valid is true.
            // The entry exists only for an MCU_0348M4 master whose SoftSpecificID is valid and
            // equal to 2.
            if (MCUMasterType(DaltaliaProducts.MCU_0348M4.Software12NC) && myNodeMCUMaster.CO_Conf_SoftSpecificID.valid && myNodeMCUMaster.CO_Conf_SoftSpecificID.value == 2)
                EC_BatteryLVDPredefinedConfigurations = new ElementConfig(TableConfig, 87, "Battery LVD Predefined Configurations",
                "LVD", "", SomeEnum.Unit.None,
                delegate()
                {
                    // Both directions go through the_battery_predefined_configurations. That is
                    // the same object whose IsInPredefinedMode gates ids 31 and 32.
                    return this.the_battery_predefined_configurations.GetConfigString();
                },
                delegate(String value)
                {
                    // SetConfigString returns the set code itself, so a rejected configuration is
                    // reported by that object.
                    return this.the_battery_predefined_configurations.SetConfigString(value);
                },
                "Specific For Electronic LVD with hardware button and Leds to select battery type", ""
                );

            // Digital inputs use paired ids: an odd id for the name and the next even id for the
            // normally-closed flag. Inputs 1 to 4 (ids 91 to 98) exist on every master. The
            // default text argument is the input's name at the moment this runs.
            new ElementConfig(TableConfig, 91, "Digital Input 1 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                delegate()
                {
                    return EA_25_DigitalInput1.name;
                },
                delegate(String value)
                {
                    // Any string is stored as the name, including an empty one, and OK is always
                    // returned.
                    EA_25_DigitalInput1.name = value;
                    return SomeEnum.SetValueCode.OK;
                },
                "The name of the digital input 1", EA_25_DigitalInput1.name
                );
            // This boolean overload takes EC_Type.boolean before the description, not after the
            // range as in the Boost Automatic entry. The argument order depends on the overload
            // used.
            new ElementConfig(TableConfig, 92, "Digital Input 1 Normally Closed",
                "Digital Inputs", "", SomeEnum.Unit.None,
                delegate()
                {
                    // bool.ToString() gives "True" or "False".
                    return input1_Is_NC.ToString();
                },
                delegate(String value)
                {
                    SomeFunctions.TryParseAndWriteBoolean(value, ref input1_Is_NC);
                    return SomeEnum.SetValueCode.OK;
                },
                SomeEnum.EC_Type.boolean,
                "True/False value defining if the digital input 1 is normally closed. If this digital input is not in this default state, the related alarm is set.",
                SomeFunctions.TrueFalseRange(input1_Is_NC)
                );

            // Input 2 name, stored directly on EA_26_DigitalInput2.
            new ElementConfig(TableConfig, 93, "Digital Input 2 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                delegate()
                {
                    return EA_26_DigitalInput2.name;
                },
                delegate(String value)
                {
                    EA_26_DigitalInput2.name = value;
                    return SomeEnum.SetValueCode.OK;
                },
                "The name of the digital input 2", EA_26_DigitalInput2.name
                );
            // From input 2 on, the normally-closed setters pass the boolean parse result through
            // TrySet, so the returned code depends on whether the text parsed.
            new ElementConfig(TableConfig, 94, "Digital Input 2 Normally Closed",
                "Digital Inputs","", SomeEnum.Unit.None,
                delegate()
                {
                    return input2_Is_NC.ToString();
                },
                delegate(String value)
                {
                    // The boolean parse writes input2_Is_NC by ref only through the helper. TrySet
                    // reports the outcome.
                    return TrySet(SomeFunctions.TryParseAndWriteBoolean(value, ref input2_Is_NC));
                },
                SomeEnum.EC_Type.boolean,
                "True/False value defining if the digital input 2 is normally closed. If this digital input is not in this default state, the related alarm is set.",
                SomeFunctions.TrueFalseRange(input2_Is_NC)
                );

            // Input 3 name, ids 95 and 96.
            new ElementConfig(TableConfig, 95, "Digital Input 3 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                delegate()
                {
                    return EA_27_DigitalInput3.name;
                },
                delegate(String value)
                {
                    EA_27_DigitalInput3.name = value;
                    return SomeEnum.SetValueCode.OK;
                },
                "The name of the digital input 3", EA_27_DigitalInput3.name
                );
            // Input 3 normally-closed flag, using the same TrySet pattern as input 2.
            new ElementConfig(TableConfig, 96, "Digital Input 3 Normally Closed",
                "Digital Inputs", "", SomeEnum.Unit.None,
                delegate()
                {
                    return input3_Is_NC.ToString();
                },
                delegate(String value)
                {
                    return TrySet(SomeFunctions.TryParseAndWriteBoolean(value, ref input3_Is_NC));
                },
                SomeEnum.EC_Type.boolean,
                "True/False value defining if the digital input 3 is normally closed. If this digital input is not in this default state, the related alarm is set.",
                SomeFunctions.TrueFalseRange(input3_Is_NC)
                );

            // Input 4 name, the last of the inputs created on every master type.
            new ElementConfig(TableConfig, 97, "Digital Input 4 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                delegate()
                {
                    return EA_28_DigitalInput4.name;
                },
                delegate(String value)
                {
                    EA_28_DigitalInput4.name = value;
                    return SomeEnum.SetValueCode.OK;
                },
                "The name of the digital input 4", EA_28_DigitalInput4.name
                );
            // Input 4 flag, id 98.
            new ElementConfig(TableConfig, 98, "Digital Input 4 Normally Closed",
                "Digital Inputs", "", SomeEnum.Unit.None,
                delegate()
                {
                    return input4_Is_NC.ToString();
                },
                delegate(String value)
                {
                    return TrySet(SomeFunctions.TryParseAndWriteBoolean(value, ref input4_Is_NC));
                },
                SomeEnum.EC_Type.boolean,
                "True/False value defining if the digital input 4 is normally closed. If this digital input is not in this default state, the related alarm is set.",
                SomeFunctions.TrueFalseRange(input4_Is_NC)
                );

            // Inputs 5 and 6 (ids 99 to 102) exist for the listed master types, and for MCU_0948
            // only when SoftSpecificID is valid and equals 1 or 2. Example: an MCU_0948 master
            // with id 2 gets inputs 1 to 6, and with id 1 it also passes the later checks and gets
            // up to 11.
            if (
                MCUMasterType(DaltaliaProducts.MCU_30110.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_3096.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_30125.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_0024.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_0948DW.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_0548.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_0348M4.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_1X6.Software12NC) || (MCUMasterType(DaltaliaProducts.MCU_0948.Software12NC) && myNodeMCUMaster.CO_Conf_SoftSpecificID.valid && ((myNodeMCUMaster.CO_Conf_SoftSpecificID.value == 1) || (myNodeMCUMaster.CO_Conf_SoftSpecificID.value == 2)))
                )
            {
                // Input 5 name, shown with its name at build time as the default text.
                new ElementConfig(TableConfig, 99, "Digital Input 5 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        return EA_29_DigitalInput5.name;
                    },
                    delegate(String value)
                    {
                        EA_29_DigitalInput5.name = value;
                        return SomeEnum.SetValueCode.OK;
                    },
                    "The name of the digital input 5", EA_29_DigitalInput5.name
                    );
                // Input 5 flag, parsed and reported through TrySet.
                new ElementConfig(TableConfig, 100, "Digital Input 5 Normally Closed",
                    "Digital Inputs", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        return input5_Is_NC.ToString();
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteBoolean(value, ref input5_Is_NC));
                    },
                    SomeEnum.EC_Type.boolean,
                    "True/False value defining if the digital input 5 is normally closed. If this digital input is not in this default state, the related alarm is set.",
                    SomeFunctions.TrueFalseRange(input5_Is_NC)
                    );

                // Input 6 name, stored on EA_30_DigitalInput6.
                new ElementConfig(TableConfig, 101, "Digital Input 6 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        return EA_30_DigitalInput6.name;
                    },
                    delegate(String value)
                    {
                        EA_30_DigitalInput6.name = value;
                        return SomeEnum.SetValueCode.OK;
                    },
                    "The name of the digital input 6", EA_30_DigitalInput6.name
                    );
                // Input 6 flag, closing the block for inputs 5 and 6.
                new ElementConfig(TableConfig, 102, "Digital Input 6 Normally Closed",
                    "Digital Inputs","", SomeEnum.Unit.None,
                    delegate()
                    {
                        return input6_Is_NC.ToString();
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteBoolean(value, ref input6_Is_NC));
                    },
                    SomeEnum.EC_Type.boolean,
                    "True/False value defining if the digital input 6 is normally closed. If this digital input is not in this default state, the related alarm is set.",
                    SomeFunctions.TrueFalseRange(input6_Is_NC)
                    );
            }

            // Inputs 7 and 8 use a shorter list than inputs 5 and 6. MCU_0348M4 is left out, and
            // MCU_0948 qualifies only with a valid SoftSpecificID equal to 1. An MCU_0348M4 master
            // therefore stops at input 6.
            if (
                MCUMasterType(DaltaliaProducts.MCU_30110.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_3096.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_30125.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_0024.Software12NC) ||
                MCUMasterType(DaltaliaProducts.MCU_0548.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_0948DW.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_1X6.Software12NC) ||
                (MCUMasterType(DaltaliaProducts.MCU_0948.Software12NC) && myNodeMCUMaster.CO_Conf_SoftSpecificID.valid && myNodeMCUMaster.CO_Conf_SoftSpecificID.value == 1)
                )
            {
                // Input 7 name, id 103.
                new ElementConfig(TableConfig, 103, "Digital Input 7 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        return EA_31_DigitalInput7.name;
                    },
                    delegate(String value)
                    {
                        EA_31_DigitalInput7.name = value;
                        return SomeEnum.SetValueCode.OK;
                    },
                    "The name of the digital input 7", EA_31_DigitalInput7.name
                    );
                // Input 7 flag, id 104.
                new ElementConfig(TableConfig, 104, "Digital Input 7 Normally Closed",
                    "Digital Inputs", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        return input7_Is_NC.ToString();
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteBoolean(value, ref input7_Is_NC));
                    },
                    SomeEnum.EC_Type.boolean,
                    "True/False value defining if the digital input 7 is normally closed. If this digital input is not in this default state, the related alarm is set.",
                    SomeFunctions.TrueFalseRange(input7_Is_NC)
                    );

                // Input 8 name, id 105.
                new ElementConfig(TableConfig, 105, "Digital Input 8 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        return EA_32_DigitalInput8.name;
                    },
                    delegate(String value)
                    {
                        EA_32_DigitalInput8.name = value;
                        return SomeEnum.SetValueCode.OK;
                    },
                    "The name of the digital input 8", EA_32_DigitalInput8.name
                    );
                // Input 8 flag, id 106.
                new ElementConfig(TableConfig, 106, "Digital Input 8 Normally Closed",
                    "Digital Inputs", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        return input8_Is_NC.ToString();
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteBoolean(value, ref input8_Is_NC));
                    },
                    SomeEnum.EC_Type.boolean,
                    "True/False value defining if the digital input 8 is normally closed. If this digital input is not in this default state, the related alarm is set.",
                    SomeFunctions.TrueFalseRange(input8_Is_NC)
                    );
            }

            // Inputs 9 and 10 (ids 107 to 110) exist only for an MCU_0948 master whose
            // SoftSpecificID is valid and equal to 1. The same test is repeated later for input
            // 11.
            if (MCUMasterType(DaltaliaProducts.MCU_0948.Software12NC) && myNodeMCUMaster.CO_Conf_SoftSpecificID.valid && myNodeMCUMaster.CO_Conf_SoftSpecificID.value == 1)
            {
                // Input 9 name, stored on EA_33_DigitalInput9.
                new ElementConfig(TableConfig, 107, "Digital Input 9 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                                    delegate()
                                    {
                                        return EA_33_DigitalInput9.name;
                                    },
                                    delegate(String value)
                                    {
                                        EA_33_DigitalInput9.name = value;
                                        return SomeEnum.SetValueCode.OK;
                                    },
                                    "The name of the digital input 9", EA_33_DigitalInput9.name
                                    );
                // Input 9 flag, parsed through TrySet.
                new ElementConfig(TableConfig, 108, "Digital Input 9 Normally Closed",
                    "Digital Inputs", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        return input9_Is_NC.ToString();
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteBoolean(value, ref input9_Is_NC));
                    },
                    SomeEnum.EC_Type.boolean,
                    "True/False value defining if the digital input 9 is normally closed. If this digital input is not in this default state, the related alarm is set.",
                    SomeFunctions.TrueFalseRange(input9_Is_NC)
                    );

                // Input 10 name, id 109.
                new ElementConfig(TableConfig, 109, "Digital Input 10 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        return EA_34_DigitalInput10.name;
                    },
                    delegate(String value)
                    {
                        EA_34_DigitalInput10.name = value;
                        return SomeEnum.SetValueCode.OK;
                    },
                    "The name of the digital input 10", EA_34_DigitalInput10.name
                    );
                // Input 10 flag, id 110.
                new ElementConfig(TableConfig, 110, "Digital Input 10 Normally Closed",
                    "Digital Inputs", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        return input10_Is_NC.ToString();
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteBoolean(value, ref input10_Is_NC));
                    },
                    SomeEnum.EC_Type.boolean,
                    "True/False value defining if the digital input 10 is normally closed. If this digital input is not in this default state, the related alarm is set.",
                    SomeFunctions.TrueFalseRange(input10_Is_NC)
                    );
            }

            // Ids 111 to 114 exist on every master, carry LicOptions.Plc and use the default text
            // "False". Each holds an alternative boolean expression for one dry alarm relay,
            // stored in an evaluator on myNodeMCUMaster.
            new ElementConfig(TableConfig, 111,
                "Dry Alarm 1 Alternative Boolean Condition",
                "Dry Alarms", "", SomeEnum.Unit.None,
                delegate()
                {
                    // When myNodeMCUMaster is null, the getter returns an empty string instead of
                    // dereferencing it.
                    return (myNodeMCUMaster != null) ? myNodeMCUMaster.eval_DryAlarm_1.Expression : "";
                },
                delegate(String value)
                {
                    // The evaluator field on myNodeMCUMaster is passed by ref, so
                    // PrepareExpressionEval can replace it in place. Its SetValueCode is returned
                    // unchanged.
                    return this.PrepareExpressionEval(ref myNodeMCUMaster.eval_DryAlarm_1, value);
                },
                "Another Boolean condition to activate the dry alarm relay 1. The way to define boolean condition is detailed in the PLC chapter.",
                "False", SomeEnum.LicOptions.Plc
                );
            // Relay 2, with the same null-guarded getter and ref setter as relay 1.
            new ElementConfig(TableConfig, 112,
                "Dry Alarm 2 Alternative Boolean Condition",
                "Dry Alarms", "", SomeEnum.Unit.None,
                delegate()
                {
                    return (myNodeMCUMaster != null) ? myNodeMCUMaster.eval_DryAlarm_2.Expression : "";
                },
                delegate(String value)
                {
                    return this.PrepareExpressionEval(ref myNodeMCUMaster.eval_DryAlarm_2, value);
                },
                "Another Boolean condition to activate the dry alarm relay 2. The way to define boolean condition is detailed in the PLC chapter.",
                "False", SomeEnum.LicOptions.Plc
                );
            // Relay 3, id 113.
            new ElementConfig(TableConfig, 113,
                "Dry Alarm 3 Alternative Boolean Condition",
                "Dry Alarms", "", SomeEnum.Unit.None,
                delegate()
                {
                    return (myNodeMCUMaster != null) ? myNodeMCUMaster.eval_DryAlarm_3.Expression : "";
                },
                delegate(String value)
                {
                    return this.PrepareExpressionEval(ref myNodeMCUMaster.eval_DryAlarm_3, value);
                },
                "Another Boolean condition to activate the dry alarm relay 3. The way to define boolean condition is detailed in the PLC chapter.",
                "False", SomeEnum.LicOptions.Plc
                );
            // Relay 4, id 114, the last dry alarm entry.
            new ElementConfig(TableConfig, 114,
                "Dry Alarm 4 Alternative Boolean Condition",
                "Dry Alarms", "", SomeEnum.Unit.None,
                delegate()
                {
                    return (myNodeMCUMaster != null) ? myNodeMCUMaster.eval_DryAlarm_4.Expression : "";
                },
                delegate(String value)
                {
                    return this.PrepareExpressionEval(ref myNodeMCUMaster.eval_DryAlarm_4, value);
                },
                "Another Boolean condition to activate the dry alarm relay 4. The way to define boolean condition is detailed in the PLC chapter.",
                "False", SomeEnum.LicOptions.Plc
                );

            // Input 11 uses ids 121 and 122, after the dry alarm block. It is created only under
            // the same MCU_0948 and SoftSpecificID equals 1 condition as inputs 9 and 10.
            if (MCUMasterType(DaltaliaProducts.MCU_0948.Software12NC) && myNodeMCUMaster.CO_Conf_SoftSpecificID.valid && myNodeMCUMaster.CO_Conf_SoftSpecificID.value == 1)
            {
                // Input 11 name, stored on EA_35_DigitalInput11.
                new ElementConfig(TableConfig, 121, "Digital Input 11 Name", "Digital Inputs", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        return EA_35_DigitalInput11.name;
                    },
                    delegate(String value)
                    {
                        EA_35_DigitalInput11.name = value;
                        return SomeEnum.SetValueCode.OK;
                    },
                    "The name of the digital input 11", EA_35_DigitalInput11.name
                    );
                // Input 11 flag, the last digital input entry.
                new ElementConfig(TableConfig, 122, "Digital Input 11 Normally Closed",
                    "Digital Inputs", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        return input11_Is_NC.ToString();
                    },
                    delegate(String value)
                    {
                        return TrySet(SomeFunctions.TryParseAndWriteBoolean(value, ref input11_Is_NC));
                    },
                    SomeEnum.EC_Type.boolean,
                    "True/False value defining if the digital input 11 is normally closed. If this digital input is not in this default state, the related alarm is set.",
                    SomeFunctions.TrueFalseRange(input11_Is_NC)
                    );
            }


            // The ambient temperature entries (ids 131 to 133) are created for the eleven master
            // types listed here. Their bounds are literals and their range texts are empty.
            if (
                MCUMasterType(DaltaliaProducts.MCU_1848.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_1X6.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_30110.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_3096.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_30125.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_0024.Software12NC) ||
                MCUMasterType(DaltaliaProducts.MCU_0948.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_0548.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_0348M4.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_0948DW.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC)
                )
            {
                new ElementConfig(TableConfig, 131,
                    "Ambient Temperature Low",
                    "Sensors", "", SomeEnum.Unit.DegreeCelcius,
                    delegate()
                    {
                        // Temperature_Ambient_Conf_Low is a field of this class. It is shown with
                        // two decimals.
                        return Temperature_Ambient_Conf_Low.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        // The flag is true and the bounds are -50 and 20. The low threshold may be
                        // negative, and its upper bound stays below the high threshold's maximum
                        // of 100.
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref Temperature_Ambient_Conf_Low,
                                        true,
                                        -50,
                                        20
                                        ));
                    },
                    "The temperature under which the alarm 'Ambiant Temperature Too Low' must be set.",
                    ""
                );

                // The high threshold's bounds, 5 to 100, overlap the low threshold's -50 to 20, so
                // values between 5 and 20 are allowed for both.
                new ElementConfig(TableConfig, 132,
                    "Ambient Temperature High",
                    "Sensors", "", SomeEnum.Unit.DegreeCelcius,
                    delegate()
                    {
                        return Temperature_Ambient_Conf_High.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        SomeFunctions.TryParseAndWriteFloat(
                                value,
                                ref Temperature_Ambient_Conf_High,
                                true,
                                5,
                                100
                                );

                        return SomeEnum.SetValueCode.OK;
                    },
                    "The temperature under which the alarm 'Ambiant Temperature Too Low' must be set.",
                    ""
                );

                // Hysteresis for the ambient alarms, bounded 0 to 10 with the flag false.
                new ElementConfig(TableConfig, 133,
                    "Ambient Temperature Hysteresis",
                    "Sensors", "", SomeEnum.Unit.DegreeCelcius,
                    delegate()
                    {
                        return Temperature_Ambient_Conf_Hysteresis.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        // The literal bounds 0 and 10 stand in for a limits record, which none of
                        // the ambient entries use.
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref Temperature_Ambient_Conf_Hysteresis,
                                        false,
                                        0,
                                        10
                                        ));
                    },
                    "The hysteresis on the 'Battery Temperature Too High' and 'Battery Temperature Too Low' alarms.",
                    ""
                );
            }

            // Ids 135 and 136 exist only on an MCU_0548 master, in the Alarm Parameters group.
            // Both are percentages bounded 0 to 100.
            if (MCUMasterType(DaltaliaProducts.MCU_0548.Software12NC))
            {
                new ElementConfig(TableConfig, 135,
                    "Cabinet Humidity High",
                    "Alarm Parameters", "", SomeEnum.Unit.percent,
                    delegate()
                    {
                        // max_humidity is shown with two decimals, so 80 reads back as "80.00".
                        return max_humidity.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref max_humidity,
                                        false,
                                        0,
                                        100
                                        );

                        return SomeEnum.SetValueCode.OK;
                    },
                    "The relative humidity over which the cabinet humidity is too high",
                    SomeFunctions.Range(0, 100, max_humidity)
                );

                new ElementConfig(TableConfig, 136,
                    "Cabinet Humidity Low",
                    "Alarm Parameters", "", SomeEnum.Unit.percent,
                    delegate()
                    {
                        // min_humidity uses the same format and the same 0 to 100 bounds as the
                        // high limit.
                        return min_humidity.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref min_humidity,
                                        false,
                                        0,
                                        100
                                        );

                        return SomeEnum.SetValueCode.OK;
                    },
                    "The relative humidity over which the cabinet humidity is too low",
                    SomeFunctions.Range(0, 100, min_humidity)
                );
            }

            // The mains entries (ids 141 to 146) exist only on MCU_30110, MCU_3096 and MCU_3048M6.
            // One low limit, one high limit and one hysteresis apply to all three phases, as the
            // phase123_ field names show.
            if (
                MCUMasterType(DaltaliaProducts.MCU_30110.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_3096.Software12NC) || MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC)
                )
            {
                new ElementConfig(TableConfig, 141,
                    "AC Voltage Low",
                    "Mains", "", SomeEnum.Unit.Volt,
                    delegate()
                    {
                        // Read from this instance's phase123_low_limit, with two decimals.
                        return this.phase123_low_limit.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        // Bounds 0 to 240. An entry of 230 falls inside them, while 250 is above
                        // the upper bound passed to the helper.
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref this.phase123_low_limit,
                                        false,
                                        0,
                                        240
                                        ));
                    },
                    "The AC voltage under which the alarm AC Low is set.",
                    "");

                new ElementConfig(TableConfig, 142,
                    "AC Voltage High",
                    "Mains", "", SomeEnum.Unit.Volt,
                    delegate()
                    {
                        return this.phase123_high_limit.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        // Bounds 80 to 600 overlap the low limit's 0 to 240, so the two limits are
                        // not forced apart by their bounds alone.
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref this.phase123_high_limit,
                                        false,
                                        80,
                                        600
                                        ));
                    },
                    "The AC voltage over which the alarm AC High is set.",
                    ""
                );

                new ElementConfig(TableConfig, 143,
                    "AC Voltage Hysteresis",
                    "Mains", "", SomeEnum.Unit.Volt,
                    delegate()
                    {
                        return this.phase123_hysteresis.ToString("F2", MinenorStaticVars.theNumberFormat);
                    },
                    delegate(String value)
                    {
                        // Bounds 0 to 40 volts apply to the shared hysteresis.
                        return TrySet(SomeFunctions.TryParseAndWriteFloat(
                                        value,
                                        ref this.phase123_hysteresis,
                                        false,
                                        0,
                                        40
                                        ));
                    },
                    "The AC voltage hysteresis on alarms AC High and AC Low.",
                    ""
                );

                // Ids 144 to 146 hold one expression per phase as text, in the same evaluator
                // style as the dry alarm entries.
                new ElementConfig(TableConfig, 144,
                    "AC Phase 1 PLC",
                    "Mains", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        // Shows the stored expression text, not a computed voltage.
                        return this.eval_AC_Phase1Voltage.Expression;
                    },
                    delegate(String value)
                    {
                        // Passed by ref so PrepareExpressionEval can swap the phase 1 evaluator.
                        // Its result is returned as the set code.
                        return this.PrepareExpressionEval(ref this.eval_AC_Phase1Voltage, value);
                    },
                    "This is the mathematical expression of the calculation of AC phase 1. If empty, the rectifiers are used. The syntax for writting mathematical expression is described in the PLC chapter. The PLC data element is the result of the calculation.",
                    ""
                );

                // Phase 2, id 145.
                new ElementConfig(TableConfig, 145,
                    "AC Phase 2 PLC",
                    "Mains", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        return this.eval_AC_Phase2Voltage.Expression;
                    },
                    delegate(String value)
                    {
                        return this.PrepareExpressionEval(ref this.eval_AC_Phase2Voltage, value);
                    },
                    "This is the mathematical expression of the calculation of AC phase 2. If empty, the rectifiers are used. The syntax for writting mathematical expression is described in the PLC chapter. The PLC data element is the result of the calculation.",
                    ""
                );

                // Phase 3, id 146, the last of the mains entries.
                new ElementConfig(TableConfig, 146,
                    "AC Phase 3 PLC",
                    "Mains", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        return this.eval_AC_Phase3Voltage.Expression;
                    },
                    delegate(String value)
                    {
                        return this.PrepareExpressionEval(ref this.eval_AC_Phase3Voltage, value);
                    },
                    "This is the mathematical expression of the calculation of AC phase 3. If empty, the rectifiers are used. The syntax for writting mathematical expression is described in the PLC chapter. The PLC data element is the result of the calculation.",
                    ""
                );
            }

            // Id 151 exists only on MCU_3048M6. It holds one expression in
            // myNodeMCUMaster.eval_PLD_1.
            if (
                MCUMasterType(DaltaliaProducts.MCU_3048M6.Software12NC)
                )
            {

                new ElementConfig(TableConfig, 151,
                    "PLD Conditition",
                    "PLD", "", SomeEnum.Unit.None,
                    delegate()
                    {
                        // Unlike the dry alarm getters, this one reads myNodeMCUMaster without a
                        // null test.
                        return myNodeMCUMaster.eval_PLD_1.Expression;
                    },
                    delegate(String value)
                    {
                        // Same ref pattern as the other expression entries. The evaluator on the
                        // master node may be replaced by PrepareExpressionEval.
                        return this.PrepareExpressionEval(ref myNodeMCUMaster.eval_PLD_1, value);
                    },
                    "The PLC conditon to enable the PLD command",
                    ""
                );
            }

            // Runs after every device-specific entry above, so the standard equipment entries are
            // set up last, once all the conditional ones exist.
            this.AddStandardEquipmentConfig();
        }
    }
}
