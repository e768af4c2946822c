using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Minenor.LibElements;
using Minenor.LibEquipment;
using Minenor.Languages;

namespace Minenor.LibWeb
{
	///<summary>
	///Gives the XML views of the site tree, saves the configuration, events and data records files that the site loads again.
	///</summary>
	public class XMLGenerator
	{
		private MinenorMonitoringGlobals minenorMonitoringGlobals;
		private const int FullTree = 10;	// level that reaches every equipment of the site

		public XMLGenerator(MinenorMonitoringGlobals _minenorMonitoringGlobals)
		{
			minenorMonitoringGlobals = _minenorMonitoringGlobals;
		}

		/// <summary>
		/// XML view of the equipment at path (and of its sub-equipment down to level), with the tables asked for;
		/// onlyEventToPost: 0 all events, 1/2 the events still to post to the primary/secondary server;
		/// excel: refers to the stylesheet that turns the view into a spreadsheet.
		/// </summary>
		public MemoryStream GetXMLTextWriterMemoryStream(string path, int level,
			bool description, bool alarm, bool events, bool data, bool dataRecord, bool config, bool control,
			bool unactiveAlarm, int onlyEventToPost, int the_authid, bool help, bool licInfo, bool excel)
		{
			MemoryStream ms = new MemoryStream();
			XmlTextWriter xmlWriter = new XmlTextWriter(ms, new UTF8Encoding(false));
			xmlWriter.Formatting = Formatting.Indented;
			xmlWriter.WriteStartDocument();
			if (excel)
				xmlWriter.WriteProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"ES202336_ToXLS.xslt\"");
			minenorMonitoringGlobals.site.XMLWriter_AddNodeInfo(path, xmlWriter, level,
				description, alarm, events, data, dataRecord, config, control,
				unactiveAlarm, onlyEventToPost, the_authid, help, licInfo);
			xmlWriter.WriteEndDocument();
			xmlWriter.Flush();
			return ms;
		}

		private string UserFolder()
		{
			if (MinenorStaticVars.mode_emulator)
				return "";
			string folder = MinenorStaticVars.FlashPath + "\\User";
			if (!Directory.Exists(folder))
				Directory.CreateDirectory(folder);
			return folder + "\\";
		}

		private bool SaveView(string fileName, bool description, bool alarm, bool events, bool data, bool dataRecord, bool config, bool control)
		{
			try
			{
				MemoryStream ms = GetXMLTextWriterMemoryStream("", FullTree, description, alarm, events, data, dataRecord, config, control, true, 0, 0, false, false, false);
				lock (this)
				{
					File.WriteAllBytes(fileName, ms.ToArray());
				}
				return true;
			}
			catch (Exception ex)
			{
				minenorMonitoringGlobals.debug.AddToList_Exceptions(ex);
				return false;
			}
		}

		/// <summary>
		/// configuration.xml : descriptions, alarm settings, data record settings, configurations (read by Equipment.LoadMyXMLFileConfig)
		/// </summary>
		public bool SaveConfiguration()
		{
			return SaveView(UserFolder() + "configuration.xml", true, true, false, true, false, true, true);
		}

		/// <summary>
		/// events.xml (read by Equipment.LoadMyFileXMLEvents)
		/// </summary>
		public bool SaveEvents()
		{
			return SaveView(UserFolder() + "events.xml", false, false, true, false, false, false, false);
		}

		/// <summary>
		/// Saves the data records in fileName ("" : data_records.xml, read by Equipment.LoadMyFileXMLDataRecords);
		/// an automatic save reports itself in the site events, as the site does for a save asked by the user.
		/// </summary>
		public bool SaveRecords(string fileName, bool automatic)
		{
			if (fileName == "")
				fileName = UserFolder() + "data_records.xml";
			bool ok = SaveView(fileName, false, false, false, false, true, false, false);
			if (automatic)
				minenorMonitoringGlobals.site.AddEvent(new ElementEvent(minenorMonitoringGlobals.site.GetUniqueEventID(), ok ? "Records Saved" : "Error While Saving Records"));
			return ok;
		}

