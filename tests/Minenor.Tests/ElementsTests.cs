using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Minenor.ExpressionEvaluation;
using Minenor.LibDebug;
using Minenor.LibElements;
using Minenor.LibEmulation;
using Minenor.LibEquipment;
using Minenor.LibRegistration;
using Xunit;

namespace Minenor.Tests
{
	public class ElementsTests
	{
		// the site as StartApplication builds it, with the licence options the licence file gave (decoded by MyLicence)
		static MinenorMonitoringGlobals SiteWithLicence(string options)
		{
			TestFolder.Enter();
			MinenorMonitoringGlobals g = new MinenorMonitoringGlobals();
			g.authenticator.Init();
			g.site = new Site(g, 1, false);
			// decodeOptions works from options, so the assignment must come first. A later change
			// of options grants nothing until decodeOptions runs again.
			g.myLicense.options = options;
			g.myLicense.decodeOptions();
			return g;
		}

		static string Get(MinenorMonitoringGlobals g, string path)
		{
			string value = "";
			// Any code but OK fails the test here, so a caller never takes the empty start value
			// for a read.
			Assert.Equal(SomeEnum.SetValueCode.OK, g.site.GetValue(path, ref value, 0));
			return value;
		}

		[Fact]
		public void ConfigurationWrittenByItsPathIsReadBackAndLoggedOnce()
		{
			// SetValue.cgi, SOAP and SNMP set go through Site.SetValue(path, value, user)
			MinenorMonitoringGlobals g = SiteWithLicence("battery,asset,plc");
			Assert.Equal(SomeEnum.SetValueCode.OK, g.site.SetValue("site/config/612", "major", 0));
			Assert.Equal("major", Get(g, "site/config/612"));
			Assert.Equal(SomeEnum.severity_type.major, g.site.MinimalSeverityForTraps);

			Assert.Equal(SomeEnum.SetValueCode.OK, g.site.SetValue("site/config/612", "major", 0));    // unchanged: no second event
			// There is one event over both sets: setting the same value again returns OK but logs
			// nothing.
			Assert.Single(g.site.TableEvent, e => e.Name == "Configuration Changed : Minimal Event Severity For Traps = major");
			g.site.SetValue("site/config/81", "False", 0);                                              // Generate Event On Configuration Changes
			g.site.SetValue("site/config/612", "minor", 0);
			// Turning event generation back on does not log the change made while it was off.
			g.site.SetValue("site/config/81", "True", 0);
			Assert.DoesNotContain(g.site.TableEvent, e => e.Name.EndsWith("Traps = minor"));
		}

		[Fact]
		public void WhatTheLicenceOptionsDoNotGrantIsRefused()
		{
			// no option: what an invalid licence key leaves ("none, invalid key")
			MinenorMonitoringGlobals g = SiteWithLicence("none, invalid key");
			Emulated_MCU0948 mcu = new Emulated_MCU0948(g, new List<EmulatedNode>(), 101);
			g.cANOpen.AddCanOpenNode(mcu.myNode);
			g.site.RefreshSlow();                                                   // creates the DC system of the MCU,
			g.site.EnergySystem1.dicoDCSystems[1].RefreshSlow();                   // which finds its MCU
			string resetBatteryTest = "site/energy_system/1/dc_system/1/control/41";  // LicOptions.Battery

			Assert.Equal(SomeEnum.SetValueCode.NEED_LICENSE, g.site.SetValue(resetBatteryTest, "1", 0));
			Assert.Equal(SomeEnum.SetValueCode.NEED_LICENSE, g.site.SetValue("site/config/901", "1", 0));    // Number Of PLC Data: Plc
			// The refused set leaves the count at 0.
			Assert.Equal("0", Get(g, "site/config/901"));
			Assert.Equal(SomeEnum.SetValueCode.NEED_LICENSE, g.site.SetValue("site/description/31", "45.5", 0));  // Latitude: Asset
			// Without Asset the read still succeeds (Get asserts OK) but gives Not Available.
			Assert.Equal("Not Available", Get(g, "site/description/31"));
			// A read-only value answers READ_ONLY_VARIABLE, not NEED_LICENSE, even with no option
			// granted.
			Assert.Equal(SomeEnum.SetValueCode.READ_ONLY_VARIABLE, g.site.SetValue("site/description/91", "2.0", 0));

			g.myLicense.options = "battery,asset";                                  // asset brings plc
			g.myLicense.decodeOptions();
			// A control answers COMMAND_EXECUTED where a configuration answers OK.
			Assert.Equal(SomeEnum.SetValueCode.COMMAND_EXECUTED, g.site.SetValue(resetBatteryTest, "1", 0));
			Assert.Equal(SomeEnum.SetValueCode.OK, g.site.SetValue("site/config/901", "1", 0));
			Assert.Equal(SomeEnum.SetValueCode.OK, g.site.SetValue("site/description/31", "45.5", 0));
			Assert.Equal("45.5", Get(g, "site/description/31"));
		}

