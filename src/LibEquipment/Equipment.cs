#region Using Directives

using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

using Minenor.LibCanOpen;
using Minenor.LibWeb;
using Minenor.LibElements;

using nsoftware.IPWorksSSNMP;

using Int32 = System.Int32;

#endregion


namespace Minenor.LibEquipment
{
    public abstract partial class Equipment
    {
        #region Variables
        #region Variables_General
        #region Variables_Mother

        public MinenorMonitoringGlobals minenorMonitoringGlobals;

        #endregion
        #region Variables_Childs

        public List<Equipment> ListOfSubEquipment
        {
            get { return _ListOfSubEquipment; }
            set { _ListOfSubEquipment = value; }
        }
        
        public Dictionary <uint, SensorsAndActuators> dicoOfSensorsAndActuators = 
            new Dictionary<uint,SensorsAndActuators>();
        #endregion
        #region Variables_Relation
        public Equipment myParent;
        #endregion
        #region Variables_Identification

       
        #endregion
        #region Variables_Description

        /// <summary>
        /// Both arrays have one entry per user id from 1 to 5, at index id-1. By default every user
        /// can read and no user can write.
        /// </summary>
        public bool[] AllowedReadUsers = new bool[] { true, true, true, true, true };
        public bool[] AllowedWriteUsers = new bool[5];
        #endregion
        #region Variables_Tables
        #region Variables_Tables_Event
        /// <summary>
        /// Table of events messages. When the table is longer than its maximal length, the oldest messages are removed
        /// </summary>
        /// 
        public string TrapTargetIPs = "inherit";

        public bool EquipmentSendTrapsAndXML = true;



        public string PostTargetURLPrimary = "inherit";
        public string PostLoginPrimary = "";
        public string PostPasswordPrimary = "";
        public string PostTargetURLSecondary = "inherit";
        public string PostLoginSecondary = "";
        public string PostPasswordSecondary = "";

        public uint TableEventMaxLength = 100;
        #endregion
        #endregion
        #endregion
        #region Variables_SpecialFunctions
        #region Variables_SpecialFunctions_Can

        public CanOpenNode myCanOpen
        {
            get { return _myElementCanOpen; }
            set { _myElementCanOpen = value; }
        }

        #endregion
        #region Variables_SpecialFunctions_SNMP
        public bool Present = true;
        public string SNMP_relOID = "";
        public string mySNMP_name = "undefined";
        #endregion
        #endregion
        #region Variables_DisplayPixel
        public string shortname = "none";
        #endregion
        #endregion
        #region Functions
        #region Functions_StandardConfig

