/*
 * Represents one MCU node on the CAN bus as a set of typed object-dictionary entries:
 * measurements, configuration values, alarm states and writable commands. The constructor gives
 * the node id to the CanOpenNode base and sets up six expression evaluators. It then calls InitOD,
 * which builds every entry with its index, sub-index, byte size, refresh period and conversion
 * delegate, and wires three TPDO handlers that push received bytes straight into entries. Most
 * other members decode single bits or small bit groups from the raw unsigned values in those
 * entries, so they all depend on InitOD having run. CO_DigitalInputs and CO_LVD_Com_UnLock are
 * shared: several properties decode the first, while the LVD command writer, its readback
 * properties and the driverOff view all use the second.
 */
using System;
using System.Diagnostics;

using Minenor.LibElements;
using Minenor.ExpressionEvaluation;

namespace Minenor.LibCanOpen
{
	/// <summary>
	/// Node_IsOfMyType treats node ids 101 to 110 as this type. The CO_ entry fields and the
	/// ODValue and ODString views stay null until the InitOD call at the end of the constructor
	/// assigns them.
	/// </summary>
	public class Node_MCU : CanOpenNode
	{
		/// <summary>
		/// Each value is the 1-based bit position of that alarm inside CO_AlarmStateVector, as read
		/// by AlarmVectorBits. A01 is bit 0 (mask 0x01), A15 is bit 14, and A25 to A28 are bits 24
		/// to 27. Positions 16 to 24 have no named member.
		/// </summary>
		public enum AlarmVectorOrder
		{
			A01_OneRectifierFailure = 1,
			A02_MoreThanOneRectifierFailure = 2,
			A03_MainsFailure = 3,
			A04_PartialMainsFailure = 4,
			A05_AC_LOW = 5,
			A06_DCBusLow1 = 6,
			A07_DCBusLow2 = 7,
			A08_DCBusHigh = 8,
			A09_BusVoltageSensefailure = 9,
			A10_LVD_Opened = 10,
			A11_BatteryOnDischarge = 11,
			A12_BatTempTooHigh = 12,
			A13_BatTempTooLow = 13,
			A14_BatteryTemperatureSenseFailure = 14,
			A15_LastBatTestFailed = 15,
			A25_DigIn1 = 25,
			A26_DigIn2 = 26,
			A27_DigIn3 = 27,
			A28_DigIn4 = 28

		}



		//evaluations
		public ExpressionEval eval_DryAlarm_1;
		/// <summary>
		/// Together with eval_DryAlarm_1 on the line above, these six evaluators are created in the
		/// constructor from the expression text "False", so they are non-null as soon as the node
		/// exists.
		/// </summary>
		public ExpressionEval eval_DryAlarm_2;
		public ExpressionEval eval_DryAlarm_3;
		public ExpressionEval eval_DryAlarm_4;
		public ExpressionEval eval_CMD_1;
		public ExpressionEval eval_PLD_1;
		//these methods are for accessing specific object dictionnary entries of the nodes MCUs and Gensets
		//they won't work with other node types
		public ODEnt_UInt CO_DC_Mode;
		/// <summary>
		/// CO_DC_Mode and this entry are polled at sub-indexes 1 and 2 of 0x2000 and can also be
		/// refreshed by TPDO_1.
		/// </summary>
		public ODEnt_UInt CO_Previous_DC_Mode;

		/// <summary>
		/// Sub-indexes 3 to 10 of 0x2000, each read as one byte with no conversion.
		/// </summary>
		public ODEnt_UInt CO_NumberRect_Max;
		public ODEnt_UInt CO_NumberRect_Present;
		public ODEnt_UInt CO_NumberRect_Absent;
		public ODEnt_UInt CO_NumberRect_Active;
		public ODEnt_UInt CO_NumberRect_RemoteOff;
		public ODEnt_UInt CO_NumberRect_DCFail;
		public ODEnt_UInt CO_NumberRect_OVT;
		public ODEnt_UInt CO_NumberRect_ACFail;
		public ODEnt_UInt CO_MinutesSinceLastACFailEnd;
		public ODEnt_UInt CO_MinutesSinceLastACFailBegin;
		public ODEnt_UInt CO_MinutesSinceLastBatteryTest;
		public ODEnt_UInt CO_BatteryTestState;
		public ODEnt_UInt CO_BatteryPreviousTestState;
		public ODEnt_Float CO_BatteryChargeCapacity;
		public ODEnt_UInt CO_CalculatedMinutesAutonomy;
		public ODEnt_Int CO_ActualBatteryCurrentIntegrationAs;

		/// <summary>
		/// The bus voltage, the three battery voltages, both temperatures and the battery current
		/// are also exposed through the ODValue views built at the end of InitOD.
		/// </summary>
		public ODEnt_Float CO_Vbus;
		public ODEnt_Float CO_VBat1;
		public ODEnt_Float CO_VBat2;
		public ODEnt_Float CO_VBat3;
		public ODEnt_Float CO_Irectifiers;
		public ODEnt_Float CO_Ibat;
		public ODEnt_Float CO_Temp_Bat;
		public ODEnt_Float CO_Temp_Amb;
		public ODEnt_Float CO_RelHumidity;
		/// <summary>
		/// Per-rectifier output currents, returned by RectOutputCurrent for numbers 1 to 8.
		/// SetNumberOfAnalogRectifierCurrent changes their refresh periods after construction.
		/// </summary>
		public ODEnt_Float CO_Rect_Iout_1;
		public ODEnt_Float CO_Rect_Iout_2;
		public ODEnt_Float CO_Rect_Iout_3;
		public ODEnt_Float CO_Rect_Iout_4;
		public ODEnt_Float CO_Rect_Iout_5;
		public ODEnt_Float CO_Rect_Iout_6;
		public ODEnt_Float CO_Rect_Iout_7;
		public ODEnt_Float CO_Rect_Iout_8;


		/// <summary>
		/// Bit vectors at 0x2005, four bytes each. CO_DigitalInputs is decoded by ReadOutput,
		/// CFG_Value and the DIG_xx, ADx, BUTTON1, LVD_STATUS, SENSE_DEC and AC_HIGH properties.
		/// The RECT_ vectors hold one bit per rectifier, with bit 0 for rectifier 1.
		/// </summary>
		public ODEnt_UInt CO_DigitalInputs;
		public ODEnt_UInt CO_RECT_PRESENT;
		public ODEnt_UInt CO_RECT_DC_FAIL;
		public ODEnt_UInt CO_RECT_OVT;
		public ODEnt_UInt CO_RECT_AC_FAIL;
		/// <summary>
		/// Bits 0 to 3 of this relay vector back dryOut1 to dryOut4.
		/// </summary>
		public ODEnt_UInt CO_Vector_Relays;
		/// <summary>
		/// Lives at 0x2006 sub-index 2 and is one byte wide, so it holds bits for rectifiers 1 to
		/// 8, the range RectIsRemoteOff accepts.
		/// </summary>
		public ODEnt_UInt CO_RECT_REMOTE_OFF;
		public ODEnt_UInt CO_LVD_Com_UnLock;


