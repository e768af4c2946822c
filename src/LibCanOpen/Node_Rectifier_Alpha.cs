/*
 * Models a rectifier as a CANopen node. The constructor creates each object-dictionary entry it
 * uses from an index, a subindex, a size, a time in milliseconds and a raw-to-value converter. It
 * then wires two transmit PDOs whose handlers decode received frames straight into those entries.
 * Node_IsOfMyType recognises such a node by its LSS vendor and product ids, and GetEmulatedNode
 * builds one that carries those same ids. The alarm flag properties read the alarm-byte entries
 * filled by TPDO_2, and the node-info properties read the three segmented string entries, falling
 * back to the base defaults when reading fails.
 */
using System.Collections.Generic;
using static Minenor.LibCanOpen.LSS_MASTER;
using Minenor.LibElements;

namespace Minenor.LibCanOpen
{
    public class Node_Rectifier_Alpha : CanOpenNode
    {



        #region objects entries definition
        public ODEnt_Float OD_FUSE_VOLTAGE;

        public ODEnt_Float OD_VOUT;

        public ODEnt_Float OD_VIN;

        public ODEnt_Float OD_IOUT;

        public ODEnt_Float OD_TAMB;

        public ODEnt_Float OD_AUXILIARY_VOLTAGE;

        public ODEnt_Float OD_HEATSINK_TEMPERATURE;

        public ODEnt_Float OD_FAN_VOLTAGE;

        public ODEnt_Float OD_CAPTURED_CURRENT_OUTPUT_RATIO;

        /// <summary>
        /// Set from bytes 6 and 7 of each 8-byte TPDO_3 frame.
        /// </summary>
        public ODEnt_UInt OD_RECT_Status;

        /// <summary>
        /// Alarm bytes 1 to 7 are set from bytes 1 to 7 of a TPDO_2 frame tagged 0x45, and this
        /// first one also backs OD_AB1_MINOR_ALARM and OD_AB1_FAIL_ALARM.
        /// </summary>
        public ODEnt_UInt OD_AlarmByte1;

        public ODEnt_UInt OD_AlarmByte2;

        public ODEnt_UInt OD_AlarmByte3;

        public ODEnt_UInt OD_AlarmByte4;

        public ODEnt_UInt OD_AlarmByte5;

        public ODEnt_UInt OD_AlarmByte6;

        public ODEnt_UInt OD_AlarmByte7;

        public ODEnt_Float OD_ENERGY;

        public ODEnt_UInt OD_SERVICE_TIME;

        public ODEnt_Float OD_POUT;

        public ODEnt_Float OD_IMAX_HW;

        public ODEnt_Float OD_PMAX_HW;

        public ODEnt_Float OD_VOLTAGE_SET_POINT;

        public ODEnt_Float OD_IMAX;

        public ODEnt_UInt OD_PMAX;

        public ODEnt_UInt OD_PercentLoading;

        public ODEnt_Float OD_output_adjust;

        public ODEnt_Float OD_charge_current_control;

        public ODEnt_Float OD_load_share;

        public ODEnt_Float OD_CONF_FloatVoltage;

        public ODEnt_Float OD_CONF_EqualizeVoltage;

        public ODEnt_Float OD_CONF_BatteryTestVoltage;

        public ODEnt_Float OD_CONF_OVP_Level;

        public ODEnt_Float OD_CONF_Low_Output_Voltage_Alarm;

        public ODEnt_Float OD_CONF_High_Output_Voltage_Alarm;

        public ODEnt_Float OD_CONF_Current_Limit;

        public ODEnt_Float OD_CONF_Power_Limit;

        public ODEnt_UInt OD_CONF_Equalize_Timeout;

        public ODEnt_UInt OD_CONF_Battery_Test_Timeout;

        public ODEnt_UInt OD_CONF_Slope;

        public ODEnt_UInt OD_CONF_Boolean_Settings;

        public ODEnt_UInt OD_CONF_Backlight_Timeout;

        public ODEnt_UInt OD_CONF_Rectifier_Security_Code;

        public ODEnt_UInt OD_CONF_System_Start_Delay;

        public ODEnt_UInt OD_CONF_Module_Start_Delay;

        public ODEnt_Float OD_CONF_Safe_Mode_Voltage;

        public ODEnt_Float OD_Current_Limit_Nominal;

        public ODEnt_Float OD_Current_Limit_Minimum;

