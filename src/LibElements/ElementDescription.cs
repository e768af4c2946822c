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
    public class ElementDescription
    {
        public ElementDescription(List<ElementDescription> table, int id, string name, string group, string subgroup, ElementDescription.MyGetDelegate get) { }
        public ElementDescription(List<ElementDescription> table, int id, string name, string group, string subgroup, ElementDescription.MyGetDelegate get, ElementDescription.MySetDelegate set, string help) { }
        public ElementDescription(List<ElementDescription> table, int id, string name, string group, string subgroup, ElementDescription.MyGetDelegate get, ElementDescription.MySetDelegate set, string help, SomeEnum.LicOptions lic) { }
        public int id;
        public string name;
        public string group;
        public string help;
        public string _help;
        public bool disabled;
        public ElementDescription.MySetDelegate set;
        public void ResetDefaultName() { throw new NotImplementedException(); }
        public string GetIfLicenceIsOk(MyLicence lic) { throw new NotImplementedException(); }
        public SomeEnum.SetValueCode SetIfLicenceIsOk(string value, MyLicence lic) { throw new NotImplementedException(); }
        public XmlElement getXML(XmlDocument doc, bool gethelp, bool getLicInfo, MyLicence lic) { throw new NotImplementedException(); }
        public void addXMLText(XmlTextWriter w, bool gethelp, bool getLicInfo, MyLicence lic) { throw new NotImplementedException(); }
        public delegate string MyGetDelegate();
        public delegate SomeEnum.SetValueCode MySetDelegate(string value);
    }
}
