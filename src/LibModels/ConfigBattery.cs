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
    public class ConfigBattery
    {
        public ConfigBattery(int a, int b, int c, int d, int e, float f, float g, float h) { }
        public static ConfigBattery conf_std_min;
        public static ConfigBattery conf_std_max;
        public static ConfigBattery conf_std(int a, int b, float c, float d, int e) { throw new NotImplementedException(); }
        public uint Capacity;
        public uint Capacity2;
        public uint Capacity3;
        public float ICh_Lim1;
        public float ICh_Lim2;
        public float ICh_Lim3;
        public float IsDischargingCurrent;
        public float IsDischargingCurrentHyst;
        public float ShuntRatingAt60mV;
        public float Shunt2RatingAt60mV;
        public float Shunt3RatingAt60mV;
        public float Temp_High;
        public float Temp_Low;
        public float Temp_Hysteresis;
    }
}
