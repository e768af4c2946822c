/*
 * Resolves slash-separated paths to an equipment item and one of its element tables, then reads or
 * writes the value found there, and renders an HTML page of recorded data with a chart, statistics
 * and download links. Path resolution runs through DecodePath, which drops a leading empty
 * segment, matches this equipment's tag and id or a table keyword, descends into sub-equipment by
 * tag, and hands the trailing id and suffix to DecodeNextId. GetValue and SetValue start that walk
 * from the site object in the shared globals, check read or write permission on the equipment
 * found, then dispatch on the table type to the by-id lookups. Config values can also be loaded in
 * bulk from XML, either from an XmlNode tree or by streaming a file with an XmlReader, limited to
 * an inclusive id range.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using Minenor.LibWeb;
using Minenor.LibElements;
using Minenor.Languages;
using System.Xml;
using System.IO;

namespace Minenor.LibEquipment
{
    public abstract partial class Equipment
    {
        /// <summary>
        /// Builds the recorded-data page for this equipment into html. When str addresses one
        /// record ("/data_record_table/&lt;id&gt;"), a chart and statistics for that record come
        /// first, then a table of all enabled records with period links, then a table of CSV
        /// download links. Everything is staged in g and only copied to html if at least one record
        /// is listed.
        /// </summary>
        public void AppendHtml_myDataRecords(ref StringBuilder html, string str, Hashtable tempHash, string lang)
        {
            StringBuilder g = new StringBuilder("");
            // Period used for the statistics and chart when the request carries no "period" entry;
            // a value in tempHash overrides it as given.
            string tipo = "second";
            if (str.StartsWith("/data_record_table/"))
            {
                if (tempHash["period"] != null) tipo = tempHash["period"].ToString();
                try
                {
                    // The id is whatever follows the prefix; for "/data_record_table/12" the
                    // substring after the 19-character prefix is "12". A non-numeric tail throws
                    // and lands in the catch below.
                    int id = int.Parse(str.Substring("/data_record_table/".Length));
                    // Disabled or unknown ids give null here, so the next line throws and the page
                    // shows "Invalid path" instead of a chart.
                    ElementData anED = GetElementDataByID(id);
                    statistic stat = anED.theElementDataRecord.GetStatistics(tipo);
                    // The license check comes after the statistics call, so without the Asset
                    // option the statistics are computed but not shown.
                    if (!minenorMonitoringGlobals.myLicense.HasOption(SomeEnum.LicOptions.Asset))
                    {
                        g.Append("<table class=\"centered-table\">");
                        g.Append("<tr>");
                        g.Append("<th class=\"cell_left\">" + CStr.Translate("License Required", lang) + "</th>");
                        g.Append("</tr>");
                        g.Append("</table><br/>" );
                    }
                    else if (stat.queueLength == 0)
                    {
                        // An empty statistics queue means nothing has been recorded yet for this
                        // period, so a notice replaces the chart and the four figures.
                        g.Append("<table class=\"centered-table\">");
                        g.Append("<tr>");
                        g.Append("<th class=\"cell_left\">" + CStr.Translate("Not Available, Not Running For Enough Time", lang) + "</th>");
                        g.Append("</tr>");
                        g.Append("</table><br/>");
                    }
                    else
                    {
                        // The chart is addressed by the full path of this equipment followed by
                        // str, drawn at 500 by 300 pixels for the chosen period.
                        g.Append(HTML_Generator.GetHtmlChart(this.myParentPath + this.GetRelPath() + str, tipo, 500, 300, 4, "#4c5e6f", lang));
                        g.Append("<table class=\"centered-table\">");
                        g.Append("<tr>");
                        // Each figure is formatted with two decimals using the shared number
                        // format, so separators follow that format rather than the current
                        // culture.
                        g.Append("<th class=\"cell_left\">" + CStr.Translate("Minimum", lang) + ": " + (stat.minimum).ToString("F2", MinenorStaticVars.theNumberFormat) + "</th>");
                        g.Append("<th class=\"cell_left\">" + CStr.Translate("Maximum", lang) + ": " + (stat.maximum).ToString("F2", MinenorStaticVars.theNumberFormat) + "</th>");
                        g.Append("<th class=\"cell_left\">" + CStr.Translate("Average", lang) + ": " + (stat.average).ToString("F2", MinenorStaticVars.theNumberFormat) + "</th>");
                        g.Append("<th class=\"cell_left\">" + CStr.Translate("Standard Deviation", lang) + ": " + (stat.ecartType).ToString("F2", MinenorStaticVars.theNumberFormat) + "</th>");
                        g.Append("</tr>");
                        g.Append("</table><br/>");
                    }
                }
                catch (Exception e)
                {
                    // Any failure, from parsing the id to building the chart, is logged and turned
                    // into the text "Invalid path"; the lists below are still built.
                    minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                    g.Append("Invalid path");
                }
            }
            // The record list follows whether or not a single record was requested.
            g.Append("<br/>" + CStr.Translate("List Of The Available Recorded Data", lang) + ":<br/>");
            g.Append("<table class=\"centered-table\">");
            g.Append("<tr>");
            g.Append("<th class=\"line_name\">" + CStr.Translate("ID", lang) + "</th>");
            g.Append("<th class=\"line_name\">" + CStr.Translate("Group", lang) + "</th>");
            g.Append("<th class=\"line_name\">" + CStr.Translate("Data Name", lang) + "</th>");
            g.Append("<th class=\"line_name\">" + CStr.Translate("Record Period", lang) + "</th>");
            g.Append("</tr>");
            // Set when at least one enabled entry with a data record exists; it decides at the end
            // whether any of g is output.
            bool aFlag = false;
            for (int i = 0; i < this.TableData.Count; i++)
            {
                // Only enabled entries that actually keep a record are listed; the others are
                // skipped silently.
                if (this.TableData[i].disabled == false && this.TableData[i].theElementDataRecord != null)
                {
                    aFlag = true;
                    g.Append("<tr>");
                    g.Append("<th class=\"cell_left\">");
                    g.Append(this.TableData[i].id);
                    g.Append("</th>");
                    g.Append("<th class=\"cell_left\">");
                    g.Append(CStr.Translate(this.TableData[i].group, lang));
                    g.Append("</th>");
                    g.Append("<th class=\"cell_left\">");
                    g.Append(CStr.Translate(this.TableData[i].name, lang));
                    g.Append("</th>");
                    g.Append("<th class=\"cell_left\">");
                    // Each link asks the page script to load this same view for one record and
                    // period; the ampersand is written as &amp; because it sits inside an HTML
                    // attribute. Example: id 7 under parent path P and relative path R gives
                    // "PR/data_record_table/7&amp;period=second".
                    g.Append("<a href=\"Javascript:GetContentHTML('" + myParentPath + GetRelPath() + "/data_record_table/" + (this.TableData[i].id).ToString() + "&amp;period=second',0)\">" + CStr.Translate("second", lang) + "</a>");
                    g.Append(" - <a href=\"Javascript:GetContentHTML('" + myParentPath + GetRelPath() + "/data_record_table/" + (this.TableData[i].id).ToString() + "&amp;period=minute',0)\">" + CStr.Translate("minute", lang) + "</a>");
                    g.Append(" - <a href=\"Javascript:GetContentHTML('" + myParentPath + GetRelPath() + "/data_record_table/" + (this.TableData[i].id).ToString() + "&amp;period=hour',0)\">" + CStr.Translate("hour", lang) + "</a>");
                    g.Append(" - <a href=\"Javascript:GetContentHTML('" + myParentPath + GetRelPath() + "/data_record_table/" + (this.TableData[i].id).ToString() + "&amp;period=day',0)\">" + CStr.Translate("day", lang) + "</a>");
                    g.Append("</th>");
                    g.Append("</tr>");
                }
            }
            g.Append("</table>");
            // CSV download table; the path query is the equipment path, so each link covers all of
            // its records rather than one.
            g.Append("<br/><table class=\"centered-table\">");
            g.Append("<tr>");
            g.Append("<th class=\"line_name\">" + CStr.Translate("Download All Data Records In CSV Format", lang) + "</th>");
            g.Append("<th class=\"line_name\">" + CStr.Translate("Record Period", lang) + "</th>");
            g.Append("</tr>");
            g.Append("<tr>");
            g.Append("<th class=\"cell_left\">" + CStr.Translate("Records Of Average", lang) + "</th>");
            g.Append("<th class=\"cell_left\">");
            // Averages can be downloaded for every period, including second.
            g.Append("<a href=\"data_record.csv?path=" + myParentPath + GetRelPath() + "&amp;period=second\">" + CStr.Translate("second", lang) + "</a>");
            g.Append("- <a href=\"data_record.csv?path=" + myParentPath + GetRelPath() + "&amp;period=minute\">" + CStr.Translate("minute", lang) + "</a>");
            g.Append("- <a href=\"data_record.csv?path=" + myParentPath + GetRelPath() + "&amp;period=hour\">" + CStr.Translate("hour", lang) + "</a>");
            g.Append("- <a href=\"data_record.csv?path=" + myParentPath + GetRelPath() + "&amp;period=day\">" + CStr.Translate("day", lang) + "</a>");
            g.Append("</th></tr>");
            g.Append("<tr>");
            g.Append("<th class=\"cell_left\">" + CStr.Translate("Records Of Minimum", lang) + "</th>");
            g.Append("<th class=\"cell_left\">");
            // Minimum and maximum downloads add type=min or type=max and offer only minute, hour
            // and day; there is no second link for them.
            g.Append("<a href=\"data_record.csv?path=" + myParentPath + GetRelPath() + "&amp;period=minute&amp;type=min\">" + CStr.Translate("minute", lang) + "</a>");
            g.Append("- <a href=\"data_record.csv?path=" + myParentPath + GetRelPath() + "&amp;period=hour&amp;type=min\">" + CStr.Translate("hour", lang) + "</a>");
            g.Append("- <a href=\"data_record.csv?path=" + myParentPath + GetRelPath() + "&amp;period=day&amp;type=min\">" + CStr.Translate("day", lang) + "</a>");
            g.Append("</th></tr>");
            g.Append("<tr>");
            g.Append("<th class=\"cell_left\">" + CStr.Translate("Records Of Maximum", lang) + "</th>");
            g.Append("<th class=\"cell_left\">");
            g.Append("<a href=\"data_record.csv?path=" + myParentPath + GetRelPath() + "&amp;period=minute&amp;type=max\">" + CStr.Translate("minute", lang) + "</a>");
            g.Append("- <a href=\"data_record.csv?path=" + myParentPath + GetRelPath() + "&amp;period=hour&amp;type=max\">" + CStr.Translate("hour", lang) + "</a>");
            g.Append("- <a href=\"data_record.csv?path=" + myParentPath + GetRelPath() + "&amp;period=day&amp;type=max\">" + CStr.Translate("day", lang) + "</a>");
            g.Append("</th>");
            g.Append("</tr>");
            g.Append("</table><br/>");
            // When no record qualified, the whole staged block, including any chart or error from
            // the requested record, is replaced by one translated notice.
            if (aFlag) html.Append(g.ToString()); else html.Append(CStr.Translate("No Record To Display", lang));
            html.Append("\r\n");
            // Equipment tagged "dc_system" also lists battery discharge records, appended directly
            // to html so they appear even when aFlag is false.
            if (TagName == "dc_system")
            {
                html.Append("<br/>" + CStr.Translate("List of the Available Recorded Battery Test", lang) + ":<br/>");
                html.Append(ElementBatteryDischargingRecord.GetHTMLRecords(this.id, lang));
            }
        }

        /// <summary>
        /// Linear search of the description table by id. The first entry with a matching id decides
        /// the result: if it is disabled, null is returned and later entries with the same id are
        /// never considered. No match also gives null.
        /// </summary>
        public ElementDescription GetElementDescriptionByID(int anid)
        {
            for (int i = 0; i < this.TableDescription.Count; i++)
            {
                if (this.TableDescription[i].id == anid)
                {
                    if (this.TableDescription[i].disabled) return null;
                    else return this.TableDescription[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Same first-match rule as the description lookup, applied to the alarm table.
        /// </summary>
        public ElementAlarm GetElementAlarmByID(int anid)
        {
            for (int i = 0; i < this.TableAlarm.Count; i++)
            {
                if (this.TableAlarm[i].id == anid)
                {
                    if (this.TableAlarm[i].disabled) return null;
                    else return this.TableAlarm[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Same first-match rule over the data table; used by the record page and by the data and
        /// data_record cases of GetValue, which treat null as not found.
        /// </summary>
        public ElementData GetElementDataByID(int anid)
        {
            for (int i = 0; i < this.TableData.Count; i++)
            {
                if (this.TableData[i].id == anid)
                {
                    if (this.TableData[i].disabled) return null;
                    else return this.TableData[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Same rule over the config table; used by GetValue and SetValue, while the XML loaders
        /// use GetListIndexOf instead, which ignores the disabled flag.
        /// </summary>
        public ElementConfig GetElementConfigByID(int anid)
        {
            for (int i = 0; i < this.TableConfig.Count; i++)
            {
                if (this.TableConfig[i].id == anid)
                {
                    if (this.TableConfig[i].disabled) return null;
                    else return this.TableConfig[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Same rule over the control table, used by the control case of SetValue.
        /// </summary>
        public ElementControl GetElementControlByID(int anid)
        {
            for (int i = 0; i < this.TableControl.Count; i++)
            {
                if (this.TableControl[i].id == anid)
                {
                    if (this.TableControl[i].disabled) return null;
                    else return this.TableControl[i];
                }
            }
            return null;
        }





        /// <summary>
        /// Reads the numeric id after a table segment, and an optional suffix after that, into
        /// anEquTypeIdTxt. Returns false when there is no segment after the table name or the id
        /// fails to parse within the bounds 0 and 100000 given to the parser.
        /// </summary>
        public bool DecodeNextId(ref string[] patharray, ref EquTypeIdTxt anEquTypeIdTxt)
        {
            if (patharray.Length > 1)
            {
                UInt32 aux = 0;
                // By default the id is the segment right after the table name, as in
                // ["alarm","5"].
                int pos = 1;
                
                // A repeated table keyword shifts the id one place further, so
                // ["data_table","data","7"] reads id 7 from index 2.
                if (patharray[1] == "description" || patharray[1] == "event" || patharray[1] == "alarm" || patharray[1] == "data" || patharray[1] == "config" || patharray[1] == "control")
                    pos = 2;

                if (SomeFunctions.TryParseAndWriteUInt(patharray[pos], ref aux, 0, 100000))
                {
                    anEquTypeIdTxt.anid = (int)aux;
                    // A segment after the id becomes the suffix, e.g.
                    // ["alarm","5","severity_level"] gives id 5 and suffix "severity_level"; any
                    // further segments are ignored.
                    if (patharray.Length > (pos + 1))
                    {
                        anEquTypeIdTxt.txtafterid = patharray[pos + 1];
                    }
                    return true;
                }
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// Walks the segments of a split path and, on success, fills anEquTypeIdTxt with the
        /// equipment found, the kind of value and, for tables, the id and suffix. Segments are
        /// consumed from the front, and the method recurses on a shorter copy, either on this
        /// equipment or on a sub-equipment whose tag matches.
        /// </summary>
        public bool DecodePath(string[] patharray, EquTypeIdTxt anEquTypeIdTxt)
        {
            if (patharray.Length > 0)
            {
                // Splitting "/x/y" on '/' yields a leading empty segment; it is dropped and
                // decoding continues on ["x","y"]. A path of just "" leaves an empty array, which
                // returns false.
                if (patharray[0] == "") //se for da raiz
                {
                    string[] tempath = new string[patharray.Length - 1];
                    Array.Copy(patharray, 1, tempath, 0, tempath.Length);
                    return DecodePath(tempath, anEquTypeIdTxt);
                }


                else if (patharray[0] == "description_table" || patharray[0] == "description")
                {
                    // The table name and the singular form address the same table; the equipment
                    // is set before the id is decoded, so it stays set even if DecodeNextId fails.
                    anEquTypeIdTxt.atype = "description";
                    anEquTypeIdTxt.anEqu = this;
                    return DecodeNextId(ref patharray, ref anEquTypeIdTxt);                
                }


                else if (patharray[0] == "alarm_table" || patharray[0] == "alarm")
                {
                    anEquTypeIdTxt.atype = "alarm";
                    anEquTypeIdTxt.anEqu = this;
                    return DecodeNextId(ref patharray, ref anEquTypeIdTxt); 
                }
                else if (patharray[0] == "data_table" || patharray[0] == "data")
                {
                    anEquTypeIdTxt.atype = "data";
                    anEquTypeIdTxt.anEqu = this;
                    return DecodeNextId(ref patharray, ref anEquTypeIdTxt); 
                }
                else if (patharray[0] == "data_record_table" || patharray[0] == "data_record")
                {
                    // Records are looked up through the data table, so a data_record id is a data
                    // id.
                    anEquTypeIdTxt.atype = "data_record";
                    anEquTypeIdTxt.anEqu = this;
                    bool decoderesult = DecodeNextId(ref patharray, ref anEquTypeIdTxt);
                    return decoderesult;
                }
                else if (patharray[0] == "config_table" || patharray[0] == "config")
                {
                    anEquTypeIdTxt.atype = "config";
                    anEquTypeIdTxt.anEqu = this;
                    return DecodeNextId(ref patharray, ref anEquTypeIdTxt);
                }
                else if (patharray[0] == "control_table" || patharray[0] == "control")
                {
                    anEquTypeIdTxt.atype = "control";
                    anEquTypeIdTxt.anEqu = this;
                    return DecodeNextId(ref patharray, ref anEquTypeIdTxt);
                }


                else if (patharray[0] == "status")
                {
                    // Status and the two severity values belong to the equipment itself and take
                    // no id.
                    anEquTypeIdTxt.anEqu = this;
                    anEquTypeIdTxt.atype = "status";
                    return true;
                }

                else if (patharray[0] == "severity_type")
                {
                    anEquTypeIdTxt.anEqu = this;
                    anEquTypeIdTxt.atype = "severity_type";
                    return true;
                }

                else if (patharray[0] == "severity_level")
                {
                    anEquTypeIdTxt.anEqu = this;
                    anEquTypeIdTxt.atype = "severity_level";
                    return true;
                }


                else if (patharray[0] == this.TagName)
                {
                    // A tag segment must be followed by either this equipment's numeric id or a
                    // further segment.
                    if (patharray.Length > 1)
                    {
                        UInt32 aux = 0;
                        if (SomeFunctions.TryParseAndWriteUInt(patharray[1], ref aux, 0, UInt32.MaxValue))
                        {
                            // With tag and matching id, both segments are consumed:
                            // ["rectifier","3","alarm","5"] on equipment 3 continues with
                            // ["alarm","5"]. A different id means this is not the equipment
                            // addressed.
                            if (this.id == aux)
                            {
                                string[] tempath = new string[patharray.Length - 2];
                                Array.Copy(patharray, 2, tempath, 0, tempath.Length);
                                return DecodePath(tempath, anEquTypeIdTxt);
                            }
                            else return false; //não encontrado
                        }
                        else //não é um inteiro, nesse caso o id é o equipamento
                        {
                            // When the segment after the tag is not a number, the tag alone
                            // selects this equipment; the rest is tried here first, then on each
                            // sub-equipment whose tag equals the next segment.
                            string[] tempath = new string[patharray.Length - 1];
                            Array.Copy(patharray, 1, tempath, 0, tempath.Length);
                            if (DecodePath(tempath, anEquTypeIdTxt))
                            {
                                return true;
                            }
                            else
                            {
                                for (int i = 0; i < ListOfSubEquipment.Count; i++)
                                {
                                    // Sub-equipment with the same tag are tried in list order, and
                                    // the first that decodes wins.
                                    if (ListOfSubEquipment[i].TagName == tempath[0])
                                    {
                                        if (ListOfSubEquipment[i].DecodePath(tempath, anEquTypeIdTxt))
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                            return false;
                        }
                    }
                    else//na é possivel ficar sem o id
                    {
                        return false;
                    }

                    
                }


                else
                {
                    // An unrecognised first segment is treated as a sub-equipment tag and passed
                    // on unchanged, so the child can match its own tag and id.
                    for (int i = 0; i < this.ListOfSubEquipment.Count; i++)
                    {
                        if (this.ListOfSubEquipment[i].TagName == patharray[0])
                        {
                            if (this.ListOfSubEquipment[i].DecodePath(patharray, anEquTypeIdTxt))
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }

            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Reads the value at path into value for the caller with auth_id. Decoding starts from the
        /// site in the shared globals, not from this instance, so the result does not depend on
        /// which equipment GetValue is called on. Any exception is logged and reported as
        /// NOT_FOUND.
        /// </summary>
        public SomeEnum.SetValueCode GetValue(string path, ref string value, int auth_id)
        {
            try
            {
                EquTypeIdTxt anEquTypeIdTxt = new EquTypeIdTxt();
                minenorMonitoringGlobals.site.DecodePath(path.Split(new char[] { '/' }), anEquTypeIdTxt);
                // Only whether an equipment was resolved is checked here; the boolean returned by
                // DecodePath is not used.
                if (anEquTypeIdTxt.anEqu == null) return SomeEnum.SetValueCode.NOT_FOUND;
                // Permission is checked on the equipment that was resolved, which may be a
                // sub-equipment, not on the site.
                if (!anEquTypeIdTxt.anEqu.IsReadAllowed(auth_id)) return SomeEnum.SetValueCode.ACCESS_DENIED;

                switch (anEquTypeIdTxt.atype)
                {
                    case "description":
                        ElementDescription anED = anEquTypeIdTxt.anEqu.GetElementDescriptionByID(anEquTypeIdTxt.anid);
                        if (anED != null)
                        {
                            value = anED.GetIfLicenceIsOk(minenorMonitoringGlobals.myLicense);
                            return SomeEnum.SetValueCode.OK;
                        }
                        else return SomeEnum.SetValueCode.NOT_FOUND;

                    case "alarm":
                        ElementAlarm anEA = anEquTypeIdTxt.anEqu.GetElementAlarmByID(anEquTypeIdTxt.anid);
                        if (anEA != null)
                        {
                            // The suffix selects one alarm property; no suffix, or one not listed,
                            // returns whether the alarm is on.
                            if (anEquTypeIdTxt.txtafterid == "severity_type")
                            {
                                value = SomeEnum.severity_typeToString(anEA.SeverityType);
                            }
                            else if (anEquTypeIdTxt.txtafterid == "severity_level")
                            {
                                value = anEA.SeverityLevel.ToString();
                            }
                            else if (anEquTypeIdTxt.txtafterid == "relay_number")
                            {
                                value = anEA.relay_number.ToString();
                            }
                            else if (anEquTypeIdTxt.txtafterid == "set_delay")
                            {
                                value = anEA.delay_set.ToString();
                            }
                            else if (anEquTypeIdTxt.txtafterid == "clear_delay")
                            {
                                value = anEA.delay_clear.ToString();
                            }
                            else
                            {
                                value = anEA.is_on.ToString();
                            }
                            return SomeEnum.SetValueCode.OK;
                        }
                        else return SomeEnum.SetValueCode.NOT_FOUND;

                    case "data":
                        ElementData anEData = anEquTypeIdTxt.anEqu.GetElementDataByID(anEquTypeIdTxt.anid);
                        if (anEData != null)
                        {
                            value = anEData.GetIfLicenceIsOk(minenorMonitoringGlobals.myLicense);
                            return SomeEnum.SetValueCode.OK;
                        }
                        else return SomeEnum.SetValueCode.NOT_FOUND;

                    case "data_record":
                        ElementData theElementData = anEquTypeIdTxt.anEqu.GetElementDataByID(anEquTypeIdTxt.anid);
                        if (theElementData != null)
                        {
                            if (theElementData.theElementDataRecord != null)
                            {
                                // The record is serialized as an indented standalone XML document
                                // into a string; the writer is flushed and closed before the
                                // string is read, so all output is present.
                                StringWriter sw = new System.IO.StringWriter();
                                XmlTextWriter tw = new System.Xml.XmlTextWriter(sw);
                                tw.Formatting = System.Xml.Formatting.Indented;
                                tw.WriteStartDocument(true);
                                theElementData.theElementDataRecord.addXMLText(tw, false);
                                tw.WriteEndDocument();
                                tw.Flush();
                                tw.Close();
                                value = sw.ToString();
                                return SomeEnum.SetValueCode.OK;
                            }
                            else return SomeEnum.SetValueCode.NOT_FOUND;
                        }
                        else return SomeEnum.SetValueCode.NOT_FOUND;

                    case "config":
                        ElementConfig anEC = anEquTypeIdTxt.anEqu.GetElementConfigByID(anEquTypeIdTxt.anid);
                        if (anEC != null)
                        {
                            value = anEC.get();
                            return SomeEnum.SetValueCode.OK;
                        }
                        else return SomeEnum.SetValueCode.NOT_FOUND;

                    // Status, severity type and severity level come from the equipment's own
                    // fields and ignore any id.
                    case "status":
                        value = SomeEnum.StatusToString(anEquTypeIdTxt.anEqu.myStatus);
                        return SomeEnum.SetValueCode.OK;

                    case "severity_type":
                        value = SomeEnum.severity_typeToString(anEquTypeIdTxt.anEqu.myAlarmSeverityType);
                        return SomeEnum.SetValueCode.OK;

                    case "severity_level":
                        value = anEquTypeIdTxt.anEqu.myAlarmSeverityLevel.ToString();
                        return SomeEnum.SetValueCode.OK;


                    default:
                        return SomeEnum.SetValueCode.NOT_FOUND;

                }
            }
            catch (Exception e)
            {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                return SomeEnum.SetValueCode.NOT_FOUND;
            }

        }

        /// <summary>
        /// Maps a boolean outcome to OK or BAD_ARGUMENT.
        /// </summary>
        public SomeEnum.SetValueCode TrySet(bool value)
        {
            if (value)
                return SomeEnum.SetValueCode.OK;            
            else
                return SomeEnum.SetValueCode.BAD_ARGUMENT;            
        }

        /// <summary>
        /// Writes value to the item at path for auth_id, with the same site-rooted decoding as
        /// GetValue but checking write permission. Each setter returns its own code, which is
        /// passed through unchanged; exceptions are logged and reported as NOT_FOUND.
        /// </summary>
        public SomeEnum.SetValueCode SetValue(string path, string value, int auth_id)
        {
            try
            {
                EquTypeIdTxt anEquTypeIdTxt = new EquTypeIdTxt();
                minenorMonitoringGlobals.site.DecodePath(path.Split(new char[] { '/' }), anEquTypeIdTxt);
                if (anEquTypeIdTxt.anEqu == null) return SomeEnum.SetValueCode.NOT_FOUND;
                if (!anEquTypeIdTxt.anEqu.IsWriteAllowed(auth_id)) return SomeEnum.SetValueCode.ACCESS_DENIED;

                switch (anEquTypeIdTxt.atype)
                {
                    case "description":
                        ElementDescription anED = anEquTypeIdTxt.anEqu.GetElementDescriptionByID(anEquTypeIdTxt.anid);
                        if (anED != null)
                        {
                            return anED.SetIfLicenceIsOk(value, minenorMonitoringGlobals.myLicense);
                        }
                        else return SomeEnum.SetValueCode.NOT_FOUND;

                    // Unlike GetValue, an alarm path must name a writable property; the on state
                    // cannot be set, and an unknown or missing suffix gives NOT_FOUND.
                    case "alarm":
                        ElementAlarm anEA = anEquTypeIdTxt.anEqu.GetElementAlarmByID(anEquTypeIdTxt.anid);
                        if (anEA != null)
                        {
                            if (anEquTypeIdTxt.txtafterid == "severity_type")
                            {
                                return anEA.SetSeverityType(value);
                            }
                            else if (anEquTypeIdTxt.txtafterid == "severity_level")
                            {
                                return anEA.SetSeverityLevel(value);
                            }
                            else if (anEquTypeIdTxt.txtafterid == "relay_number")
                            {
                                return anEA.SetRelayNumber(value);
                            }
                            else if (anEquTypeIdTxt.txtafterid == "set_delay")
                            {
                                return anEA.Set_SetDelay(value);
                            }
                            else if (anEquTypeIdTxt.txtafterid == "clear_delay")
                            {
                                return anEA.Set_ClearDelay(value);
                            }
                            else return SomeEnum.SetValueCode.NOT_FOUND;
                        }
                        else return SomeEnum.SetValueCode.NOT_FOUND;

                    // Live data values are never writable.
                    case "data":
                        return SomeEnum.SetValueCode.READ_ONLY_VARIABLE;

                    case "config":
                        ElementConfig anEC = anEquTypeIdTxt.anEqu.GetElementConfigByID(anEquTypeIdTxt.anid);
                        if (anEC != null)
                        {
                            // Config writes pass the owning equipment along with the license.
                            return anEC.SetIfLicenceIsOkAndLog(value, anEquTypeIdTxt.anEqu, minenorMonitoringGlobals.myLicense);
                        }
                        else return SomeEnum.SetValueCode.NOT_FOUND;

                    case "control":
                        ElementControl anECont = anEquTypeIdTxt.anEqu.GetElementControlByID(anEquTypeIdTxt.anid);
                        return anECont.ExecuteIfLicenceIsOk(value, minenorMonitoringGlobals.myLicense);

                    // Status and severity paths end here with NOT_FOUND, since there is no write
                    // case for them.
                    default:
                        return SomeEnum.SetValueCode.NOT_FOUND;

                }
            }
            catch (Exception e)
            {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                return SomeEnum.SetValueCode.NOT_FOUND;
            }

        }



        /// <summary>
        /// Returns the index of the first entry whose id equals ID, or -1. Disabled entries count
        /// as matches. Example: ids [4, 9, 9] and ID 9 give 1; ID 5 gives -1.
        /// </summary>
        public int GetListIndexOf(int ID, List<ElementConfig> TableConfiguration)
        {
            bool aFlag = false;
            int i = 0;
            while (i < TableConfiguration.Count && aFlag == false)
            {
                if (TableConfiguration[i].id == ID)
                {
                    aFlag = true;
                }
                else i++;
            }
            if (aFlag)
            {
                return i;
            }
            else
            {
                return -1;
            }
        }


        /// <summary>
        /// Applies config values from the "config" children of every "config_table" child of aNode,
        /// limited to ids from min to max inclusive. With min 10 and max 20, id 15 is applied and
        /// id 25 is skipped. Ids with no matching table entry are ignored.
        /// </summary>
        public void SetConfigRangeFromXMLNode(XmlNode aNode, int min, int max)
        {
            for (int i = 0; i < aNode.ChildNodes.Count; i++)
            {
                if (aNode.ChildNodes[i].Name == "config_table")
                {
                    for (int j = 0; j < aNode.ChildNodes[i].ChildNodes.Count; j++)
                    {
                        XmlNode theConfigNode = aNode.ChildNodes[i].ChildNodes[j];
                        if (theConfigNode.Name == "config" && theConfigNode.Attributes["id"] != null)
                        {
                            // The id attribute must be an integer; anything else throws to the
                            // caller.
                            int anID = int.Parse(theConfigNode.Attributes["id"].Value.ToString());
                            if (anID >= min && anID <= max)
                            {
                                int anIndex = GetListIndexOf(anID, this.TableConfig);
                                if (anIndex != -1)
                                {
                                    // The value is applied only to entries that have a setter; the
                                    // name is still taken from the attribute when there is no
                                    // setter, and an empty attribute replaces the name.
                                    if(this.TableConfig[anIndex].set!=null)
                                        this.TableConfig[anIndex].SetIfLicenceIsOkAndLog(theConfigNode.InnerText, this, this.minenorMonitoringGlobals.myLicense);
                                    if (theConfigNode.Attributes["name"] != null)
                                        this.TableConfig[anIndex].name = theConfigNode.Attributes["name"].Value;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Streaming counterpart of SetConfigRangeFromXMLNode: positions a reader at
        /// equipment_xpath in XmlFile and applies "config" elements found inside
        /// "configuration_table" children, with the same inclusive id range. A null reader from the
        /// globals returns with nothing changed.
        /// </summary>
        public void SetConfigRangeFromXMLReader(string XmlFile, string equipment_xpath, int min, int max)
        {
            XmlReader reader = this.minenorMonitoringGlobals.GetXMLReaderAndGoToXpath(XmlFile, equipment_xpath);
            if (reader == null) return;

               // Only elements one level below the starting element are matched, so a
               // configuration_table nested deeper is ignored.
               int aDepth = reader.Depth + 1; //jumps the first tag

               while (reader.Read())
               {
                   if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Depth == aDepth && reader.Name == "configuration_table")
                   {
                       // The subtree reader is confined to this configuration_table element, so
                       // the scan for config elements stops at its end tag.
                       XmlReader subtree = reader.ReadSubtree();
                       while (subtree.Read())
                       {
                           if (subtree.NodeType == XmlNodeType.Element && subtree.Name == "config")
                           {
                               string attrib = subtree.GetAttribute("id");
                               if (attrib != null)
                               {
                                   // The id attribute must be an integer; anything else throws to
                                   // the caller.
                                   int anID = int.Parse(attrib);
                                   if (anID >= min && anID <= max)
                                   {
                                       int anIndex = GetListIndexOf(anID, this.TableConfig);
                                       if (anIndex != -1)
                                       {
                                           if (this.TableConfig[anIndex].set != null)
                                           {
                                               // ReadString takes the text content of the config
                                               // element; the value is applied without the logging
                                               // used by the XmlNode version.
                                               string configInnerXml = subtree.ReadString();

                                               this.TableConfig[anIndex].SetIfLicenceIsOk(configInnerXml, this.minenorMonitoringGlobals.myLicense);
                                           }
                                           // An empty or missing name leaves the current name in
                                           // place.
                                           string theName = subtree.GetAttribute("name");
                                           if (!string.IsNullOrEmpty(theName))
                                               this.TableConfig[anIndex].name = theName;
                                       }
                                   }
                               }
                           }
                       }
                   }
               }
               // The reader is closed once the whole document has been read.
               reader.Close();
               reader = null;

        }

    }
}
