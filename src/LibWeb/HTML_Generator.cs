/*
 * Builds the monitoring web interface as HTML, either as fragments or as whole pages, by appending
 * to StringBuilders that callers pass by ref. Live content comes from the globals object given to
 * the constructor: the site tree, CAN and bootloader details, the clock, the licence and the debug
 * exception list. Most builders have two output styles. Javascript mode writes inputs and buttons
 * that call client functions such as ModifyValue, SetLang and ChangeContent. Plain mode writes
 * forms that post to SetValueAndRefresh.cgi, or links to index2.html carrying query parameters.
 * The table builders skip disabled elements and keep only the requested group, where "*" keeps
 * every group, and the "Manual" variants show help text in place of values or editors.
 * AppendHtmlIndex2 assembles a full non-javascript page from the parsed request hashtable, and the
 * static helpers supply shared pieces such as collapsible blocks, select lists, inputs and
 * buttons.
 */
using System;
using System.Collections;
using System.Text;
using Minenor.LibElements;

namespace Minenor.LibWeb
{
    ///<summary>
    ///Gives HMTL Text for main elements in the tree.
    /// </summary>
    public class HTML_Generator
    {
		/// <summary>
		/// Shared state, set only by the constructor; every instance method reads the site tree,
		/// licence, clock, CAN objects or debug list through it, so it must be non-null before any
		/// of them run.
		/// </summary>
		private MinenorMonitoringGlobals minenorMonitoringGlobals;
   		
   		/// <summary>
   		/// Stores the globals reference as is; nothing is copied or checked here.
   		/// </summary>
   		public HTML_Generator(MinenorMonitoringGlobals _minenorMonitoringGlobals)
		{
			minenorMonitoringGlobals=_minenorMonitoringGlobals;
		}
		
		/// <summary>
		/// Appends the summary view as two sections: active alarms, then the last events. Each
		/// section writes its own header row, and the data rows come as ready-made HTML from the
		/// site object.
		/// </summary>
		public void AppendSummary(ref System.Text.StringBuilder html,string lang)
		{
			html.Append("<div class = \"title0\">Site Summary</div>");
			
			// The tab list and the innercontent div wrap each table. The same markup is repeated
			// for the second section.
			html.Append("<div id=\"tabs\"><ul><li><a href=\"\">Active Alarms</a></li></ul></div>");
			html.Append("<div id=\"innercontent\">");
			html.Append("<table class=\"centered-table\">");
			html.Append("<tr>");
			html.Append("<th class=\"line_title\">From</th>");
			html.Append("<th class=\"line_title\">Name</th>");
			html.Append("<th class=\"line_title\">Start Date-Time</th>");
			html.Append("<th class=\"line_title\">Severity</th>");
			html.Append("</tr>");
			// Only the header row is written here; the rows come from the site object's
			// active-alarm table fragment, inserted between this header row and the closing table
			// tag.
			html.Append(minenorMonitoringGlobals.site.GetHtmlTableActiveAlarms());
			html.Append("</table>");
			html.Append("</div>");
			
			html.Append("<div id=\"tabs\"><ul><li><a href=\"\">Last Events</a></li></ul></div>");
			html.Append("<div id=\"innercontent\">");
			html.Append("<table class=\"centered-table\">");
			html.Append("<tr>");
			html.Append("<th class=\"line_title\">From</th>");
			html.Append("<th class=\"line_title\">Name</th>");
			html.Append("<th class=\"line_title\">Date-Time</th>");
			html.Append("<th class=\"line_title\">Severity</th>");
			html.Append("</tr>");
			// Asks the site for the 10 most recent events, with text in the given language.
			html.Append(minenorMonitoringGlobals.site.GetHtmlTableLastEvents(10,lang));
			html.Append("</table>");
			html.Append("</div>");
			// The trailing breaks leave blank space below the last table, as the other content
			// builders also do.
			html.Append("<br/><br/><br/>");
		}
		/// <summary>
		/// Concatenates the advanced diagnostics: CANopen state, bootloader info, CAN driver info,
		/// the product table entries and the links block, in that order. The javascript flag
		/// reaches only the bootloader part.
		/// </summary>
		public void AppendAdvancedHtml(ref System.Text.StringBuilder html,bool javascript)
		{
			html.Append(minenorMonitoringGlobals.cANOpen.GetHTMLCANOpen());
			html.Append(minenorMonitoringGlobals.bootloader.GetHTMLBootloaderInfo(javascript));
			html.Append(minenorMonitoringGlobals.cANDriver.GetHTMLCanInfo());
			html.Append(Minenor.LibModels.DaltaliaProducts.HMTL_ListOfTableEntries());
			html.Append(this.HMTL_Advanced_Links());
			html.Append("<br/><br/><br/>");
		}
		
		/// <summary>
		/// Returns a one-row table linking to manage_files.html in a new window, already wrapped in
		/// a collapsible titled block.
		/// </summary>
		public StringBuilder HMTL_Advanced_Links()
		{
			StringBuilder result=new StringBuilder("<br/><table class=\"centered-table\">");
			result.Append("<tr>");
			result.Append("<td class=\"line_name\">Comp@s File Manager</td>");
			result.Append("<td class=\"cell_left\"><a href=\"manage_files.html\" TARGET=\"_blank\">manage_files.html</a></td>");
			result.Append("<td class=\"cell_left\"> </td>");
			result.Append("</tr>");
			result.Append("</table>");
			// Wrapping replaces result with a new builder holding the block markup around the
			// table; level 1 gives the block1/title1 classes, and the id adv_functions is the
			// target of the title's show/hide link.
			IncludeInHtml_Block(ref result,"Advanced Functions Links",1,"adv_functions");
			return result;
		}
		
		/// <summary>
		/// Writes the site tree inside the list-menu div; AppendLeftMenu writes the same tree after
		/// its header blocks.
		/// </summary>
		public void AppendTreeViewHtml(ref System.Text.StringBuilder html,bool javascript,string lang)
		{
			html.Append("<div id=\"list-menu\">");
			minenorMonitoringGlobals.site.AppendHtmlMyTreeView(ref html,javascript,lang);
			html.Append("</div>");
		}
		
