using Minenor.Languages;

namespace Minenor.LibElements
{
    public static class SomeEnum
    {
        // ordered: the roll-ups keep the highest active severity (Alarms.GetHighestAlarmSeverityType)
        public enum severity_type
        {
            disabled = -1,
            none = 0,
            no_severity = none,
            normal = none,
            cleared = none,
            warning = 1,
            minor = 2,
            major = 3,
            critical = 4,
            urgent = critical
        }

        // none: the events made without a type (ElementEvent(id, name, severity))
        public enum EventType
        {
            none,
            Alarm_Set,
            Alarm_Clear,
            cold_start
        }

        public enum Unit
        {
            None = 0,
            NO_UNIT = None,
            none = None,
            NoUnit = None,
            Volt,
            VOLT = Volt,
            V = Volt,
            mVolt,
            Ampere,
            AMPERE = Ampere,
            mAmpere,
            AmpereHour,
            AmpereSecond,
            DegreeCelcius,
            Celsius = DegreeCelcius,
            DegreeKelvin,
            Degree,
            Watt,
            kW,
            VA,
            kVA,
            kvar,
            kvarh,
            kWh,
            kJ,
            hertz,
            RPM,
            percent,
            day,
            hour,
            minute,
            second,
            millisecond,
            kiloOctet,
            MB,
            mVbyDegreeC
        }

        // Basic: elements that every licence gives (MyLicence never grants a "basic" option)
        public enum LicOptions
        {
            NoOptionnal = 0,
            Basic = NoOptionnal,
            Battery,
            Asset,
            Plc,
            Debug,
            Modbus,
            UnderDev
        }

        // COMMAND_EXECUTED: the success that the web pages check for (Equipment.GetValue answers OK)
        public enum SetValueCode
        {
            OK = 0,
            COMMAND_EXECUTED = OK,
            ACCESS_DENIED,
            BAD_ARGUMENT,
            COMMAND_CANCELED,
            COMMAND_ERROR,
            COMMAND_EXECUTING,
            NEED_LICENSE,
            NOT_FOUND,
            READ_ONLY_VARIABLE,
            INVALID_DATA
        }

        public enum GetValueCode
        {
            OK,
            BAD,
            BAD_EQUIPMENT_DATA
        }

        public enum Status
        {
            normal = 0,
            GOOD = normal,
            absent,
            alarms
        }

        public enum PostStatus
        {
            ok,
            busy,
            idle
        }

        // values of the MCU object 0x2000/1 (CO_DC_Mode)
        public enum DCMode
        {
            Float = 0,
            FLOAT = Float,
            EQUALIZE = 1,
            BATTERY_TEST = 2,
            SAFE = 5
        }

        public enum EC_Type
        {
            none,
            boolean,
            sev_type,
            snmp_trap_version,
            snmp_min_security,
            snmpV3_auth_algorithm,
            snmpV3_authtrap_algorithm,
            snmpV3_enc_algorithm,
            web_authentification,
            PM9C_SystemType,
            PM9C_TypeOfPowerDemand,
            Ethernet_Mode,
            Custom
        }

        // values of the MCU object 0x2000/14 (CO_BatteryTestState)
        public enum BatteryTestState
        {
            Ongoing = 2,
            FAILED_CANCELED = 7
        }

        private static readonly severity_type[] severities = { severity_type.disabled, severity_type.none, severity_type.warning, severity_type.minor, severity_type.major, severity_type.critical };
        private static readonly EventType[] eventTypes = { EventType.none, EventType.Alarm_Set, EventType.Alarm_Clear, EventType.cold_start };
        private static readonly string[] dcModeNames = { CStr._enum.FLOAT, CStr._enum.BOOST, CStr._enum.BATTERY_TEST, CStr._enum.Mains_Failure, CStr._enum.Slave, CStr._enum.Safe };
        private static readonly string[] batteryTestStateNames = { CStr._enum.NeverTested, CStr._enum.Success, CStr._enum.OnGoing, CStr._enum.FAILED_TIMEOUT,
            CStr._enum.FAILED_VBUS_TOO_LOW, CStr._enum.FAILED_LOAD_TOO_LOW, CStr._enum.FAILED_AC_FAILURE, CStr._enum.FAILED_CANCELED, CStr._enum.FAILED_LVD_OPENED };

