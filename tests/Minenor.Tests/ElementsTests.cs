using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Minenor.ExpressionEvaluation;
using Minenor.LibDebug;
using Minenor.LibElements;
using Minenor.LibRegistration;
using Xunit;

namespace Minenor.Tests
{
	public class ElementsTests
	{
		static MyLicence Licence(string options)
		{
			MyLicence lic = new MyLicence(null);
			lic.options = options;
			lic.decodeOptions();
			return lic;
		}

		[Fact]
		public void ConfigSetGetAndXmlRoundTripThroughTheTable()
		{
			// built as Equipment.AddStandardEquipmentConfig builds "Minimal Event Severity For Traps"
			SomeEnum.severity_type minimal = SomeEnum.severity_type.none;
			List<ElementConfig> table = new List<ElementConfig>();
			new ElementConfig(table, 612, "Minimal Event Severity For Traps", "Event", "", SomeEnum.Unit.None,
				delegate { return SomeEnum.severity_typeToString(minimal); },
				delegate(string value) { minimal = SomeEnum.ParseSeverityType(value); return SomeEnum.SetValueCode.OK; },
				SomeEnum.EC_Type.sev_type, "This is the minimal severity of the event to send a SNMP trap", "(none)");
			ElementConfig ec = table.Find(e => e.id == 612);

			Assert.Equal(SomeEnum.SetValueCode.OK, ec.SetIfLicenceIsOk("major", Licence("none")));
			Assert.Equal(SomeEnum.severity_type.major, minimal);
			Assert.Equal("major", ec.get());

			// configuration.xml: <config id name>value</config>, read back by id, name and inner text
			StringWriter sw = new StringWriter();
			XmlTextWriter w = new XmlTextWriter(sw);
			ec.addXMLText(w, false, false);
			w.Flush();
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(sw.ToString());
			XmlNode node = doc.DocumentElement;
			Assert.Equal("config", node.Name);
			Assert.Equal("612", node.Attributes["id"].Value);
			Assert.Equal("Minimal Event Severity For Traps", node.Attributes["name"].Value);
			Assert.Equal(node.OuterXml, ec.getXML(new XmlDocument(), false, false).OuterXml);
			minimal = SomeEnum.severity_type.none;
			ec.SetIfLicenceIsOk(node.InnerText, Licence("none"));
			Assert.Equal(SomeEnum.severity_type.major, minimal);
		}

		[Fact]
		public void LicenceAwareCallsRefuseWhatTheOptionsDoNotGrant()
		{
			MyLicence plcOnly = Licence("plc");
			bool executed = false;
			string serial = "A1";
			List<ElementControl> controls = new List<ElementControl>();
			ElementControl startTest = new ElementControl(controls, 2, "Start Battery Test", "DC Mode", "",
				delegate(string value) { executed = true; return SomeEnum.SetValueCode.COMMAND_EXECUTED; },
				"The dc system must start a battery test.", false, null, SomeEnum.LicOptions.Battery);
			List<ElementDescription> descriptions = new List<ElementDescription>();
			ElementDescription asset = new ElementDescription(descriptions, 10, "Serial Number", "Asset", "",
				() => serial, (value) => { serial = value; return SomeEnum.SetValueCode.OK; }, "", SomeEnum.LicOptions.Asset);
			ElementDescription basic = new ElementDescription(descriptions, 1, "Site Name", "Site", "",
				() => "site", null, "", SomeEnum.LicOptions.Basic);

			Assert.Equal(SomeEnum.SetValueCode.NEED_LICENSE, startTest.ExecuteIfLicenceIsOk("1", plcOnly));
			Assert.False(executed);
			Assert.Equal("Not Available", asset.GetIfLicenceIsOk(plcOnly));
			Assert.Equal(SomeEnum.SetValueCode.NEED_LICENSE, asset.SetIfLicenceIsOk("B2", plcOnly));
			Assert.Equal("A1", serial);
			Assert.Equal("site", basic.GetIfLicenceIsOk(Licence("none")));       // Basic needs no option
			Assert.Equal(SomeEnum.SetValueCode.READ_ONLY_VARIABLE, basic.SetIfLicenceIsOk("x", plcOnly));

			MyLicence emulator = Licence("battery,asset,plc");
			Assert.Equal(SomeEnum.SetValueCode.COMMAND_EXECUTED, startTest.ExecuteIfLicenceIsOk("1", emulator));
			Assert.True(executed);
			Assert.Equal(SomeEnum.SetValueCode.OK, asset.SetIfLicenceIsOk("B2", emulator));
			Assert.Equal("B2", asset.GetIfLicenceIsOk(emulator));
		}

