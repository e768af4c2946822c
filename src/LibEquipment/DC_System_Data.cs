/*
 * Builds the DC system's table of reported values. InitTableData creates one ElementData row per
 * quantity, giving each a numeric id, a display name, a group, a unit, a text delegate, a numeric
 * delegate, a flag and a description. The delegates are anonymous methods that read this object's
 * fields each time they are invoked, so this method only wires up accessors and reads no live
 * value itself. Some rows are created only when MCUMasterType matches listed controller products.
 * A few rows are kept in ED_ fields so their record length can be reset, or so the final block can
 * disable them.
 */
using System;

#region references
using Minenor.LibElements;
using Minenor.LibModels;
using static Minenor.LibModels.DaltaliaProducts;

#endregion references

namespace Minenor.LibEquipment
{
	public partial class DC_System : Equipment
	{
		/// <summary>
		/// Creates every row in a fixed order, with ids ascending from 1 to 204 and grouped by tens
		/// per subject: 1x general, 2x and 3x rectifiers, 4x mains, 5x load, 6x to 9x battery, 101
		/// LVD, 12x asset data, 15x and 16x sensors, and 204 for the digital counter. All ids used
		/// here are distinct, and 66 is skipped. Which optional rows exist is settled by
		/// MCUMasterType at the moment this method runs.
		/// </summary>
		public override void InitTableData ()
		{
			// Rows built with a bare new are not stored, so the only effect of this expression is
			// whatever the constructor does with TableData and elementDataRecords. The text
			// delegate uses SomeEnum.DCModeToString, while the numeric delegate gives the mode's
			// underlying int.
			new ElementData (TableData, elementDataRecords,
			                 1,
			                 "DC Mode",
			                 "General", "",
			                 SomeEnum.Unit.None,
			                 delegate() {
				return SomeEnum.DCModeToString (myDCMode);
			},
                             delegate()
                             {
                                 // Casting to int before boxing makes the object a boxed int
                                 // rather than the enum type, so any consumer that unboxes it must
                                 // unbox to int.
                                 return (object)(int)myDCMode;
                             },

			                 false,
			                 "The DC system can have 4 values: 'FLOAT', 'BOOST', 'BATTERY_TEST', 'AC_FAILURE' or SAFE");

			// Mirrors the current-mode row over myPreviousDCMode, with the same string conversion
			// and the same int boxing.
			new ElementData (TableData, elementDataRecords,
			                 2,
			                 "Previous DC Mode",
			                 "General", "",
			                 SomeEnum.Unit.None,
			                 delegate() {
				return SomeEnum.DCModeToString (myPreviousDCMode);
			},
                             delegate ()
                             {
                                 return (object)(int)myPreviousDCMode;
                             },
			                 false,
			                 "The previous value of the DC Mode");

			// Kept in ED_BusVoltage so its record can be resized right after construction. The
			// rows created with a bare new leave no handle for that.
			ED_BusVoltage = new ElementData (TableData, elementDataRecords,
			                              11,
			                              "Bus Voltage",
			                              "General", "",
			                              SomeEnum.Unit.Volt,
			                              delegate() {
				// F1 with MinenorStaticVars.theNumberFormat gives one decimal under that fixed
				// format provider, so the text does not depend on the machine culture. A reading
				// of 53.46 becomes 53.5, using that provider's decimal separator.
				return the_output.voltage.ToString ("F1", MinenorStaticVars.theNumberFormat);
			},
                                           delegate ()
                                           {
                                               // The numeric delegate returns the raw voltage boxed
                                               // without rounding, so 53.46 stays 53.46 here while
                                               // the text shows 53.5.
                                               return (object)the_output.voltage;
                                           },
			                              true,
			                              "The DC bus voltage in volt.");
			// ReInitLength must come after the constructor returns, because it acts on the
			// theElementDataRecord that the constructor set up. The battery current and battery
			// temperature rows receive the same four arguments, while the digital counter row
			// receives different ones.
			ED_BusVoltage.theElementDataRecord.ReInitLength (120, 480, 48, 366);

			new ElementData (TableData, elementDataRecords,
			                 12,
			                 "Ratio Delivered On Available Power",
			                 "General", "",
			                 SomeEnum.Unit.percent,
			                 delegate() {
				// F2 keeps two decimals for DCSystemLoad, one more than the electrical
				// measurements use, so a load of 37.456 shows as 37.46.
				return DCSystemLoad.ToString ("F2", MinenorStaticVars.theNumberFormat);
			},
                              delegate ()
                              {
                                  return (object)DCSystemLoad;
                              },
			                 false,
			                 "This is the ratio of the delivered power divided by the installed power, in %.");

			new ElementData (TableData, elementDataRecords,
			                 13,
			                 "Minutes Since Last AC Failure Begin",
			                 "General", "",
			                 SomeEnum.Unit.minute,
			                 delegate() {
				// ToString with no format or provider uses the current culture's defaults, unlike
				// the measurement rows. The numeric delegate boxes the field as its declared type.
				return MinutesSinceLastACFailBegin.ToString ();
			},
                             delegate ()
                             {
                                 return (object)MinutesSinceLastACFailBegin;
                             },
			                 false,
			                 "The number of minute since the last AC Failure begin");

			new ElementData (TableData, elementDataRecords,
			                 14,
			                 "Minutes Since Last AC Failure End",
			                 "General", "",
			                 SomeEnum.Unit.minute,
			                 delegate() {
				return MinutesSinceLastACFailEnd.ToString ();
			},
                             delegate ()
                             {
                                 return (object)MinutesSinceLastACFailEnd;
                             },
			                 false,
			                 "The number of minute since the last AC Failure end");

			// The rectifier power, current and maximum rows all read the_output. Only the
			// delivered values (ids 21 and 22) pass true for the flag; the maximums pass false.
			new ElementData (TableData, elementDataRecords,
			                 21,
			                 "Rectifiers Output Power",
			                 "Rectifiers", "",
			                 SomeEnum.Unit.Watt,
			                 delegate() {
				return the_output.power.ToString ("F1", MinenorStaticVars.theNumberFormat);
			},
                              delegate ()
                              {
                                  return (object)the_output.power;
                              },
			                 true,
			                 "The sum of the delivered rectifier power");

			new ElementData (TableData, elementDataRecords,
			                 22,
			                 "Rectifiers Output Current",
			                 "Rectifiers", "",
			                 SomeEnum.Unit.Ampere,
			                 delegate() {
				return the_output.current.ToString ("F1", MinenorStaticVars.theNumberFormat);
			},
                              delegate ()
                              {
                                  return (object)the_output.current;
                              },
			                 true,
			                 "The sum of the delivered rectifier current");

			// The maximum rows read power_max and current_max from the same the_output structure
			// as the delivered values, with the same F1 text format.
			new ElementData (TableData, elementDataRecords,
			                 23,
			                 "Rectifiers Output Power Max",
			                 "Rectifiers", "",
			                 SomeEnum.Unit.Watt,
			                 delegate() {
				return the_output.power_max.ToString ("F1", MinenorStaticVars.theNumberFormat);
			},
                              delegate ()
                              {
                                  return (object)the_output.power_max;
                              },
			                 false,
			                 "The sum of the deliverable rectifier power");

			new ElementData (TableData, elementDataRecords,
			                 24,
			                 "Rectifiers Output Current Max",
			                 "Rectifiers", "",
			                 SomeEnum.Unit.Ampere,
			                 delegate() {
				return the_output.current_max.ToString ("F1", MinenorStaticVars.theNumberFormat);
			},
                              delegate ()
                              {
                                  return (object)the_output.current_max;
                              },
			                 false,
			                 "The sum of the deliverable rectifier current");

			// Rows 31 to 38 show the NumberRect_ counters as plain ToString text and as their own
			// boxed value. Nothing in this method relates the counts to each other, apart from the
			// loss rows further down, which add Active and RemoteOff.
			new ElementData (TableData, elementDataRecords,
			                 31,
			                 "Number Of Rectifier Max",
			                 "Rectifiers", "",
			                 SomeEnum.Unit.None,
			                 delegate() {
				return NumberRect_Max_Total.ToString ();
			},
                             delegate ()
                             {
                                 return (object)NumberRect_Max_Total;
                             },
			                 false,
			                 "The maximum possible number of rectifier in this dc system");

			new ElementData (TableData, elementDataRecords,
			                 32,
			                 "Number Of Present Rectifier",
			                 "Rectifiers", "",
			                 SomeEnum.Unit.None,
			                 delegate() {
				return NumberRect_Present.ToString ();
			},
                             delegate ()
                             {
                                 return (object)NumberRect_Present;
                             },
			                 false,
			                 "The actual number of present rectifier in this dc system");

			new ElementData (TableData, elementDataRecords,
			                 33,
			                 "Number Of Absent Rectifier",
			                 "Rectifiers", "",
			                 SomeEnum.Unit.None,
			                 delegate() {
				return NumberRect_Absent.ToString ();
			},
                             delegate ()
                             {
                                 return (object)NumberRect_Absent;
                             },
			                 false,
			                 "The actual number of absent rectifier in this dc system");

			new ElementData (TableData, elementDataRecords,
			                 34,
			                 "Number Of Active Rectifier",
			                 "Rectifiers", "",
			                 SomeEnum.Unit.None,
			                 delegate() {
				return NumberRect_Active.ToString ();
			},
                             delegate ()
                             {
                                 return (object)NumberRect_Active;
                             },
			                 false,
			                 "The actual number of active rectifier in this dc system. An active rectifier is a rectifier which is present, DC OK, AC OK and not in remote off.");

			new ElementData (TableData, elementDataRecords,
			                 35,
			                 "Number Of AC-Fail Rectifier",
			                 "Rectifiers", "",
			                 SomeEnum.Unit.None,
			                 delegate() {
				return NumberRect_ACFail.ToString ();
			},
                             delegate ()
                             {
                                 return (object)NumberRect_ACFail;
                             },
			                 false,
			                 "The actual number or rectifier in AC Failure.");

			new ElementData (TableData, elementDataRecords,
			                 36,
			                 "Number Of DC-Fail Rectifier",
			                 "Rectifiers", "",
			                 SomeEnum.Unit.None,
			                 delegate() {
				return NumberRect_DCFail.ToString ();
			},
                             delegate ()
                             {
                                 return (object)NumberRect_DCFail;
                             },
			                 false,
			                 "The actual number or rectifier with DC Failure.");

			new ElementData (TableData, elementDataRecords,
			                 37,
			                 "Number Of Remote Off Rectifier",
			                 "Rectifiers", "",
			                 SomeEnum.Unit.None,
			                 delegate() {
				return NumberRect_RemoteOff.ToString ();
			},
                             delegate ()
                             {
                                 return (object)NumberRect_RemoteOff;
                             },
			                 false,
			                 "The actual number or rectifier in remote off.");

			new ElementData (TableData, elementDataRecords,
			                 38,
			                 "Number Of Over Temperature Rectifier",
			                 "Rectifiers", "",
			                 SomeEnum.Unit.None,
			                 delegate() {
				return NumberRect_OVT.ToString ();
			},
                             delegate ()
                             {
                                 return (object)NumberRect_OVT;
                             },
			                 false,
			                 "The actual number or rectifier in OVer Temperature.");

			// Mains phase rows 41 to 43 are created only for the seven products listed here:
			// 30125, 30110, 3096, 0024, 0948, 0948DW and 3048M6. For any other master type these
			// rows never enter the table.
			if (MCUMasterType (MCU_30125.Software12NC) ||
			    MCUMasterType (MCU_30110.Software12NC) ||
			    MCUMasterType (MCU_3096.Software12NC) ||
			    MCUMasterType (MCU_0024.Software12NC) ||
			    MCUMasterType (MCU_0948.Software12NC) ||
			    MCUMasterType (MCU_0948DW.Software12NC) ||
			    MCUMasterType (MCU_3048M6.Software12NC)) {
				new ElementData (TableData, elementDataRecords,
				                 41,
				                 "Mains Phase 1 Voltage",
				                 "Mains", "",
				                 SomeEnum.Unit.Volt,
				                 delegate() {
					// Each phase delegate reads its own field, so the three rows differ only in
					// field, id and name.
					return phase1_voltage.ToString ("F1", MinenorStaticVars.theNumberFormat);
				},
                                  delegate ()
                                  {
                                      return (object)phase1_voltage;
                                  },
				                 false,
				                 "The voltage on AC phase 1");

				new ElementData (TableData, elementDataRecords,
				                 42,
				                 "Mains Phase 2 Voltage",
				                 "Mains", "",
				                 SomeEnum.Unit.Volt,
				                 delegate() {
					return phase2_voltage.ToString ("F1", MinenorStaticVars.theNumberFormat);
				},
                                  delegate ()
                                  {
                                      return (object)phase2_voltage;
                                  },
				                 false,
				                 "The voltage on AC phase 2");

				new ElementData (TableData, elementDataRecords,
				                 43,
				                 "Mains Phase 3 Voltage",
				                 "Mains", "",
				                 SomeEnum.Unit.Volt,
				                 delegate() {
					return phase3_voltage.ToString ("F1", MinenorStaticVars.theNumberFormat);
				},
                                  delegate ()
                                  {
                                      return (object)phase3_voltage;
                                  },
				                 false,
				                 "The voltage on AC phase 3");					
			}

			// Load rows 51 and 52 read power_load and current_load from the same the_output
			// structure as the rectifier values, and pass true for the flag like the delivered
			// rectifier values.
			new ElementData (TableData, elementDataRecords,
			                 51,
			                 "Load Power",
			                 "Load", "",
			                 SomeEnum.Unit.Watt,
			                 delegate() {
				return the_output.power_load.ToString ("F1", MinenorStaticVars.theNumberFormat);
			},
                              delegate ()
                              {
                                  return (object)the_output.power_load;
                              },
			                 true,
			                 "Estimation of the load power consumption");

			new ElementData (TableData, elementDataRecords,
			                 52,
			                 "Load Current",
			                 "Load", "",
			                 SomeEnum.Unit.Ampere,
			                 delegate() {
				return the_output.current_load.ToString ("F1", MinenorStaticVars.theNumberFormat);
			},
                              delegate ()
                              {
                                  return (object)the_output.current_load;
                              },
			                 true,
			                 "Estimation of the load current consumption");

			// Kept in ED_BatteryCurrent for the ReInitLength call below. The value can be negative
			// and F1 keeps the sign, so -12.34 shows as -12.3.
			ED_BatteryCurrent = new ElementData (TableData, elementDataRecords,
			                                  61,
			                                  "Battery Input Current",
			                                  "Battery", "",
			                                  SomeEnum.Unit.Ampere,
			                                  delegate() {
				return the_battery.current.ToString ("F1", MinenorStaticVars.theNumberFormat);
			},
                                               delegate ()
                                               {
                                                   return (object)the_battery.current;
                                               },
			                                  true,
			                                  "Measurement of the battery input current. A negative value means that the battery is discharging");
			// Same four arguments as the bus voltage row, applied to the battery current record.
			ED_BatteryCurrent.theElementDataRecord.ReInitLength (120, 480, 48, 366);

			new ElementData (TableData, elementDataRecords,
			                 62,
			                 "Battery Input Power",
			                 "Battery", "",
			                 SomeEnum.Unit.Watt,
			                 delegate() {
				// Battery power follows the pattern of row 61, reading the_battery.power with the
				// same sign convention and F1 text.
				return the_battery.power.ToString ("F1", MinenorStaticVars.theNumberFormat);
			},
                              delegate ()
                              {
                                  return (object)the_battery.power;
                              },
			                 true,
			                 "Measurement of the battery input power. A negative value means that the battery is discharging");

			// The per-string battery currents and the shunt regulation offset are created only
			// when the master type matches MCU_3048M6. That is the same type whose rows are
			// disabled at the end of this method.
			if (MCUMasterType (MCU_3048M6.Software12NC)) {
				ED_Battery1Current = new ElementData (TableData, elementDataRecords,
				                                   63,
				                                   "Battery String 1 Input Current",
				                                   "Battery", "",
				                                   SomeEnum.Unit.Ampere,
				                                   delegate() {
					// The three string rows read currentString1 to currentString3 from
					// the_battery, next to the total in row 61. The code here does not combine
					// them.
					return the_battery.currentString1.ToString ("F1", MinenorStaticVars.theNumberFormat);
				},
                                    delegate ()
                                    {
                                        return (object)the_battery.currentString1;
                                    },
				                   true,
				                   "Measurement of the battery 1 input current. A negative value means that the battery is discharging");

				ED_Battery2Current = new ElementData (TableData, elementDataRecords,
				                                   64,
				                                   "Battery String 2 Input Current",
				                                   "Battery", "",
				                                   SomeEnum.Unit.Ampere,
				                                   delegate() {
					return the_battery.currentString2.ToString ("F1", MinenorStaticVars.theNumberFormat);
				},
                                    delegate ()
                                    {
                                        return (object)the_battery.currentString2;
                                    },
				                   true,
				                   "Measurement of the battery 2 input current. A negative value means that the battery is discharging");

				ED_Battery3Current = new ElementData (TableData, elementDataRecords,
				                                   65,
				                                   "Battery String 3 Input Current",
				                                   "Battery", "",
				                                   SomeEnum.Unit.Ampere,
				                                   delegate() {
					return the_battery.currentString3.ToString ("F1", MinenorStaticVars.theNumberFormat);
				},
                                    delegate ()
                                    {
                                        return (object)the_battery.currentString3;
                                    },
				                   true,
				                   "Measurement of the battery 3 input current. A negative value means that the battery is discharging");

				ED_Battery3Current = new ElementData (TableData, elementDataRecords,
				                                   67,
				                                   "Voltage Offset For Shunt regulation",
				                                   "Battery", "",
				                                   SomeEnum.Unit.Volt,
				                                   delegate() {
					// The offset is shown with F2, two decimals, unlike the F1 currents in the
					// same Battery group.
					return MinenorVoltageConsigneOffset.ToString ("F2", MinenorStaticVars.theNumberFormat);
				},
                                    delegate ()
                                    {
                                        return (object)MinenorVoltageConsigneOffset;
                                    },
				                   true,
				                   "");
			}

			// Kept in ED_TempBat so the battery temperature record can be resized right after
			// construction.
			ED_TempBat = new ElementData (TableData, elementDataRecords,
			                           71,
			                           "Battery Temperature",
			                           "Battery", "",
			                           SomeEnum.Unit.DegreeCelcius,
			                           delegate() {
				return the_battery.temperature.ToString ("F1", MinenorStaticVars.theNumberFormat);
			},
                                        delegate ()
                                        {
                                            return (object)the_battery.temperature;
                                        },
			                           true,
			                           "The battery temperature");
			ED_TempBat.theElementDataRecord.ReInitLength (120, 480, 48, 366);

			new ElementData (TableData, elementDataRecords,
			                 72,
			                 "Battery Test State",
			                 "Battery", "",
			                 SomeEnum.Unit.None,
			                 delegate() {
				// The state text comes from SomeEnum.BatteryTestStateToString applied to
				// myBatteryTestState, read each time the row is shown.
				return SomeEnum.BatteryTestStateToString (myBatteryTestState);
			},
                              delegate ()
                              {
                                  return (object)0f;
                              },
			                 false,
			                 "This is about the result of the last battery test. 9 values are possible : NEVER_TESTED, SUCCESS, ON_GOING, FAILED_TIMEOUT, FAILED_VBUS_TOO_LOW, FAILED_LOAD_TOO_LOW, FAILED_AC_FAILURE, FAILED_CANCELED, FAILED_LVD_OPENED");
			new ElementData (TableData, elementDataRecords,
			                 73,
			                 "Battery Test Discharged Capacity",
			                 "Battery", "",
			                 SomeEnum.Unit.percent,
			                 delegate() {
				// ToString has no format or provider here, unlike the ampere-hour row below, which
				// uses F2 with theNumberFormat.
				return LastBatTest_Discharged_Capacity.ToString ();
			},
                              delegate ()
                              {
                                  return (object)LastBatTest_Discharged_Capacity;
                              },
			                 false,
			                 "This is the battery capacity, in percent, discharged during the last battery test. This value is updated at the end of the battery test.");
			new ElementData (TableData, elementDataRecords,
			                 74,
			                 "Battery Test Discharged Capacity Ah",
			                 "Battery", "",
			                 SomeEnum.Unit.AmpereHour,
			                 delegate() {
				// F2 always prints two decimals, so 12.3 ampere-hours shows as 12.30.
				return LastBatTest_Discharged_Capacity_Ah.ToString ("F2", MinenorStaticVars.theNumberFormat);
			},
                              delegate ()
                              {
                                  return (object)LastBatTest_Discharged_Capacity_Ah;
                              },
			                 false,
			                 "This is the battery capacity, in ampere hour, discharged during the last battery test. This value is updated at the end of the battery test.");
			new ElementData (TableData, elementDataRecords,
			                 75,
			                 "Battery Test Final Voltage",
			                 "Battery", "",
			                 SomeEnum.Unit.percent,
			                 delegate() {
				// The final voltage is formatted with F1 and theNumberFormat, like the bus voltage
				// in row 11.
				return LastBatTest_FinalVoltage.ToString ("F1", MinenorStaticVars.theNumberFormat);
			},
                              delegate ()
                              {
                                  return (object)LastBatTest_FinalVoltage;
                              },
			                 false,
			                 "This is the bus voltage at the end of the last battery test. This value is updated at the end of the battery test.");

			new ElementData (TableData, elementDataRecords,
			                 81,
			                 "Previous Battery Test State",
			                 "Battery", "",
			                 SomeEnum.Unit.None,
			                 delegate() {
				// Same conversion as row 72, applied to myPreviousBatteryTestState.
				return SomeEnum.BatteryTestStateToString (myPreviousBatteryTestState);
			},
                              delegate ()
                              {
                                  return (object)0f;
                              },
			                 false,
			                 "The result of the previous battery test");

			new ElementData (TableData, elementDataRecords,
			                 82,
			                 "Minutes Since Last Test Battery",
			                 "Battery", "",
			                 SomeEnum.Unit.None,
			                 delegate() {
				return MinutesSinceLastBatteryTest.ToString ();
			},
                              delegate ()
                              {
                                  // The numeric delegate casts MinutesSinceLastBatteryTest to
                                  // float before boxing, so the object is a float. The AC-failure
                                  // minute rows instead box their field as it is.
                                  return (object)(float)MinutesSinceLastBatteryTest;
                              },
			                 false,
			                 "The number of minute without battery test");

			// Rows 91 to 94 and 121 are stored in fields because the MCU_3048M6 block at the end
			// sets their disabled flag. They are created for every master type and only switched
			// off afterwards.
			ED_BatteryChargeCapacity = new ElementData (TableData, elementDataRecords,
			                                         91,
			                                         "Battery Charge Capacity",
			                                         "Battery", "",
			                                         SomeEnum.Unit.percent,
			                                         delegate() {
				return BatteryChargeCapacity.ToString ("F2", MinenorStaticVars.theNumberFormat);
			},
                                              delegate ()
                                              {
                                                  return (object)BatteryChargeCapacity;
                                              },
			                                         false,
			                                         "The battery charge capacity, calculated by integration of the current.");

			ED_CalculatedAutonomy = new ElementData (TableData, elementDataRecords,
			                                      92,
			                                      "Calculated Autonomy",
			                                      "Battery", "",
			                                      SomeEnum.Unit.minute,
			                                      delegate() {
				// The autonomy in minutes is shown with two decimals, so 95.5 becomes 95.50.
				return CalculatedMinutesAutonomy.ToString ("F2", MinenorStaticVars.theNumberFormat);
			},
                                           delegate ()
                                           {
                                               return (object)CalculatedMinutesAutonomy;
                                           },
			                                      false,
			                                      "Calculation of the remaining autonomy");
			// Ampere-seconds and the ampere-hour row below are two views of the current
			// integration. For example, 7200 As correspond to 2 Ah, since one hour is 3600 s. Each
			// delegate reads its own field; neither converts the other here.
			ED_BatteryCurrentIntegrationAs = new ElementData (TableData, elementDataRecords,
			                                               93,
			                                               "Battery Current Integration As",
			                                               "Battery", "",
			                                               SomeEnum.Unit.AmpereSecond,
			                                               delegate() {
				return ActualBatteryCurrentIntegrationAs.ToString ("F1", MinenorStaticVars.theNumberFormat);
			},
                                                    delegate ()
                                                    {
                                                        return (object)ActualBatteryCurrentIntegrationAs;
                                                    },
			                                               false,
			                                               "Actual value of the integration of the current, in Ampere * second");
			ED_BatteryCurrentIntegrationAh = new ElementData (TableData, elementDataRecords,
			                                               94,
			                                               "Battery Current Integration Ah",
			                                               "Battery", "",
			                                               SomeEnum.Unit.AmpereHour,
			                                               delegate() {
				return ActualBatteryCurrentIntegrationAh.ToString ("F1", MinenorStaticVars.theNumberFormat);
			},
                                                    delegate ()
                                                    {
                                                        return (object)ActualBatteryCurrentIntegrationAh;
                                                    },
			                                               false,
			                                               "Actual value of the integration of the current, in Ampere * hour");
			ED_LVD_STATE = new ElementData (TableData, elementDataRecords,
			                             101,
			                             "LVD State",
			                             "LVD", "",
			                             SomeEnum.Unit.None,
			                             delegate() {
				// Checks run in priority order. If Force_Open_LVD is set the text is Forced
				// Opened. Otherwise, if Must_Open_LVD is set it is Opened. Otherwise, if
				// EA_17_LVDOpened.is_on it is Cannot Close, and only when none hold is it Closed.
				// So with Force_Open_LVD false, Must_Open_LVD false and the alarm on, the row
				// reads Cannot Close.
				return (!the_battery.Force_Open_LVD ? (!the_battery.Must_Open_LVD ? (!EA_17_LVDOpened.is_on ? "Closed" : "Cannot Close") : "Opened") : "Forced Opened");
			},
                                          delegate ()
                                          {
                                              return (object)(int)0;
                                          },
			                             false,
			                             "Actual state of the LVD");

			// Rows 121 to 123 pass SomeEnum.LicOptions.Asset as an extra last argument, which no
			// other row here does.
			ED_EfficiencyOptimizedNumberOfRectifier = new ElementData (TableData, elementDataRecords,
			                                                        121,
			                                                        "Efficiency Optimized Number Of Rectifier",
			                                                        "Asset Data", "",
			                                                        SomeEnum.Unit.None,
			                                                        delegate() {
				return NumberRect_EfficiencyOptimised.ToString ();
			},
                                                             delegate ()
                                                             {
                                                                 return (object)0;
                                                             }, false,
			                                                        "The optimal number of ON rectifier for Efficiency Optimization ", SomeEnum.LicOptions.Asset);

			ED_Efficiency_LossWithoutOptimation = new ElementData (TableData, elementDataRecords,
			                                                    122,
			                                                    "System Loss Without Optimisation",
			                                                    "Asset Data", "",
			                                                    SomeEnum.Unit.Watt,
			                                                    delegate() {
				// Calls theRectifierModel.GetSystemLossSimple every time the text is requested,
				// with the delivered power, Active plus RemoteOff as the second argument, and 0 as
				// the third. With 5 active and 1 remote off, the call is (power, 6, 0).
				return theRectifierModel.GetSystemLossSimple (the_output.power, NumberRect_Active + NumberRect_RemoteOff, 0).ToString ("F2", MinenorStaticVars.theNumberFormat);
			},
                                                         delegate ()
                                                         {
                                                             return (object)0;
                                                         }, false,
			                                                    "The optimal number of ON rectifier for Efficiency Optimization ", SomeEnum.LicOptions.Asset);

			ED_Efficiency_LossWithOptimation = new ElementData (TableData, elementDataRecords,
			                                                 123,
			                                                 "System Loss With Optimisation",
			                                                 "Asset Data", "",
			                                                 SomeEnum.Unit.Watt,
			                                                 delegate() {
				// Splits the same count between the optimised number and the rest. With 5 active,
				// 1 remote off and 4 optimised, the call is (power, 4, 2), so the second and third
				// arguments always add up to the count used in row 122. If
				// NumberRect_EfficiencyOptimised exceeds Active plus RemoteOff, the third argument
				// is negative; nothing here clamps it.
				return theRectifierModel.GetSystemLossSimple (the_output.power, NumberRect_EfficiencyOptimised, NumberRect_Active + NumberRect_RemoteOff - NumberRect_EfficiencyOptimised).ToString ("F2", MinenorStaticVars.theNumberFormat);
			},
                                                      delegate ()
                                                      {
                                                          return (object)0;
                                                      }, false,
			                                                 "The optimal number of ON rectifier for Efficiency Optimization ", SomeEnum.LicOptions.Asset);

			// The ambient temperature row exists for the eleven product types listed here. This is
			// a wider set than the mains rows: it adds 1848, 1X6, 0348M4 and 0548.
			if (MCUMasterType (MCU_1848.Software12NC) || MCUMasterType (MCU_1X6.Software12NC) || MCUMasterType (MCU_30125.Software12NC) || MCUMasterType (MCU_30110.Software12NC) || MCUMasterType (MCU_3096.Software12NC) || MCUMasterType (MCU_0024.Software12NC) || MCUMasterType (MCU_0948.Software12NC) || MCUMasterType (MCU_0348M4.Software12NC) || MCUMasterType (MCU_0548.Software12NC) || MCUMasterType (MCU_0948DW.Software12NC) || MCUMasterType (MCU_3048M6.Software12NC)) {
				new ElementData (TableData, elementDataRecords,
				                 151,
				                 "Ambient Temperature",
				                 "Sensors", "",
				                 SomeEnum.Unit.DegreeCelcius,
				                 delegate() {
					return Temperature_Ambient.ToString ("F1", MinenorStaticVars.theNumberFormat);
				},
                                  delegate ()
                                  {
                                      return (object)Temperature_Ambient;
                                  },
				                 true,
				                 "The ambiant temperature (second temperature sense)");
			}

			// Relative humidity is created only for MCU_0548. ToString with only a format provider
			// uses the general format, so unlike the other rows no fixed number of decimals is
			// applied.
			if (MCUMasterType (MCU_0548.Software12NC)) {
				new ElementData (TableData, elementDataRecords,
				                 152,
				                 "Relative Humidity",
				                 "Sensors", "",
				                 SomeEnum.Unit.percent,
				                 delegate() {
					return humidity.ToString (MinenorStaticVars.theNumberFormat);
				},
                                  delegate ()
                                  {
                                      return (object)humidity;
                                  },
				                 true,
				                 "The relative humidity in the cabinet");
			}

			// The voltage sense rows use nine of the eleven types from the ambient temperature
			// check, leaving out 0348M4 and 0548.
			if (MCUMasterType (MCU_1848.Software12NC) || MCUMasterType (MCU_1X6.Software12NC) || MCUMasterType (MCU_30125.Software12NC) || MCUMasterType (MCU_30110.Software12NC) || MCUMasterType (MCU_3096.Software12NC) || MCUMasterType (MCU_0024.Software12NC) || MCUMasterType (MCU_0948.Software12NC) || MCUMasterType (MCU_0948DW.Software12NC) || MCUMasterType (MCU_3048M6.Software12NC)) {
				new ElementData (TableData, elementDataRecords,
				                 161,
				                 "Voltage Sense 1",
				                 "Sensors", "",
				                 SomeEnum.Unit.Volt,
				                 delegate() {
					// Each sense row reads its own VSense_ field with one decimal; the code here
					// does not combine the three values.
					return VSense_1.ToString ("F1", MinenorStaticVars.theNumberFormat);
				},
                                  delegate ()
                                  {
                                      return (object)VSense_1;
                                  },
				                 true,
				                 "The voltage measured by the sense 1. Can be used for battery symmetry measurement. Calculation can be done with the PLC");

				new ElementData (TableData, elementDataRecords,
				                 162,
				                 "Voltage Sense 2",
				                 "Sensors", "",
				                 SomeEnum.Unit.Volt,
				                 delegate() {
					return VSense_2.ToString ("F1", MinenorStaticVars.theNumberFormat);
				},
                                  delegate ()
                                  {
                                      return (object)VSense_2;
                                  },
				                 true,
				                 "The voltage measured by the sense 2. Can be used for battery symmetry measurement. Calculation can be done with the PLC");

				new ElementData (TableData, elementDataRecords,
				                 163,
				                 "Voltage Sense 3",
				                 "Sensors", "",
				                 SomeEnum.Unit.Volt,
				                 delegate() {
					return VSense_3.ToString ("F1", MinenorStaticVars.theNumberFormat);
				},
                                  delegate ()
                                  {
                                      return (object)VSense_3;
                                  },
				                 true,
				                 "The voltage measured by the sense 3. Can be used for battery symmetry measurement. Calculation can be done with the PLC");
			}

			// Same eleven product types as the ambient temperature check, listed in a different
			// order.
			if (MCUMasterType (MCU_1848.Software12NC) || MCUMasterType (MCU_1X6.Software12NC) || MCUMasterType (MCU_30125.Software12NC) || MCUMasterType (MCU_30110.Software12NC) || MCUMasterType (MCU_3096.Software12NC) || MCUMasterType (MCU_0024.Software12NC) || MCUMasterType (MCU_0948.Software12NC) || MCUMasterType (MCU_0548.Software12NC) || MCUMasterType (MCU_0348M4.Software12NC) || MCUMasterType (MCU_0948DW.Software12NC) || MCUMasterType (MCU_3048M6.Software12NC)) {
				// Kept in ED_CounterDigin4 because its record length is reset below with arguments
				// of its own.
				ED_CounterDigin4 = new ElementData (TableData, elementDataRecords,
				                                 204,
				                                 "Digital Input 4 Counter",
				                                 "Sensors", "",
				                                 SomeEnum.Unit.None,
				                                 delegate() {
					// The null check runs each time the delegate is invoked, not once at setup.
					// The row is created even if myNodeMCUMaster is null now, and it shows N/A for
					// as long as the field stays null.
					if (myNodeMCUMaster != null)
						return myNodeMCUMaster.CO_CounterDig4.value.ToString ();
					return "N/A";
				},
                                  delegate ()
                                  {
                                      // The numeric value falls back to 0f when the master node is
                                      // null or CO_CounterDig4 is not valid; otherwise the counter
                                      // value is cast to float. The text delegate checks only for
                                      // null, so an invalid counter still prints its value while
                                      // the number reads 0.
                                      return (myNodeMCUMaster == null || !myNodeMCUMaster.CO_CounterDig4.valid) ? (object)0f : (object)(float)myNodeMCUMaster.CO_CounterDig4.value;
                                  },
				                                 true,
				                                 "The counter value of the digital input 4.");
				// The arguments differ from those of the bus voltage, battery current and
				// temperature rows. Here the first two are both 120, while those rows pass 120 and
				// 480.
				ED_CounterDigin4.theElementDataRecord.ReInitLength (120, 120, 8784, 366);
			}

			// Must run last because it uses the five ED_ rows created above. On MCU_3048M6 it sets
			// disabled on the charge capacity, the autonomy, both integration rows and the
			// efficiency-optimized count. Rows 122 and 123 are left as they are.
			if (MCUMasterType (MCU_3048M6.Software12NC)) {
				ED_BatteryChargeCapacity.disabled = true;
				ED_CalculatedAutonomy.disabled = true;
				ED_BatteryCurrentIntegrationAs.disabled = true;
				ED_BatteryCurrentIntegrationAh.disabled = true;
				ED_EfficiencyOptimizedNumberOfRectifier.disabled = true;
			}
		}
	}
}
