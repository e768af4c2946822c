using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Minenor.Languages;

namespace Minenor.LibElements
{
    /// <summary>
    /// The record of a battery test: the minute averages of the battery current, bus voltage and battery temperature
    /// since the start of the test, saved as "battery_test_dc[id]_[start].csv" beside the other record files.
    /// </summary>
    public class ElementBatteryDischargingRecord
    {
        private const string FilePrefix = "battery_test_dc";

        private DateTime startTime;
        private List<string> headers = new List<string>();
        private List<DateTime> times = new List<DateTime>();
        private List<float?[]> rows = new List<float?[]>();   // one value per header, null when missing
        private float finalVoltage = 0;

        public ElementBatteryDischargingRecord(ElementDataRecord batteryCurrent, ElementDataRecord busVoltage, ElementDataRecord batteryTemperature, DateTime testStartTime)
        {
            startTime = testStartTime;
            ElementDataRecord[] records = { batteryCurrent, busVoltage, batteryTemperature };
            List<Dictionary<DateTime, float>> columns = new List<Dictionary<DateTime, float>>();
            foreach (ElementDataRecord record in records)
            {
                Dictionary<DateTime, float> column = new Dictionary<DateTime, float>();
                if (record != null)
                {
                    DateTime[] dt = record.GetArray_DateTimeMinutes();
                    float[] val = record.GetArray_LastMinutes();
                    for (int i = 0; i < dt.Length && i < val.Length; i++)
                    {
                        if (dt[i] >= startTime)
                            column[dt[i]] = val[i];
                    }
                }
                headers.Add(record != null ? record.relatedData.name : "");
                columns.Add(column);
            }

            foreach (DateTime dt in columns[0].Keys)
            {
                float?[] row = new float?[columns.Count];
                for (int i = 0; i < columns.Count; i++)
                {
                    float v;
                    if (columns[i].TryGetValue(dt, out v))
                        row[i] = v;
                }
                times.Add(dt);
                rows.Add(row);
            }

            if (busVoltage != null)
            {
                float[] seconds = busVoltage.GetArray_LastSeconds();
                if (seconds.Length > 0)
                    finalVoltage = seconds[seconds.Length - 1];
                else if (rows.Count > 0 && rows[rows.Count - 1][1].HasValue)
                    finalVoltage = rows[rows.Count - 1][1].Value;
            }
        }

        // discharged capacity: the battery current is negative when discharging, one value per minute
        public float GetDischargedAh()
        {
            float ah = 0;
            foreach (float?[] row in rows)
            {
                if (row[0].HasValue)
                    ah -= row[0].Value / 60f;
            }
            return ah;
        }

        public float GetFinalVoltage()
        {
            return finalVoltage;
        }

        public void SaveAsCSV(uint dcSystemId)
        {
            string recordsPath = RecordsPath();
            if (!Directory.Exists(recordsPath))
                Directory.CreateDirectory(recordsPath);

            StringBuilder csv = new StringBuilder("Datetime");
            for (int i = 0; i < headers.Count; i++)
            {
                if (headers[i] != "")
                    csv.Append(";" + headers[i]);
            }
            csv.Append("\r\n");
            for (int j = 0; j < rows.Count; j++)
            {
                csv.Append(times[j].ToString("yyyy'-'MM'-'dd'T'HH':'mm"));
                for (int i = 0; i < headers.Count; i++)
                {
                    if (headers[i] == "")
                        continue;
                    csv.Append(";");
                    if (rows[j][i].HasValue)
                        csv.Append(rows[j][i].Value.ToString("F2", MinenorStaticVars.theNumberFormat));
                }
                csv.Append("\r\n");
            }
            File.WriteAllText(recordsPath + FilePrefix + dcSystemId.ToString() + "_" + startTime.ToString("yyyyMMdd'_'HHmm") + ".csv", csv.ToString());
        }

        // the record files are served from the records folder (HttpFileProcessor, other .csv files)
        private static string RecordsPath()
        {
            if (MinenorStaticVars.mode_emulator)
                return @"records\";
            return MinenorStaticVars.FlashPath + @"\records\";
        }

        // names of the saved tests of a dc system, oldest first
        private static List<string> GetRecordFiles(uint dcSystemId)
        {
            string prefix = FilePrefix + dcSystemId.ToString() + "_";
            // the folder holding RecordsPath()+name (under Linux the backslashes are part of the file name)
            string folder = Path.GetDirectoryName(Path.GetFullPath(RecordsPath() + prefix));
            List<string> names = new List<string>();
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder))
                {
                    string name = file.Substring(file.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                    if (name.StartsWith(prefix) && name.EndsWith(".csv"))
                        names.Add(name);
                }
            }
            names.Sort();
            return names;
        }

        public static string GetHTMLRecords(uint dcSystemId, string lang)
        {
            List<string> names = GetRecordFiles(dcSystemId);
            if (names.Count == 0)
                return CStr.Translate(CStr._gen.NoRecordAvailable, lang) + "<br/>";
            StringBuilder html = new StringBuilder();
            foreach (string name in names)
            {
                html.Append("<a href=\"" + name + "\">" + name + "</a>");
                html.Append(" - <a href=\"chart_battery.xml?file=" + name + "\">" + CStr.Translate("Chart", lang) + "</a><br/>");
            }
            return html.ToString();
        }

        // chart_battery.xml?file=battery_test_dc1_20240101_1200.csv : one serie per recorded column
        public static XmlDocument BuildXMLforChart(Hashtable parameters, string lang)
        {
            if (parameters["file"] == null)
                return null;
            string name = parameters["file"].ToString();
            if (!name.StartsWith(FilePrefix) || !name.EndsWith(".csv") || name.IndexOfAny(new char[] { '\\', '/' }) != -1)
                return null;
            string file = RecordsPath() + name;
            if (!File.Exists(file))
                return null;

            string[] lines = File.ReadAllLines(file);
            if (lines.Length == 0)
                return null;
            XmlDocument xmldoc = new XmlDocument();
            XmlElement chart = xmldoc.CreateElement("chart");
            chart.SetAttribute("name", name);
            xmldoc.AppendChild(chart);
            string[] header = lines[0].Split(';');
            for (int i = 1; i < header.Length; i++)
            {
                XmlElement serie = xmldoc.CreateElement("serie");
                serie.SetAttribute("name", CStr.Translate(header[i], lang));
                for (int j = 1; j < lines.Length; j++)
                {
                    string[] cells = lines[j].Split(';');
                    if (cells.Length <= i || cells[i] == "")
                        continue;
                    XmlElement point = xmldoc.CreateElement("value");
                    point.SetAttribute("datetime", cells[0]);
                    point.InnerText = cells[i];
                    serie.AppendChild(point);
                }
                chart.AppendChild(serie);
            }
            return xmldoc;
        }
    }
}
