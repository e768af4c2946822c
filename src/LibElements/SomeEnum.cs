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
    public static class SomeEnum
    {
        public static string UnitToString(SomeEnum.Unit u) { throw new NotImplementedException(); }
        public static string LicOptionsToString(SomeEnum.LicOptions o) { throw new NotImplementedException(); }
        public static string SetValueCodeToString(SomeEnum.SetValueCode c) { throw new NotImplementedException(); }
        public static string severity_typeToString(SomeEnum.severity_type s) { throw new NotImplementedException(); }
        public static string StatusToString(SomeEnum.Status s) { throw new NotImplementedException(); }
        public static string EventTypeToString(SomeEnum.EventType e) { throw new NotImplementedException(); }
        public static string DCModeToString(SomeEnum.DCMode m) { throw new NotImplementedException(); }
        public static string BatteryTestStateToString(SomeEnum.BatteryTestState s) { throw new NotImplementedException(); }
        public static SomeEnum.severity_type ParseSeverityType(string s) { throw new NotImplementedException(); }
        public static int ParseSeverityLevel(string s) { throw new NotImplementedException(); }
        public static SomeEnum.EventType StringToEventType(string s) { throw new NotImplementedException(); }
        public enum BatteryTestState
        {
            Ongoing,
            FAILED_CANCELED
        }
        public enum DCMode
        {
            Float,
            FLOAT,
            BATTERY_TEST,
            EQUALIZE,
            SAFE
        }
        public enum EC_Type
        {
            Custom,
            Ethernet_Mode,
            PM9C_SystemType,
            PM9C_TypeOfPowerDemand,
            boolean,
            sev_type,
            snmpV3_auth_algorithm,
            snmpV3_authtrap_algorithm,
            snmpV3_enc_algorithm,
            snmp_min_security,
            snmp_trap_version,
            web_authentification
        }
        public enum EventType
        {
            Alarm_Clear,
            Alarm_Set,
            cold_start
        }
        public enum GetValueCode
        {
            OK,
            BAD,
            BAD_EQUIPMENT_DATA
        }
        public enum LicOptions
        {
            NoOptionnal,
            Asset,
            Basic,
            Battery,
            Debug,
            Modbus,
            Plc,
            UnderDev
        }
        public enum PostStatus
        {
            busy,
            idle,
            ok
        }
        public enum SetValueCode
        {
            OK,
            ACCESS_DENIED,
            BAD_ARGUMENT,
            COMMAND_CANCELED,
            COMMAND_ERROR,
            COMMAND_EXECUTED,
            COMMAND_EXECUTING,
            NEED_LICENSE,
            NOT_FOUND,
            READ_ONLY_VARIABLE,
            Refused,
            INVALID_DATA
        }
        public enum Status
        {
            GOOD,
            absent,
            alarms,
            normal
        }
        public enum Unit
        {
            none,
            V,
            Celsius,
            None,
            NoUnit,
            NO_UNIT,
            Ampere,
            AMPERE,
            AmpereHour,
            AmpereSecond,
            Degree,
            DegreeCelcius,
            DegreeKelvin,
            MB,
            RPM,
            VA,
            Volt,
            VOLT,
            Watt,
            day,
            hertz,
            hour,
            kJ,
            kVA,
            kW,
            kWh,
            kiloOctet,
            kvar,
            kvarh,
            mAmpere,
            mVbyDegreeC,
            mVolt,
            minute,
            percent,
            second,
            millisecond
        }
        public enum severity_type
        {
            urgent,
            none,
            cleared,
            critical,
            disabled,
            major,
            minor,
            no_severity,
            normal,
            warning
        }
    }
}
