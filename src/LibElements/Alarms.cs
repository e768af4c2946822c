/*
 * Defines alarm records that add themselves to a caller-supplied list when built. Each record
 * holds a severity type and level, an output relay number and set/clear delays. String-valued
 * setters update those settings with range checks. Each alarm can serialize itself to XML, either
 * as a detached XmlElement or by streaming through an XmlWriter. Alarms scans such a list to
 * report the highest severity among alarms whose is_on flag is true. Apart from the constructors
 * setting it false, no code here changes is_on, the delay counters or the start and stop times;
 * they are only read for output.
 */
using System;
using System.Collections.Generic;
using System.Xml;


namespace Minenor.LibElements
{
    public class ElementAlarm
    {
        /// <summary>
        /// Takes no arguments and returns a Boolean; this class only stores the delegate in
        /// myActivationRules and never calls it.
        /// </summary>
        public delegate Boolean ActivationRules();

        public int id;                      // alarm id
        public string name;                 // name of the alarm
        public string name_def;             // Default name of the alarm
        public int relay_number;            // alarm output relay number

        public Boolean is_on;               // alarm activated
        public int delay_set;               // alarm delay to set active
        public int delay_set_counter;       // used in alarm logic: counter for setting an active (to be set or already set) alarm
        public int delay_clear;             // alarm delay to clear OFF
        public int delay_clear_counter;     // used in alarm logic: counter for clearing an inactive (to be cleared or already cleared) alarm

        /// <summary>
        /// Both times start at DateTime(0), the minimum DateTime value, which the XML writers treat
        /// as a marker for "never set".
        /// </summary>
        public DateTime StartTime;          // time when alarm was set active 
        public DateTime StopTime;           // time when alarm was cleared inactive

        public SomeEnum.severity_type SeverityType;
        /// <summary>
        /// SetSeverityLevel only accepts 0 to 9, but the first constructor stores whatever level it
        /// is given.
        /// </summary>
        public int SeverityLevel;           // severity type translates into this level and presented to Modeling as alarm severity

        /// <summary>
        /// Null means no activation rules were supplied.
        /// </summary>
        public ActivationRules myActivationRules = null;     // not set - ignored

        public string _help;                // help message shown on graphical interface

        /// <summary>
        /// Only addXMLText checks this flag; GetXML_Alarm serializes a disabled alarm as normal.
        /// </summary>
        public bool disabled;

        // Constructor
        public ElementAlarm(List<ElementAlarm> mylist, int anID, string aName, SomeEnum.severity_type aSeverityType, int aSeverityLevel, int _relay_number, ActivationRules Temp_myActivationRules, string ahelp)
        {
            // Default delays are 5 for setting and 2 for clearing; the Set_ delay methods later
            // accept 0 to 9999.
            delay_set = 5;
            delay_clear = 2;

            StartTime = new DateTime(0);
            StopTime = new DateTime(0);

            name = aName;
            // A copy of the construction name is kept so ResetDefaultName can undo later renames.
            name_def = aName;
            SeverityType = aSeverityType;
            SeverityLevel = aSeverityLevel;
            id = anID;
            is_on = false;

            //alarm output relay number
            relay_number = _relay_number;

            // The alarm is added to mylist before _help is assigned; because the list holds the
            // same object, readers of the list still see the help text once construction ends.
            myActivationRules = Temp_myActivationRules;

            //appending myself to a list
            mylist.Add(this);

            _help = ahelp;
        }

