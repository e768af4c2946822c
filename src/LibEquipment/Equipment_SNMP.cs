/*
 * Answers SNMP Get, GetNext and Set requests from an equipment's own tables and passes unanswered
 * OIDs down to its sub-equipment. Each entry point drops the SNMP_relOID prefix, parses the dotted
 * rest into integers and switches on the first: 1–3 are scalars, and 10–13, 15 and 16 are tables
 * addressed as <table>.1.0 for the size, <table>.2.1.<column>.<row> for a cell and, for some
 * tables, <table>.3.<id>.0 for an entry by id. An OID the switch does not answer goes to the first
 * sub-equipment whose relOID prefixes it and whose myLevel is below 4. SNMP_GetNextOID uses
 * SNMP_GetNextEntry to step through a table, chain the tables and then descend into sub-equipment,
 * depth first.
 */
using System;
using System.Collections.Generic;
using Minenor.LibElements;
using Minenor.LibSNMP;
using System.Web.Services.Protocols;

namespace Minenor.LibEquipment
{
    public abstract partial class Equipment
    {
        /// <summary>
        /// Returns the value object for one OID, or null when neither this equipment nor a matching
        /// sub-equipment answers it. statusOnGet is written only when the read check fails. Every
        /// other path, including not found, leaves the caller's value as it was, so a caller must
        /// preset it to tell a denial from a miss.
        /// </summary>
        public SNMPObject_ SNMP_Get(string OID, int auth_id, ref SomeEnum.SetValueCode statusOnGet)
        {
            // The prefix is removed by its length, not compared, so the OID must already start
            // with SNMP_relOID, and an OID shorter than the prefix makes String.Remove throw.
            // Example: with the prefix removed, '11.2.1.3.4' splits into 11, 2, 1, 3, 4, which
            // means alarm table, column 3, row 4.
            string[] strOID = OID.Remove(0, this.SNMP_relOID.Length).Split(new char[] { '.' });
            int[] OIDarray = new Int32[strOID.Length];
            for (int i = 0; i < (OIDarray.Length); i++)
            {
                // A component that is not a valid integer, including an empty one from a doubled
                // or trailing dot, is swallowed here and keeps the array default of 0. A malformed
                // OID is therefore looked up as if that part were 0 rather than failing.
                try
                {
                    OIDarray[i] = Int32.Parse(strOID[i]);
                }
                catch
                {

                }
            }

            // A single component, or an empty remainder (Split returns it as one empty string), is
            // never answered. It skips the sub-equipment search and ends in the final null.
            if (OIDarray.Length > 1)
            {
                // Only this equipment's own range, a first component of 16 or less, is gated by
                // its read permission. Higher first components skip the check here and reach
                // sub-equipment, whose own SNMP_Get applies their check.
                if ((OIDarray[0] <= 16) && !IsReadAllowed(auth_id))
                {
                    statusOnGet = SomeEnum.SetValueCode.ACCESS_DENIED;
                    return null;
                }
                //----------------------------------------------------------------------
                // case sur le début de OID 
                // 1. ... 1 = Status                        = XXX_<ElementName>_text
                // 2. ... 1 = SeverityType                  = XXX_<ElementName>_text
                // 3. ... 1 = SeverityLevel                 = XXX_<ElementName>_text
                // 10. ...  1 0 = getDescriptionTableSize   = XXX_<ElementName>_descriptionTable_size
                //          2 1 x y = getDescriptionTableEntryValue
                //                                          = XXX_<ElementName>_descriptionTable_x_y
                //                                          x allant de 1 à size
                //                                          y allant de 1 à 4 dans l'ordre suivant: id, name, licenceIsOk
                //          3 n = getDescriptionTableEntryById (n id de l'element, returns )
                // 11. ... 1 0 = getAlarmTableSize          = XXX_<ElementName>_alarmTable_size
                //          2 1 x y = getDescriptionTableEntryValue
                //                                          = XXX_<ElementName>_alarmTable_x_y 
                //          y allant de 1 à 8 dans l'ordre suivant: id, name, is_on, severityType, severityLevel, startTime, stopTime, licenceIsOk
                //          3 n = getDescriptionTableEntryById (n id de l'element, returns )
                // 12. ... 1 0 = getEventTableSize          = XXX_<ElementName>_eventTable_size
                //          2 1 x y = getDescriptionTableEntryValue
                //                                          = XXX_<ElementName>_eventTable_x_y 
                //                                          y allant de 1 à 5 dans l'ordre suivant: id, name, startTime, severityType, severityLevel
                //          3 n = getDescriptionTableEntryById (n id de l'element, returns )
                // 13. ... 1 0 = getDataTableSize           = XXX_<ElementName>_dataTable_size
                //          2 1 x y = getDataTableEntryValue
                //                                          = XXX_<ElementName>_dataTable_x_y 
                //                                          y allant de 1 à 4 dans l'ordre suivant: id, name, value, licenceIsOk
                //          3 n = getDataTableEntryById (n id de l'element, returns )
                // 15. ... 1 0 = getConfigTableSize         = XXX_<ElementName>_configTable_size
                //          2 1 x y = getConfigTableEntryValue
                //                                          = XXX_<ElementName>_configTable_x_y 
                //                                          y allant de 1 à 4 dans l'ordre suivant: id, name, value, licenceIsOk
                //          3 n = getConfigTableEntryById (n id de l'element, returns )
                // 16. ... 1 0 = getControlTableSize         = XXX_<ElementName>_configTable_size
                //          2 1 x y = getControlTableEntryValue
                //                                          = XXX_<ElementName>_configTable_x_y 
                //                                          y allant de 1 à 4 dans l'ordre suivant: id, name, execute
                //          3 n = getControlTableEntryById (n id de l'element, returns )
                switch (OIDarray[0])
                {
                    // Each scalar answers only '<n>.0'. Any other second component breaks out to
                    // the sub-equipment search.
                    case 1:
                        {
                            if (OIDarray[1] == 0)
                            {
                                return new SNMPObject_(SomeEnum.StatusToString(myStatus), SnmpagentObjTypes2.otOctetString);
                            }
                            break;
                        }
                    case 2:
                        {
                            if (OIDarray[1] == 0)
                            {
                                return new SNMPObject_(SomeEnum.severity_typeToString(myAlarmSeverityType), SnmpagentObjTypes2.otOctetString);
                            }
                            break;
                        }
                    case 3:
                        {
                            if (OIDarray[1] == 0)
                            {
                                // The severity level is sent as its decimal text with the
                                // octet-string type, not as an integer.
                                return new SNMPObject_(myAlarmSeverityLevel.ToString(), SnmpagentObjTypes2.otOctetString);
                            }
                            break;
                        }
                    case 10: // descriptionTable
                        {
                            // Layout shared by every table case below: three components ask for
                            // the size and only '.1.0' is accepted. Five components address a cell
                            // as column OIDarray[3] and 1-based row OIDarray[4]. Four components
                            // of the form '.3.<id>.0' select an entry by its id.
                            if (OIDarray.Length == 3)
                            {
                                if (OIDarray[1] == 1 && OIDarray[2] == 0)
                                {
                                    // The count goes out as text tagged as an integer, and an
                                    // empty table answers 0.
                                    int descriptionSize = TableDescription.Count;
                                    return new SNMPObject_(descriptionSize.ToString(), SnmpagentObjTypes2.otInteger);
                                }
                            }
                            else if (OIDarray.Length == 5)
                            {
                                // The row bound is checked before any indexing, so row 0 or a row
                                // past Count breaks out instead of throwing. A row becomes a list
                                // index by subtracting 1: '10.2.1.2.3' reads the name of
                                // TableDescription[2].
                                if (OIDarray[4] > 0 && OIDarray[4] <= TableDescription.Count && OIDarray[1] == 2 && OIDarray[2] == 1) // strOID[1] == numColumn (ici 2)  OIDarray[2] == numEntry (ici 1)
                                {
                                    if (OIDarray[3] == 1) // id
                                    {
                                        return new SNMPObject_(this.TableDescription[(int)OIDarray[4] - 1].id.ToString(), SnmpagentObjTypes2.otInteger);
                                    }
                                    else if (OIDarray[3] == 2) // name
                                    {
                                        return new SNMPObject_(this.TableDescription[(int)OIDarray[4] - 1].name.ToString(), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 3) // licenceIsOk
                                    {
                                        // Column 3 carries whatever GetIfLicenceIsOk returns for
                                        // the equipment's current license, sent as an octet
                                        // string.
                                        return new SNMPObject_(this.TableDescription[(int)OIDarray[4] - 1].GetIfLicenceIsOk(this.minenorMonitoringGlobals.myLicense), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 4) // portNumber (not used now only for compatibility)
                                    {
                                        // The answer is the constant '1' for every row.
                                        return new SNMPObject_("1", SnmpagentObjTypes2.otOctetString);
                                    }
                                }
                            }
                            else if (OIDarray.Length == 4
                                && OIDarray[1] == 3 && OIDarray[3] == 0)    // select montiorgin node by id
                            {
                                int idelem = this.GetNumDescription(OIDarray[2]);
                                if (idelem != -1)
                                {
                                    return new SNMPObject_(this.TableDescription[idelem].GetIfLicenceIsOk(this.minenorMonitoringGlobals.myLicense), SnmpagentObjTypes2.otOctetString);
                                }
                            }
                            break;
                        }
                    case 11: // AlarmTable
                        {
                            // The alarm table has no by-id branch. Its three-component '.3.0' node
                            // returns the whole alarm bit vector instead.
                            if (OIDarray.Length == 3)
                            {
                                if (OIDarray[1] == 1 && OIDarray[2] == 0)
                                {
                                    int size = this.TableAlarm.Count;
                                    return new SNMPObject_(size.ToString(), SnmpagentObjTypes2.otInteger);
                                }
                                else if (OIDarray[1] == 3 && OIDarray[2] == 0) // get alarm bit vector (force SNMP_GET)
                                {
                                    // The bit vector is built by GetSNMPAlarmBitVector and sent as
                                    // an octet string.
                                    return new SNMPObject_(this.GetSNMPAlarmBitVector(), SnmpagentObjTypes2.otOctetString);
                                }
                            }
                            else if (OIDarray.Length == 5)
                            {
                                // Same cell rule as the description table, with columns 1 to 8.
                                if (OIDarray[4] > 0 && OIDarray[4] <= this.TableAlarm.Count && OIDarray[1] == 2 && OIDarray[2] == 1) // strOID[1] == numColumn (ici 2)  OIDarray[2] == numEntry (ici 1)
                                {
                                    if (OIDarray[3] == 1) // id
                                    {
                                        return new SNMPObject_(this.TableAlarm[(int)OIDarray[4] - 1].id.ToString(), SnmpagentObjTypes2.otInteger);
                                    }
                                    else if (OIDarray[3] == 2) // name
                                    {
                                        return new SNMPObject_(this.TableAlarm[(int)OIDarray[4] - 1].name.ToString(), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 3) // is_on (value)
                                    {
                                        // is_on is sent as the text '1' or '0', not as a boolean
                                        // or integer type.
                                        if (this.TableAlarm[(int)OIDarray[4] - 1].is_on)
                                        {
                                            return new SNMPObject_("1", SnmpagentObjTypes2.otOctetString);
                                        }
                                        else
                                        {
                                            return new SNMPObject_("0", SnmpagentObjTypes2.otOctetString);
                                        }
                                    }
                                    else if (OIDarray[3] == 4) // severity_type
                                    {
                                        return new SNMPObject_(this.TableAlarm[(int)OIDarray[4] - 1].SeverityType.ToString(), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 5) // severity_level
                                    {
                                        return new SNMPObject_(this.TableAlarm[(int)OIDarray[4] - 1].SeverityLevel.ToString(), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 6) // startTime
                                    {
                                        // A StartTime equal to default(DateTime) counts as not set
                                        // and is sent as an empty string. Otherwise
                                        // DateTime.ToString formats it, so the text follows the
                                        // current culture.
                                        if (this.TableAlarm[(int)OIDarray[4] - 1].StartTime == new DateTime())
                                        {
                                            return new SNMPObject_("", SnmpagentObjTypes2.otOctetString);
                                        }
                                        return new SNMPObject_(this.TableAlarm[(int)OIDarray[4] - 1].StartTime.ToString(), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 7) // stopTime
                                    {
                                        // The same empty-string rule applies to an unset StopTime.
                                        if (this.TableAlarm[(int)OIDarray[4] - 1].StopTime == new DateTime())
                                        {
                                            return new SNMPObject_("", SnmpagentObjTypes2.otOctetString);
                                        }
                                        return new SNMPObject_(this.TableAlarm[(int)OIDarray[4] - 1].StopTime.ToString(), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 8) // licenceIsOk replaced by isActive (for supervision, licence is not an alarm but an attribute)
                                    {
                                        // Column 8 answers '1' for every row.
                                        return new SNMPObject_("1", SnmpagentObjTypes2.otOctetString);
                                    }
                                }
                            }
                            break;
                        }
                    case 12: // EventTable
                        {
                            if (OIDarray.Length == 3)
                            {
                                if (OIDarray[1] == 1 && OIDarray[2] == 0)
                                {
                                    int size = this.TableEvent.Count;
                                    return new SNMPObject_(size.ToString(), SnmpagentObjTypes2.otInteger);
                                }
                            }
                            else if (OIDarray.Length == 5)
                            {
                                // Event columns differ from the other tables. Column 1 echoes the
                                // requested row number itself, and the id in column 2 is typed as
                                // an octet string rather than an integer. These seven columns are
                                // the ones SNMP_GetNextOID walks with entrySize 7.
                                if (OIDarray[4] > 0 && OIDarray[4] <= this.TableEvent.Count && OIDarray[1] == 2 && OIDarray[2] == 1) // strOID[1] == numColumn (ici 2)  OIDarray[2] == numEntry (ici 1)
                                {
                                    if (OIDarray[3] == 1) // num
                                    {
                                        // Example: '12.2.1.1.3' answers '3' as long as at least
                                        // three events exist.
                                        return new SNMPObject_(OIDarray[4].ToString(), SnmpagentObjTypes2.otInteger);
                                    }
                                    else if (OIDarray[3] == 2) // id
                                    {
                                        return new SNMPObject_(this.TableEvent[(int)OIDarray[4] - 1].id.ToString(), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 3) // name
                                    {
                                        return new SNMPObject_(this.TableEvent[(int)OIDarray[4] - 1].Name.ToString(), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 4) // startTime
                                    {
                                        // The event time is sent as text from its ToString. No
                                        // empty-value substitution is made here, unlike the alarm
                                        // start and stop times.
                                        return new SNMPObject_(this.TableEvent[(int)OIDarray[4] - 1].time.ToString().ToString(), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 5) // severity_type
                                    {
                                        return new SNMPObject_(SomeEnum.severity_typeToString(this.TableEvent[(int)OIDarray[4] - 1].theEventSeverityType), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 6) // severity_level
                                    {
                                        // The level is read into an int and sent as decimal text.
                                        int tmp = this.TableEvent[(int)OIDarray[4] - 1].theEventSeverityLevel;
                                        return new SNMPObject_(tmp.ToString(), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 7) // licenceIsOk
                                    {
                                        return new SNMPObject_("1", SnmpagentObjTypes2.otOctetString);
                                    }
                                }
                            }
                            break;
                        }

                    case 13: // DataTable
                        {
                            if (OIDarray.Length == 3)
                            {
                                if (OIDarray[1] == 1 && OIDarray[2] == 0)
                                {
                                    int size = this.TableData.Count;
                                    return new SNMPObject_(size.ToString(), SnmpagentObjTypes2.otInteger);
                                }
                            }
                            else if (OIDarray.Length == 5)
                            {
                                if (OIDarray[4] > 0 && OIDarray[4] <= this.TableData.Count && OIDarray[1] == 2 && OIDarray[2] == 1) // strOID[1] == numColumn (ici 2)  OIDarray[2] == numEntry (ici 1)
                                {
                                    if (OIDarray[3] == 1) // id
                                    {
                                        return new SNMPObject_(this.TableData[(int)OIDarray[4] - 1].id.ToString(), SnmpagentObjTypes2.otInteger);
                                    }
                                    else if (OIDarray[3] == 2) // name
                                    {
                                        return new SNMPObject_(this.TableData[(int)OIDarray[4] - 1].name.ToString(), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 3) // value
                                    {
                                        // For a data row, the value column is GetIfLicenceIsOk's
                                        // result for the current license.
                                        return new SNMPObject_(this.TableData[(int)OIDarray[4] - 1].GetIfLicenceIsOk(this.minenorMonitoringGlobals.myLicense), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 4) // licenceIsOk
                                    {
                                        return new SNMPObject_("1", SnmpagentObjTypes2.otOctetString);
                                    }
                                }
                            }
                            else if (OIDarray.Length == 4
                                && OIDarray[1] == 3 && OIDarray[3] == 0)    // select montiorgin node by id
                            {
                                // GetNumData maps the id to a list index, or to -1, which falls
                                // through to break.
                                int idelem = this.GetNumData(OIDarray[2]);
                                if (idelem != -1)
                                {
                                    object test = this.TableData[idelem].getObject();
                                    // A null object from getObject() is answered with an empty
                                    // string, without calling the licence-checked getter.
                                    if (test == null)
                                        return new SNMPObject_("", SnmpagentObjTypes2.otOctetString);

                                    if (test == typeof(float))
                                    {
                                        int tmp = Convert.ToInt32((float)test);
                                        return new SNMPObject_(tmp.ToString(), SnmpagentObjTypes2.otInteger);
                                    }
                                    // The remaining cases answer with GetIfLicenceIsOk, the same
                                    // as column 3.
                                    return new SNMPObject_(this.TableData[idelem].GetIfLicenceIsOk(this.minenorMonitoringGlobals.myLicense), SnmpagentObjTypes2.otOctetString);
                                }
                            }
                            break;
                        }

                    case 15: // ConfigTable
                        {
                            if (OIDarray.Length == 3)
                            {
                                if (OIDarray[1] == 1 && OIDarray[2] == 0)
                                {
                                    int size = this.TableConfig.Count;
                                    return new SNMPObject_(size.ToString(), SnmpagentObjTypes2.otInteger);
                                }
                            }
                            else if (OIDarray.Length == 5)
                            {
                                if (OIDarray[4] > 0 && OIDarray[4] <= this.TableConfig.Count && OIDarray[1] == 2 && OIDarray[2] == 1) // strOID[1] == numColumn (ici 2)  OIDarray[2] == numEntry (ici 1)
                                {
                                    if (OIDarray[3] == 1) // id
                                    {
                                        return new SNMPObject_(this.TableConfig[(int)OIDarray[4] - 1].id.ToString(), SnmpagentObjTypes2.otInteger);
                                    }
                                    else if (OIDarray[3] == 2) // name
                                    {
                                        return new SNMPObject_(this.TableConfig[(int)OIDarray[4] - 1].name.ToString(), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 3) // value
                                    {
                                        // Config values are read through the entry's get() method
                                        // rather than through GetIfLicenceIsOk.
                                        return new SNMPObject_(this.TableConfig[(int)OIDarray[4] - 1].get(), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 4) // licenceIsOk
                                    {
                                        return new SNMPObject_("1", SnmpagentObjTypes2.otOctetString);
                                    }
                                }
                            }
                            else if (OIDarray.Length == 4
                                && OIDarray[1] == 3 && OIDarray[3] == 0)    // select montiorgin node by id
                            {
                                // GetNumConfig gives the index for the id, or -1. A missing id
                                // falls through to break and then to the sub-equipment search.
                                int idelem = this.GetNumConfig(OIDarray[2]);
                                if (idelem != -1)
                                {
                                    return new SNMPObject_(this.TableConfig[idelem].get(), SnmpagentObjTypes2.otOctetString);
                                }
                            }
                            break;
                        }
                    case 16: // ControlTable
                        {
                            if (OIDarray.Length == 3)
                            {
                                if (OIDarray[1] == 1 && OIDarray[2] == 0)
                                {
                                    int size = this.TableControl.Count;
                                    return new SNMPObject_(size.ToString(), SnmpagentObjTypes2.otInteger);
                                }
                            }
                            else if (OIDarray.Length == 5)
                            {
                                if (OIDarray[4] > 0 && OIDarray[4] <= this.TableControl.Count && OIDarray[1] == 2 && OIDarray[2] == 1) // strOID[1] == numColumn (ici 2)  OIDarray[2] == numEntry (ici 1)
                                {
                                    if (OIDarray[3] == 1) // id
                                    {
                                        return new SNMPObject_(this.TableControl[(int)OIDarray[4] - 1].id.ToString(), SnmpagentObjTypes2.otInteger);
                                    }
                                    else if (OIDarray[3] == 2) // name
                                    {
                                        return new SNMPObject_(this.TableControl[(int)OIDarray[4] - 1].name.ToString(), SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 3) // execute
                                    {
                                        // Reading the execute column yields '0' for every row. In
                                        // this code a control runs only through SNMP_Set.
                                        return new SNMPObject_("0", SnmpagentObjTypes2.otOctetString);
                                    }
                                    else if (OIDarray[3] == 4) // licenceIsOk
                                    {
                                        return new SNMPObject_("1", SnmpagentObjTypes2.otOctetString);
                                    }
                                }
                            }
                            else if (OIDarray.Length == 4
                                && OIDarray[1] == 3 && OIDarray[3] == 0)    // select montiorgin node by id
                            {
                                int idelem = this.GetNumControl(OIDarray[2]);
                                if (idelem != -1)
                                {
                                    // A known control id also reads as '0'. An unknown id falls to
                                    // break.
                                    return new SNMPObject_("0", SnmpagentObjTypes2.otOctetString);
                                }
                            }
                            break;
                        }
                    // Component 14 and any unlisted first component produce nothing here and go
                    // straight to the sub-equipment search.
                    case 14: // network Administration          (Optional)
                    default:
                        {
                            break;
                        }
                }
                // Reached when the switch broke without answering. The first sub-equipment whose
                // relOID is a prefix of the OID and whose myLevel is below 4 gets the whole OID,
                // and its result is returned even when it is null, so later siblings are not
                // tried. The test is a plain string prefix, so a relOID has to end at a component
                // boundary: '...1.2' would also match '...1.20'.
                for (int i=0; i < this.ListOfSubEquipment.Count; i++)
                {
                    if (OID.StartsWith(ListOfSubEquipment[i].SNMP_relOID))
                    {
                        if (ListOfSubEquipment[i].myLevel < 4)
                        {
                            return ListOfSubEquipment[i].SNMP_Get(OID, auth_id, ref statusOnGet);
                        }
                    }
                }
            }
            // null is also the result for single-component OIDs and when no sub-equipment matches.
            return null;
        }

        /// <summary>
        /// Computes the successor of a table OID for table baseOID, relative to this equipment's
        /// prefix. The walk goes from the size node baseOID.1.0 to the cells column by column (rows
        /// 1..tableSize of column 1, then column 2, up to entrySize), then to the by-id nodes
        /// baseOID.3.&lt;id&gt;.0 in list order when ListExist is set, then to nextbaseOID.1.0. A
        /// nextbaseOID of 0 marks the last table, after which the walk enters the first
        /// sub-equipment. It returns null or an empty string when it finds no successor.
        /// </summary>
        private string SNMP_GetNextEntry(int baseOID, int nextbaseOID, int tableSize, int entrySize, int[] array, bool ListExist)
        {
            // The caller passes at least two components, so a two-component OID such as '10.1' is
            // the case not handled here, and it reaches the final null.
            if (array.Length > 2)
            {
                if (array[1] == 1 && array[2] == 0) // Table Size Request
                {
                    if (tableSize > 0)
                        return baseOID.ToString() + ".2.1.1.1";
                    else
                    {
                        // An empty last table moves into the first sub-equipment, but only when
                        // that sub-equipment's myLevel is below 3. Otherwise, or with no
                        // sub-equipment, the method reaches the final null.
                        if (nextbaseOID == 0)
                        {
                            if (this.ListOfSubEquipment.Count > 0)
                            {
                                if (this.ListOfSubEquipment[0].myLevel < 3)
                                {
                                    // The child's relOID without this prefix, plus '1.0', is the
                                    // child's status node relative to this equipment, and the
                                    // caller adds the prefix back. Example: prefix 'P' and child
                                    // relOID 'P20.' give '20.1.0'.
                                    return this.ListOfSubEquipment[0].SNMP_relOID.Remove(0,
                                    this.SNMP_relOID.Length) + "1.0";
                                }
                            }
                            // if nothing found
                        }
                        else
                        {
                            // An empty table that has a successor jumps to that table's size node:
                            // an empty table 12 gives '13.1.0'.
                            return nextbaseOID.ToString() + ".1.0";
                        }
                    }
                }
                else if (array.Length == 2 || array.Length == 3 || array.Length == 4) // all Table
                {
                    if (array.Length == 4)
                    {
                        // Four components with 3 in second place form a by-id node. Only the first
                        // three components are used, and the fourth is not checked. Only tables
                        // 10, 13, 15 and 16 have an id list. Any other table goes straight on to
                        // the next table.
                        if (array[1] == 3)  // Table Select id Request
                        {
                            List<int> idtable = null;
                            if (baseOID == 10) idtable = this.TableDescriptionListIDs;
                            else if (baseOID == 13) idtable = this.TableDataListIDs;
                            else if (baseOID == 15) idtable = this.TableConfigListIDs;
                            else if (baseOID == 16) idtable = this.TableControlListIDs;
                            // idcur stays -1 for a table without a list, or when the current id is
                            // no longer in its list. Both cases skip to the next table.
                            int idcur = -1;
                            if (idtable != null)
                                idcur = idtable.IndexOf(array[2]);
                            if (idcur != -1)
                            {
                                if (idtable.Count > (idcur + 1))
                                {
                                    return array[0].ToString() + "." + array[1].ToString() + "." + idtable[idcur + 1].ToString() + ".0";
                                }
                            }
                            // else go to next table
                            if (nextbaseOID == 0)
                            {
                                // After the last by-id node of the last table, the walk enters the
                                // first sub-equipment when its myLevel is below 2, and otherwise
                                // returns an empty string. With no sub-equipment at all, the
                                // method falls to the final null.
                                if (this.ListOfSubEquipment.Count > 0)
                                {
                                    if (this.ListOfSubEquipment[0].myLevel < 2)
                                    {
                                        return this.ListOfSubEquipment[0].SNMP_relOID.Remove(0,
                                        this.SNMP_relOID.Length) + "1.0";
                                    }
                                    else return "";
                                }
                                // if not found
                            }
                            else
                            {
                                // For any other table, the walk moves on to the following table's
                                // size node.
                                return nextbaseOID.ToString() + ".1.0";
                            }
                        }
                        else
                        {
                            if (tableSize > 0)
                            {
                                return baseOID + ".2.1." + array[3].ToString() + ".1";
                            }
                            else
                            {
                                // For an empty table the next table's size node follows. When this
                                // is the last table the result is null.
                                if (nextbaseOID != 0)
                                {
                                    return nextbaseOID + ".1.0";
                                }
                                else
                                    return null;
                            }
                        }
                    }
                    else
                    {
                        // Three components that are not a size request, such as '10.2.1', go to
                        // the first cell '10.2.1.1.1'. tableSize is not consulted on this path.
                        return baseOID + ".2.1.1.1";
                    }
                }
                else if (array.Length == 5)
                {
                    // Five components form a cell. Only a cell with '.2.1.' and a column in
                    // 1..entrySize gets a successor. Anything else falls to the final null.
                    if (array[1] == 2 && array[2] == 1 && array[3] > 0 && array[3] <= entrySize)
                    {
                        // If rows remain in the column, the walk steps to the next row:
                        // '12.2.1.4.2' with 5 events gives '12.2.1.4.3'. A row already at or past
                        // tableSize counts as the end of the column.
                        if (tableSize > array[4])
                        {
                            return array[0].ToString() + "." + array[1].ToString() + "." + array[2].ToString()
                                + "." + array[3].ToString() + "." + (array[4] + 1).ToString();
                        }
                        else
                        {
                            // At the end of the last column, a table with an id list continues at
                            // its first by-id node, using element 0 of the list that matches
                            // baseOID. The list therefore needs at least one id whenever tableSize
                            // is positive.
                            if (array[3] == entrySize)
                            {
                                // go to select by id if table is not null
                                if (ListExist && tableSize > 0)
                                {
                                    string id = "1";
                                    if (baseOID == 10) id = this.TableDescriptionListIDs[0].ToString();
                                    else if (baseOID == 13) id = this.TableDataListIDs[0].ToString();
                                    else if (baseOID == 15) id = this.TableConfigListIDs[0].ToString();
                                    else if (baseOID == 16) id = this.TableControlListIDs[0].ToString();
                                    return baseOID + ".3." + id + ".0";
                                }
                                // else go to next own
                                if (nextbaseOID == 0)
                                {
                                    // Without a by-id walk, the last table enters the first
                                    // sub-equipment when its myLevel is below 2, and otherwise
                                    // returns ''. With no sub-equipment the method falls to the
                                    // final null, while any other table continues at
                                    // nextbaseOID.1.0.
                                    if (this.ListOfSubEquipment.Count > 0)
                                    {
                                        if (this.ListOfSubEquipment[0].myLevel < 2)
                                        {
                                            return this.ListOfSubEquipment[0].SNMP_relOID.Remove(0,
                                            this.SNMP_relOID.Length) + "1.0";
                                        }
                                        else return "";
                                    }
                                }
                                else
                                {
                                    return nextbaseOID + ".1.0";
                                }

                            }
                            else
                            {
                                // A finished column that is not the last continues at row 1 of the
                                // next column: '10.2.1.2.4' with 4 rows gives '10.2.1.3.1'.
                                return array[0].ToString() + "." + array[1].ToString() + "."
                                    + array[2].ToString() + "." + (array[3] + 1).ToString() + ".1";
                            }
                        }
                    }
                }
            }
            return null; // state out of bound: not managed
        }

        /// <summary>
        /// Returns the full OID that follows OID in this equipment's walk, or an empty string once
        /// this equipment and all its sub-equipment are exhausted. It never returns null. The
        /// scalars run 1.0, 2.0, 3.0 and then into the description table's size node 10.1.0. Each
        /// table case returns without reaching the sub-equipment loop and hands the step to
        /// SNMP_GetNextEntry, together with its successor table and column count.
        /// </summary>
        public string SNMP_GetNextOID(string OID)
        {
            // i is the number of current tab
            // OID[0] is an array of 2 string
            // remove 4th level: out of study field: 2 childs
            // browse user element list: 
            // 13 childs for generic
            // n childs for OID[0][1] == numero du tableau ici max 17 (actually OID[1] in (0,15))
            // 17 OID[1] == null -> OID[1] == "0" on rajoute 0
            // 1x childs OID[0][1]== current table in list 
            // _____  0          -> "1.0"
            // _____  pass
            // 1x.x childs    OID[0][1]== current table in list and OID[0][2] == current entry OID[0][3] il y a x entry
            // _____  0          -> strOID[0][1] + "." + strOID[0][2] + ".1.1"
            // _____  OID[0][3] < x ->  strOID[0][1] + "." + strOID[0][2] + "." + (strOID[0][3] + 1).ToString() + ".1"
            // _____  OID[0][3] == x && OID[0][1] == 2  -> next own
            // _____  OID[0][3] == x    -> strOID[0][1] + "." + (strOID[0][2] + 1).ToString() + ".0"
            string[] strOID = OID.Remove(0, this.SNMP_relOID.Length).Split(new char[] { '.' });

            int[] OIDarray = new Int32[strOID.Length];
            for (int i = 0; i < (OIDarray.Length); i++)
            {
                // Unlike SNMP_Get, a non-numeric or empty component here makes Int32.Parse throw
                // to the caller instead of reading as 0.
                OIDarray[i] = Int32.Parse(strOID[i]);
            }
            // A single-component OID yields the empty string, meaning no successor.
            if (OIDarray.Length > 1)
            {
                switch (OIDarray[0])
                {
                    case 1:
                        {
                            // The step is fixed text appended to the prefix, so SNMP_relOID must
                            // end where a new component begins.
                            if (OIDarray[1] == 0) { return this.SNMP_relOID + "2.0"; } break;
                        }
                    case 2:
                        {
                            if (OIDarray[1] == 0) { return this.SNMP_relOID + "3.0"; } break;
                        }
                    case 3:
                        {
                            // Scalar 3 leads into the description table's size node. A scalar
                            // whose second component is not 0 breaks to the sub-equipment loop.
                            if (OIDarray[1] == 0) { return this.SNMP_relOID + "10.1.0"; } break;
                        }
                    case 10: // descriptionTable
                        {
                            // Tables chain 10→11→12→13→15→16, skipping 14. The column counts
                            // passed (4, 8, 7, 4, 4, 4) match the columns SNMP_Get serves, and
                            // only the tables with an id list pass true so that the walk visits
                            // their by-id nodes. A null or empty step concatenates as empty, which
                            // leaves the bare prefix as the result.
                            return this.SNMP_relOID + this.SNMP_GetNextEntry(10, 11, this.TableDescription.Count, 4, OIDarray, true);
                        }
                    case 11: // AlarmTable
                        {
                            return this.SNMP_relOID + this.SNMP_GetNextEntry(11, 12, this.TableAlarm.Count, 8, OIDarray, false);
                        }
                    case 12: // EventTable
                        {
                            return this.SNMP_relOID + this.SNMP_GetNextEntry(12, 13, this.TableEvent.Count, 7, OIDarray, false);
                        }
                    case 13: // DataTable
                        {
                            return this.SNMP_relOID + this.SNMP_GetNextEntry(13, 15, this.TableData.Count, 4, OIDarray, true);
                        }
                    case 15: // ConfigTable
                        {
                            return this.SNMP_relOID + this.SNMP_GetNextEntry(15, 16, this.TableConfig.Count, 4, OIDarray, true);
                        }
                    case 16: // ControlTable
                        {
                            // The control table is last, so it passes nextbaseOID 0. An empty or
                            // null step is turned into '' so the parent moves on. A non-empty
                            // step, including the entry into the first sub-equipment, gets the
                            // prefix as usual.
                            string res = this.SNMP_GetNextEntry(16, 0, this.TableControl.Count, 4, OIDarray, true);
                            if (res == "" || res == null) // if OID is max OID for this element
                                return "";
                            else
                                return this.SNMP_relOID + res;
                        }
                    // Component 14 and unknown first components fall through to the sub-equipment
                    // loop.
                    case 14: // network Administration          (Optional)
                    default:
                        {
                            break;
                        }
                }
                // The descent is depth first. The first sub-equipment whose relOID prefixes the
                // OID and whose myLevel is below 4 computes the successor. When it reports its end
                // with '', the walk restarts at the next sibling's '1.0' node without checking
                // that sibling's myLevel. After the last sibling, '' tells this equipment's caller
                // to move on in turn.
                for (int i=0; i < this.ListOfSubEquipment.Count; i++)
                {
                    if (OID.StartsWith(ListOfSubEquipment[i].SNMP_relOID))
                    {
                        if (ListOfSubEquipment[i].myLevel < 4)
                        {
                            string res = ListOfSubEquipment[i].SNMP_GetNextOID(OID);
                            if (res != "")
                                return res;
                            else
                            {
                                if (i < this.ListOfSubEquipment.Count - 1)
                                    return this.ListOfSubEquipment[i + 1].SNMP_relOID + "1.0";
                                else
                                    return "";
                            }
                        }
                    }
                }
            }
            // The empty string is also the result when no sub-equipment matches.
            return "";
        }

        /// <summary>
        /// Writes value to the node named by OID and returns a numeric status: 0 on success, 6 when
        /// this equipment's write check fails for its own range, and 4, 12, 13 or 16 for the cases
        /// below. Column 3 of the description, config and control tables, and their by-id nodes,
        /// reach an entry's setter. Other listed nodes answer 4. An OID that nothing here or below
        /// accepts ends as 2.
        /// </summary>
        public int SNMP_Set(string OID, string value, int auth_id)
        {
            string[] strOID = OID.Remove(0, this.SNMP_relOID.Length).Split(new char[] { '.' });
            int[] OIDarray = new Int32[strOID.Length];
            for (int i = 0; i < (OIDarray.Length); i++)
            {
                // Int32.Parse is unguarded here, so a non-numeric component throws instead of
                // producing a status code.
                OIDarray[i] = Int32.Parse(strOID[i]);
            }
            if (OIDarray.Length > 1)
            {
                // As in SNMP_Get, only first components up to 16 are checked against this
                // equipment's write permission. Other first components defer to sub-equipment.
                if ((OIDarray[0] <= 16) && !IsWriteAllowed(auth_id))
                {
                    return 6;
                }
                //----------------------------------------------------------------------
                // case sur le début de OID 
                // 1. ... 1 = Status
                // 2. ... 1 = SeverityType
                // 3. ... 1 = SeverityLevel
                // 10. ...  1 0 = getDescriptionTableSize   = XXX_<ElementName>_descriptionTable_size
                //          2 1 x y = getDescriptionTableEntryValue
                //                                          = XXX_<ElementName>_descriptionTable_x_y
                //                                          x allant de 1 à size
                //                                          y allant de 1 à 4 dans l'ordre suivant: id, name, licenceIsOk
                //          3 n = getDescriptionTableEntryById (n id de l'element, returns )
                // 11. ... 1 0 = getAlarmTableSize          = XXX_<ElementName>_alarmTable_size
                //          2 1 x y = getDescriptionTableEntryValue
                //                                          = XXX_<ElementName>_alarmTable_x_y 
                //          y allant de 1 à 8 dans l'ordre suivant: id, name, is_on, severityType, severityLevel, startTime, stopTime, licenceIsOk
                //          3 n = getDescriptionTableEntryById (n id de l'element, returns )
                // 12. ... 1 0 = getEventTableSize          = XXX_<ElementName>_eventTable_size
                //          2 1 x y = getDescriptionTableEntryValue
                //                                          = XXX_<ElementName>_eventTable_x_y 
                //                                          y allant de 1 à 5 dans l'ordre suivant: id, name, startTime, severityType, severityLevel
                //          3 n = getDescriptionTableEntryById (n id de l'element, returns )
                // 13. ... 1 0 = getDataTableSize           = XXX_<ElementName>_dataTable_size
                //          2 1 x y = getDataTableEntryValue
                //                                          = XXX_<ElementName>_dataTable_x_y 
                //                                          y allant de 1 à 4 dans l'ordre suivant: id, name, value, licenceIsOk
                //          3 n = getDataTableEntryById (n id de l'element, returns )
                // 15. ... 1 0 = getConfigTableSize         = XXX_<ElementName>_configTable_size
                //          2 1 x y = getConfigTableEntryValue
                //                                          = XXX_<ElementName>_configTable_x_y 
                //                                          y allant de 1 à 4 dans l'ordre suivant: id, name, value, licenceIsOk
                //          3 n = getConfigTableEntryById (n id de l'element, returns )
                // 16. ... 1 0 = getControlTableSize         = XXX_<ElementName>_configTable_size
                //          2 1 x y = getControlTableEntryValue
                //                                          = XXX_<ElementName>_configTable_x_y 
                //                                          y allant de 1 à 4 dans l'ordre suivant: id, name, execute
                //          3 n = getControlTableEntryById (n id de l'element, returns )
                switch (OIDarray[0])
                {
                    case 1:
                        {
                            // Status '1.0' is refused with 4. Scalars 2 and 3 have no case, so
                            // they end as 2 after the sub-equipment search.
                            if (OIDarray[1] == 0)
                            {
                                return 4;
                            }
                            break;
                        }
                    case 10: // descriptionTable
                        {
                            if (OIDarray.Length == 3)
                            {
                                // The size node of every table answers 4.
                                if (OIDarray[1] == 1 && OIDarray[2] == 0)
                                {
                                    return 4;
                                }
                            }
                            else if (OIDarray.Length == 5)
                            {
                                if (OIDarray[4] > 0 && OIDarray[4] <= this.TableDescription.Count && OIDarray[1] == 2 && OIDarray[2] == 1) // strOID[1] == numColumn (ici 2)  OIDarray[2] == numEntry (ici 1)
                                {
                                    if (OIDarray[3] == 1) // id
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 2) // name
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 3) // licenceIsOk
                                    {
                                        // Column 3 is written through SetIfLicenceIsOk with the
                                        // current license, and the result maps OK→0,
                                        // NEED_LICENSE→13 and READ_ONLY_VARIABLE→4. Any other code
                                        // leaves the if chain and breaks, ending as 2 unless a
                                        // sub-equipment accepts the OID. Column 4 has no branch
                                        // and also ends as 2.
                                        SomeEnum.SetValueCode ok = this.TableDescription[(int)OIDarray[4] - 1].SetIfLicenceIsOk(value, this.minenorMonitoringGlobals.myLicense);
                                        if (ok == SomeEnum.SetValueCode.OK)
                                        {
                                            return 0;
                                        }
                                        else if (ok == SomeEnum.SetValueCode.NEED_LICENSE)
                                        {
                                            return 13;
                                        }
                                        else if (ok == SomeEnum.SetValueCode.READ_ONLY_VARIABLE)
                                        {
                                            return 4;
                                        }
                                    }
                                }
                            }
                            else if (OIDarray.Length == 4 && OIDarray[3] == 0)
                            {
                                // Any four-component OID ending in 0 is taken as a by-id write,
                                // because the second component is not checked. It uses the same
                                // result mapping as column 3, and an unknown id ends as 2.
                                int idelem = this.GetNumDescription(OIDarray[2]);
                                if (idelem != -1)
                                {
                                    SomeEnum.SetValueCode ok = this.TableDescription[idelem].SetIfLicenceIsOk(value, this.minenorMonitoringGlobals.myLicense);
                                    if (ok == SomeEnum.SetValueCode.OK)
                                    {
                                        return 0;
                                    }
                                    else if (ok == SomeEnum.SetValueCode.NEED_LICENSE)
                                    {
                                        return 13;
                                    }
                                    else if (ok == SomeEnum.SetValueCode.READ_ONLY_VARIABLE)
                                    {
                                        return 4;
                                    }
                                }
                            }
                            break;
                        }
                    case 11: // AlarmTable
                        {
                            if (OIDarray.Length == 3)
                            {
                                if (OIDarray[1] == 1 && OIDarray[2] == 0)
                                {
                                    return 4;
                                }
                            }
                            else if (OIDarray.Length == 5)
                            {
                                // Alarm columns 1 to 6 are refused with 4. Columns 7 and 8 are not
                                // listed and end as 2.
                                if (OIDarray[4] > 0 && OIDarray[4] <= this.TableAlarm.Count && OIDarray[1] == 2 && OIDarray[2] == 1) // strOID[1] == numColumn (ici 2)  OIDarray[2] == numEntry (ici 1)
                                {
                                    if (OIDarray[3] == 1) // id
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 2) // name
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 3) // is_on (value)
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 4) // severity_type
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 5) // severity_level
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 6) // startTime
                                    {
                                        return 4;
                                    }
                                }
                            }
                            break;
                        }
                    case 12: // EventTable
                        {
                            if (OIDarray.Length == 3)
                            {
                                if (OIDarray[1] == 1 && OIDarray[2] == 0)
                                {
                                    return 4;
                                }
                            }
                            else if (OIDarray.Length == 5)
                            {
                                // Event columns 1 to 4 answer 4, and columns 5 to 7 end as 2.
                                if (OIDarray[4] > 0 && OIDarray[4] <= this.TableEvent.Count && OIDarray[1] == 2 && OIDarray[2] == 1) // strOID[1] == numColumn (ici 2)  OIDarray[2] == numEntry (ici 1)
                                {
                                    if (OIDarray[3] == 1) // num
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 2) // id
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 3) // name
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 4) // startTime
                                    {
                                        return 4;
                                    }
                                }
                            }
                            break;
                        }

                    case 13: // DataTable
                        {
                            if (OIDarray.Length == 3)
                            {
                                if (OIDarray[1] == 1 && OIDarray[2] == 0)
                                {
                                    return 4;
                                }
                            }
                            else if (OIDarray.Length == 5)
                            {
                                // Data columns 1 to 3 answer 4. Column 4 and by-id OIDs have no
                                // branch and end as 2.
                                if (OIDarray[4] > 0 && OIDarray[4] <= this.TableData.Count && OIDarray[1] == 2 && OIDarray[2] == 1) // strOID[1] == numColumn (ici 2)  OIDarray[2] == numEntry (ici 1)
                                {
                                    if (OIDarray[3] == 1) // id
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 2) // name
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 3) // value
                                    {
                                        return 4;
                                    }
                                }
                            }
                            break;
                        }

                    case 15: // ConfigTable
                        {
                            if (OIDarray.Length == 3)
                            {
                                if (OIDarray[1] == 1 && OIDarray[2] == 0)
                                {
                                    return 4;
                                }
                            }
                            else if (OIDarray.Length == 5)
                            {
                                if (OIDarray[4] > 0 && OIDarray[4] <= this.TableConfig.Count && OIDarray[1] == 2 && OIDarray[2] == 1) // strOID[1] == numColumn (ici 2)  OIDarray[2] == numEntry (ici 1)
                                {
                                    if (OIDarray[3] == 1) // id
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 2) // name
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 3) // value
                                    {
                                        // Config writes go through SetIfLicenceIsOkAndLog, which
                                        // also receives this equipment, and the result maps OK→0,
                                        // NEED_LICENSE→13 and every other code→12. Once the row is
                                        // valid, a column 3 write always returns one of these
                                        // three codes.
                                        SomeEnum.SetValueCode ok = this.TableConfig[(int)OIDarray[4] - 1].SetIfLicenceIsOkAndLog(value, this, this.minenorMonitoringGlobals.myLicense);
                                        if (ok == SomeEnum.SetValueCode.OK)
                                        {
                                            return 0;
                                        }
                                        else if (ok == SomeEnum.SetValueCode.NEED_LICENSE)
                                        {
                                            return 13;
                                        }
                                        else
                                        {
                                            return 12;
                                        }
                                    }
                                }
                            }
                            else if (OIDarray.Length == 4
                                && OIDarray[3] == 0)    // select montiorgin node by id
                            {
                                // A by-id config write uses the same mapping. Any four-component
                                // OID ending in 0 is treated as an id lookup, and an unknown id
                                // falls through to 2.
                                int idelem = this.GetNumConfig(OIDarray[2]);
                                if (idelem != -1)
                                {
                                    SomeEnum.SetValueCode ok = this.TableConfig[idelem].SetIfLicenceIsOkAndLog(value, this, this.minenorMonitoringGlobals.myLicense);
                                    if (ok == SomeEnum.SetValueCode.OK)
                                    {
                                        return 0;
                                    }
                                    else if (ok == SomeEnum.SetValueCode.NEED_LICENSE)
                                    {
                                        return 13;
                                    }
                                    else
                                    {
                                        return 12;
                                    }
                                }
                            }  
                            break;
                        }
                    case 16: // ControlTable
                        {
                            if (OIDarray.Length == 3)
                            {
                                if (OIDarray[1] == 1 && OIDarray[2] == 0)
                                {
                                    return 4;
                                }
                            }
                            else if (OIDarray.Length == 5)
                            {
                                if (OIDarray[4] > 0 && OIDarray[4] <= this.TableControl.Count && OIDarray[1] == 2 && OIDarray[2] == 1) // strOID[1] == numColumn (ici 2)  OIDarray[2] == numEntry (ici 1)
                                {
                                    if (OIDarray[3] == 1) // id
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 2) // name
                                    {
                                        return 4;
                                    }
                                    else if (OIDarray[3] == 3) // value
                                    {
                                        // Writing column 3 of a control runs it with value through
                                        // ExecuteIfLicenceIsOk. The result maps NEED_LICENSE→13,
                                        // BAD_ARGUMENT→12 and ACCESS_DENIED or
                                        // READ_ONLY_VARIABLE→16. Any other code, OK included,
                                        // gives 0.
                                        SomeEnum.SetValueCode ok = this.TableControl[(int)OIDarray[4] - 1].ExecuteIfLicenceIsOk(value, this.minenorMonitoringGlobals.myLicense);
                                        if (ok == SomeEnum.SetValueCode.NEED_LICENSE)
                                        {
                                            return 13;
                                        }
                                        else if (ok == SomeEnum.SetValueCode.BAD_ARGUMENT)
                                        {
                                            return 12;
                                        }
                                        else if (ok == SomeEnum.SetValueCode.ACCESS_DENIED || ok == SomeEnum.SetValueCode.READ_ONLY_VARIABLE)
                                        {
                                            return 16;  // commit failed
                                        }
                                        else
                                        {
                                            return 0;
                                        }
                                    }
                                }
                            }
                            else if (OIDarray.Length == 4
                                && OIDarray[3] == 0)    // select montiorgin node by id
                            {
                                // A by-id execute uses the same mapping. An unknown id falls to
                                // the sub-equipment search and then to 2.
                                int idelem = this.GetNumControl(OIDarray[2]);
                                if (idelem != -1)
                                {
                                    SomeEnum.SetValueCode ok = this.TableControl[idelem].ExecuteIfLicenceIsOk(value, this.minenorMonitoringGlobals.myLicense);
                                    if (ok == SomeEnum.SetValueCode.NEED_LICENSE)
                                    {
                                        return 13;
                                    }
                                    else if (ok == SomeEnum.SetValueCode.BAD_ARGUMENT)
                                    {
                                        return 12;
                                    }
                                    else if (ok == SomeEnum.SetValueCode.ACCESS_DENIED || ok == SomeEnum.SetValueCode.READ_ONLY_VARIABLE)
                                    {
                                        return 16;  // commit failed
                                    }
                                    else
                                    {
                                        return 0;
                                    }
                                }
                            }  
                            break;
                        }
                    // Component 14 and unknown tables fall to the sub-equipment search.
                    case 14: // network Administration          (Optional)
                    default:
                        {
                            break;
                        }
                }
                // The first matching sub-equipment with myLevel below 4 gets the write, and its
                // code is returned as is. A 2 from it is not retried on later siblings.
                for (int i = 0; i < this.ListOfSubEquipment.Count; i++)
                {
                    if (OID.StartsWith(ListOfSubEquipment[i].SNMP_relOID))
                    {
                        if (ListOfSubEquipment[i].myLevel < 4)
                        {
                            return ListOfSubEquipment[i].SNMP_Set(OID, value, auth_id);
                        }
                    }
                }
            }
            // Error
            return 2; // WRONG_NAME = 2,	// set error
        }

        /// <summary>
        /// Returns input with its first character upper-cased by the current culture and the rest
        /// unchanged: 'alarm' becomes 'Alarm'. An empty string makes Substring throw, and so does
        /// null.
        /// </summary>
        private string TurnFirstToUpper(string input)
        {
            string first = input.Substring(0, 1);
            return (first.ToUpper() + input.Remove(0, 1));
        }

        /// <summary>
        /// Returns input with its first character lower-cased by the current culture: 'Alarm'
        /// becomes 'alarm'. Empty or null input throws, the same as TurnFirstToUpper.
        /// </summary>
        private string TurnFirstToLower(string input)
        {
            string first = input.Substring(0, 1);
            return (first.ToLower() + input.Remove(0, 1));
        }
    }
}