        public void AddStandardEquipmentConfig()
        {
            new ElementConfig(
                TableConfig,

                521,
                "Read Access User Numbers",
                "Allowed Users",
                "",
                SomeEnum.Unit.None,
                delegate
                {
                    return GetNumbers(AllowedReadUsers);
                },
                delegate(string value)
                {
                    SetNumbers(value, ref AllowedReadUsers);
                    return SomeEnum.SetValueCode.OK;
                },
                "The list of the user numbers which have read access to this equipment. The user numbers are coma separated. The accepted user id are 1,2,3,4 and 5. Ex: 1,3,4",
                "(" + GetNumbers(AllowedReadUsers) + ")"
            );

            new ElementConfig(
                TableConfig,

                522,
                "Write Access User Numbers",
                "Allowed Users",
                "",
                SomeEnum.Unit.None,
                delegate
                {
                    return GetNumbers(AllowedWriteUsers);
                },
                delegate(string value)
                {
                    SetNumbers(value, ref AllowedWriteUsers);
                    return SomeEnum.SetValueCode.OK;
                },
                "The list of the user numbers which have write access to this equipment. This means that these users can modify the configuration element, the alarm settings and use the control elements. The user numbers are coma separated.  The accepted user ids are 1,2,3,4 and 5. Ex: 1,3,4",
                "(" + GetNumbers(AllowedWriteUsers) + ")"
            );

            new ElementConfig(
                TableConfig,

                601,
                "Event Table Length",
                "Event",
                "",
                SomeEnum.Unit.None,
                delegate
                {
                    return TableEventMaxLength.ToString();
                },
                delegate(string value)
                {
                    SomeFunctions.TryParseAndWriteUInt(value, ref TableEventMaxLength, 10, 4000);
                    return SomeEnum.SetValueCode.OK;
                },
                "The maximum length of the table. The value must be comprised between 10 and 4000",
                SomeFunctions.Range(10, 4000, TableEventMaxLength)
            );

            new ElementConfig(
                TableConfig,

                611,
                "SNMP Trap Targets IP",
                "Event",
                "",
                SomeEnum.Unit.None,
                delegate
                {
                    return TrapTargetIPs;
                },
                delegate(string value)
                {
                    //Check if the IP are correct.

                    String[] thestrings = value.Split(',');

                    bool all_IP_are_correct = true;
                    if (value != "inherit")
                    {
                        for (int i = 0; i < thestrings.Length; i++)
                        {
                            if (!SomeFunctions.CheckIP(thestrings[i]))
                            {
                                all_IP_are_correct = false;
                            }
                        }
                    }

                    if (all_IP_are_correct || value == "inherit")
                    {
                        TrapTargetIPs = value;

                        return SomeEnum.SetValueCode.OK;
                    }
                    else
                    {
                        return SomeEnum.SetValueCode.BAD_ARGUMENT;
                    }
                },
                "One or multiple target IP to send traps, coma separated. Ex: 203.0.113.1, 203.0.113.45",
                "192.168.45.1"
            );

            new ElementConfig(
                TableConfig,

                612,
                "Minimal Event Severity For Traps",
                "Event",
                "",
                SomeEnum.Unit.None,
                delegate
                {
                    return SomeEnum.severity_typeToString(MinimalSeverityForTraps);
                },
                delegate(string value)
                {
                    MinimalSeverityForTraps = SomeEnum.ParseSeverityType(value);
                    return SomeEnum.SetValueCode.OK;
                },
                SomeEnum.EC_Type.sev_type,
                "This is the minimal severity of the event to send a SNMP trap",
                "(" + SomeEnum.severity_typeToString(MinimalSeverityForTraps) + ")"
            );
            new ElementConfig(
                TableConfig,

                651,
                "XML Events Primary Post URL",
                "Event",
                "",
                SomeEnum.Unit.None,
                delegate
                {
                    return PostTargetURLPrimary;
                },
                delegate(string value)
                {
                    if ((System.Uri.IsWellFormedUriString(value, UriKind.Absolute)) || (value == "") || (value == "inherit"))
                    {
                        PostTargetURLPrimary = value;
                    }
                    return SomeEnum.SetValueCode.OK;
                },
                "This is the first URL at which the events related to this equipment must be posted. The XML ETSI standard is used in the posted data content.",
                ""
            );
            new ElementConfig(
                TableConfig,

                652,
                "XML Events Primary Post Login",
                "Event",
                "",
                SomeEnum.Unit.None,
                delegate
                {
                    return PostLoginPrimary;
                },
                delegate(string value)
                {
                    PostLoginPrimary = value;

                    return SomeEnum.SetValueCode.OK;
                },
                "The login which must be used when posting events to the primary server",
                ""
            );
            new ElementConfig(
                TableConfig,

                653,
                "XML Events Primary Post Password",
                "Event",
                "",
                SomeEnum.Unit.None,
                delegate
                {
                    return PostPasswordPrimary;
                },
                delegate(string value)
                {
                    PostPasswordPrimary = value;

                    return SomeEnum.SetValueCode.OK;
                },
                "The password which must be used when posting events to the primary server",
                ""
            );

            new ElementConfig(
                TableConfig,

                661,
                "XML Events Secondary Post URL",
                "Event",
                "",
                SomeEnum.Unit.None,
                delegate
                {
                    return PostTargetURLSecondary;
                },
                delegate(string value)
                {
                    if ((System.Uri.IsWellFormedUriString(value, UriKind.Absolute)) || (value == "") || (value == "inherit"))
                    {
                        PostTargetURLSecondary = value;
                    }
                    return SomeEnum.SetValueCode.OK;
                },
                "This is the second URL at which the events related to this equipment must be posted. The XML ETSI standard is used in the posted data content. This allows having redundancy with the management server.",
                ""
            );
            new ElementConfig(
                TableConfig,

                662,
                "XML Events Secondary Post Login",
                "Event",
                "",
                SomeEnum.Unit.None,
                delegate
                {
                    return PostLoginSecondary;
                },
                delegate(string value)
                {
                    PostLoginSecondary = value;

                    return SomeEnum.SetValueCode.OK;
                },
                "The login which must be used when posting events to the secondary server",
                ""
            );
            new ElementConfig(
                TableConfig,

                663,
                "XML Events Secondary Post Password",
                "Event",
                "",
                SomeEnum.Unit.None,
                delegate
                {
                    return PostPasswordSecondary;
                },
                delegate(string value)
                {
                    PostPasswordSecondary = value;

                    return SomeEnum.SetValueCode.OK;
                },
                "The password which must be used when posting events to the secondary server",
                ""
            );


            new ElementConfig(
                TableConfig,

                901,
                "Number Of PLC Data",
                "PLC",
                "",
                SomeEnum.Unit.None,
                delegate
                {

                    return PLC_Data_num.ToString();
                },
                delegate(string value)
                {

                    if (SomeFunctions.TryParseAndWriteUInt(value, ref PLC_Data_num, 0, 20))
                    {
                        for (int i = 1; i <= PLC_Data_num; i++)
                        {
                            AddStandardEquipmentPLCDataWithConfig(i);
                        }
                    }

                    return SomeEnum.SetValueCode.OK;
                },
                "The number of PLC data. Every equipment can manage up to 20 user programmable data. Data elements are automatically added in the data table. Configuration parameters are added to set the PLC Data Name and the PLC Data Mathematical calculation. In order to use these functionalities, you need a license with the 'PLC' module",
                "(0)",
                SomeEnum.LicOptions.Plc
            );



            new ElementConfig(
                TableConfig,

                902,
                "Number Of PLC Alarm",
                "PLC",
                "",
                SomeEnum.Unit.None,
                delegate
                {
                    return PLC_Alarm_num.ToString();
                },
                delegate(string value)
                {

                    if (SomeFunctions.TryParseAndWriteUInt(value, ref PLC_Alarm_num, 0, 20))
                    {
                        for (int i = 1; i <= PLC_Alarm_num; i++)
                        {
                            AddStandardEquipmentPLCAlarmWithConfig(i);


                        }
                    }

                    return SomeEnum.SetValueCode.OK;
                },
                "The number of PLC alarm. Every equipment can manage up to 20 user programmable alarms. Alarm elements are automatically added in the alarm table. The alarm parameters are added to set the PLC Alarm Name and the PLC Alarm Boolean condition. In order to use these functionalities, you need a licence with the 'PLC' module",
                "(0)",
                SomeEnum.LicOptions.Plc
            );

        }