        public ODEnt_Float OD_Current_Limit_Maximum;

        public ODEnt_Float OD_Current_Limit_Default;

        public ODEnt_Float OD_Power_Limit_Nominal;

        public ODEnt_Float OD_Power_Limit_Minimum;

        public ODEnt_Float OD_Power_Limit_Maximum;

        public ODEnt_Float OD_Power_Limit_Default;

        public ODEnt_Float OD_Output_Voltage_Nominal;

        public ODEnt_Float OD_Output_Voltage_Type;

        /// <summary>
        /// The three segmented entries sit at the standard CANopen indices 0x1008, 0x1009 and
        /// 0x100A, and ProductName, HW_Info and SW_Info read them back as text.
        /// </summary>
        public ODEnt_SEGMENTED OD_Manufacturer_Device_Name;

        public ODEnt_SEGMENTED OD_Manufacturer_Hardware_Version;

        public ODEnt_SEGMENTED OD_Manufacturer_Software_Version;
        #endregion


        #region Static node detection routines
        /// <summary>
        /// Non-LSS nodes are rejected before their ids are read. Otherwise both the vendor id and
        /// the product code must equal the supported-device entry, so a node matching only one of
        /// them is not of this type.
        /// </summary>
        public static bool Node_IsOfMyType(CanOpenNode anode)
        {
            if (anode.NodeIsNotLSS)
            {
                return false;
            }
            return anode.theCAnOpenStdEntry.OD_VendorId.value == lss_SupportedDevices.RectCordex.vendor_id &&
            anode.theCAnOpenStdEntry.OD_ProductCode.value == lss_SupportedDevices.RectCordex.product_id;
        }

        /// <summary>
        /// Builds a node flagged IsEmulated whose vendor and product ids are given through
        /// EmulValue, using exactly the values Node_IsOfMyType compares against.
        /// </summary>
        public static Node_Rectifier_Alpha GetEmulatedNode(MinenorMonitoringGlobals _comp, uint nodeid)
        {
            Node_Rectifier_Alpha aTNode = new Node_Rectifier_Alpha(_comp, nodeid);
            aTNode.theCAnOpenStdEntry.OD_VendorId.EmulValue(lss_SupportedDevices.RectCordex.vendor_id);
            aTNode.theCAnOpenStdEntry.OD_ProductCode.EmulValue(lss_SupportedDevices.RectCordex.product_id);
            aTNode.IsEmulated = true;
            return aTNode;
        }
        #endregion

