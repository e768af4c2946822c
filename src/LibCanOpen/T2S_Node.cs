/*
 * Models a T2S device on the CANopen bus. It recognises such nodes by their LSS vendor and product
 * identity, declares the object-dictionary entries it reads, and publishes their values as data
 * and description rows. The constructor allocates the sub-group arrays, then InitOd creates the
 * module presence entries, the miscellaneous entries at index 0x3431, and the first AC input
 * group, output phase and DC group. AddToDataTable and AddToDescriptionTable wrap those entries in
 * delegates, so each row reads the entry's current value when it is shown. Static helpers turn AC
 * output, AC input and DC input status codes into text.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using Minenor.LibElements;

namespace Minenor.LibCanOpen
{
	public class Node_T2S : CanOpenNode
	{
        public T2S_LiveAC_InGroup[] t2S_PhaseGroup;
        public T2S_LivePhase[] t2S_OutputPhaseInfo;
        public T2S_InverterModule[] t2S_Module;
        public T2S_LiveDC_InGroup[] t2S_DCGroup;

        /// <summary>
        /// One presence entry per module slot, 32 in all, created by InitOd at consecutive indices.
        /// </summary>
        public ODEnt_UInt[] OD_Live_Module_0X_bPresent;
        public ODEnt_UInt OD_ActiveAlarm_01_bDeviceNumber;
        public ODEnt_UInt OD_ActiveAlarm_01_wEventNumber;
        public ODEnt_UInt OD_ActiveAlarm_01_bEventType;
        public ODEnt_UInt OD_Misc_ePhaseNumber;
        public ODEnt_UInt OD_Misc_lSerialNumber;

        public ODEnt_UInt OD_Misc_wTempoMajorAl;
        public ODEnt_UInt OD_Misc_wTempoMinorAl;
        public ODEnt_UInt OD_Misc_bNbMajor;
        public ODEnt_UInt OD_Misc_bNbMinor;
        public ODEnt_UInt OD_Misc_bNbTotalAlarmNumber;
        public ODEnt_UInt OD_Misc_bACInputPresent;
        public ODEnt_UInt OD_Misc_bSaturationThressh;
        public ODEnt_UInt OD_Misc_bNbGroupsDC;
        public ODEnt_UInt OD_Misc_bNbGroupsAC;
        public ODEnt_UInt OD_Misc_bProgRelay;
        public ODEnt_UInt OD_Misc_wSoftMainRevision;
        public ODEnt_UInt OD_Misc_wSoftSubRevision;
        public ODEnt_UInt OD_Misc_bSystemLoadPosition;
        public ODEnt_UInt OD_Misc_bT2SMaxKnownParameters;
        public ODEnt_UInt OD_Misc_bT2SVersionTestError;



        /// <summary>
        /// Non-LSS nodes are rejected before the identity check, so a node qualifies only if it is
        /// an LSS node and both its vendor id and product code equal those of the T2S row in the
        /// LSS_MASTER supported-device table.
        /// </summary>
        public static bool Node_IsOfMyType(CanOpenNode anode)
        {
            if (anode.NodeIsNotLSS) return false;

            return
            (
            (anode.theCAnOpenStdEntry.OD_VendorId.value == LSS_MASTER.lss_SupportedDevices.T2S.vendor_id) &&
            (anode.theCAnOpenStdEntry.OD_ProductCode.value == LSS_MASTER.lss_SupportedDevices.T2S.product_id)
            );
        }

        /// <summary>
        /// Only codes 0 to 3 have names; any other code, such as 4, gives "Unknown".
        /// </summary>
        public static string eStatusACOut_ToString(uint value)
        {
            switch (value)
            {
                case 0:
                    return "Standby Running";
                case 1:
                    return "Standby";
                case 2:
                    return "Standby With Error";
                case 3:
                    return "Standby With Recoverable Error";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Codes 0 to 3 are named; anything larger falls through to "Unknown".
        /// </summary>
        public static string eStatusACIn_ToString(uint value)
        {
            switch (value)
            {
                case 0:
                    return "OK";
                case 1:
                    return "Safe";
                case 2:
                    return "Not Synchronized";
                case 3:
                    return "Off";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Only 0 and 1 are known; a code of 2 or more gives "Unknown".
        /// </summary>
        public static string eStatusDCIn_ToString(uint value)
        {
            switch (value)
            {
                case 0:
                    return "OK";
                case 1:
                    return "Fail";
                default:
                    return "Unknown";
            }
        }

        public Node_T2S(
        MinenorMonitoringGlobals _minenorMonitoringGlobals,
        uint aNodeID) : base(_minenorMonitoringGlobals, aNodeID, false)
        {
            // The arrays must exist before InitOd runs, because InitOd stores the first group,
            // phase and DC group objects into element 0 of them; calling it earlier would throw
            // NullReferenceException. The array sizes are 8, 8, 32 and 8, but only element 0 of
            // the group and phase arrays is filled, and the t2S_Module elements stay null.
            t2S_PhaseGroup = new T2S_LiveAC_InGroup[8];
            t2S_OutputPhaseInfo = new T2S_LivePhase[8];
            t2S_Module = new T2S_InverterModule[32];
            t2S_DCGroup = new T2S_LiveDC_InGroup[8];

            myCanOpenNodeType = CanOpenNodeType.T2S;
            NodeFullyCreated = true;
            InitOd();

            // The heartbeat time is assigned before ResetHeartBeatTimeOut is called, so the reset
            // runs with this value already set.
            HeartBeatTime100ms = 99999999;
            ResetHeartBeatTimeOut(); 
        }

        public void InitOd()
        {
            // For i from 0 to 31 the index runs from 0x2101 to 0x2120, and every entry uses
            // subindex 0x1C.
            OD_Live_Module_0X_bPresent = new ODEnt_UInt[(int)(32)];
            for (int i = 0; i < 32; i++)
            {
                OD_Live_Module_0X_bPresent[i] = new ODEnt_UInt(
                this,
                (ushort)((0x2101) + i),
                0x1C,
                0x01,
                10000,
                SomeDelegates.OD_UIntDelegate_Nothing);
            }

            // All miscellaneous entries share index 0x3431 and differ only by subindex, 2 through
            // 18, each used once. The declaration order does not follow the subindex order; for
            // example, the sub revision is subindex 15 and the main revision is 16.
            OD_Misc_ePhaseNumber = new ODEnt_UInt(this, 0x3431, 2, 1, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_bNbMajor = new ODEnt_UInt(this, 0x3431, 3, 1, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_wTempoMajorAl = new ODEnt_UInt(this, 0x3431, 4, 2, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_wTempoMinorAl = new ODEnt_UInt(this, 0x3431, 5, 2, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_lSerialNumber = new ODEnt_UInt(this, 0x3431, 6, 4, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_bNbMinor = new ODEnt_UInt(this, 0x3431, 7, 1, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_bNbTotalAlarmNumber = new ODEnt_UInt(this, 0x3431, 8, 1, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_bACInputPresent = new ODEnt_UInt(this, 0x3431, 9, 1, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_bSaturationThressh = new ODEnt_UInt(this, 0x3431, 10, 1, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_bNbGroupsDC = new ODEnt_UInt(this, 0x3431, 11, 1, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_bNbGroupsAC = new ODEnt_UInt(this, 0x3431, 12, 1, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_bProgRelay = new ODEnt_UInt(this, 0x3431, 13, 1, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_bSystemLoadPosition = new ODEnt_UInt(this, 0x3431, 14, 1, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_wSoftSubRevision = new ODEnt_UInt(this, 0x3431, 15, 2, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_wSoftMainRevision = new ODEnt_UInt(this, 0x3431, 16, 2, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_bT2SVersionTestError = new ODEnt_UInt(this, 0x3431, 17, 2, 30000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Misc_bT2SMaxKnownParameters = new ODEnt_UInt(this, 0x3431, 18, 1, 30000, SomeDelegates.OD_UIntDelegate_Nothing);

            // Only group, phase and DC group number 1 are created. AddToDataTable dereferences
            // element 0 of t2S_OutputPhaseInfo and t2S_PhaseGroup, so it needs InitOd to have run
            // first.
            t2S_PhaseGroup[0] = new T2S_LiveAC_InGroup(this, 0x01);
            t2S_OutputPhaseInfo[0] = new T2S_LivePhase(this, 0x01);
            t2S_DCGroup[0] = new T2S_LiveDC_InGroup(this, 0x01);
        }

        public override void AddToDataTable(List<ElementData> TableData)
		{
            // id is pre-incremented for each row, so the six system rows get ids 2 through 7.
            int id = 1;

            // System Global Info
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, ++id, "Number Of Phase", "System", "", SomeEnum.Unit.None, delegate
            {
                // The first delegate formats the value as text and the second returns the raw
                // value. Both read OD_Misc_ePhaseNumber.value each time they are invoked, not when
                // the row is built, so the row follows later updates to the entry.
                return OD_Misc_ePhaseNumber.value.ToString();
            },
            delegate
            {
                return OD_Misc_ePhaseNumber.value;
            },
            false,
            "Number Of phase configured", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, ++id, "Number Of DC Groups", "System", "", SomeEnum.Unit.None, delegate
            {
                return OD_Misc_bNbGroupsDC.value.ToString();
            },
            delegate
            {
                return OD_Misc_bNbGroupsDC.value;
            },
            false,
            "Number Of DC Group configured", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, ++id, "Number Of AC Groups", "System", "", SomeEnum.Unit.None, delegate
            {
                return OD_Misc_bNbGroupsAC.value.ToString();
            },
            delegate
            {
                return OD_Misc_bNbGroupsAC.value;
            },
            false,
            "Number Of AC Group configured", SomeEnum.LicOptions.Basic);

            // This row and the next two go in the "System Alarms Count" category instead of
            // "System".
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, ++id, "Total Number Of Active Alarm", "System Alarms Count", "", SomeEnum.Unit.None, delegate
            {
                return OD_Misc_bNbTotalAlarmNumber.value.ToString();
            },
            delegate
            {
                return OD_Misc_bNbTotalAlarmNumber.value;
            },
            false,
            "Total Number Of Active Alarms", SomeEnum.LicOptions.Basic);
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, ++id, "Total Number Of Active Major Alarm", "System Alarms Count", "", SomeEnum.Unit.None, delegate
            {
                return OD_Misc_bNbMajor.value.ToString();
            },
            delegate
            {
                return OD_Misc_bNbMajor.value;
            },
            false,
            "Total Number Of Active Major Alarms", SomeEnum.LicOptions.Basic);
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, ++id, "Total Number Of Active Minor Alarm", "System Alarms Count", "", SomeEnum.Unit.None, delegate
            {
                return OD_Misc_bNbMinor.value.ToString();
            },
            delegate
            {
                return OD_Misc_bNbMinor.value;
            },
            false,
            "Total Number Of Active Minor Alarms", SomeEnum.LicOptions.Basic);
            // Start ids 0x640 (1600) and 0x0738 (1848) keep the sub-group rows apart from the
            // system rows numbered 2 to 7.
            t2S_OutputPhaseInfo[0].AddToDataTable(TableData, 0x640);
            t2S_PhaseGroup[0].AddToDataTable(TableData, 0x0738);
		}

        public override void AddToDescriptionTable(List<ElementDescription> TableDescription)
        {
            // Pre-increment gives the serial number and the two revision rows ids 2, 3 and 4. Each
            // row supplies only a text getter and passes null as its second delegate.
            int id = 1;
            new ElementDescription(TableDescription, ++id, "T2S Serial Number", "Asset Info", "", delegate
            {
                return OD_Misc_lSerialNumber.value.ToString();
            },
            null,
            "T2S Serial Number",
            SomeEnum.LicOptions.Basic);
            new ElementDescription(TableDescription, ++id, "T2S Main Revision Software", "Asset Info", "", delegate
            {
                return OD_Misc_wSoftMainRevision.value.ToString();
            },
            null,
            "T2S Main Revision Software",
            SomeEnum.LicOptions.Basic);
            new ElementDescription(TableDescription, ++id, "T2S Sub Revision Software", "Asset Info", "", delegate
            {
                return OD_Misc_wSoftSubRevision.value.ToString();
            },
            null,
            "T2S Sub Revision Software",
            SomeEnum.LicOptions.Basic);
        }

	}
}