        /// <summary>
        /// Builds the left column in this order: refresh time and uptime, an optional map link, an
        /// optional login/logout line, an optional language switcher, then the site tree.
        /// </summary>
        public void AppendLeftMenu(ref System.Text.StringBuilder html,string login,bool javascript,string lang)
        {
        	// Uptime is read once, so the days, hours, minutes and seconds shown below all come
        	// from the same value.
        	TimeSpan uptime=minenorMonitoringGlobals.time.GetUptime();
        	
        	// The "s" format gives the sortable year-month-dayThour:minute:second pattern in the
        	// server's local time.
        	html.Append("<div class=\"leftblock\">"+Minenor.Languages.CStr.Translate("Last Refresh",lang)+" : "+System.DateTime.Now.ToString("s")+"<br/>");
			// The days are truncated, not rounded, and the remaining parts come from the TimeSpan
			// components. For example, an uptime of 1 day, 2:03:04 prints "1d 2h 3m 4s", and 1.9
			// days still counts as 1d.
			html.Append(Minenor.Languages.CStr.Translate("Uptime",lang)+" : "+((int)uptime.TotalDays).ToString()+"d "+uptime.Hours.ToString()+"h "+uptime.Minutes.ToString()+"m "+uptime.Seconds.ToString()+"s </div>");
			
			// A format with "." as the decimal separator makes the coordinates print with a dot
			// whatever the server culture, so they can go straight into the map URL's query.
			System.Globalization.NumberFormatInfo nfi=new System.Globalization.NumberFormatInfo();
			nfi.NumberDecimalSeparator=".";
        	string latitude=minenorMonitoringGlobals.site.the_description_user.the_gps_position.latitude.ToString(nfi);
        	string longitude=minenorMonitoringGlobals.site.the_description_user.the_gps_position.longitude.ToString(nfi);
			
        	// The check compares the printed strings, so a coordinate of exactly zero on either
        	// axis hides the map link; a value such as 0.5 still shows it.
        	if (latitude !="0" && longitude!="0")
        	{
        		// The latitude,longitude pair fills both the query and the centre parameter of the
        		// external map link, with a fixed zoom of 15.
        		html.Append("<div class=\"leftblock\"><a href=\"http://maps.google.com/maps?f=q&amp;hl=fr&amp;q="+latitude+","+longitude+"&amp;ie=UTF8&amp;ll="+latitude+","+longitude+"+&amp;spn=0.01965,0.057206&amp;z=15&amp;om=1\"> View site on map</a></div>");
        		
        	}
			// The logged-in name and logout link appear only when web security is on; the login
			// string is written as given.
			if (minenorMonitoringGlobals.web_security_enabled) {
				html.Append("<div class=\"leftblock\">"+Minenor.Languages.CStr.Translate("Logged as",lang)+" : "+login+"      <a href=\"logout.html\">("+Minenor.Languages.CStr.Translate("Logout",lang)+")</a></div>");
			}
			
			// The language switcher appears only when both the code array and the display-name
			// array exist and are non-empty.
			if (Minenor.Languages.dicoline.LANGArray!=null && Minenor.Languages.dicoline.LANGUAGEArray!=null && Minenor.Languages.dicoline.LANGArray.Length>0 && Minenor.Languages.dicoline.LANGUAGEArray.Length>0)
        	{
				string langHtml="";
				
				// Javascript mode calls SetLang with the language code; plain mode reloads
				// index2.html with a lang query parameter instead.
				if (javascript)
				{
					// English is always the first entry and is written here, not taken from the
					// arrays.
					langHtml="<a href=\"Javascript:SetLang('EN')\">English</a>";
					// The loop stops at the shorter of the two arrays, so codes and names stay
					// paired by index. For example, codes {"FR","DE"} with names
					// {"French","German"} give "English - French - German".
					for(int i=0;i<Minenor.Languages.dicoline.LANGArray.Length && i < Minenor.Languages.dicoline.LANGUAGEArray.Length;i++)
					{
						langHtml+=" - <a href=\"Javascript:SetLang('"+Minenor.Languages.dicoline.LANGArray[i]+"')\">"+Minenor.Languages.dicoline.LANGUAGEArray[i]+"</a>";
					}
				}
				else
				{
					// Same list as the javascript branch, but each entry is a plain link such as
					// index2.html?lang=FR.
					langHtml="<a href=\"index2.html?lang=EN\">English</a>";
					for(int i=0;i<Minenor.Languages.dicoline.LANGArray.Length && i < Minenor.Languages.dicoline.LANGUAGEArray.Length;i++)
					{
						langHtml+=" - <a href=\"index2.html?lang="+Minenor.Languages.dicoline.LANGArray[i]+"\">"+Minenor.Languages.dicoline.LANGUAGEArray[i]+"</a>";
					}
				}
				html.Append("<div class=\"leftblock\">"+langHtml+"</div>");
				
        	}
			// The tree comes last and is built the same way as in AppendTreeViewHtml, with the
			// same javascript flag and language.
			html.Append("<div id=\"list-menu\">");
			minenorMonitoringGlobals.site.AppendHtmlMyTreeView(ref html,javascript,lang);
			html.Append("</div>");
			html.Append("<br/><br/><br/>");
		}
        
    	/// <summary>
    	/// Wraps the caller's content in a titled block and swaps the caller's builder for the
    	/// wrapped one. The level number picks the CSS classes, for example level 2 gives block2
    	/// and title2.
    	/// </summary>
    	public static void IncludeInHtml_Block(ref StringBuilder html,String title,int level,string div_id){
            StringBuilder bigblock=new StringBuilder("");
            bigblock.Append("<div class = \"block"+level+"\">");
            // A non-empty div_id turns the title into a link that calls ReverseDisplay on that id,
            // and puts the content in an inner div with that id, shown at first. An empty id gives
            // a plain title with no inner div.
            if (div_id!="")
            {
                bigblock.Append("<div class = \"title"+level+"\"><a href=\"javascript:ReverseDisplay('"+div_id+"')\">"+title+"</a></div>");
            	bigblock.Append("<div id=\""+div_id+"\" style=\"display:block;\">");
            	
            }
            else
            {
            	bigblock.Append("<div class = \"title"+level+"\">"+title+"</div>");
            	
            }
			// The old content is copied into the new builder between the opening and closing
			// markup.
			bigblock.Append(html);
			// The extra closing tag is written only in the case that opened the inner div, which
			// keeps the markup balanced.
			if (div_id!="")
            {
            	bigblock.Append("</div>");
            }
			bigblock.Append("</div>");
			// Because html is passed by ref, the caller's variable now points at the wrapped
			// builder.
			html=bigblock;
		}
		