        #endregion
        #region Functions_EquipmentCommunication

        /// <summary>
        /// Array index i stands for user number i+1. For example, { true, false, true, true, false
        /// } gives "1,3,4", and an all-false array gives "".
        /// </summary>
        public string GetNumbers(bool[] thebools)
        {
            string res = "";
            bool first = true;
            for (int i = 0; i < thebools.Length; i++)
            {
                if (thebools[i] == true)
                {
                    if (!first)
                    {
                        res += ",";
                    }
                    res += (i + 1).ToString();
                    first = false;
                }
            }
            return res;
        }
        /// <summary>
        /// Every flag is cleared first, and then each listed user number from 1 to the array length
        /// sets its flag. Entries that cannot be parsed, or that are out of range, are skipped.
        /// Parse failures are logged. Duplicates are harmless. For example, "1, 4" sets indexes 0
        /// and 3. An empty value returns before anything is cleared, so it leaves the current flags
        /// unchanged.
        /// </summary>
        public void SetNumbers(string value, ref bool[] thebools)
        {
            if (value == "")
            {
                return;
            }
            String[] thestrings = value.Split(',');

            for (int i = 0; i < thebools.Length; i++)
            {
                thebools[i] = false;
            }

            for (int i = 0; i < thestrings.Length; i++)
            {
                int thevalue = -1;

                try
                {
                    thevalue = int.Parse(thestrings[i], MinenorStaticVars.theNumberFormat);
                }
                catch (Exception err)
                {
                    minenorMonitoringGlobals.debug.AddToList_Exceptions(err);
                }
                if (thevalue >= 1 && thevalue <= thebools.Length)
                {
                    //Set the users to true;
                    thebools[thevalue - 1] = true;
                }
            }
        }
        #endregion
        #region Functions_Events
        /// <summary>
        /// Try to lock the table and to add an event to the table
        /// At the same time, try to decide if the event must be send b yt rap and xml
        /// </summary>
        public void AddEvent(ElementEvent newevent)
        {
            //First add the event to the table
            lock ((_TableEvent))
            {
                TableEvent.Add(newevent);
                while (TableEvent.Count > TableEventMaxLength && TableEvent.Count > 0)
                {
                    TableEvent.RemoveAt(0);
                }
            }

            //Decide if a trap need to be send
            int eventSeverityType = (int)(newevent.theEventSeverityType);
            int minimalSeverity = (int)(MinimalSeverityForTraps);
            if (eventSeverityType >= minimalSeverity && EquipmentSendTrapsAndXML == true) //NONE IS THE ALWAYS DISABLE.
            {
                SendEventTrap(newevent);
            }

            //Init the posting structure

            if (EquipmentSendTrapsAndXML == true)
            {
                NewEventsToPostToPrimary = true;
                NewEventsToPostToSecondary = true;
            }
        }
        #endregion
        #region Functions_PostingEvents
        /// <summary>
        /// This wraps elem in a bare node for each ancestor, up to the root equipment, and returns
        /// the outermost node. For a chain A → B → this, the result is A containing B containing
        /// elem.
        /// </summary>
        protected XmlElement AddParentNodes(XmlElement elem, XmlDocument xmldoc)
        {
 
        
            if (myParent == null)
            {
                return elem;
            }
            else
            {

                XmlElement parentElement = myParent.GetXMLStandardNode("", xmldoc, 0, false, false, false, false,
                                            false, false, false, false, 0, 0, false, false);

                parentElement.AppendChild(elem);
                return (myParent.AddParentNodes(parentElement, xmldoc));

            }

        }
        /// <summary>
        /// The writer is flushed before the stream is read, and the position is reset to 0. Without
        /// these steps the buffered output would be missing, or the read would start at the end of
        /// the stream.
        /// </summary>
        public byte[] ConvertXmlDocumentToByte(XmlDocument adoc)
        {

            // read the text we wrote into memory stream from the beginning
            System.IO.MemoryStream mystream = new System.IO.MemoryStream();
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(mystream, Encoding.UTF8);

            xmlWriter.Formatting = Formatting.Indented;


            // write the entire XmlDocument object to writer
            adoc.WriteTo(xmlWriter);
            // write out data and flush writer's buffer
            // so all the data is written to memory stream
            xmlWriter.Flush();
            
            mystream.Position = 0;
            byte[] thedata = new byte[mystream.Length];
            System.IO.BinaryReader b = new System.IO.BinaryReader(mystream);

            b.Read(thedata, 0, thedata.Length);


            return thedata;
        }
        public void PostNewEvents()
        {
            try
            {
                if (NewEventsToPostToPrimary &&
                        (PostTargetURLPrimary_Mod != "") &&
                        (PostServerPrimaryStatus != SomeEnum.PostStatus.idle))
                {


                    //Create the xml document
                    XmlDocument xmldoc = new XmlDocument();
                    XmlElement eventXml = GetXMLStandardNode("", xmldoc, 0, false, false, true, false,
                        false, false, false, false, 1, 0, false, false);
                    XmlElement allElement = AddParentNodes(eventXml, xmldoc);
                    xmldoc.AppendChild(allElement);
                    // The id of the newest event is captured here. The completion callback then
                    // marks everything up to and including this id as posted to the primary.
                    PostPrimaryUpToId = TableEvent[TableEvent.Count - 1].id;
                    PostServerPrimaryStatus = SomeEnum.PostStatus.busy;
                    String secondaryServerWhenFailure = null;
                    // When secondary posting is set to happen only on primary failure, the
                    // secondary URL goes along with the primary request as its fallback. The
                    // separate secondary block below is then skipped.
                    if (minenorMonitoringGlobals.XMLEventsSecondaryPostOnlyIfPrimaryFailure == true)
                    {
                        secondaryServerWhenFailure = PostTargetURLSecondary_Mod;
                    }

                    minenorMonitoringGlobals.postClient.AskToPost(
                        new PostInfo(
                            PostTargetURLPrimary_Mod,
                            PostLoginPrimary_Mod,
                            PostPasswordPrimary_Mod,

                            ConvertXmlDocumentToByte(xmldoc),
                            minenorMonitoringGlobals.PostTimeout,
                            delegate(SomeEnum.PostStatus value)
                            {

                                // This callback runs when the post attempt ends, and it may run
                                // after more events have been added. Only events up to the id
                                // captured before posting are marked as delivered.
                                // NewEventsToPostToPrimary is cleared only when that walk reaches
                                // the end of the table, so events added in the meantime still
                                // count as pending.
                                PostServerPrimaryStatus = value;
                                if (value == SomeEnum.PostStatus.ok)
                                {
                                    int i = 0;
                                    lock ((_TableEvent))
                                    {
                                        for (i = 0; 
                                            ((i < TableEvent.Count) &&
                                            (TableEvent[i].id <= PostPrimaryUpToId)); i++)
                                        {
                                            TableEvent[i].mustBePostedToPrimary = false;
                                        }
                                    }
                                    if (i == TableEvent.Count)
                                    {
                                        NewEventsToPostToPrimary = false;
                                    }
                                }

                            },
                           secondaryServerWhenFailure,
                           PostLoginSecondary_Mod,
                           PostPasswordSecondary_Mod,
                           minenorMonitoringGlobals.PostTimeout
                        )
                    );

                }
                if (NewEventsToPostToSecondary &&
                        (PostTargetURLSecondary_Mod != "") &&
                        (minenorMonitoringGlobals.XMLEventsSecondaryPostOnlyIfPrimaryFailure == false) &&
                        (PostServerSecondaryStatus != SomeEnum.PostStatus.idle))
                {
                    //Create the xml document
                    XmlDocument xmldoc = new XmlDocument();
                    XmlElement eventXml = GetXMLStandardNode("", xmldoc, 0, false, false, true, false,
                        false, false, false, false, 2, 0, false, false);
                    XmlElement allElement = AddParentNodes(eventXml, xmldoc);
                    xmldoc.AppendChild(allElement);

                    // This plays the same role as PostPrimaryUpToId for the secondary server. Its
                    // callback clears NewEventsToPostToSecondary only if no newer event is left in
                    // the table.
                    PostSecondaryUpToId = TableEvent[TableEvent.Count - 1].id;
                    PostServerSecondaryStatus = SomeEnum.PostStatus.busy;
                    minenorMonitoringGlobals.postClient.AskToPost(
                        new PostInfo(
                            PostTargetURLSecondary_Mod,
                            PostLoginSecondary_Mod,
                            PostPasswordSecondary_Mod,

                            ConvertXmlDocumentToByte(xmldoc),
                            minenorMonitoringGlobals.PostTimeout,
                            delegate(SomeEnum.PostStatus value)
                            {
                                // The walk stops at the first event whose id is above
                                // PostSecondaryUpToId. This relies on ids rising along the table,
                                // which GetUniqueEventID and the append order in AddEvent provide.
                                PostServerSecondaryStatus = value;
                                if (value == SomeEnum.PostStatus.ok)
                                {
                                    int i = 0;
                                    lock ((_TableEvent))
                                    {
                                        for (
                                            i = 0; (
                                                (i < TableEvent.Count) && 
                                                (TableEvent[i].id <= PostSecondaryUpToId));
                                            i++)
                                        {
                                            TableEvent[i].mustBePostedToSecondary = false;
                                        }
                                    }
                                    if (i == TableEvent.Count)
                                    {
                                        NewEventsToPostToSecondary = false;
                                    }
                                }
                            }
                        )
                    );
                }
            }
                        
            catch (Exception err)
            {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(err);

                

            }
        }

