/*
 * Exposes the live data of one inverter module on a T2S node as object-dictionary entries, and
 * publishes them as monitoring rows. The constructor maps a module number to its own
 * object-dictionary index and creates one entry per sub-index, all bound to the same node.
 * AddToDataTable and AddToDescriptionTable then register rows whose delegates read those entries'
 * current values each time they are called. The constructor must therefore finish with a valid
 * module number before either table method runs, because both methods dereference the node and
 * entry fields it assigns.
 */
using System;
using System.Collections.Generic;

using Minenor.LibElements;

namespace Minenor.LibCanOpen
{
    public class T2S_InverterModule
    {
        /// <summary>
        /// Node that owns every entry created below; the table methods also reach its monitoring
        /// globals through it, so it must be set before they run.
        /// </summary>
        Node_T2S nodeT2S;

        /// <summary>
        /// Object-dictionary index shared by all entries of this module, computed as 0x2100 plus
        /// the module number; it stays 0 when the constructor exits early.
        /// </summary>
        ushort index;

        /// <summary>
        /// Each public entry holds one sub-index of this module's index. Fields that the
        /// constructor never assigns stay null, and so do all of them when the module number is
        /// rejected.
        /// </summary>
        public ODEnt_UInt OD_Live_Module_01_eStatusACOut;
        public ODEnt_UInt OD_Live_Module_01_eStatusACIn;
        public ODEnt_UInt OD_Live_Module_01_eStatusDCIn;
        public ODEnt_UInt OD_Live_Module_01_bAddress;
        public ODEnt_UInt OD_Live_Module_01_bLoadPosition;
        public ODEnt_UInt OD_Live_Module_01_bLoadRatioW;
        public ODEnt_UInt OD_Live_Module_01_bLoadRatioVA;
        public ODEnt_UInt OD_Live_Module_01_ISerialNumber;
        public ODEnt_Float OD_Live_Module_01_wVout;
        public ODEnt_Float OD_Live_Module_01_wIout;
        public ODEnt_UInt OD_Live_Module_01_wPoutW;
        public ODEnt_UInt OD_Live_Module_01_wPoutVA;
        public ODEnt_Float OD_Live_Module_01_wVinAC;
        public ODEnt_Float OD_Live_Module_01_wIinAC;
        public ODEnt_UInt OD_Live_Module_01_wPinACW;
        public ODEnt_UInt OD_Live_Module_01_wPinACVA;
        public ODEnt_Float OD_Live_Module_01_wACInFreq;
        public ODEnt_Float OD_Live_Module_01_wVinDC;
        public ODEnt_Float OD_Live_Module_01_wIinDC;
        public ODEnt_UInt OD_Live_Module_01_wPinDC;
        public ODEnt_UInt OD_Live_Module_01_wTemperature;
        public ODEnt_UInt OD_Live_Module_01_wSoftVersion;
        public ODEnt_UInt OD_Live_Module_01_lBusErrorCnt;
        public ODEnt_UInt OD_Live_Module_01_bPhaseNumber;
        public ODEnt_UInt OD_Live_Module_01_bStatusMod;
        public ODEnt_UInt OD_Live_Module_01_bStatusAC;
        public ODEnt_UInt OD_Live_Module_01_bStatusDC;
        public ODEnt_UInt OD_Live_Module_01_bGroupAC;
        public ODEnt_UInt OD_Live_Module_01_bGroupDC;
        public ODEnt_UInt OD_Live_Module_01_bRestrained;
        public ODEnt_Float OD_Live_Module_01_wVinNominalFreqAC;
        public ODEnt_UInt OD_Live_Module_01_wPoutNominalW;
        public ODEnt_UInt OD_Live_Module_01_wPoutNominalVA;
        public ODEnt_Float OD_Live_Module_01_wVinNominalAC;
        public ODEnt_Float OD_Live_Module_01_wVinNominalDC;
        public ODEnt_UInt OD_Live_Module_01_bNoEPC;
        public ODEnt_UInt OD_Live_Module_01_bDummy1;

