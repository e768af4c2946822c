/*
 * Models a remote power feeding system under an energy system. On each slow refresh it finds
 * up-converter racks from the CANopen central node table and creates one Up_Converter_System per
 * new rack. It removes at most one absent rack per pass and turns each rack's site relation table
 * into Remote_Site sub-equipment. It then merges the racks' site lists and failure counters into
 * its own fields and gives every remote site its power line count. The two typed dictionaries are
 * rebuilt from the sub-equipment list by ExecuteOnSubEquipmentListChanged. The alarm status
 * combines its own alarm table with the worst alarm among its sub-equipment.
 */
using System;
using System.Collections.Generic;

using Minenor.LibEquipment;
using Minenor.LibCanOpen;
using Minenor.LibElements;

using static Minenor.LibElements.SomeEnum;

namespace Minenor.LibEquipment
{
    public class Remote_Power_Feeding_System : Equipment
    {
        /// <summary>
        /// Parent energy system; the base constructor also takes its level and paths, and its SNMP
        /// relative OID extended with "24.1.".
        /// </summary>
        private EnergySystem myParentEnergySystem;

        // Sub Equipments

        public Dictionary<uint, Remote_Site> dicoRemoteSite;
        /// <summary>
        /// Up-converters are keyed by the rack id from RefreshDicoRackUP and remote sites by site
        /// id; UpdateDicoOfType fills both dictionaries.
        /// </summary>
        public Dictionary<uint, Up_Converter_System> dicoUpConverterSystem;

        // Control or attributes

        public List<uint> ListOfMonitoredSites;
        /// <summary>
        /// Replaced on each RefreshSlow by the sorted, de-duplicated union of every up-converter's
        /// powered site list.
        /// </summary>
        public List<uint> ListOfPoweredSiteId;
        /// <summary>
        /// Every distinct nonzero site id in any up-converter's relation table, in discovery order,
        /// rebuilt by RefreshRemoteSitesDico.
        /// </summary>
        public List<uint> ListOfAllSites;
        /// <summary>
        /// Union of the up-converters' problem lists, de-duplicated but not sorted.
        /// </summary>
        public List<uint> ListOfPoweredSiteIdWithPossibleFeedProblem;

        // counters

        public uint NumberOfUpConverterOK;
        /// <summary>
        /// Sums over all up-converters, recomputed from zero on each RefreshSlow.
        /// </summary>
        public uint NumberOfUpConverterFailure;
        public uint NumberOfSlotWithFailure;

        /// <summary>
        /// Free-text customer fields; they are read and written only through the Description table
        /// entries.
        /// </summary>
        private string customerDescription;
        private string customerReference;

        /// <summary>
        /// Set when an up-converter is added or removed; it makes RefreshSlow finish with
        /// RefreshSubElements(false).
        /// </summary>
        private bool needRefreshSub;

        public Remote_Power_Feeding_System(MinenorMonitoringGlobals _minenorMonitoringGlobals, EnergySystem _myParentEnergySystem)
            : base(_minenorMonitoringGlobals, _myParentEnergySystem, "Remote Power Feeding System", "remote_power_feeding_system", 1, _myParentEnergySystem.myLevel + 1,
                _myParentEnergySystem.SNMP_relOID + "24.1.", _myParentEnergySystem.GetAbolutePath(), _myParentEnergySystem.GetAboluteXPath(), "rpfs")
        {
            myParentEnergySystem = _myParentEnergySystem;
            ListOfMonitoredSites = new List<uint>();
            ListOfPoweredSiteId = new List<uint>();
            ListOfAllSites = new List<uint>();
            ListOfPoweredSiteIdWithPossibleFeedProblem = new List<uint>();
            // Builds the typed dictionaries here so that they exist before any refresh enumerates
            // them.
            ExecuteOnSubEquipmentListChanged();
        }


        /// <summary>
        /// Rebuilds both typed dictionaries from the current sub-equipment so that lookups by rack
        /// id and by site id match the sub-equipment list.
        /// </summary>
        public override void ExecuteOnSubEquipmentListChanged()
        {
            UpdateDicoOfType(ref dicoRemoteSite);
            UpdateDicoOfType(ref dicoUpConverterSystem);
            
        }

