/*
 * Gives each piece of equipment its reporting outputs: fixed-width telnet listings of its
 * description, alarm, data, configuration and event tables, an SNMP alarm bit string, a
 * wiki-markup document, and CSV exports of recorded data history. The CSV paths gather one value
 * array per data element that has a record, take the column names from the element names, and
 * build timestamps either from the longest record's own time array or by counting back from the
 * current time. SaveCSVRecordsFile adds a persistent file on top of this: it reads the last
 * written timestamp so reruns only append newer rows, and it trims the oldest rows once the file
 * grows too long. The two resolver methods turn expression keys such as "dc1data3" into a data or
 * control element, on this equipment or on a sibling found through the site globals.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Minenor.LibTelnet;
using Minenor.LibElements;
using Minenor.LibSecurity;
using Minenor.ExpressionEvaluation;

namespace Minenor.LibEquipment
{
    public abstract partial class Equipment
    {
        /// <summary>
        /// Returns the position of the first element in TableData whose name matches exactly
        /// (case-sensitive), not its id; -1 when no element has that name.
        /// </summary>
        public int GetNumElementData(string name)
        {
            for (int i = 0; i < TableData.Count; i++)
                if (TableData[i].name == name)
                    return i;
            return -1;
        }

        /// <summary>
        /// Writes one line per description element: id padded to 4, name to 35, then the
        /// licence-dependent text from GetIfLicenceIsOk for the global licence. PadRight never
        /// truncates, so longer values push the later columns right.
        /// </summary>
        public void OutputTableDescription(TelnetConnection TheCon)
        {
            foreach (ElementDescription ed in TableDescription)
                TheCon.Writer.WriteLine(ed.id.ToString().PadRight(4) + ed.name.PadRight(35) + ed.GetIfLicenceIsOk(minenorMonitoringGlobals.myLicense).PadRight(35));
        }

        /// <summary>
        /// Unlike the other listings, this one starts with a heading row whose column widths match
        /// the row format below it.
        /// </summary>
        public void OutputTableAlarm(TelnetConnection TheCon)
        {
            TheCon.Writer.WriteLine("id".PadRight(4) + "Alarm Name".PadRight(35) + "Severity".PadRight(7) + "Is Active".PadRight(5));
            foreach (ElementAlarm ea in TableAlarm)
                TheCon.Writer.WriteLine(ea.id.ToString().PadRight(4) + ea.name.PadRight(35) + ea.SeverityType.ToString().PadRight(7) + ea.is_on.ToString().PadRight(5));
        }

        /// <summary>
        /// Same layout as the description listing, but the name column is 40 wide and the licence
        /// column 10.
        /// </summary>
        public void OutputTableData(TelnetConnection TheCon)
        {
            foreach (ElementData ed in TableData)
                TheCon.Writer.WriteLine(ed.id.ToString().PadRight(4) + ed.name.PadRight(40) + ed.GetIfLicenceIsOk(minenorMonitoringGlobals.myLicense).PadRight(10));
        }

        /// <summary>
        /// The third column shows each configuration element's current value, as returned by get().
        /// </summary>
        public void OutputTableConfiguration(TelnetConnection TheCon)
        {
            foreach (ElementConfig ec in TableConfig)
                TheCon.Writer.WriteLine(ec.id.ToString().PadRight(4) + ec.name.PadRight(40) + ec.get().PadRight(35));
        }

        /// <summary>
        /// Each row shows the event time in sortable ISO form ("s"), the severity as text, then the
        /// event name.
        /// </summary>
        public void OutputTableEvent(TelnetConnection TheCon)
        {
            foreach (ElementEvent ee in TableEvent)
                TheCon.Writer.WriteLine(ee.time.ToString("s").PadRight(15) + SomeEnum.severity_typeToString(ee.theEventSeverityType).PadRight(10) + ee.Name.PadRight(45));
        }

        /// <summary>
        /// Packs the on/off state of every alarm into bytes, one bit per alarm, and returns them as
        /// a string through Encoding.Default. The byte count is taken from the last alarm's id, so
        /// the last alarm in TableAlarm must carry the highest id. With no alarms, a single zero
        /// byte is returned.
        /// </summary>
        public string GetSNMPAlarmBitVector()
        {
            int arrayLength;
            // Last id 10 gives 10 / 8 + 1 = 2 bytes.
            if (TableAlarm.Count == 0)
                arrayLength = 1;
            else
                arrayLength = TableAlarm[TableAlarm.Count - 1].id / 8 + 1;

            byte[] bytesRes = new byte[arrayLength];
            for (int i = 0; i < TableAlarm.Count; i++)
            {
                // Ids are 1-based. Alarm 1 maps to the most significant bit of byte 0. Alarm 10
                // has position 9, so it lands in byte 1 at bit 7 - 1 = 6, which adds 0x40.
                int actualposition = TableAlarm[i].id - 1;
                if (TableAlarm[i].is_on)
                    bytesRes[actualposition / 8] = (byte)(bytesRes[actualposition / 8] + (byte)(1 << 7 - actualposition % 8));
            }
            return Encoding.Default.GetString(bytesRes, 0, bytesRes.Length);
        }

        /// <summary>
        /// Returns the day timestamps of the data record with the longest day array, so the CSV
        /// export can label the longest column. A tie keeps the first record found. Returns null
        /// when no data element has a record.
        /// </summary>
        public DateTime[] GetCompleteDateTimeArrayDay()
        {
            ElementDataRecord theEDRToReturn = null;
            int maxarrayvalue = 0;
            for (int i = 0; i < TableData.Count; i++)
            {
                if (TableData[i].theElementDataRecord != null)
                {
                    // The first record found seeds both the candidate and the running maximum. The
                    // comparison below then needs a strictly greater length to replace it.
                    if (theEDRToReturn == null)
                    {
                        theEDRToReturn = TableData[i].theElementDataRecord;
                        maxarrayvalue = theEDRToReturn.GetArray_DateTimeDaysLength();
                    }
                    if (TableData[i].theElementDataRecord.GetArray_DateTimeDaysLength() > maxarrayvalue)
                    {
                        theEDRToReturn = TableData[i].theElementDataRecord;
                        maxarrayvalue = theEDRToReturn.GetArray_DateTimeDaysLength();

                    }
                }
            }
            return theEDRToReturn == null ? null : theEDRToReturn.GetArray_DateTimeDays();
        }

        /// <summary>
        /// Same selection as the day variant, using hour arrays and their lengths.
        /// </summary>
        public DateTime[] GetCompleteDateTimeArrayHour()
        {
            ElementDataRecord theEDRToReturn = null;
            int maxarrayvalue = 0;
            for (int i = 0; i < TableData.Count; i++)
            {
                if (TableData[i].theElementDataRecord != null)
                {
                    if (theEDRToReturn == null)
                    {
                        theEDRToReturn = TableData[i].theElementDataRecord;
                        maxarrayvalue = theEDRToReturn.GetArray_DateTimeHoursLength();
                    }
                    if (TableData[i].theElementDataRecord.GetArray_DateTimeHoursLength() > maxarrayvalue)
                    {
                        theEDRToReturn = TableData[i].theElementDataRecord;
                        maxarrayvalue = theEDRToReturn.GetArray_DateTimeHoursLength();

                    }
                }
            }
            return theEDRToReturn == null ? null : theEDRToReturn.GetArray_DateTimeHours();
        }

        /// <summary>
        /// Same selection as the day variant, using minute arrays and their lengths.
        /// </summary>
        public DateTime[] GetCompleteDateTimeArrayMinute()
        {
            ElementDataRecord theEDRToReturn = null;
            int maxarrayvalue = 0;
            for (int i = 0; i < TableData.Count; i++)
            {
                if (TableData[i].theElementDataRecord != null)
                {
                    if (theEDRToReturn == null)
                    {
                        theEDRToReturn = TableData[i].theElementDataRecord;
                        maxarrayvalue = theEDRToReturn.GetArray_DateTimeMinutesLength();
                    }
                    if (TableData[i].theElementDataRecord.GetArray_DateTimeMinutesLength() > maxarrayvalue)
                    {
                        theEDRToReturn = TableData[i].theElementDataRecord;
                        maxarrayvalue = theEDRToReturn.GetArray_DateTimeMinutesLength();
                    }
                }
            }
            return theEDRToReturn == null ? null : theEDRToReturn.GetArray_DateTimeMinutes();
        }

        /// <summary>
        /// Builds a semicolon-separated CSV in memory. It has one column per data element with a
        /// record and one row per time step. period selects "day", "hour" or "minute"; any other
        /// value is treated as seconds. type selects "min" or "max"; any other value gives
        /// averages, and type is ignored for seconds.
        /// </summary>
        public StringBuilder GetCSVFile(string period, string type)
        {
            StringBuilder sbtoret = new StringBuilder("");
            DateTime[] DTArray = null;
            List<float[]> DataArray = new List<float[]>();
            List<string> HeaderArray = new List<string>();
            DateTime TheDateTimeNow = DateTime.Now;

            // Only day, hour and minute have stored timestamp arrays. For seconds, DTArray stays
            // null and timestamps are computed from TheDateTimeNow when the rows are written.
            if (period == "day")
            {
                DTArray = GetCompleteDateTimeArrayDay();
            }
            else if (period == "hour")
            {
                DTArray = GetCompleteDateTimeArrayHour();
            }
            else if (period == "minute")
            {
                DTArray = GetCompleteDateTimeArrayMinute();
            }

            for (int i = 0; i < TableData.Count; i++)
            {
                if (TableData[i].theElementDataRecord != null)
                {
                    if (period == "day")
                    {
                        if (type == "min")
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastDaysMin());
                        }
                        else if (type == "max")
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastDaysMax());
                        }
                        else //avg
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastDays());
                        }
                    }
                    else if (period == "hour")
                    {
                        if (type == "min")
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastHoursMin());
                        }
                        else if (type == "max")
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastHoursMax());
                        }
                        else // avg
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastHours());
                        }
                    }
                    else if (period == "minute")
                    {
                        if (type == "min")
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastMinutesMin());
                        }
                        else if (type == "max")
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastMinutesMax());
                        }
                        else // avg
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastMinutes());
                        }
                    }
                    else //second
                    {
                        DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastSeconds());
                    }


                    // HeaderArray is filled in step with DataArray, so index i names column i in
                    // both lists.
                    HeaderArray.Add(TableData[i].name);
                }
            }

            // Despite its name, this ends up holding the longest array length, because it starts
            // at Int32.MinValue and keeps larger values. It stays at Int32.MinValue only when no
            // element had a record.
            int MinimumSize = Int32.MinValue;

            for (int i = 0; i < DataArray.Count; i++)
                if (DataArray[i].Length > MinimumSize)
                    MinimumSize = DataArray[i].Length;

            // When no record exists, DTArray may be null, and this guard keeps the loop below from
            // indexing it.
            if (MinimumSize != Int32.MinValue)
            {
                // we have at least one records

                // header
                sbtoret.Append("Datetime");
                for (int i = 0; i < DataArray.Count; i++)
                {
                    sbtoret.Append(";" + HeaderArray[i]);
                }
                sbtoret.Append("\r\n");

                // content
                for (int j = 0; j < MinimumSize; j++)
                {
                    if (period == "day")
                    {
                        // The row timestamp comes from the longest record's timestamp array,
                        // indexed by row. Formats are date only for days, the hour with ":00" for
                        // hours, and hour and minute for minutes.
                        sbtoret.Append(DTArray[j].ToString("yyyy'-'MM'-'dd"));
                    }
                    else if (period == "hour")
                    {
                        sbtoret.Append(DTArray[j].ToString("yyyy'-'MM'-'dd'T'HH':00'"));
                    }
                    else if (period == "minute")
                    {
                        sbtoret.Append(DTArray[j].ToString("yyyy'-'MM'-'dd'T'HH':'mm"));
                    }
                    else //seconds
                    {
                        // Seconds are counted back from the moment the export started. The last
                        // row is one second before that, and the first is MinimumSize seconds
                        // before.
                        sbtoret.Append(TheDateTimeNow.AddSeconds(-(MinimumSize - j)).ToString("s"));
                    }

                    for (int i = 0; i < DataArray.Count; i++)
                    {
                        // Shorter columns are aligned to the bottom, so the newest values of every
                        // element share the last rows. With lengths 5 and 3, difference is 2: rows
                        // 0 and 1 get an empty field, and row 2 reads index 0 of the short array.
                        int difference = MinimumSize - DataArray[i].Length;
                        if (j >= difference)
                        {
                            // Values use two decimals and the shared number format, so the decimal
                            // separator does not clash with the ';' field separator.
                            sbtoret.Append(";" + DataArray[i][j - difference].ToString("F2", MinenorStaticVars.theNumberFormat));
                        }
                        else
                        {
                            sbtoret.Append(";");
                        }
                    }
                    sbtoret.Append("\r\n");
                }
            }
            else // there is no records available
            {
                sbtoret.Append("No Record Available");
            }

            return sbtoret;
        }

        /// <summary>
        /// Appends history rows to a CSV under the records folder and keeps the file bounded. The
        /// file's first line is the header, and each later line is a sortable timestamp followed by
        /// one two-decimal value per recorded element. Rows not newer than the last saved timestamp
        /// are skipped, so calling this repeatedly does not duplicate data. period and type choose
        /// arrays as in GetCSVFile.
        /// </summary>
        public void SaveCSVRecordsFile(string filename, string period, string type, int linesToKeep, int lineSwapSize)
        {
            // Tick zero means no previous row is known. In that case every computed row is
            // written.
            DateTime lastdatetimeofarecord = new DateTime(0);
            int numberOfLines = 0;

            string LastHeader = "";
            StreamWriter TheStreamWriter = null;

            string recordsPath = "";
            // The emulator writes to a folder relative to the working directory; otherwise the
            // folder sits under the flash path.
            if (MinenorStaticVars.mode_emulator)
                recordsPath = @"records\";
            else
                recordsPath = MinenorStaticVars.FlashPath + @"\records\";

            if (!Directory.Exists(recordsPath))
                Directory.CreateDirectory(recordsPath);

            // Reads the whole existing file once. This captures its header, counts its lines
            // including the header, and keeps the last line.
            if (File.Exists(recordsPath + filename))
            {
                StreamReader TheStreamReader = new StreamReader(recordsPath + filename);
                LastHeader = TheStreamReader.ReadLine();

                string line = LastHeader;
                string lastread = "";
                while (line != null)
                {
                    lastread = line;
                    line = TheStreamReader.ReadLine();
                    numberOfLines++;
                }
                TheStreamReader.Close();

                // The last line is parsed only if it looks like a data row: not empty, not the
                // header, and containing a ';'. The text before the first ';' is the "s" timestamp
                // written by an earlier call.
                if (lastread != null && lastread != "" && lastread != LastHeader && lastread.IndexOf(';') != -1)
                {
                    try
                    {
                        lastdatetimeofarecord = DateTime.Parse(lastread.Substring(0, lastread.IndexOf(';')));
                    }
                    catch (Exception ex)
                    {
                        // A timestamp that cannot be parsed is logged, and tick zero is kept, so
                        // all rows are written again.
                        minenorMonitoringGlobals.debug.AddToList_Exceptions(ex);
                    }
                }
            }


            List<float[]> DataArray = new List<float[]>();
            List<string> HeaderArray = new List<string>();

            DateTime TheDateTimeNow = DateTime.Now;

            for (int i = 0; i < TableData.Count; i++)
            {
                if (TableData[i].theElementDataRecord != null)
                {
                    if (period == "day")
                    {
                        if (type == "min")
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastDaysMin());
                        }
                        else if (type == "max")
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastDaysMax());
                        }
                        else //avg
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastDays());
                        }
                    }
                    else if (period == "hour")
                    {
                        if (type == "min")
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastHoursMin());
                        }
                        else if (type == "max")
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastHoursMax());
                        }
                        else // avg
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastHours());
                        }
                    }
                    else if (period == "minute")
                    {
                        if (type == "min")
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastMinutesMin());
                        }
                        else if (type == "max")
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastMinutesMax());
                        }
                        else //avg
                        {
                            DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastMinutes());
                        }
                    }
                    else //second
                    {
                        DataArray.Add(TableData[i].theElementDataRecord.GetArray_LastSeconds());
                    }

                    HeaderArray.Add(TableData[i].name);
                }
            }

            // Unlike GetCSVFile, this really is the shortest array length. Each row then covers a
            // time step that every element has a value for. It stays at Int32.MaxValue when no
            // element has a record, and then nothing is written.
            int MinimumSize = Int32.MaxValue;

            for (int i = 0; i < DataArray.Count; i++)
                if (DataArray[i].Length < MinimumSize)
                    MinimumSize = DataArray[i].Length;

            if (MinimumSize != Int32.MaxValue)
            {
                // we have at least one records
                string header = "";

                // header
                header += "Datetime";
                for (int i = 0; i < DataArray.Count; i++)
                {
                    header += ";" + HeaderArray[i];
                }

                // create or append in the right file
                if (header != LastHeader)
                {
                    TheStreamWriter = new StreamWriter(recordsPath + filename, false);
                    TheStreamWriter.WriteLine(header);
                }
                else
                {
                    TheStreamWriter = new StreamWriter(recordsPath + filename, true);
                }

                // content
                for (int j = 0; j < MinimumSize; j++)
                {
                    DateTime TheDateTimeForDataFile = new DateTime(0);
                    if (period == "day")
                    {
                        // The row time counts back from now by whole periods, then drops finer
                        // fields. For day, this truncates to midnight. For hour, with now at
                        // 14:37:12 and MinimumSize 3, row 0 becomes 11:37:12 and then 11:00:00.
                        TheDateTimeForDataFile = TheDateTimeNow.AddDays(-(MinimumSize - j));
                        TheDateTimeForDataFile = TheDateTimeForDataFile.AddSeconds(-TheDateTimeForDataFile.Second);
                        TheDateTimeForDataFile = TheDateTimeForDataFile.AddMinutes(-TheDateTimeForDataFile.Minute);
                        TheDateTimeForDataFile = TheDateTimeForDataFile.AddHours(-TheDateTimeForDataFile.Hour);
                    }
                    else if (period == "hour")
                    {
                        TheDateTimeForDataFile = TheDateTimeNow.AddHours(-(MinimumSize - j));
                        TheDateTimeForDataFile = TheDateTimeForDataFile.AddSeconds(-TheDateTimeForDataFile.Second);
                        TheDateTimeForDataFile = TheDateTimeForDataFile.AddMinutes(-TheDateTimeForDataFile.Minute);
                    }
                    else if (period == "minute")
                    {
                        TheDateTimeForDataFile = TheDateTimeNow.AddMinutes(-(MinimumSize - j));
                        TheDateTimeForDataFile = TheDateTimeForDataFile.AddSeconds(-TheDateTimeForDataFile.Second);
                    }
                    else // second
                    {
                        // Seconds rows keep full precision. The newest row is one second before
                        // TheDateTimeNow.
                        TheDateTimeForDataFile = TheDateTimeNow.AddSeconds(-(MinimumSize - j));
                    }

                    // Writes only rows strictly later than one second after the last saved
                    // timestamp, so a previously saved row is not written again.
                    if (lastdatetimeofarecord == new DateTime(0) || lastdatetimeofarecord.AddSeconds(1) < TheDateTimeForDataFile)
                    {
                        StringBuilder theLinetoSave = new StringBuilder("");
                        theLinetoSave.Append(TheDateTimeForDataFile.ToString("s"));

                        for (int i = 0; i < DataArray.Count; i++)
                        {
                            // Arrays are aligned to their ends. With lengths 5 and 3 and
                            // MinimumSize 3, row 0 reads index 2 of the first array and index 0 of
                            // the second.
                            theLinetoSave.Append(";" + DataArray[i][j + DataArray[i].Length - MinimumSize].ToString("F2", MinenorStaticVars.theNumberFormat));
                        }
                        // The count includes the lines already in the file, so the trim check
                        // below sees the total size.
                        numberOfLines++;
                        TheStreamWriter.WriteLine(theLinetoSave);
                    }
                }
            }

            if (TheStreamWriter != null)
                TheStreamWriter.Close();

            if (numberOfLines > (linesToKeep + lineSwapSize))
            {
                // we need to reduce the filesize
                int index = 0;

                // read all file and copy lines in another file
                using (StreamReader l_Reader = new StreamReader(recordsPath + filename))
                {
                    // The trimmed copy goes to a fixed temporary file in the same folder. It then
                    // replaces the original by deleting it and moving the copy in its place.
                    using (StreamWriter l_Writer = new StreamWriter(recordsPath + "temprecord.csv"))
                    {
                        string l_Line;
                        while ((l_Line = l_Reader.ReadLine()) != null)
                        {
                            if (index == 0 || index > lineSwapSize) // keep header and swapsize
                                l_Writer.WriteLine(l_Line);
                            index++;
                        }
                    }
                }

                // swap the two files
                File.Delete(recordsPath + filename);
                File.Move(recordsPath + "temprecord.csv", recordsPath + filename);
            }
        }

        /// <summary>
        /// Builds a MediaWiki-style page section that documents this equipment's element tables.
        /// Each table opens with "{|", lists column headers with "!", separates rows with "|-",
        /// gives one "|" line per cell, and closes with "|}".
        /// </summary>
        public string GetWikiDoc()
        {
            string StrToReturn = "=== The " + DisplayName + " Level ===\r\n\r\n";

            StrToReturn += "==== Description table ====\r\n";
            StrToReturn += "{|align=\"center\" border=\"1\"\r\n!id \r\n!Name \r\n!Group \r\n!Description \r\n|-\r\n";
            foreach (ElementDescription ed in TableDescription)
            {
                StrToReturn += "|" + ed.id.ToString() + "\r\n";
                StrToReturn += "|" + ed.name + "\r\n";
                StrToReturn += "|" + ed.group + "\r\n";
                // Description and alarm elements take their text from _help, while data,
                // configuration and control elements use help.
                StrToReturn += "|" + ed._help + "\r\n";
                StrToReturn += "|-\r\n";
            }
            StrToReturn += "|}\r\n\r\n\r\n";

            StrToReturn += "==== Alarm table ====\r\n";
            StrToReturn += "{|align=\"center\" border=\"1\"\r\n!id \r\n!Name \r\n!Description \r\n|-\r\n";
            foreach (ElementAlarm ea in TableAlarm)
            {
                StrToReturn += "|" + ea.id.ToString() + "\r\n";
                StrToReturn += "|" + ea.name + "\r\n";
                StrToReturn += "|" + ea._help + "\r\n";
                StrToReturn += "|-\r\n";
            }
            StrToReturn += "|}\r\n\r\n\r\n";

            StrToReturn += "==== Data table ====\r\n";
            StrToReturn += "{|align=\"center\" border=\"1\"\r\n!id \r\n!Name \r\n!Group \r\n!Description \r\n|-\r\n";
            foreach (ElementData ed in TableData)
            {
                StrToReturn += "|" + ed.id.ToString() + "\r\n";
                StrToReturn += "|" + ed.name + "\r\n";
                StrToReturn += "|" + ed.group + "\r\n";
                StrToReturn += "|" + ed.help + "\r\n";
                StrToReturn += "|-\r\n";
            }
            StrToReturn += "|}\r\n\r\n\r\n";

            StrToReturn += "==== Configuration table ====\r\n";
            // Only the configuration table has a fifth Range column, filled from help_range.
            StrToReturn += "{|align=\"center\" border=\"1\"\r\n!id \r\n!Name \r\n!Group \r\n!Description \r\n!Range \r\n|-\r\n";
            foreach (ElementConfig ec in TableConfig)
            {
                StrToReturn += "|" + ec.id.ToString() + "\r\n";
                StrToReturn += "|" + ec.name + "\r\n";
                StrToReturn += "|" + ec.group + "\r\n";
                StrToReturn += "|" + ec.help + "\r\n";
                StrToReturn += "|" + ec.help_range + "\r\n";
                StrToReturn += "|-\r\n";
            }
            StrToReturn += "|}\r\n\r\n\r\n";

            StrToReturn += "==== Control table ====\r\n";
            StrToReturn += "{|align=\"center\" border=\"1\"\r\n!id \r\n!Name \r\n!Group \r\n!Description \r\n|-\r\n";
            foreach (ElementControl ec in TableControl)
            {
                StrToReturn += "|" + ec.id.ToString() + "\r\n";
                StrToReturn += "|" + ec.name + "\r\n";
                StrToReturn += "|" + ec.group + "\r\n";
                StrToReturn += "|" + ec.help + "\r\n";
                StrToReturn += "|-\r\n";
            }
            StrToReturn += "|}\r\n\r\n\r\n";

            return StrToReturn;
        }

        /// <summary>
        /// Holds an equipment, a type string, an id and the text following that id. The constructor
        /// sets both strings to empty so they are never null; anEqu stays null and anid stays zero
        /// until assigned.
        /// </summary>
        public class EquTypeIdTxt
        {
            public Equipment anEqu;
            public string atype;
            public int anid;
            public string txtafterid;

            public EquTypeIdTxt() { atype = ""; txtafterid = ""; }
        };

        /// <summary>
        /// Resolves a key such as "@(dc2control7)" to a control element. An optional "@(...)"
        /// wrapper is stripped. The text before "control" names the device, and the text after it
        /// is the id. Any exception during the lookup, including an unresolved device, makes the
        /// method return null.
        /// </summary>
        public ElementControl GetElementControlFromEvalExpression(string key)
        {
            int i = 0;
            ElementControl ToReturn = null;
            if (key.StartsWith("@(") && key.EndsWith(")"))
                key = key.Substring(2, key.Length - 1 - 2);
            try
            {
                int npos = key.IndexOf("control");
                if (npos != -1)
                {
                    string device = "";
                    if (npos != -1)
                        device = key.Substring(0, npos);
                    Minenor.LibEquipment.Equipment TheDevice = null;
                    // An empty prefix means this equipment. A "dc" prefix is looked up among the
                    // energy system's sub-equipment as "es1_" plus the prefix. An "sa" prefix is
                    // looked up on the site as "s", the site id, "_" and the prefix. Any other
                    // prefix leaves TheDevice null.
                    if (device == "")
                        TheDevice = this;
                    else if (device.StartsWith("dc"))
                        TheDevice = minenorMonitoringGlobals.site.EnergySystem1.GetSubEquipmentByShort("es1_" + device);
                    else if (device.StartsWith("sa"))
                        TheDevice = minenorMonitoringGlobals.site.GetSubEquipmentByShort("s" + minenorMonitoringGlobals.site.id.ToString() + "_" + device);

                    // The id text after "control" is parsed into i by
                    // SomeFunctions.TryParseAndWriteInt. For "dc2control7" that is 7, on equipment
                    // "es1_dc2".
                    if (npos != -1 && SomeFunctions.TryParseAndWriteInt(key.Substring(npos + "control".Length), ref i, false, 1, 5000))
                    {
                        ToReturn = TheDevice.GetElementControlByID(i);
                    }
                }
                return ToReturn;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Works like the control resolver but searches for "data". For example "@(data5)" becomes
        /// "data5" and returns data element 5 of this equipment. Exceptions again produce null.
        /// </summary>
        public ElementData GetElementDataFromEvalExpression(string key)
        {
            int i = 0;
            ElementData ToReturn = null;
            if (key.StartsWith("@(") && key.EndsWith(")"))
                key = key.Substring(2, key.Length - 1 - 2);
            try
            {
                int npos = key.IndexOf("data");
                if (npos != -1)
                {
                    string device = "";
                    if (npos != -1)
                        device = key.Substring(0, npos);
                    Minenor.LibEquipment.Equipment TheDevice = null;
                    if (device == "")
                        TheDevice = this;
                    else if (device.StartsWith("dc"))
                        TheDevice = minenorMonitoringGlobals.site.EnergySystem1.GetSubEquipmentByShort("es1_" + device);
                    else if (device.StartsWith("sa"))
                        TheDevice = minenorMonitoringGlobals.site.GetSubEquipmentByShort("s" + minenorMonitoringGlobals.site.id.ToString() + "_" + device);

                    // Here a null device is checked explicitly, so an unknown prefix returns null
                    // without going through the catch.
                    if (TheDevice != null && npos != -1 && SomeFunctions.TryParseAndWriteInt(key.Substring(npos + "data".Length), ref i, false, 1, 5000))
                    {
                        ToReturn = TheDevice.GetElementDataByID(i);
                    }
                }

                return ToReturn;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
