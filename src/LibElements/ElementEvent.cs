/*
 * Represents one logged event, either tied to an ElementAlarm and its set or clear transition, or
 * standing alone with its own name and severity. Name, severity type and severity level all defer
 * to the alarm when one is attached and fall back to the private fields otherwise. The event can
 * be rendered as an XmlElement or streamed through an XmlWriter. Both paths produce the same
 * attributes in the same order, adding alarm_id only for alarm events. NameTranslation builds the
 * localized counterpart of Name.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using Minenor.Languages;

namespace Minenor.LibElements
{
    public class ElementEvent
    {
        public bool mustBePostedToPrimary = true;
        public bool mustBePostedToSecondary = true;

        private SomeEnum.severity_type _theEventSeverityType;
        private Int32 _theEventSeverityLevel;                               
        public Int32 id;
        public DateTime time;
        /// <summary>
        /// Left null by the two alarm constructors, so Name returns null for an alarm event whose
        /// type is neither Alarm_Set nor Alarm_Clear.
        /// </summary>
        public String _Name;
        public SomeEnum.EventType event_type;
        public ElementAlarm theAlarm = null;

        public string Name
        {
            get
            {
                // With an alarm, the alarm's name is prefixed by the transition, for example
                // "Alarm Set : Fan Error"; other event types fall through to _Name.
                if (theAlarm != null)
                {
                    if (event_type == SomeEnum.EventType.Alarm_Set)
                        return ("Alarm Set : " + theAlarm.name);
                    else if (event_type == SomeEnum.EventType.Alarm_Clear)
                        return ("Alarm Clear : " + theAlarm.name);
                }
                return _Name;
            }
        }

        public string NameTranslation(string lang)
        {
            if (theAlarm != null)
            {
                if (event_type == SomeEnum.EventType.Alarm_Set)
                    return (CStr.Translate("Alarm Set",lang) + " : " + CStr.Translate(theAlarm.name, lang));
                else if (event_type == SomeEnum.EventType.Alarm_Clear)
                    return (CStr.Translate("Alarm Clear", lang) + " : " + CStr.Translate(theAlarm.name, lang));
                return CStr.Translate(_Name, lang);
            }
            else
            {
                // A plain event whose name uses the " : " pattern is split at the first separator,
                // and each half is translated on its own. The +3 skips the separator, so "Alarm
                // Clear : AC High" translates "Alarm Clear" and "AC High". Any later separators
                // stay in the second half.
                if (_Name.IndexOf(" : ") != -1)
                {
                    Int32 aDivider = _Name.IndexOf(" : ");
                    string aFirstString = _Name.Substring(0, aDivider);
                    string aSecondString = _Name.Substring(aDivider + 3);
                    return CStr.Translate(aFirstString, lang) + " : " + CStr.Translate(aSecondString, lang);
                }
                return CStr.Translate(_Name, lang);
            }
        }

        public SomeEnum.severity_type theEventSeverityType
        {
            get
            {
                // An attached alarm overrides the stored severity, so the values given to a named
                // constructor are ignored once theAlarm is set.
                return (theAlarm != null) ? (theAlarm.SeverityType) :(_theEventSeverityType);
            }
        }
        public Int32 theEventSeverityLevel
        {
            get
            {
                return (theAlarm != null) ? (theAlarm.SeverityLevel) : (_theEventSeverityLevel);  
            }
        }

        public ElementEvent(Int32 _id, String aName, SomeEnum.severity_type anEventSeverityType, Int32 anEventSeverityLevel)
        {
            _Name = aName;
            _theEventSeverityType = anEventSeverityType;
            _theEventSeverityLevel = anEventSeverityLevel;
            // DateTime.Now stamps local time at construction.
            time = DateTime.Now;
            id = _id;
        }
        public ElementEvent(Int32 _id, ElementAlarm anAlarm, SomeEnum.EventType anEventType)
        {
            theAlarm = anAlarm;
            event_type = anEventType;
            time = DateTime.Now;
            id = _id;
        }
        public ElementEvent(Int32 _id, ElementAlarm anAlarm, SomeEnum.EventType anEventType, DateTime aDateTime)
        {
            theAlarm = anAlarm;
            event_type = anEventType;
            time = aDateTime;
            id = _id;
        }
        public ElementEvent(Int32 _id, String aName, SomeEnum.severity_type anEventSeverityType)
        {
            _Name = aName;
            _theEventSeverityType = anEventSeverityType;
            // The property reads _theEventSeverityType here because theAlarm is still null, so the
            // field must be assigned on the line before; otherwise the level would be derived from
            // the default enum value.
            _theEventSeverityLevel = SomeFunctions.DefaultConvertSeverityTypeToLevel(theEventSeverityType);
            time = DateTime.Now;
            id = _id;
        }
        /// <summary>
        /// Defaults the severity to none, with the level derived by the same conversion as the
        /// three-argument constructor.
        /// </summary>
        public ElementEvent(Int32 _id, String aName)
            : this(_id, aName, SomeEnum.severity_type.none)
        {
        }
        public ElementEvent(Int32 _id, String aName, SomeEnum.severity_type anEventSeverityType, SomeEnum.EventType anEventType)
        {
            _Name = aName;
            event_type = anEventType;
            _theEventSeverityType = anEventSeverityType;
            _theEventSeverityLevel = SomeFunctions.DefaultConvertSeverityTypeToLevel(theEventSeverityType);
            time = DateTime.Now;
            id = _id;
        }
        public ElementEvent(Int32 _id, String aName, SomeEnum.severity_type anEventSeverityType, Int32 anEventSeverityLevel, DateTime adatetime)
        {
            _Name = aName;
            _theEventSeverityType = anEventSeverityType;
            _theEventSeverityLevel = anEventSeverityLevel;
            time = adatetime;
            id = _id;
        }
        public ElementEvent(Int32 _id, String aName, SomeEnum.severity_type anEventSeverityType, Int32 anEventSeverityLevel, SomeEnum.EventType an_event_type, DateTime adatetime)
        {
            _Name = aName;
            _theEventSeverityType = anEventSeverityType;
            _theEventSeverityLevel = anEventSeverityLevel;
            time = adatetime;
            id = _id;
            event_type = an_event_type;
        }

        public XmlElement GetXML_Event(XmlDocument xmldoc)
        {
            XmlElement item;

            item = xmldoc.CreateElement("", "event", "");
            item.SetAttribute("id", id.ToString());
            // The "s" format writes a sortable yyyy-MM-ddTHH:mm:ss local timestamp with no time
            // zone offset.
            item.SetAttribute("datetime", time.ToString("s"));

            // Alarm events take their severity from the alarm and add alarm_id; the else branch
            // reads the same properties, which here fall back to the stored fields.
            if (theAlarm != null)
            {
                item.SetAttribute("severity_type", SomeEnum.severity_typeToString(theAlarm.SeverityType));
                item.SetAttribute("severity_level", theAlarm.SeverityLevel.ToString());
                item.SetAttribute("type", SomeEnum.EventTypeToString(event_type));
                item.SetAttribute("alarm_id", theAlarm.id.ToString());
            }
            else
            {
                item.SetAttribute("severity_type", SomeEnum.severity_typeToString(theEventSeverityType));
                item.SetAttribute("severity_level",theEventSeverityLevel.ToString());
                item.SetAttribute("type", SomeEnum.EventTypeToString(event_type));
            }
            
            // Inner text is the untranslated Name.
            item.InnerText = Name;
            return item;
        }

        public void addXMLText(System.Xml.XmlWriter xmlWriter)
        {
            string aText;	//general purpose string

            // Mirrors GetXML_Event attribute for attribute; a change to one should be matched in
            // the other to keep both outputs identical.
            xmlWriter.WriteStartElement("event");

            xmlWriter.WriteStartAttribute("id");
            xmlWriter.WriteString(id.ToString());
            xmlWriter.WriteEndAttribute();


            xmlWriter.WriteStartAttribute("datetime");
            xmlWriter.WriteString(time.ToString("s"));
            xmlWriter.WriteEndAttribute();

            if (theAlarm != null)
            {
                xmlWriter.WriteStartAttribute("severity_type");
                xmlWriter.WriteString(SomeEnum.severity_typeToString(theAlarm.SeverityType));
                xmlWriter.WriteEndAttribute();

                xmlWriter.WriteStartAttribute("severity_level");
                xmlWriter.WriteString(theAlarm.SeverityLevel.ToString());
                xmlWriter.WriteEndAttribute();

                xmlWriter.WriteStartAttribute("type");
                xmlWriter.WriteString(SomeEnum.EventTypeToString(event_type));
                xmlWriter.WriteEndAttribute();

                xmlWriter.WriteStartAttribute("alarm_id");
                xmlWriter.WriteString(theAlarm.id.ToString());
                xmlWriter.WriteEndAttribute();
            }
            else
            {
                xmlWriter.WriteStartAttribute("severity_type");
                xmlWriter.WriteString(SomeEnum.severity_typeToString(theEventSeverityType));
                xmlWriter.WriteEndAttribute();

                xmlWriter.WriteStartAttribute("severity_level");
                xmlWriter.WriteString(theEventSeverityLevel.ToString());
                xmlWriter.WriteEndAttribute();

                xmlWriter.WriteStartAttribute("type");
                xmlWriter.WriteString(SomeEnum.EventTypeToString(event_type));
                xmlWriter.WriteEndAttribute();
            }

            aText = Name;
            // Writing text after the attributes closes the start tag and emits Name as escaped
            // element text; the writer itself stays open for the caller.
            xmlWriter.WriteString(aText);
            xmlWriter.WriteEndElement();
            return;
        }//addXMLText

	
    }//Class ElementEvent

}
