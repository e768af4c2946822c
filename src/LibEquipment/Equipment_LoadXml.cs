/*
 * Loads an equipment's descriptions, alarms, events, data records, configuration values and names
 * from XML, either by streaming an XmlReader or by walking an XmlNode tree. SetFromXMLReader opens
 * a reader at the equipment's XPath and hands it to setFromXMLReaderEquipmentLoop, which
 * dispatches each direct child table to its handler. It can recurse into matching sub-equipment on
 * the same shared reader. Each table is applied only when its boolean flag is set and
 * IsWriteAllowed accepts the auth id. The Load* wrappers choose the source file and which flags to
 * turn on, and the GetNum* helpers map XML ids to list positions.
 */
namespace Minenor.LibEquipment {
	using System;
	using System.Resources;
	using System.Windows.Forms;
	using System.Xml;
	using Minenor.LibElements;


	#region abstract class Equipment

	public abstract partial class Equipment {

		/// <summary>
		/// Streams the equipment element the reader is positioned on and applies each enabled table
		/// to this object's lists. It stops at this element's end tag, or at an unrecognised direct
		/// child when recursion is off. Sub-equipment calls reuse the same reader, so they return
		/// with it advanced past their own element.
		/// </summary>
		public void setFromXMLReaderEquipmentLoop(XmlReader xmlReader,
			bool description, bool alarm,
			bool events, bool configuration,
			bool data_record, bool recursive,
			int the_authid, bool logchangesallowed) {
			// The element name is captured before reading on, so the loop can recognise this
			// element's own end tag and return there.
			string name = xmlReader.Name;
			// Only direct children (one level below the equipment element) are dispatched; deeper
			// elements are read through inside the per-table subtree loops.
			int xmlDepthBeginning = xmlReader.Depth + 1;
			while (xmlReader.Read()) {
				if (xmlReader.NodeType == XmlNodeType.EndElement && xmlReader.Name == name) {
					return;
				}
				if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Depth == xmlDepthBeginning) {
					if (xmlReader.Name == "description_table") {
						// Flag and permission are both checked per table. When either fails, the
						// table is not applied, and its descendants are passed over by the outer
						// loop because their depth differs.
						if (description && IsWriteAllowed(the_authid)) {
							// Reading the subtree reader to its end also advances the shared outer
							// reader, so the outer loop resumes after this table.
							XmlReader descriptionReader = xmlReader.ReadSubtree();
							while (descriptionReader.Read()) {
								if (descriptionReader.NodeType == XmlNodeType.Element && descriptionReader.Name == "description") {
									string id = descriptionReader.GetAttribute("id");
									string aname = descriptionReader.GetAttribute("name");
									// Int32.Parse throws on a missing or non-numeric id. Ids with
									// no matching entry (GetNumDescription returns -1) are
									// ignored.
									int Iid = Int32.Parse(id);
									int iNum = GetNumDescription(Iid);
									if (iNum != -1) {
										if (TableDescription[iNum].set != null) {
											// ReadString consumes the element's text content,
											// which becomes the new description value.
											TableDescription[iNum].SetIfLicenceIsOk(descriptionReader.ReadString(), minenorMonitoringGlobals.myLicense);
										}
										// A missing name attribute or the literal text "null"
										// leaves the existing name unchanged.
										if (aname != null && aname != "null") {
											TableDescription[iNum].name = aname;
										}
									}
								}
							}
						}
					}
					else if (xmlReader.Name == "alarm_table") {
						if (alarm && IsWriteAllowed(the_authid)) {
							XmlReader alarmReader = xmlReader.ReadSubtree();
							while (alarmReader.Read()) {
								if (alarmReader.NodeType == XmlNodeType.Element && alarmReader.Name == "alarm") {
									string id = alarmReader.GetAttribute("id");
									int Iid = Int32.Parse(id);
									int iNum = GetNumAlarm(Iid);
									if (iNum != -1) {
										// Each alarm attribute is optional and is applied only
										// when present, so an element with just an id changes
										// nothing.
										string avalue = alarmReader.GetAttribute("severity_type");
										if (avalue != null) {
											TableAlarm[iNum].SetSeverityType(avalue);
										}
										avalue = alarmReader.GetAttribute("severity_level");
										if (avalue != null) {
											TableAlarm[iNum].SetSeverityLevel(avalue);
										}
										string argument = alarmReader.GetAttribute("relay_number");
										if (argument != null) {
											TableAlarm[iNum].SetRelayNumber(argument);
										}
										string adelay = alarmReader.GetAttribute("set_delay");
										if (adelay != null) {
											TableAlarm[iNum].Set_SetDelay(adelay);
										}
										string aclear_delay = alarmReader.GetAttribute("clear_delay");
										if (aclear_delay != null) {
											TableAlarm[iNum].Set_ClearDelay(aclear_delay);
										}
										string aname = alarmReader.GetAttribute("name");
										if (aname != null) {
											TableAlarm[iNum].name = aname;
										}
									}
								}
							}
						}
					}
					else if (xmlReader.Name == "event_table") {
						if (events && IsWriteAllowed(the_authid)) {
							XmlReader eventReader = xmlReader.ReadSubtree();
							while (eventReader.Read()) {
								if (eventReader.NodeType == XmlNodeType.Element && eventReader.Name == "event") {
									string id = eventReader.GetAttribute("id");
									string date_time = eventReader.GetAttribute("datetime");
									string finalStatus = eventReader.GetAttribute("severity_type");
									string finalValue = eventReader.GetAttribute("severity_level");
									// All four of id, datetime, severity_type and severity_level
									// must be present; otherwise the event is not added.
									if ((id != null) && (date_time != null) && (finalStatus != null) && (finalValue != null)) {
										uint tryUInt = 0;
										SomeFunctions.TryParseAndWriteUInt(id, ref tryUInt, 0, Int32.MaxValue);
										DateTime dt = DateTime.Parse(date_time);
										SomeEnum.severity_type statusParsed = SomeEnum.ParseSeverityType(finalStatus);
										int intValueParsed = SomeEnum.ParseSeverityLevel(finalValue);
										string type = eventReader.GetAttribute("type");
										string alarm_id = eventReader.GetAttribute("alarm_id");
										// Three shapes are handled. With type and alarm_id the
										// event is tied to an existing alarm and is dropped if
										// that alarm is not found. With no type it is a plain
										// event carrying its text. With a type but no alarm_id it
										// is a typed plain event. An alarm_id without a type falls
										// into the no-type case.
										if (type != null && alarm_id != null) {
											SomeEnum.EventType typeEnum = SomeEnum.StringToEventType(type);
											uint tryUIntaux = 0;
											SomeFunctions.TryParseAndWriteUInt(alarm_id, ref tryUIntaux, 0, UInt32.MaxValue);
											ElementAlarm eal = GetElementAlarmByID((int)tryUIntaux);
											if (eal != null) {
												TableEvent.Add(new ElementEvent((int)tryUInt, eal, typeEnum, dt));
											}
										}
										else if (type == null) {
											// Events are appended to TableEvent and never matched
											// against existing entries, so loading the same file
											// twice adds each event again.
											TableEvent.Add(new ElementEvent((int)tryUInt, eventReader.ReadString(), statusParsed, intValueParsed, dt));
										}
										else {
											SomeEnum.EventType typeEnum = SomeEnum.StringToEventType(type);
											TableEvent.Add(new ElementEvent((int)tryUInt, eventReader.ReadString(), statusParsed, intValueParsed, typeEnum, dt));
										}
									}
								}
							}
						}
					}
					else if (xmlReader.Name == "data_table") {
						// The data table is gated by the configuration flag, not data_record. It
						// updates only names and record_conf for existing data entries.
						if (configuration && IsWriteAllowed(the_authid)) {
							XmlReader dataTableReaderSubtree = xmlReader.ReadSubtree();
							while (dataTableReaderSubtree.Read()) {
								if (dataTableReaderSubtree.NodeType == XmlNodeType.Element && dataTableReaderSubtree.Name == "data") {
									string id = dataTableReaderSubtree.GetAttribute("id");
									string aname = dataTableReaderSubtree.GetAttribute("name");
									if (id != null) {
										int Iid = Int32.Parse(id);
										int Inum = GetNumData(Iid);
										if (Inum != -1) {
											// Only an empty string and the literal "null" leave
											// the data name unchanged.
											if (aname != "" && aname != "null") {
												TableData[Inum].name = aname;
											}
											string arecord_conf = dataTableReaderSubtree.GetAttribute("record_conf");
											if (arecord_conf != null) {
												TableData[Inum].UpdateRecordConf(arecord_conf);
											}
										}
									}
								}
							}
						}
					}
					else if (xmlReader.Name == "data_record_table") {
						if (data_record && IsWriteAllowed(the_authid)) {
							XmlReader dataRecordTableReaderSubtree = xmlReader.ReadSubtree();
							while (dataRecordTableReaderSubtree.Read()) {

								if (dataRecordTableReaderSubtree.NodeType == XmlNodeType.Element && dataRecordTableReaderSubtree.Name == "data_record") {
									string id = dataRecordTableReaderSubtree.GetAttribute("id");
									if (id != null) {
										int Iid = Int32.Parse(id);
										ElementData ed = GetElementDataByID(Iid);
										// The data record parses its own nested elements from a
										// further subtree reader. Entries without a record object
										// are not loaded.
										if (ed != null && ed.theElementDataRecord != null) {
											ed.theElementDataRecord.LoadFromXML(dataRecordTableReaderSubtree.ReadSubtree());
										}
									}
								}
							}
						}
					}
					else if (xmlReader.Name == "config_table") {
						if (configuration && IsWriteAllowed(the_authid)) {
							XmlReader configTableReaderSubtree = xmlReader.ReadSubtree();
							while (configTableReaderSubtree.Read()) {
								if (configTableReaderSubtree.NodeType == XmlNodeType.Element && configTableReaderSubtree.Name == "config") {
									string id = configTableReaderSubtree.GetAttribute("id");
									string aname = configTableReaderSubtree.GetAttribute("name");
									if (id != null) {
										int Iid = Int32.Parse(id);
										// Configuration ids are looked up through GetListIndexOf,
										// and only entries with a non-null set are written.
										int Inum = GetListIndexOf(Iid, TableConfig);
										if (Inum != -1 && TableConfig[Inum].set != null) {
											string avalue = configTableReaderSubtree.ReadString();
											// With logchangesallowed the setter that takes this
											// equipment is used, so the change can be logged
											// against it. Otherwise the plain licence-checked
											// setter is used.
											if (logchangesallowed) {
												TableConfig[Inum].SetIfLicenceIsOkAndLog(avalue, this, minenorMonitoringGlobals.myLicense);
											}
											else {
												TableConfig[Inum].SetIfLicenceIsOk(avalue, minenorMonitoringGlobals.myLicense);
											}
											if (aname != "" && aname != "null") {
												TableConfig[Inum].name = aname;
											}
										}
									}
								}
							}
						}
					}
					else if (xmlReader.Name == "control_table") {
						if (configuration && IsWriteAllowed(the_authid)) {
							XmlReader controlTableReaderSubtree = xmlReader.ReadSubtree();
							while (controlTableReaderSubtree.Read()) {
								if (controlTableReaderSubtree.NodeType == XmlNodeType.Element && controlTableReaderSubtree.Name == "control") {
									string id = controlTableReaderSubtree.GetAttribute("id");
									string aname = controlTableReaderSubtree.GetAttribute("name");
									if (id != null) {
										int Iid = Int32.Parse(id);
										int Inum = GetNumControl(Iid);
										if (Inum != -1) {
											if (aname != "" && aname != "null") {
												TableControl[Inum].name = aname;
											}
										}
									}
								}
							}
						}
					}
					else if (xmlReader.Name.EndsWith("_table")) {
						xmlReader.ReadSubtree();
					}
					else if (recursive == true) {
						// A child element is treated as sub-equipment only when its tag equals a
						// sub-equipment's TagName and its id attribute equals that item's id as
						// text. For example, id="7" matches id 7, but "07" does not.
						for (int i = 0; i < ListOfSubEquipment.Count; i++) {
							if (xmlReader.Name == ListOfSubEquipment[i].TagName) {
								string id = xmlReader.GetAttribute("id");
								if (id == ListOfSubEquipment[i].id.ToString()) {									
									ListOfSubEquipment[i].setFromXMLReaderEquipmentLoop(xmlReader,
										description, alarm,
										events, configuration,
										data_record, recursive,
										the_authid, logchangesallowed);
									// Setting i to Count stops the search after the first match,
									// so only one sub-equipment receives this element.
									i = ListOfSubEquipment.Count;
								}
							}
						}
					}
					else {
						// With recursion off, the first unrecognised direct child ends the whole
						// load, and later tables in this element are not read.
						return;
					}
				}
			}
		}

