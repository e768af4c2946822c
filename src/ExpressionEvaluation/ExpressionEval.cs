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

namespace Minenor.ExpressionEvaluation
{
    public class ExpressionEval
    {
        public ExpressionEval(MinenorMonitoringGlobals g) { }
        public ExpressionEval(string expression, MinenorMonitoringGlobals g) { }
        public string Expression;
        public Hashtable _variables;
        public object Evaluate() { throw new NotImplementedException(); }
        public bool EvaluateBool() { throw new NotImplementedException(); }
        public void SetVariable(string name, object value) { throw new NotImplementedException(); }
        public ExpressionEval() { }
    }
}
