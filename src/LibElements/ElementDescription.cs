using System.Collections.Generic;
using System.Xml;
using Minenor.LibRegistration;

namespace Minenor.LibElements
{
    public class ElementDescription
    {
        public delegate string MyGetDelegate();
        public delegate SomeEnum.SetValueCode MySetDelegate(string value);

        public int id;
        public string name;
        public string name_def;
        public string group;
        public string subgroup;
        public bool disabled = false;
        public SomeEnum.LicOptions RequLic;
        private MyGetDelegate get;
        public MySetDelegate set;

        public string _help;
        public string help
        {
            get
            {
                if (string.IsNullOrEmpty(_help))
                    return "No information";
                return _help;
            }
            set
            {
                _help = value;
            }
        }

        #region Constructors
        public ElementDescription(List<ElementDescription> table, int anid, string aName, string agroup, string asubgroup,
            MyGetDelegate aget, MySetDelegate aset, string ahelp, SomeEnum.LicOptions alic)
        {
            id = anid;
            name = aName;
            name_def = aName;
            group = agroup;
            subgroup = asubgroup;
            get = aget;
            set = aset;
            _help = ahelp;
            RequLic = alic;

            table.Add(this);
        }

        public ElementDescription(List<ElementDescription> table, int anid, string aName, string agroup, string asubgroup, MyGetDelegate aget)
            : this(table, anid, aName, agroup, asubgroup, aget, null, "", SomeEnum.LicOptions.NoOptionnal)
        {
        }

        public ElementDescription(List<ElementDescription> table, int anid, string aName, string agroup, string asubgroup,
            MyGetDelegate aget, MySetDelegate aset, string ahelp)
            : this(table, anid, aName, agroup, asubgroup, aget, aset, ahelp, SomeEnum.LicOptions.NoOptionnal)
        {
        }
        #endregion

        public void ResetDefaultName()
        {
            name = name_def;
        }

        private bool LicenceIsOk(MyLicence myLicense)
        {
            return RequLic == SomeEnum.LicOptions.NoOptionnal || myLicense.HasOption(RequLic);
        }

        public string GetIfLicenceIsOk(MyLicence myLicense)
        {
            if (get == null || !LicenceIsOk(myLicense))
            {
                return "Not Available";
            }
            return get();
        }

        public SomeEnum.SetValueCode SetIfLicenceIsOk(string value, MyLicence myLicense)
        {
            if (set == null)
            {
                return SomeEnum.SetValueCode.READ_ONLY_VARIABLE;
            }
            if (!LicenceIsOk(myLicense))
            {
                return SomeEnum.SetValueCode.NEED_LICENSE;
            }
            return set(value);
        }

        #region write methods
        private void WriteXML(XmlWriter xmlWriter, bool gethelp, bool getLicInfo, MyLicence myLicense)
        {
            SomeFunctions.WriteElementXML(xmlWriter, "description", id, name, group, subgroup, null,
                gethelp ? _help : null, null,
                getLicInfo ? SomeEnum.LicOptionsToString(RequLic) : null, GetIfLicenceIsOk(myLicense));
        }

        public XmlElement getXML(XmlDocument xmldoc, bool gethelp, bool getLicInfo, MyLicence myLicense)
        {
            return SomeFunctions.ToXmlElement(xmldoc, w => WriteXML(w, gethelp, getLicInfo, myLicense));
        }

        public void addXMLText(XmlWriter xmlWriter, bool gethelp, bool getLicInfo, MyLicence myLicense)
        {
            if (!disabled)
                WriteXML(xmlWriter, gethelp, getLicInfo, myLicense);
        }
        #endregion
    }
}