		[Fact]
		public void ExpressionUsesVariablesAndAdditionalFunctions()
		{
			// variables as Equipment.RefreshVarsExpressionEval sets them: data objects, alarms "True"/"False", severity names
			ExpressionEval eval = new ExpressionEval("(@(dc1data3) * 2 + twice(@(data7)) > 100) && @(alarm5) && @(severity_type) == \"major\"", null);
			eval.SetVariable("dc1data3", 48.5f);
			eval.SetVariable("data7", 2u);
			eval._variables["alarm5"] = "True";
			eval._variables["severity_type"] = "major";
			eval.AdditionalFunction += (sender, e) =>
			{
				if (e.Name == "twice")
					e.ReturnValue = 2 * Convert.ToDouble(e.Parameters[0]);
			};

			Assert.True(eval.EvaluateBool());
			eval._variables["alarm5"] = "False";
			Assert.False(eval.EvaluateBool());

			eval.Expression = "(@(dc1data3) - 0.5) / 4 + twice(1)";
			Assert.Equal(14.0, eval.Evaluate());
			eval.Expression = "unknown(1)";
			Assert.ThrowsAny<Exception>(() => eval.Evaluate());
			Assert.False(new ExpressionEval("False", null).EvaluateBool());
		}

		[Fact]
		public void SeveritiesRollUpInOrderAndEventStringsReadBack()
		{
			List<ElementAlarm> alarms = new List<ElementAlarm>();
			new ElementAlarm(alarms, 1, "a", SomeEnum.severity_type.minor, () => true) { is_on = true };
			new ElementAlarm(alarms, 2, "b", SomeEnum.severity_type.major, () => true) { is_on = true };
			new ElementAlarm(alarms, 3, "c", SomeEnum.severity_type.critical, () => true);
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
			for (int i = 0; i < 1005; i++)
				debug.AddToList_Exceptions("#" + i);
			string[] lines = debug.GetText_exceptions().ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Equal(1000, lines.Length);
			Assert.EndsWith("#5", lines[0]);
			Assert.EndsWith("#1004", lines[999]);
		}

		[Fact]
		public void BatteryTestRecordIsMeasuredSavedListedAndCharted()
		{
			TestFolder.Enter();
			float current = 0, voltage = 0;
			List<ElementData> data = new List<ElementData>();
			List<ElementDataRecord> records = new List<ElementDataRecord>();
			ElementData edCurrent = new ElementData(data, records, 5, "Battery Current", "Battery", "", SomeEnum.Unit.Ampere,
				() => current.ToString(), () => current, true, "");
			ElementData edVoltage = new ElementData(data, records, 1, "Bus Voltage", "DC Bus", "", SomeEnum.Unit.Volt,
				() => voltage.ToString(), () => voltage, true, "");
			DateTime start = new DateTime(2031, 5, 4, 10, 0, 0);
			for (int minute = 1; minute <= 2; minute++)
			{
				current = -10 * minute;
				voltage = 49 - minute;
				for (int s = 0; s < 60; s++)
					records.ForEach(r => r.ShiftSeconds());
				records.ForEach(r => r.ShiftMinutes(start.AddMinutes(minute)));
			}

			ElementBatteryDischargingRecord test = new ElementBatteryDischargingRecord(edCurrent.theElementDataRecord, edVoltage.theElementDataRecord, null, start);
			Assert.Equal(0.5f, test.GetDischargedAh(), 3);
			Assert.Equal(47f, test.GetFinalVoltage());
			test.SaveAsCSV(1);

			string name = "battery_test_dc1_20310504_1000.csv";
			Assert.Contains("href=\"" + name + "\"", ElementBatteryDischargingRecord.GetHTMLRecords(1, "EN"));
			Assert.DoesNotContain(name, ElementBatteryDischargingRecord.GetHTMLRecords(2, "EN"));
			XmlDocument chart = ElementBatteryDischargingRecord.BuildXMLforChart(new Hashtable { { "file", name } }, "EN");
			XmlNodeList series = chart.DocumentElement.SelectNodes("serie");
			Assert.Equal(2, series.Count);
			Assert.Equal("-20.00", series[0].LastChild.InnerText);
			Assert.Equal("47.00", series[1].LastChild.InnerText);
			Assert.Null(ElementBatteryDischargingRecord.BuildXMLforChart(new Hashtable { { "file", "../" + name } }, "EN"));
		}
	}
}