		/// <summary>
		/// Regulation and loop-timing values at 0x200F. All of them are constructed with a refresh
		/// period of 0, like the command entries.
		/// </summary>
		public ODEnt_Float CO_V_consigne;
		public ODEnt_Float CO_Ibat_consigne;
		public ODEnt_Float CO_Verreur;
		public ODEnt_Float CO_Ierreur;
		public ODEnt_UInt CO_PWM;
		public ODEnt_UInt CO_DEBUG_timer_ms_looptime_duration;
		public ODEnt_UInt CO_DEBUG_timer_ms_looptime_duration_max;
		public ODEnt_UInt CO_DEBUG_timer_ms_looptime_duration_min ;
		public ODEnt_UInt CO_DEBUG_timer_ms_looptime_duration_test;	
		/// <summary>
		/// Null unless InitOD found the Debug license option.
		/// </summary>
		public ODEnt_UInt CO_DEBUG_Ibat_adc;
		public ODEnt_UInt CO_DEBUG_Ibat_HighRes_adc;			

		//Configuration
		public ODEnt_UInt CO_Conf_SoftSpecificID;
		/// <summary>
		/// Configuration entries at 0x2021 to 0x2027 all use a 20000 ms period. Several limits come
		/// paired with a matching hysteresis entry.
		/// </summary>
		public ODEnt_Float CO_Conf_Vbus_Float_25;
		public ODEnt_Float CO_Conf_Vbus_Extra_Low;
		public ODEnt_Float CO_Conf_Vbus_Extra_Low_Hyst;
		public ODEnt_Float CO_Conf_Vbus_Low;
		public ODEnt_Float CO_Conf_Vbus_Low_Hyst;
		public ODEnt_Float CO_Conf_Vbus_High;
		public ODEnt_Float CO_Conf_Vbus_High_Hyst;
		public ODEnt_Float CO_Conf_Vbus_Extra_High;
		public ODEnt_Float CO_Conf_Vbus_Extra_High_Hyst;
		public ODEnt_Float CO_Conf_Vbus_LVD_DisconnectVoltage;
		public ODEnt_Int CO_Conf_Temp_Compensation_Slope;
		public ODEnt_Float CO_Conf_Temp_Compensation_Max_Positive_Temp_Compensation;
		public ODEnt_Float CO_Conf_Temp_Compensation_Max_Negative_Temp_Compensation;
		public ODEnt_Float CO_Conf_Bat_ICh_Lim;
		public ODEnt_Float CO_Conf_Bat_Temp_Low;
		public ODEnt_Float CO_Conf_Bat_Temp_High;
		public ODEnt_Float CO_Conf_Bat_Temp_Hysteresis;
		public ODEnt_Float CO_Conf_Bat_Capacity;
		public ODEnt_Bool CO_Conf_Bat_OpenLVD_If_Vbus_Low2;
		public ODEnt_Float CO_Conf_BatIsDischargingCurrent;
		public ODEnt_Float CO_Conf_BatIsDischargingCurrentHyst;
		public ODEnt_Float CO_Conf_BatCapacityIsLowAt;
		public ODEnt_Float CO_Conf_ConfShuntCurrentMax1;
		public ODEnt_Float CO_Conf_ConfShuntOffset;
		public ODEnt_Bool CO_Conf_Boost_BoostAutomatic;
		public ODEnt_Float CO_Conf_Boost_ActivationLowVoltage;
		public ODEnt_Float CO_Conf_Boost_TerminationVoltage;
		public ODEnt_Float CO_Conf_Boost_TerminationCurrent;
		public ODEnt_UInt CO_Conf_Boost_TerminationTime;
		public ODEnt_UInt CO_Conf_Boost_MinimalTime;
		public ODEnt_UInt CO_Config_BatTest_DaysPeriod;
		public ODEnt_Float CO_Config_BatTest_DischargeRatioCapacity;
		public ODEnt_Float CO_Config_BatTest_End_Voltage;
		public ODEnt_Float CO_Config_BatTest_Discharge_Current;
		public ODEnt_Float CO_Config_BatTest_Discharge_Current_Min;
		public ODEnt_UInt CO_Config_BatTest_TimeOut;
		public ODEnt_UInt CO_Config_BatTest_Only_After_NoACfail_Minutes;
		public ODEnt_UInt CO_Config_DigitalInputs_AlarmValue;
		public ODEnt_UInt CO_Config_MinimalNumberOfRectifiers;
		public ODEnt_Float CO_Config_AmbTemp_Low;
		public ODEnt_Float CO_Config_AmbTemp_High;
		public ODEnt_Float CO_Config_AmbTemp_Hysteresis;
		
		//alarms
		public ODEnt_UInt CO_AlarmStateVector;
		/// <summary>
		/// Relay assignment entries at 0x2031. Sub-indexes 12, 15, 16 and 24 have no field.
		/// </summary>
		public ODEnt_UInt CO_rel_AL_01_DCBusExtraLow;
		public ODEnt_UInt CO_rel_AL_02_DCBusLow;
		public ODEnt_UInt CO_rel_AL_03_DCBusHigh;
		public ODEnt_UInt CO_rel_AL_04_DCBusExtraHigh;
		public ODEnt_UInt CO_rel_AL_05_BusVoltageSensefailure;
		public ODEnt_UInt CO_rel_AL_06_MainsFailure;
		public ODEnt_UInt CO_rel_AL_07_PartialMainsFailure;
		public ODEnt_UInt CO_rel_AL_08_Mains_LOW;
		public ODEnt_UInt CO_rel_AL_09_Mains_HIGH;
		public ODEnt_UInt CO_rel_AL_10_OneRectifierFailure;
		public ODEnt_UInt CO_rel_AL_11_MoreThanOneRectifierFailure;
		public ODEnt_UInt CO_rel_AL_13_LastBatTestFailed;
		public ODEnt_UInt CO_rel_AL_14_BatteryOnDischarge;
		public ODEnt_UInt CO_rel_AL_17_LVD_Opened;
		public ODEnt_UInt CO_rel_AL_18_BatTempTooHigh;
		public ODEnt_UInt CO_rel_AL_19_BatTempTooLow;
		public ODEnt_UInt CO_rel_AL_20_BattTempSensorFailure;
		public ODEnt_UInt CO_rel_AL_21_AmbTempTooHigh;
		public ODEnt_UInt CO_rel_AL_22_AmbTempTooLow;
		public ODEnt_UInt CO_rel_AL_23_AmbTempSensorFailure;