		/// <summary>
		/// Entry point for streaming loads. If GetXMLReaderAndGoToXpath returns null, it does
		/// nothing. Otherwise it runs the loop and closes the reader, also when the loop returned
		/// early.
		/// </summary>
		public void SetFromXMLReader(string XmlFile, string equipment_xpath,
			bool description, bool alarm,
			bool events, bool configuration,
			bool data_record, bool recursive,
			int the_authid, bool logchangesallowed) {
			XmlReader xmlReader = minenorMonitoringGlobals.GetXMLReaderAndGoToXpath(XmlFile, equipment_xpath);
			if (xmlReader == null) {
				return;
			}
			setFromXMLReaderEquipmentLoop(xmlReader,
				description, alarm,
				events, configuration,
				data_record, recursive,
				the_authid, logchangesallowed);
			xmlReader.Close();
			xmlReader = null;
		}

		/// <summary>
		/// Applies the same kinds of tables from an already-parsed node. The rules are stricter
		/// here: a description is written only when its stored name equals the XML name attribute,
		/// and an alarm needs both severity attributes. A data record needs a matching name as
		/// well. Data and control tables are not handled, and unknown children are passed over
		/// instead of ending the load.
		/// </summary>
		public void SetFromXMLNode(XmlNode aNode,
			bool description, bool alarm,
			bool events, bool configuration, bool data_record, bool recursive,
			int the_authid, bool logchangesallowed) {
			for (int i = 0; i < aNode.ChildNodes.Count; i++) {//1level: description, alarm, events...
				if (aNode.ChildNodes[i].Name == "description_table" && description != false && IsWriteAllowed(the_authid) == true) {
					for (int j = 0; j < aNode.ChildNodes[i].ChildNodes.Count; j++) {
						XmlNode xnj = aNode.ChildNodes[i].ChildNodes[j];
						if (xnj.Name == "description" && xnj.Attributes["id"] != null) {							
							int Iid = Int32.Parse(xnj.Attributes["id"].Value.ToString());
							int iNum = GetNumDescription(Iid);
							// The XML name works as a check on the entry rather than a new name;
							// names are never assigned in this method.
							if (iNum != -1 && TableDescription[iNum].name == xnj.Attributes["name"].Value.ToString() && TableDescription[iNum].set != null) {
								TableDescription[iNum].SetIfLicenceIsOk (xnj.InnerText, minenorMonitoringGlobals.myLicense);
							}
						}
					}
				}				
				else if (aNode.ChildNodes[i].Name == "alarm_table" && alarm != false && IsWriteAllowed(the_authid) == true) {
					for (int j = 0; j < aNode.ChildNodes[i].ChildNodes.Count; j++) {
						XmlNode xnj = aNode.ChildNodes[i].ChildNodes[j];
						if (xnj.Name == "alarm" && xnj.Attributes["id"] != null) {							
							int Iid = Int32.Parse(xnj.Attributes["id"].Value.ToString());
							int iNum = GetNumAlarm(Iid);
							if (iNum != -1) {								
								// Both severity attributes are read without null checks, unlike
								// the optional relay and delay attributes below.
								string avalue = xnj.Attributes["severity_type"].Value.ToString();
								TableAlarm[iNum].SetSeverityType(avalue);
								avalue = xnj.Attributes["severity_level"].Value.ToString();
								TableAlarm[iNum].SetSeverityLevel(avalue);
								if (xnj.Attributes["relay_number"] != null) {
									string argument = xnj.Attributes["relay_number"].Value.ToString();
									TableAlarm[iNum].SetRelayNumber(argument);
								}
								if (xnj.Attributes["set_delay"] != null)
									TableAlarm[iNum].Set_SetDelay(xnj.Attributes["set_delay"].Value.ToString());
								if (xnj.Attributes["clear_delay"] != null)
									TableAlarm[iNum].Set_ClearDelay(xnj.Attributes["clear_delay"].Value.ToString());
							}
						}
					}
 
				}
				else if (aNode.ChildNodes[i].Name == "event_table" && events != false && IsWriteAllowed(the_authid) == true) {
					for (int j = 0; j < aNode.ChildNodes[i].ChildNodes.Count; j++) {
						XmlNode xnj = aNode.ChildNodes[i].ChildNodes[j];
						if (xnj.Name == "event" && xnj.Attributes["id"] != null && xnj.Attributes["datetime"] != null && xnj.Attributes["severity_type"] != null && xnj.Attributes["severity_level"] != null) {							
							uint tryUInt = 0;
							SomeFunctions.TryParseAndWriteUInt(xnj.Attributes["id"].Value.ToString(), ref tryUInt, 0, Int32.MaxValue);
							DateTime dt = DateTime.Parse(xnj.Attributes["datetime"].Value.ToString());
							string stat = xnj.Attributes["severity_type"].Value.ToString();
							SomeEnum.severity_type psevType = SomeEnum.ParseSeverityType(stat);
							string value = xnj.Attributes["severity_level"].Value.ToString();
							int parsedseveritylevel = SomeEnum.ParseSeverityLevel(value);

							// Unlike the reader version, an event with a type but no alarm_id is
							// added as a plain event, and its type is ignored.
							if (xnj.Attributes["type"] != null && xnj.Attributes["alarm_id"] != null) {
								SomeEnum.EventType typeEnum = SomeEnum.StringToEventType(xnj.Attributes["type"].Value);
								uint tryUIntaux = 0;
								SomeFunctions.TryParseAndWriteUInt(xnj.Attributes["alarm_id"].Value, ref tryUIntaux, 0, UInt32.MaxValue);
								ElementAlarm eal = GetElementAlarmByID((int)tryUIntaux);
								if (eal != null) {
									TableEvent.Add(new ElementEvent((int)tryUInt, eal, typeEnum, dt));
								}
							}
							else {
								TableEvent.Add(new ElementEvent((int)tryUInt, xnj.InnerText, psevType, parsedseveritylevel, dt));
							}
						}
					}
				}
				else if (aNode.ChildNodes[i].Name == "data_record_table" && data_record != false && IsWriteAllowed(the_authid) == true) {
					for (int j = 0; j < aNode.ChildNodes[i].ChildNodes.Count; j++) {
						XmlNode xnj = aNode.ChildNodes[i].ChildNodes[j];
						if (xnj.Name == "data_record" && xnj.Attributes["id"] != null && xnj.Attributes["name"] != null) {							
							int Iid = Int32.Parse(xnj.Attributes["id"].Value.ToString());
							string xnjName = xnj.Attributes["name"].Value.ToString();
							ElementData ed = GetElementDataByID(Iid);
							if (ed != null && ed.theElementDataRecord != null && ed.name == xnjName) {
								ed.theElementDataRecord.LoadFromXML(xnj);
							}
						}
					}
				}
				else if (aNode.ChildNodes[i].Name == "config_table" && configuration != false && IsWriteAllowed(the_authid) == true) {
					for (int j = 0; j < aNode.ChildNodes[i].ChildNodes.Count; j++) {
						XmlNode xnj = aNode.ChildNodes[i].ChildNodes[j];
						if (xnj.Name == "config" && xnj.Attributes["id"] != null) {							
							int Iid = Int32.Parse(xnj.Attributes["id"].Value.ToString());
							int iNum = GetListIndexOf(Iid, TableConfig);
							if (iNum != -1 && TableConfig[iNum].set != null) {
								if (logchangesallowed) {
								TableConfig[iNum].SetIfLicenceIsOkAndLog(xnj.InnerText, this, minenorMonitoringGlobals.myLicense);
								}
								else {
									TableConfig[iNum].SetIfLicenceIsOk(xnj.InnerText, minenorMonitoringGlobals.myLicense);
								}
							}
						}
					}
				}
				else if (recursive == true) {
					for (int j = 0; j < ListOfSubEquipment.Count; j++) {
						if (aNode.ChildNodes[i].Name == ListOfSubEquipment[j].TagName &&
							aNode.ChildNodes[i].Attributes["id"].InnerText == ListOfSubEquipment[j].id.ToString()) {
							ListOfSubEquipment[j].SetFromXMLNode(aNode.ChildNodes[i],
								description, alarm,
								events, configuration, data_record, recursive,
								the_authid, logchangesallowed);
							j = ListOfSubEquipment.Count;//to exit the loop
						}
					}
				}
			}
		}
		/// <summary>
		/// The GetNum* helpers each return the list index of the first entry whose id matches, or
		/// -1 when there is none, including for an empty list. Callers must check for -1 before
		/// indexing.
		/// </summary>
		public int GetNumDescription(int id) {
			for (int i = 0; i < TableDescription.Count; i++) {
				if (TableDescription[i].id == id) {
					return i;
				}
			}
			return -1;
		}
		public int GetNumData(int id) {
			for (int i = 0; i < TableData.Count; i++) {
				if (TableData[i].id == id) {
					return i;
				}
			}
			return -1;
		}
		public int GetNumAlarm(int id) {
			for (int i = 0; i < TableAlarm.Count; i++) {
				if (TableAlarm[i].id == id) {
					return i;
				}
			}
			return -1;
		}
		public int GetNumConfig(int id) {
			for (int i = 0; i < TableConfig.Count; i++) {
				if (TableConfig[i].id == id) {
					return i;
				}
			}
			return -1;
		}
		public int GetNumControl(int id) {
			for (int i = 0; i < TableControl.Count; i++) {
				if (TableControl[i].id == id) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Reads the configuration file in two passes over the same XPath. The first applies only
		/// configuration, and the second only descriptions and alarms. Both pass auth id 0 with no
		/// recursion and no logging. Any exception, such as a failed Int32.Parse, is caught and
		/// recorded in the debug exception list.
		/// </summary>
		public void LoadMyXMLFileConfig() {
			try {
				string XmlFile = minenorMonitoringGlobals.GetXMLConfigurationFilePath();
				string equipment_xpath = GetAboluteXPath();
				int start_time = Environment.TickCount; // measure this		
				SetFromXMLReader(XmlFile, equipment_xpath, false, false, false, true, false, false,0,false);
				SetFromXMLReader(XmlFile, equipment_xpath, true, true, false, false, false, false, 0, false);
				// The elapsed tick count is computed and held by GC.KeepAlive; nothing else reads
				// it.
				int elapsed_time = Environment.TickCount - start_time;
				GC.KeepAlive(elapsed_time);
			}
			catch (Exception exce) {
				minenorMonitoringGlobals.debug.AddToList_Exceptions(exce);
			}
		}
		/// <summary>
		/// Passes the configuration file, this equipment's XPath and the min/max bounds to
		/// SetConfigRangeFromXMLReader. Exceptions are not caught here.
		/// </summary>
		public void LoadMyConfigFromXMLFileWithRange(int min, int max) {
			string XmlFile = minenorMonitoringGlobals.GetXMLConfigurationFilePath(); ;
			string equipment_xpath = GetAboluteXPath();
			SetConfigRangeFromXMLReader(XmlFile, equipment_xpath, min, max);
		}

		/// <summary>
		/// Loads only the event table from the user events file, so events found there are appended
		/// to TableEvent.
		/// </summary>
		public void LoadMyFileXMLEvents() {
			string XmlFile = minenorMonitoringGlobals.GetXMLDocEventsUserFilePath();
			string equipment_xpath = GetAboluteXPath();
			SetFromXMLReader(XmlFile, equipment_xpath, false, false, true, false, false, false, 0, false);			
		}

		/// <summary>
		/// Loads only data records from the user data-records file, timing the call the same way as
		/// LoadMyXMLFileConfig.
		/// </summary>
		public void LoadMyFileXMLDataRecords() {
			int start_time = Environment.TickCount; // measure this		
			string XmlFile = minenorMonitoringGlobals.GetXMLDocDataRecordsUserFilePath();
			string equipment_xpath = GetAboluteXPath();
			SetFromXMLReader(XmlFile, equipment_xpath, false, false, false, false, true, false, 0, false);
			int elapsed_time = Environment.TickCount - start_time;
			int elapsed_time2 = Environment.TickCount - start_time;
			GC.KeepAlive(elapsed_time);
			GC.KeepAlive(elapsed_time2);
		}

	}
	#endregion
}