        /// <summary>
        /// Scans each up-converter's relation table, 0x11 CAN indexes by 4 lines, and collects each
        /// nonzero site id once. It creates a Remote_Site for any id not already in dicoRemoteSite.
        /// For example, site 7 wired to two racks is added only once. Sites no longer referenced
        /// are only flagged with MustBeRemoved; this method removes nothing.
        /// </summary>
        public void RefreshRemoteSitesDico()
        {
            List<uint> aListOfSitesId = new List<uint>();

        

                foreach (Up_Converter_System aup_converter in dicoUpConverterSystem.Values)
                {
                   
                    // Then if site does not exist, create it
                    for (int aCanIndex = 0; aCanIndex < 0x11; aCanIndex++)
                    {
                        for (int aLineIndex = 0; aLineIndex < 4; aLineIndex++)
                        {
                            uint aSiteId=   aup_converter.rack_site_relation[aCanIndex, aLineIndex];
                            // The local list blocks duplicates within this scan, and the
                            // dictionary check blocks sites created in earlier scans. An id of 0
                            // means an empty line and is skipped.
                            if ((!aListOfSitesId.Contains(aSiteId))&& aSiteId!=0)
                            {
                                aListOfSitesId.Add(aSiteId);
                                if (!dicoRemoteSite.ContainsKey(aSiteId))
                                {
                                    Remote_Site ars = new Remote_Site(minenorMonitoringGlobals, this, aSiteId );
                                    AddSubEquipment(ars);
                                }
                            }
                        }
                    }
                }
            ListOfAllSites = aListOfSitesId;

            // Setting a flag on a value leaves the dictionary unchanged, so it is safe to do while
            // enumerating its keys.
            foreach (uint aSiteId in dicoRemoteSite.Keys)
            {
                if (!aListOfSitesId.Contains(aSiteId))
                {
                    dicoRemoteSite[aSiteId].MustBeRemoved = true;
                }
            }
           
        }


        /// <summary>
        /// Only node ids divisible by 4 count as racks, and each one gets a rack id from (100 -
        /// node)/4 + 1. For example, node 100 gives rack 1, node 96 gives rack 2 and node 4 gives
        /// rack 25.
        /// </summary>
        public void RefreshDicoRackUP()
        {
            foreach (uint aNodeId in minenorMonitoringGlobals.cANOpen.DicoNodeCentral.Keys)
            {
                if (aNodeId%4==0)
                {
                    uint aRackId = (100 - aNodeId) / 4 + 1;
                    // Then if up converter does not exist, create it
                    if (!dicoUpConverterSystem.ContainsKey(aRackId))
                    {
                        Up_Converter_System aup_converter = new Up_Converter_System(minenorMonitoringGlobals, this, aRackId);
                        AddSubEquipment(aup_converter); 
                       
                        // Sites are refreshed right after each new rack so its sites get
                        // Remote_Site objects in the same pass.
                        RefreshRemoteSitesDico();
                        needRefreshSub = true;
                    }
                }
              
            }
          
        }

        /// <summary>
        /// Adds each up-converter's count for the site; returns 0 when there are no up-converters
        /// or no line feeds that site.
        /// </summary>
        public uint GetNumberOfPowerLineConnectedToSiteID(uint anid)
        {
            uint aPowerLineCounter = 0;
            foreach (Up_Converter_System aup_converter in dicoUpConverterSystem.Values)
            {
                aPowerLineCounter += aup_converter.GetNumberOfPowerLineConnectedToSiteID(anid);
            }
            return aPowerLineCounter;
        }

        public override void RefreshSubElements(bool recursive)
        {
            RefreshSubElements_Default(recursive);
        }

        public override void InitTableDescription()
        {
            // Clearing first means a repeated init does not add the entries twice.
            TableDescription.Clear();


            // The getter returns the stored text, which is null until first set; the setter
            // accepts any string and always reports OK.
            new ElementDescription(TableDescription, 1, "Description", "Customer", "", () =>
            {
                return customerDescription;
            },
                (string value) =>
                {
                    customerDescription = value;
                    return SetValueCode.OK;
                },
                "A free text zone to write a system description");

            new ElementDescription(TableDescription, 2, "Reference", "Customer", "", () =>
            {
                return customerReference;
            },
                (string value) =>
                {
                    customerReference = value;
                    return SetValueCode.OK;
                },
                "A free text zone to write the customer reference of the system");

        }