		public ODEnt_UInt CO_rel_AL_25_DigIn1;
		public ODEnt_UInt CO_rel_AL_26_DigIn2;
		public ODEnt_UInt CO_rel_AL_27_DigIn3;
		public ODEnt_UInt CO_rel_AL_28_DigIn4;
		public ODEnt_UInt CO_rel_AL_29_DigIn5;
		public ODEnt_UInt CO_rel_AL_30_DigIn6;
		public ODEnt_UInt CO_rel_AL_31_DigIn7;
		public ODEnt_UInt CO_rel_AL_32_DigIn8;

		//command
		public ODEnt_UInt CO_ReturnFloatMode;
		/// <summary>
		/// Together with CO_ReturnFloatMode above, these are the writable command entries of 0x2040
		/// sub-indexes 1 to 11.
		/// </summary>
		public ODEnt_UInt CO_StartBatteryTest;
		public ODEnt_UInt CO_ForceBatteryTest;
		public ODEnt_UInt CO_StartBoost;
		public ODEnt_UInt CO_SaveConfig;
		public ODEnt_UInt CO_LoadFactoryConfig;
		public ODEnt_UInt CO_LoadCustomerConfig;
		public ODEnt_UInt CO_CorrectIbatOffset;
		public ODEnt_UInt CO_ResetBatCurrentIntegration;
		public ODEnt_UInt CO_ResetLastBatTestState;
		public ODEnt_UInt CO_SetCounterDig4;
		public ODEnt_UInt CO_CounterDig4;
		/// <summary>
		/// Entries at 0x2041 sub-indexes 1 to 6, all built with a refresh period of 0.
		/// </summary>
		public ODEnt_UInt CO_ResetMinenor;					
		public ODEnt_UInt CO_HeartBeatMinenor;
		public ODEnt_UInt CO_MinenorHeartBeatTimeOut;
		public ODEnt_UInt CO_MinenorHeartBeatTimeOutCounter;
		public ODEnt_Float CO_MinenorVoltageConsigne;
		public ODEnt_Float CO_MinenorVoltageConsigneOffset;

		public bool IsAssignedAsSlave = false;

		//values of a slave MCU as the DC system tables show them
		public ODValue dryOut1;
		/// <summary>
		/// dryOut1 to dryOut4 select bits 0x01 to 0x08 of CO_Vector_Relays. driverOff selects bit
		/// 0x02 of CO_LVD_Com_UnLock. The voltage and temperature views wrap a whole entry.
		/// </summary>
		public ODValue dryOut2;
		public ODValue dryOut3;
		public ODValue dryOut4;
		public ODValue driverOff;
		public ODValue PrimarySourceVoltage;
		public ODValue Source1SourceVoltage;
		public ODValue Source2SourceVoltage;
		public ODValue DistributionSourceVoltage;
		public ODValue Temperature1;
		public ODValue Temperature2;
		public ODValue AutoMeanValueAndResistance;
		/// <summary>
		/// These wrap lambdas over the base node's HW_Info, HWRev, SW_Info, MFG_WB, MFG_ID and
		/// MFG_DATE members. The text is therefore read from those members whenever ODString runs
		/// the lambda, not copied during InitOD.
		/// </summary>
		public ODString HardwareReference;
		public ODString HardwareRevision;
		public ODString SoftwareReference;
		public ODString SerialNumber;
		public ODString ManufacturerInformation;
		public ODString ProductionDate;

		/// <summary>
		/// Returns 0 or 1, the bit at position index of CO_DigitalInputs.value, where index 0 is
		/// the lowest bit. C# masks a uint shift count to its low five bits, so index 32 reads bit
		/// 0 again and index -1 reads bit 31.
		/// </summary>
		public uint ReadOutput(int index)
		{
			return ((CO_DigitalInputs.value >> index) & 0x01);
		}

		/// <summary>
		/// Classifies a node by id alone: 101 to 110 inclusive, ten possible MCUs, so ids 100 and
		/// 111 return false. The node's type field is not consulted.
		/// </summary>
		public static bool Node_IsOfMyType(CanOpenNode anode)
		{
			return ((anode.myNodeId >= 101) && (anode.myNodeId <= 110));
		}

		/// <summary>
		/// Passes true to the base constructor, sets the node type and marks the node fully created
		/// before building the evaluators and the object dictionary.
		/// </summary>
		public Node_MCU(MinenorMonitoringGlobals _minenorMonitoringGlobals, uint aNodeID)
			: base(_minenorMonitoringGlobals, aNodeID, true)
		{
			this.myCanOpenNodeType = CanOpenNodeType.MCU;
			this.NodeFullyCreated = true;

			this.eval_DryAlarm_1 = new ExpressionEval("False", minenorMonitoringGlobals);
			this.eval_DryAlarm_2 = new ExpressionEval("False", minenorMonitoringGlobals);
			this.eval_DryAlarm_3 = new ExpressionEval("False", minenorMonitoringGlobals);
			this.eval_DryAlarm_4 = new ExpressionEval("False", minenorMonitoringGlobals);
			this.eval_CMD_1 = new ExpressionEval("False", minenorMonitoringGlobals);
			this.eval_PLD_1 = new ExpressionEval("False", minenorMonitoringGlobals);

			// InitOD runs last because it uses minenorMonitoringGlobals for the license check. The
			// entries it creates are what every accessor and TPDO handler here dereference.
			this.InitOD();
			return;
		}


		/// <summary>
		/// Tests one bit of CO_AlarmStateVector.value: enum value n selects bit n-1. For example,
		/// A03_MainsFailure (3) masks 1 &lt;&lt; 2 = 0x04, and A28_DigIn4 masks 1 &lt;&lt; 27.
		/// Values outside 1 to 31 return false rather than shifting past the 32-bit vector.
		/// </summary>
		public bool AlarmVectorBits(AlarmVectorOrder anum)
		{
			if (((int)anum < 32) && (anum > 0))
				return (SomeFunctions.byteToBool(((int)CO_AlarmStateVector.value) & (1 << ((int)anum - 1))));
			else
				return false;
		}




