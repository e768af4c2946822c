using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Minenor;
using Minenor.LibCanOpen;
using Minenor.LibEquipment;
using Minenor.LibEmulation;
using Minenor.LibWeb.SoapModule;
using Minenor.LibSNMP;
using Minenor.LibElements;
using Minenor.LibTime;
using Minenor.LibWeb.CompactListener;
using Minenor.LibWeb;
using Minenor.LibCan;
using Minenor.LibSecurity;
using Minenor.LibRegistration;
using Minenor.LibModbus.Utility;
using Minenor.LibModbus.Message;
using Minenor.LibModbus.Device;
using Minenor.LibModbus.Data;
using Minenor.LibLAN;
using Minenor.Languages;
using Minenor.ExpressionEvaluation;
using Minenor.LibModels;
using Minenor.LibModbusDevice;
using Minenor.LibModbus.IO;
using Minenor.LibDebug;
using Minenor.LibCE;
using Minenor.LibTelnet;
using Minenor.LibUseful;
using Minenor.LibZip;
using Minenor.LibRessources;
using Minenor.LibUserManual;

namespace Minenor.LibElements
{
    public class ElementConfig
    {
        public ElementConfig(List<ElementConfig> table, int id, string name, string group, string subgroup, SomeEnum.Unit unit, ElementConfig.MyGetDelegate get, ElementConfig.MySetDelegate set) { }
        public ElementConfig(List<ElementConfig> table, int id, string name, string group, string subgroup, SomeEnum.Unit unit, ElementConfig.MyGetDelegate get, ElementConfig.MySetDelegate set, string help, string help_range) { }
        public ElementConfig(List<ElementConfig> table, int id, string name, string group, string subgroup, SomeEnum.Unit unit, ElementConfig.MyGetDelegate get, ElementConfig.MySetDelegate set, string help, string help_range, SomeEnum.LicOptions lic) { }
        public ElementConfig(List<ElementConfig> table, int id, string name, string group, string subgroup, SomeEnum.Unit unit, ElementConfig.MyGetDelegate get, ElementConfig.MySetDelegate set, SomeEnum.EC_Type ectype, string help, string help_range) { }
        public ElementConfig(List<ElementConfig> table, int id, string name, string group, string subgroup, SomeEnum.Unit unit, ElementConfig.MyGetDelegate get, ElementConfig.MySetDelegate set, string help, string help_range, SomeEnum.EC_Type ectype, SomeEnum.LicOptions lic) { }
        public int id;
        public string name;
        public string group;
        public string help;
        public string help_range;
        public SomeEnum.Unit unit;
        public bool disabled;
        public SomeEnum.EC_Type myECType;
        public ElementConfig.MyGetDelegate get;
        public ElementConfig.MySetDelegate set;
        public static bool LogConfigurationChanges;
        public string Get() { throw new NotImplementedException(); }
        public void ResetDefaultName() { throw new NotImplementedException(); }
        public SomeEnum.SetValueCode SetIfLicenceIsOk(string value, MyLicence lic) { throw new NotImplementedException(); }
        public SomeEnum.SetValueCode SetIfLicenceIsOkAndLog(string value, Equipment equ, MyLicence lic) { throw new NotImplementedException(); }
        public XmlElement getXML(XmlDocument doc, bool gethelp, bool getLicInfo) { throw new NotImplementedException(); }
        public void addXMLText(XmlTextWriter w, bool gethelp, bool getLicInfo) { throw new NotImplementedException(); }
        public delegate string MyGetDelegate();
        public delegate SomeEnum.SetValueCode MySetDelegate(string value);
    }
}