        /// <summary>
        /// Declares no alarms of its own, so the alarm status depends on its sub-equipment unless
        /// TableAlarm is filled elsewhere.
        /// </summary>
        public override void InitTableAlarm()
        {
        }

        public override void InitTableData()
        {            
            

            // Each value is formatted when it is read, from counters that RefreshSlow recomputes.
            new ElementData(TableData, elementDataRecords, 12, "Number Of Up Converter NOK", "Up Converters", "", Unit.None,
                () =>
                {
                    return NumberOfUpConverterFailure.ToString();
                }, 
                
                 () => { return 0; }, false,"");

            new ElementData(TableData, elementDataRecords, 13, "Number Of Up Converter Card NOK", "Up Converters", "", Unit.None,
               () =>
              {
                  return NumberOfSlotWithFailure.ToString();
              },

                () => { return 0; }, false, "");

           


            // Joins the ids with commas and no spaces, for example [3,5,9] gives "3,5,9"; an empty
            // list gives "".
            new ElementData(TableData, elementDataRecords, 51, "Powered Site Ids", "Monitoring", "", Unit.None,
               () =>
               {
                   string aresult = "";
                   for (int i = 0; i < ListOfPoweredSiteId.Count; i++)
                   {
                       aresult += ListOfPoweredSiteId[i];
                       if (i < ListOfPoweredSiteId.Count - 1)
                           aresult += ",";
                   }
                   return aresult;
               },

                () => { return 0; }, false, "");
            new ElementData(TableData, elementDataRecords, 52, "Monitored Site Ids", "Monitoring", "", Unit.None,
              () =>
              {
                  string aresult = "";
                  for (int i = 0; i < ListOfMonitoredSites.Count; i++)
                  {
                      aresult += ListOfMonitoredSites[i];
                      if (i < ListOfMonitoredSites.Count - 1)
                          aresult += ",";
                  }
                  return aresult;
              },

               () => { return 0; }, false, "");


            new ElementData(TableData, elementDataRecords, 53, "Powered Site Ids with Possible Line Feed Problem", "Monitoring", "", Unit.None,
              () =>
              {
                  string aresult = "";
                  for (int i = 0; i < ListOfPoweredSiteIdWithPossibleFeedProblem.Count; i++)
                  {
                      aresult += ListOfPoweredSiteIdWithPossibleFeedProblem[i];
                      if (i < ListOfPoweredSiteIdWithPossibleFeedProblem.Count - 1)
                          aresult += ",";
                  }
                  return aresult;
              },

               () => { return 0; }, false, "");
        }



        public override void InitTableConfig()
        {
            AddStandardEquipmentConfig();
        }

        public override void InitTableControl()
        {
            AddStandardEquipmentControl();
        }