		/// <summary>
		/// Sets how many of the eight rectifier current entries keep a 5000 ms refresh period:
		/// entries 1 to number get 5000 and the rest get 0. For number 3, Iout_1 to Iout_3 become
		/// 5000 and Iout_4 to Iout_8 become 0, while number 0 sets all eight to 0. InitOD's
		/// starting periods equal the result of number 6.
		/// </summary>
		public void SetNumberOfAnalogRectifierCurrent(uint number)
		{
			try
			{
				// Values of 9 or more change nothing, and since number is unsigned the lower bound
				// always holds. Any exception, such as a null entry before InitOD, is swallowed:
				// entries already set keep their new period and the rest keep their old one.
				if ((number >= 0) && (number < 9))
				{
					if (number >= 1)
						this.CO_Rect_Iout_1.RefreshTimems = 5000;
					else
						this.CO_Rect_Iout_1.RefreshTimems = 0;
					if (number >= 2)
						this.CO_Rect_Iout_2.RefreshTimems = 5000;
					else
						this.CO_Rect_Iout_2.RefreshTimems = 0;
					if (number >= 3)
						this.CO_Rect_Iout_3.RefreshTimems = 5000;
					else
						this.CO_Rect_Iout_3.RefreshTimems = 0;
					if (number >= 4)
						this.CO_Rect_Iout_4.RefreshTimems = 5000;
					else
						this.CO_Rect_Iout_4.RefreshTimems = 0;
					if (number >= 5)
						this.CO_Rect_Iout_5.RefreshTimems = 5000;
					else
						this.CO_Rect_Iout_5.RefreshTimems = 0;
					if (number >= 6)
						this.CO_Rect_Iout_6.RefreshTimems = 5000;
					else
						this.CO_Rect_Iout_6.RefreshTimems = 0;
					if (number >= 7)
						this.CO_Rect_Iout_7.RefreshTimems = 5000;
					else
						this.CO_Rect_Iout_7.RefreshTimems = 0;
					if (number >= 8)
						this.CO_Rect_Iout_8.RefreshTimems = 5000;
					else
						this.CO_Rect_Iout_8.RefreshTimems = 0;
				}
			}
			catch { }
			return;		
		}



