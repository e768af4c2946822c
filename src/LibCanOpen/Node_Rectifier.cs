/*
 * Models a CAN rectifier node. The constructor builds object-dictionary entries for status,
 * measurements and commands. It also wires the transmit PDO and the status entry's refresh
 * delegate into a CAR_status instance. CAR_status unpacks the 12-bit status word into flags, which
 * the alarm predicates from AddToAlarmTable read, while the data elements from AddToDataTable read
 * the measurement entries directly. Both tables' lambdas read the entries each time they are
 * invoked, not when the tables are built. Commands go out through Write on the 0x2008 entries, and
 * the output voltage through the 0x2020 entry.
 */
using System;
using System.Collections.Generic;
using Minenor.LibElements;
using Minenor.LibModels;
using Minenor.LibCanOpen;
using Minenor.Languages;

namespace Minenor.LibCanOpen
{
    public class Node_Rectifier : CanOpenNode
    {
        //Fields
        public ODEnt_UInt OD_CAR_Status;             //0x2000, 1
        public ODEnt_Float OD_VOUT;                  //0x2002, 1
        public ODEnt_Float OD_VPROG;                 //0x2002, 2
        public ODEnt_Float OD_VIN;                   //0x2002, 6               //AC INPUT VOLTAGE
        public ODEnt_Float OD_IOUT;                  //0x2002, 7    
        public ODEnt_Float OD_IMAX;                  //0x2002, 9
        public ODEnt_Float OD_POUT;                  //0x2002, 10
        public ODEnt_Float OD_PMAX;                  //0x2002, 11
        public ODEnt_Float OD_TAMB;                  //0x2002, 12                      //TEMPERATURE
        public ODEnt_Float OD_TMAX;                  //0x2002, 13
        public ODEnt_UInt OD_FANSPEED;               //0x2002, 17                      //FANSPEED
        public ODEnt_Float OD_PRATING;               //0x2002, 18                      //POWER RATING
        public ODEnt_Float OD_ENERGY;                //0x2002, 19                      //CONVERTED ENERGY

        public ODEnt_UInt OD_SERVICE_TIME;          // 0x2002, 20                       //SERVICE TIME
        public ODEnt_UInt OD_THERMAL_AGING;         // 0x2002, 21                       //THENAL AGING TIME

        public ODEnt_UInt OD_CLEARSHORTERROR;       //0x2008, 2
        public ODEnt_UInt OD_REMOTE_OFF_BY_CAN;     //0x2008, 3                       //REMOTE OFF
        public ODEnt_Float OD_OUTPUTVOLTAGE_CAN;    //0x2020, 1

        /// <summary>
        /// Decoded status flags shared by two sides: the status entry's refresh delegate rewrites
        /// them and the alarm predicates read them. The object is created once in the constructor
        /// and updated in place, so the predicates keep a valid reference.
        /// </summary>
        public CAR_status MyState;

        public ElementData ED_InputVoltage;
        public ElementData ED_Temperature;
        public ElementData ED_TemperatureMaxReached;
        public ElementData ED_FanSpeed;
        public ElementData ED_PowerRating;
        public ElementData ED_ServiceTime;
        public ElementData ED_ThermalAging;
        public ElementData ED_ConvertedEnergy;

        public ElementAlarm EA_AC_HIGH;
        public ElementAlarm EA_SHORT_ERROR;
        public ElementAlarm EA_FAN_ERROR;
        public ElementAlarm EA_DERATING_ERROR;
        public ElementAlarm EA_AC_DERATING;
        public ElementAlarm EA_THERMAL_DERATING;
        public ElementAlarm EA_BATTERY_TEST;

        //PROPERTIES
        public float InputVoltage
        {
            get
            {
                return OD_VIN.value;       //value deja ramene par /100 lors du SDO
            }
        }
               
        /// <summary>
        /// True only for a node flagged NodeIsNotLSS whose id lies in 1 to 100 inclusive; for
        /// example id 0 or id 101 returns false even when the node is not LSS.
        /// </summary>
        public static bool Node_IsOfMyType(CanOpenNode anode)
        {
            if ((anode.NodeIsNotLSS) && (anode.myNodeId >= 1) && (anode.myNodeId <= 100))
                return true;

            return false;
        }

