/*
 * Describes one named value that the program can expose, holding delegates that produce its
 * current value, plus the metadata written with it as XML. Each constructor appends the new object
 * to a caller-owned list. When recording is requested, it also creates an ElementDataRecord tied
 * to this element and to the record list. The value is read through getString only when it is
 * reported: GetIfLicenceIsOk gates it on a license option, while getXML and addXMLText wrap it in
 * a data element with id, name, group, subgroup, unit, help and license attributes.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Minenor.LibRegistration;

namespace Minenor.LibElements
{
    public class ElementData 
    {
        /// <summary>
        /// Null when the element is not recorded; addXMLText writes a record_conf attribute only
        /// when it is set.
        /// </summary>
        public ElementDataRecord theElementDataRecord = null;
        
        private string record_conf = "";
        /// <summary>
        /// Keeps the configuration string even when no record exists; when a record exists, the
        /// string is also passed on to it at once.
        /// </summary>
        public void UpdateRecordConf(string _record_conf)
        {
            record_conf = _record_conf;
            if (theElementDataRecord != null)
            {
                theElementDataRecord.UpdateParamWithConfString(record_conf);
            }
        }

        #region Constructor's methods
        //Different constructors
        public ElementData(List<ElementData>myList,List<ElementDataRecord>myRecordList,int anid, string aName, 
            string agroup, string asubgroup, SomeEnum.Unit aunit, MyGetStringDelegate getstringd, MyGetObjectDelegate getobjectd,bool RecordActive, string ahelp)
        {
           

            id=anid;
            name=aName;
            name_def = aName;
            group=agroup;
            subgroup=asubgroup; 
            unit=aunit;
            getString = getstringd;
            getObject = getobjectd;
            help = ahelp;

            // The record gets this element, the shared record list and an empty configuration;
            // UpdateRecordConf can change that configuration later.
            if (RecordActive)
            {
                theElementDataRecord = new ElementDataRecord(this,myRecordList,"");
            }
            else
            {
                theElementDataRecord = null;
            }

            // Added to the caller's list last, after every field and the record are set.
            myList.Add(this);
        }

        /// <summary>
        /// Never creates a record, and the theLog argument becomes the help text.
        /// </summary>
        public ElementData(List<ElementData> myList, List<ElementDataRecord> myRecordList, int anid, string aName,
                string agroup, string asubgroup, SomeEnum.Unit aunit, MyGetStringDelegate getstringd, MyGetObjectDelegate getobjectd,
                string theLog = "")
                : this(myList, myRecordList, anid, aName, agroup, asubgroup, aunit, getstringd, getobjectd, false, theLog)
        {
        }

        /// <summary>
        /// name_def keeps the name given at construction, so this undoes any later change to name.
        /// </summary>
        public void ResetDefaultName()
        {
            name = name_def;
        }

        /// <summary>
        /// Same as the main constructor plus a required license option; without it RequLic stays
        /// NoOptionnal, which GetIfLicenceIsOk treats as needing no license.
        /// </summary>
        public ElementData(List<ElementData> myList, List<ElementDataRecord> myRecordList,int anid, string aName,
                string agroup, string asubgroup, SomeEnum.Unit aunit, MyGetStringDelegate getstringd, MyGetObjectDelegate getobjectd, 
                bool RecordActive, string ahelp ,SomeEnum.LicOptions alic) 
                : this(myList, myRecordList, anid, aName, agroup, asubgroup, aunit, getstringd, getobjectd, RecordActive, ahelp)
        {
            RequLic = alic;
        }

        /// <summary>
        /// Returns "Not Available" when there is no getter, or when a required option is missing
        /// from the license; with NoOptionnal the license is not consulted at all.
        /// </summary>
        public string GetIfLicenceIsOk(MyLicence myLicense)
        {
            if (getString ==null)
            {
                return "Not Available";
            }

            if (RequLic!=SomeEnum.LicOptions.NoOptionnal)
            {
                if (!myLicense.HasOption(RequLic))
                {
                    return "Not Available";
                }
                else
                {
                    return getString();
                }
            }
            else
            {
                return getString();
            }
 
        }
        #endregion

        #region write methods
        //Delegates declaration
        public delegate string MyGetStringDelegate();
        public delegate object MyGetObjectDelegate();
        //Delegates instances
        private MyGetStringDelegate getString;
        public MyGetObjectDelegate getObject;
        //idematch id
        public int id;
        //name of the parameter
        public string name;
        public string name_def;
        public string group;
        public string subgroup;
        //Unit
        public SomeEnum.Unit unit;

        public bool disabled = false;
        public bool trouble = false;    // the value could not be computed (PLC data)
        public float value;             // last value computed (PLC data)

        private string _help;
        /// <summary>
        /// Reading gives "No information" for an empty string, while a null help is returned as
        /// null.
        /// </summary>
        public string help
        {
            get
            {
                if (_help == "")
                {
                    return "No information";
                }
                else
                    return _help;
            }
            set
            {
                _help = value;
            }
        }

        public SomeEnum.LicOptions RequLic = SomeEnum.LicOptions.NoOptionnal;
        

        //Method for converting ElemetData to XmlElement
        public XmlElement getXML(XmlDocument xmldoc, bool gethelp,bool getLicInfo)
        {
            XmlElement xmlelt = xmldoc.CreateElement("", "data", "");
            xmlelt.InnerText = getString();
            xmlelt.SetAttribute("id", id.ToString());
            xmlelt.SetAttribute("name", name);
            // Empty group, empty subgroup and NoUnit produce no attribute at all rather than an
            // empty one.
            if (group != "")
                xmlelt.SetAttribute("group", group);
            if (subgroup != "")
                xmlelt.SetAttribute("subgroup", subgroup);
            if (unit != SomeEnum.Unit.NoUnit)
                xmlelt.SetAttribute("unit", SomeEnum.UnitToString(unit));
            // Help is written only when requested and non-empty. The raw field is used, so the "No
            // information" text from the help property never reaches the XML.
            if (this._help != null)
            {
                if (gethelp)
                {
                    if (this._help != "")
                    {
                        xmlelt.SetAttribute("help", this._help);
                    }
                }
            }
            if (getLicInfo)
            {
                xmlelt.SetAttribute("license", SomeEnum.LicOptionsToString(RequLic));
            }
            return xmlelt;
        }

        /// <summary>
        /// Streams the same data element straight to xmlWriter, and writes nothing at all for a
        /// disabled element.
        /// </summary>
        public void addXMLText(XmlWriter xmlWriter, bool gethelp, bool getLicInfo)
        {
            if (disabled)
                return;
            xmlWriter.WriteStartElement("data");
            xmlWriter.WriteStartAttribute("id");
            xmlWriter.WriteString(id.ToString());
            xmlWriter.WriteEndAttribute();

            xmlWriter.WriteStartAttribute("name");
            xmlWriter.WriteString(name);
            xmlWriter.WriteEndAttribute();

            if (group != "")
            {
                xmlWriter.WriteStartAttribute("group");
                xmlWriter.WriteString(group);
                xmlWriter.WriteEndAttribute();
            }
            if (subgroup != "")
            {
                xmlWriter.WriteStartAttribute("subgroup");
                xmlWriter.WriteString(subgroup);
                xmlWriter.WriteEndAttribute();
            }
            if (unit != SomeEnum.Unit.NoUnit)
            {
                xmlWriter.WriteStartAttribute("unit");
                xmlWriter.WriteString(SomeEnum.UnitToString(unit));
                xmlWriter.WriteEndAttribute();
            }
            // The configuration is read from the record itself, not from the record_conf field
            // kept by UpdateRecordConf.
            if (this.theElementDataRecord != null)
            {
                xmlWriter.WriteStartAttribute("record_conf");
                xmlWriter.WriteString( this.theElementDataRecord.GetRecordConfString());
                xmlWriter.WriteEndAttribute();
            } 
            if (this._help != null)
            {
                if (gethelp)
                {
                    if (this._help != "")
                    {
                        xmlWriter.WriteStartAttribute("help");
                        xmlWriter.WriteString(this._help);
                        xmlWriter.WriteEndAttribute();
                    }
                }
            }
            if (getLicInfo)
            {
                xmlWriter.WriteStartAttribute("license");
                xmlWriter.WriteString(SomeEnum.LicOptionsToString(RequLic));
                xmlWriter.WriteEndAttribute();
            }
            // The value text comes after every attribute because XmlWriter accepts attributes only
            // before element content.
            xmlWriter.WriteString(getString());
            xmlWriter.WriteEndElement();
        }

        #endregion
    }
}
