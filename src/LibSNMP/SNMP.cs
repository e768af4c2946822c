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
using nsoftware.IPWorksSSNMP;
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

namespace Minenor.LibSNMP
{
    public class SNMP
    {
        public SNMP(MinenorMonitoringGlobals g) { }
        public bool Active;
        public int AgentPort;
        public bool AuthenticationFailure;
        public string SNMPVersion;
        public SNMPSecurityLevel GET_SecurityLevel;
        public SNMPSecurityLevel SET_SecurityLevel;
        public SNMPV3_AuthAlgorithm theAuthAlgorithm;
        public SNMPV3_PrivacyAlgorithm thePrivacyAlgorithm;
        public SNMPV3_TrapAuthAlgorithm theTrapAuthAlgorithm;
        public SNMPV3_PrivacyAlgorithm theTrapPrivacyAlgorithm;
        public string SNMPV3_LocalEngineID;
        public string SNMPV3_GlobalEncryptionPassword_encrypted;
        public string SNMPV3Trap_Login;
        public string SNMPV3Trap_Password_Encrypted;
        public string SNMPV3Trap_EncryptionKey_Encrypted;
        public bool SecurityLevelFromString(string s, ref SNMPSecurityLevel l) { throw new NotImplementedException(); }
        public bool SNMPV3AuthAlgoFromString(string s, ref SNMPV3_AuthAlgorithm a) { throw new NotImplementedException(); }
        public bool SNMPV3PrivAlgoFromString(string s, ref SNMPV3_PrivacyAlgorithm a) { throw new NotImplementedException(); }
        public bool SNMPV3TrapAuthAlgoFromString(string s, ref SNMPV3_TrapAuthAlgorithm a) { throw new NotImplementedException(); }
        public static string ToString_SecurityLevel(SNMPSecurityLevel l) { throw new NotImplementedException(); }
        public static string ToString_SNMPV3AuthAlgo(SNMPV3_AuthAlgorithm a) { throw new NotImplementedException(); }
        public static string ToString_SNMPV3PrivAlgo(SNMPV3_PrivacyAlgorithm a) { throw new NotImplementedException(); }
        public static string ToString_SNMPV3TrapAuthAlgo(SNMPV3_TrapAuthAlgorithm a) { throw new NotImplementedException(); }
        public void SetSNMPV3_GlobalEncryptionPassword(string s) { throw new NotImplementedException(); }
        public void SetSNMPV3Trap_Password(string s) { throw new NotImplementedException(); }
        public void SetSNMPV3Trap_EncryptionKey(string s) { throw new NotImplementedException(); }
        public void AddMibToStringBuilder(ref StringBuilder sb) { throw new NotImplementedException(); }
        public void Init() { throw new NotImplementedException(); }
        public void RefreshUsers() { throw new NotImplementedException(); }
        public void SendAlarmTrap(string a, List<SNMPObject> objs, string b) { throw new NotImplementedException(); }
        public void SendTrapAuthenticationfailure() { throw new NotImplementedException(); }
        public void SendTrapColdStart() { throw new NotImplementedException(); }
    }
}