        /// <summary>
        /// Order matters: racks are discovered first, then one absent rack is dropped. Each rack is
        /// refreshed before its lists are merged. The sites get their line counts only after the
        /// racks are refreshed.
        /// </summary>
        public override void RefreshSlow()
        {
            RefreshDicoRackUP();

            List<uint> aListOfMonitoedsiteId = new List<uint>();
            List<uint> aListOfPoweredsiteId = new List<uint>();
            List<uint> aListOfPoweredsiteIdWithPossibleFeedProblem = new List<uint>();

            uint aCounterNumberOfUpConverterFailure = 0;
            uint aCounterNumberOfSlotWithFailure = 0;

            // Remove missing up converter
            foreach (uint aid in dicoUpConverterSystem.Keys)
            {
                if (!dicoUpConverterSystem[aid].Present)
                {
                    needRefreshSub = true;
                    dicoUpConverterSystem[aid].MustBeRemoved = true;                   
                    RemoveSubEquipment(dicoUpConverterSystem[aid]);
                    RefreshRemoteSitesDico();
                    // The loop stops after the first absent rack, so only one is removed per call;
                    // any others go in later calls.
                    break;
                }                
            }

            

            foreach (Up_Converter_System aurs in dicoUpConverterSystem.Values)
            {
                // The rack is refreshed before its lists and counters are read, so the totals
                // reflect this pass.
                aurs.RefreshSlow();
                aurs.UpdateAlarmTableAndStatus();

                // Contains skips sites that several racks report.
                foreach (uint anRCsid in aurs.ListOfPoweredSiteId)
                {
                    if (!aListOfPoweredsiteId.Contains(anRCsid))
                    {
                        aListOfPoweredsiteId.Add(anRCsid);
                    }
                }

                foreach (uint anRCsid in aurs.ListOfMonitoredSiteId)
                {
                    if (!aListOfMonitoedsiteId.Contains(anRCsid))
                    {
                        aListOfMonitoedsiteId.Add(anRCsid);
                    }
                }

                foreach (uint anRCsid in aurs.ListOfPoweredSiteIdWithPossibleFeedProblem)
                {
                    if (!aListOfPoweredsiteIdWithPossibleFeedProblem.Contains(anRCsid))
                    {
                        aListOfPoweredsiteIdWithPossibleFeedProblem.Add(anRCsid);
                    }
                }


                aCounterNumberOfUpConverterFailure += aurs.NumberOfUpConverterFailure;
                aCounterNumberOfSlotWithFailure += aurs.NumberOfSlotWithFailure;

            }

            // The monitored and powered lists are sorted ascending; the problem list keeps rack
            // order.
            aListOfMonitoedsiteId.Sort();
            aListOfPoweredsiteId.Sort();

            // The lists are built locally and assigned whole, so the public fields never hold a
            // partly filled list.
            ListOfMonitoredSites = aListOfMonitoedsiteId;
            ListOfPoweredSiteId = aListOfPoweredsiteId;

            ListOfPoweredSiteIdWithPossibleFeedProblem = aListOfPoweredsiteIdWithPossibleFeedProblem;

            NumberOfUpConverterFailure = aCounterNumberOfUpConverterFailure;
            NumberOfSlotWithFailure = aCounterNumberOfSlotWithFailure;                       

            
            foreach (Remote_Site aRCS in dicoRemoteSite.Values)
            {
                // The count is set before the site refreshes itself, so that refresh sees this
                // pass's value.
                aRCS.NumberOfConfiguredPowerLine = GetNumberOfPowerLineConnectedToSiteID(aRCS.id);
                aRCS.RefreshSlow();
                aRCS.UpdateAlarmTableAndStatus();
            }

            if (needRefreshSub)
            {
                RefreshSubElements(false);
            }
        }

        /// <summary>
        /// Evaluates each alarm that has activation rules. An exception is logged, and the
        /// remaining alarms are still evaluated. The worst type and the worst level are taken
        /// separately from the own table and then raised by any sub-equipment currently in alarm
        /// status.
        /// </summary>
        public override void UpdateAlarmTableAndStatus()
        {
            severity_type alarmMaxSeverityOwn = severity_type.none;
            int alarmMaxSeverityLevelOwn = 0;

            foreach (ElementAlarm equipalarm in TableAlarm)
            {
                if (equipalarm.myActivationRules != null)
                {
                try
                {
                    DecideOfAlarmState(equipalarm.myActivationRules(), equipalarm);
                }
                catch (Exception ex)
                {   
                    this.minenorMonitoringGlobals.debug.AddToList_Exceptions(ex);
                }
                }
            }
            alarmMaxSeverityOwn = Alarms.GetHighestAlarmSeverityType(TableAlarm);
            alarmMaxSeverityLevelOwn = Alarms.GetHighestAlarmSeverityLevel(TableAlarm);

            // Browse all subequipment to find highest severity
            foreach (Equipment anequipment in ListOfSubEquipment)
            {
                // Sub-equipment in any other status adds nothing, even if its stored severity is
                // set.
                if (anequipment.myStatus == Status.alarms)
                {
                    if (anequipment.myAlarmSeverityType > alarmMaxSeverityOwn)
                    {
                        alarmMaxSeverityOwn = anequipment.myAlarmSeverityType;
                    }
                    if (anequipment.myAlarmSeverityLevel > alarmMaxSeverityLevelOwn)
                    {
                        alarmMaxSeverityLevelOwn = anequipment.myAlarmSeverityLevel;
                    }
                }
            }

            myAlarmSeverityType = alarmMaxSeverityOwn;
            myAlarmSeverityLevel = alarmMaxSeverityLevelOwn;
            // Status depends on the type alone: a nonzero level with type none still gives normal.
            if (myAlarmSeverityType != severity_type.none)
            {
                myStatus = Status.alarms;
            }
            else
            {
                myStatus = Status.normal;
            }
        }
    }
}
