using System.Collections.Generic;
using System.Xml;
using Minenor.LibEquipment;
using Minenor.LibRegistration;

namespace Minenor.LibElements
{
    public class ElementConfig
    {
        public delegate string MyGetDelegate();
        public delegate SomeEnum.SetValueCode MySetDelegate(string value);

        // when true, every configuration change made through SetIfLicenceIsOkAndLog is added to the events of the equipment
        public static bool LogConfigurationChanges = true;

        public int id;
        public string name;
        public string name_def;
        public string group;
        public string subgroup;
        public SomeEnum.Unit unit;
        public string help;
        public string help_range;
        public bool disabled = false;
        public SomeEnum.EC_Type myECType;
        public SomeEnum.LicOptions RequLic;
        public MyGetDelegate get;
        public MySetDelegate set;

        #region Constructors
        public ElementConfig(List<ElementConfig> table, int anid, string aName, string agroup, string asubgroup, SomeEnum.Unit aunit,
            MyGetDelegate aget, MySetDelegate aset, string ahelp, string ahelp_range, SomeEnum.EC_Type aectype, SomeEnum.LicOptions alic)
        {
            id = anid;
            name = aName;
            name_def = aName;
            group = agroup;
            subgroup = asubgroup;
            unit = aunit;
            get = aget;
            set = aset;
            help = ahelp;
            help_range = ahelp_range;
            myECType = aectype;
            RequLic = alic;

            table.Add(this);
        }

        public ElementConfig(List<ElementConfig> table, int anid, string aName, string agroup, string asubgroup, SomeEnum.Unit aunit,
            MyGetDelegate aget, MySetDelegate aset)
            : this(table, anid, aName, agroup, asubgroup, aunit, aget, aset, "", "", SomeEnum.EC_Type.none, SomeEnum.LicOptions.NoOptionnal)
        {
        }

        public ElementConfig(List<ElementConfig> table, int anid, string aName, string agroup, string asubgroup, SomeEnum.Unit aunit,
            MyGetDelegate aget, MySetDelegate aset, string ahelp, string ahelp_range)
            : this(table, anid, aName, agroup, asubgroup, aunit, aget, aset, ahelp, ahelp_range, SomeEnum.EC_Type.none, SomeEnum.LicOptions.NoOptionnal)
        {
        }

        public ElementConfig(List<ElementConfig> table, int anid, string aName, string agroup, string asubgroup, SomeEnum.Unit aunit,
            MyGetDelegate aget, MySetDelegate aset, string ahelp, string ahelp_range, SomeEnum.LicOptions alic)
            : this(table, anid, aName, agroup, asubgroup, aunit, aget, aset, ahelp, ahelp_range, SomeEnum.EC_Type.none, alic)
        {
        }

        public ElementConfig(List<ElementConfig> table, int anid, string aName, string agroup, string asubgroup, SomeEnum.Unit aunit,
            MyGetDelegate aget, MySetDelegate aset, SomeEnum.EC_Type aectype, string ahelp, string ahelp_range)
            : this(table, anid, aName, agroup, asubgroup, aunit, aget, aset, ahelp, ahelp_range, aectype, SomeEnum.LicOptions.NoOptionnal)
        {
        }
        #endregion

        public void ResetDefaultName()
        {
            name = name_def;
        }

        public SomeEnum.SetValueCode SetIfLicenceIsOk(string value, MyLicence myLicense)
        {
            if (set == null)
            {
                return SomeEnum.SetValueCode.READ_ONLY_VARIABLE;
            }
            if (RequLic != SomeEnum.LicOptions.NoOptionnal && !myLicense.HasOption(RequLic))
            {
                return SomeEnum.SetValueCode.NEED_LICENSE;
            }
            return set(value);
        }

        public SomeEnum.SetValueCode SetIfLicenceIsOkAndLog(string value, Equipment theEquipment, MyLicence myLicense)
        {
            string oldValue = get();
            SomeEnum.SetValueCode code = SetIfLicenceIsOk(value, myLicense);
            if (code == SomeEnum.SetValueCode.OK && LogConfigurationChanges)
            {
                string newValue = get();
                if (newValue != oldValue)
                {
                    theEquipment.AddEvent(new ElementEvent(theEquipment.GetUniqueEventID(), "Configuration Changed : " + name + " = " + newValue, SomeEnum.severity_type.none));
                }
            }
            return code;
        }

        #region write methods
        private void WriteXML(XmlWriter xmlWriter, bool gethelp, bool getLicInfo)
        {
            SomeFunctions.WriteElementXML(xmlWriter, "config", id, name, group, subgroup,
                (unit != SomeEnum.Unit.None) ? SomeEnum.UnitToString(unit) : null,
                gethelp ? help : null, gethelp ? help_range : null,
                getLicInfo ? SomeEnum.LicOptionsToString(RequLic) : null, get());
        }

        public XmlElement getXML(XmlDocument xmldoc, bool gethelp, bool getLicInfo)
        {
            return SomeFunctions.ToXmlElement(xmldoc, w => WriteXML(w, gethelp, getLicInfo));
        }

        public void addXMLText(XmlWriter xmlWriter, bool gethelp, bool getLicInfo)
        {
            if (!disabled)
                WriteXML(xmlWriter, gethelp, getLicInfo);
        }
        #endregion
    }
}
