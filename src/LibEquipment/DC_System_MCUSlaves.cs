/*
 * Builds and prunes the per-slave rows that each MCU slave contributes to three shared tables:
 * data, description and config. Slave number numMCU starts at 2 and maps to myNodesMCUSlave[numMCU
 * - 2], so valid numbers run from 2 to myNodesMCUSlave.Count + 1. Each slave owns a block of 100
 * ids: (3 + numMCU) * 100 in the data and description tables and (13 + numMCU) * 100 in the config
 * table. The Add methods fill one slave's block with rows whose delegates read, or for config also
 * write, that slave's live values. The Remove methods drop every row from the first block after
 * the last slave up to id 2000, so blocks for slaves that no longer exist disappear.
 */
using System;
using System.Collections.Generic;


namespace Minenor.LibEquipment
{
    public partial class DC_System
    {
        /// <summary>
        /// Removes data rows left from slave blocks beyond the current slave count. Example: with 2
        /// slaves (MCU2 and MCU3 at 500 and 600) the threshold is (5 + 2) * 100 = 700, so ids 700
        /// through 2000 inclusive are removed and ids below 700 are kept.
        /// </summary>
        public void MCUSlaveRemoveUnusedDataTable()
        {
            // The 5 is 3 plus the first slave number 2, so this is the start of the block one past
            // the last slave; it must match the base used in AddMCUSlave_DataTable.
            var numDefaultElement = (5 + myNodesMCUSlave.Count) * 100;
            var tempRemovePositionIndex = new List<int>();

            // Positions are collected first because removing inside this loop would shift the
            // later indices.
            for (var i = 0; i < TableData.Count; i++)
            {
                if (TableData[i].id>= numDefaultElement && TableData[i].id<=2000)
                {
                    tempRemovePositionIndex.Add(i);
                }
            }

            // Removing from the highest index down keeps the remaining collected positions valid.
            // Removing from the lowest first would shift later rows down and delete the wrong
            // ones.
            for (var i = tempRemovePositionIndex.Count-1; i>=0; i--)
            {
                TableData.RemoveAt(tempRemovePositionIndex[i]);
            }
        }

        /// <summary>
        /// Same pruning as MCUSlaveRemoveUnusedDataTable, applied to the description table. It uses
        /// the same threshold because descriptions share the (3 + numMCU) * 100 id base.
        /// </summary>
        public void MCUSlaveRemoveUnusedDescriptionTable()
        {
            var numDefaultElement = (5 + myNodesMCUSlave.Count) * 100;
            var tempRemovePositionIndex = new List<int>();

            for (var i = 0; i < TableDescription.Count; i++)
            {
                if (TableDescription[i].id >= numDefaultElement && TableDescription[i].id <= 2000)
                {
                    tempRemovePositionIndex.Add(i);
                }
            }

            for (var i = tempRemovePositionIndex.Count - 1; i >= 0; i--)
            {
                TableDescription.RemoveAt(tempRemovePositionIndex[i]);
            }
        }

        /// <summary>
        /// Prunes the config table. Config blocks start at (13 + numMCU) * 100, so the threshold is
        /// (13 + 2 + Count) * 100. Example: with 2 slaves, MCU3 uses 1600 and ids 1700 to 2000 are
        /// removed.
        /// </summary>
        public void MCUSlaveRemoveUnusedConfigTable()
        {
            var numDefaultElement = (15 + myNodesMCUSlave.Count) * 100;
            var tempRemovePositionIndex = new List<int>();

            for (var i = 0; i < TableConfig.Count; i++)
            {
                if (TableConfig[i].id >= numDefaultElement && TableConfig[i].id <= 2000)
                {
                    tempRemovePositionIndex.Add(i);
                }
            }

            for (var i = tempRemovePositionIndex.Count - 1; i >= 0; i--)
            {
                TableConfig.RemoveAt(tempRemovePositionIndex[i]);
            }
        }