		private static string ConvertXpathForID(string anxpath)
		{
			string result=anxpath.Replace("/","p");
			result=result.Replace("[","a");
			result=result.Replace("]","a");
			result=result.Replace("@","a");
			result=result.Replace("=","a");
			if (result.StartsWith("..")) {result=result.Substring(2);};
			return result;
		}
		
		/// <summary>
		/// Replaces the five characters that are special in HTML text and attributes with entities,
		/// and returns "" for null. The ampersand goes first so the entities added afterwards are
		/// not escaped again; for example, "a&lt;b" becomes "a&amp;lt;b".
		/// </summary>
		private static string EncodeHtml(string s)
		{
			if (s==null) return "";
			return s.Replace("&","&amp;").Replace("<","&lt;").Replace(">","&gt;").Replace("\"","&quot;").Replace("'","&#39;");
		}
		
        /// <summary>
        /// Help listing for descriptions: for each enabled element in the group, a row with the id,
        /// the translated name and the help text.
        /// </summary>
        public StringBuilder GetTableDescriptionManual(System.Collections.Generic.List<ElementDescription> tableDescription,string group,string PathToAdd,string language)
        {
            StringBuilder html = new StringBuilder("");
            
            // An empty list gives only a translated message, with no table at all.
            if (tableDescription.Count==0)
            {
    			html.Append(Minenor.Languages.CStr.Translate("No description to display",language));
            	return html;
            }
            html.Append("<table class=\"centered-table\" summary=\"description table\">");
            for(int i=0;i<tableDescription.Count;i++)
            {
            	// Two filters: disabled elements are skipped, and the group must match exactly
            	// unless the requested group is "*".
            	if(!tableDescription[i].disabled)
            	{
            		if(tableDescription[i].group==group || group=="*"){
                    html.Append("<tr>");
                    html.Append("<th class=\"line_name\">"+tableDescription[i].id.ToString()+"</th>");
                    html.Append("<th class=\"line_name\">"+Minenor.Languages.CStr.Translate(tableDescription[i].name,language)+"</th>");
                    html.Append("<th class=\"cell_left\">");
                    // The help text is appended as stored, with no translation.
                    html.Append(tableDescription[i].help);
                    html.Append("</th>");
                    html.Append("</tr>");
            		}
            	}
            }
            html.Append("</table>");
            return html;
        }
        
        /// <summary>
        /// Description table with the same rows as the manual variant, but the third cell holds the
        /// value, as plain text or as an editor.
        /// </summary>
        public StringBuilder GetTableDescription(System.Collections.Generic.List<ElementDescription> tableDescription,string group,string PathToAdd,bool ConfigMode,bool javascript,string language)
        {
            StringBuilder html = new StringBuilder("");
            
            if (tableDescription.Count==0)
            {
    			html.Append(Minenor.Languages.CStr.Translate("No description to display",language));
            	return html;
            }
            html.Append("<table class=\"centered-table\" summary=\"description table\">");
            for(int i=0;i<tableDescription.Count;i++)
            {
            	if(!tableDescription[i].disabled)
            	{
            		if(tableDescription[i].group==group || group=="*"){
                    html.Append("<tr>");
                    html.Append("<th class=\"line_name\">"+tableDescription[i].id.ToString()+"</th>");
                    html.Append("<th class=\"line_name\">"+Minenor.Languages.CStr.Translate(tableDescription[i].name,language)+"</th>");
                    html.Append("<th class=\"cell_left\">");
                    // The value is shown as text when not in config mode or when the element has
                    // no setter. The licence check decides what text GetIfLicenceIsOk returns.
                    if (!ConfigMode || tableDescription[i].set==null)
                        html.Append(tableDescription[i].GetIfLicenceIsOk(minenorMonitoringGlobals.myLicense));
                    else if (javascript)
                    {
                        // In javascript mode the input gets the id description_<id>, and the
                        // button sends the input's current value to ModifyValue along with a path
                        // built from PathToAdd. For example, PathToAdd "/site" and id 3 give
                        // "/site/description_table/description/3".
                        html.Append(HtmlInput("description_"+tableDescription[i].id.ToString(),tableDescription[i].GetIfLicenceIsOk(minenorMonitoringGlobals.myLicense),15));
                        html.Append(HtmlButton("Modify","ModifyValue('"+PathToAdd+"/description_table/description/"+tableDescription[i].id.ToString()+"',document.getElementById('description_"+tableDescription[i].id.ToString()+"').value)"));
                    }
                    else
                    {
                        // In plain mode each editable row gets its own form, posting a hidden path
                        // and a text value to SetValueAndRefresh.cgi as text/plain.
                        html.Append("<form action=\"SetValueAndRefresh.cgi\" method=\"post\" enctype=\"text/plain\"><div>");
                        html.Append("<input type=\"hidden\" name=\"path\" value=\""+PathToAdd+"/description_table/description/"+tableDescription[i].id.ToString()+"\"/>");
                        html.Append("<input type=\"text\" name=\"value\" size=\"15\" value=\""+tableDescription[i].GetIfLicenceIsOk(minenorMonitoringGlobals.myLicense)+"\"/>");
                        html.Append("<input type=\"submit\" value=\"Modify\"/>");
                        html.Append("</div></form>");
                    }
                    html.Append("</th>");
                    html.Append("</tr>");
            		}
            	}
            }
            html.Append("</table>");
            return html;
        }

        /// <summary>
        /// Help listing for data elements. Unlike the description and configuration builders, it
        /// writes its translated header row even when the list is empty.
        /// </summary>
        public StringBuilder GetTableDataManual(System.Collections.Generic.List<ElementData> tableData,string group,string PathToAdd,string  lang)
        {
            StringBuilder html = new StringBuilder("<table class=\"centered-table\" summary=\"data table\">");
            html.Append("<tr>");
            html.Append("<th class=\"line_name\">"+Minenor.Languages.CStr.Translate("ID",lang)+"</th>");
            html.Append("<th class=\"line_name\">"+Minenor.Languages.CStr.Translate("Data Name",lang)+"</th>");
            html.Append("<th class=\"line_name\">"+Minenor.Languages.CStr.Translate("Value",lang)+"</th>");
            html.Append("</tr>");
            for(int i=0;i<tableData.Count;i++)
            {
            	if(!tableData[i].disabled)
            	{
            		if(tableData[i].group==group || group=="*"){
                    html.Append("<tr>");
                    html.Append("<th class=\"cell_left\">"+tableData[i].id.ToString()+"</th>");
                    // Names of elements that have a unit get the translated unit text in
                    // parentheses; elements with unit none show only the name.
                    if (tableData[i].unit==SomeEnum.Unit.none)
                    	html.Append("<th class=\"cell_left\">"+Minenor.Languages.CStr.Translate(tableData[i].name,lang)+"</th>");
                    else
                    	html.Append("<th class=\"cell_left\">"+Minenor.Languages.CStr.Translate(tableData[i].name,lang)+" ("+Minenor.Languages.CStr.Translate(Minenor.LibElements.SomeEnum.UnitToString(tableData[i].unit),lang)+")</th>");
                    html.Append("<th class=\"cell_left\">");
                    // The third column, headed "Value", holds the help text here, appended
                    // untranslated.
                    html.Append(tableData[i].help);
                    html.Append("</th>");
                    html.Append("</tr>");
            		}
            	}
            }
            html.Append("</table>");
            return html;
        }
        