		/// <summary>
		/// Saves a dated copy of the data records in the records folder (downloadable from the web server)
		/// </summary>
		public bool ArchiveRecords()
		{
			string folder = MinenorStaticVars.FlashPath + @"\records\";
			if (MinenorStaticVars.mode_emulator)
				folder = @"records\";
			try
			{
				if (!Directory.Exists(folder))
					Directory.CreateDirectory(folder);
			}
			catch (Exception ex)
			{
				minenorMonitoringGlobals.debug.AddToList_Exceptions(ex);
				return false;
			}
			minenorMonitoringGlobals.AutoArchivePeriodInHourCounter = 0;
			return SaveRecords(folder + "data_records_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xml", false);
		}

		/// <summary>
		/// chart_data.xml (XML/SWF charts) of the record path ".../data_record_table/id" for hash["period"]: second, minute, hour or day
		/// </summary>
		public XmlDocument BuildXMLforChart(string path, Hashtable hash, string lang)
		{
			int pos = path.IndexOf("/data_record_table/");
			if (pos == -1)
				return null;
			Equipment equipment = minenorMonitoringGlobals.site.GetEquipment(path.Substring(0, pos));
			int id;
			if (equipment == null || !int.TryParse(path.Substring(pos + "/data_record_table/".Length), out id))
				return null;
			ElementData data = equipment.GetElementDataByID(id);
			if (data == null || data.theElementDataRecord == null)
				return null;
			ElementDataRecord record = data.theElementDataRecord;

			string period = "second";
			if (hash["period"] != null)
				period = hash["period"].ToString();
			DateTime[] dates = null;
			string format = "";
			float[][] series;
			if (period == "minute")
			{
				dates = record.GetArray_DateTimeMinutes(); format = "HH:mm";
				series = new float[][] { record.GetArray_LastMinutes(), record.GetArray_LastMinutesMin(), record.GetArray_LastMinutesMax() };
			}
			else if (period == "hour")
			{
				dates = record.GetArray_DateTimeHours(); format = "dd HH:mm";
				series = new float[][] { record.GetArray_LastHours(), record.GetArray_LastHoursMin(), record.GetArray_LastHoursMax() };
			}
			else if (period == "day")
			{
				dates = record.GetArray_DateTimeDays(); format = "yyyy-MM-dd";
				series = new float[][] { record.GetArray_LastDays(), record.GetArray_LastDaysMin(), record.GetArray_LastDaysMax() };
			}
			else
				series = new float[][] { record.GetArray_LastSeconds() };

			string name = CStr.Translate(data.name, lang);
			if (data.unit != SomeEnum.Unit.none)
				name += " (" + CStr.Translate(SomeEnum.UnitToString(data.unit), lang) + ")";
			string[] names = { name, CStr.Translate("Minimum", lang), CStr.Translate("Maximum", lang) };

			XmlDocument doc = new XmlDocument();
			XmlElement chart = doc.CreateElement("chart");
			doc.AppendChild(chart);
			chart.AppendChild(doc.CreateElement("chart_type")).InnerText = "line";
			XmlElement chartData = doc.CreateElement("chart_data");
			chart.AppendChild(chartData);

			int count = series[0].Length;
			XmlElement row = doc.CreateElement("row");
			row.AppendChild(doc.CreateElement("null"));
			for (int i = 0; i < count; i++)
			{
				string label = "-" + (count - i).ToString() + "s";
				if (dates != null)
					label = i < dates.Length ? dates[i].ToString(format) : "";
				row.AppendChild(doc.CreateElement("string")).InnerText = label;
			}
			chartData.AppendChild(row);
			for (int s = 0; s < series.Length; s++)
			{
				row = doc.CreateElement("row");
				row.AppendChild(doc.CreateElement("string")).InnerText = names[s];
				for (int i = 0; i < count && i < series[s].Length; i++)
					row.AppendChild(doc.CreateElement("number")).InnerText = series[s][i].ToString(MinenorStaticVars.theNumberFormat);
				chartData.AppendChild(row);
			}
			return doc;
		}
	}
}