        private void SendEventTrap(ElementEvent anEvent)
        {
            List<SNMPObject> objlist = new List<SNMPObject>();

            //Object for the trap
            SNMPObject obj;


            obj = new SNMPObject();
            obj.Oid = "1.3.6.1.4.1.26854.3.2.1." + SNMP_relOID + "12.2.1.1" ;
            obj.Value = anEvent.id.ToString();
            obj.ObjectType = nsoftware.IPWorksSSNMP.SNMPObjectTypes.otOctetString;
            objlist.Add(obj);

            obj = new SNMPObject();
            obj.Oid = "1.3.6.1.4.1.26854.3.2.1." + SNMP_relOID + "12.2.1.2";
            obj.Value = anEvent.Name;
            obj.ObjectType = nsoftware.IPWorksSSNMP.SNMPObjectTypes.otOctetString;
            objlist.Add(obj);

            obj = new SNMPObject();
            obj.Oid = "1.3.6.1.4.1.26854.3.2.1." + SNMP_relOID + "12.2.1.3";
            obj.Value = anEvent.time.ToString("s");
            obj.ObjectType = nsoftware.IPWorksSSNMP.SNMPObjectTypes.otOctetString;
            objlist.Add(obj);

            obj = new SNMPObject();
            obj.Oid = "1.3.6.1.4.1.26854.3.2.1." + SNMP_relOID + "12.2.1.4";
            obj.Value = SomeEnum.severity_typeToString(anEvent.theEventSeverityType);
            obj.ObjectType = nsoftware.IPWorksSSNMP.SNMPObjectTypes.otOctetString;
            objlist.Add(obj);

            obj = new SNMPObject();
            obj.Oid = "1.3.6.1.4.1.26854.3.2.1." + SNMP_relOID + "12.2.1.5";
            obj.Value = anEvent.theEventSeverityLevel.ToString();
            obj.ObjectType = nsoftware.IPWorksSSNMP.SNMPObjectTypes.otOctetString;
            objlist.Add(obj);
      
            obj = new SNMPObject();
            obj.Oid = "1.3.6.1.4.1.26854.3.2.1." + SNMP_relOID + "11.3.0";
            obj.Value = GetSNMPAlarmBitVector();
            obj.ObjectType = nsoftware.IPWorksSSNMP.SNMPObjectTypes.otOctetString;
            objlist.Add(obj);




            // The trap OID uses the same relative prefix as the objects above. Targets come from
            // TrapTargetIPs_Mod, not from the raw TrapTargetIPs setting.
            minenorMonitoringGlobals.snmp.SendAlarmTrap( SNMP_relOID + "18.0.1",
                objlist, TrapTargetIPs_Mod);

        }