        /// <summary>
        /// Passes false as the third base argument and then clears NodeIsNotLSS, which
        /// Node_IsOfMyType requires to be false.
        /// </summary>
        public Node_Rectifier_Alpha(MinenorMonitoringGlobals _minenorMonitoringGlobals,
            uint aNodeID)
            : base(_minenorMonitoringGlobals,aNodeID, false)
        {
            this.NodeIsNotLSS = false;
            this.myCanOpenNodeType = CanOpenNodeType.RectifiersAlpha;

            this.NodeFullyCreated = true;

            #region OD & PDO setup
            #region data entries' creation

            // The fifth argument is a time in milliseconds, here 5 * 60 * 1000 = 300000, or five
            // minutes. Every entry that the PDO handlers below update, such as OD_IOUT, passes 0
            // there. The converter given last turns the raw value into the entry's float.
            OD_TAMB = new ODEnt_Float(this, 0x6000, 4, 2, 5 * 60 * 1000, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_IOUT = new ODEnt_Float(this, 0x6000, 5, 2, 0, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_VIN = new ODEnt_Float(this, 0x6000, 8, 2, 0, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_VOUT  = new ODEnt_Float(this, 0x6000, 9, 2, 0, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_CAPTURED_CURRENT_OUTPUT_RATIO = new ODEnt_Float(this, 0x6002, 0, 2, 0, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_SERVICE_TIME = new ODEnt_UInt(this, 0x6003, 1, 4, 10 * 60 * 1000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_ENERGY = new ODEnt_Float(this, 0x6003, 2, 4, 10 * 60 * 1000, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_POUT = new ODEnt_Float(this, 0x6004, 1, 2, 10 * 1000, SomeDelegates.FloatDivideBy10FromUINT16);

            OD_IMAX_HW = new ODEnt_Float(this, 0x6004, 2, 2, 5 * 60 * 1000, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_PMAX = new ODEnt_UInt(this, 0x6004, 6, 2, 5 * 60 * 1000, SomeDelegates.OD_UIntDelegate_Nothing);

            OD_RECT_Status = new ODEnt_UInt(this, 0x6005, 0, 2, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_RECT_Status.OnRefreshedUintDelegate = () =>
            {
            };


            // Alarm bytes are one byte wide and pass 0 as their time; they are set from TPDO_2
            // frames.
            OD_AlarmByte1 = new ODEnt_UInt(this, 0x6006, 1, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_AlarmByte2 = new ODEnt_UInt(this, 0x6006, 2, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_AlarmByte3 = new ODEnt_UInt(this, 0x6006, 3, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_AlarmByte4 = new ODEnt_UInt(this, 0x6006, 4, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_AlarmByte5 = new ODEnt_UInt(this, 0x6006, 5, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_AlarmByte6 = new ODEnt_UInt(this, 0x6006, 6, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_AlarmByte7 = new ODEnt_UInt(this, 0x6006, 7, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            
            OD_PercentLoading = new ODEnt_UInt(this, 0x6008, 0, 1, 30 * 1000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_output_adjust = new ODEnt_Float(this, 0x600A, 2, 2, 10 * 1000, SomeDelegates.FloatFromSINT16_DivBy100);
            OD_charge_current_control = new ODEnt_Float(this, 0x600A, 3, 2, 10 * 1000, SomeDelegates.FloatFromSINT16_DivBy100);
            OD_load_share = new ODEnt_Float(this, 0x600A, 4, 2, 10 * 1000, SomeDelegates.FloatFromSINT16_DivBy100);


            // Configuration entries under 0x6100 share 120000 ms, two minutes, while the limit
            // entries under 0x6200 and 0x6201 use 3600000 ms, one hour.
            OD_CONF_FloatVoltage = new ODEnt_Float(this, 0x6100, 1, 2, 120000, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_CONF_EqualizeVoltage = new ODEnt_Float(this, 0x6100, 2, 2, 120000, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_CONF_BatteryTestVoltage = new ODEnt_Float(this, 0x6100, 3, 2, 120000, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_CONF_OVP_Level = new ODEnt_Float(this, 0x6100, 4, 2, 120000, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_CONF_Low_Output_Voltage_Alarm = new ODEnt_Float(this, 0x6100, 5, 2, 120000, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_CONF_High_Output_Voltage_Alarm = new ODEnt_Float(this, 0x6100, 6, 2, 120000, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_CONF_Current_Limit = new ODEnt_Float(this, 0x6100, 7, 2, 120000, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_CONF_Power_Limit = new ODEnt_Float(this, 0x6100, 8, 2, 120000, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_CONF_Equalize_Timeout = new ODEnt_UInt(this, 0x6100, 9, 2, 120000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_CONF_Battery_Test_Timeout = new ODEnt_UInt(this, 0x6100, 10, 1, 120000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_CONF_Boolean_Settings = new ODEnt_UInt(this, 0x6100, 12, 2, 120000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_CONF_System_Start_Delay = new ODEnt_UInt(this, 0x6100, 15, 2, 120000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_CONF_Module_Start_Delay = new ODEnt_UInt(this, 0x6100, 16, 2, 120000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_CONF_Safe_Mode_Voltage = new ODEnt_Float(this, 0x6100, 17, 2, 120000, SomeDelegates.FloatDivideBy100FromUINT16);

            OD_Current_Limit_Nominal = new ODEnt_Float(this, 0x6200, 1, 2, 3600000, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_Current_Limit_Minimum = new ODEnt_Float(this, 0x6200, 2, 2, 3600000, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_Current_Limit_Maximum = new ODEnt_Float(this, 0x6200, 3, 2, 3600000, SomeDelegates.FloatDivideBy100FromUINT16);
            OD_Power_Limit_Nominal = new ODEnt_Float(this, 0x6201, 1, 2, 3600000, SomeDelegates.FloatDivideBy100FromUINT16);

            // These times are staggered a minute apart: 7260000 ms for the device name, 7320000
            // for the software version and 7200000, two hours, for the hardware version.
            OD_Manufacturer_Device_Name = new ODEnt_SEGMENTED(this, 0x1008, 0, 0, 2 * 60 * 60 * 1000 + 60 * 1000);
            OD_Manufacturer_Software_Version = new ODEnt_SEGMENTED(this, 0x100A, 0, 0, 2 * 60 * 60 * 1000 + 2 * 60 * 1000);
            OD_Manufacturer_Hardware_Version = new ODEnt_SEGMENTED(this, 0x1009, 0, 0, 2 * 60 * 60 * 1000);

            #endregion

            #region pdo mapping definition
            // TPDO_2 is created with 0 as its third argument and TPDO_3 with 10 * 1000 = 10000.
            TPDO_2 = new TPDOEnt(this, 2, 0);
            TPDO_2.OnReceivedPDO = (thedata, len) =>
            {
                // Frames shorter or longer than 8 bytes are ignored, so every index read below is
                // in range.
                if (len != 8)
                {
                    return;
                }

                // Only frames whose first byte is 0x45 carry alarms, and each of the other seven
                // bytes goes to the alarm entry of the same number.
                if (thedata[0] == 0x45)
                {
                    //ALARMS
                    OD_AlarmByte1.NewRefresh(thedata[1]);
                    OD_AlarmByte2.NewRefresh(thedata[2]);
                    OD_AlarmByte3.NewRefresh(thedata[3]);
                    OD_AlarmByte4.NewRefresh(thedata[4]);
                    OD_AlarmByte5.NewRefresh(thedata[5]);
                    OD_AlarmByte6.NewRefresh(thedata[6]);
                    OD_AlarmByte7.NewRefresh(thedata[7]);
                }
                else
                {
                    len = 0;
                }
            };

            TPDO_3 = new TPDOEnt(this, 3, 10 * 1000);
            TPDO_3.OnReceivedPDO = (thedata, len) =>
            {
                // Each value is a little-endian 16-bit pair: bytes 0x10 and 0x27 give 0x10 + (0x27
                // << 8) = 16 + 9984 = 10000, which the entry's converter then turns into its
                // float. Frames that are not 8 bytes long are dropped.
                if (len == 8)
                {
                    OD_IOUT.NewRefresh(thedata[0] + ((uint)thedata[1] << 8));
                    OD_VOUT.NewRefresh(thedata[2] + ((uint)thedata[3] << 8));
                    OD_VIN.NewRefresh(thedata[4] + ((uint)thedata[5] << 8));
                    OD_RECT_Status.NewRefresh(thedata[6] + ((uint)thedata[7] << 8));
                }
            };
            #endregion
            #endregion
        }

        /// <summary>
        /// Any nonzero value counts as true, so callers can pass the result of a bit mask directly.
        /// </summary>
        public bool ToBool(uint a)
        {
            if (a == 0)
                return false;
            return true;
        }

        public bool OD_AB1_MINOR_ALARM
        {
            get
            {
                // Masks with 0x101: an alarm byte of 0x01 gives 1 and so true, while 0x02 gives 0
                // and so false.
                return ToBool(OD_AlarmByte1.COEnt_value & 0x101);
            }
        }
        public bool OD_AB1_FAIL_ALARM
        {
            get
            {
                // Masks with 0x102, so 0x02 gives true and 0x01 gives false, and both flags read
                // the same stored value.
                return ToBool(OD_AlarmByte1.COEnt_value & 0x102);
            }
        }

        #region FillGraphEntitiesTable & AddToDataTable

        /// <summary>
        /// Both table overrides are empty, so this node adds no rows to the data table or the alarm
        /// table.
        /// </summary>
        public override void AddToDataTable(List<ElementData> TableData)
        {
        }

        public override void AddToAlarmTable(List<ElementAlarm> TableAlarm)
        {
        }
        #endregion

  

        #region Node Info
        public override string HW_Info
        {
            get
            {
                // Any exception thrown while reading the segmented entry yields HW_Info_Default
                // instead of propagating. SW_Info and ProductName follow the same pattern with
                // their own defaults.
                try
                {
                    return OD_Manufacturer_Hardware_Version.GetEntryAsString();
                }
                catch
                {
                    return HW_Info_Default;
                }
            }
        }

        public override string SW_Info
        {
            get
            {
                try
                {
                    return OD_Manufacturer_Software_Version.GetEntryAsString();
                }
                catch
                {
                    return SW_Info_Default;
                }
            }
        }

        public override string ProductName
        {
            get
            {
                try
                {
                    return OD_Manufacturer_Device_Name.GetEntryAsString();
                }
                catch
                {
                    return ProductName_Default;
                }
            }
        }
        #endregion
    }
}
