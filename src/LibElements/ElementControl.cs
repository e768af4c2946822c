using System.Collections.Generic;
using System.Xml;
using Minenor.LibRegistration;

namespace Minenor.LibElements
{
    public class ElementControl
    {
        public delegate string MyGetDelegate();
        public delegate SomeEnum.SetValueCode MySetDelegate(string value);
        public delegate string[] MyGetArrayOfAvailableArgumentsDelegate();

        public int id;
        public string name;
        public string name_def;
        public string group;
        public string subgroup;
        public string help;
        public bool disabled = false;
        public bool arguments;                      // the control takes a value (else any value, "1", executes it)
        public SomeEnum.EC_Type myECType;
        public SomeEnum.LicOptions RequLic;
        public MyGetDelegate myGetArgument;         // proposed argument
        public MyGetArrayOfAvailableArgumentsDelegate myGetArrayOfAvailableArguments;  // choices, for myECType Custom
        private MySetDelegate execute;

        #region Constructors
        public ElementControl(List<ElementControl> table, int anid, string aName, string agroup, string asubgroup,
            MySetDelegate aexecute, string ahelp, bool aarguments, MyGetDelegate agetArgument, SomeEnum.LicOptions alic)
        {
            id = anid;
            name = aName;
            name_def = aName;
            group = agroup;
            subgroup = asubgroup;
            execute = aexecute;
            help = ahelp;
            arguments = aarguments;
            myGetArgument = agetArgument;
            RequLic = alic;

            table.Add(this);
        }

        public ElementControl(List<ElementControl> table, int anid, string aName, string agroup, string asubgroup,
            MySetDelegate aexecute, string ahelp)
            : this(table, anid, aName, agroup, asubgroup, aexecute, ahelp, false, null, SomeEnum.LicOptions.NoOptionnal)
        {
        }

        public ElementControl(List<ElementControl> table, int anid, string aName, string agroup, string asubgroup,
            MySetDelegate aexecute, string ahelp, bool aarguments)
            : this(table, anid, aName, agroup, asubgroup, aexecute, ahelp, aarguments, null, SomeEnum.LicOptions.NoOptionnal)
        {
        }

        public ElementControl(List<ElementControl> table, int anid, string aName, string agroup, string asubgroup,
            MySetDelegate aexecute, string ahelp, bool aarguments, MyGetDelegate agetArgument)
            : this(table, anid, aName, agroup, asubgroup, aexecute, ahelp, aarguments, agetArgument, SomeEnum.LicOptions.NoOptionnal)
        {
        }
        #endregion

        public void ResetDefaultName()
        {
            name = name_def;
        }

        public SomeEnum.SetValueCode ExecuteIfLicenceIsOk(string value, MyLicence myLicense)
        {
            if (RequLic != SomeEnum.LicOptions.NoOptionnal && !myLicense.HasOption(RequLic))
            {
                return SomeEnum.SetValueCode.NEED_LICENSE;
            }
            return execute(value);
        }

        #region write methods
        private void WriteXML(XmlWriter xmlWriter, bool gethelp, bool getLicInfo)
        {
            SomeFunctions.WriteElementXML(xmlWriter, "control", id, name, group, subgroup, null,
                gethelp ? help : null, null,
                getLicInfo ? SomeEnum.LicOptionsToString(RequLic) : null, null);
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