		[Fact]
		public void PlcDataAndAlarmExpressionsAreEvaluatedOnTheSiteElements()
		{
			MinenorMonitoringGlobals g = SiteWithLicence("plc");
			g.site.SetValue("site/config/901", "1", 0);                             // PLC Data 1: data 351, its expression config 1302
			g.site.SetValue("site/config/902", "1", 0);                             // PLC Alarm 1: alarm 101, its expression config 1002
			float fifo = float.Parse(Get(g, "site/data/41"));                       // Total Fifo Size Of Second Records

			// (fifo - 1) * 2 / 4 is (fifo - 1) / 2, so with fifo 101 data 351 becomes 50. The
			// check compares to 3 decimals.
			Assert.Equal(SomeEnum.SetValueCode.OK, g.site.SetValue("site/config/1302", "(@(data41) - 1) * 2 / 4", 0));
			Assert.Equal((fifo - 1) / 2, (float)g.site.GetElementDataByID(351).getObject(), 3);
			Assert.Equal(SomeEnum.SetValueCode.OK, g.site.SetValue("site/config/1002", "@(data351) < @(data41) && !@(alarm101) || False", 0));
			ElementAlarm plcAlarm = g.site.GetElementAlarmByID(101);
			// With fifo above -1, (fifo - 1) / 2 is below fifo and alarm 101 is off, so the rule
			// holds. The trailing || False leaves it unchanged.
			Assert.True(plcAlarm.myActivationRules());
			// The alarm reads its own state, so turning it on makes !@(alarm101) false and the
			// rule fail.
			plcAlarm.is_on = true;
			Assert.False(plcAlarm.myActivationRules());

			// what the expression cannot evaluate is refused
			Assert.Equal(SomeEnum.SetValueCode.BAD_ARGUMENT, g.site.SetValue("site/config/1002", "@(data351) <", 0));
			// An unknown data id and an unknown function are refused like a syntax error.
			Assert.Equal(SomeEnum.SetValueCode.BAD_ARGUMENT, g.site.SetValue("site/config/1002", "@(data4999) > 1", 0));
			Assert.Equal(SomeEnum.SetValueCode.BAD_ARGUMENT, g.site.SetValue("site/config/1002", "twice(2) > 1", 0));
		}

		[Fact]
		public void SeveritiesRollUpInOrderAndEventStringsReadBack()
		{
			// Each ElementAlarm adds itself to the list it is given, so alarms[i] is the i-th one
			// built. The last one starts off.
			List<ElementAlarm> alarms = new List<ElementAlarm>();
			new ElementAlarm(alarms, 1, "a", SomeEnum.severity_type.minor, () => true) { is_on = true };
			new ElementAlarm(alarms, 2, "b", SomeEnum.severity_type.major, () => true) { is_on = true };
			new ElementAlarm(alarms, 3, "c", SomeEnum.severity_type.critical, () => true);
			// Only alarms that are on count: the critical one is off, so major is the highest, and
			// its level is 6.
			Assert.Equal(SomeEnum.severity_type.major, Alarms.GetHighestAlarmSeverityType(alarms));
			Assert.Equal(6, Alarms.GetHighestAlarmSeverityLevel(alarms));
			alarms[2].is_on = true;
			Assert.Equal(SomeEnum.severity_type.critical, Alarms.GetHighestAlarmSeverityType(alarms));
			alarms.ForEach(a => a.is_on = false);
			Assert.Equal(SomeEnum.severity_type.normal, Alarms.GetHighestAlarmSeverityType(alarms));   // the "no alarm" compared by Remote_Site

			// the events file: written by ElementEvent, read back by Equipment.SetFromXMLReader
			foreach (ElementEvent ev in new[] {
				new ElementEvent(7, "Comp@s Monitoring Started", SomeEnum.severity_type.major, SomeEnum.EventType.cold_start),
				new ElementEvent(8, "Configuration Saved") })
			{
				// Each event is written to XML and its three attributes are parsed back. The
				// second event takes the two-argument constructor's severity and type.
				XmlElement x = ev.GetXML_Event(new XmlDocument());
				Assert.Equal(ev.theEventSeverityType, SomeEnum.ParseSeverityType(x.GetAttribute("severity_type")));
				Assert.Equal(ev.theEventSeverityLevel, SomeEnum.ParseSeverityLevel(x.GetAttribute("severity_level")));
				Assert.Equal(ev.event_type, SomeEnum.StringToEventType(x.GetAttribute("type")));
			}
			// severities an alarm can be given in configuration.xml
			foreach (string s in new[] { "critical", "major", "minor", "warning", "none", "disabled" })
				Assert.Equal(s, SomeEnum.severity_typeToString(SomeEnum.ParseSeverityType(s)));
		}