        #endregion
        #region Functions_Table
        public List<ElementData> TableData
        {
            get { return _TableData; }
            set { _TableData = value; }
        }
        /// <summary>
        /// This returns a new sorted list of ids on each call. Changing the list does not touch
        /// TableData.
        /// </summary>
        public List<int> TableDataListIDs
        {
            get
            {
                List<int> result = new List<int>();

                for (int i = 0; i < TableData.Count; i++)
                {
                    result.Add(TableData[i].id);
                }
                result.Sort();
                return result;
            }
        }
       
       
        public List<ElementConfig> TableConfig
        {
            get { return _TableConfig; }
            set { _TableConfig = value; }
        }
        public List<int> TableConfigListIDs
        {
            get
            {
                List<int> result = new List<int>();

                for (int i = 0; i < TableConfig.Count; i++)
                {
                    result.Add(TableConfig[i].id);
                }
                result.Sort();
                return result;
            }
        }
       
        
        public List<ElementControl> TableControl
        {
            get { return _TableControl; }
            set { _TableControl = value; }
        }
        public List<int> TableControlListIDs
        {
            get
            {
                List<int> result = new List<int>();

                for (int i = 0; i < TableControl.Count; i++)
                {
                    result.Add(TableControl[i].id);
                }
                result.Sort();
                return result;
            }
        }
        #endregion
        #region Functions_Init