        /// <summary>
        /// Data table with the same filters and columns as the manual variant, but the third cell
        /// holds the value. Data rows are never editable here, so there is no config or javascript
        /// switch.
        /// </summary>
        public StringBuilder GetTableData(System.Collections.Generic.List<ElementData> tableData,string group,string PathToAdd,string  lang)
        {
            StringBuilder html = new StringBuilder("<table class=\"centered-table\" summary=\"data table\">");
            html.Append("<tr>");
            html.Append("<th class=\"line_name\">"+Minenor.Languages.CStr.Translate("ID",lang)+"</th>");
            html.Append("<th class=\"line_name\">"+Minenor.Languages.CStr.Translate("Data Name",lang)+"</th>");
            html.Append("<th class=\"line_name\">"+Minenor.Languages.CStr.Translate("Value",lang)+"</th>");
            html.Append("</tr>");
            for(int i=0;i<tableData.Count;i++)
            {
            	if(!tableData[i].disabled)
            	{
            		if(tableData[i].group==group || group=="*"){
                    html.Append("<tr>");
                    html.Append("<th class=\"cell_left\">"+tableData[i].id.ToString()+"</th>");
                    if (tableData[i].unit==SomeEnum.Unit.none)
                    	html.Append("<th class=\"cell_left\">"+Minenor.Languages.CStr.Translate(tableData[i].name,lang)+"</th>");
                    else
                    	html.Append("<th class=\"cell_left\">"+Minenor.Languages.CStr.Translate(tableData[i].name,lang)+" ("+Minenor.Languages.CStr.Translate(Minenor.LibElements.SomeEnum.UnitToString(tableData[i].unit),lang)+")</th>");
                    html.Append("<th class=\"cell_left\">");
                    // The value text comes from GetIfLicenceIsOk with the current licence and is
                    // then passed through the translator, so fixed words such as option names can
                    // appear in the chosen language.
                    html.Append(Minenor.Languages.CStr.Translate(tableData[i].GetIfLicenceIsOk(minenorMonitoringGlobals.myLicense),lang));
                    html.Append("</th>");
                    html.Append("</tr>");
            		}
            	}
            }
            html.Append("</table>");
            return html;
        }
        
        
        /// <summary>
        /// Help listing for configuration entries: id, translated name with an optional unit
        /// suffix, and the untranslated help text.
        /// </summary>
        public StringBuilder GetTableConfigurationManual(System.Collections.Generic.List<ElementConfig> tableConfiguration,string group,string PathToAdd,string  lang)
        {
            StringBuilder html = new StringBuilder("");
            // An empty list gives only a translated message, with no table.
            if (tableConfiguration.Count==0)
            {
    			html.Append(Minenor.Languages.CStr.Translate("No configuration to display",lang));
            	return html;
            }
            string m=Minenor.Languages.CStr.Translate("Modify",lang);
            html.Append("<table class=\"centered-table\" summary=\"configuration table\">");
            for(int i=0;i<tableConfiguration.Count;i++)
            {
            	if(!tableConfiguration[i].disabled)
            	{
            		if(tableConfiguration[i].group==group || group=="*"){
            		    		
            		string tt="";
                    html.Append("<tr>");
                    html.Append("<th class=\"line_name\">"+tableConfiguration[i].id.ToString()+"</th>");
                    // The unit suffix is built only when a unit is set, so unit none leaves tt
                    // empty and the name cell shows only the name.
                    if(tableConfiguration[i].unit!=SomeEnum.Unit.none)
                    	tt=" ("+Minenor.Languages.CStr.Translate(Minenor.LibElements.SomeEnum.UnitToString(tableConfiguration[i].unit),lang)+")";
                    html.Append("<th class=\"line_name\">"+Minenor.Languages.CStr.Translate(tableConfiguration[i].name,lang)+tt+"</th>");
                    html.Append("<th class=\"cell_left\">");
                    html.Append(tableConfiguration[i].help);
                    html.Append("</th>");
                    html.Append("</tr>");
            		}
            	}
            }
            html.Append("</table>");
            return html;
        }
        