        public static string severity_typeToString(severity_type s)
        {
            switch (s)
            {
                case severity_type.disabled: return CStr._gen.disabled;
                case severity_type.warning: return CStr._gen.warning;
                case severity_type.minor: return CStr._gen.minor;
                case severity_type.major: return CStr._gen.major;
                case severity_type.critical: return CStr._gen.critical;
                default: return CStr._gen.none;
            }
        }

        public static severity_type ParseSeverityType(string s)
        {
            foreach (severity_type sev in severities)
            {
                if (s == severity_typeToString(sev))
                    return sev;
            }
            return severity_type.none;
        }

        public static int ParseSeverityLevel(string s)
        {
            int level;
            if (int.TryParse(s, out level))
                return level;
            return 0;
        }

        public static string EventTypeToString(EventType e)
        {
            return e.ToString();
        }

        public static EventType StringToEventType(string s)
        {
            foreach (EventType e in eventTypes)
            {
                if (s == EventTypeToString(e))
                    return e;
            }
            return EventType.none;
        }

        public static string UnitToString(Unit u)
        {
            switch (u)
            {
                case Unit.Volt: return CStr._unit.Volt;
                case Unit.mVolt: return CStr._unit.mVolt;
                case Unit.Ampere: return CStr._unit.Ampere;
                case Unit.mAmpere: return CStr._unit.mAmpere;
                case Unit.AmpereHour: return CStr._unit.AmpereHour;
                case Unit.AmpereSecond: return CStr._unit.AmpereSecond;
                case Unit.DegreeCelcius: return CStr._unit.DegreeCelcius;
                case Unit.DegreeKelvin: return CStr._unit.DegreeKelvin;
                case Unit.Degree: return CStr._unit.Degree;
                case Unit.Watt: return CStr._unit.Watt;
                case Unit.kW: return "kW";
                case Unit.VA: return "VA";
                case Unit.kVA: return "kVA";
                case Unit.kvar: return "kvar";
                case Unit.kvarh: return "kvarh";
                case Unit.kWh: return CStr._unit.kWh;
                case Unit.kJ: return CStr._unit.kiloJoule;
                case Unit.hertz: return "Hz";
                case Unit.RPM: return CStr._unit.RPM;
                case Unit.percent: return CStr._unit.percent;
                case Unit.day: return CStr._unit.day;
                case Unit.hour: return CStr._unit.hour;
                case Unit.minute: return CStr._unit.minute;
                case Unit.second: return CStr._unit.second;
                case Unit.millisecond: return CStr._unit.millisecond;
                case Unit.kiloOctet: return CStr._unit.KiloByte;
                case Unit.MB: return "MB";
                case Unit.mVbyDegreeC: return CStr._unit.mVbyDegreeC;
                default: return "";
            }
        }

        // the option names of the licence string (MyLicence.decodeOptions)
        public static string LicOptionsToString(LicOptions o)
        {
            if (o == LicOptions.NoOptionnal)
                return "none";
            return o.ToString().ToLower();
        }

        public static string SetValueCodeToString(SetValueCode c)
        {
            if (c == SetValueCode.OK)
                return "OK";
            return c.ToString();
        }

        public static string StatusToString(Status s)
        {
            switch (s)
            {
                case Status.absent: return CStr._gen.absent;
                case Status.alarms: return CStr._gen.alarms;
                default: return CStr._gen.normal;
            }
        }

        public static string DCModeToString(DCMode m)
        {
            if ((int)m >= 0 && (int)m < dcModeNames.Length)
                return dcModeNames[(int)m];
            return CStr._gen.unknown;
        }

        public static string BatteryTestStateToString(BatteryTestState s)
        {
            if ((int)s >= 0 && (int)s < batteryTestStateNames.Length)
                return batteryTestStateNames[(int)s];
            return CStr._gen.unknown;
        }
    }
}