        public Equipment(MinenorMonitoringGlobals _minenorMonitoringGlobals, Equipment _myParent,
            string aDisplayName, string aTagName, uint anid, int aMyLevel,
            string aSNMP_relOID, string ParentPath, string ParentXPath, string _shortname)
        {


            minenorMonitoringGlobals = _minenorMonitoringGlobals;


            myParent = _myParent;


            DisplayName = aDisplayName;

            TagName = aTagName;
            myLevel = aMyLevel;
            id = anid;



            shortname = _shortname;

            SNMP_relOID = aSNMP_relOID;



            myParentPath = ParentPath;
            myParentXPath = ParentXPath;



            // The shared data records are assigned before the Init calls that follow.
            elementDataRecords = minenorMonitoringGlobals.elementDataRecords;


            InitTableDescription();
            InitTableAlarm();

            InitTableData();
            InitTableConfig();

            InitTableControl();




            // Setting this flag marks the global structure as changed whenever an equipment is
            // created.
            minenorMonitoringGlobals.StructureNeedRefresh = true;
        }
        #endregion
        #region Functions_Tools
        /// <summary>
        /// This rebuilds the dictionary from the direct children only. A child is included only
        /// when its runtime type is exactly T, so subclasses of T are left out. If two children
        /// share an id, Add throws and the exception is swallowed, which keeps the first one.
        /// </summary>
        public void UpdateDicoOfType<T>(ref Dictionary<uint, T> dicoToUpdate)
        {
            dicoToUpdate = new Dictionary<uint, T>();

            foreach (Equipment device in ListOfSubEquipment)
            {
                try
                {
                    if (device.GetType() == typeof(T))
                    {
                        dicoToUpdate.Add(device.id, (T)(object)device);
                    }
                }
                catch (Exception err)
                {
                    GC.KeepAlive(err);
                }

            }
        }
        /// <summary>
        /// aList is kept sorted newest first and holds at most maxsize entries, and the same list
        /// is shared across the whole sub-equipment tree. The first sort sets up that order, so the
        /// last entry is the oldest one and can be compared against.
        /// </summary>
        public void GetLastEvents(ref List<Equipment_ElementEvent> aList, int maxsize)
        {
            aList.Sort(
                delegate(Equipment_ElementEvent EE1, Equipment_ElementEvent EE2)
                {
                    return EE2.elementEvent.time.CompareTo(EE1.elementEvent.time);
                }
            );
            lock ((_TableEvent))
            {
            foreach (ElementEvent evt in TableEvent)
            {               
                if (aList.Count < maxsize)
                {
                    aList.Add(new Equipment_ElementEvent(this, evt));
                }
                else if (aList[aList.Count-1].elementEvent.time < evt.time)
                {
                    aList[aList.Count-1] = new Equipment_ElementEvent(this, evt);
                }
                aList.Sort(
                    delegate(Equipment_ElementEvent EE1, Equipment_ElementEvent EE2)
                    {
                        return EE2.elementEvent.time.CompareTo(EE1.elementEvent.time);
                    }
                );
            }
            }
            foreach (Equipment reg in ListOfSubEquipment)
            {
                reg.GetLastEvents(ref aList, maxsize);
            }
        }
        /// <summary>
        /// The post flags are reset inside the same lock as the clear, so a cleared table is never
        /// left marked as still having events to post.
        /// </summary>
        public void ClearMyEvents()
        {
            lock ((_TableEvent))
            {
                _TableEvent.Clear();
                NewEventsToPostToPrimary = false;
                NewEventsToPostToSecondary = false;
            }
        }
        /// <summary>
        /// The equipment's own events are cleared first, and then each subtree is cleared depth
        /// first.
        /// </summary>
        public void ClearMyEventsAndChildEvents()
        {
            ClearMyEvents();
            for (int i = 0; i < ListOfSubEquipment.Count; i++)
			{
			    ListOfSubEquipment[i].ClearMyEventsAndChildEvents();
			}
        }


        
        public void DecideOfAlarmState(bool condition, ElementAlarm anAlarm)
        {
            // An alarm whose severity is disabled always takes the clear path, even when the
            // condition is true.
            if (condition == true && anAlarm.SeverityType != SomeEnum.severity_type.disabled)
            {
                SetAlarm(anAlarm);               
            }
            else
            {
                ClearAlarm(anAlarm);
            }

        }
        /// <summary>
        /// This is a debounce. The alarm turns on only after delay_set_counter has reached
        /// delay_set. With delay_set = 3, consecutive true conditions leave the counter at 1, 2 and
        /// 3, and the fourth call sets the alarm. With delay_set = 0 the first call sets it.
        /// Resetting delay_clear_counter on every call means a single true reading restarts the
        /// clear countdown.
        /// </summary>
        public  void SetAlarm(ElementAlarm anAlarm)
        {
            //Decide if the alarm must become ON
            if (anAlarm.is_on == false && anAlarm.delay_set_counter >= anAlarm.delay_set)
            {
                anAlarm.delay_set_counter = 0;
                anAlarm.is_on = true;

                // A StopTime of tick 0 marks an alarm that is active and has not ended yet.
                // ClearAlarm later overwrites it with the clear time.
                anAlarm.StopTime = new DateTime(0);
                anAlarm.StartTime = DateTime.Now;

                AddEvent(new ElementEvent(GetUniqueEventID(), anAlarm, SomeEnum.EventType.Alarm_Set));
            }
            else if (anAlarm.is_on == false)
            {
                anAlarm.delay_set_counter++;
            }

            //Reinit the clear counter
            anAlarm.delay_clear_counter = 0;
        }
        /// <summary>
        /// This mirrors SetAlarm. The alarm clears only after delay_clear further calls while it is
        /// on, and every call resets delay_set_counter, so one false reading restarts the set
        /// countdown.
        /// </summary>
        public  void ClearAlarm(ElementAlarm anAlarm)
        {
            //Decide if the alarm must be cleared
            if (anAlarm.is_on == true && anAlarm.delay_clear_counter >= anAlarm.delay_clear)
            {
                anAlarm.delay_clear_counter = 0;
                anAlarm.is_on = false;
                anAlarm.StopTime = DateTime.Now;
                AddEvent(new ElementEvent(GetUniqueEventID(), anAlarm, SomeEnum.EventType.Alarm_Clear));
            }
            else if (anAlarm.is_on == true)
            {
                anAlarm.delay_clear_counter++;
            }

            //Reinit the set counter
            anAlarm.delay_set_counter = 0;
        }
        /// <summary>
        /// The target is written only when the value differs and the target is valid. A target
        /// marked invalid is never updated.
        /// </summary>
        public void CheckAndUpdateIfNecessary(float source, ODEnt_Float target)
        {
            if (target.value != source && target.valid == true)
            {
                target.value = source;
            }
        }
        public void CheckAndUpdateIfNecessary(int source, ODEnt_Int target)
        {
            if (target.value != source && target.valid == true)
            {
                target.value = source;
            }
        }
        public void CheckAndUpdateIfNecessary(uint source, ODEnt_UInt target)
        {
            if (target.value != source && target.valid == true)
            {
                target.value = source;
            }
        }
        public void CheckAndUpdateIfNecessary(bool source, ODEnt_Bool target)
        {
            if (target.value != source && target.valid == true)
            {
                target.value = source;
            }
        }
        /// <summary>
        /// Each new id is one more than the id of the last event in the table, starting at 1 when
        /// the table is empty. For example, ids 5, 6 and 7 give 8. After ClearMyEvents the
        /// numbering starts again at 1.
        /// </summary>
        public int GetUniqueEventID()
        {
            if (TableEvent.Count == 0)
            {
                return 1;
            }
            else
            {
                return TableEvent[TableEvent.Count - 1].id + 1;
            }
        }
        /// <summary>
        /// Each active alarm with relay number n, where 1 ≤ n ≤ number_of_relay and n ≤ 32, sets
        /// bit n-1. For example, active alarms on relays 1 and 3 give 0b101 = 5. The cap at 32
        /// keeps the shift within the width of a uint.
        /// </summary>
        public uint GetRelayVector(uint number_of_relay)
        {

            uint theVector = 0;

            foreach (ElementAlarm anAlarm in TableAlarm)
            {

                if ((anAlarm.is_on == true) && (anAlarm.relay_number > 0)
                    && (anAlarm.relay_number <= number_of_relay)
                    && anAlarm.relay_number <= 32)
                {
                    theVector |= (UInt32)(1) << (int)(anAlarm.relay_number - 1);
                }
            }
            return theVector;
        }
        /// <summary>
        /// For example, shortname "eq" and id 2 give "eq2_".
        /// </summary>
        public string GetRelShortName()
        {
            return shortname + id.ToString() + "_";
        }
        /// <summary>
        /// For example, TagName "rack" and id 3 give "/rack/3".
        /// </summary>
        public string GetRelPath()
        {
            return ("/" + TagName + "/" + id.ToString());

        }