        /// <summary>
        /// Configuration table whose third cell is either the current value (monitoring mode) or an
        /// editor (config mode). The editor's form depends on the javascript flag and the entry's
        /// type.
        /// </summary>
        public StringBuilder GetTableConfiguration(System.Collections.Generic.List<ElementConfig> tableConfiguration,string group,string PathToAdd,bool ConfigMode,bool javascript,string  lang)
        {
            StringBuilder html = new StringBuilder("");
            if (tableConfiguration.Count==0)
            {
    			html.Append(Minenor.Languages.CStr.Translate("No configuration to display",lang));
            	return html;
            }
            // The "Modify" label is translated once before the loop and reused for every button
            // and submit.
            string modifyString=Minenor.Languages.CStr.Translate("Modify",lang);
            html.Append("<table class=\"centered-table\" summary=\"configuration table\">");
            for(int i=0;i<tableConfiguration.Count;i++)
            {
            	if(!tableConfiguration[i].disabled)
            	{
            		if(tableConfiguration[i].group==group || group=="*"){

            		
            			string tt="";
                    html.Append("<tr>");
                    html.Append("<th class=\"line_name\">"+tableConfiguration[i].id.ToString()+"</th>");
                    if(tableConfiguration[i].unit!=SomeEnum.Unit.none)
						tt=" ("+Minenor.Languages.CStr.Translate(Minenor.LibElements.SomeEnum.UnitToString(tableConfiguration[i].unit),lang)+")";
					html.Append("<th class=\"line_name\">"+Minenor.Languages.CStr.Translate(tableConfiguration[i].name,lang)+tt+"</th>");
					html.Append("<th class=\"cell_left\">");
                    // In monitoring mode the getter's result is translated and shown. If the
                    // getter throws, the exception goes to the debug list and the cell stays
                    // empty, while the remaining rows are still written.
                    if (!ConfigMode)
                    {
                    	try
                    	{
                    		html.Append(Minenor.Languages.CStr.Translate(tableConfiguration[i].get(),lang));
                    	}
                    	catch (Exception ex)
					    {
					    	minenorMonitoringGlobals.debug.AddToList_Exceptions(ex);
					    }
                    }
                    else
                    {
                        // A fixed option list is chosen by the entry's type; every type not listed
                        // leaves tempArray null, which means a free-text input.
                        string[] tempArray=null;
                        
                        if (tableConfiguration[i].myECType==SomeEnum.EC_Type.boolean) { tempArray=new string[]{"True","False"};}
                        else if (tableConfiguration[i].myECType==SomeEnum.EC_Type.sev_type) { tempArray=new string[]{"critical","major","minor","warning","none"};}
                        else if (tableConfiguration[i].myECType==SomeEnum.EC_Type.snmp_trap_version) { tempArray=new string[]{"V1","V2c","V3"};}
                        else if (tableConfiguration[i].myECType==SomeEnum.EC_Type.snmp_min_security) { tempArray=new string[]{"No Authentication","V1 Community","V2c Community","V3"};}
                        else if (tableConfiguration[i].myECType==SomeEnum.EC_Type.snmpV3_auth_algorithm) { tempArray=new string[]{"MD5","SHA","Any"};}
                        else if (tableConfiguration[i].myECType==SomeEnum.EC_Type.snmpV3_authtrap_algorithm) { tempArray=new string[]{"MD5","SHA"};}
                        else if (tableConfiguration[i].myECType==SomeEnum.EC_Type.snmpV3_enc_algorithm) { tempArray=new string[]{"DES","AES","3DES"};}
                        else if (tableConfiguration[i].myECType==SomeEnum.EC_Type.web_authentification) { tempArray=new string[]{"Basic access","Digest access"};}
                        else if (tableConfiguration[i].myECType==SomeEnum.EC_Type.PM9C_SystemType) { tempArray=new string[]{"4-3 Ct","3-3 Ct","3-2 Ct","2-1 Ct"};}
                        else if (tableConfiguration[i].myECType==SomeEnum.EC_Type.PM9C_TypeOfPowerDemand) { tempArray=new string[]{"Active Power","Reactive Power","Apparent Power"};}
                        else if (tableConfiguration[i].myECType==SomeEnum.EC_Type.Ethernet_Mode) { tempArray=new string[]{"auto","full_100M","half_100M","full_10M","half_10M"};}
                        
                        // Javascript mode uses a select list when options exist and a text input
                        // otherwise. In both cases the button sends the element's current value to
                        // ModifyValue with the path PathToAdd/config_table/config/<id>.
                        if (javascript)
                        {
                            if (tempArray==null)
                            {
                                html.Append(HtmlInput("config_"+tableConfiguration[i].id.ToString(),tableConfiguration[i].get(),15));
                                html.Append(HtmlButton(modifyString,"ModifyValue('"+PathToAdd+"/config_table/config/"+tableConfiguration[i].id.ToString()+"',document.getElementById('config_"+tableConfiguration[i].id.ToString()+"').value)"));
                            }
                            else
                            {
                                // The option equal to the getter's current value is preselected,
                                // and the option labels are translated.
                                html.Append(HtmlSelectList("config_"+tableConfiguration[i].id.ToString(),tempArray,tableConfiguration[i].get(),lang));
                                html.Append(HtmlButton(modifyString,"ModifyValue('"+PathToAdd+"/config_table/config/"+tableConfiguration[i].id.ToString()+"',document.getElementById('config_"+tableConfiguration[i].id.ToString()+"').value)"));
                            }
                        }
                        else
                        {
                            // Plain mode always writes a free-text form, even for types that have
                            // an option list. The current value is entity-encoded so that quotes
                            // or angle brackets in it stay inside the value attribute.
                            html.Append("<form action=\"SetValueAndRefresh.cgi\" method=\"post\" enctype=\"text/plain\"><div>");
                            html.Append("<input type=\"hidden\" name=\"path\" value=\""+PathToAdd+"/config_table/config/"+tableConfiguration[i].id.ToString()+"\"/>");
                            html.Append("<input type=\"text\" name=\"value\" size=\"15\" value=\""+EncodeHtml(tableConfiguration[i].get())+"\"/>");
                            html.Append("<input type=\"submit\" value=\""+modifyString+"\"/>");
                            html.Append("</div></form>");
                        }
                    }
                    html.Append("</th>");
                    html.Append("</tr>");
            		}
            	}
            }
            html.Append("</table>");
            return html;
        }
        /// <summary>
        /// Control table: each enabled control in the group gets an action that runs it, either as
        /// a javascript button or as a posting form. The empty-list message here is not translated.
        /// </summary>
        public StringBuilder GetTableControl(System.Collections.Generic.List<ElementControl> tableControl,string group,string PathToAdd, bool javascript,string language)
        {
            StringBuilder html = new StringBuilder("");
            if (tableControl.Count==0)
            {
            	html.Append("No control function to display");
            	return html;
            }
            html.Append("<table class=\"centered-table\" summary=\"control table\">");
            for(int i=0;i<tableControl.Count;i++)
            {
            	if(!tableControl[i].disabled)
            	{
            		if(tableControl[i].group==group || group=="*")
            		{
            			string[] tempArray=null;
                        // A choice list exists only for Custom-type controls that provide an
                        // options callback; all other controls with arguments use a text input.
                        if(tableControl[i].myECType==SomeEnum.EC_Type.Custom && tableControl[i].myGetArrayOfAvailableArguments!=null)
                        {
                        	tempArray=tableControl[i].myGetArrayOfAvailableArguments();
                        }
                    
                    	html.Append("<tr>");
                    	html.Append("<th class=\"line_name\">"+tableControl[i].id.ToString()+"</th>");
                    	html.Append("<th class=\"line_name\">"+Minenor.Languages.CStr.Translate(tableControl[i].name,language)+"</th>");
                    	html.Append("<th class=\"cell_left\">");
                        if (javascript)
                        {
                            // A control without arguments runs with the fixed value '1'. Controls
                            // with arguments send the content of the input or select whose id is
                            // control_<id>.
                            if (!tableControl[i].arguments)
                                html.Append(HtmlButton(Minenor.Languages.CStr.Translate("Execute",language),"ModifyValue('"+PathToAdd+"/control_table/control/"+tableControl[i].id.ToString()+"','1')"));
                            else if (tempArray==null)
                            {
                                // The text input starts with the control's current argument from
                                // myGetArgument.
                                html.Append(HtmlInput("control_"+tableControl[i].id.ToString(),tableControl[i].myGetArgument(),15));
                                html.Append(HtmlButton(Minenor.Languages.CStr.Translate("Execute",language),"ModifyValue('"+PathToAdd+"/control_table/control/"+tableControl[i].id.ToString()+"',document.getElementById('control_"+tableControl[i].id.ToString()+"').value)"));
                            }
                            else
                            {
                                html.Append(HtmlSelectList("control_"+tableControl[i].id.ToString(),tempArray,tableControl[i].myGetArgument(),language));
                                html.Append(HtmlButton(Minenor.Languages.CStr.Translate("Execute",language),"ModifyValue('"+PathToAdd+"/control_table/control/"+tableControl[i].id.ToString()+"',document.getElementById('control_"+tableControl[i].id.ToString()+"').value)"));
                            }
                            
                        }
                        else
                        {
                            // The plain form posts the control path; a control without arguments
                            // sends a hidden value of 1, and one with arguments sends a text value
                            // prefilled with the current argument.
                            html.Append("<form action=\"SetValueAndRefresh.cgi\" method=\"post\" enctype=\"text/plain\"><div>");
                            html.Append("<input type=\"hidden\" name=\"path\" value=\""+PathToAdd+"/control_table/control/"+tableControl[i].id.ToString()+"\"/>");
                            if (!tableControl[i].arguments){
                            	html.Append("<input type=\"hidden\" name=\"value\" value=\"1\"/>");
                            }
                            else{
                                html.Append("<input type=\"text\" name=\"value\" size=\"15\" value=\""+tableControl[i].myGetArgument()+"\"/>");

                            }
                            // The plain submit label is the untranslated word "Execute", unlike
                            // the translated label on the javascript buttons.
                            html.Append("<input type=\"submit\" value=\"Execute\"/>");
                            html.Append("</div></form>");
                        }
                    html.Append("</th>");
                    html.Append("</tr>");
            		}
                }
            }
            html.Append("</table>");
            return html;
        }

        
	        /// <summary>
	        /// Help listing for controls. It shows the translated name and the help text but no id
	        /// column, and it does not depend on the javascript flag.
	        /// </summary>
	        public StringBuilder GetTableControlManual(System.Collections.Generic.List<ElementControl> tableControl,string group,string PathToAdd, bool javascript,string language)
	        {
	            StringBuilder html = new StringBuilder("");
	            if (tableControl.Count==0)
	            {
	            	html.Append("No control function to display");
	            	return html;
	            }
	            html.Append("<table class=\"centered-table\" summary=\"control table\">");
	            for(int i=0;i<tableControl.Count;i++)
	            {
	            	if(!tableControl[i].disabled)
	            	{
	            		if(tableControl[i].group==group || group=="*")
	            		{
	            			string[] tempArray=null;
	                        if(tableControl[i].myECType==SomeEnum.EC_Type.Custom && tableControl[i].myGetArrayOfAvailableArguments!=null)
	                        {
	                        	tempArray=tableControl[i].myGetArrayOfAvailableArguments();
	                        }
	                    
	                    	html.Append("<tr>");
	                    	html.Append("<th class=\"line_name\">"+Minenor.Languages.CStr.Translate(tableControl[i].name,language)+"</th>");
	                        html.Append("<th class=\"cell_left\">");
	                        html.Append(tableControl[i].help);
	                        html.Append("</th>");
	                    	html.Append("</tr>");
	            		}
	                }
	            }
	            html.Append("</table>");
	            return html;
	        }

        
        /// <summary>
        /// Builds a select that is found by id, for use by client script. Option values stay as
        /// given, while the visible labels are translated. The selected option is found by exact
        /// string comparison; for example, {"V1","V2c","V3"} with selected "V2c" marks the second
        /// option. If nothing matches, no option is marked and the browser shows the first.
        /// </summary>
        public static string HtmlSelectList(string id,string[] value,string selected,string lang)
        {
            string outhtml="<select id=\""+id+"\">";
            for(int i=0;i<value.Length;i++)
            {
                if (value[i]==selected)
                    outhtml+="<option selected=\"selected\" value=\""+value[i]+"\">"+Minenor.Languages.CStr.Translate(value[i],lang)+"</option>";
                else
                    outhtml+="<option value=\""+value[i]+"\">"+Minenor.Languages.CStr.Translate(value[i],lang)+"</option>";
            }
            outhtml+="</select>";
            return outhtml;
        }
        /// <summary>
        /// Form version of the select list: it uses name, so the value is posted with a form, and
        /// its labels are not translated.
        /// </summary>
        public static StringBuilder HtmlPostSelectList(string name,string[] value,string selected)
        {
            StringBuilder outhtml=new StringBuilder("<select name=\""+name+"\">");
            for(int i=0;i<value.Length;i++)
            {
                if (value[i]==selected)
                    outhtml.Append("<option selected=\"selected\" value=\""+value[i]+"\">"+value[i]+"</option>");
                else
                    outhtml.Append("<option value=\""+value[i]+"\">"+value[i]+"</option>");
            }
            outhtml.Append("</select>");
            return outhtml;
        }
        /// <summary>
        /// Every input shares the name txtName, so callers find it by its id, as the ModifyValue
        /// calls do with getElementById.
        /// </summary>
        public static string HtmlInput(string id,string value,int size){
            return "<input type=\"text\" size=\""+size.ToString()+"\" name=\"txtName\" id=\""+id+"\" value=\""+value+"\"/>";
        }
        /// <summary>
        /// The onclick attribute is wrapped in double quotes, so callers write their javascript
        /// with single quotes only, as every call in this class does.
        /// </summary>
        public static string HtmlButton(string value, string onclick){
            return "<input type=\"button\" value=\""+value+"\" onclick=\""+onclick+"\" />";
        }
        