        /// <summary>
        /// Adds five config rows for one slave: dry alarms 1 to 4 at begin + 1 to begin + 4, and
        /// the driver-off condition at begin + 8. Numbers outside 2 to Count + 1 return without
        /// adding anything. Example: numMCU 3 gives begin 1600 and ids 1601 to 1604 and 1608.
        /// </summary>
        public void AddMCUSlave_ConfigTable(int numMCU)
        {
            // Without this guard, numMCU - 2 would be out of range for the list index below.
            if (numMCU - 2 >= myNodesMCUSlave.Count || numMCU < 2)
                return;
            var begin = (13 + numMCU) * 100;
            // Each delegate captures this slave object, so reads and writes go to the slave's
            // values at the time they are called, not at the time the row is built.
            var theSlave = myNodesMCUSlave[numMCU - 2];

            // The created element is not stored here. It is handed TableConfig and its id so it
            // can be placed in that table.
            new Minenor.LibElements.ElementConfig(
                TableConfig, begin + 1,
                "Dry Alarm 1 Boolean Condition", "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.None,
                delegate {return  String.Format("{0:F0}", theSlave.dryOut1.Value);},
                delegate(string newValue)
                {
                    // Convert.ToUInt32 throws on text that is not an unsigned integer, such as
                    // "abc" or "-1", so a bad entry fails before any write. A valid value is
                    // reformatted as plain digits ("F0" on an integer adds no decimals). The
                    // result of WriteValueToSDO is returned to the caller of the setter.
                    return theSlave.dryOut1.WriteValueToSDO(String.Format("{0:F0}", Convert.ToUInt32(newValue)));
                }
                );

            new Minenor.LibElements.ElementConfig(
                TableConfig, begin + 2,
                "Dry Alarm 2 Boolean Condition", "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.None,
                delegate { return String.Format("{0:F0}", theSlave.dryOut2.Value); },
                delegate(string newValue)
                {
                    return theSlave.dryOut2.WriteValueToSDO(String.Format("{0:F0}", Convert.ToUInt32(newValue)));
                }
                );

            new Minenor.LibElements.ElementConfig(
                TableConfig, begin + 3,
                "Dry Alarm 3 Boolean Condition", "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.None,
                delegate { return String.Format("{0:F0}", theSlave.dryOut3.Value); },
                delegate(string newValue)
                {
                    return theSlave.dryOut3.WriteValueToSDO(String.Format("{0:F0}", Convert.ToUInt32(newValue)));
                }
                );

            new Minenor.LibElements.ElementConfig(
                TableConfig, begin + 4,
                "Dry Alarm 4 Boolean Condition", "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.None,
                delegate { return String.Format("{0:F0}", theSlave.dryOut4.Value); },
                delegate(string newValue)
                {
                    return theSlave.dryOut4.WriteValueToSDO(String.Format("{0:F0}", Convert.ToUInt32(newValue)));
                }
                );

            // Id begin + 8 skips 5 to 7, which stay free in this block.
            new Minenor.LibElements.ElementConfig(
                TableConfig, begin + 8,
                "LVD_PLD Driver Off Boolean Condition", "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.None,
                delegate { return String.Format("{0:F0}", theSlave.driverOff.Value); },
                delegate(string newValue)
                {
                    return theSlave.driverOff.WriteValueToSDO(String.Format("{0:F0}", Convert.ToUInt32(newValue)));
                }
                );

            // Runs after all five rows exist. The range begin + 1 to begin + 10 covers every id
            // added above, including begin + 8.
            LoadMyConfigFromXMLFileWithRange(begin + 1, begin + 10);
        }