        public string GetRelXPath()
        {
            return ("/" + TagName + "[@id=" + id.ToString() + "]");
        }
        public string GetAbolutePath()
        {
            return myParentPath + GetRelPath();
        }
        public string GetAboluteXPath()
        {
            return myParentXPath + GetRelXPath();
        }
        /// <summary>
        /// The underscore ending each relative short name keeps ids apart. For example, with
        /// shortname "eq" and id 1 the prefix is "eq1_", which "eq11_..." does not start with. The
        /// matched prefix is stripped before the search goes down into the children, and the first
        /// child whose prefix matches is followed.
        /// </summary>
        public Equipment GetSubEquipmentByShort(string ashort)
        {
            if (ashort == GetRelShortName())
            {
                return this;
            }
            else if (ashort.StartsWith(GetRelShortName()))
            {
                ashort = ashort.Remove(0, GetRelShortName().Length);
                for (int i = 0; i < ListOfSubEquipment.Count; i++)
                {
                    if (ashort.StartsWith(ListOfSubEquipment[i].GetRelShortName()))
                    {
                        return ListOfSubEquipment[i].GetSubEquipmentByShort(ashort);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// This builds the same "description_table" element that AddXML_DescriptionTable streams to
        /// a writer. The two should be kept in step.
        /// </summary>
        public XmlElement GetXML_DescriptionTable(XmlDocument xmldoc, bool help, bool getLicInfo)
        {

            XmlElement reg = xmldoc.CreateElement("", "description_table", "");
            for (int i = 0; i < TableDescription.Count; i++)
            {
                reg.AppendChild(TableDescription[i].getXML(xmldoc, help, getLicInfo, minenorMonitoringGlobals.myLicense));
            }
            return reg;
        }

        public void AddXML_DescriptionTable(XmlTextWriter xmlWriter, bool help, bool getLicInfo)
        {
            xmlWriter.WriteStartElement("description_table");
            for (int i = 0; i < TableDescription.Count; i++)
            {
                TableDescription[i].addXMLText(xmlWriter, help, getLicInfo, minenorMonitoringGlobals.myLicense);
            }
            xmlWriter.WriteEndElement();
        }

        #endregion
    








        #endregion
    }

}
