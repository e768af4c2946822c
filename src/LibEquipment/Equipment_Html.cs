/*
 * Renders an equipment node and its sub-equipment as HTML fragments appended to a caller-owned
 * StringBuilder: an event table, grouped description, data, configuration and control tables, a
 * tabbed menu, and rows for recent events and active alarms. AppendHtml and AppendManualHtml take
 * a slash-separated path, remove this node's relative path from its front, and pick a table from
 * the prefix that is left; if no table prefix matches, they hand the rest to a matching child, so
 * the path is resolved one level per call. AppendHtml checks read access before each table and
 * wraps the result with AddMenu, while AppendManualHtml appends bare content. GetElementDataRecord
 * walks the same tree to return one data element by numeric id.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Minenor.LibElements;
using Minenor.LibWeb;
using Minenor.Languages;


namespace Minenor.LibEquipment
{
    public abstract partial class  Equipment
    {

        /// <summary>
        /// With no events only a translated notice is written; otherwise a four-column table is
        /// built whose header and body cells are both th elements styled by class.
        /// </summary>
        public void AppendHtml_MyEvents(ref StringBuilder html, string lang)
        {
            if (TableEvent.Count == 0 )
            {
                html.Append(CStr.Translate("No Event To Display", lang));
            }
            else
            {

               html.Append("<table class=\"centered-table\" summary=\"description table\">");
                 html.Append("<tr>");
                  html.Append("<th class=\"line_name\">" + CStr.Translate("ID", lang) + "</th>");
                  html.Append("<th class=\"line_name\">" + CStr.Translate("DateTime", lang) + "</th>");
                  html.Append("<th class=\"line_name\">" + CStr.Translate("Severity", lang) + "</th>");
                  html.Append("<th class=\"line_name\">" + CStr.Translate("Event", lang) + "</th>");
                 html.Append("</tr>");

               // Walks from the highest index down to 0, so the last entry in TableEvent is the
               // first row shown.
               for (int i = TableEvent.Count-1; i>=0 ; i--)
                {
                    html.Append("<tr>");
                    html.Append("<th class=\"cell_left\">" + TableEvent[i].id.ToString() + "</th>");
                    // The standard "u" format gives the yyyy-MM-dd HH:mm:ssZ pattern and does not
                    // convert the value to UTC, so the Z appears whatever the DateTime's kind is.
                    html.Append("<th class=\"cell_left\">" + TableEvent[i].time.ToString("u") + "</th>");
                    html.Append("<th class=\"cell_left\">" + CStr.Translate(SomeEnum.severity_typeToString(TableEvent[i].theEventSeverityType),lang) + "</th>");
                    html.Append("<th class=\"cell_left\">" + TableEvent[i].NameTranslation(lang) + "</th>");
                    html.Append("</tr>");
                }
               html.Append("</table>");
            }
           return ;
        }

        /// <summary>
        /// Appends description rows without help links or config/javascript options. An empty table
        /// gets a translated notice but there is no return: in grouped mode nothing else follows,
        /// because the loop body never runs, while ungrouped mode still calls the generator after
        /// the notice.
        /// </summary>
        public void AppendHtml_MyDescriptionManual(ref StringBuilder html, bool grouped, string lang)
        {
            //check if the tableDescription exists
            if (TableDescription.Count == 0)
            {
                html.Append(CStr.Translate("No description to display",lang));
            }
            

            if (grouped == false)
            {
                // The group argument is "*" instead of a real group name, and the element path
                // given to the generator is the parent path joined with this node's relative path.
                StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableDescriptionManual(TableDescription,"*", myParentPath + this.GetRelPath(),lang);
                // Wraps the fragment through the shared generator helper with an empty title and
                // an empty id, so the ungrouped block has no heading.
                HTML_Generator.IncludeInHtml_Block(ref temp_html, "", 2, "");
                html.Append(temp_html);
                return;
            }

            //group mode
            for (int i = 0; i < TableDescription.Count; i++)
            {
                // The for loop stops at the first row of a run, and the while loop moves i to the
                // last row of the run of neighbouring rows with the same group; the for's i++ then
                // starts the next run. For groups A,A,B,A the runs are rows 0-1, row 2 and row 3,
                // so blocks are made for A, B and A again.
                string thegroup = TableDescription[i].group;

                bool loop = true;

                while (loop == true)
                {
                    // Checks the bounds before reading i + 1, so the last row ends its run instead
                    // of reading past the end of the list.
                    if (TableDescription.Count > i + 1)
                    {
                        if (TableDescription[i + 1].group == thegroup) i++; else loop = false;

                    }
                    else
                    {
                        loop = false;
                    }
                }

                // Gets the whole table together with the group name, not only the rows of the
                // current run, and uses the translated group name as the block title.
                StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableDescriptionManual(TableDescription, thegroup, myParentPath + this.GetRelPath(),lang);
                HTML_Generator.IncludeInHtml_Block(ref temp_html, CStr.Translate(thegroup,lang), 2, "");
                html.Append(temp_html);
            }
        }

        /// <summary>
        /// Matches the manual variant but adds a help link, passes ConfigMode and javascript to the
        /// generator, and gives each grouped block an element id.
        /// </summary>
        public void AppendHtml_MyDescription(ref StringBuilder html, bool grouped, bool ConfigMode, bool javascript, string lang)
        {
            // Appended before the emptiness check, so the help link is present even when the table
            // has no rows; the data, configuration and control methods return before adding
            // theirs.
            html.Append("<a style=\"float: right\" href=\"javascript:GetHelp()\">Show Help</a>");

            //check if the tableDescription exists
            if (TableDescription.Count == 0)
            {
                html.Append(CStr.Translate("No description to display", lang));
            }


            if (grouped == false)
            {
                // As in the manual variant, ungrouped mode still reaches this call after the
                // empty-table notice, because that check does not return.
                StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableDescription(TableDescription, "*", myParentPath + this.GetRelPath(), ConfigMode, javascript,lang);
                HTML_Generator.IncludeInHtml_Block(ref temp_html, "", 2, "");
                html.Append(temp_html);
                return;
            }

            //group mode
            for (int i = 0; i < TableDescription.Count; i++)
            {
                // Collapses neighbouring rows of one group with the same run-skipping loop as the
                // manual description method.
                string thegroup = TableDescription[i].group;

                bool loop = true;

                while (loop == true)
                {
                    if (TableDescription.Count > i + 1)
                    {
                        if (TableDescription[i + 1].group == thegroup) i++; else loop = false;

                    }
                    else
                    {
                        loop = false;
                    }
                }

                StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableDescription(TableDescription, thegroup, myParentPath + this.GetRelPath(), ConfigMode, javascript,lang);
                // The block id is shortname, then "_d_", then the group with its spaces removed;
                // for shortname "pump" and group "Main Info" it is "pump_d_MainInfo". Other
                // whitespace and punctuation are left in place.
                HTML_Generator.IncludeInHtml_Block(ref temp_html, CStr.Translate(thegroup, lang), 2, this.shortname + "_d_" + thegroup.Replace(" ", ""));
                html.Append(temp_html);
            }
        }

        /// <summary>
        /// Returns right after the translated notice when there are no data rows, so nothing else
        /// is appended in that case.
        /// </summary>
        public void AppendHtml_MyDatasManual(ref StringBuilder html, bool grouped, string lang)
        {
            if (TableData.Count == 0)
            {
                html.Append(CStr.Translate("No data to display", lang));
                return;
            }

            if (grouped == false)
            {
                StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableDataManual(TableData, "*", myParentPath + this.GetRelPath(), lang);
                HTML_Generator.IncludeInHtml_Block(ref temp_html, "", 2, "");
                html.Append(temp_html);
                return;
            }

            // A group split into several non-neighbouring runs makes one block per run, and each
            // of those blocks gets the same "_da_" id.
            for (int i = 0; i < TableData.Count; i++)
            {
                string thegroup = TableData[i].group;

                bool loop = true;

                while (loop == true)
                {
                    if (TableData.Count > i + 1)
                    {
                        if (TableData[i + 1].group == thegroup) i++; else loop = false;

                    }
                    else
                    {
                        loop = false;
                    }
                }

                StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableDataManual(TableData, thegroup, myParentPath + this.GetRelPath(), lang);
                // Uses the "_da_" infix for the id, the same one used by AppendHtml_MyDatas, so
                // the manual and interactive data blocks of a group share an id.
                HTML_Generator.IncludeInHtml_Block(ref temp_html, CStr.Translate(thegroup, lang), 2, shortname + "_da_" + thegroup.Replace(" ", ""));
                html.Append(temp_html);
                
            }
           
        }

        /// <summary>
        /// Same flow as the manual data method, plus a help link that is added only after the table
        /// is known to have rows.
        /// </summary>
        public void AppendHtml_MyDatas(ref StringBuilder html, bool grouped, string lang)
        {
            if (TableData.Count == 0)   
            {
                html.Append(CStr.Translate("No data to display", lang));
                return;
            }

            html.Append("<a style=\"float: right\" href=\"javascript:GetHelp()\">Show Help</a>");

            if (grouped == false)
            {
                // Unlike the description and configuration calls, no ConfigMode or javascript
                // flags are passed to the data generator.
                StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableData(TableData, "*", myParentPath + this.GetRelPath(),lang);
                HTML_Generator.IncludeInHtml_Block(ref temp_html, "", 2, "");
                html.Append(temp_html);
                return;
            }

            for (int i = 0; i < TableData.Count; i++)
            {
                string thegroup = TableData[i].group;

                bool loop = true;

                while (loop == true)
                {
                    if (TableData.Count > i + 1)
                    {
                        if (TableData[i + 1].group == thegroup) i++; else loop = false;

                    }
                    else
                    {
                        loop = false;
                    }
                }

                // Each run of neighbouring rows with the same group becomes one titled block, in
                // the order the groups first appear in TableData.
                StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableData(TableData, thegroup, myParentPath + this.GetRelPath(), lang);
                HTML_Generator.IncludeInHtml_Block(ref temp_html, CStr.Translate(thegroup, lang), 2, shortname + "_da_" + thegroup.Replace(" ", ""));
                html.Append(temp_html);

            }

        }

        /// <summary>
        /// The configuration methods are the only ones here that track which groups were already
        /// emitted, so a group whose rows are split by another group still produces only one block.
        /// </summary>
        public void AppendHtml_MyConfigsManual(ref StringBuilder html, bool grouped, string lang)
        {
            // Holds the group names already rendered during this call; it is new on each call, so
            // nothing carries over between requests.
            List<string> appended_Groups = new List<string>();

            if (TableConfig.Count == 0)
            {
                html.Append(CStr.Translate("No configuration to display", lang));
                return;
            }

            if (grouped == false)
            {
                StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableConfigurationManual(TableConfig, "*", myParentPath + this.GetRelPath(), lang);
                HTML_Generator.IncludeInHtml_Block(ref temp_html, "", 2, "");
                html.Append(temp_html);
                return;
            }

            // Runs are found with the same loop as the other grouped tables; the dedup step below
            // then drops any later run whose group was already seen.
            for (int i = 0; i < TableConfig.Count; i++)
            {
                string thegroup = TableConfig[i].group;

                bool loop = true;

                while (loop == true)
                {
                    if (TableConfig.Count > i + 1)
                    {
                        if (TableConfig[i + 1].group == thegroup) i++; else loop = false;

                    }
                    else
                    {
                        loop = false;
                    }
                }

                // For groups A,A,B,A the runs give A, B, A; the final A is skipped because it is
                // already listed, so the output has one A block and one B block. The check uses
                // ordinary case-sensitive string equality.
                if (!appended_Groups.Contains(thegroup))
                {
                    StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableConfigurationManual(TableConfig, thegroup, myParentPath + this.GetRelPath(), lang);
                    HTML_Generator.IncludeInHtml_Block(ref temp_html, CStr.Translate(thegroup, lang), 2, shortname + "_c_" + thegroup.Replace(" ", ""));
                    // The group is recorded when its block is built, so any later run with the
                    // same name is skipped.
                    appended_Groups.Add(thegroup);
                    html.Append(temp_html);
                }
               
            }

        }

        /// <summary>
        /// Interactive configuration view: adds a help link once rows exist, and passes configmode
        /// and javascript on to the generator in both grouped and ungrouped modes.
        /// </summary>
        public void AppendHtml_MyConfigs(ref StringBuilder html, bool grouped, bool configmode, bool javascript,string lang)
        {
            List<string> appended_Groups = new List<string>();

            if (TableConfig.Count == 0)
            {
                html.Append(CStr.Translate("No configuration to display", lang));
                return;
            }

            html.Append("<a style=\"float: right\" href=\"javascript:GetHelp()\">Show Help</a>");


            if (grouped == false)
            {
                StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableConfiguration(TableConfig, "*", myParentPath + this.GetRelPath(), configmode, javascript,lang);
                HTML_Generator.IncludeInHtml_Block(ref temp_html, "", 2, "");
                html.Append(temp_html);
                return;
            }

            for (int i = 0; i < TableConfig.Count; i++)
            {
                // Holds the group of the current run; the dedup list below keeps each group name
                // to one block.
                string temp_array_group = TableConfig[i].group;

                bool loop = true;

                while (loop == true)
                {
                    if (TableConfig.Count > i + 1)
                    {
                        if (TableConfig[i + 1].group == temp_array_group) i++; else loop = false;

                    }
                    else
                    {
                        loop = false;
                    }
                }

                // Uses the same one-block-per-group rule as AppendHtml_MyConfigsManual, with the
                // same "_c_" id infix.
                if (!appended_Groups.Contains(temp_array_group))
                {
                    StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableConfiguration(TableConfig, temp_array_group, myParentPath + this.GetRelPath(), configmode, javascript,lang);
                    HTML_Generator.IncludeInHtml_Block(ref temp_html, CStr.Translate(temp_array_group,lang), 2, shortname + "_c_" + temp_array_group.Replace(" ", ""));
                    appended_Groups.Add(temp_array_group);
                    html.Append(temp_html);
                }

            }

        }

        /// <summary>
        /// Unlike the other manual renderers, this one passes the javascript flag through to the
        /// control table generator.
        /// </summary>
        public void AppendHtml_MyControlsManual(ref StringBuilder html, bool grouped, bool javascript, string lang)
        {
            if (TableControl.Count == 0)
            {
                 html.Append(CStr.Translate("No Control functions to display", lang));
                 return ;
            }

            if (grouped == false)
            {
                StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableControlManual(TableControl, "*", myParentPath + this.GetRelPath(), javascript,lang);
                HTML_Generator.IncludeInHtml_Block(ref temp_html, "", 2, "");
                html.Append(temp_html);
                return;
            }

            // No dedup is done here, so a group that appears in non-neighbouring runs gives
            // several blocks that share one "_co_" id.
            for (int i=0; i< TableControl.Count; i++)
            {
                string thegroup = TableControl[i].group;

                bool loop = true;

                while (loop == true)
                {
                    if (TableControl.Count > i + 1)
                    {
                        if (TableControl[i + 1].group == thegroup) i++; else loop = false;

                    }
                    else
                    {
                        loop = false;
                    }
                }


                StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableControlManual(TableControl, thegroup, myParentPath + this.GetRelPath(), javascript,lang);
                HTML_Generator.IncludeInHtml_Block(ref temp_html, CStr.Translate(thegroup,lang), 2, shortname + "_co_" + thegroup.Replace(" ", ""));
                html.Append(temp_html);
            
            }
          
        }

        /// <summary>
        /// Same as the manual control method, plus the help link; TableControl rows are grouped
        /// into runs in the same way.
        /// </summary>
        public void AppendHtml_MyControls(ref StringBuilder html, bool grouped, bool javascript, string lang)
        {
            if (TableControl.Count == 0)
            {
                html.Append(CStr.Translate("No Control functions to display", lang));
                return;
            }

            html.Append("<a style=\"float: right\" href=\"javascript:GetHelp()\">Show Help</a>");

            if (grouped == false)
            {
                StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableControl(TableControl, "*", myParentPath + this.GetRelPath(), javascript,lang);
                HTML_Generator.IncludeInHtml_Block(ref temp_html, "", 2, "");
                html.Append(temp_html);
                return;
            }

            // Each run of control rows that share a group becomes its own titled block, in table
            // order.
            for (int i = 0; i < TableControl.Count; i++)
            {
                string thegroup = TableControl[i].group;

                bool loop = true;

                while (loop == true)
                {
                    if (TableControl.Count > i + 1)
                    {
                        if (TableControl[i + 1].group == thegroup) i++; else loop = false;

                    }
                    else
                    {
                        loop = false;
                    }
                }


                StringBuilder temp_html = minenorMonitoringGlobals.html_Generator.GetTableControl(TableControl, thegroup, myParentPath + this.GetRelPath(), javascript,lang);
                HTML_Generator.IncludeInHtml_Block(ref temp_html, CStr.Translate(thegroup,lang), 2, shortname + "_co_" + thegroup.Replace(" ", ""));
                html.Append(temp_html);

            }

        }


        /// <summary>
        /// Builds a new builder holding a title bar, a tab strip with seven tabs and an
        /// innercontent div that wraps the html already built, then points the caller's reference
        /// at it. A tab gets id="selected" when str starts with that tab's path, which is how the
        /// current table is marked.
        /// </summary>
        public void AddMenu(ref StringBuilder html, string str, bool javascript_mode, string lang)
        {
            StringBuilder temp_html = new StringBuilder("");

            // Links point to the absolute element path, the parent path plus this node's relative
            // path, with each tab suffix added after it.
            string elementpath = myParentPath + this.GetRelPath();


            // Title text is the translated display name, the id in parentheses, then the
            // translated status; for example "Pump (4) - Status is Running" if the translations
            // return those words.
            string full_DisplayName = CStr.Translate(DisplayName,lang) + " (" + id.ToString() + ") - " + CStr.Translate("Status is",lang) + " " + CStr.Translate(SomeEnum.StatusToString(myStatus),lang);

            temp_html.Append("<div class = \"title0\">" + full_DisplayName + "</div>");

            temp_html.Append("<div id=\"tabs\"><ul>");

            // StartsWith allows extra path after the tab name to still select the tab. The seven
            // prefixes do not start one another, so "/data_record_table" does not select the Data
            // tab.
            if (str.StartsWith("/description_table"))
            {
                if (javascript_mode)
                {
                    // In javascript mode each tab calls GetContentHTML with the tab path and 5;
                    // only the Control tab passes 0 instead.
                    temp_html.Append("<li id=\"selected\"><a href=\"Javascript:GetContentHTML('" + elementpath + "/description_table',5)\">" + CStr.Translate("Description",lang) + "</a></li>");
                }
                else
                {

                    // In link mode each tab goes to index2.html with the path and language in the
                    // query string; the ampersand is written as &amp; because it sits inside an
                    // HTML attribute.
                    temp_html.Append("<li id=\"selected\"><a href=\"index2.html?path=" + elementpath + "/description_table&amp;lang=" + lang + "\">" + CStr.Translate("Description",lang) + "</a></li>");
                }
            }
            else
            {
                if (javascript_mode)
                {
                    temp_html.Append("<li><a href=\"Javascript:GetContentHTML('" + elementpath + "/description_table',5)\">" + CStr.Translate("Description", lang) + "</a></li>");
                }
                else
                {

                    temp_html.Append("<li><a href=\"index2.html?path=" + elementpath + "/description_table&amp;lang=" + lang + "\">" + CStr.Translate("Description",lang) + "</a></li>");
                 }
            }

            if (str.StartsWith("/alarm_table"))
            {
                if (javascript_mode)
                {
                    temp_html.Append("<li id=\"selected\"><a href=\"Javascript:GetContentHTML('" + elementpath + "/alarm_table',5)\">" + CStr.Translate("Alarm", lang) + "</a></li>");
                }
                else
                {
                    temp_html.Append("<li id=\"selected\"><a href=\"index2.html?path=" + elementpath + "/alarm_table&amp;lang=" + lang + "\">" + CStr.Translate("Alarm",lang)  +"</a></li>");
                }
            }
            else
            {
                if (javascript_mode)
                {
                    temp_html.Append("<li><a href=\"Javascript:GetContentHTML('" + elementpath + "/alarm_table',5)\">" + CStr.Translate("Alarm",lang) + "</a></li>");
                }
                else
                {
                    temp_html.Append("<li><a href=\"index2.html?path=" + elementpath + "/alarm_table&amp;lang=" + lang + "\">" + CStr.Translate("Alarm",lang) + "</a></li>");
                }
            }
            if (str.StartsWith("/event_table"))
            {
                if (javascript_mode)
                {
                    temp_html.Append("<li id=\"selected\"><a href=\"Javascript:GetContentHTML('" + elementpath + "/event_table',5)\">" + CStr.Translate("Event", lang) + "</a></li>");
                }
                else
                {
                    temp_html.Append("<li id=\"selected\"><a href=\"index2.html?path=" + elementpath + "/event_table&amp;lang=" + lang + "\">" + CStr.Translate("Event",lang) + "</a></li>");
                }
            }
            else
            {
                if (javascript_mode)
                {
                    temp_html.Append("<li><a href=\"Javascript:GetContentHTML('" + elementpath + "/event_table',5)\">" + CStr.Translate("Event", lang) + "</a></li>");
                }
                else
                {
                    temp_html.Append("<li><a href=\"index2.html?path=" + elementpath + "/event_table&amp;lang=" + lang + "\">Event</a></li>");
                }

            }

            if (str.StartsWith("/data_table"))
            {
                if (javascript_mode)
                {
                    temp_html.Append("<li id=\"selected\"><a href=\"Javascript:GetContentHTML('" + elementpath + "/data_table',5)\">" + CStr.Translate("Data", lang) + "</a></li>");
                }
                else
                {
                    temp_html.Append("<li id=\"selected\"><a href=\"index2.html?path=" + elementpath + "/data_table&amp;lang=" + lang + "\">" + CStr.Translate("Data", lang) + "</a></li>");
                }
            }
            else
            {
                if (javascript_mode)
                {
                    temp_html.Append("<li><a href=\"Javascript:GetContentHTML('" + elementpath + "/data_table',5)\">" + CStr.Translate("Data", lang) + "</a></li>");
                }
                else
                {
                    temp_html.Append("<li><a href=\"index2.html?path=" + elementpath + "/data_table&amp;lang=" + lang + "\">" + CStr.Translate("Data", lang) + "</a></li>");
                }

            }

            if (str.StartsWith("/data_record_table"))
            {
                if (javascript_mode)
                {
                    temp_html.Append("<li id=\"selected\"><a href=\"Javascript:GetContentHTML('" + elementpath + "/data_record_table',5)\">" + CStr.Translate("Record", lang) + "</a></li>");
                }
                else
                {
                    temp_html.Append("<li id=\"selected\"><a href=\"index2.html?path=" + elementpath + "/data_record_table&amp;lang=" + lang + "\">" + CStr.Translate("Record", lang) + "</a></li>");
                }
            }
            else
            {
                if (javascript_mode)
                {
                    temp_html.Append("<li><a href=\"Javascript:GetContentHTML('" + elementpath + "/data_record_table',5)\">" + CStr.Translate("Record", lang) + "</a></li>");
                }
                else
                {
                    temp_html.Append("<li><a href=\"index2.html?path=" + elementpath + "/data_record_table&amp;lang=" + lang + "\">" + CStr.Translate("Record", lang) + "</a></li>");
                }

            }

            if (str.StartsWith("/config_table"))
            {
                if (javascript_mode)
                {
                    temp_html.Append("<li id=\"selected\"><a href=\"Javascript:GetContentHTML('" + elementpath + "/config_table',5)\">" + CStr.Translate("Configuration" , lang) + "</a></li>");
                }
                else
                {
                    temp_html.Append("<li id=\"selected\"><a href=\"index2.html?path=" + elementpath + "/config_table&amp;lang=" + lang + "\">" + CStr.Translate("Configuration" , lang) + "</a></li>");
                }
            }
            else
            {
                if (javascript_mode)
                {
                    temp_html.Append("<li><a href=\"Javascript:GetContentHTML('" + elementpath + "/config_table',5)\">" + CStr.Translate("Configuration" , lang) + "</a></li>");
                }
                else
                {
                    temp_html.Append("<li><a href=\"index2.html?path=" + elementpath + "/config_table&amp;lang=" + lang + "\">" + CStr.Translate("Configuration" , lang) + "</a></li>");
                }
            }

            if (str.StartsWith("/control_table"))
            {
                if (javascript_mode)
                {
                    temp_html.Append("<li id=\"selected\"><a href=\"Javascript:GetContentHTML('" + elementpath + "/control_table',0)\">" + CStr.Translate("Control",lang)  + "</a></li>");
                }
                else
                {
                    temp_html.Append("<li id=\"selected\"><a href=\"index2.html?path=" + elementpath + "/control_table&amp;lang=" + lang + "\">" + CStr.Translate("Control",lang) +"</a></li>");
                }
            }
            else
            {
                if (javascript_mode)
                {
                    temp_html.Append("<li><a href=\"Javascript:GetContentHTML('" + elementpath + "/control_table',0)\">" + CStr.Translate("Control",lang) + "</a></li>");
                }
                else
                {
                    temp_html.Append("<li><a href=\"index2.html?path=" + elementpath + "/control_table&amp;lang=" + lang + "\">" + CStr.Translate("Control",lang) + "</a></li>");
                }
            }


            temp_html.Append("</ul></div>");

            temp_html.Append("<div id=\"innercontent\">");

            // The content built so far goes inside the innercontent div, after the title and tabs.
            temp_html.Append(html);

            temp_html.Append("</div>");

            // Swaps the caller's reference for the new builder, which is why html is passed by
            // ref; the old builder is left as it was and holds only the content.
            html = temp_html;
        }

        /// <summary>
        /// Returns only tr rows, with no table element, for events gathered from this node by
        /// GetLastEvents with the given size; the caller supplies the surrounding table.
        /// </summary>
        public StringBuilder GetHtmlTableLastEvents(int size, string lang)
        {
            List<Equipment_ElementEvent> list =  new  List<Equipment_ElementEvent>();
             GetLastEvents(ref list, size);

            StringBuilder html = new StringBuilder("");

              foreach(Equipment_ElementEvent eee in list)
                 {
                     
                    string color_str = "class=\"cell_center\"";
                    // Severity picks the cell class: major or critical use red, minor orange,
                    // warning yellow, and any other severity the plain centered class.
                    if (eee.elementEvent.theEventSeverityType == SomeEnum.severity_type.major  || eee.elementEvent.theEventSeverityType == SomeEnum.severity_type.critical)
                    {
                        color_str = "class=\"cell_center_red\"";
                    }
                    else if (eee.elementEvent.theEventSeverityType == SomeEnum.severity_type.minor ) 
                    {
                        color_str = "class=\"cell_center_orange\"";
                    }
                    else if (eee.elementEvent.theEventSeverityType == SomeEnum.severity_type.warning)
                    {
                        color_str = "class=\"cell_center_yellow\"";
                    }    

                    html.Append("<tr>");
                    // The first column is the full path of the equipment that owns the event,
                    // taken from the event's own equipment reference rather than from this node.
                    html.Append("<th " + color_str + ">" + eee.equipment.GetAbolutePath() + "</th>");
                    html.Append("<th " + color_str + ">" + eee.elementEvent.NameTranslation(lang) + "</th>");
                    html.Append("<th " + color_str + ">" + eee.elementEvent.time.ToString("u") + "</th>");
                    // The severity name is not translated here; it is followed by the numeric
                    // level in parentheses, such as the type name then "(3)".
                    html.Append("<th " + color_str + ">" + SomeEnum.severity_typeToString(eee.elementEvent.theEventSeverityType) + "(" + eee.elementEvent.theEventSeverityLevel.ToString() + ")" + "</th>");
                    html.Append("</tr>");
                   }

             return html;
        
        }

        /// <summary>
        /// Returns tr rows for this node's alarms whose is_on flag is set, followed by the rows of
        /// each sub-equipment in list order, which gives a depth-first listing of the whole
        /// subtree.
        /// </summary>
        public StringBuilder GetHtmlTableActiveAlarms()
        {
            StringBuilder html = new StringBuilder("");

             // Locks TableAlarm while it is enumerated, so other code that locks the same list
             // cannot change it during the loop.
             lock (TableAlarm)
             {
                 foreach (ElementAlarm alarme in TableAlarm)
                 {
                     if (alarme.is_on)
                     {
                         string color_str = "class=\"cell_center\"";
                         if (alarme.SeverityType == SomeEnum.severity_type.major || alarme.SeverityType == SomeEnum.severity_type.critical)
                         {
                             color_str = "class=\"cell_center_red\"";
                         }
                         else if (alarme.SeverityType == SomeEnum.severity_type.minor)
                         {
                             color_str = "class=\"cell_center_orange\"";
                         }
                         else if (alarme.SeverityType == SomeEnum.severity_type.warning)
                         {
                             color_str = "class=\"cell_center_yellow\"";
                         }

                         html.Append("<tr>");
                         html.Append("<th " + color_str + ">" + GetAbolutePath() + "</th>");
                         // The alarm name is written as stored, with no translation, unlike event
                         // names, which go through NameTranslation.
                         html.Append("<th " + color_str + ">" + alarme.name + "</th>");
                         html.Append("<th " + color_str + ">" + alarme.StartTime.ToString("u") + "</th>");
                         html.Append("<th " + color_str + ">" + SomeEnum.severity_typeToString(alarme.SeverityType) + "(" + alarme.SeverityLevel.ToString() + ")" + "</th>");
                         html.Append("</tr>");
                     }
                 }
             }

             // The children are visited after the lock is released, so this node's lock is never
             // held while a child takes its own.
             foreach(Equipment eq in ListOfSubEquipment)
             {

                 html.Append(eq.GetHtmlTableActiveAlarms());
             }

             return html;
        }

        /// <summary>
        /// Id 0 is always allowed. Otherwise, if SeeParentForSecurity is set, the answer comes from
        /// the parent, and that can repeat up the chain; if not, ids 1 to 5 map to
        /// AllowedReadUsers[0] to [4], so id 3 reads index 2, and every other id, negatives
        /// included, is refused.
        /// </summary>
        public bool IsReadAllowed(int id)
        {
            if (id == 0) return true;
            if (this.SeeParentForSecurity == true)
            {
                return this.myParent.IsReadAllowed(id);
            }
            else
            {
                if ((id > 0) && (id < 6))
                {
                    return this.AllowedReadUsers[id-1];
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Same rule as IsReadAllowed but reads AllowedWriteUsers, so read and write rights can
        /// differ for one user id.
        /// </summary>
        public bool IsWriteAllowed(int id)
        {
            if (id == 0) return true;
            if (this.SeeParentForSecurity == true)
            {
                return this.myParent.IsWriteAllowed(id);
            }
            else
            {
                if ((id > 0) && (id < 6))
                {
                    return this.AllowedWriteUsers[id-1];
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Resolves the path like AppendHtml but without access checks and without AddMenu, writing
        /// straight into html. The event and data record tables give the fixed text "Not
        /// Available", and a path that does not start with this node's relative path appends
        /// nothing.
        /// </summary>
        public void AppendManualHtml(ref StringBuilder html, string path, bool ConfigMode, Hashtable tempHash,  int the_auth_id, string lang)
        {
            StringBuilder temp_html = new StringBuilder("");

            string cut_path = "";

            if (path.StartsWith(this.GetRelPath()))
            {

                // For example, if GetRelPath returns "/a" and the path is "/a/b/data_table",
                // cut_path becomes "/b/data_table"; no table prefix matches, so a child whose
                // relative path is "/b" gets "/b/data_table" and cuts it down to "/data_table".
                cut_path = path.Substring(this.GetRelPath().Length);

                if (cut_path == "")
                {
                    cut_path = "/description_table";

                    // An empty remainder means the path names this node itself, so its grouped
                    // description is shown.
                    AppendHtml_MyDescriptionManual(ref html, true, lang);

                    
                    }
                    else
                    {
                        if (cut_path.StartsWith("/description_table"))
                        {

                            this.AppendHtml_MyDescriptionManual(ref html, true, lang);


                        }
                        else if (cut_path.StartsWith("/alarm_table"))
                        {

                            this.AppendHtml_MyAlarmsManual(ref html, lang);


                        }
                        else if (cut_path.StartsWith("/event_table"))
                        {
                            html.Append("Not Available");

                        }
                        else if (cut_path.StartsWith("/data_table"))
                        {

                            this.AppendHtml_MyDatasManual(ref html, true,lang);

                        }
                        else if (cut_path.StartsWith("/data_record_table"))
                        {

                            html.Append("Not Available");

                        }
                        else if (cut_path.StartsWith("/config_table"))
                        {

                            this.AppendHtml_MyConfigsManual(ref html, true, lang);


                        }
                        else if (cut_path.StartsWith("/control_table"))
                        {

                            // Passes grouped true and javascript true, whatever the caller's mode
                            // is.
                            this.AppendHtml_MyControlsManual(ref html, true,true,lang);

                        }
                        else
                        {
                            // Children are tried from the last index down and only the first match
                            // is used, so when two children's relative paths both prefix the
                            // remainder, the one later in the list wins.
                            for (int i = ListOfSubEquipment.Count - 1; i >= 0; i -= 1)
                            {
                                if (cut_path.StartsWith(ListOfSubEquipment[i].GetRelPath()))
                                {
                                    ListOfSubEquipment[i].AppendManualHtml(ref html, cut_path, ConfigMode, tempHash, the_auth_id,lang);

                                    // Returns as soon as a child has handled the path, so this
                                    // node adds nothing more.
                                    return;
                                }
                            }
                        }
                    }
                }
       

            html.Append(temp_html);

        }


        /// <summary>
        /// Resolves the path to a table on this node or hands it to a child. Each table branch is
        /// gated by IsReadAllowed on the_auth_id and shows a translated "Access Denied" if refused.
        /// The content is built in temp_html so it can be wrapped in the tab menu before being
        /// appended to the caller's builder.
        /// </summary>
        public void AppendHtml(ref StringBuilder html, string path, bool ConfigMode, Hashtable tempHash, bool javascript_mode, int the_auth_id, string lang)
        {
            StringBuilder temp_html = new StringBuilder("");

            string cut_path = "";

            if (path.StartsWith(this.GetRelPath()))
            {

                // Only the part after this node's relative path is used for table selection and
                // passed to children, so each level of the tree removes its own part.
                cut_path = path.Substring(this.GetRelPath().Length);

                if (cut_path == "")
                {
                    // Setting the remainder makes AddMenu mark the Description tab as selected,
                    // even though the request path named only this node.
                    cut_path = "/description_table";

                    if (this.IsReadAllowed(the_auth_id) == true)
                    {

                        this.AppendHtml_MyDescription(ref temp_html, true, ConfigMode, javascript_mode,lang);
                    }
                    else
                    {
                        temp_html.Append(CStr.Translate("Access Denied", lang));
                    }

                }
                else
                    if (cut_path.StartsWith("/description_table"))
                    {

                        if (this.IsReadAllowed(the_auth_id) == true)
                        {

                            this.AppendHtml_MyDescription(ref temp_html, true, ConfigMode, javascript_mode, lang);

                        }
                        else
                        {
                            temp_html.Append(CStr.Translate("Access Denied", lang));
                        }

                    }
                    else if (cut_path.StartsWith("/alarm_table"))
                    {

                        if (this.IsReadAllowed(the_auth_id) == true)
                        {

                            this.AppendHtml_MyAlarms(ref temp_html, ConfigMode, false, javascript_mode, lang);

                        }
                        else
                        {
                            temp_html.Append(CStr.Translate("Access Denied", lang));
                        }


                    }
                    else if (cut_path.StartsWith("/event_table"))
                    {

                        if (this.IsReadAllowed(the_auth_id) == true)
                        {

                            this.AppendHtml_MyEvents(ref temp_html,lang);

                        }
                        else
                        {
                            temp_html.Append(CStr.Translate("Access Denied", lang));
                        }

                    }
                    else if (cut_path.StartsWith("/data_table"))
                    {

                        if (this.IsReadAllowed(the_auth_id) == true)
                        {

                            this.AppendHtml_MyDatas(ref temp_html, true,lang);
                        }
                        else
                        {
                            temp_html.Append(CStr.Translate("Access Denied", lang));
                        }

                    }
                    else if (cut_path.StartsWith("/data_record_table"))
                    {

                        if (this.IsReadAllowed(the_auth_id) == true)
                        {
                            // The data record view also receives the remaining path and tempHash,
                            // which the other table views do not get.
                            AppendHtml_myDataRecords(ref temp_html, cut_path, tempHash,lang);
                        }
                        else
                        {
                            temp_html.Append(CStr.Translate("Access Denied", lang));
                        }

                    }
                    else if (cut_path.StartsWith("/config_table"))
                    {

                        if (this.IsReadAllowed(the_auth_id) == true)
                        {
                            this.AppendHtml_MyConfigs(ref temp_html, true, ConfigMode, javascript_mode, lang);
                        }
                        else
                        {
                            temp_html.Append(CStr.Translate("Access Denied", lang));
                        }

                    }
                    else if (cut_path.StartsWith("/control_table"))
                    {

                        if (this.IsReadAllowed(the_auth_id) == true)
                        {
                            this.AppendHtml_MyControls(ref temp_html, true, javascript_mode, lang);
                        }
                        else
                        {
                            temp_html.Append(CStr.Translate("Access Denied", lang));
                        }

                    }
                    else
                    {
                        // Searches the children from last to first, like AppendManualHtml but the
                        // opposite of GetElementDataRecord, so the same overlapping relative paths
                        // can resolve to different children in the two methods.
                        for (int i = ListOfSubEquipment.Count - 1; i >= 0; i -= 1)
                        {
                            if (cut_path.StartsWith(ListOfSubEquipment[i].GetRelPath()))
                            {
                                // The child writes into the caller's html, not into temp_html, and
                                // the return skips this node's menu, so only the deepest node that
                                // renders a table adds a menu.
                                ListOfSubEquipment[i].AppendHtml(ref html, cut_path, ConfigMode, tempHash, javascript_mode, the_auth_id, lang);

                                return;
                            }
                        }
                    }
            }

            // Each table branch, including the denied and empty-table cases, appends some text, so
            // more than one character means the path was resolved here. An empty builder means
            // either the path did not start with this node's path or no table or child matched.
            if (temp_html.Length>1)
            {

                // cut_path is passed so the tab that matches the request is marked selected.
                AddMenu(ref temp_html, cut_path, javascript_mode, lang);

            }
            else
            {
                temp_html.Append(CStr.Translate("Path Not Found", lang));
            }

            html.Append(temp_html);

        }

       
        /// <summary>
        /// Resolves a path ending in "/data_record_table/" and a number, optionally followed by
        /// more segments, to the element returned by GetElementDataByID for that number. It returns
        /// null for this node's own path, a path that is too short, an id that does not parse, or a
        /// remainder that matches no child.
        /// </summary>
        public ElementData GetElementDataRecord(string path)
        {

            if (path.StartsWith(this.GetRelPath()))
            {

                string afterpath = path.Substring(this.GetRelPath().Length);

                if (afterpath == "")
                {
                   return null ;
                }
                else
                {
                    if (afterpath.StartsWith("/data_record_table"))
                    {

                        // "/data_record_table" alone is 18 characters, one fewer than the 19
                        // needed for the trailing slash, so it returns null here rather than
                        // failing in Substring below.
                        if (afterpath.Length < "/data_record_table/".Length)
                        {
                            return null;
                        }

                        // For "/data_record_table/12/x" the text after the prefix is "12/x", and
                        // the cut below reduces it to "12".
                        string str_beforeslash = afterpath.Substring("/data_record_table/".Length);
                       
                        if (str_beforeslash.IndexOf('/')!=-1)
                        {
                            str_beforeslash = str_beforeslash.Substring(0, str_beforeslash.IndexOf('/'));
                        }
                        
                        // The try covers both int.Parse and the lookup: empty or non-numeric text,
                        // or a number out of int range, raises an exception that is logged through
                        // the shared debug list, and null is returned.
                        try
                        {
                            return GetElementDataByID( int.Parse(str_beforeslash ));
                        }
                        catch (Exception ex)
                        {
                             minenorMonitoringGlobals.debug.AddToList_Exceptions(ex);
                             return null;
                           
                        }

                    }
                    else
                    {
                        // Children are searched from the first index up, and the first child whose
                        // relative path prefixes the remainder gets it.
                        for (int i = 0; i < ListOfSubEquipment.Count; i++)
                        {
                            if (afterpath.StartsWith(ListOfSubEquipment[i].GetRelPath()))
                            {
                                return ListOfSubEquipment[i].GetElementDataRecord(afterpath);
                            }
                        }

                        return null;
                    }
                }
           
            }
            return null;
        }


    }


}