        /// <summary>
        /// Adds one slave's live readings to the data table. Digital inputs are placed at begin + 1
        /// to begin + 8, voltages at +21 to +24, temperatures at +31 and +32, and the shunt at +41.
        /// Example: numMCU 2 gives begin 500, so Digital Input 1 is id 501 and the shunt is 541.
        /// </summary>
        public void AddMCUSlave_DataTable(int numMCU)
        {
#pragma warning disable 219
            Minenor.LibElements.ElementData.MyGetStringDelegate readDigitalInput5_str = null;
            Minenor.LibElements.ElementData.MyGetObjectDelegate readDigitalInput5_object = null;
            Minenor.LibElements.ElementData.MyGetStringDelegate readDigitalInput6_str = null;
            Minenor.LibElements.ElementData.MyGetObjectDelegate readDigitalInput6_object = null;
            Minenor.LibElements.ElementData.MyGetStringDelegate readDigitalInput7_str = null;
            Minenor.LibElements.ElementData.MyGetObjectDelegate readDigitalInput7_object = null;
            Minenor.LibElements.ElementData.MyGetStringDelegate readDigitalInput8_str = null;
            Minenor.LibElements.ElementData.MyGetObjectDelegate readDigitalInput8_object = null;
#pragma warning restore 219

            // Same range guard as the config method. It comes after the delegate locals so an
            // early return still leaves them declared.
            if (numMCU - 2 >= myNodesMCUSlave.Count || numMCU < 2)
                return;

            // This base must agree with the (5 + Count) * 100 threshold in
            // MCUSlaveRemoveUnusedDataTable.
            var begin = (3 + numMCU) * 100;
            var theSlave = myNodesMCUSlave[numMCU - 2];

            // Each row gets two getters: one returns display text and the other returns the raw
            // object. Input n reads ReadOutput(n - 1), because the index starts at zero.
            new Minenor.LibElements.ElementData(TableData, elementDataRecords,
                begin + 1, "MCU" + numMCU.ToString() + " Digital Input 1",
                "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.None,
                delegate { return theSlave.ReadOutput(0).ToString(); },
                delegate { return theSlave.ReadOutput(0); }
                ); // readDigitalInput1

            new Minenor.LibElements.ElementData(TableData, elementDataRecords,
                begin + 2, "MCU" + numMCU.ToString() + " Digital Input 2",
                "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.None,
                delegate { return theSlave.ReadOutput(1).ToString(); },
                delegate { return theSlave.ReadOutput(1); }
                ); // readDigitalInput2

            new Minenor.LibElements.ElementData(TableData, elementDataRecords,
                begin + 3, "MCU" + numMCU.ToString() + " Digital Input 3",
                "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.None,
                delegate { return theSlave.ReadOutput(2).ToString(); },
                delegate { return theSlave.ReadOutput(2); }
                ); // readDigitalInput3

            new Minenor.LibElements.ElementData(TableData, elementDataRecords,
                begin + 4, "MCU" + numMCU.ToString() + " Digital Input 4",
                "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.None,
                delegate { return theSlave.ReadOutput(3).ToString(); },
                delegate { return theSlave.ReadOutput(3); }
                ); // readDigitalInput4

            // Inputs 5 to 8 are added only when the master matches one of these five product
            // types. For any other master, ids begin + 5 to begin + 8 are never created.
            if (MCUMasterType(Minenor.LibModels.DaltaliaProducts.MCU_30110.Software12NC) ||
                MCUMasterType(Minenor.LibModels.DaltaliaProducts.MCU_3096.Software12NC) ||
                MCUMasterType(Minenor.LibModels.DaltaliaProducts.MCU_30125.Software12NC) ||
                MCUMasterType(Minenor.LibModels.DaltaliaProducts.MCU_0024.Software12NC) ||
                MCUMasterType(Minenor.LibModels.DaltaliaProducts.MCU_3048M6.Software12NC))
            {
                new Minenor.LibElements.ElementData(TableData, elementDataRecords,
                    begin + 5, "MCU" + numMCU.ToString() + " Digital Input 5",
                    "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.None,
                    readDigitalInput5_str = delegate { return theSlave.ReadOutput(4).ToString(); },
                    readDigitalInput5_object = delegate { return theSlave.ReadOutput(4); }
                    ); // readDigitalInput5

                new Minenor.LibElements.ElementData(TableData, elementDataRecords,
                    begin + 6, "MCU" + numMCU.ToString() + " Digital Input 6",
                    "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.None,
                    readDigitalInput6_str = delegate { return theSlave.ReadOutput(5).ToString(); },
                    readDigitalInput6_object = delegate { return theSlave.ReadOutput(5); }
                    ); // readDigitalInput6

                new Minenor.LibElements.ElementData(TableData, elementDataRecords,
                    begin + 7, "MCU" + numMCU.ToString() + " Digital Input 7",
                    "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.None,
                    readDigitalInput7_str = delegate { return theSlave.ReadOutput(6).ToString(); },
                    readDigitalInput7_object = delegate { return theSlave.ReadOutput(6); }
                    ); // readDigitalInput7

                new Minenor.LibElements.ElementData(TableData, elementDataRecords,
                    begin + 8, "MCU" + numMCU.ToString() + " Digital Input 8",
                    "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.None,
                    readDigitalInput8_str = delegate { return theSlave.ReadOutput(7).ToString(); },
                    readDigitalInput8_object = delegate { return theSlave.ReadOutput(7); }
                    ); // readDigitalInput8
            }

            // Voltages are shown with "F0", rounded to whole units, while the raw getter returns
            // the unrounded value.
            new Minenor.LibElements.ElementData(TableData, elementDataRecords,
                begin + 21, "MCU" + numMCU.ToString() + " Voltage Sense",
                "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.Volt,
                delegate { return theSlave.PrimarySourceVoltage.Value.ToString("F0"); },
                delegate { return theSlave.PrimarySourceVoltage.Value; }
                ); // readVoltageSense

            new Minenor.LibElements.ElementData(TableData, elementDataRecords,
                begin + 22, "MCU" + numMCU.ToString() + " Voltage Sense 1",
                "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.Volt,
                delegate { return theSlave.Source1SourceVoltage.Value.ToString("F0"); },
                delegate { return theSlave.Source1SourceVoltage.Value; }
                ); // readVoltageSense

            new Minenor.LibElements.ElementData(TableData, elementDataRecords,
                begin + 23, "MCU" + numMCU.ToString() + " Voltage Sense 2",
                "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.Volt,
                delegate { return theSlave.Source2SourceVoltage.Value.ToString("F0"); },
                delegate { return theSlave.Source2SourceVoltage.Value; }
                ); // readVoltageSense

            new Minenor.LibElements.ElementData(TableData, elementDataRecords,
                begin + 24, "MCU" + numMCU.ToString() + " Voltage Sense 3",
                "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.Volt,
                delegate { return theSlave.DistributionSourceVoltage.Value.ToString("F0"); },
                delegate { return theSlave.DistributionSourceVoltage.Value; }
                ); // readVoltageSense

            // Temperatures use "F1", one decimal place, in the display string.
            new Minenor.LibElements.ElementData(TableData, elementDataRecords,
                begin + 31, "MCU" + numMCU.ToString() + " Temperature 1",
                "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.Degree,
                delegate { return theSlave.Temperature1.Value.ToString("F1"); },
                delegate { return theSlave.Temperature1.Value; }
                ); // readTemperature

            new Minenor.LibElements.ElementData(TableData, elementDataRecords,
                begin + 32, "MCU" + numMCU.ToString() + " Temperature 2",
                "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.Degree,
                delegate { return theSlave.Temperature2.Value.ToString("F1"); },
                delegate { return theSlave.Temperature2.Value; }
                ); // readTemperature

            // The shunt reading comes from AutoMeanValueAndResistance, is labelled in millivolts,
            // and is shown with one decimal place.
            new Minenor.LibElements.ElementData(TableData, elementDataRecords,
                begin + 41, "MCU" + numMCU.ToString() + " Shunt Voltage",
                "MCU" + numMCU.ToString(), "", Minenor.LibElements.SomeEnum.Unit.mVolt,
                delegate { return theSlave.AutoMeanValueAndResistance.Value.ToString("F1"); },
                delegate { return theSlave.AutoMeanValueAndResistance.Value; }
                ); // readShunt
        }

