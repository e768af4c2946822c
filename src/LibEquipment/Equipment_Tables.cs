/*
 * Holds the element tables of an equipment node (descriptions, alarms, events, data, config,
 * control) and its list of sub-equipments, and evaluates the user-defined PLC expressions that
 * feed the PLC data and alarm elements. An expression string is first prepared by
 * PrepareExpressionEval, which registers each "@(name)" token as a variable.
 * RefreshVarsExpressionEval then resolves each token against this equipment, the site, the energy
 * system or one of their sub-equipments, and GetFloatFromEval or GetBoolFromEval evaluate the
 * result. The sub-equipment list is kept consistent through AddSubEquipment, RemoveSubEquipment
 * and the MustBeRemoved sweep, which raise needRefreshSub. The *_Mod properties resolve the
 * literal value "inherit" by walking up the parent chain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Web;

using Minenor.LibCanOpen;
using Minenor.LibElements;
using Minenor.ExpressionEvaluation;

namespace Minenor.LibEquipment
{
    public abstract partial class Equipment
    {
        /// <summary>
        /// indicates whether we have to use our parent access rights.
        /// </summary>
        public bool SeeParentForSecurity;

        public SomeEnum.severity_type MinimalSeverityForTraps;

        public bool NewEventsToPostToPrimary;

        public bool NewEventsToPostToSecondary;


        /// <summary>
        /// true if something needs to be refreshed in the sub-equipments
        /// </summary>
        public bool needRefreshSub;





        string TagName;

        string DisplayName;

        /// <summary>
        /// the level in the site/lsb/dc/elec tree. 
        /// </summary>
        public int myLevel;

        uint _id;

        /// <summary>
        /// Implemented by each concrete equipment type; nothing in this part of the class calls it.
        /// </summary>
        public abstract void UpdateAlarmTableAndStatus();

        /// <summary>
        /// Setting the id always calls RefreshIDs, so the children's stored paths are rebuilt from
        /// this node's current path at once.
        /// </summary>
        public uint id
        {
            get { return _id; }
            set { _id = value; RefreshIDs(); }
        }

        /// <summary>
        /// Rewrites each sub-equipment's parent path and parent XPath as this node's own parent
        /// path plus its relative path, then recurses, so a change at one node reaches every
        /// descendant. This node's own parent paths are left as they are; its parent sets them. An
        /// exception is logged and ends the walk, so children after the failing one keep their old
        /// paths.
        /// </summary>
        public void RefreshIDs()
        {
            try
            {
                for (int i = 0; i < ListOfSubEquipment.Count; i++)
                {
                    ListOfSubEquipment[i].myParentPath = this.myParentPath + this.GetRelPath();
                    ListOfSubEquipment[i].myParentXPath = this.myParentXPath + this.GetRelXPath();
                    ListOfSubEquipment[i].RefreshIDs();
                }
            }
            catch (Exception E)
            {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(E);
            }
        }


        string _myParentPath;
        string _myParentXPath;
        public string myParentPath
        {
            get
            {
                return _myParentPath;
            }
            set
            {
                _myParentPath = value;
            }
        }

        public string myParentXPath
        {
            get
            {
                return _myParentXPath;
            }
            set
            {
                _myParentXPath = value;
            }
        }

       

        public SomeEnum.Status myStatus;
        public SomeEnum.severity_type myAlarmSeverityType;
        public int myAlarmSeverityLevel;

        /// <summary>
        /// Backing lists for the tables; each starts empty and is filled by the matching Init*
        /// method or by the Add* helpers below.
        /// </summary>
        List<ElementDescription> _TableDescription = new List<ElementDescription>();


        List<ElementAlarm> _TableAlarm = new List<ElementAlarm>();
        List<ElementEvent> _TableEvent = new List<ElementEvent>();

        //a equipment that got marked as mustBeRemoved will be removed the next time
        // a sub-equipment check is done
        public bool MustBeRemoved;

        public uint PLC_Data_num;
        public uint PLC_Alarm_num;

        SomeEnum.PostStatus PostServerPrimaryStatus;
		SomeEnum.PostStatus PostServerSecondaryStatus;
        int PostPrimaryUpToId;
        int PostSecondaryUpToId;

        List<ElementData> _TableData = new List<ElementData>();
        List<ElementConfig> _TableConfig = new List<ElementConfig>();
        List<ElementControl> _TableControl = new List<ElementControl>();
        List<Equipment> _ListOfSubEquipment = new List<Equipment>();

        

        CanOpenNode _myElementCanOpen;

        public abstract void RefreshSlow();
        public abstract void InitTableDescription();
        public abstract void InitTableAlarm();
        public abstract void InitTableData();
        public abstract void InitTableConfig();
        public abstract void InitTableControl();
        public abstract void RefreshSubElements(bool recursive);
        /// <summary>
        /// Passed to every PLC data element built by AddStandardEquipmentPLCDataWithConfig together
        /// with TableData.
        /// </summary>
        public List<ElementDataRecord> elementDataRecords;


        /// <summary>
        /// Default body for RefreshSubElements. Flagged children are removed before the list is
        /// sorted, so sorting never has to handle them. needRefreshSub is cleared even though the
        /// removal step may have just set it. With recursive true, each remaining child's own
        /// (virtual) RefreshSubElements runs, so the whole subtree is refreshed depth first.
        /// </summary>
        public void RefreshSubElements_Default(bool recursive)
        {
            CheckSubEquipmentToRemove();
            ListOfSubEquipment.Sort(new MyEquipmentSorter());
            needRefreshSub = false;

            if (recursive)
            {
                foreach (Equipment equip in ListOfSubEquipment)
                {
                    equip.RefreshSubElements(recursive);
                }
            }
        }

        public abstract void ExecuteOnSubEquipmentListChanged();

        /// <summary>
        /// Each table is cleared just before its Init method runs, so calling this again rebuilds
        /// the tables instead of appending duplicates. The event table is not touched.
        /// </summary>
        public void InitTableAll()
        {
            TableDescription.Clear();
            InitTableDescription();
            TableAlarm.Clear();
            InitTableAlarm();
            TableData.Clear();
            InitTableData();
            TableConfig.Clear();
            InitTableConfig();
            TableControl.Clear();
            InitTableControl();
        }

        public List<ElementDescription> TableDescription
        {
            get { return _TableDescription; }
            set { _TableDescription = value; }
        }

        /// <summary>
        /// Builds a fresh list on every read, with the ids sorted ascending and duplicates kept.
        /// For example, description ids 7, 2, 7 give [2, 7, 7].
        /// </summary>
        public List<int> TableDescriptionListIDs
        {
            get
            {
                List<int> Liste = new List<int>();
                for (int i = 0; i < TableDescription.Count; i++)
                {
                    Liste.Add(TableDescription[i].id);
                }
                Liste.Sort();
                return Liste;
            }
        }


        public List<ElementAlarm> TableAlarm
        {
            get { return _TableAlarm; }
            set { _TableAlarm = value; }
        }

        /// <summary>
        /// Same as TableDescriptionListIDs, but for the alarm table.
        /// </summary>
        public List<int> AlarmTableListIDs
        {
            get
            {
                List<int> Liste = new List<int>();
                for (int i = 0; i < TableAlarm.Count; i++)
                {
                    Liste.Add(TableAlarm[i].id);
                }
                Liste.Sort();
                return Liste;
            }
        }



        public List<ElementEvent> TableEvent
        {
            get { return _TableEvent; }
            set { _TableEvent = value; }
        }

        /// <summary>
        /// Same as TableDescriptionListIDs, but for the event table.
        /// </summary>
        public List<int> TableEventListIDs
        {
            get
            {
                List<int> Liste = new List<int>();
                for (int i = 0; i < TableEvent.Count; i++)
                {
                    Liste.Add(TableEvent[i].id);
                }
                Liste.Sort();
                return Liste;
            }
        }

        /// <summary>
        /// Replaces anExpr with a new evaluator for the given expression, so the caller's variable
        /// (often captured by a delegate) points to the new object from then on. Each "@(name)"
        /// token becomes a variable with the temporary value 5. RefreshVarsExpressionEval then
        /// swaps in the real values, and one trial evaluation checks that the expression runs. On
        /// any failure the result is BAD_ARGUMENT, but the new evaluator is still stored in anExpr.
        /// </summary>
        public SomeEnum.SetValueCode PrepareExpressionEval(ref ExpressionEval anExpr, string expression)
        {
            anExpr = new ExpressionEval(minenorMonitoringGlobals);
            anExpr.Expression = expression;

            string[] array = expression.Split('@');
            if (array == null)
			{
				return SomeEnum.SetValueCode.BAD_ARGUMENT;
			}

            // Index 0 is skipped because it holds the text before the first '@'. Example:
            // "@(dc1data12) > 3" splits into "" and "(dc1data12) > 3". In the second part ")" is
            // at 10, so Substring(1, 9) gives the variable "dc1data12".
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].StartsWith("("))
                {
                    int pos = array[i].IndexOf(")");
                    if (pos != -1)
                    {
                        anExpr.SetVariable(array[i].Substring(1, pos - 1), 5);
                    }
                }
            }
            if (RefreshVarsExpressionEval(ref anExpr) == false)
			{
				return SomeEnum.SetValueCode.BAD_ARGUMENT;
			}

            try
            {
				anExpr.Evaluate();
                return SomeEnum.SetValueCode.OK;
            }
            catch (Exception E)
            {
                this.minenorMonitoringGlobals.debug.AddToList_Exceptions(E);
                return SomeEnum.SetValueCode.BAD_ARGUMENT;
            }
        }

        /// <summary>
        /// Fills in every variable whose name contains "data", "alarm", "severity_level" or
        /// "severity_type" with a live value. The text before the keyword chooses the equipment,
        /// and the text after "data" or "alarm" is the element id. Returns false as soon as an
        /// equipment, an id or an element cannot be found, or if an exception occurs. Variables
        /// filled in before that point keep their new values. Variables without any of the keywords
        /// are left as they are.
        /// </summary>
        public bool RefreshVarsExpressionEval(ref ExpressionEval anExpr)
        {
			try
			{
                // The keys are copied into an array first, so the loop below can assign values
                // without iterating the live key collection it is changing.
                string[] keys = new string[anExpr._variables.Keys.Count];
                int i = 0;
                foreach (String key in anExpr._variables.Keys)
                {
                    keys[i] = key;
                    i++;
                }

                foreach (string key in keys)
                {
                    // The first occurrence of each keyword is used, and "data" wins over "alarm",
                    // which wins over the two severity keywords. An equipment prefix that itself
                    // contains one of these words would therefore be split in the wrong place.
                    int pos1 = key.IndexOf("data");
                    int pos2 = key.IndexOf("alarm");
                    int pos3 = key.IndexOf("severity_level");
                    int pos4 = key.IndexOf("severity_type");
                    if (pos1 != -1 || pos2 != -1 || pos3 != -1 ||pos4 != -1)
                    {
                        string shortname;
                        shortname = "";
                        if (pos1 != -1)
                        {
                            shortname = key.Substring(0, pos1);
                        }
                        else if (pos2 != -1)
                        {
                            shortname = key.Substring(0, pos2);
                        }
                        else if (pos3 != -1)
                        {
                            shortname = key.Substring(0, pos3);
                        }
                        else if (pos4 != -1)
                        {
                            shortname = key.Substring(0, pos4);
                        }

                        Equipment theEquip;
                        theEquip = null;
                        // Prefix rules: empty means this equipment; "dc..." is looked up under
                        // EnergySystem1 as "es1_" + prefix; "sa..." is looked up under the site as
                        // "s" + site id + "_" + prefix (e.g. "sa2" on site 7 gives "s7_sa2"); any
                        // other "s..." is the site itself; "es..." is EnergySystem1. "sa" must be
                        // tested before "s" because "s" also matches it.
                        if (shortname == "")
                        {
                            theEquip = this;
                        }
                        else if (shortname.StartsWith("dc") == true)
                        {
                            theEquip = this.minenorMonitoringGlobals.site.EnergySystem1.GetSubEquipmentByShort("es1_" + shortname);
                        }
                        else if (shortname.StartsWith("sa") == true)
                        {
                            theEquip = this.minenorMonitoringGlobals.site.GetSubEquipmentByShort("s" + (minenorMonitoringGlobals.site.id.ToString() + "_" + shortname));
                        }
                        else if (shortname.StartsWith("s") == true)
                        {
                            theEquip = this.minenorMonitoringGlobals.site;
                        }
                        else if (shortname.StartsWith("es") == true)
                        {
                            theEquip = this.minenorMonitoringGlobals.site.EnergySystem1;
                        }

                        // An unknown prefix leaves theEquip null, and the whole refresh fails.
                        int parsed = 0;
                        if (theEquip == null)
                        {
                            return false;
                        }

                        // Example: for "dc1data12" pos1 is 3, so the id text is Substring(7) =
                        // "12". The parse is given the bounds 1 and 5000, and data element 12 of
                        // the chosen equipment supplies its current value.
                        if (pos1 != -1)
                        {
                            if (SomeFunctions.TryParseAndWriteInt(key.Substring(pos1 + "data".Length), ref parsed, false, 1, 5000) == true)
                            {
                                ElementData theData = theEquip.GetElementDataByID((int)parsed);
                                if (theData != null)
                                {
                                    anExpr._variables[key] = theData.getObject();
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else if (pos2 != -1)
                        {
                            if (SomeFunctions.TryParseAndWriteInt(key.Substring(pos2 + "alarm".Length), ref parsed, false, 1, 5000) == true)
                            {
                                ElementAlarm theAlarm = theEquip.GetElementAlarmByID((int)parsed);
                                if (theAlarm != null)
                                {
                                    // Alarm variables are stored as the strings "True" or "False",
                                    // not as bool values.
                                    if (theAlarm.is_on)
                                    {
                                        anExpr._variables[key] = "True";
                                    }
                                    else
                                    {
                                        anExpr._variables[key] = "False";
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else if (pos3 != -1)
                        {
                            // The severity level is stored as an int and the severity type as its
                            // string form; neither reads an id after the keyword.
                            anExpr._variables[key] = theEquip.myAlarmSeverityLevel;
                        }
                        else if (pos4 != -1)
                        {
                            anExpr._variables[key] = SomeEnum.severity_typeToString(theEquip.myAlarmSeverityType);
                        }
                    }
                }
                return true;
			}
			catch (Exception E)
			{
				this.minenorMonitoringGlobals.debug.AddToList_Exceptions(E);
				return false;
			}
        }

        /// <summary>
        /// Refreshes the variables, then evaluates and converts the result to a boxed float. A
        /// double, float or int result is cast, a bool gives 1 or 0, and any other result type
        /// gives null. A null evaluator, a failed refresh or an exception also gives null, so
        /// callers treat null as "no value". For the numeric types, Evaluate runs a second time to
        /// produce the returned value.
        /// </summary>
        public object GetFloatFromEval(ref ExpressionEval anExpr)
        {
            // refresh the expr variables
            try
            {
                if (anExpr != null)
                {
                    if (RefreshVarsExpressionEval(ref anExpr) == true)
                    {
                        object theResultat;

                        theResultat = anExpr.Evaluate();

                        if (theResultat.GetType() == typeof(double))
                        {
                            return (float)((double)anExpr.Evaluate());
                        }
                        else if (theResultat.GetType() == typeof(float))
                        {
                            return (float)anExpr.Evaluate();
                        }
                        else if (theResultat.GetType() == typeof(int))
                        {
                            return (float)((int)anExpr.Evaluate());
                        }
                        else if (theResultat.GetType() == typeof(bool))
                        {
                            if ((bool)theResultat == true)
                            {
                                return 1f;
                            }
                            else
                            {
                                return 0f;
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception E)
            {
                this.minenorMonitoringGlobals.debug.AddToList_Exceptions(E);
                return null;
            }
        }

        /// <summary>
        /// Any failure (null evaluator, refresh failure or exception) gives false, so an alarm
        /// driven by a broken expression reads as not active.
        /// </summary>
        public bool GetBoolFromEval(ref ExpressionEval anExpr)
        {
            try
            {
                if (anExpr != null)
                {
                    if (RefreshVarsExpressionEval(ref anExpr) == true)
                    {
                        return anExpr.EvaluateBool();
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
			catch (Exception E)
			{
				this.minenorMonitoringGlobals.debug.AddToList_Exceptions(E);
				return false;
			}
        }

        /// <summary>
        /// Null gives "Error". Doubles and floats are formatted with
        /// MinenorStaticVars.theCultureInfo so the decimal separator does not depend on the machine
        /// culture; any other type uses its own ToString.
        /// </summary>
        public string ObjectToString(object o)
        {
            if (o == null)
            {
                 return "Error";
            }
			if (o.GetType() == typeof(double))
			{
				return ((double)o).ToString(MinenorStaticVars.theCultureInfo);
			}
			else if (o.GetType() == typeof(float))
			{
				return ((float)o).ToString(MinenorStaticVars.theCultureInfo);
			}
			else
			{
				return o.ToString();
			}
        }

        /// <summary>
        /// Creates user PLC data slot i: a data element with id 350 + i, a name config with id 1301
        /// + (i - 1) * 10 and an expression config with id 1302 + (i - 1) * 10. For example, i = 3
        /// gives data 353 and configs 1321 and 1322. Values of i outside 0 to 20 are ignored, and
        /// nothing is added if the data id already exists, so repeated calls for the same slot add
        /// nothing more.
        /// </summary>
        public void AddStandardEquipmentPLCDataWithConfig(int i)
        {
            if (i >= 0 && i <= 20)
            {
                // This local is captured by every delegate below. When PrepareExpressionEval
                // replaces it through ref, the getters and the expression config all see the new
                // evaluator.
                ExpressionEval eval_D1 = new ExpressionEval(minenorMonitoringGlobals);

                //on garde toutes les 10 pour être assurés qu il n'y a pas de collision
                if (GetElementDataByID(351 + (i-1)) == null)
                {
                    ElementData ED_PLC_1 = null;
                    ED_PLC_1 = new ElementData(TableData, elementDataRecords, 351 + (i - 1), "PLC Data " + i.ToString(), "PLC", "", SomeEnum.Unit.None,

                        delegate()
                        {
                            if (ED_PLC_1.trouble == false)
                            {
                                object answer = GetFloatFromEval(ref eval_D1);
                                if (answer == null)
                                {
                                    ED_PLC_1.trouble = true;
                                    return SomeEnum.GetValueCode.BAD_EQUIPMENT_DATA.ToString();
                                }
                                else
                                {
                                    ED_PLC_1.value = (float)answer;
                                    return ObjectToString(answer);
                                }
                            }
                            else
                            {
                                return SomeEnum.GetValueCode.BAD.ToString();
                            }
                        },

                        delegate()
                        {
                            if (ED_PLC_1.trouble == false)
                            {
                                object answer = GetFloatFromEval(ref eval_D1);
                                if (answer == null)
                                {
                                    ED_PLC_1.trouble = true;
                                    return SomeEnum.GetValueCode.BAD_EQUIPMENT_DATA;
                                }
                                else
                                {
                                    return answer;
                                }
                            }
                            else
                            {
                                return SomeEnum.GetValueCode.BAD;
                            } 
                        },

                        false, "This is a PLC data defined by the user. The data is defined by the 'PLC Data Name' and the 'PLC Data Mathematical Expression' configuration elements.");

                    ElementConfig EC_PLC_1 = new ElementConfig(TableConfig, 1301 + (i - 1) * 10, "PLC Data " + i.ToString() + " Name", "PLC", "", SomeEnum.Unit.None,
                        delegate()
                        {
                            return ED_PLC_1.name;
                        },
                        delegate(string value)
                        {
                            ED_PLC_1.name = value;
                            return SomeEnum.SetValueCode.OK;
                        },
                        "This is the name of the user defined PLC Data", "");

                    ElementConfig EC_PLC_2 = new ElementConfig(TableConfig, 1302 + (i - 1) * 10, "PLC Data " + i.ToString() + " Mathematical Expression", "PLC", "", SomeEnum.Unit.None,
                        delegate()
                        {
                            return eval_D1.Expression;
                        },
                        delegate(string value)
                        {
                            if (PrepareExpressionEval(ref eval_D1, value) == SomeEnum.SetValueCode.OK)
                            {
                                return SomeEnum.SetValueCode.OK;
                            }
                            else
                            {
                                return SomeEnum.SetValueCode.BAD_ARGUMENT;
                            }
                        },
                        "This is the mathematical expression of the data. The syntax for writting mathematical expression is described in the PLC chapter. The PLC data element is the result of the calculation.", "");

                    

                    
                    // Re-sorts the config and data tables by id so the new slot takes its place in
                    // id order.
                    SortTablesConfig();
                    SortTablesData();
                }
            }
        }

        /// <summary>
        /// Creates user PLC alarm slot i: an alarm with id 100 + i, plus name and
        /// boolean-expression configs with ids 1001 + (i - 1) * 10 and 1002 + (i - 1) * 10. For
        /// example, i = 2 gives alarm 102 and configs 1011 and 1012. The alarm starts with severity
        /// none and level 0. Only 0 to 20 is accepted, and an existing alarm id blocks the whole
        /// slot.
        /// </summary>
        public void AddStandardEquipmentPLCAlarmWithConfig(int i)
        {
            if (i >= 0 && i <= 20)
            {
                ExpressionEval eval_AL = new ExpressionEval(minenorMonitoringGlobals);
                if (GetElementAlarmByID(101 + (i-1)) == null)
                {
                    //on laisse des trous de 10 pour être sur qu'il n y a pas de collision
                    ElementAlarm newEA = new ElementAlarm(TableAlarm, 101 + (i-1), "PLC Alarm " + i.ToString(), SomeEnum.severity_type.none, 0,

                        delegate()
                        {
                            return GetBoolFromEval(ref eval_AL);
                        },
                        "This is a PLC alarm defined by the user. The alarm is defined by the 'PLC Alarm Name' and the 'PLC Alarm Boolean Condition' configuration elements.");


                    ElementConfig EC_PLC_1 = new ElementConfig(TableConfig, 1001 + (i-1) * 10, "PLC Alarm " + i.ToString() + " Name", "PLC", "", SomeEnum.Unit.None,
                        delegate()
                        {
                            return newEA.name;
                        },
                        delegate(string value)
                        {
                            newEA.name = value;
                            return SomeEnum.SetValueCode.OK;
                        },
                        "This is the name of the user defined PLC Alarm", "");

                    ElementConfig EC_PLC_2 = new ElementConfig(TableConfig, 1002 + (i-1) * 10, "PLC Alarm " + i.ToString() + " Boolean Expression", "PLC", "", SomeEnum.Unit.None,
                        delegate()
                        {
                            return eval_AL.Expression;
                        },
                        delegate(string value)
                        {
                            if (PrepareExpressionEval(ref eval_AL, value) == SomeEnum.SetValueCode.OK)
                            {
                                return SomeEnum.SetValueCode.OK;
                            }
                            else
                            {
                                return SomeEnum.SetValueCode.BAD_ARGUMENT;
                            }
                        },
                        "This is the boolean expression of the alarm. When the expression calculation is true, the alarm is set (after the alarm set delay). When the expression calculation is false, the alarm is cleared (after the clear delay). The syntax for writting boolean expression is described in the PLC chapter", "");


                    // Re-sorts the alarm and config tables by id after the new elements.
                    SortTablesAlarm();
                    SortTablesConfig();
                }
            }
        }

        /// <summary>
        /// Adds the fixed event-related control elements with ids 501, 502, 511, 512 and 521. The
        /// two clear commands and the reset command ignore the written value. The two add commands
        /// use the written text as the new event's name, at severity none or major. Every handler
        /// answers COMMAND_EXECUTED.
        /// </summary>
        public void AddStandardEquipmentControl()
        {
            //on garde toutes les 10 pour être assurés qu il n'y a pas de collision
            ElementControl EC_1 = new ElementControl(TableControl, 501, "Clear My Events", "Event", "", 
                delegate(string value)
                {
                    ClearMyEvents();
                    return SomeEnum.SetValueCode.COMMAND_EXECUTED;
                },
                "By writing '1' to this control element, all the events of this equipment will be cleared.", false, 
                null);

            ElementControl EC_2 = new ElementControl(TableControl, 502, "Clear All Events", "Event", "",
                delegate(string value)
                {
                    ClearMyEventsAndChildEvents();
                    return SomeEnum.SetValueCode.COMMAND_EXECUTED;
                },
                "By writing '1' to this control element, all the events of this equipment and all the events of all the sub-equipments will be cleared.", false, 
                null);

            // The final delegate on the add controls returns a fixed sample text; the clear and
            // reset controls pass null there.
            ElementControl EC_3 = new ElementControl(TableControl, 511, "Add Event", "Event", "",
                delegate(string value)
                {
                    AddEvent(new ElementEvent(GetUniqueEventID(), value, SomeEnum.severity_type.none));
                    return SomeEnum.SetValueCode.COMMAND_EXECUTED;
                },
                "This control element adds an event of severity none. The event name is the text written to this control element", true,
                delegate()
                {
                    return "Test Event";
                });

            ElementControl EC_4 = new ElementControl(TableControl, 512, "Add Major Event", "Event", "",
                delegate(string value)
                {
                    AddEvent(new ElementEvent(GetUniqueEventID(), value, SomeEnum.severity_type.major));
                    return SomeEnum.SetValueCode.COMMAND_EXECUTED;
                },
                "This control element adds an event of severity major. The event name is the text written to this control element", true,
                delegate()
                {
                    return "Test Major Event";
                });

            ElementControl EC_5 = new ElementControl(TableControl, 521, "Reset Default Names", "Event", "",
                delegate(string value)
                {
                    ResetDefaultNames();
                    return SomeEnum.SetValueCode.COMMAND_EXECUTED;
                },
                "This control element adds an event of severity major. The event name is the text written to this control element", false,
                null);
        }
        /// <summary>
        /// Restores default names in the description, alarm, data, config and control tables;
        /// events are not touched.
        /// </summary>
        public void ResetDefaultNames()
        {
            foreach (ElementDescription ED in TableDescription)
            {
                ED.ResetDefaultName();
            }
            foreach (ElementAlarm EA in TableAlarm)
            {
                EA.ResetDefaultName();
            }
            foreach (ElementData ED in TableData)
            {
                ED.ResetDefaultName();
            }
            foreach (ElementConfig EC in TableConfig)
            {
                EC.ResetDefaultName();
            }
            foreach (ElementControl EC in TableControl)
            {
                EC.ResetDefaultName();
            }
        }
        

        /// <summary>
        /// Sorts ascending by id while holding a lock on the list itself; this excludes only other
        /// code that locks the same list. List.Sort is not stable, so elements with equal ids may
        /// swap places. The four sort methods below work the same way on their own tables.
        /// </summary>
        public void SortTablesConfig()
        {
            lock (this.TableConfig)
            {
                this.TableConfig.Sort(delegate(ElementConfig EC1, ElementConfig EC2)
                {
                    return EC1.id.CompareTo(EC2.id);
                }
                );
            }
        }

        public void SortTablesAlarm()
        {
            lock (this.TableAlarm)
            {
                this.TableAlarm.Sort(delegate(ElementAlarm EA1, ElementAlarm EA2)
                {
                    return EA1.id.CompareTo(EA2.id);
                }
                );
            }
        }

        public void SortTablesData()
        {
            lock (this.TableData)
            {
                this.TableData.Sort(delegate(ElementData ED1, ElementData ED2)
                {
                    return ED1.id.CompareTo(ED2.id);
                }
                );
            }
        }

        public void SortTablesControl()
        {
            lock (this.TableControl)
            {
                this.TableControl.Sort(delegate(ElementControl EC1, ElementControl EC2)
                {
                    return EC1.id.CompareTo(EC2.id);
                }
                );
            }
        }

        public void SortTableDescription()
        {
            lock (this.TableDescription)
            {
                this.TableDescription.Sort(delegate(ElementDescription ED1, ElementDescription ED2)
                {
                    return ED1.id.CompareTo(ED2.id);
                }
                );
            }
        }

        /// <summary>
        /// No duplicate check, and the result is always true. The flag is set before the change
        /// handler runs, so the handler already sees it.
        /// </summary>
        public bool AddSubEquipment(Equipment newEqu)
        {
            this.ListOfSubEquipment.Add(newEqu);
            this.needRefreshSub = true;
            this.ExecuteOnSubEquipmentListChanged();
            return true;
        }

        /// <summary>
        /// Returns false and leaves needRefreshSub unchanged when the equipment is not a direct
        /// child; otherwise it removes it, sets the flag and runs the change handler.
        /// </summary>
        public bool RemoveSubEquipment(Equipment theEqu)
        {
            if (this.ListOfSubEquipment.Contains(theEqu))
            {
                this.ListOfSubEquipment.Remove(theEqu);
                this.needRefreshSub = true;
                this.ExecuteOnSubEquipmentListChanged();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Flagged children are collected first and removed afterwards, because removing from
        /// ListOfSubEquipment inside the foreach over it would break the enumeration. Each removal
        /// goes through RemoveSubEquipment, so the change handler runs once for each removed child.
        /// </summary>
        public void CheckSubEquipmentToRemove()
        {
            List<Equipment> anEquipmentListToRemove = new List<Equipment>();
            foreach (Equipment theEquip in ListOfSubEquipment)
            {
                if (theEquip.MustBeRemoved == true)
                {
                    anEquipmentListToRemove.Add(theEquip);
                }
            }
            for (int i = 0; i < anEquipmentListToRemove.Count; i++)
            {
                this.needRefreshSub = true;
                this.RemoveSubEquipment(anEquipmentListToRemove[i]);
            }
        }

		/// <summary>
		/// The value "inherit" defers to the parent's resolved value, repeating up the chain. A
		/// root that still says "inherit", or one with no parent, returns the literal "inherit".
		/// The post target URL properties below follow the same rule.
		/// </summary>
		public string TrapTargetIPs_Mod
		{
			get
			{
                if (this.TrapTargetIPs == "inherit")
				{
					if (myParent != null)
					{
						return myParent.TrapTargetIPs_Mod;
					}
				}
                return this.TrapTargetIPs;
			}
		}

		public string PostTargetURLPrimary_Mod
		{
			get
			{
                if (this.PostTargetURLPrimary == "inherit")
				{
					if (myParent != null)
					{
						return myParent.PostTargetURLPrimary_Mod;
					}
				}
                return this.PostTargetURLPrimary;
			}
		}

		/// <summary>
		/// Whether the login is inherited depends on PostTargetURLPrimary, not on PostLoginPrimary,
		/// so the primary URL, login and password always come from the same level. The password and
		/// the secondary login and password below work the same way with their own URL.
		/// </summary>
		public string PostLoginPrimary_Mod
		{
			get
			{
                if (this.PostTargetURLPrimary == "inherit")
				{
					if (myParent != null)
					{
						return myParent.PostLoginPrimary_Mod;
					}
				}
                return this.PostLoginPrimary;
			}
		}

		public string PostPasswordPrimary_Mod
		{
			get
			{
                if (this.PostTargetURLPrimary == "inherit")
				{
					if (myParent != null)
					{
						return myParent.PostPasswordPrimary_Mod;
					}
				}
                return this.PostPasswordPrimary;
			}
		}

		public string PostTargetURLSecondary_Mod
		{
			get
			{
                if (this.PostTargetURLSecondary == "inherit")
				{
					if (myParent != null)
					{
						return myParent.PostTargetURLSecondary_Mod;
					}
				}
                return this.PostTargetURLSecondary;
			}
		}

		public string PostLoginSecondary_Mod
		{
			get
			{
                if (this.PostTargetURLSecondary == "inherit")
				{
					if (myParent != null)
					{
						return myParent.PostLoginSecondary_Mod;
					}
				}
                return this.PostLoginSecondary;
			}
		}

		public string PostPasswordSecondary_Mod
		{
			get
			{
                if (this.PostTargetURLSecondary == "inherit")
				{
					if (myParent != null)
					{
						return myParent.PostPasswordSecondary_Mod;
					}
				}
                return this.PostPasswordSecondary;
			}
		}
    }
}