		[Fact]
		public void DebugListKeepsTheLastEntriesOldestFirst()
		{
			MinenorDebug debug = new MinenorDebug(null);
			// 1005 entries go into a list that keeps 1000. #0 to #4 are dropped, so #5 comes first
			// and #1004 last.
			for (int i = 0; i < 1005; i++)
				debug.AddToList_Exceptions("#" + i);
			// Entries are separated by CRLF, and empty pieces are dropped.
			string[] lines = debug.GetText_exceptions().ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Equal(1000, lines.Length);
			Assert.EndsWith("#5", lines[0]);
			Assert.EndsWith("#1004", lines[999]);
		}

		[Fact]
		public void BatteryTestRecordIsMeasuredSavedListedAndCharted()
		{
			TestFolder.Enter();
			// The value lambdas capture these locals, so each assignment changes what the records
			// sample next.
			float current = 0, voltage = 0;
			List<ElementData> data = new List<ElementData>();
			List<ElementDataRecord> records = new List<ElementDataRecord>();
			ElementData edCurrent = new ElementData(data, records, 5, "Battery Current", "Battery", "", SomeEnum.Unit.Ampere,
				() => current.ToString(), () => current, true, "");
			ElementData edVoltage = new ElementData(data, records, 1, "Bus Voltage", "DC Bus", "", SomeEnum.Unit.Volt,
				() => voltage.ToString(), () => voltage, true, "");
			DateTime start = new DateTime(2031, 5, 4, 10, 0, 0);
			// Each minute gets 60 second shifts, then a minute shift stamped start + minute.
			// Minute 1 holds -10 A and 48 V, and minute 2 holds -20 A and 47 V.
			for (int minute = 1; minute <= 2; minute++)
			{
				current = -10 * minute;
				voltage = 49 - minute;
				for (int s = 0; s < 60; s++)
					records.ForEach(r => r.ShiftSeconds());
				records.ForEach(r => r.ShiftMinutes(start.AddMinutes(minute)));
			}

			ElementBatteryDischargingRecord test = new ElementBatteryDischargingRecord(edCurrent.theElementDataRecord, edVoltage.theElementDataRecord, null, start);
			// 10 A for 1 min is 1/6 Ah and 20 A for 1 min is 1/3 Ah, giving 0.5 Ah.
			Assert.Equal(0.5f, test.GetDischargedAh(), 3);
			// This is the voltage of the last minute.
			Assert.Equal(47f, test.GetFinalVoltage());
			test.SaveAsCSV(1);

			// The name is dc1 from SaveAsCSV(1), then the start time as yyyyMMdd_HHmm.
			string name = "battery_test_dc1_20310504_1000.csv";
			Assert.Contains("href=\"" + name + "\"", ElementBatteryDischargingRecord.GetHTMLRecords(1, "EN"));
			// The listing of DC system 2 leaves out a file of DC system 1.
			Assert.DoesNotContain(name, ElementBatteryDischargingRecord.GetHTMLRecords(2, "EN"));
			XmlDocument chart = ElementBatteryDischargingRecord.BuildXMLforChart(new Hashtable { { "file", name } }, "EN");
			XmlNodeList series = chart.DocumentElement.SelectNodes("serie");
			// There is one series per record, current first, then voltage. Each ends on the last
			// minute with two decimals.
			Assert.Equal(2, series.Count);
			Assert.Equal("-20.00", series[0].LastChild.InnerText);
			Assert.Equal("47.00", series[1].LastChild.InnerText);
			// A file name with a path part gives no chart.
			Assert.Null(ElementBatteryDischargingRecord.BuildXMLforChart(new Hashtable { { "file", "../" + name } }, "EN"));
		}
	}
}