        /// <summary>
        /// Adds seven identification rows for one slave to the description table, using the same id
        /// base as the data table. Offset begin + 5 is skipped. Example: numMCU 4 gives begin 700,
        /// so Product Name is 701 and Manufacturing Date is 708.
        /// </summary>
        public void AddMCUSlave_DescriptionTable(int numMCU)
        {
            if (numMCU - 2 >= myNodesMCUSlave.Count || numMCU < 2)
                return;
            var begin = (3 + numMCU) * 100;
            var theSlave = myNodesMCUSlave[numMCU - 2];

            // ProductName is read directly, while the other rows read a .Value member of the slave
            // property.
            new Minenor.LibElements.ElementDescription(
                TableDescription, begin + 1,
                "MCU" + numMCU.ToString() + " Product Name", "MCU" + numMCU.ToString(), "",
                delegate {return theSlave.ProductName;});

            new Minenor.LibElements.ElementDescription(
                TableDescription, begin + 2,
                "MCU" + numMCU.ToString() + " Hardware Reference", "MCU" + numMCU.ToString(), "",
                delegate { return theSlave.HardwareReference.Value; });

            new Minenor.LibElements.ElementDescription(
                TableDescription, begin + 3,
                "MCU" + numMCU.ToString() + " Hardware Revision", "MCU" + numMCU.ToString(), "",
                delegate { return theSlave.HardwareRevision.Value; });

            new Minenor.LibElements.ElementDescription(
                TableDescription, begin + 4,
                "MCU" + numMCU.ToString() + " Software Reference", "MCU" + numMCU.ToString(), "",
                delegate { return theSlave.SoftwareReference.Value; });

            new Minenor.LibElements.ElementDescription(
                TableDescription, begin + 6,
                "MCU" + numMCU.ToString() + " Serial Number", "MCU" + numMCU.ToString(), "",
                delegate { return theSlave.SerialNumber.Value; });

            new Minenor.LibElements.ElementDescription(
                TableDescription, begin + 7,
                "MCU" + numMCU.ToString() + " Manufacturing ID", "MCU" + numMCU.ToString(), "",
                delegate { return theSlave.ManufacturerInformation.Value; });

            new Minenor.LibElements.ElementDescription(
                TableDescription, begin + 8,
                "MCU" + numMCU.ToString() + " Manufacturing Date", "MCU" + numMCU.ToString(), "",
                delegate { return theSlave.ProductionDate.Value; });

            // Sorting follows the adds, so the new rows are ordered among the rows already in the
            // table. The data and config methods do not sort.
            SortTableDescription();
        }
    }
}