        // Constructor used for alarms that don't have severity level and instead have the irregularity, which is translated to correct level.
        public ElementAlarm(List<ElementAlarm> mylist, int anID, string aName, SomeEnum.severity_type aSeverityType, int _relay_number, ActivationRules Temp_myActivationRules, string ahelp)
        {
            delay_set = 5;
            delay_clear = 2;

            StartTime = new DateTime(0);
            StopTime = new DateTime(0);

            name = aName;
            name_def = aName;
            SeverityType = aSeverityType;
            // Unlike the first constructor, the level here is derived from the severity type via
            // SomeFunctions.DefaultConvertSeverityTypeToLevel instead of being passed in.
            SeverityLevel = SomeFunctions.DefaultConvertSeverityTypeToLevel(aSeverityType);
            id = anID;
            is_on = false;

            //alarm output relay number
            relay_number = _relay_number;

            myActivationRules = Temp_myActivationRules;

            //appending myself to a list
            mylist.Add(this);

            _help = ahelp;
        }

        // Constructor used for alarms without output relay
        public ElementAlarm(List<ElementAlarm> mylist, int anID, string aName, SomeEnum.severity_type aSeverityType, ActivationRules Temp_myActivationRules, string ahelp = "")
            : this(mylist, anID, aName, aSeverityType, 0, Temp_myActivationRules, ahelp)
        {
        }

        /// <summary>
        /// Restores the name given at construction, discarding any rename.
        /// </summary>
        public void ResetDefaultName()
        {
            name = name_def;
        }

        // set the severity type
        public SomeEnum.SetValueCode SetSeverityType(string asev)
        {
            // Matches the input against the string form of each severity_type value in turn. An
            // input that matches none leaves SeverityType as it was. SeverityLevel is not
            // recalculated here, so type and level can diverge after this call.
            if (asev == SomeEnum.severity_typeToString(SomeEnum.severity_type.critical))
            {
                SeverityType = SomeEnum.severity_type.critical;
            }
            else if (asev == SomeEnum.severity_typeToString(SomeEnum.severity_type.major))
            {
                SeverityType = SomeEnum.severity_type.major;
            }
            else if (asev == SomeEnum.severity_typeToString(SomeEnum.severity_type.minor))
            {
                SeverityType = SomeEnum.severity_type.minor;
            }
            else if (asev == SomeEnum.severity_typeToString(SomeEnum.severity_type.warning))
            {
                SeverityType = SomeEnum.severity_type.warning;
            }
            else if (asev == SomeEnum.severity_typeToString(SomeEnum.severity_type.none))
            {
                SeverityType = SomeEnum.severity_type.none;
            }
            else if (asev == SomeEnum.severity_typeToString(SomeEnum.severity_type.disabled))
            {
                SeverityType = SomeEnum.severity_type.disabled;
            }

            return SomeEnum.SetValueCode.OK;
        }

        public SomeEnum.SetValueCode SetSeverityLevel(string asev)
        {
            try
            {
                // int.Parse throws on null, non-numeric or out-of-int-range text, and the catch
                // turns all of these into BAD_ARGUMENT. For example, "7" is stored and returns OK;
                // "12" parses but fails the 0 to 9 check; "abc" throws and is caught.
                int val = int.Parse(asev);
                if(((val >= 0)) && (val < 10))
                {
                    SeverityLevel = val;
                    return SomeEnum.SetValueCode.OK;
                }
                else
                {
                    return SomeEnum.SetValueCode.BAD_ARGUMENT;
                }
            }
            catch(Exception)
            {
                return SomeEnum.SetValueCode.BAD_ARGUMENT;
            }
        }

        public SomeEnum.SetValueCode SetRelayNumber(string asev)
        {
            try
            {
                int val = int.Parse(asev);
                // Accepts relay numbers 0 to 4, so "5" returns BAD_ARGUMENT. Zero is also the
                // value the constructor without a relay argument passes.
                if (((val >= 0)) && (val < 5))
                {
                    relay_number = val;
                    return SomeEnum.SetValueCode.OK;
                }
                else
                {
                    return SomeEnum.SetValueCode.BAD_ARGUMENT;
                }
            }
            catch (Exception)
            {
                return SomeEnum.SetValueCode.BAD_ARGUMENT;
            }
        }