		/// <summary>
		/// Builds every object-dictionary entry and wires the PDO handlers. Each entry takes the
		/// node, the OD index, the sub-index, a byte size and a refresh period in milliseconds.
		/// Most also take a conversion delegate. The byte size matches the converter: 2 for the
		/// 16-bit converters and 4 for SINT32 and the bit vectors. The refresh period is the value
		/// RefreshTimems later holds. Calling this again replaces every entry and handler with new
		/// objects.
		/// </summary>
		public void InitOD()
		{
			//OD 0x2000
			// This OD is an input RO
			this.CO_DC_Mode = new ODEnt_UInt(this, 0x2000, 1, 1, 20000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_Previous_DC_Mode = new ODEnt_UInt(this, 0x2000, 2, 1, 20000, SomeDelegates.OD_UIntDelegate_Nothing);
			//could be 30 sec to 5 minutes
			this.CO_NumberRect_Max = new ODEnt_UInt(this, 0x2000, 3, 1, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
			//should be 5 seconds... but it overloads the CAN bus
			this.CO_NumberRect_Present = new ODEnt_UInt(this, 0x2000, 4, 1, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_NumberRect_Absent = new ODEnt_UInt(this, 0x2000, 5, 1, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
			//should be 5 seconds... but it overloads the CAN bus
			this.CO_NumberRect_Active = new ODEnt_UInt(this, 0x2000, 6, 1, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
			//should be 5 seconds... but it overloads the CAN bus
			this.CO_NumberRect_RemoteOff = new ODEnt_UInt(this, 0x2000, 7, 1, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
			//should be 5 seconds... but it overloads the CAN bus
			this.CO_NumberRect_DCFail = new ODEnt_UInt(this, 0x2000, 8, 1, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
			//should be 5 seconds... but it overloads the CAN bus
			this.CO_NumberRect_OVT = new ODEnt_UInt(this, 0x2000, 9, 1, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
			//should be 5 seconds... but it overloads the CAN bus
			this.CO_NumberRect_ACFail = new ODEnt_UInt(this, 0x2000, 10, 1, 5000, SomeDelegates.OD_UIntDelegate_Nothing);			
			//0.2Hz
			this.CO_MinutesSinceLastACFailEnd = new ODEnt_UInt(this, 0x2000, 11, 4, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
			//0.2Hz
			this.CO_MinutesSinceLastACFailBegin = new ODEnt_UInt(this, 0x2000, 12, 4, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
			//0.2Hz
			this.CO_MinutesSinceLastBatteryTest = new ODEnt_UInt(this, 0x2000, 13, 4, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
			//should be 5 seconds... but it overloads the CAN bus
			this.CO_BatteryTestState = new ODEnt_UInt(this, 0x2000, 14, 1, 5000, SomeDelegates.OD_UIntDelegate_Nothing);				
			this.CO_BatteryPreviousTestState = new ODEnt_UInt(this, 0x2000, 15, 1, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
			//0.2Hz
			this.CO_BatteryChargeCapacity = new ODEnt_Float(this, 0x2000, 16, 2, 5000, SomeDelegates.FloatDivideBy100FromUINT16);
			//0.2Hz
			this.CO_CalculatedMinutesAutonomy = new ODEnt_UInt(this, 0x2000, 17, 2, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
			// The only signed 32-bit entry here, so its size of 4 pairs with the SINT32 converter
			// instead of the 16-bit ones used with size 2.
			this.CO_ActualBatteryCurrentIntegrationAs = new ODEnt_Int(this, 0x2000, 18, 4, 5000, SomeDelegates.OD_IntDelegate_IntFromSINT32);

			//OD 0x2001
			//the hard says 1Hz, but it overloads CAN bus, so let's forcre it it 0,5 Hz
			this.CO_Vbus = new ODEnt_Float(this, 0x2001, 1, 2, 2000, SomeDelegates.FloatDivideBy100FromUINT16);
			//see below why 5 sec minimum period
			this.CO_VBat1 = new ODEnt_Float(this, 0x2001, 2, 2, 5000, SomeDelegates.FloatDivideBy100FromUINT16);
			//see below why 5 sec minimum period
			this.CO_VBat2 = new ODEnt_Float(this, 0x2001, 3, 2, 5000, SomeDelegates.FloatDivideBy100FromUINT16);
			//see below why 5 sec minimum period
			this.CO_VBat3 = new ODEnt_Float(this, 0x2001, 4, 2, 5000, SomeDelegates.FloatDivideBy100FromUINT16);
			//the hard said 1Hz, but it overloads CAN bus, so let's forcre it it 0,5 Hz
			this.CO_Irectifiers = new ODEnt_Float(this, 0x2001, 5, 2, 2000, SomeDelegates.FloatFromSINT16_DivBy10);
			//the hard said 1Hz, but it overloads CAN bus, so let's forcre it it 0,5 Hz
			this.CO_Ibat = new ODEnt_Float(this, 0x2001, 6, 2, 2000, SomeDelegates.FloatFromSINT16_DivBy10);
			//how often ?   was 100 ms, but it overloads CAN bus, so let's forcre it it 0,2 Hz
			this.CO_Temp_Bat = new ODEnt_Float(this, 0x2001, 7, 2, 5000, SomeDelegates.FloatFromSINT16_DivBy10);
			//how often ?   was 200 ms, but it overloads CAN bus, so let's forcre it it 0,2 Hz
			this.CO_Temp_Amb = new ODEnt_Float(this, 0x2001, 8, 2, 5000, SomeDelegates.FloatFromSINT16_DivBy10);
			//OD 0x2002
			//how often ?  was 100 ms, but it overloads CAN bus, so let's forcre it it 0,1 Hz
			this.CO_RelHumidity = new ODEnt_Float(this, 0x2002, 17, 2, 8000, SomeDelegates.FloatDivideBy10FromUINT16);
			//OD 0x2004
			this.CO_Rect_Iout_1 = new ODEnt_Float(this, 0x2004, 1, 2, 5000, SomeDelegates.FloatDivideBy10FromUINT16);
			// Sub-indexes 1 to 8 of 0x2004 map to rectifiers 1 to 8. The first six start at 5000
			// ms.
			this.CO_Rect_Iout_2 = new ODEnt_Float(this, 0x2004, 2, 2, 5000, SomeDelegates.FloatDivideBy10FromUINT16);
			this.CO_Rect_Iout_3 = new ODEnt_Float(this, 0x2004, 3, 2, 5000, SomeDelegates.FloatDivideBy10FromUINT16);
			this.CO_Rect_Iout_4 = new ODEnt_Float(this, 0x2004, 4, 2, 5000, SomeDelegates.FloatDivideBy10FromUINT16);
			this.CO_Rect_Iout_5 = new ODEnt_Float(this, 0x2004, 5, 2, 5000, SomeDelegates.FloatDivideBy10FromUINT16);
			this.CO_Rect_Iout_6 = new ODEnt_Float(this, 0x2004, 6, 2, 5000, SomeDelegates.FloatDivideBy10FromUINT16);
			// Iout_7 and Iout_8 start with period 0; calling SetNumberOfAnalogRectifierCurrent
			// with 7 or 8 raises them to 5000 ms.
			this.CO_Rect_Iout_7 = new ODEnt_Float(this, 0x2004, 7, 2, 0, SomeDelegates.FloatDivideBy10FromUINT16); ;
			this.CO_Rect_Iout_8 = new ODEnt_Float(this, 0x2004, 8, 2, 0, SomeDelegates.FloatDivideBy10FromUINT16); ;

			//OD 0x2005
			this.CO_DigitalInputs = new ODEnt_UInt(this, 0x2005, 1, 4, 2000, SomeDelegates.OD_UIntDelegate_Nothing);
			// One bit per rectifier. CO_RECT_OVT is the only vector here polled at 4000 ms instead
			// of 2000 ms.
			this.CO_RECT_PRESENT = new ODEnt_UInt(this, 0x2005, 2, 4, 2000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_RECT_DC_FAIL = new ODEnt_UInt(this, 0x2005, 3, 4, 2000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_RECT_OVT = new ODEnt_UInt(this, 0x2005, 4, 4, 4000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_RECT_AC_FAIL = new ODEnt_UInt(this, 0x2005, 5, 4, 2000, SomeDelegates.OD_UIntDelegate_Nothing);
			//OD 0x2006
			this.CO_Vector_Relays = new ODEnt_UInt(this, 0x2006, 1, 1, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_RECT_REMOTE_OFF = new ODEnt_UInt(this, 0x2006, 2, 1, 5000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_LVD_Com_UnLock = new ODEnt_UInt(this, 0x2006, 3, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);

			// Read at 0x2009 sub-index 4, separate from CO_SetCounterDig4 at 0x2040 sub-index 11.
			this.CO_CounterDig4 = new ODEnt_UInt(this, 0x2009, 4, 4, 5000, SomeDelegates.OD_UIntDelegate_Nothing);

			//OD 0x2011
			this.CO_Conf_SoftSpecificID = new ODEnt_UInt(this, 0x2011, 1, 4, 5000, SomeDelegates.OD_UIntDelegate_Nothing);

			//OD 0x200F
			this.CO_V_consigne = new ODEnt_Float(this, 0x200F, 1, 2, 0, SomeDelegates.FloatDivideBy100FromUINT16);
			// CO_V_consigne is decoded with an unsigned 16-bit converter; this entry and the two
			// after it use signed ones.
			this.CO_Ibat_consigne = new ODEnt_Float(this, 0x200F, 2, 2, 0, SomeDelegates.FloatFromSINT16_DivBy10);
			this.CO_Verreur = new ODEnt_Float(this, 0x200F, 3, 2, 0, SomeDelegates.FloatFromSINT16_DivBy100);
			this.CO_Ierreur = new ODEnt_Float(this, 0x200F, 4, 2, 0, SomeDelegates.FloatFromSINT16_DivBy10);
			this.CO_PWM = new ODEnt_UInt(this, 0x200F, 5, 2, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			
			this.CO_DEBUG_timer_ms_looptime_duration = new ODEnt_UInt(this, 0x200F, 8, 2, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_DEBUG_timer_ms_looptime_duration_max = new ODEnt_UInt(this, 0x200F, 9, 2, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_DEBUG_timer_ms_looptime_duration_min = new ODEnt_UInt(this, 0x200F, 10, 2, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_DEBUG_timer_ms_looptime_duration_test = new ODEnt_UInt(this, 0x200F, 11, 2, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			// These two are the only entries created conditionally, so code reading them must test
			// for null. Once present, their 2000 ms period matches Vbus and Ibat.
			if(minenorMonitoringGlobals.myLicense.HasOption( LibElements.SomeEnum.LicOptions.Debug))
			{
				this.CO_DEBUG_Ibat_adc = new ODEnt_UInt(this, 0x200F, 16, 2, 2000, SomeDelegates.OD_UIntDelegate_Nothing);
				this.CO_DEBUG_Ibat_HighRes_adc = new ODEnt_UInt(this, 0x200F, 17, 2, 2000, SomeDelegates.OD_UIntDelegate_Nothing);
			}
			
			
			// Ten voltage thresholds at 0x2021 sub-indexes 1 to 10, each decoded with the unsigned
			// divide-by-100 converter also used for CO_Vbus.
			this.CO_Conf_Vbus_Float_25 = new ODEnt_Float(this, 0x2021, 1, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
			this.CO_Conf_Vbus_Extra_Low = new ODEnt_Float(this, 0x2021, 2, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
			this.CO_Conf_Vbus_Extra_Low_Hyst = new ODEnt_Float(this, 0x2021, 3, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
			this.CO_Conf_Vbus_Low = new ODEnt_Float(this, 0x2021, 4, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
			this.CO_Conf_Vbus_Low_Hyst = new ODEnt_Float(this, 0x2021, 5, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
			this.CO_Conf_Vbus_High = new ODEnt_Float(this, 0x2021, 6, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
			this.CO_Conf_Vbus_High_Hyst = new ODEnt_Float(this, 0x2021, 7, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
			this.CO_Conf_Vbus_Extra_High = new ODEnt_Float(this, 0x2021, 8, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
			this.CO_Conf_Vbus_Extra_High_Hyst = new ODEnt_Float(this, 0x2021, 9, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
			this.CO_Conf_Vbus_LVD_DisconnectVoltage = new ODEnt_Float(this, 0x2021, 10, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
			// The slope is kept as a signed integer. The two compensation limits use divide-by-100
			// converters, and only the negative limit uses the signed one.
			this.CO_Conf_Temp_Compensation_Slope = new ODEnt_Int(this, 0x2022, 1, 2, 20000, SomeDelegates.OD_IntDelegate_IntFromSINT16);
			this.CO_Conf_Temp_Compensation_Max_Positive_Temp_Compensation = new ODEnt_Float(this, 0x2022, 2, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
			this.CO_Conf_Temp_Compensation_Max_Negative_Temp_Compensation = new ODEnt_Float(this, 0x2022, 3, 2, 20000, SomeDelegates.FloatDivideBy100FromSINT16);
			this.CO_Conf_Bat_ICh_Lim = new ODEnt_Float(this, 0x2023, 1, 2, 20000, SomeDelegates.FloatDivideBy10FromUINT16);
			this.CO_Conf_Bat_Capacity = new ODEnt_Float(this, 0x2023, 2, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy10);
			this.CO_Conf_Bat_Temp_Low = new ODEnt_Float(this, 0x2023, 3, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy10);
			this.CO_Conf_Bat_Temp_High = new ODEnt_Float(this, 0x2023, 4, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy10);
			this.CO_Conf_Bat_Temp_Hysteresis = new ODEnt_Float(this, 0x2023, 5, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy10);
			this.CO_Conf_BatIsDischargingCurrent = new ODEnt_Float(this, 0x2023, 6, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy10);
			this.CO_Conf_BatIsDischargingCurrentHyst = new ODEnt_Float(this, 0x2023, 7, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy10);
			this.CO_Conf_ConfShuntCurrentMax1 = new ODEnt_Float(this, 0x2023, 8, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy10);
			//don't use value 9 =  CO_Conf_ConfShuntCurrentMax2
			this.CO_Conf_ConfShuntOffset = new ODEnt_Float(this, 0x2023, 10, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy10);
			// ODEnt_Bool is built without a conversion delegate, unlike every other entry type
			// here.
			this.CO_Conf_Boost_BoostAutomatic = new ODEnt_Bool(this, 0x2024, 1, 1, 20000);
			this.CO_Conf_Boost_ActivationLowVoltage = new ODEnt_Float(this, 0x2024, 2, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy100);
			this.CO_Conf_Boost_TerminationVoltage = new ODEnt_Float(this, 0x2024, 3, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy100);
			this.CO_Conf_Boost_TerminationCurrent = new ODEnt_Float(this, 0x2024, 4, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy10);
			this.CO_Conf_Boost_TerminationTime = new ODEnt_UInt(this, 0x2024, 5, 2, 20000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_Config_BatTest_DaysPeriod = new ODEnt_UInt(this, 0x2025, 1, 2, 20000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_Config_BatTest_DischargeRatioCapacity = new ODEnt_Float(this, 0x2025, 2, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy100);
			this.CO_Config_BatTest_End_Voltage = new ODEnt_Float(this, 0x2025, 3, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
			this.CO_Config_BatTest_Discharge_Current = new ODEnt_Float(this, 0x2025, 4, 2, 20000, SomeDelegates.FloatDivideBy10FromUINT16);
			this.CO_Config_BatTest_Discharge_Current_Min = new ODEnt_Float(this, 0x2025, 5, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy10);
			this.CO_Config_BatTest_TimeOut = new ODEnt_UInt(this, 0x2025, 6, 2, 20000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_Config_BatTest_Only_After_NoACfail_Minutes = new ODEnt_UInt(this, 0x2025, 7, 2, 20000, SomeDelegates.OD_UIntDelegate_Nothing);
			// 0x2026 sub-index 1 and 0x2027 sub-index 1 are one byte each. The ambient temperature
			// limits that follow use the signed divide-by-10 converter, like CO_Temp_Amb.
			this.CO_Config_DigitalInputs_AlarmValue = new ODEnt_UInt(this, 0x2026, 1, 1, 20000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_Config_MinimalNumberOfRectifiers = new ODEnt_UInt(this, 0x2027, 1, 1, 20000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_Config_AmbTemp_Low = new ODEnt_Float(this, 0x2027, 2, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy10);
			this.CO_Config_AmbTemp_High = new ODEnt_Float(this, 0x2027, 3, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy10);
			this.CO_Config_AmbTemp_Hysteresis = new ODEnt_Float(this, 0x2027, 4, 2, 20000, SomeDelegates.FloatFromSINT16_DivBy10);

			//OD 0x2030
			this.CO_AlarmStateVector = new ODEnt_UInt(this, 0x2030, 1, 4, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
			//OD 0x2031
			this.CO_rel_AL_01_DCBusExtraLow = new ODEnt_UInt(this, 0x2031, 1, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			// Relay assignments use the longest period in the node, 60000 ms. Each sub-index
			// equals the two-digit number in the field name.
			this.CO_rel_AL_02_DCBusLow = new ODEnt_UInt(this, 0x2031, 2, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_03_DCBusHigh = new ODEnt_UInt(this, 0x2031, 3, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_04_DCBusExtraHigh = new ODEnt_UInt(this, 0x2031, 4, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_05_BusVoltageSensefailure = new ODEnt_UInt(this, 0x2031, 5, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_06_MainsFailure = new ODEnt_UInt(this, 0x2031, 6, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_07_PartialMainsFailure = new ODEnt_UInt(this, 0x2031, 7, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_08_Mains_LOW = new ODEnt_UInt(this, 0x2031, 8, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_09_Mains_HIGH = new ODEnt_UInt(this, 0x2031, 9, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_10_OneRectifierFailure = new ODEnt_UInt(this, 0x2031, 10, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_11_MoreThanOneRectifierFailure = new ODEnt_UInt(this, 0x2031, 11, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_13_LastBatTestFailed = new ODEnt_UInt(this, 0x2031, 13, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_14_BatteryOnDischarge = new ODEnt_UInt(this, 0x2031, 14, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_17_LVD_Opened = new ODEnt_UInt(this, 0x2031, 17, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_18_BatTempTooHigh = new ODEnt_UInt(this, 0x2031, 18, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_19_BatTempTooLow = new ODEnt_UInt(this, 0x2031, 19, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_20_BattTempSensorFailure = new ODEnt_UInt(this, 0x2031, 20, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_21_AmbTempTooHigh = new ODEnt_UInt(this, 0x2031, 21, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_22_AmbTempTooLow = new ODEnt_UInt(this, 0x2031, 22, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_23_AmbTempSensorFailure = new ODEnt_UInt(this, 0x2031, 23, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_25_DigIn1 = new ODEnt_UInt(this, 0x2031, 25, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_26_DigIn2 = new ODEnt_UInt(this, 0x2031, 26, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_27_DigIn3 = new ODEnt_UInt(this, 0x2031, 27, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_28_DigIn4 = new ODEnt_UInt(this, 0x2031, 28, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_29_DigIn5 = new ODEnt_UInt(this, 0x2031, 29, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_30_DigIn6 = new ODEnt_UInt(this, 0x2031, 30, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_31_DigIn7 = new ODEnt_UInt(this, 0x2031, 31, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_rel_AL_32_DigIn8 = new ODEnt_UInt(this, 0x2031, 32, 1, 60000, SomeDelegates.OD_UIntDelegate_Nothing);


			//OD 0x2040
			// This OD is an output RW

			this.CO_ReturnFloatMode = new ODEnt_UInt(this, 0x2040, 1, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			// Command entries at 0x2040 are all built with period 0, and their sub-indexes run 1
			// to 11 without gaps.
			this.CO_StartBatteryTest = new ODEnt_UInt(this, 0x2040, 2, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_ForceBatteryTest = new ODEnt_UInt(this, 0x2040, 3, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_StartBoost = new ODEnt_UInt(this, 0x2040, 4, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_SaveConfig = new ODEnt_UInt(this, 0x2040, 5, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_LoadFactoryConfig = new ODEnt_UInt(this, 0x2040, 6, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_LoadCustomerConfig = new ODEnt_UInt(this, 0x2040, 7, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_CorrectIbatOffset = new ODEnt_UInt(this, 0x2040, 8, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_ResetBatCurrentIntegration = new ODEnt_UInt(this, 0x2040, 9, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_ResetLastBatTestState = new ODEnt_UInt(this, 0x2040, 10, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			// The only four-byte command, so a full 32-bit counter value fits.
			this.CO_SetCounterDig4 = new ODEnt_UInt(this, 0x2040, 11, 4, 0, SomeDelegates.OD_UIntDelegate_Nothing);


			//minenor
			this.CO_ResetMinenor = new ODEnt_UInt(this, 0x2041, 1, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_HeartBeatMinenor = new ODEnt_UInt(this, 0x2041, 2, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_MinenorHeartBeatTimeOut = new ODEnt_UInt(this, 0x2041, 3, 2, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			this.CO_MinenorHeartBeatTimeOutCounter = new ODEnt_UInt(this, 0x2041, 4, 2, 0, SomeDelegates.OD_UIntDelegate_Nothing);
			// The setpoint and its offset share the unsigned divide-by-100 converter of CO_Vbus.
			this.CO_MinenorVoltageConsigne = new ODEnt_Float(this, 0x2041, 5, 2, 0, SomeDelegates.FloatDivideBy100FromUINT16);
			this.CO_MinenorVoltageConsigneOffset = new ODEnt_Float(this, 0x2041, 6, 2, 0, SomeDelegates.FloatDivideBy100FromUINT16);
			


			//PDO
			this.TPDO_1 = new TPDOEnt(this, 1, 0);
			// A one-byte frame refreshes CO_DC_Mode from byte 0. A two-byte frame also refreshes
			// CO_Previous_DC_Mode from byte 1. Frames of any other length are ignored and leave
			// both entries untouched.
			this.TPDO_1.OnReceivedPDO = delegate(byte[] thedata, byte len)
			{
				if (len == 1)
				{
					this.CO_DC_Mode.NewRefresh(thedata[0]);
				}
				else
					if (len == 2)
					{
						this.CO_DC_Mode.NewRefresh(thedata[0]);
						this.CO_Previous_DC_Mode.NewRefresh(thedata[1]);
					}
				return;
			};
			// TPDO_2 carries the 32-bit alarm vector, and only four-byte frames are used.
			this.TPDO_2 = new TPDOEnt(this, 2, 0);
			this.TPDO_2.OnReceivedPDO = delegate(byte[] thedata, byte len)
			{
				if (len == 4)
				{
					// Byte 0 is the least significant: bytes {0x04, 0x00, 0x00, 0x00} give 4,
					// which AlarmVectorBits reports as A03_MainsFailure. Each byte lands in its
					// own 8 bits, so the additions act like a bitwise OR.
					UInt32 thevalue = (UInt32)(thedata[0] + (thedata[1] << 8) + (thedata[2] << 16) + (thedata[3] << 24));
					this.CO_AlarmStateVector.NewRefresh(thevalue);
				}
				return;
			};
			// TPDO_3 acts only as a trigger: a one-byte frame makes the site save its events, and
			// the byte's value is never read.
			this.TPDO_3 = new TPDOEnt(this, 3, 0);
			this.TPDO_3.OnReceivedPDO = delegate(byte[] thedata, byte len)
			{
				if (len == 1)
				{
					this.minenorMonitoringGlobals.site.SaveEvents();
				}
				return;
			};			

			// The views are built after the entries they wrap; building them earlier would pass
			// null entries to ODValue.
			this.dryOut1 = new ODValue(this.CO_Vector_Relays, 0x01);
			this.dryOut2 = new ODValue(this.CO_Vector_Relays, 0x02);
			this.dryOut3 = new ODValue(this.CO_Vector_Relays, 0x04);
			this.dryOut4 = new ODValue(this.CO_Vector_Relays, 0x08);
			// The same bit that WriteLVD_Lock_Command sets for MustOpenLVD and that Must_OpenLVD
			// reads.
			this.driverOff = new ODValue(this.CO_LVD_Com_UnLock, 0x02);
			// Vbus, VBat1, VBat2 and VBat3 map to the primary, source 1, source 2 and distribution
			// voltages. The battery and ambient temperatures map to Temperature1 and Temperature2.
			this.PrimarySourceVoltage = new ODValue(this.CO_Vbus);
			this.Source1SourceVoltage = new ODValue(this.CO_VBat1);
			this.Source2SourceVoltage = new ODValue(this.CO_VBat2);
			this.DistributionSourceVoltage = new ODValue(this.CO_VBat3);
			this.Temperature1 = new ODValue(this.CO_Temp_Bat);
			this.Temperature2 = new ODValue(this.CO_Temp_Amb);
			this.AutoMeanValueAndResistance = new ODValue(this.CO_Ibat);
			this.HardwareReference = new ODString(() => HW_Info);
			this.HardwareRevision = new ODString(() => HWRev);
			this.SoftwareReference = new ODString(() => SW_Info);
			this.SerialNumber = new ODString(() => MFG_WB);
			this.ManufacturerInformation = new ODString(() => MFG_ID);
			this.ProductionDate = new ODString(() => MFG_DATE);
		}

		/// <summary>
		/// Rebuilds the whole LVD command word from three flags: unlock is bit 0 (1), open is bit 1
		/// (2) and PLD command is bit 2 (4). Opening with the PLD command gives 2 + 4 = 6. The
		/// value is assigned rather than merged, so any flag not passed as true is cleared and bits
		/// above 2 become 0.
		/// </summary>
		public void WriteLVD_Lock_Command(bool MustOpenLVD, bool MustUnlockLVD, bool MustCommPLD)
		{
			UInt32 thevalue = 0;
			if (MustOpenLVD) thevalue += 2;
			if (MustUnlockLVD) thevalue += 1;
			if (MustCommPLD) thevalue += 4;
			this.CO_LVD_Com_UnLock.value = thevalue;
			return;


		}

		/// <summary>
		/// Must_UnlockLVD, Must_OpenLVD and Must_CommandPLD read back bits 0, 1 and 2 of
		/// CO_LVD_Com_UnLock.value, mirroring the encoding of WriteLVD_Lock_Command.
		/// </summary>
		public Boolean Must_UnlockLVD
		{
			get
			{
				return SomeFunctions.byteToBool(CO_LVD_Com_UnLock.value & 0x01);
			}
		}

		public Boolean Must_OpenLVD
		{
			get
			{
				return SomeFunctions.byteToBool(CO_LVD_Com_UnLock.value & 0x02);
			}
		}

		public Boolean Must_CommandPLD
		{
			get
			{
				return SomeFunctions.byteToBool(CO_LVD_Com_UnLock.value & 0x04);
			}
		}
				
		/// <summary>
		/// Combines bits 13 and 14 of the digital input vector into 0 to 3, with bit 13 as the low
		/// bit: 0x2000 gives 1, 0x4000 gives 2 and 0x6000 gives 3. Returns -1 while
		/// CO_DigitalInputs is not valid, a value no bit pattern can produce.
		/// </summary>
		public int CFG_Value
		{
			get
			{
				if (CO_DigitalInputs.valid)
				{
					byte temp = 0;
					if ((CO_DigitalInputs.value & 0x2000) == 0x2000)
						temp++;
					if ((CO_DigitalInputs.value & 0x4000) == 0x4000)
						temp += 2;
					return temp;
				}
				else return -1;
			}
		}

		/// <summary>
		/// DIG_09 to DIG_12 read bits 20 to 23 of the digital input vector (masks 0x0100000 to
		/// 0x0800000). Unlike CFG_Value, these properties do not check valid, so they decode
		/// whatever value the entry holds.
		/// </summary>
		public Boolean DIG_09
		{
			get
			{
				return SomeFunctions.byteToBool((CO_DigitalInputs.value) & 0x0100000);
			}
		}

		public Boolean DIG_10
		{
			get
			{
				return SomeFunctions.byteToBool((CO_DigitalInputs.value) & 0x0200000);
			}
		}

		public Boolean DIG_11
		{
			get
			{
				return SomeFunctions.byteToBool((CO_DigitalInputs.value) & 0x0400000);
			}
		}

		public Boolean DIG_12
		{
			get
			{
				return SomeFunctions.byteToBool((CO_DigitalInputs.value) & 0x0800000);
			}
		}

		/// <summary>
		/// AD0, AD1, AD2 and BUTTON1 read bits 4 to 7, and LVD_STATUS, SENSE_DEC and AC_HIGH read
		/// bits 8 to 10 of the same vector. Bits without a property, such as 0 to 3, are read
		/// through ReadOutput.
		/// </summary>
		public Boolean AD0
		{
			get
			{
				return SomeFunctions.byteToBool((CO_DigitalInputs.value) & 0x0010);
			}

		}

		public Boolean AD1
		{
			get
			{
				return SomeFunctions.byteToBool((CO_DigitalInputs.value) & 0x0020);
			}

		}

		public Boolean AD2
		{
			get
			{
				return SomeFunctions.byteToBool((CO_DigitalInputs.value) & 0x0040);
			}
		}

		public Boolean BUTTON1
		{
			get
			{
				return SomeFunctions.byteToBool((CO_DigitalInputs.value) & 0x0080);
			}

		}

		public Boolean LVD_STATUS
		{
			get
			{
				return SomeFunctions.byteToBool((CO_DigitalInputs.value) & 0x0100);
			}

		}

		public Boolean SENSE_DEC
		{
			get
			{
				return SomeFunctions.byteToBool((CO_DigitalInputs.value) & 0x0200);
			}

		}

		public Boolean AC_HIGH
		{
			get
			{
				return SomeFunctions.byteToBool((CO_DigitalInputs.value) & 0x0400);
			}
		}

		/// <summary>
		/// Rectifier numbers are 1-based: num selects bit num-1, so rectifier 3 tests mask 0x04.
		/// Numbers outside 1 to 8 return false, the same answer as an absent rectifier.
		/// RectIsACFail, RectIsDCFail, RectIsOVT and RectIsRemoteOff apply the same rule to their
		/// own vectors.
		/// </summary>
		public Boolean RectIsPresent(int num)
		{
			if ((num > 0) && (num <= 8))
			{
				int theValue = 0x01 << (num - 1);
				return SomeFunctions.byteToBool((int)(CO_RECT_PRESENT.value & theValue));
			}
			return false;
		}

		public Boolean RectIsACFail(int num)
		{
			if ((num > 0) && (num <= 8))
			{
				int theValue = 0x01 << (num - 1);
				return SomeFunctions.byteToBool((int)(CO_RECT_AC_FAIL.value & theValue));
			}
			return false;
		}

		public Boolean RectIsDCFail(int num)
		{
			if ((num > 0) && (num <= 8))
			{
				int theValue = 0x01 << (num - 1);
				return SomeFunctions.byteToBool((int)(CO_RECT_DC_FAIL.value & theValue));
			}
			return false;
		}

		public Boolean RectIsOVT(int num)
		{
			if ((num > 0) && (num <= 8))
			{
				int theValue = 0x01 << (num - 1);
				return SomeFunctions.byteToBool((int)(CO_RECT_OVT.value & theValue));
			}
			return false;
		}

		public Boolean RectIsRemoteOff(int num)
		{
			if ((num > 0) && (num <= 8))
			{
				int theValue = 0x01 << (num - 1);
				return SomeFunctions.byteToBool((int)(CO_RECT_REMOTE_OFF.value & theValue));
			}
			return false;
		}

		/// <summary>
		/// Maps rectifier numbers 1 to 8 to their current entries and returns the decoded value.
		/// Any other number returns 0, as does any exception, such as a null entry before InitOD,
		/// so a result of 0 can also mean no reading.
		/// </summary>
		public float RectOutputCurrent(int num)
		{
			try
			{
				if (num == 1) return CO_Rect_Iout_1.value;
				if (num == 2) return CO_Rect_Iout_2.value;
				if (num == 3) return CO_Rect_Iout_3.value;
				if (num == 4) return CO_Rect_Iout_4.value;
				if (num == 5) return CO_Rect_Iout_5.value;
				if (num == 6) return CO_Rect_Iout_6.value;
				if (num == 7) return CO_Rect_Iout_7.value;
				if (num == 8) return CO_Rect_Iout_8.value;
				return 0;
			}
			catch
			{
				return 0;
			}
		}

	}
}