        /// <summary>
        /// Emits an object element with an embed inside for the chart movie. The movie reads its
        /// data from chart_data.xml with path, period and lang parameters.
        /// </summary>
        public static StringBuilder GetHtmlChart(string path, string period, int width, int height, int refreshtime,string bgcolor,string lang)
        {
        	StringBuilder html = new StringBuilder();
        	html.Append("<object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" ");
        	html.Append("codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,0,0\" id=\"charts\" align=\"\" height=\""+height.ToString()+"\" width=\""+width.ToString()+"\">");
        	// The inner ampersands are written as %26 so that period and lang stay part of the
        	// xml_source value instead of becoming parameters of the movie's own query.
        	html.Append("<param name=\"movie\" value=\"charts.swf?library_path=charts_library&xml_source=chart_data.xml?path="+path+"%26period="+period+"%26lang="+lang+"\">");
            html.Append("<param name=\"quality\" value=\"high\"> ");
            html.Append("<param name=\"bgcolor\" value=\""+bgcolor+"\">");
            html.Append("<param name=\"wmode\" value=\"transparent\">");
     		html.Append(" <embed src=\"charts.swf?library_path=charts_library&xml_source=chart_data.xml?path="+path+"%26period="+period+"%26lang="+lang+"\" ");
        	html.Append("quality=\"high\" ");
			html.Append("bgcolor=\""+bgcolor+"\" ");
			html.Append("wmode=transparent ");
			html.Append("name=\"charts\" type=\"application/x-shockwave-flash\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" ");
    		html.Append("align=\"\" ");
    		html.Append("height=\""+height.ToString()+"\" ");
    		html.Append("width=\""+width.ToString()+"\">");
    		html.Append("</object>");
			
        	return html;
        }
        /// <summary>
        /// Full help page: a header, then the manual for the requested path if it lies under the
        /// site's relative path, otherwise an error line, then the footer.
        /// </summary>
        public void AppendManual(ref System.Text.StringBuilder html, string path,bool ConfigMode,System.Collections.Hashtable tempHash,int the_auth_id,string language)
        {
			html.Append("<div id=\"head\">");
			html.Append("<div id=\"header1\">");
			html.Append("<div id=\"header_middle1\">");
			html.Append(Minenor.Languages.CStr.Translate("Comp@s Online Help",language));
			html.Append("</div>");
			html.Append("</div>");
			html.Append("</div>");
			
			
			
			// An empty path means the site root, taken from the site's relative path.
			if (path=="")
			path=minenorMonitoringGlobals.site.GetRelPath();
			// The path must start with the site's relative path; otherwise only an error naming
			// the encoded path is written between the header and footer.
			if (!path.StartsWith(minenorMonitoringGlobals.site.GetRelPath()))
			{
				html.Append("error, can't find "+EncodeHtml(path));
			}
			else
			{
				html.Append("<div id=\"manual\">");
				minenorMonitoringGlobals.site.AppendManualHtml(ref html,path,ConfigMode,tempHash,the_auth_id,language);
				html.Append("</div>");
				
			}
			
			// The footer ends with the assembly version reported by the version helper.
			html.Append("<div id=\"foot\">");
            html.Append("<div id=\"footer\">");
            html.Append("<p><a href=\"http://www.contoso-energy.example/\">Contoso Energy</a> | Copyright &#169; 2010 Contoso Energy | Comp@s "+Minenor.LibAssemblyVersion.AssemblyFunctions.AssemblyVersion+"</p>");

            html.Append("</div>");
            html.Append("</div>");
		}
		
        /// <summary>
        /// Appends the content for one tree path, with the same empty-path default and prefix check
        /// as AppendManual. On a mismatch it writes the error and the trailing breaks, then returns
        /// before reaching the site.
        /// </summary>
        public void AppendHTML(ref System.Text.StringBuilder html, string path,bool ConfigMode,System.Collections.Hashtable tempHash,bool javascript_mode,int the_auth_id,string language)
        {
			if (path=="")
			path=minenorMonitoringGlobals.site.GetRelPath();
			if (!path.StartsWith(minenorMonitoringGlobals.site.GetRelPath()))
			{
				html.Append("error, can't find "+EncodeHtml(path));
				html.Append("<br/><br/><br/>");
				return;
			}
			minenorMonitoringGlobals.site.AppendHtml(ref html,path,ConfigMode,tempHash,javascript_mode,the_auth_id,language);
			html.Append("<br/><br/><br/>");
        }
        
        /// <summary>
        /// Skeleton of the javascript main page: the header, then tree and content divs holding
        /// only placeholder text, then the footer. This method fills neither the tree nor the
        /// content.
        /// </summary>
        public static void AppendHtmlIndex(ref System.Text.StringBuilder html,string lang)
        {
			html.Append("<div id=\"head\">");
			AppendHtmlIndexHead(ref html,lang);
			html.Append("</div>");

			html.Append("<div id=\"lefttree\">");
			html.Append("Loading Tree ...");
			html.Append("</div>");
			html.Append("<div id=\"content\">");
			html.Append("Loading Content ...");
			html.Append("</div>");
			
			html.Append("<div id=\"foot\">");
            html.Append("<div id=\"footer\">");
            html.Append("<p><a href=\"http://www.contoso-energy.example/\">Contoso Energy</a> | Copyright &#169; 2010 Contoso Energy | Comp@s "+Minenor.LibAssemblyVersion.AssemblyFunctions.AssemblyVersion+"</p>");
            html.Append("</div>");
            html.Append("</div>");
		}
		
        /// <summary>
        /// Writes the title bar and the navigation bar. Summary and Advanced call ChangeContent,
        /// and the two mode links call ModeMonitoring and ModeConfig on the client.
        /// </summary>
        public static void AppendHtmlIndexHead(ref System.Text.StringBuilder html,string lang)
        {
			html.Append("<div id=\"header1\">");
			html.Append("<div id=\"header_middle1\">");
			html.Append(Minenor.Languages.CStr.Translate("Comp@s : the Alpha Technologies Monitoring System",lang));
			html.Append("</div>");
			html.Append("</div>");

			html.Append("<div id=\"header2\">");
			html.Append("<div id=\"header_middle2\">");
			html.Append("<a href=\"index.html\">"+Minenor.Languages.CStr.Translate("Main Page",lang)+"</a> | <a href=\"index2.html\">"+Minenor.Languages.CStr.Translate("Main Page Without JavaScript",lang)+"</a> | <a href=\"Javascript:ChangeContent('summary.html',5)\">"+Minenor.Languages.CStr.Translate("Summary",lang)+"</a>| <a href=\"Javascript:ModeMonitoring()\">"+Minenor.Languages.CStr.Translate("Normal Mode",lang)+"</a> | <a href=\"Javascript:ModeConfig()\">"+Minenor.Languages.CStr.Translate("Edit Mode",lang)+"</a> | <a href=\"site.xml\">site.xml</a> | <a href=\"configuration.xml\">configuration.xml</a> | <a href=\"Minenor.mib\">SNMP MIB</a> | <a href=\"Javascript:ChangeContent('advanced.html',0)\">"+Minenor.Languages.CStr.Translate("Advanced",lang)+"</a>");
			html.Append("</div>");
			html.Append("</div>");
		}	
		
        /// <summary>
        /// Builds the whole non-javascript page from the request parameters: the header with links
        /// that carry the current path, the left menu, the selected content and the footer.
        /// </summary>
        public void AppendHtmlIndex2(ref System.Text.StringBuilder html,Hashtable tempHash,string login,int the_auth_id,string lang)
        {		
        	string path="";
        	string file="";
        	bool ConfigMode=false;
        	// Without a path parameter the page shows the site's description table, using the
        	// absolute path plus "/description_table".
        	if (tempHash.Contains("path")) path=tempHash["path"].ToString();else path=minenorMonitoringGlobals.site.GetAbolutePath()+"/description_table";
        	// Config mode is on only when the config parameter is exactly "true"; any other value,
        	// or none, leaves it off.
        	if (tempHash.Contains("config") && tempHash["config"].ToString()=="true") ConfigMode=true;
        	// The file parameter, when present, picks the summary or advanced view in place of a
        	// tree path.
        	if (tempHash.Contains("file")) file=tempHash["file"].ToString();
        	
        	html.Append("<div id=\"header1\">");
			html.Append("<div id=\"header_middle1\">"+Minenor.Languages.CStr.Translate("Comp@s : the Alpha Technologies Monitoring System",lang)+"</div>");
			html.Append("</div>");

			html.Append("<div id=\"header2\">");
			html.Append("<div id=\"header_middle2\">");
			// The Normal Mode and Edit Mode links repeat the current path, entity-encoded, so
			// switching mode keeps the same place in the tree; edit mode adds config=true.
			html.Append("<a href=\"index.html\">"+Minenor.Languages.CStr.Translate("Main Page",lang)+"</a> | <a href=\"index2.html\">"+Minenor.Languages.CStr.Translate("Main Page Without JavaScript",lang)+"</a> | <a href=\"index2.html?file=summary.html\">"+Minenor.Languages.CStr.Translate("Summary",lang)+"</a>| <a href=\"index2.html?path="+EncodeHtml(path)+"\">"+Minenor.Languages.CStr.Translate("Normal Mode",lang)+"</a> | <a href=\"index2.html?path="+EncodeHtml(path)+"&amp;config=true\">Edit Mode</a> | <a href=\"site.xml\">site.xml</a> | <a href=\"configuration.xml\">configuration.xml</a> | <a href=\"Minenor.mib\">SNMP MIB</a> | <a href=\"index2.html?file=advanced.html\">"+Minenor.Languages.CStr.Translate("Advanced",lang)+"</a>");
			html.Append("</div>");
			html.Append("</div>");
			html.Append("<div id=\"lefttree\">");
			// The left menu is built in plain mode, so its language and tree links are ordinary
			// links.
			AppendLeftMenu(ref html,login,false,lang);
			html.Append("</div>");
				
			html.Append("<div id=\"content\">");
			// advanced.html and summary.html have fixed views; any other file value, or none,
			// falls through to the tree content for the path.
			if (file=="advanced.html")
			{
			    AppendAdvancedHtml(ref html,false);
			}
			else if (file=="summary.html")
			{
			    AppendSummary(ref html,lang);
			}
			else
				AppendHTML(ref html,path,ConfigMode,tempHash,false,the_auth_id,lang);
				
			html.Append("</div>");
			html.Append("<div id=\"foot\">");
            html.Append("<div id=\"footer\">");
            html.Append("<div id=\"labfooter\">");
            html.Append("<p><a href=\"http://www.contoso-energy.example/\">Contoso Energy</a> | Copyright &#169; 2010 Contoso Energy | Comp@s "+Minenor.LibAssemblyVersion.AssemblyFunctions.AssemblyVersion+"</p>");
            html.Append("</div>");

            html.Append("</div>");
            html.Append("</div>");
		}	

		/// <summary>
		/// Writes a complete logout page. Its script clears cached authentication in browsers whose
		/// user agent contains "msie", and in others sends a request with the user name "logout"
		/// and an empty password, then aborts it. The page ends with a link back to index.html.
		/// </summary>
		public static void GetLogout(ref System.Text.StringBuilder html)
		{
			html.Append("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><title>logged_out.html</title><link rel=\"stylesheet\" href=\"style.css\" /></head><script language=\"javascript\" type=\"text/javascript\">try{var agt=navigator.userAgent.toLowerCase();if (agt.indexOf(\"msie\") != -1) {document.execCommand(\"ClearAuthenticationCache\");}else {var xmlhttp = createXMLObject();xmlhttp.open(\"GET\",\".force_logout_offer_login_mozilla\",true,\"logout\",\"\");xmlhttp.send(\"\");xmlhttp.abort();}} catch(e) {alert(\"there was an error\");}function createXMLObject() {try {if (window.XMLHttpRequest) {xmlhttp = new XMLHttpRequest();}else if (window.ActiveXObject) {xmlhttp=new ActiveXObject(\"Microsoft.XMLHTTP\");}} catch (e) {xmlhttp=false}return xmlhttp;}</script><br/><br/><br/><br/>To go back to the main page click here <a href=\"index.html\">Back to main page</a></body></html>");
		}
		/// <summary>
		/// Returns a bare page: a head that loads the stylesheet and two script files, and an empty
		/// body.
		/// </summary>
		public static string GetTest()
		{
			return  "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">"+
					"<html xmlns=\"http://www.w3.org/1999/xhtml\" lang=\"en\" xml:lang=\"en\">"+
					"<head>"+
					"<title>Comp@s : The Contoso Energy Monitoring</title>"+
					"<meta http-equiv=\"Content-Type\" content=\"application/xhtml+xml; charset=utf-8\"/>"+
					"<link rel=\"stylesheet\" href=\"./style.css\" type=\"text/css\"/>"+
					"<script type=\"text/javascript\" src=\"prototype.js\"></script>"+
                	"<script type=\"text/javascript\" src=\"functions.js\"></script>"+
					"</head>"+
					"<body>"+
					"</body>"+
					"</html>";
		}
		
    }
}
