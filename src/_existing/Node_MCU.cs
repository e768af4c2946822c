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

namespace Minenor.LibCanOpen
{
    public partial class Node_MCU
    {
        public __GapscanODValue dryOut1;
        public __GapscanODValue dryOut2;
        public __GapscanODValue dryOut3;
        public __GapscanODValue dryOut4;
        public __GapscanODValue driverOff;
        public __GapscanODValue PrimarySourceVoltage;
        public __GapscanODValue Source1SourceVoltage;
        public __GapscanODValue Source2SourceVoltage;
        public __GapscanODValue DistributionSourceVoltage;
        public __GapscanODValue Temperature1;
        public __GapscanODValue Temperature2;
        public __GapscanODValue AutoMeanValueAndResistance;
        public __GapscanODString HardwareReference;
        public __GapscanODString HardwareRevision;
        public __GapscanODString SoftwareReference;
        public __GapscanODString SerialNumber;
        public __GapscanODString ManufacturerInformation;
        public __GapscanODString ProductionDate;
        public uint ReadOutput(int index) { throw new NotImplementedException(); }
        public ODEnt_Float CO_BatteryCurrent;
        public ODEnt_Float CO_BatteryTemperature;
        public ODEnt_UInt CO_CounterDigitalInput4;
        public __GapscanIndexedOD CO_RemoteBatteryCurrents;
        public Node_LVD myNodeLVD;
        public SomeEnum.SetValueCode LoadConfigFromStringWithRightValue_i_2_0_1_4(string s) { throw new NotImplementedException(); }
    }
}
