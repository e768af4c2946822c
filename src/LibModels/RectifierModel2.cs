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
    public class RectifierModel2
    {
        public static Dictionary<string, RectifierModel2> listOfRectifierModels;
        public static RectifierModel2 CAR_24V;
        public static RectifierModel2 CAR_3KW110V;
        public static RectifierModel2 CAR_3KW96V;
        public static RectifierModel2 CAR0548TN;
        public static RectifierModel2 CAR0948TN;
        public static RectifierModel2 CAR1048TN;
        public static RectifierModel2 CAR1548TN;
        public static RectifierModel2 CAR1848TN;
        public static RectifierModel2 CAR2648TN;
        public static RectifierModel2 ECOR0348TN;
        public string name;
        public __GapscanDaltaliaProduct daltaliaProduct;
        public float MaxCurrent;
        public float NominalPower;
        public float GetSystemLossSimple(float load, uint nbRect, uint nbRectOn) { throw new NotImplementedException(); }
        public uint GetOptimalNumberOfRect(float load, uint nbRect) { throw new NotImplementedException(); }
        public static XmlDocument BuildXMLforChart(Hashtable h, string s) { throw new NotImplementedException(); }
        public static void AppendAdvancedHtml(ref StringBuilder sb, bool b, string s, uint u) { throw new NotImplementedException(); }
    }
}