        public SomeEnum.SetValueCode Set_SetDelay(string setdelay)
        {
            try
            {
                // Valid range is 0 to 9999 inclusive; "10000" or "-1" is rejected and delay_set
                // keeps its previous value.
                int _delay = Int32.Parse(setdelay);

                if (((_delay >= 0) && (_delay < 10000)))
                {
                    delay_set = _delay;
                    return SomeEnum.SetValueCode.OK;
                }
                else
                {
                    return SomeEnum.SetValueCode.BAD_ARGUMENT;
                }
            }
            catch (Exception)
            {
                return SomeEnum.SetValueCode.BAD_ARGUMENT;
            }
        }

        public SomeEnum.SetValueCode Set_ClearDelay(string cleardelay)
        {
            try
            {
                // Same 0 to 9999 rule as Set_SetDelay, applied to delay_clear.
                int _delay = Int32.Parse(cleardelay);

                if (((_delay >= 0) && (_delay < 10000)))
                {
                    delay_clear = _delay;
                    return SomeEnum.SetValueCode.OK;

                }
                else
                {
                    return SomeEnum.SetValueCode.BAD_ARGUMENT;
                }
            }
            catch (Exception)
            {
                return SomeEnum.SetValueCode.BAD_ARGUMENT;
            }
        }

        public XmlElement GetXML_Alarm(XmlDocument xmldoc, bool gethelp)
        {
            // Empty prefix and namespace give a plain <alarm> element. It is created by xmldoc but
            // not appended, so the caller must insert it into the tree.
            XmlElement xalarm = xmldoc.CreateElement("", "alarm", "");


            xalarm.SetAttribute("id", id.ToString());

            //write severity level and state
            if (is_on)
            {
                xalarm.SetAttribute("active", "true");
            }
            else
            {
                xalarm.SetAttribute("active", "false");
            }

            xalarm.SetAttribute("name", name);
            xalarm.SetAttribute("severity_type", SomeEnum.severity_typeToString(SeverityType));
            xalarm.SetAttribute("severity_level", SeverityLevel.ToString());

            // Time attributes depend on state. An active alarm writes only start_time. An inactive
            // alarm whose StartTime was ever changed from DateTime(0) writes both start_time and
            // stop_time. An alarm that has never started writes neither.
            if (is_on)
            {
                // The "s" format gives a sortable yyyy-MM-ddTHH:mm:ss string with no fractional
                // seconds or time zone.
                xalarm.SetAttribute("start_time", StartTime.ToString("s"));
            }
            else if( StartTime != new DateTime (0) )
            {
                xalarm.SetAttribute("start_time", StartTime.ToString("s"));
                xalarm.SetAttribute("stop_time", StopTime.ToString("s"));
            }

            xalarm.SetAttribute("set_delay", delay_set.ToString());
            xalarm.SetAttribute("clear_delay", delay_clear.ToString());

            xalarm.SetAttribute("relay_number", relay_number.ToString());

            //the "help" attribute is only sent when requested, because it is only needed if the XML is sent to some kind of graphical interface
            if (_help != null)
            {
                //jos gethelp ja helpmessage
                if (gethelp == true)
                {
                    // Help is emitted only when three conditions hold: gethelp is true, _help is
                    // non-null and _help is non-empty.
                    if (_help != "")
                        xalarm.SetAttribute("help", _help);
                }
            }

            return xalarm;
        }

