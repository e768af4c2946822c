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
    public class EnergySystem : Minenor.LibEquipment.Equipment
    {
        public EnergySystem(MinenorMonitoringGlobals g, Site site, int id) : base(g, null, "", "", 0, 0, "", "", "", "") { }
        public Dictionary<uint, DC_System> dicoDCSystems;
        public Dictionary<uint, DC_System_Cordex> dicoDCSystemsCordex;
        public Dictionary<uint, ModbusDevice_PM9C> dicoModbusPM9C;
        public Inverter_System myInverterSystem;
        public Remote_Power_Feeding_System myRemotePowerFeedingSystem;
        public void UpdateListOfRS485PM9C(List<byte> addresses) { throw new NotImplementedException(); }
        public override void UpdateAlarmTableAndStatus() { throw new NotImplementedException(); }
        public override void RefreshSlow() { throw new NotImplementedException(); }
        public override void InitTableDescription() { throw new NotImplementedException(); }
        public override void InitTableAlarm() { throw new NotImplementedException(); }
        public override void InitTableData() { throw new NotImplementedException(); }
        public override void InitTableConfig() { throw new NotImplementedException(); }
        public override void InitTableControl() { throw new NotImplementedException(); }
        public override void RefreshSubElements(bool recursive) { throw new NotImplementedException(); }
        public override void ExecuteOnSubEquipmentListChanged() { throw new NotImplementedException(); }
    }
}
