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

namespace Minenor.LibEquipment
{
    public partial class DC_System
    {
        public bool in_Action_NMS;
        public __GapscanLoggedAlarms myLoggedAlarms;
        public float DisplayBatteryCurrent;
        public float DisplayBusVoltage;
        public float Compute_Optimized_RectifierLoss() { throw new NotImplementedException(); }
        public float Compute_Unoptimized_RectifierLoss() { throw new NotImplementedException(); }
        public string TemperatureToPrint(float t) { throw new NotImplementedException(); }
        public bool Trying_to_Close_LVD() { throw new NotImplementedException(); }
        public SomeEnum.SetValueCode ConfigUpdater_U16(U16Str x) { throw new NotImplementedException(); }
        public SomeEnum.SetValueCode ConfigUpdater_U8(U16Str x) { throw new NotImplementedException(); }
        public SomeEnum.SetValueCode ConfigUpdater_U2(U16Str x) { throw new NotImplementedException(); }
        public SomeEnum.SetValueCode ConfigUpdater_S8(U16Str x) { throw new NotImplementedException(); }
        public SomeEnum.SetValueCode ConfigUpdater_List8(U16Str x) { throw new NotImplementedException(); }
        public SomeEnum.SetValueCode ConfigUpdater_List8Big(U16Str x) { throw new NotImplementedException(); }
        public SomeEnum.SetValueCode ConfigUpdater_Enum(U16Str x) { throw new NotImplementedException(); }
    }
}
