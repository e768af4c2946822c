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
    public class ElementControl
    {
        public ElementControl(List<ElementControl> table, int id, string name, string group, string subgroup, ElementControl.MySetDelegate execute, string help) { }
        public ElementControl(List<ElementControl> table, int id, string name, string group, string subgroup, ElementControl.MySetDelegate execute, string help, bool arguments) { }
        public ElementControl(List<ElementControl> table, int id, string name, string group, string subgroup, ElementControl.MySetDelegate execute, string help, bool arguments, ElementControl.MyGetDelegate getArgument) { }
        public ElementControl(List<ElementControl> table, int id, string name, string group, string subgroup, ElementControl.MySetDelegate execute, string help, bool arguments, ElementControl.MyGetDelegate getArgument, SomeEnum.LicOptions lic) { }
        public ElementControl(ElementControl.MyGetDelegate get, ElementControl.MySetDelegate set) { }
        public int id;
        public string name;
        public string group;
        public string help;
        public bool disabled;
        public bool arguments;
        public SomeEnum.EC_Type myECType;
        public ElementControl.MyGetDelegate myGetArgument;
        public ElementControl.MyGetArrayOfAvailableArgumentsDelegate myGetArrayOfAvailableArguments;
        public void ResetDefaultName() { throw new NotImplementedException(); }
        public SomeEnum.SetValueCode ExecuteIfLicenceIsOk(string value, MyLicence lic) { throw new NotImplementedException(); }
        public XmlElement getXML(XmlDocument doc, bool gethelp, bool getLicInfo) { throw new NotImplementedException(); }
        public void addXMLText(XmlTextWriter w, bool gethelp, bool getLicInfo) { throw new NotImplementedException(); }
        public delegate string[] MyGetArrayOfAvailableArgumentsDelegate();
        public delegate string MyGetDelegate();
        public delegate SomeEnum.SetValueCode MySetDelegate(string value);
    }
}
