/*
 * Maps the live readings of a T2S node, one phase or one AC group at a time, onto CANopen object
 * dictionary entries and shows them as rows of a monitoring table. Each class takes an id from 1
 * to 8 and derives one index in the manufacturer-specific area from it. Its constructor then
 * creates one ODEnt_UInt or ODEnt_Float per sub-index, all bound to the same node. AddToDataTable
 * turns most of those entries into ElementData rows with consecutive ids and a label rebuilt from
 * the index. Each row gets lambdas that read the entry's current value whenever they run. The
 * constructor must have run with a valid id before AddToDataTable, which depends on nodeT2S and on
 * the entries it created.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Minenor.LibElements;

namespace Minenor.LibCanOpen
{
    /// <summary>
    /// Holds the live readings of one phase, all under the single OD index 0x2200 + id with
    /// sub-indices 0x01 to 0x19; the Phase1 in the field names stays the same whichever phase id
    /// the object is built for.
    /// </summary>
    public class T2S_LivePhase
    {
        //******************************************************************
        // VAR DEFINIITION
        //******************************************************************
        Node_T2S nodeT2S;
        /// <summary>
        /// OD index shared by every entry of this phase, 0x2200 + id, so id 1 gives 0x2201 and id 8
        /// gives 0x2208; AddToDataTable subtracts 0x2200 again to print the phase number.
        /// </summary>
        UInt16 index;

        // OD Entries related to live power check of system

        //******************************************************************
        // OD ENTRIES
        //******************************************************************

        // Live Phase Info 1
        public ODEnt_UInt OD_Phase1_bRatioAvailableW;

        public ODEnt_UInt OD_Phase1_bRatioAvailableVA;

        public ODEnt_UInt OD_Phase1_bRatioInstalledW;

        public ODEnt_UInt OD_Phase1_IAvailablePowerInVA;

        public ODEnt_Float OD_Phase1_wVout;

        public ODEnt_Float OD_Phase1_wIout;

        public ODEnt_UInt OD_Phase1_bNbOndCfg;

        public ODEnt_UInt OD_Phase1_bRedundancy;

        public ODEnt_Float OD_Phase1_wACOutFreq;

        public ODEnt_UInt OD_Phase1_IPinDC;

        public ODEnt_UInt OD_Phase1_IPinACW;

        public ODEnt_UInt OD_Phase1_IPinACVA;

        public ODEnt_UInt OD_Phase1_ICurrentPowerInVA;

        public ODEnt_UInt OD_Phase1_ICurrentPowerInW;

        public ODEnt_UInt OD_Phase1_IInstalledPowerInW;

        public ODEnt_UInt OD_Phase1_IInstalledPowerInVA;

        public ODEnt_UInt OD_Phase1_IAvailablePowerInW;

        public ODEnt_UInt OD_Phase1_bRatioInstalledVA;

        public ODEnt_UInt OD_Phase1_bNbInvSeen;

        public ODEnt_UInt OD_Phase1_bNbInvOK;

        public ODEnt_UInt OD_Phase1_bNbInvMO;

        public ODEnt_UInt OD_Phase1_bNbInvKO;

        public ODEnt_UInt OD_Phase1_bNbInvNT;

        /// <summary>
        /// bDummy1 and bDummy2 are created at sub-indices 0x18 and 0x19 like the other entries, but
        /// AddToDataTable never adds a row for them.
        /// </summary>
        public ODEnt_UInt OD_Phase1_bDummy1;

        public ODEnt_UInt OD_Phase1_bDummy2;

        //*******************************************************************
        // CONSTRUCTOR ETC.
        //*******************************************************************
        public T2S_LivePhase(Node_T2S _nodeT2S, UInt16 id)
        {
            // An id outside 1 to 8 returns before any field is assigned: nodeT2S stays null, index
            // stays 0 and no OD entry is created, so the object is only usable with an id in that
            // range.
            if ((id < 1) || (id > 8))
            {
                return;
            }
            // Worked example: id 5 gives 0x2205; the cast to UInt16 cannot overflow because id is
            // at most 8 at this point.
            index = (UInt16)(0x2200 + id);
            // Assigned before the entries are built because every constructor call below passes
            // nodeT2S, and AddToDataTable later reaches the monitoring globals through this same
            // reference.
            nodeT2S = _nodeT2S;

            //********************************************************************
            // Phase 1 Info
            //***********************************************************
            OD_Phase1_bRatioAvailableW = new ODEnt_UInt(nodeT2S, index, 0x01, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            // Every entry uses the same index, the next sub-index in declaration order and the
            // same 10000 argument. The fourth argument is 0x01 for most entries, 0x04 only for
            // IAvailablePowerInVA and 0x02 for the three Float entries.
            OD_Phase1_bRatioAvailableVA = new ODEnt_UInt(nodeT2S, index, 0x02, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_bRatioInstalledW = new ODEnt_UInt(nodeT2S, index, 0x03, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_IAvailablePowerInVA = new ODEnt_UInt(nodeT2S, index, 0x04, 0x04, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            // Float entries take FloatFromSINT16_DivBy10 in place of OD_UIntDelegate_Nothing; the
            // value field those entries expose is what the table lambdas read.
            OD_Phase1_wVout = new ODEnt_Float(nodeT2S, index, 0x05, 0x02, 10000,
                                                            SomeDelegates.FloatFromSINT16_DivBy10);

            OD_Phase1_wIout = new ODEnt_Float(nodeT2S, index, 0x06, 0x02, 10000,
                                                            SomeDelegates.FloatFromSINT16_DivBy10);

            OD_Phase1_bNbOndCfg = new ODEnt_UInt(nodeT2S, index, 0x07, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_bRedundancy = new ODEnt_UInt(nodeT2S, index, 0x08, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_wACOutFreq = new ODEnt_Float(nodeT2S, index, 0x09, 0x02, 10000,
                                                            SomeDelegates.FloatFromSINT16_DivBy10);

            OD_Phase1_IPinDC = new ODEnt_UInt(nodeT2S, index, 0x0A, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_IPinACW = new ODEnt_UInt(nodeT2S, index, 0x0B, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_IPinACVA = new ODEnt_UInt(nodeT2S, index, 0x0C, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_ICurrentPowerInVA = new ODEnt_UInt(nodeT2S, index, 0x0D, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_ICurrentPowerInW = new ODEnt_UInt(nodeT2S, index, 0x0E, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_IInstalledPowerInW = new ODEnt_UInt(nodeT2S, index, 0x0F, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_IInstalledPowerInVA = new ODEnt_UInt(nodeT2S, index, 0x10, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_IAvailablePowerInW = new ODEnt_UInt(nodeT2S, index, 0x11, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_bRatioInstalledVA = new ODEnt_UInt(nodeT2S, index, 0x12, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_bNbInvSeen = new ODEnt_UInt(nodeT2S, index, 0x13, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_bNbInvOK = new ODEnt_UInt(nodeT2S, index, 0x14, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_bNbInvMO = new ODEnt_UInt(nodeT2S, index, 0x15, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_bNbInvKO = new ODEnt_UInt(nodeT2S, index, 0x16, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_bNbInvNT = new ODEnt_UInt(nodeT2S, index, 0x17, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_bDummy1 = new ODEnt_UInt(nodeT2S, index, 0x18, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_Phase1_bDummy2 = new ODEnt_UInt(nodeT2S, index, 0x19, 0x01, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

        }

        /// <summary>
        /// Add All the live Monitoring Data to the table (Must be called to populate data)
        /// </summary>
        public void AddToDataTable(List<ElementData> TableData, int start_id)
        {
            // tmp_id is pre-incremented for every row, so the first row gets start_id + 1 and the
            // 23 rows of a phase take start_id + 1 to start_id + 23; callers adding several phases
            // need start_id values at least 23 apart to avoid overlapping ids.
            int tmp_id = start_id;
            // Recovers the phase number from index: with index 0x2203, 0x2203 - 0x2200 = 3 and the
            // label is "Phase 3 Info", the same label for every row added below.
            string phaseInfo = "Phase " + (index - 0x2200) + " Info";
            // Each row receives the table list, the node's elementDataRecords, its id, a name, the
            // phaseInfo label, a lambda returning display text and a lambda returning the raw
            // value. Both lambdas read the entry's value field each time they run, so a row shows
            // the latest reading rather than the one present at registration. The created object
            // is not stored in this method.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Load Ratio - Available Power(W)", phaseInfo, "",
                            SomeEnum.Unit.percent, () => { return OD_Phase1_bRatioAvailableW.value.ToString(); },
                            () => { return OD_Phase1_bRatioAvailableW.value; },
                            false, "Ratio Between output load and available power in watts", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Load Ratio - Available Power(VA)", phaseInfo, "",
                            SomeEnum.Unit.percent, () => { return OD_Phase1_bRatioAvailableVA.value.ToString(); },
                            () => { return OD_Phase1_bRatioAvailableVA.value; },
                            false, "Ratio Between output load and available power in VA", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Load Ratio - Installed Power(W)", phaseInfo, "",
                            SomeEnum.Unit.percent, () => { return OD_Phase1_bRatioInstalledW.value.ToString(); },
                            () => { return OD_Phase1_bRatioInstalledW.value; },
                            false, "Ratio Between output load and installed power in W", SomeEnum.LicOptions.Basic);

            // Rows do not follow sub-index order: bRatioInstalledVA, at sub-index 0x12, is the
            // fourth row, which places the four load ratios in consecutive rows ahead of voltage
            // at 0x05.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Load Ratio - Installed Power(VA)", phaseInfo, "",
                            SomeEnum.Unit.percent, () => { return OD_Phase1_bRatioInstalledVA.value.ToString(); },
                            () => { return OD_Phase1_bRatioInstalledVA.value; },
                            false, "Ratio Between output load and installed power in VA", SomeEnum.LicOptions.Basic);

            // Voltage, current and output frequency come from the Float entries and use plain
            // ToString() with no format string, unlike the fixed two-decimal text of the group
            // class.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Output Voltage", phaseInfo, "",
                            SomeEnum.Unit.Volt, () => { return OD_Phase1_wVout.value.ToString(); },
                            () => { return OD_Phase1_wVout.value; },
                             false, "Output Voltage", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Output Current", phaseInfo, "",
                            SomeEnum.Unit.Volt, () => { return OD_Phase1_wIout.value.ToString(); },
                            () => { return OD_Phase1_wIout.value; },
                             false, "Output Voltage", SomeEnum.LicOptions.Basic);

            // Module count and redundancy rows read single UInt entries at sub-indices 0x07 and
            // 0x08 and use Unit.None.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Number Of Modules Configured", phaseInfo, "",
                            SomeEnum.Unit.None, () => { return OD_Phase1_bNbOndCfg.value.ToString(); },
                            () => { return OD_Phase1_bNbOndCfg.value; },
                             false, "Number of modules configured in the phase", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Amount of redundancy configured", phaseInfo, "",
                            SomeEnum.Unit.None, () => { return OD_Phase1_bRedundancy.value.ToString(); },
                            () => { return OD_Phase1_bRedundancy.value; },
                             false, "Amount Of Redundancy Configured in the phase", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "AC Output Frequency", phaseInfo, "",
                            SomeEnum.Unit.hertz, () => { return OD_Phase1_wACOutFreq.value.ToString(); },
                            () => { return OD_Phase1_wACOutFreq.value; },
                             false, "AC Output Frequency", SomeEnum.LicOptions.Basic);

            // From this row on, the entries follow sub-index order 0x0A to 0x11, then 0x04 for
            // available VA, then 0x13 to 0x17.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "DC Input Power", phaseInfo, "",
                            SomeEnum.Unit.Watt, () => { return OD_Phase1_IPinDC.value.ToString(); },
                            () => { return OD_Phase1_IPinDC.value; },
                             false, "DC Input Power", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "AC Input Power (W)", phaseInfo, "",
                            SomeEnum.Unit.Watt, () => { return OD_Phase1_IPinACW.value.ToString(); },
                            () => { return OD_Phase1_IPinACW.value; },
                             false, "AC Input Power (W)", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "AC Input Power (VA)", phaseInfo, "",
                            SomeEnum.Unit.Watt, () => { return OD_Phase1_IPinACVA.value.ToString(); },
                            () => { return OD_Phase1_IPinACVA.value; },
                             false, "AC Input Power (VA)", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Output Power (VA)", phaseInfo, "",
                            SomeEnum.Unit.Watt, () => { return OD_Phase1_ICurrentPowerInVA.value.ToString(); },
                            () => { return OD_Phase1_ICurrentPowerInVA.value; },
                             false, "Output Power Value (VA)", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Output Power (W)", phaseInfo, "",
                            SomeEnum.Unit.Watt, () => { return OD_Phase1_ICurrentPowerInW.value.ToString(); },
                            () => { return OD_Phase1_ICurrentPowerInW.value; },
                             false, "Output Power Value (W)", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Installed Power (W)", phaseInfo, "",
                            SomeEnum.Unit.Watt, () => { return OD_Phase1_IInstalledPowerInW.value.ToString(); },
                            () => { return OD_Phase1_IInstalledPowerInW.value; },
                             false, "Installed Power Value (W)", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Installed Power (VA)", phaseInfo, "",
                             SomeEnum.Unit.Watt, () => { return OD_Phase1_IInstalledPowerInVA.value.ToString(); },
                            () => { return OD_Phase1_IInstalledPowerInVA.value; },
                             false, "Installed Power Value (VA)", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Available Power (W)", phaseInfo, "",
                            SomeEnum.Unit.Watt, () => { return OD_Phase1_IAvailablePowerInW.value.ToString(); },
                            () => { return OD_Phase1_IAvailablePowerInW.value; },
                             false, "Installed Power Value (W)", SomeEnum.LicOptions.Basic);

            // Available power in VA is read from sub-index 0x04, the only entry of this class
            // built with a fourth argument of 0x04, yet it is listed here next to its W
            // counterpart at 0x11.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Available Power (VA)", phaseInfo, "",
                            SomeEnum.Unit.Watt, () => { return OD_Phase1_IAvailablePowerInVA.value.ToString(); },
                            () => { return OD_Phase1_IAvailablePowerInVA.value; },
                             false, "Installed Power Value (VA)", SomeEnum.LicOptions.Basic);

            // The five module counts cover sub-indices 0x13 to 0x17 and are the only rows of this
            // class whose description string is empty.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Number Of Module seen by T2S", phaseInfo, "",
                            SomeEnum.Unit.Watt, () => { return OD_Phase1_bNbInvSeen.value.ToString(); },
                            () => { return OD_Phase1_bNbInvSeen.value; },
                             false, "", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Number Of Module delivering output", phaseInfo, "",
                            SomeEnum.Unit.Watt, () => { return OD_Phase1_bNbInvOK.value.ToString(); },
                            () => { return OD_Phase1_bNbInvOK.value; },
                             false, "", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Number Of Module manually off", phaseInfo, "",
                            SomeEnum.Unit.Watt, () => { return OD_Phase1_bNbInvMO.value.ToString(); },
                            () => { return OD_Phase1_bNbInvMO.value; },
                             false, "", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Number Of Module in failure", phaseInfo, "",
                            SomeEnum.Unit.Watt, () => { return OD_Phase1_bNbInvKO.value.ToString(); },
                            () => { return OD_Phase1_bNbInvKO.value; },
                             false, "", SomeEnum.LicOptions.Basic);

            // Last row of the phase, with id start_id + 23, so a caller adding further rows can
            // continue from start_id + 23.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Number Of Module not seen by T2S", phaseInfo, "",
                            SomeEnum.Unit.Watt, () => { return OD_Phase1_bNbInvNT.value.ToString(); },
                            () => { return OD_Phase1_bNbInvNT.value; },
                            false, "", SomeEnum.LicOptions.Basic);

        }
    }

    // Live AC info for AC Group
    public class T2S_LiveAC_InGroup
    {
        //******************************************************************
        // VAR DEFINIITION
        //******************************************************************
        Node_T2S nodeT2S;
        /// <summary>
        /// Index of this AC group, 0x2300 + 0x10 * id + 0x60, so groups sit 0x10 apart from 0x2370
        /// for id 1 to 0x23E0 for id 8.
        /// </summary>
        UInt16 index;

        // OD Entries related to live power check of system

        public ODEnt_UInt OD_LiveACGroup_01_bNbInvOK;

        public ODEnt_UInt OD_LiveACGroup_01_bNbInvMO;

        public ODEnt_UInt OD_LiveACGroup_01_bNbInvKO;

        public ODEnt_UInt OD_LiveACGroup_01_lPinACVA;

        public ODEnt_UInt OD_LiveACGroup_01_lPinACW;

        public ODEnt_Float OD_LiveACGroup_01_wACInFreq;

        public ODEnt_Float OD_LiveACGroup_01_wVinAC;

        public ODEnt_Float OD_LiveACGroup_01_wIinAC;

        public ODEnt_UInt OD_LiveACGroup_01_bNbInvSeen;

        public ODEnt_UInt OD_LiveACGroup_01_bACInOk;

        //*******************************************************************
        // CONSTRUCTOR ETC.
        //*******************************************************************
        public T2S_LiveAC_InGroup(Node_T2S _nodeT2S, UInt16 id)
        {
            // The same guard as in T2S_LivePhase: an id outside 1 to 8 leaves nodeT2S null, index
            // 0 and every entry unset.
            if((id < 1) || (id > 8))
            {
                return;
            }
            // Worked example: id 2 gives 0x2300 + 0x20 + 0x60 = 0x2380. AddToDataTable subtracts
            // 0x2360, which removes both the base and the 0x60 offset in one step.
            index = (UInt16)(0x2300 + 0x10 * id + 0x60);
            // Must be set before the entries below, which each receive nodeT2S, and before
            // AddToDataTable, which reads the monitoring globals through it.
            nodeT2S = _nodeT2S;

            // Sub-indices run 0x01 to 0x0A in declaration order. The fourth argument is 0x4 for
            // the two power entries and 0x2 for the Float entries and for bNbInvOK; every other
            // entry uses 0x1.
            OD_LiveACGroup_01_bNbInvOK = new ODEnt_UInt(nodeT2S, index, 0x01, 0x2, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_LiveACGroup_01_bNbInvMO = new ODEnt_UInt(nodeT2S, index, 0x02, 0x1, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_LiveACGroup_01_bNbInvKO = new ODEnt_UInt(nodeT2S, index, 0x03, 0x1, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_LiveACGroup_01_lPinACVA = new ODEnt_UInt(nodeT2S, index, 0x04, 0x4, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_LiveACGroup_01_lPinACW = new ODEnt_UInt(nodeT2S, index, 0x05, 0x4, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            // Input frequency, voltage and current use FloatDivideBy10FromUINT16, a different
            // converter from the FloatFromSINT16_DivBy10 the phase class applies to its Float
            // entries.
            OD_LiveACGroup_01_wACInFreq = new ODEnt_Float(nodeT2S, index, 0x06, 0x2, 10000,
                                                            SomeDelegates.FloatDivideBy10FromUINT16);

            OD_LiveACGroup_01_wVinAC = new ODEnt_Float(nodeT2S, index, 0x07, 0x2, 10000,
                                                            SomeDelegates.FloatDivideBy10FromUINT16);

            OD_LiveACGroup_01_wIinAC = new ODEnt_Float(nodeT2S, index, 0x08, 0x2, 10000,
                                                            SomeDelegates.FloatDivideBy10FromUINT16);

            OD_LiveACGroup_01_bNbInvSeen = new ODEnt_UInt(nodeT2S, index, 0x09, 0x1, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

            OD_LiveACGroup_01_bACInOk = new ODEnt_UInt(nodeT2S, index, 0x0A, 0x1, 10000,
                                                            SomeDelegates.OD_UIntDelegate_Nothing);

        }

        /// <summary>
        /// Add All the live Monitoring Data to the table (Must be called to populate data)
        /// </summary>
        public void AddToDataTable(List<ElementData> TableData, int start_id)
        {
            // Pre-incremented as in the phase version, so the ten group rows take ids start_id + 1
            // to start_id + 10.
            int tmp_id = start_id;
            // (index - 0x2360) / 0x10 gives back the id: for index 0x2380, 0x20 / 0x10 = 2 and the
            // label is "Phase 2 Group"; the division is exact for any index the constructor sets,
            // because 0x2360 is itself a multiple of 0x10.
            string groupInfo = "Phase " + ((index - 0x2360) / 0x10) + " Group";

            // Row order is sub-index 0x01, 0x02, 0x03, 0x09, 0x05, 0x04, 0x07, 0x08, 0x06, 0x0A:
            // the four module counts come first, then power, voltage, current, frequency and the
            // AC-input-OK count.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Number Of Module delivering output", groupInfo, "",
                            SomeEnum.Unit.None, () => { return OD_LiveACGroup_01_bNbInvOK.value.ToString(); },
                            () => { return OD_LiveACGroup_01_bNbInvOK.value; },
                            false, "Number of modules that are delivering output in the group", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Number Of Module manually off", groupInfo, "",
                            SomeEnum.Unit.None, () => { return OD_LiveACGroup_01_bNbInvMO.value.ToString(); },
                            () => { return OD_LiveACGroup_01_bNbInvMO.value; },
                            false, "Number of modules manually off in the group", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Number Of Module in failure", groupInfo, "",
                            SomeEnum.Unit.None, () => { return OD_LiveACGroup_01_bNbInvKO.value.ToString(); },
                            () => { return OD_LiveACGroup_01_bNbInvKO.value; },
                            false, "Number of modules that are not delivering output due to a failure in the group", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Number Of Module seen by T2S", groupInfo, "",
                            SomeEnum.Unit.None, () => { return OD_LiveACGroup_01_bNbInvSeen.value.ToString(); },
                            () => { return OD_LiveACGroup_01_bNbInvSeen.value; },
                            false, "Number of modules seen by T2S in the group", SomeEnum.LicOptions.Basic);

            // Two rows share the name "AC Input Power"; only the unit (Watt here, VA in the next
            // row) and the description tell them apart.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "AC Input Power", groupInfo, "",
                            SomeEnum.Unit.Watt, () => { return OD_LiveACGroup_01_lPinACW.value.ToString(); },
                            () => { return OD_LiveACGroup_01_lPinACW.value; },
                            false, "AC Input power value (W)", SomeEnum.LicOptions.Basic);


            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "AC Input Power", groupInfo, "",
                            SomeEnum.Unit.VA, () => { return OD_LiveACGroup_01_lPinACVA.value.ToString(); },
                            () => { return OD_LiveACGroup_01_lPinACVA.value; },
                            false, "AC Input Power Value (VA)", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "AC Input Voltage", groupInfo, "",
                            SomeEnum.Unit.VA, () => { return OD_LiveACGroup_01_wVinAC.value.ToString(); },
                            () => { return OD_LiveACGroup_01_wVinAC.value; },
                            false, "AC input voltage value (V)", SomeEnum.LicOptions.Basic);

            // Current and frequency are formatted with "F2" and MinenorStaticVars.theNumberFormat,
            // so a reading of 50 shows as 50.00 with that provider's decimal separator, while the
            // value lambda still returns the unrounded reading.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "AC Input Current", groupInfo, "",
                            SomeEnum.Unit.Volt, () => { return OD_LiveACGroup_01_wIinAC.value.ToString("F2", MinenorStaticVars.theNumberFormat); },
                            () => { return OD_LiveACGroup_01_wIinAC.value; },
                            false, "AC input current value (A)", SomeEnum.LicOptions.Basic);

            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "AC Input Frequency", groupInfo, "",
                            SomeEnum.Unit.hertz, () => { return OD_LiveACGroup_01_wACInFreq.value.ToString("F2", MinenorStaticVars.theNumberFormat); },
                            () => { return OD_LiveACGroup_01_wACInFreq.value; },
                            false, "AC input frequency (Hz)", SomeEnum.LicOptions.Basic);

            // Final row of the group, with id start_id + 10, reading the count at sub-index 0x0A.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords,
                            ++tmp_id, "Number Of Module stating AC input OK", groupInfo, "",
                            SomeEnum.Unit.None, () => { return OD_LiveACGroup_01_bACInOk.value.ToString(); },
                            () => { return OD_LiveACGroup_01_bACInOk.value; },
                            false, "AC input frequency (Hz)", SomeEnum.LicOptions.Basic);

        }
    }
}