        public override void AddToDataTable(List<ElementData> TableData)
		{
			// Pre-increment gives the seven elements below ids 11 to 17 in the order they are
			// created, so inserting one in the middle shifts the id of every later element.
			int tmp = 10;

            // Input voltage is formatted with one decimal and the shared number format; of the
            // other string lambdas only converted energy uses that format, and the rest use plain
            // ToString with the current culture.
            ED_InputVoltage = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, ++tmp, "Input Voltage", "Input", "",
				SomeEnum.Unit.Volt,
				() => { return InputVoltage.ToString("F1",MinenorStaticVars.theNumberFormat); },
				() => { return InputVoltage; },
				false,
				"The rectifier AC Input voltage (For CAN capable rectifiers)",SomeEnum.LicOptions.Asset
			);

            // Temperature reads OD_TAMB directly, so it shows whatever
            // FloatDivideBy100Less60FromUINT16 produced on that entry's last refresh.
            ED_Temperature = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, ++tmp, "Temperature", "General", "",
				SomeEnum.Unit.DegreeCelcius,
                () => { return OD_TAMB.value.ToString(); },
                () => { return OD_TAMB.value; },
				false,
				"The rectifier temperature (For CAN capable rectifiers)",SomeEnum.LicOptions.Asset
			);

            ED_FanSpeed = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, ++tmp, "Fan Speed", "General", "",
				SomeEnum.Unit.RPM,
				() => { return OD_FANSPEED.value.ToString(); },
				() => { return OD_FANSPEED.value; },
				false,
				"The rectifier FAN Speed in RPM. (For CAN capable rectifiers)",SomeEnum.LicOptions.Asset
			);

            ED_PowerRating = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, ++tmp, "Power Rating", "General", "",
				SomeEnum.Unit.percent,
				() => { return OD_PRATING.value.ToString(); },
				() => { return OD_PRATING.value; },
				false,
				"The rectifier power rating (For CAN capable rectifiers)",SomeEnum.LicOptions.Asset
			);

            ED_ServiceTime = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, ++tmp, "Service Time", "General", "",
                SomeEnum.Unit.second,
                () => { return OD_SERVICE_TIME.value.ToString(); },
                () => { return OD_SERVICE_TIME.value; },
                false,
                "The rectifier total service time, in second (For CAN capable rectifiers)", SomeEnum.LicOptions.Asset
            );

            ED_ThermalAging = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, ++tmp, "Thermal Aging Time", "General", "",
                SomeEnum.Unit.second,
                () => { return OD_THERMAL_AGING.value.ToString(); },
                () => { return OD_THERMAL_AGING.value; },
                false,
                "The rectifier thermal aging time, in second (For CAN capable rectifiers)", SomeEnum.LicOptions.Asset
            );

            ED_ConvertedEnergy = new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, ++tmp, "Converted Energy", "General", "",
                SomeEnum.Unit.kJ,
                () => { return OD_ENERGY.value.ToString("F2", MinenorStaticVars.theNumberFormat); },
                () => { return OD_ENERGY.value; },
                false,
                "The total energy converted by the rectifier since the production. (For CAN capable rectifiers)", SomeEnum.LicOptions.Asset
            );

            // Rectifiers whose software info starts with that product's Software12NC string get
            // four elements disabled; temperature, service time and thermal aging stay enabled for
            // them.
            if (RectifierType(DaltaliaProducts.RECT_ECOR0348.Software12NC))
            {
                ED_InputVoltage.disabled = true;
                ED_FanSpeed.disabled = true;
                ED_PowerRating.disabled = true;
                ED_ConvertedEnergy.disabled = true;
            }
            
        }

        /// <summary>
        /// Prefix test on SW_Info, so any text after the given string still matches.
        /// </summary>
        public bool RectifierType(string astring)
        {
            if (SW_Info.StartsWith(astring))
                return true;
            return false;
        }

        public override void AddToAlarmTable(List<ElementAlarm> TableAlarm)
		{
			// Pre-increment numbers the six alarms 10 to 15 in creation order.
			int tmp = 9;
            // AC High is raised only for a warning without an AC error, so when both bits are set
            // this minor alarm stays off; the Derating Error and AC Derating alarms below are
            // suppressed by AC_ERROR in the same way.
            EA_AC_HIGH = new ElementAlarm(TableAlarm, ++tmp, "AC High", SomeEnum.severity_type.minor, 0, 0, () => { return (MyState.AC_WARNING && (!MyState.AC_ERROR)); }, "The AC input in too high");
			EA_SHORT_ERROR = new ElementAlarm(TableAlarm, ++tmp, "Short Error", SomeEnum.severity_type.major, 0, 0, () => { return MyState.SHORT_ERROR; }, "A short circuit is present on the bus");
			EA_FAN_ERROR = new ElementAlarm(TableAlarm, ++tmp, "Fan Error", SomeEnum.severity_type.major, 0, 0, () => { return MyState.FAN_ERROR; }, "The FAN is defect");
            EA_DERATING_ERROR = new ElementAlarm(TableAlarm, ++tmp, "Derating Error", SomeEnum.severity_type.major, 0, 0, () => { return (MyState.DERATING_ERROR && (!MyState.AC_ERROR)); }, "The rectifier is in derating");
            EA_AC_DERATING = new ElementAlarm(TableAlarm, ++tmp, "AC Derating", SomeEnum.severity_type.major, 0, 0, () => { return (MyState.AC_DERATING && (!MyState.AC_ERROR)); }, "The rectifier is in AC derating");
            EA_THERMAL_DERATING = new ElementAlarm(TableAlarm, ++tmp, "Thermal Derating", SomeEnum.severity_type.major, 0, 0, () => { return MyState.THERMAL_DERATING; }, "The rectifier is in thermal derating");
            
		}

        //Constructor..........................................................
        public Node_Rectifier(MinenorMonitoringGlobals _minenorMonitoringGlobals, UInt32 aNodeID)
            : base(_minenorMonitoringGlobals, aNodeID, true)

        {
            // Created before the entries and delegates, so neither the refresh delegate nor the
            // alarm predicates can see a null state.
            MyState = new CAR_status();

            myCanOpenNodeType = CanOpenNodeType.Rectifiers;
            NodeFullyCreated = true;
            #region Entry 2002
            //0x2000, 1 //Rectifier Status
            OD_CAR_Status = new ODEnt_UInt(this, 0x2000, 1, 1, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
            // Each refresh rewrites every flag in MyState from the entry's value, so a flag clears
            // as soon as a later status word drops its bit.
            OD_CAR_Status.OnRefreshedUintDelegate = delegate() { MyState.UpdateAll((int)OD_CAR_Status.value); };

            //0x2002, 1 //Output Voltage
            OD_VOUT = new ODEnt_Float(this, 0x2002, 1, 2, 60000, SomeDelegates.FloatDivideBy100FromUINT16);

            //0x2002, 6 //Input Voltage
            OD_VIN = new ODEnt_Float(this, 0x2002, 6, 2, 30000, SomeDelegates.FloatDivideBy100FromUINT16);

            //0x2002, 7 //Output current
            OD_IOUT = new ODEnt_Float(this, 0x2002, 7, 2, 5000, SomeDelegates.FloatDivideBy100FromUINT16);

            //0x2002, 9 //Current Limit in use
            OD_IMAX = new ODEnt_Float(this, 0x2002, 9, 2, 60000, SomeDelegates.FloatDivideBy100FromUINT16);

            //0x2002, 10
            OD_POUT = new ODEnt_Float(this, 0x2002, 10, 2, 5000, SomeDelegates.FloatDivideBy10FromUINT16);

            //0x2002, 11
            OD_PMAX = new ODEnt_Float(this, 0x2002, 11, 2, 60000, SomeDelegates.FloatDivideBy10FromUINT16);

            //0x2002, 12
            OD_TAMB = new ODEnt_Float(this, 0x2002, 12, 2, 60000,SomeDelegates.FloatDivideBy100Less60FromUINT16);

            //0x2002, 17
            OD_FANSPEED = new ODEnt_UInt(this, 0x2002, 17, 2, 60000,SomeDelegates.OD_UIntDelegate_Nothing);

            //0x2002, 18
            OD_PRATING = new ODEnt_Float(this, 0x2002, 18, 2, 30000, SomeDelegates.FloatDivideBy100FromUINT16);

            //0x2002, 19
            OD_ENERGY = new ODEnt_Float(this, 0x2002, 19, 2, 120000, SomeDelegates.FloatDivideBy100FromUINT16);

            //0x2002, 20
            OD_SERVICE_TIME = new ODEnt_UInt(this, 0x2002, 20, 4, 120000, SomeDelegates.OD_UIntDelegate_Nothing);

            //0x2002, 21
            OD_THERMAL_AGING = new ODEnt_UInt(this, 0x2002, 21, 4, 120000, SomeDelegates.OD_UIntDelegate_Nothing);

            #endregion
            #region Entry 2008

            //0x2008, 2
            OD_CLEARSHORTERROR = new ODEnt_UInt(this, 0x2008, 2, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);

            //0x2008, 3
            OD_REMOTE_OFF_BY_CAN = new ODEnt_UInt(this, 0x2008, 3, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            #endregion
            #region Entry 2020
            //0x2020, 1
            OD_OUTPUTVOLTAGE_CAN = new ODEnt_Float(this, 0x2020, 1, 2, 0, SomeDelegates.FloatDivideBy100FromUINT16);
            #endregion

            TPDO_1 = new TPDOEnt(this, 1, 0);
            TPDO_1.OnReceivedPDO = delegate(byte[] thedata, byte len)
                {  
                    // Payloads of any other length are ignored and leave the status untouched.
                    if (len == 2)   //Rectifier PDO is 2 bytes long
                    {
                        // Bytes are assembled low byte first: data {0x08, 0x00} gives 0x0008,
                        // which UpdateAll maps to SHORT_ERROR.
                        OD_CAR_Status.NewRefresh((uint)(thedata[0x01] * 0x100 + thedata[0x00]) ); 
                        
                    }
                };
         
        }	// End Default Constructor	

        //Name: ClearShortError........................................................................
        //Input Parameters:None
        //Output Parameters:  None
        //Return : None
        //.........................................................................................
        public void ClearShortError()
        {
            // A single write of 1 is the whole command; SHORT_ERROR in MyState changes only when a
            // later status word is decoded.
            OD_CLEARSHORTERROR.Write(1);
        }


        //Name: SetVoltage............................................................
        //Input Parameters: aVoltage
        //Output Parameters:  None
        //Return : void
        //............................................................
        public void SetVoltage(float aVoltage)
        {
            // Only assigns the entry's value; unlike ClearShortError and SetRectiferRemoteOff, it
            // does not call Write.
            OD_OUTPUTVOLTAGE_CAN.value = aVoltage;
        }

        //Name: SetRectiferRemoteOff............................................................
        //Input Parameters: active
        //Output Parameters:  None
        //Return : void
        //............................................................
        public void SetRectiferRemoteOff(bool active)
        {
            // The written value is the inverse of the flag: active sends 0x00 and inactive sends
            // 0x01.
            if (active)
                OD_REMOTE_OFF_BY_CAN.Write(0x00);
            else
                OD_REMOTE_OFF_BY_CAN.Write(0x01);
        }

    }   //class Node_Rectifier

    /// <summary>
    /// Holds twelve rectifier status flags, each mirroring one bit of the status word, all false
    /// until UpdateAll first runs.
    /// </summary>
    public class CAR_status
    {
        public bool AC_ERROR = false;
        public bool AC_WARNING = false;
        public bool DC_ERROR = false;
        public bool SHORT_ERROR = false;
        public bool FAN_ERROR = false;
        public bool TEMP_ERROR = false;
        public bool DERATING_ERROR = false;
        public bool AC_DERATING = false;
        public bool THERMAL_DERATING = false;
        public bool BATTERY_TEST = false;
        public bool CAN_OFF = false;
        public bool REMOTE_OFF = false;
        public void UpdateAll(int var)
        {
            // Masking keeps bits 0 to 11, so higher bits never affect any flag. Example: 0x1049
            // becomes 0x049, which sets AC_ERROR (bit 0), SHORT_ERROR (bit 3) and DERATING_ERROR
            // (bit 6); the Derating Error alarm still stays off because AC_ERROR is set.
            var = var & 0xFFF;
            AC_ERROR = ToBool(var & (1));
            AC_WARNING = ToBool(var & (1 << 1));
            DC_ERROR = ToBool(var & (1 << 2));
            SHORT_ERROR = ToBool(var & (1 << 3));
            FAN_ERROR = ToBool(var & (1 << 4));
            TEMP_ERROR = ToBool(var & (1 << 5));
            DERATING_ERROR = ToBool(var & (1 << 6));
            AC_DERATING = ToBool(var & (1 << 7));
            THERMAL_DERATING = ToBool(var & (1 << 8));
            BATTERY_TEST = ToBool(var & (1 << 9));
            CAN_OFF = ToBool(var & (1 << 10));
            REMOTE_OFF = ToBool(var & (1 << 11));
        }

        /// <summary>
        /// Any nonzero masked value counts as set, which is why single-bit results above such as 8
        /// or 256 become true.
        /// </summary>
        public bool ToBool(int a)
        {
            if (a == 0)
                return false;
            return true;
        }
    }
}   //namespace Minenor.LibCanOpen