        public void addXMLText(XmlWriter xmlwriter, bool gethelp)
        {
            // A disabled alarm writes nothing at all, not even an empty element, so the output
            // omits it entirely.
            if (disabled)
                return;

            // Writes the same attributes, in the same order and under the same conditions, as
            // GetXML_Alarm. The writer must be at a position where an element is allowed.
            xmlwriter.WriteStartElement("alarm");

            xmlwriter.WriteStartAttribute("id");
            xmlwriter.WriteString(id.ToString());
            xmlwriter.WriteEndAttribute();

            //write severity level and state
            xmlwriter.WriteStartAttribute("active");
            if (is_on)
            {
                xmlwriter.WriteString("true");
            }
            else
            {
                xmlwriter.WriteString("false");
            }
            xmlwriter.WriteEndAttribute();

            xmlwriter.WriteStartAttribute("name");
            xmlwriter.WriteString(name);
            xmlwriter.WriteEndAttribute();
            
            xmlwriter.WriteStartAttribute("severity_type");
            xmlwriter.WriteString(SomeEnum.severity_typeToString(SeverityType));
            xmlwriter.WriteEndAttribute();
            
            xmlwriter.WriteStartAttribute("severity_level");
            xmlwriter.WriteString(SeverityLevel.ToString());
            xmlwriter.WriteEndAttribute();

            // Same time-attribute rule as in GetXML_Alarm: active alarms write start_time only,
            // and stopped alarms write both times.
            if (is_on)
            {
                xmlwriter.WriteStartAttribute("start_time");
                xmlwriter.WriteString(StartTime.ToString("s"));
                xmlwriter.WriteEndAttribute();
            }
            else if (StartTime != new DateTime(0))
            {
                xmlwriter.WriteStartAttribute("start_time");
                xmlwriter.WriteString(StartTime.ToString("s"));
                xmlwriter.WriteEndAttribute();
                xmlwriter.WriteStartAttribute("stop_time");
                xmlwriter.WriteString(StopTime.ToString("s"));
                xmlwriter.WriteEndAttribute();
            }


            xmlwriter.WriteStartAttribute("set_delay");
            xmlwriter.WriteString(delay_set.ToString());
            xmlwriter.WriteEndAttribute();
            
            xmlwriter.WriteStartAttribute("clear_delay");
            xmlwriter.WriteString(delay_clear.ToString());
            xmlwriter.WriteEndAttribute();
            
            xmlwriter.WriteStartAttribute("relay_number");
            xmlwriter.WriteString(relay_number.ToString());
            xmlwriter.WriteEndAttribute();
            
            
            //the "help" attribute is only sent when requested, because it is only needed if the XML is sent to some kind of graphical interface
            if (_help != null)
            {
                //jos gethelp ja helpmessage
                if (gethelp == true)
                {
                    if (_help != "")
                    {
                        xmlwriter.WriteStartAttribute("help");
                        xmlwriter.WriteString(_help);
                        xmlwriter.WriteEndAttribute();
                    }
                }
            }

            // Closes the element opened at the start, so every path that passes the disabled check
            // must reach this line.
            xmlwriter.WriteEndElement();

            return ;
        }
    }     

    /// <summary>
    /// Static helpers that reduce a list of alarms to a single summary value, ignoring alarms that
    /// are not on.
    /// </summary>
    public class Alarms
    {
        public static SomeEnum.severity_type GetHighestAlarmSeverityType(List<ElementAlarm> listOfAlarms)
        {
            // Starts at none and compares severity_type values by their underlying numbers, so the
            // result depends on the enum's declared order. An empty list, or one with no active
            // alarms, returns none.
            SomeEnum.severity_type highestSev = SomeEnum.severity_type.none;

            for (int i = 0; i < listOfAlarms.Count; i++)
            {
                if (listOfAlarms[i].is_on && (listOfAlarms[i].SeverityType > highestSev))
                {
                    highestSev = listOfAlarms[i].SeverityType;
                }
            }

            return highestSev;
        }

        public static int GetHighestAlarmSeverityLevel(List<ElementAlarm> listOfAlarms)
        {
            // Starts at 0, so negative levels never win and a result of 0 cannot tell "no active
            // alarms" from "active alarms at level 0". For example, active levels 3 and 7 plus an
            // inactive 9 give 7.
            int highestSev = 0;

            for (int i = 0; i < listOfAlarms.Count; i++)
            {
                if (listOfAlarms[i].is_on && (listOfAlarms[i].SeverityLevel > highestSev))
                {
                    highestSev = listOfAlarms[i].SeverityLevel;
                }
            }

            return highestSev;
        }
    }
}
