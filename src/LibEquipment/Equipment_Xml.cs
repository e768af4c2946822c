/*
 * Turns an equipment node and its sub-equipment tree into XML or HTML. The XML comes in two
 * parallel forms: GetXML_* methods build elements owned by an XmlDocument, and AddXML_* methods
 * stream the same elements into an XmlTextWriter. The node-level entry points first resolve a path
 * such as "/tag/id/childtag/childid" by walking ListOfSubEquipment. The targeted node then writes
 * its attributes and the selected tables, and recurses into its children while level stays above
 * zero. GetEquipment uses the same path rules but only returns the node. The HTML methods append a
 * nested tree view and alarm tables to a shared StringBuilder.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Linq;

using Minenor.LibSecurity;
using System.Net.Sockets;

using Minenor.LibElements;
using Minenor.LibWeb;
using Minenor.Languages;

namespace Minenor.LibEquipment
{
	public abstract partial class Equipment
	{
		#region alarm table
		/// <summary>
		/// Builds a detached "alarm_table" element for the given document, and each alarm adds its
		/// own child through GetXML_Alarm with gethelp passed through. When getUnactive is false,
		/// only alarms whose is_on flag is set are kept, so a quiet equipment still yields an empty
		/// alarm_table element rather than none.
		/// </summary>
		public XmlElement GetXML_AlarmTable(XmlDocument xmldoc, bool getUnactive, bool gethelp)
		{
			XmlElement newNode = xmldoc.CreateElement("", "alarm_table", "");
			for (int i = 0; i < this.TableAlarm.Count; i++) {
				if (getUnactive) {
					newNode.AppendChild(this.TableAlarm[i].GetXML_Alarm(xmldoc, gethelp));		// all alarms
				}
				else {
					if (this.TableAlarm[i].is_on) {
						newNode.AppendChild(this.TableAlarm[i].GetXML_Alarm(xmldoc, gethelp));	// active alarms only
					}
				}
			}
			return newNode;
		}

		/// <summary>
		/// Streaming counterpart of GetXML_AlarmTable with the same filter. Each alarm writes its
		/// own nested element between the start and end calls here, so that pair must stay
		/// balanced.
		/// </summary>
		public void AddXML_AlarmTable(XmlTextWriter xmlWriter, bool getUnactive, bool gethelp)
		{
			xmlWriter.WriteStartElement("alarm_table");
			for (int i = 0; i < this.TableAlarm.Count; i++) {
				if (getUnactive) {
					this.TableAlarm[i].addXMLText(xmlWriter, gethelp);		// all alarms
				}
				else {
					if (this.TableAlarm[i].is_on) {
						this.TableAlarm[i].addXMLText(xmlWriter, gethelp);	// active alarms only
					}
				}
			}
			xmlWriter.WriteEndElement();
		}
		#endregion
		
		#region event table
		/// <summary>
		/// Builds "event_table" with a numeric filter. 0 keeps every event, 1 keeps only events
		/// flagged mustBePostedToPrimary, and 2 keeps only those flagged mustBePostedToSecondary.
		/// Any other value matches nothing and gives an empty event_table element.
		/// </summary>
		public XmlElement GetXML_EventTable(XmlDocument xmldoc, int OnlyEventToPost) {
			XmlElement newNode = xmldoc.CreateElement("", "event_table", "");
			for (int i = 0; i < this.TableEvent.Count; i++) {
				if (OnlyEventToPost == 0 ||
				        ((OnlyEventToPost == 1) && TableEvent[i].mustBePostedToPrimary) ||
				        ((OnlyEventToPost == 2) && TableEvent[i].mustBePostedToSecondary))
					newNode.AppendChild(this.TableEvent[i].GetXML_Event(xmldoc));
			}
			return newNode;
		}

		/// <summary>
		/// Writer counterpart of GetXML_EventTable with the same 0/1/2 filter; events are written
		/// in list order.
		/// </summary>
		public void AddXML_EventTable(XmlTextWriter xmlWriter, int OnlyEventToPost) {
			xmlWriter.WriteStartElement("event_table");
			for (int i = 0; i < this.TableEvent.Count; i++) {
				if (OnlyEventToPost == 0 ||
				        ((OnlyEventToPost == 1) && TableEvent[i].mustBePostedToPrimary) ||
				        ((OnlyEventToPost == 2) && TableEvent[i].mustBePostedToSecondary))
					this.TableEvent[i].addXMLText(xmlWriter);
			}
			xmlWriter.WriteEndElement();
		}
		#endregion
		
		#region data table
		/// <summary>
		/// Emits every data entry into "data_table" with no filtering. gethelp and getLicInfo are
		/// forwarded to each entry's getXML to control what extra content it adds.
		/// </summary>
		public XmlElement GetXML_DataTable(XmlDocument xmldoc, bool gethelp, bool getLicInfo) {
			XmlElement newNode = xmldoc.CreateElement("", "data_table", "");
			for (int i = 0; i < this.TableData.Count; i++) {
				newNode.AppendChild(this.TableData[i].getXML(xmldoc, gethelp, getLicInfo));
			}
			return newNode;
		}

		/// <summary>
		/// Writer counterpart of GetXML_DataTable; each entry writes itself through addXMLText, in
		/// list order.
		/// </summary>
		public void AddXML_DataTable(XmlTextWriter xmlWriter, bool gethelp, bool getLicInfo) {
			xmlWriter.WriteStartElement("data_table");
			for (int i = 0; i < this.TableData.Count; i++) {
				this.TableData[i].addXMLText(xmlWriter, gethelp, getLicInfo);
			}
			xmlWriter.WriteEndElement();
		}
		#endregion

		#region data record table
		/// <summary>
		/// Collects the record objects attached to data entries. An entry contributes only when it
		/// is not disabled and its theElementDataRecord is non-null; other entries are skipped
		/// without output.
		/// </summary>
		public XmlElement GetXML_DataRecordTable(XmlDocument xmldoc) {
			XmlElement newNode = xmldoc.CreateElement("", "data_record_table", "");
			for (int i = 0; i < this.TableData.Count; i++) {
				if (!this.TableData[i].disabled && (this.TableData[i].theElementDataRecord != null)) {
					newNode.AppendChild(this.TableData[i].theElementDataRecord.getXML(xmldoc)); 
				}
			}
			return newNode;
		}
		
		/// <summary>
		/// Writes each data entry's theElementDataRecord that is non-null into "data_record_table";
		/// the false argument is passed through to the record's addXMLText.
		/// </summary>
		public void AddXML_DataRecordTable(XmlTextWriter xmlWriter) {
			xmlWriter.WriteStartElement("data_record_table");
			for (int i = 0; i < this.TableData.Count; i++) {
				if (this.TableData[i].theElementDataRecord != null) {
					this.TableData[i].theElementDataRecord.addXMLText(xmlWriter, false);
				}
			}
			xmlWriter.WriteEndElement();
		}
		#endregion
		
		#region config table
		/// <summary>
		/// Private, so it is reached only from the node-level methods below when getConfig is set;
		/// emits every config entry unfiltered.
		/// </summary>
		private XmlElement GetXML_ConfigTable(XmlDocument xmldoc, bool gethelp, bool getLicInfo) {
			XmlElement newNode = xmldoc.CreateElement("", "config_table", "");
			for (int i = 0; i < this.TableConfig.Count; i++) {
				newNode.AppendChild(this.TableConfig[i].getXML(xmldoc, gethelp, getLicInfo));
			}
			return newNode;
		}
		
		/// <summary>
		/// Writer counterpart of GetXML_ConfigTable, also reached only from the node-level writer
		/// method.
		/// </summary>
		private void AddXML_ConfigTable(XmlTextWriter xmlWriter, bool gethelp, bool getLicInfo) {
			xmlWriter.WriteStartElement("config_table");
			for (int i = 0; i < this.TableConfig.Count; i++) {
				this.TableConfig[i].addXMLText(xmlWriter, gethelp, getLicInfo);
			}
			xmlWriter.WriteEndElement();
		}
		#endregion
		
		#region control table
		/// <summary>
		/// Private, reached only from GetXMLStandardNode when getControl is set; emits every
		/// control entry unfiltered.
		/// </summary>
		private XmlElement GetXML_ControlTable(XmlDocument xmldoc, bool gethelp, bool getLicInfo) {
			XmlElement newNode = xmldoc.CreateElement("", "control_table", "");
			for (int i = 0; i < this.TableControl.Count; i++) {
				newNode.AppendChild(this.TableControl[i].getXML(xmldoc, gethelp, getLicInfo));
			}
			return newNode;
		}
		
		/// <summary>
		/// Writer counterpart of GetXML_ControlTable.
		/// </summary>
		private void AddXML_ControlTable(XmlTextWriter xmlWriter, bool gethelp, bool getLicInfo) {
			xmlWriter.WriteStartElement("control_table");
			for (int i = 0; i < this.TableControl.Count; i++) {
				this.TableControl[i].addXMLText(xmlWriter, gethelp, getLicInfo);
			}
			xmlWriter.WriteEndElement();
		}
		#endregion
		
		#region xml node
		/// <summary>
		/// Streams the node addressed by path, plus its sub-equipment down to depth level, into
		/// xmlWriter. If path does not name this node, the method strips its own "/tag/id" prefix
		/// and forwards the rest to a matching child. It may instead rewrite a bare "/tag..." into
		/// "/tag/id..." and retry, or pass the path unchanged to a matching child. If nothing
		/// matches, this node itself is written. The get* flags pick which tables appear.
		/// </summary>
		public void XMLWriter_AddNodeInfo(string path, XmlTextWriter xmlWriter, int level,
		                                  bool getDescription, bool getAlarm, bool getEvent, bool getData, bool getDataRecord, bool getConfig, bool getControl,
		                                  bool getUnactiveAlarm, int getOnlyEventToPost, int the_authid,
		                                  bool help, bool getLicInfo) {
			// With GetRelPath "/bronze/1", the paths "", "/bronze" and "/bronze/1" all target this
			// node; "/bronze/1/choke" does not, and it goes to the else branch.
			if ((path == "") || (path == "/"+this.TagName)
			    || (path == this.GetRelPath())
			   ) // full path or relative path provided of the node (not including the root)
			{	// this equipment is the one targeted
				// The element is named after the tag, and its id and status attributes are written
				// even when read access is refused below; only the tables are withheld.
				xmlWriter.WriteStartElement(this.TagName);
				xmlWriter.WriteStartAttribute("id");
				xmlWriter.WriteString(this.id.ToString());
				xmlWriter.WriteEndAttribute();
				xmlWriter.WriteStartAttribute("status");
				xmlWriter.WriteString(Minenor.LibElements.SomeEnum.StatusToString(myStatus));
				xmlWriter.WriteEndAttribute();
				
				// Severity attributes appear only for a status other than GOOD, so a reader must
				// treat their absence as "no severity".
				if (myStatus != SomeEnum.Status.GOOD) {
					xmlWriter.WriteStartAttribute("severity_type");
					xmlWriter.WriteString(Minenor.LibElements.SomeEnum.severity_typeToString(this.myAlarmSeverityType));
					xmlWriter.WriteEndAttribute();
					xmlWriter.WriteStartAttribute("severity_level");
					xmlWriter.WriteString(this.myAlarmSeverityLevel.ToString());
					xmlWriter.WriteEndAttribute();
				}
				
				// Only a node tagged "site" stamps the current local time, in the sortable "s"
				// pattern (date, "T", time, no zone).
				if (TagName == "site") {	// add the date time
					xmlWriter.WriteStartAttribute("datetime");
					xmlWriter.WriteString(DateTime.Now.ToString("s"));	// sortable date time format
					xmlWriter.WriteEndAttribute();
				}

				// Permission is checked per node. A refused node still emits its element and
				// visits its children, and each child repeats the check with the same the_authid.
				if (this.IsReadAllowed(the_authid)) {	// manage access : traverse the tree and not adding information if not authorized
					if ((this.TableDescription != null) && getDescription)
						AddXML_DescriptionTable(xmlWriter, help, getLicInfo);
					
					if ((this.TableAlarm != null) && (getAlarm))
						this.AddXML_AlarmTable(xmlWriter, getUnactiveAlarm, help);
	
					if ((this.TableEvent != null) && (getEvent))
						this.AddXML_EventTable(xmlWriter, getOnlyEventToPost);
					
					if ((this.TableData != null) && (getData))
						this.AddXML_DataTable(xmlWriter, help, getLicInfo);
					// The record table is gated on TableData because records hang off data
					// entries.
					if ((this.TableData != null) && (getDataRecord))
						this.AddXML_DataRecordTable(xmlWriter);
					
					if ((this.TableConfig != null) && (getConfig))
						this.AddXML_ConfigTable(xmlWriter, help, getLicInfo);
					
					if ((this.TableControl != null) && (getControl))
						this.AddXML_ControlTable(xmlWriter, help, getLicInfo);
				}
				
				// lastly if asked add the sub-equipment
				if (level < 1) {
					// level counts the generations still to write: 0 writes only this node. With
					// 2, this node, its children (called with 1) and its grandchildren (called
					// with 0) are written. This early return must close the element itself,
					// because the close at the end is skipped.
					xmlWriter.WriteEndElement();
					return;
				}
				// Children are written inside this element, before its end tag, in list order.
				// Each child gets an empty path, so it treats itself as the target.
				for (int i = 0; i < this.ListOfSubEquipment.Count; i++) {
					this.ListOfSubEquipment[i].XMLWriter_AddNodeInfo("", xmlWriter, level-1,
					                                                 getDescription, getAlarm, getEvent, getData, getDataRecord, getConfig, getControl,
					                                                 getUnactiveAlarm, getOnlyEventToPost, the_authid,
					                                                 help, getLicInfo);
				}
				xmlWriter.WriteEndElement();
			}
			else
			{
				// case path is a relative path, meaning /parentTagname/parentID/this.tagname/this.id/...
				// ( this.GetRelPath() returns "/this.tagname/this.id")
				if (path.StartsWith(this.GetRelPath()))
				{
					// path now holds only the part below this node: "/bronze/1/choke/3" becomes
					// "/choke/3". The checks that follow in this branch test that remainder.
					path = path.Remove(0, this.GetRelPath().Length);
					// Exact "/tag/id" matches are tried before tag-only matches, so among several
					// children with the same tag the one with the matching id is chosen. Matching
					// is by prefix, and the first child in list order wins.
					for (int i = 0; i < this.ListOfSubEquipment.Count; i++) {
						if (path.StartsWith(this.ListOfSubEquipment[i].GetRelPath())) {
							this.ListOfSubEquipment[i].XMLWriter_AddNodeInfo(path, xmlWriter, level,
							                                                 getDescription, getAlarm, getEvent, getData, getDataRecord, getConfig, getControl,
							                                                 getUnactiveAlarm, getOnlyEventToPost, the_authid,
							                                                 help, getLicInfo);
							return;
						}
					}
					// Tag-only form, for example the remainder "/choke". The first child tagged
					// "choke" receives it, and because "/choke" equals "/"+TagName there, that
					// child becomes the target.
					for (int i = 0; i < this.ListOfSubEquipment.Count; i++) {
						if (path.StartsWith("/"+this.ListOfSubEquipment[i].TagName)) {// relative path like "/choke" contains the subTagName
							this.ListOfSubEquipment[i].XMLWriter_AddNodeInfo(path, xmlWriter, level,
							                                                 getDescription, getAlarm, getEvent, getData, getDataRecord, getConfig, getControl,
							                                                 getUnactiveAlarm, getOnlyEventToPost, the_authid,
							                                                 help, getLicInfo);
							return;
						}
					}
				}
				
				// there is other case of relative path like "/choke" or "/bronze/1/choke"
				if (path.StartsWith("/"+this.TagName)) {
					// Inserts this node's id right after "/tag". With tag "bronze" and id 1,
					// "/bronze/choke" becomes "/bronze/1/choke", and the retry then takes the
					// relative-path branch above.
					path = path.Insert(this.TagName.Length+1, "/"+this.id.ToString());
					this.XMLWriter_AddNodeInfo(path, xmlWriter, level,
					                           getDescription, getAlarm, getEvent, getData, getDataRecord, getConfig, getControl,
					                           getUnactiveAlarm, getOnlyEventToPost, the_authid,
					                           help, getLicInfo);
					return;
				}

				// this instance is not concerned (i.e. asked by client), so we dive downward
				for (int i = 0; i < this.ListOfSubEquipment.Count; i++) {
					// The path does not start with this node, for example it begins with a child's
					// "/tag/id". It is passed down unchanged, again trying id matches before
					// tag-only matches.
					if (path.StartsWith(this.ListOfSubEquipment[i].GetRelPath())) {
						this.ListOfSubEquipment[i].XMLWriter_AddNodeInfo(path, xmlWriter, level,
						                                                 getDescription, getAlarm, getEvent, getData, getDataRecord, getConfig, getControl,
						                                                 getUnactiveAlarm, getOnlyEventToPost, the_authid,
						                                                 help, getLicInfo);
						return;
					}
				}
				for (int i = 0; i < this.ListOfSubEquipment.Count; i++) {
					if (path.StartsWith("/"+this.ListOfSubEquipment[i].TagName)) {
						this.ListOfSubEquipment[i].XMLWriter_AddNodeInfo(path, xmlWriter, level,
						                                                 getDescription, getAlarm, getEvent, getData, getDataRecord, getConfig, getControl,
						                                                 getUnactiveAlarm, getOnlyEventToPost, the_authid,
						                                                 help, getLicInfo);
						return;
					}
				}
				// No node matched, so this node is written as if it had been targeted. The output
				// of an unresolved path looks the same as a request for this node.
				this.XMLWriter_AddNodeInfo("", xmlWriter, level,
				                           getDescription, getAlarm, getEvent, getData, getDataRecord, getConfig, getControl,
				                           getUnactiveAlarm, getOnlyEventToPost, the_authid,
				                           help, getLicInfo);
			}
		}

		/// <summary>
		/// Same path resolution, access rule and depth rule as XMLWriter_AddNodeInfo. It returns a
		/// new element created in xmldoc, which the caller must append, instead of streaming. No
		/// "datetime" attribute is added for a site node on this path.
		/// </summary>
		public XmlElement GetXMLStandardNode(string path, XmlDocument xmldoc, int level,
		                                     bool getDescription, bool getAlarm, bool getEvent, bool getData, bool getDataRecord, bool getConfig, bool getControl,
		                                     bool getUnactiveAlarm, int getOnlyEventToPost, int the_authid,
		                                     bool help, bool getLicInfo)
		{
			XmlElement newElement;

			if ((path == "") || (path == "/"+this.TagName)
			    || (path == this.GetRelPath())
			   ) // full path or relative path provided of the node (not including the root)
			{
				// this equipment is the one targeted

				newElement = xmldoc.CreateElement("", this.TagName, "");
				// id and status are always set; the severity pair is added only when the status is
				// not GOOD.
				newElement.SetAttribute("id", this.id.ToString());
				newElement.SetAttribute("status", Minenor.LibElements.SomeEnum.StatusToString(this.myStatus));
				if (myStatus != SomeEnum.Status.GOOD) {
					newElement.SetAttribute("severity_type", Minenor.LibElements.SomeEnum.severity_typeToString(this.myAlarmSeverityType));
					newElement.SetAttribute("severity_level", this.myAlarmSeverityLevel.ToString());
				}

				// A refused read leaves the element with attributes only, but children are still
				// added below, each with its own check.
				if (this.IsReadAllowed(the_authid)) {
					if ((this.TableDescription != null) && getDescription)
						newElement.AppendChild(this.GetXML_DescriptionTable(xmldoc, help, getLicInfo));
		            
					if ((this.TableAlarm != null) && (getAlarm))
						newElement.AppendChild(this.GetXML_AlarmTable(xmldoc, getUnactiveAlarm, help));

					if ((this.TableEvent != null) && (getEvent))
						newElement.AppendChild(this.GetXML_EventTable(xmldoc, getOnlyEventToPost));
					
					if ((this.TableData != null) && (getData))
						newElement.AppendChild(this.GetXML_DataTable(xmldoc, help, getLicInfo));
					if ((this.TableData != null) && (getDataRecord))
						newElement.AppendChild(this.GetXML_DataRecordTable(xmldoc));
					
					if ((this.TableConfig != null) && (getConfig))
						newElement.AppendChild(this.GetXML_ConfigTable(xmldoc, help,getLicInfo));
					
					if ((this.TableControl != null) && (getControl))
						newElement.AppendChild(this.GetXML_ControlTable(xmldoc, help, getLicInfo));

				}
				
				// lastly if asked add the sub-equipment
				if (level < 1) {
					// With level 0 the node is returned without children. Each child below is
					// built with level-1 and appended in list order.
					return newElement;
				}
				for (int i = 0; i < this.ListOfSubEquipment.Count; i++) {
					newElement.AppendChild(this.ListOfSubEquipment[i].GetXMLStandardNode("", xmldoc, level-1,
					                                                                     getDescription, getAlarm, getEvent, getData, getDataRecord, getConfig, getControl,
					                                                                     getUnactiveAlarm, getOnlyEventToPost, the_authid,
					                                                                     help, getLicInfo));
				}
				return newElement;
			}
			
			// there is other case of relative path like "/choke" or "/blah/bronze/1/choke" and "/bronze/1/choke"
			// case path is a relative path, meaning /parentTagname/parentID/this.tagname/this.id/...
			// ( this.GetRelPath() returns "/this.tagname/this.id")
			
			// version with relative path given
			if (path.StartsWith(this.GetRelPath()))
			{
				// Keeps only the part after this node's "/tag/id", so the child checks compare
				// against child-relative prefixes such as "/choke/3".
				path = path.Remove(0, this.GetRelPath().Length);
				for (int i = 0; i < this.ListOfSubEquipment.Count; i++)
					if (path.StartsWith(this.ListOfSubEquipment[i].GetRelPath()))
						return this.ListOfSubEquipment[i].GetXMLStandardNode(path, xmldoc, level,
						                                                     getDescription, getAlarm, getEvent, getData, getDataRecord, getConfig, getControl,
						                                                     getUnactiveAlarm, getOnlyEventToPost, the_authid,
						                                                     help, getLicInfo);
				// Tag-only fallback: a remainder like "/choke" goes to the first child with that
				// tag.
				for (int i = 0; i < this.ListOfSubEquipment.Count; i++)
					if (path.StartsWith("/"+this.ListOfSubEquipment[i].TagName)) {	// relative path like "/choke" contains the subTagName
						return this.ListOfSubEquipment[i].GetXMLStandardNode(path, xmldoc, level,
						                                                     getDescription, getAlarm, getEvent, getData, getDataRecord, getConfig, getControl,
						                                                     getUnactiveAlarm, getOnlyEventToPost, the_authid,
						                                                     help, getLicInfo);
					}
			}
			
			// variant version with relative path without ID instead of Tagname/ID
			if (path.StartsWith("/"+this.TagName)) {
				// Same id insertion as in the writer version: "/bronze/choke" on bronze id 1
				// becomes "/bronze/1/choke" before the retry.
				path = path.Insert(this.TagName.Length+1, "/"+this.id.ToString());
				return this.GetXMLStandardNode(path, xmldoc, level,
				                               getDescription, getAlarm, getEvent, getData, getDataRecord, getConfig, getControl,
				                               getUnactiveAlarm, getOnlyEventToPost, the_authid,
				                               help, getLicInfo);
			}
			
			// this instance is not concerned (i.e. asked by client), so we dive downward
			for (int i = 0; i < this.ListOfSubEquipment.Count; i++)
				if (path.StartsWith(this.ListOfSubEquipment[i].GetRelPath()))
					return this.ListOfSubEquipment[i].GetXMLStandardNode(path, xmldoc, level,
					                                                     getDescription, getAlarm, getEvent, getData, getDataRecord, getConfig, getControl,
					                                                     getUnactiveAlarm, getOnlyEventToPost, the_authid,
					                                                     help, getLicInfo);
			for (int i = 0; i < this.ListOfSubEquipment.Count; i++)
				if (path.StartsWith("/"+this.ListOfSubEquipment[i].TagName))
					return this.ListOfSubEquipment[i].GetXMLStandardNode(path, xmldoc, level,
					                                                     getDescription, getAlarm, getEvent, getData, getDataRecord, getConfig, getControl,
					                                                     getUnactiveAlarm, getOnlyEventToPost, the_authid,
					                                                     help, getLicInfo);
			// Unresolved path: this node's own element is returned, built as the target.
			return this.GetXMLStandardNode("", xmldoc, level,
			                               getDescription, getAlarm, getEvent, getData, getDataRecord, getConfig, getControl,
			                               getUnactiveAlarm, getOnlyEventToPost, the_authid,
			                               help, getLicInfo);
		}
		#endregion
		
		/// <summary>
		/// Resolves path with the same matching order as the XML methods but produces no output.
		/// Unlike them it returns null when nothing matches. Example: on a site whose child bronze
		/// 1 holds choke 3, "/bronze/choke" matches the bronze by tag. It is then rewritten to
		/// "/bronze/1/choke", stripped to "/choke", and finally returns the first choke child.
		/// </summary>
		public Equipment GetEquipment(string path)
		{
			// returns a pointer to an Equipment
			
			if ((path == "") || (path == "/"+this.TagName)
			    || (path == this.GetRelPath())
			   ) // full path or relative path provided of the node (not including the root)
			{ //this.GetRelPath() returns "/tagname/id" 

				// Returns the live instance, not a copy, so changes made through it affect the
				// tree.
				return this;
			}
			
			// case path is a relative path, meaning /parentTagname/parentID/this.tagname/this.id/...
			// ( this.GetRelPath() returns "/this.tagname/this.id")
			
			if (path.StartsWith(this.GetRelPath())) {
				// From here path is the remainder below this node; if no child takes it, the later
				// checks test that remainder.
				path = path.Remove(0, this.GetRelPath().Length);
				for (int i = 0; i < this.ListOfSubEquipment.Count; i++)
					if (path.StartsWith(this.ListOfSubEquipment[i].GetRelPath())) {
						return this.ListOfSubEquipment[i].GetEquipment(path);
					}
				for (int i = 0; i < this.ListOfSubEquipment.Count; i++)
					if (path.StartsWith("/"+this.ListOfSubEquipment[i].TagName)) {// relative path like "/choke" contains the subTagName
						return this.ListOfSubEquipment[i].GetEquipment(path);
					}
			}
			
			// variant version with relative path without ID instead of Tagname/ID
			if (path.StartsWith("/"+this.TagName)) {
				// The id is placed right after "/tag", making the path match GetRelPath on the
				// retry.
				path = path.Insert(this.TagName.Length+1, "/"+this.id.ToString());
				return this.GetEquipment(path);
			}
			
			// this instance is not concerned, so we dive downward
			
			for (int i = 0; i < this.ListOfSubEquipment.Count; i++)
				if (path.StartsWith(this.ListOfSubEquipment[i].GetRelPath())) {
					// This node is not in the path at all; the search continues in any child whose
					// "/tag/id" prefixes it.
					return this.ListOfSubEquipment[i].GetEquipment(path);
				}
			
			for (int i = 0; i < this.ListOfSubEquipment.Count; i++)
				if (path.StartsWith("/"+this.ListOfSubEquipment[i].TagName)) {
					return this.ListOfSubEquipment[i].GetEquipment(path);
				}
			
			// Reached only when neither this node nor any child prefix matched at this level.
			return null;		// did not find anything
		}
		
		#region HTML
		/// <summary>
		/// Each node opens "&lt;ul&gt;&lt;li&gt;", appends all its children inside that open item,
		/// then closes both, so the markup nests like the equipment tree. The link path is
		/// myParentPath plus GetRelPath, for example "/site/1" + "/bronze/2" gives
		/// "/site/1/bronze/2".
		/// </summary>
		public void AppendHtmlMyTreeView(ref StringBuilder html, bool javascript, string lang)
		{
			// path building
			string path = this.myParentPath + this.GetRelPath();  // -> RelPath does not contain the "/" at the end
			string html_color;
			
			if (this.Present) {	// regular version
				
				// The background follows the node's severity type: critical and major share red,
				// minor is orange, warning is yellow, and anything else is gainsboro gray.
				switch (myAlarmSeverityType) {
					case SomeEnum.severity_type.critical: html_color = "rgb(255, 0, 0)"; break;
					case SomeEnum.severity_type.major: html_color = "rgb(255, 0, 0)"; break;
					case SomeEnum.severity_type.minor: html_color = "rgb(255, 204, 51)"; break;
					case SomeEnum.severity_type.warning: html_color = "rgb(255, 255, 51)"; break;
					default: html_color = "#DCDCDC"; break;				// default color =  color gainsboro
				}
				
				// javascript chooses between a GetContentHTML call that passes the path and 5 and
				// an index2.html link that carries path as a query parameter; the label is the
				// translated DisplayName followed by the id in parentheses.
				if (javascript) {	// target: inner div #display3
					html.Append("<ul><li><a style=\"background-color: " + html_color + "\"" );
					html.Append(" href=\"Javascript:GetContentHTML('" + path + "',5)\">" + CStr.Translate(DisplayName, lang));
					html.Append(" (" + id.ToString() + ")</a>");
				}
				else	// target: new window full page
				{
					html.Append("<ul><li><a style=\"background-color: " + html_color + "\"" );
					html.Append(" href=\"index2.html?path=" + path + "\">" + CStr.Translate(DisplayName, lang));
					html.Append(" (" + id.ToString() + ")</a>");
				}
				
			}
			else	// if (!this.Present)
			{
				// Equipment that is not present is drawn struck through, with no severity color.
				if (javascript) {	// target: inner div #display3
					html.Append("<ul><li><a style=\"text-decoration:line-through;\"");
					html.Append(" href=\"Javascript:GetContentHTML('" + path + "',5)\">" + CStr.Translate(DisplayName, lang));
					html.Append(" (" + id.ToString() + ")</a>");
				}
				else   {	// target: new window full page
					html.Append("<ul><li><a style=\"text-decoration:line-through;\"");
					html.Append(" href=\"index2.html?path=" + path + "\">" + CStr.Translate(DisplayName, lang));
					html.Append(" (" + id.ToString() + ")</a>");
				}
			}

			// call for childs
			for (int i = 0; i < ListOfSubEquipment.Count; i++) {
				ListOfSubEquipment[i].AppendHtmlMyTreeView(ref html, javascript, lang);
			}
			
			// end of treeview
			html.Append("</li>");
			html.Append("</ul>");
		}

		/// <summary>
		/// Renders the alarm table as HTML. ConfigMode replaces the runtime columns (start and stop
		/// times, severity, is set) with editable severity type, level and delays. A relay column
		/// appears only when shortname is "dc". Header cells must stay in the same order as row
		/// cells: ID, Name, then Start/Stop or SevType/SevLevel or Severity, then Relay, then Is
		/// Set or Set/Clear Delay.
		/// </summary>
		public void AppendHtml_MyAlarms(ref StringBuilder html, bool ConfigMode, bool onlyActive, bool javascript, string lang) {
			
			// For an empty alarm list only the translated message is written, with no help link
			// and no table.
			if (this.TableAlarm.Count == 0) {
				html.Append(CStr.Translate("No alarm to display",lang));
				return;
			}
			
			html.Append("<a style=\"float: right\" href=\"javascript:GetHelp()\">Show Help</a><br>");
			
			html.Append("<table class=\"centered-table\" summary=\"alarm table\">");
			
			// title
			html.Append("<tr>");
			html.Append("<th class=\"line_title\">" + CStr.Translate("ID",lang) + "</th>");
			html.Append("<th class=\"line_title\">" + CStr.Translate("Name",lang) + "</th>");
			if (!ConfigMode) html.Append("<th class=\"line_title\">" + CStr.Translate("Start Time",lang) + "</th>");
			if (!ConfigMode) html.Append("<th class=\"line_title\">" + CStr.Translate("Stop Time",lang) + "</th>");
			if (ConfigMode) {
				html.Append("<th class=\"line_title\">" + CStr.Translate("Severity Type",lang) + "</th>");
				html.Append("<th class=\"line_title\">" + CStr.Translate("Severity Level",lang) + "</th>");
			}
			else {
				html.Append("<th class=\"line_title\">" + CStr.Translate("Severity",lang) + "</th>");
			}
			if (this.shortname == "dc") {
				html.Append("<th class=\"line_title\">" + CStr.Translate("Relay",lang) + "</th>");
			}
			if (!ConfigMode) html.Append("<th class=\"line_title\">" + CStr.Translate("Is Set",lang) + "</th>");
			if (ConfigMode) html.Append("<th class=\"line_title\">" + CStr.Translate("Set Delay",lang) + "</th>");
			if (ConfigMode) html.Append("<th class=\"line_title\">" + CStr.Translate("Clear Delay",lang) + "</th>");
			html.Append("</tr>");

			// Translated once and reused for every Modify button in the rows.
			string ModifyTranslated = CStr.Translate("Modify", lang);

			for (int i = 0; i < this.TableAlarm.Count; i++) {
				// With onlyActive set, alarms that are off are skipped entirely; otherwise every
				// alarm gets a row.
				if (!onlyActive || this.TableAlarm[i].is_on) {		// check display filter
					// Rows are highlighted only for active alarms outside ConfigMode: major and
					// critical red, minor orange, warning yellow. Any other type keeps the plain
					// centered class.
					string cellcolor = "class=\"cell_center\"";
					if (this.TableAlarm[i].is_on && !ConfigMode) {
						if ( (this.TableAlarm[i].SeverityType == SomeEnum.severity_type.major)
						    ||(this.TableAlarm[i].SeverityType == SomeEnum.severity_type.critical))
							cellcolor = "class=\"cell_center_red\"";
						if (this.TableAlarm[i].SeverityType == SomeEnum.severity_type.minor)
							cellcolor = "class=\"cell_center_orange\"";
						if (this.TableAlarm[i].SeverityType == SomeEnum.severity_type.warning)
							cellcolor = "class=\"cell_center_yellow\"";
					}
					
					html.Append("<tr>");
					html.Append("<th "+cellcolor+">" + this.TableAlarm[i].id + "</th>");
					html.Append("<th "+cellcolor+">" + CStr.Translate(this.TableAlarm[i].name, lang) + "</th>");
					if (!ConfigMode) {
						// A DateTime of zero ticks marks a time that was never set, and it is
						// shown as "***" instead of year one.
						if (this.TableAlarm[i].StartTime != new DateTime(0))
							html.Append("<th "+cellcolor+">" + this.TableAlarm[i].StartTime.ToString("u") + "</th>");
						else html.Append("<th "+cellcolor+"> *** </th>");
						if (this.TableAlarm[i].StopTime != new DateTime(0))
							html.Append("<th "+cellcolor+">" + this.TableAlarm[i].StopTime.ToString("u") + "</th>");
						else html.Append("<th "+cellcolor+"> *** </th>");
					}
					
					if (ConfigMode) {
						// Fixed option lists for the select controls: six severity type names,
						// levels 0 to 9 and relays 0 to 4.
						string[] alarm_severity_typestrings = {"none", "warning", "minor", "major", "critical","disabled"};
						string[] alarm_severity_levelstrings = {"0", "1", "2", "3", "4", "5", "6","7","8","9"};
						string[] alarm_relaystrings = {"0", "1", "2", "3", "4"};
						// Each control's id ends in the row index i, and its button calls
						// ModifyValue with the alarm property path, reading the chosen value by
						// that id. Example: parent "/site/1", node "/dc/2" and alarm 7 give
						// "/site/1/dc/2/alarm_table/alarm/7/severity_type".
						if (javascript) {
							string thehtml0 = HTML_Generator.HtmlSelectList("sevtype_"+i.ToString(), alarm_severity_typestrings, SomeEnum.severity_typeToString(this.TableAlarm[i].SeverityType), lang);
							string thehtml1 = HTML_Generator.HtmlSelectList("sevlevel_"+i.ToString(), alarm_severity_levelstrings, this.TableAlarm[i].SeverityLevel.ToString(), lang);
							string thehtml2 = HTML_Generator.HtmlSelectList("relay_"+i.ToString(), alarm_relaystrings, this.TableAlarm[i].relay_number.ToString(), lang);
							string submiturl0 = HTML_Generator.HtmlButton(ModifyTranslated,"ModifyValue('"+this.myParentPath+this.GetRelPath()+"/alarm_table/alarm/"+this.TableAlarm[i].id.ToString()+"/severity_type',document.getElementById('sevtype_"+i.ToString()+"').value)");
							string submiturl1 = HTML_Generator.HtmlButton(ModifyTranslated,"ModifyValue('"+this.myParentPath+this.GetRelPath()+"/alarm_table/alarm/"+this.TableAlarm[i].id.ToString()+"/severity_level',document.getElementById('sevlevel_"+i.ToString()+"').value)");
							string submiturl2 = HTML_Generator.HtmlButton(ModifyTranslated,"ModifyValue('"+this.myParentPath+this.GetRelPath()+"/alarm_table/alarm/"+this.TableAlarm[i].id.ToString()+"/relay_number',document.getElementById('relay_"+i.ToString()+"').value)");
							html.Append("<th "+cellcolor+">" + thehtml0 + submiturl0 + "</th>");
							html.Append("<th "+cellcolor+">" + thehtml1 + submiturl1 + "</th>");
							// Relay editing appears only for "dc", matching the extra header
							// column.
							if (this.shortname == "dc")
								html.Append("<th "+cellcolor+">" + thehtml2 + submiturl2 + "</th>");
							
							html.Append("<th " + cellcolor + ">");
							html.Append(HTML_Generator.HtmlInput("setdelay_"+i.ToString(), this.TableAlarm[i].delay_set.ToString(), 4));
							html.Append(HTML_Generator.HtmlButton(ModifyTranslated,"ModifyValue('"+this.myParentPath+this.GetRelPath()+"/alarm_table/alarm/"+this.TableAlarm[i].id.ToString()+"/set_delay',document.getElementById('setdelay_"+i.ToString()+"').value)"));
							html.Append("</th>");
							
							html.Append("<th " + cellcolor + ">");
							html.Append(HTML_Generator.HtmlInput("cleardelay_"+i.ToString(), this.TableAlarm[i].delay_clear.ToString(), 4));
							html.Append(HTML_Generator.HtmlButton(ModifyTranslated,"ModifyValue('"+this.myParentPath+this.GetRelPath()+"/alarm_table/alarm/"+this.TableAlarm[i].id.ToString()+"/clear_delay',document.getElementById('cleardelay_"+i.ToString()+"').value)"));
							html.Append("</th>");
						}
						else {
							// Without script, each editable cell is its own text/plain form
							// posting to SetValueAndRefresh.cgi. It carries a hidden "path" naming
							// the property and a field named "value", so one submit changes
							// exactly one property.
							StringBuilder thehtml0 = HTML_Generator.HtmlPostSelectList("value", alarm_severity_typestrings, this.TableAlarm[i].SeverityType.ToString());
							StringBuilder thehtml1 = HTML_Generator.HtmlPostSelectList("value", alarm_severity_levelstrings, this.TableAlarm[i].SeverityLevel.ToString());
							StringBuilder thehtml2 = HTML_Generator.HtmlPostSelectList("value", alarm_relaystrings, this.TableAlarm[i].relay_number.ToString());
							string path = this.myParentPath+this.GetRelPath()+"/alarm_table/alarm/"+this.TableAlarm[i].id.ToString();
							
							html.Append("<th "+cellcolor+">");
							html.Append("<form action=\"SetValueAndRefresh.cgi\" method=\"post\" enctype=\"text/plain\"><div>");
							html.Append("<input type=\"hidden\" name=\"path\" value=\"" + path + "/severity_type\"/>");
							html.Append(thehtml0);
							html.Append("<input type=\"submit\" value=\"Modify\"/>");
							html.Append("</div></form>");
							html.Append("</th>");
							
							html.Append("<th "+cellcolor+">");
							html.Append("<form action=\"SetValueAndRefresh.cgi\" method=\"post\" enctype=\"text/plain\"><div>");
							html.Append("<input type=\"hidden\" name=\"path\" value=\"" + path + "/severity_level\"/>");
							html.Append(thehtml1);
							html.Append("<input type=\"submit\" value=\"Modify\"/>");
							html.Append("</div></form>");
							html.Append("</th>");
							
							if (this.shortname == "dc") {
								html.Append("<th "+cellcolor+">");
								html.Append("<form action=\"SetValueAndRefresh.cgi\" method=\"post\" enctype=\"text/plain\"><div>");
								html.Append("<input type=\"hidden\" name=\"path\" value=\"" + path + "/relay_number\"/>");
								html.Append(thehtml2);
								html.Append("<input type=\"submit\" value=\"Modify\"/>");
								html.Append("</div></form>");
								html.Append("</th>");
							}
							
							html.Append("<th "+cellcolor+">");
							html.Append("<form action=\"SetValueAndRefresh.cgi\" method=\"post\" enctype=\"text/plain\"><div>");
							html.Append("<input type=\"hidden\" name=\"path\" value=\"" + this.myParentPath+this.GetRelPath()+"/alarm_table/alarm/"+this.TableAlarm[i].id.ToString() + "/set_delay\"/>");
							html.Append("<input type=\"text\" name=\"value\" size=\"3\" value=\"" + this.TableAlarm[i].delay_set.ToString() + "\"/>");
							html.Append("<input type=\"submit\" value=\""+ModifyTranslated+"\"/>");
							html.Append("</div></form>");
							html.Append("</th>");
							
							html.Append("<th "+cellcolor+">");
							html.Append("<form action=\"SetValueAndRefresh.cgi\" method=\"post\" enctype=\"text/plain\"><div>");
							html.Append("<input type=\"hidden\" name=\"path\" value=\"" + this.myParentPath+this.GetRelPath()+"/alarm_table/alarm/"+this.TableAlarm[i].id.ToString() + "/clear_delay\"/>");
							html.Append("<input type=\"text\" name=\"value\" size=\"3\" value=\"" + this.TableAlarm[i].delay_clear.ToString() + "\"/>");
							html.Append("<input type=\"submit\" value=\""+ModifyTranslated+"\"/>");
							html.Append("</div></form>");
							html.Append("</th>");
						}
					}
					else {
						// The read-only severity shows the translated type name with the level in
						// parentheses, for example "major (3)".
						html.Append("<th "+cellcolor+">" + CStr.Translate(SomeEnum.severity_typeToString(this.TableAlarm[i].SeverityType), lang) + " (" + this.TableAlarm[i].SeverityLevel.ToString() + ")</th>");
						if (this.shortname == "dc") {
							html.Append("<th "+cellcolor+">" + this.TableAlarm[i].relay_number.ToString() + "</th>");
						}
					}
					
					// Is Set shows the text of the is_on boolean passed through translation.
					if (!ConfigMode)
						html.Append("<th "+cellcolor+">" + CStr.Translate(this.TableAlarm[i].is_on.ToString(),lang) + "</th>");					
					
					html.Append("</tr>");
				}
			}
			
			html.Append("</table>");
			return;
		}
		
		/// <summary>
		/// Lists every alarm, active or not, with its id, translated name and _help text, which is
		/// inserted as it is, without translation. An empty alarm list yields only the translated
		/// message.
		/// </summary>
		public void AppendHtml_MyAlarmsManual(ref StringBuilder html, string lang) {
			
			
			if (this.TableAlarm.Count == 0) {
				html.Append(CStr.Translate("No alarm to display",lang));
				return;
			}
			
			html.Append("<table class=\"centered-table\" summary=\"alarm table\">");
			
			// title
			html.Append("<tr>");
			html.Append("<th class=\"line_title\">" + CStr.Translate("ID",lang) + "</th>");
			html.Append("<th class=\"line_title\">" + CStr.Translate("Name",lang) + "</th>");
			html.Append("<th class=\"line_title\">" + CStr.Translate("Description",lang) + "</th>");
			html.Append("</tr>");
			
			string ModifyTranslated = CStr.Translate("Modify", lang);
			
			for (int i = 0; i < this.TableAlarm.Count; i++) {
				string cellcolor = "class=\"cell_center\"";
				
				html.Append("<tr>");
				html.Append("<th "+cellcolor+">" + this.TableAlarm[i].id + "</th>");
				html.Append("<th "+cellcolor+">" + CStr.Translate(this.TableAlarm[i].name, lang) + "</th>");
				
				html.Append("<th "+cellcolor+">" + this.TableAlarm[i]._help +"</th>");
				html.Append("</tr>");
			}
			
			html.Append("</table>");
			return;
		}
		#endregion
		
	}
}
