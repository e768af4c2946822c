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

namespace Minenor.LibModels
{
    public static class DaltaliaProducts
    {
        public static __GapscanDaltaliaProduct MCU_0024;
        public static __GapscanDaltaliaProduct MCU_0348M4;
        public static __GapscanDaltaliaProduct MCU_0548;
        public static __GapscanDaltaliaProduct MCU_0948;
        public static __GapscanDaltaliaProduct MCU_0948DW;
        public static __GapscanDaltaliaProduct MCU_1848;
        public static __GapscanDaltaliaProduct MCU_1848M3;
        public static __GapscanDaltaliaProduct MCU_1X6;
        public static __GapscanDaltaliaProduct MCU_1x6M3;
        public static __GapscanDaltaliaProduct MCU_30110;
        public static __GapscanDaltaliaProduct MCU_30125;
        public static __GapscanDaltaliaProduct MCU_3048M6;
        public static __GapscanDaltaliaProduct MCU_3096;
        public static __GapscanDaltaliaProduct RECT_ECOR0348;
        public static __GapscanDaltaliaProduct CEM03_RemotePowerFeedingSystem;
        public static string HMTL_ListOfTableEntries() { throw new NotImplementedException(); }
        public static string HMTL_Rectifier_Efficiencies() { throw new NotImplementedException(); }
    }
}