        /// <summary>
        /// Builds every entry of the module at the index derived from id. The entries are created
        /// once here, and the table delegates later capture these same instances.
        /// </summary>
        public T2S_InverterModule(Node_T2S _nodeT2S, ushort id)
        {
            // Accepts module numbers 1 to 32 only; for 0, 33 or more it returns at once, leaving
            // nodeT2S, index and every entry unset, and both table methods would then hit null
            // fields.
            if ((id < 1) || (id > 32)) { return;}
            // Worked example: id 5 gives 0x2100 + 5 = 0x2105, so module 32 uses 0x2120 and no two
            // modules share an index; the sum always fits in a ushort, the cast only narrows the
            // int arithmetic.
            index = (ushort)(0x2100 + id);
            // Assigned only after the range check, so a rejected module keeps a null node.
            nodeT2S = _nodeT2S;

            // Arguments are node, index, sub-index, a width that tracks the name prefix (1 for b
            // and e fields, 2 for w fields, 4 for the serial number), the constant 10000 passed to
            // every entry, and a conversion delegate; sub-indices run 1 to 22 in order here.
            OD_Live_Module_01_eStatusACOut = new ODEnt_UInt(nodeT2S, index, 1, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_eStatusACIn = new ODEnt_UInt(nodeT2S, index, 2, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_eStatusDCIn = new ODEnt_UInt(nodeT2S, index, 3, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_bAddress = new ODEnt_UInt(nodeT2S, index, 4, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_bLoadPosition = new ODEnt_UInt(nodeT2S, index, 5, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_bLoadRatioW = new ODEnt_UInt(nodeT2S, index, 6, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_bLoadRatioVA = new ODEnt_UInt(nodeT2S, index, 7, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_ISerialNumber = new ODEnt_UInt(nodeT2S, index, 8, 4, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            // Float entries take FloatDivideBy10FromUINT16 while integer entries take
            // OD_UIntDelegate_Nothing, so the choice of ODEnt type and delegate must be changed
            // together when a reading's type changes.
            OD_Live_Module_01_wVout = new ODEnt_Float(nodeT2S, index, 9, 2, 10000, SomeDelegates.FloatDivideBy10FromUINT16);
            OD_Live_Module_01_wIout = new ODEnt_Float(nodeT2S, index, 10, 2, 10000, SomeDelegates.FloatDivideBy10FromUINT16);
            OD_Live_Module_01_wPoutW = new ODEnt_UInt(nodeT2S, index, 11, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_wPoutVA = new ODEnt_UInt(nodeT2S, index, 12, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_wVinAC = new ODEnt_Float(nodeT2S, index, 13, 2, 10000, SomeDelegates.FloatDivideBy10FromUINT16);
            OD_Live_Module_01_wIinAC = new ODEnt_Float(nodeT2S, index, 14, 2, 10000, SomeDelegates.FloatDivideBy10FromUINT16);
            OD_Live_Module_01_wPinACW = new ODEnt_UInt(nodeT2S, index, 15, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_wPinACVA = new ODEnt_UInt(nodeT2S, index, 16, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_wACInFreq = new ODEnt_Float(nodeT2S, index, 17, 2, 10000, SomeDelegates.FloatDivideBy10FromUINT16);
            OD_Live_Module_01_wVinDC = new ODEnt_Float(nodeT2S, index, 18, 2, 10000, SomeDelegates.FloatDivideBy10FromUINT16);
            OD_Live_Module_01_wIinDC = new ODEnt_Float(nodeT2S, index, 19, 2, 10000, SomeDelegates.FloatDivideBy10FromUINT16);
            OD_Live_Module_01_wPinDC = new ODEnt_UInt(nodeT2S, index, 20, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_wTemperature = new ODEnt_UInt(nodeT2S, index, 21, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_wSoftVersion = new ODEnt_UInt(nodeT2S, index, 22, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            // Sub-index numbering jumps from 22 to 24 here and from 24 to 29 on the next line; the
            // sub-index argument, not the field order, decides which object is read.
            OD_Live_Module_01_bPhaseNumber = new ODEnt_UInt(nodeT2S, index, 24, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_bGroupAC = new ODEnt_UInt(nodeT2S, index, 29, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_bGroupDC = new ODEnt_UInt(nodeT2S, index, 30, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_bRestrained = new ODEnt_UInt(nodeT2S, index, 31, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            // Sub-indices 32 to 36 hold nominal ratings; the AddToDescriptionTable method lists
            // them rather than AddToDataTable.
            OD_Live_Module_01_wVinNominalFreqAC = new ODEnt_Float(nodeT2S, index, 32, 2, 10000, SomeDelegates.FloatDivideBy10FromUINT16);
            OD_Live_Module_01_wPoutNominalW = new ODEnt_UInt(nodeT2S, index, 33, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_wPoutNominalVA = new ODEnt_UInt(nodeT2S, index, 34, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_Live_Module_01_wVinNominalAC = new ODEnt_Float(nodeT2S, index, 35, 2, 10000, SomeDelegates.FloatDivideBy10FromUINT16);
            OD_Live_Module_01_wVinNominalDC = new ODEnt_Float(nodeT2S, index, 36, 2, 10000, SomeDelegates.FloatDivideBy10FromUINT16);
            OD_Live_Module_01_bNoEPC = new ODEnt_UInt(nodeT2S, index, 37, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
        }

        /// <summary>
        /// Appends 20 live-data rows to TableData and to the node's record collection, numbered
        /// consecutively after start_id. Each row gets a text delegate and a raw-value delegate
        /// that read the entry when invoked, not when the row is built, so rows show the latest
        /// value the entry holds.
        /// </summary>
        public void AddToDataTable(List<ElementData> TableData, int start_id)
        {
            // Pre-increment in every call means the first row gets start_id + 1; with start_id 100
            // the rows get 101 to 120, so a caller adding more rows after this block must start
            // them at start_id + 20 to avoid duplicate ids.
            int id = start_id;
            // The three status rows turn the raw code into text through the static Node_T2S
            // converters, while the second delegate still returns the raw code.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "AC Output Status", "Inverter Module", "", SomeEnum.Unit.None, delegate() { return Node_T2S.eStatusACOut_ToString(OD_Live_Module_01_eStatusACOut.value); }, delegate() { return OD_Live_Module_01_eStatusACOut.value; }, false, "AC Output status", SomeEnum.LicOptions.Basic);
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "AC Input Status", "Inverter Module", "", SomeEnum.Unit.None, delegate() { return Node_T2S.eStatusACIn_ToString(OD_Live_Module_01_eStatusACIn.value); }, delegate() { return OD_Live_Module_01_eStatusACIn.value; }, false, "AC Input Status", SomeEnum.LicOptions.Basic);
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "DC Input Status", "Inverter Module", "", SomeEnum.Unit.None, delegate() { return Node_T2S.eStatusDCIn_ToString(OD_Live_Module_01_eStatusDCIn.value); }, delegate() { return OD_Live_Module_01_eStatusDCIn.value; }, false, "DC Input Status", SomeEnum.LicOptions.Basic);
            // Address, load position, load ratios and phase number are shown with plain ToString
            // and no number format.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "Configured Address", "Inverter Module", "", SomeEnum.Unit.None, delegate() { return OD_Live_Module_01_bAddress.value.ToString(); }, delegate() { return OD_Live_Module_01_bAddress.value; }, false, "Configured Address", SomeEnum.LicOptions.Basic);
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "Load Position regarding input power source", "Inverter Module", "", SomeEnum.Unit.None, delegate() { return OD_Live_Module_01_bLoadPosition.value.ToString(); }, delegate() { return OD_Live_Module_01_bLoadPosition.value; }, false, "Position of the load regarding input power sources", SomeEnum.LicOptions.Basic);
            // The two load-ratio rows are the only ones tagged as percent.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "Loading Ratio in Watts", "Inverter Module", "", SomeEnum.Unit.percent, delegate() { return OD_Live_Module_01_bLoadRatioW.value.ToString(); }, delegate() { return OD_Live_Module_01_bLoadRatioW.value; }, false, "Loading ration regarding power un watts", SomeEnum.LicOptions.Basic);
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "Loading Ratio in VA", "Inverter Module", "", SomeEnum.Unit.percent, delegate() { return OD_Live_Module_01_bLoadRatioVA.value.ToString(); }, delegate() { return OD_Live_Module_01_bLoadRatioVA.value; }, false, "Loading ration regarding power un watts", SomeEnum.LicOptions.Basic);
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "Number Of The Belonging Phase", "Inverter Module", "", SomeEnum.Unit.None, delegate() { return OD_Live_Module_01_bPhaseNumber.value.ToString(); }, delegate() { return OD_Live_Module_01_bPhaseNumber.value; }, false, "Number of the phase module is belonging to", SomeEnum.LicOptions.Basic);
            // From here on every row formats its text with "F1" and
            // MinenorStaticVars.theNumberFormat, giving one decimal place in that format's
            // notation; for example a stored 230 shows as "230.0" when the value is a floating
            // type.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "Output Voltage", "Inverter Module", "", SomeEnum.Unit.Volt, delegate() { return OD_Live_Module_01_wVout.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_Live_Module_01_wVout.value; }, false, "Output Voltage Value", SomeEnum.LicOptions.Basic);
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "Output Current", "Inverter Module", "", SomeEnum.Unit.Ampere, delegate() { return OD_Live_Module_01_wIout.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_Live_Module_01_wIout.value; }, false, "Output Current Value", SomeEnum.LicOptions.Basic);
            // Power rows read integer entries but still pass "F1", so the text they show depends
            // on how the integer value type handles that format string.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "Output Power (Watts)", "Inverter Module", "", SomeEnum.Unit.Watt, delegate() { return OD_Live_Module_01_wPoutW.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_Live_Module_01_wPoutW.value; }, false, "Output Power (Watts)", SomeEnum.LicOptions.Basic);
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "Output Power (VA)", "Inverter Module", "", SomeEnum.Unit.VA, delegate() { return OD_Live_Module_01_wPoutVA.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_Live_Module_01_wPoutVA.value; }, false, "Output Power (VA)", SomeEnum.LicOptions.Basic);
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "AC Input Voltage", "Inverter Module", "", SomeEnum.Unit.Volt, delegate() { return OD_Live_Module_01_wVinAC.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_Live_Module_01_wVinAC.value; }, false, "AC Input Voltage", SomeEnum.LicOptions.Basic);
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "AC Input Current", "Inverter Module", "", SomeEnum.Unit.Ampere, delegate() { return OD_Live_Module_01_wIinAC.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_Live_Module_01_wIinAC.value; }, false, "AC Input Current", SomeEnum.LicOptions.Basic);
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "AC Input Power (Watts)", "Inverter Module", "", SomeEnum.Unit.Watt, delegate() { return OD_Live_Module_01_wPinACW.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_Live_Module_01_wPinACW.value; }, false, "AC Input Power", SomeEnum.LicOptions.Basic);
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "AC Input Power (VA)", "Inverter Module", "", SomeEnum.Unit.VA, delegate() { return OD_Live_Module_01_wPinACVA.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_Live_Module_01_wPinACVA.value; }, false, "AC Input Power", SomeEnum.LicOptions.Basic);
            // Frequency comes from the float entry at sub-index 17 and carries the hertz unit.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "AC Input Frequency (Hz)", "Inverter Module", "", SomeEnum.Unit.hertz, delegate() { return OD_Live_Module_01_wACInFreq.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_Live_Module_01_wACInFreq.value; }, false, "AC Input Frequency", SomeEnum.LicOptions.Basic);
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "DC Input Voltage", "Inverter Module", "", SomeEnum.Unit.Volt, delegate() { return OD_Live_Module_01_wVinDC.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_Live_Module_01_wVinDC.value; }, false, "DC Input Voltage", SomeEnum.LicOptions.Basic);
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "DC Input Current", "Inverter Module", "", SomeEnum.Unit.Ampere, delegate() { return OD_Live_Module_01_wIinDC.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_Live_Module_01_wIinDC.value; }, false, "DC Input Current", SomeEnum.LicOptions.Basic);
            // Last data row, the 20th; the temperature entry is integer-typed and tagged
            // DegreeKelvin, and the row receives id start_id + 20.
            new ElementData(TableData, nodeT2S.minenorMonitoringGlobals.elementDataRecords, ++id, "Temperature", "Inverter Module", "", SomeEnum.Unit.DegreeKelvin, delegate() { return OD_Live_Module_01_wTemperature.value.ToString("F1", MinenorStaticVars.theNumberFormat); }, delegate() { return OD_Live_Module_01_wTemperature.value; }, false, "Temperature", SomeEnum.LicOptions.Basic);
        }

        /// <summary>
        /// Appends seven asset and specification rows to TableDescription, numbered start_id + 1 to
        /// start_id + 7; for example start_id 10 gives ids 11 to 17. Unlike the data rows these are
        /// not added to the node's record collection, and they pass null where a raw-value delegate
        /// could go.
        /// </summary>
        public void AddToDescriptionTable(List<ElementDescription> TableDescription, int start_id)
        {
            // Same pre-increment numbering as AddToDataTable, so each row's id is one more than
            // the last and the first is start_id + 1.
            int id = start_id;
            // Rows are grouped under "Asset Info" for identity data and "Specifications" for
            // nominal ratings; the display text comes from ToString at call time, without the F1
            // number format the data table uses.
            new ElementDescription(TableDescription, ++id, "Software Version", "Asset Info", "", delegate() { return OD_Live_Module_01_wSoftVersion.value.ToString(); }, null, "Software Revision", SomeEnum.LicOptions.Basic);
            new ElementDescription(TableDescription, ++id, "Serial Number", "Asset Info", "", delegate() { return OD_Live_Module_01_ISerialNumber.value.ToString(); }, null, "Serial Number", SomeEnum.LicOptions.Basic);
            new ElementDescription(TableDescription, ++id, "Nominal Output Power (W)", "Specifications", "", delegate() { return OD_Live_Module_01_wPoutNominalW.value.ToString(); }, null, "Nominal Output Power (W)", SomeEnum.LicOptions.Basic);
            new ElementDescription(TableDescription, ++id, "Nominal Output Power (VA)", "Specifications", "", delegate() { return OD_Live_Module_01_wPoutNominalVA.value.ToString(); }, null, "Nominal Output Power (VA)", SomeEnum.LicOptions.Basic);
            // Nominal AC and DC voltages and the nominal frequency are float entries, so their
            // text uses the default ToString formatting of that value rather than a fixed decimal
            // count.
            new ElementDescription(TableDescription, ++id, "Nominal AC Input Voltage", "Specifications", "", delegate() { return OD_Live_Module_01_wVinNominalAC.value.ToString(); }, null, "Nominal AC Input Voltage (V)", SomeEnum.LicOptions.Basic);
            new ElementDescription(TableDescription, ++id, "Nominal DC Input Voltage", "Specifications", "", delegate() { return OD_Live_Module_01_wVinNominalDC.value.ToString(); }, null, "Nominal DC Input Voltage (V)", SomeEnum.LicOptions.Basic);
            new ElementDescription(TableDescription, ++id, "Nominal AC Frequency", "Specifications", "", delegate() { return OD_Live_Module_01_wVinNominalFreqAC.value.ToString(); }, null, "Nominal AC Input Frequency (Hz)", SomeEnum.LicOptions.Basic);
        }
    }
}
