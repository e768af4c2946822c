/*
 * Connects one CANopen battery-monitor node to the monitoring framework. It binds the device's
 * object dictionary to ODEnt_Float and ODEnt_SEGMENTED entries and publishes them through the
 * description, data and config tables that the framework asks each node to fill. Callers can use
 * the static Node_IsOfMyType on an already discovered CanOpenNode before building this class. The
 * constructor then fixes the type to BCM2V and creates the 2V entry layout. myBCM_Type steers each
 * later branch in total_battery_current, RefreshSlow, AddToDataTable and AddToConfigTable, so the
 * 12V paths depend on InitExentsion_BCM12V having created the string 2 to 4 entries first. The
 * shunt value edited in the config table is kept in shunt1_config and handed to the base class
 * together with its dictionary entry on each slow refresh.
 */
using System;
using System.Collections.Generic;
using Minenor.LibEquipment;
using Minenor.LibElements;
using Minenor.LibCanOpen;
using System.Windows.Forms;

namespace Minenor.LibCanOpen
{
    /// <summary>
    /// One set of entry fields serves two layouts. Which fields hold objects depends on which Init
    /// method has run, and every field outside the active layout stays null. Code that reads a
    /// field must therefore be guarded by myBCM_Type, as total_battery_current and AddToDataTable
    /// are.
    /// </summary>
    public class Node_Extension_Alpha_BCM2V : CanOpenNode
    {
        public SensorsAndActuators mySensorsAndActuators;
        /// <summary>
        /// The layout selector that every override branches on. The constructor sets it to BCM2V.
        /// Because the field is public it can be changed later, but the BCM12V branches read the
        /// STR2 to STR4 entries, and those exist only after InitExentsion_BCM12V has run.
        /// </summary>
        public BCM_TYPE myBCM_Type;

        //----- OD elements-----//

        // Block String 1,2,3,4 (where applicable) Data
        public ODEnt_Float CO_STR1_VBUS;
        public ODEnt_Float CO_STR1_TEMPERATURE;
        /// <summary>
        /// Read by total_battery_current in both layouts. Under BCM2V it is the only current in the
        /// sum, so the property equals this entry's value whenever it is valid.
        /// </summary>
        public ODEnt_Float CO_STR1_Ibat;
        // Block String 2 Data
        public ODEnt_Float CO_STR2_VBUS;
        /// <summary>
        /// The string 2, 3 and 4 entries are created only by InitExentsion_BCM12V. Under the 2V
        /// layout built by the constructor they are null, which is why total_battery_current reads
        /// them only inside its BCM12V branch.
        /// </summary>
        public ODEnt_Float CO_STR2_TEMPERATURE;
        public ODEnt_Float CO_STR2_Ibat;
        // Block String 3 Data
        public ODEnt_Float CO_STR3_VBUS;
        public ODEnt_Float CO_STR3_TEMPERATURE;
        public ODEnt_Float CO_STR3_Ibat;
        // Block String 4 Data
        public ODEnt_Float CO_STR4_VBUS;
        public ODEnt_Float CO_STR4_TEMPERATURE;
        public ODEnt_Float CO_STR4_Ibat;
        // Block String 1 Cell Data
        public ODEnt_Float CO_STR1_Voltage_Cell_01; //Bank 1 cell1 voltage or battery voltage
        public ODEnt_Float CO_STR1_Voltage_Cell_02;
        public ODEnt_Float CO_STR1_Voltage_Cell_03;
        public ODEnt_Float CO_STR1_Voltage_Cell_04;

        /// <summary>
        /// Cells 5 to 24 are assigned only by InitExentsion_BCM2V, at subindices 0x05 to 0x18 of
        /// 0x6404. The 12V layout uses only cells 1 to 4 per string and never assigns these fields.
        /// </summary>
        public ODEnt_Float CO_STR1_Voltage_Cell_05;
        public ODEnt_Float CO_STR1_Voltage_Cell_06;
        public ODEnt_Float CO_STR1_Voltage_Cell_07;
        public ODEnt_Float CO_STR1_Voltage_Cell_08;

        public ODEnt_Float CO_STR1_Voltage_Cell_09;
        public ODEnt_Float CO_STR1_Voltage_Cell_10;
        public ODEnt_Float CO_STR1_Voltage_Cell_11;
        public ODEnt_Float CO_STR1_Voltage_Cell_12;

        public ODEnt_Float CO_STR1_Voltage_Cell_13;
        public ODEnt_Float CO_STR1_Voltage_Cell_14;
        public ODEnt_Float CO_STR1_Voltage_Cell_15;
        public ODEnt_Float CO_STR1_Voltage_Cell_16;

        public ODEnt_Float CO_STR1_Voltage_Cell_17;
        public ODEnt_Float CO_STR1_Voltage_Cell_18;
        public ODEnt_Float CO_STR1_Voltage_Cell_19;
        public ODEnt_Float CO_STR1_Voltage_Cell_20;

        public ODEnt_Float CO_STR1_Voltage_Cell_21;
        public ODEnt_Float CO_STR1_Voltage_Cell_22;
        public ODEnt_Float CO_STR1_Voltage_Cell_23;
        /// <summary>
        /// Cell 24 maps to subindex 0x18, directly below the string current at 0x19 in the 2V
        /// layout.
        /// </summary>
        public ODEnt_Float CO_STR1_Voltage_Cell_24;

        // Block String 2 Cell Data
        public ODEnt_Float CO_STR2_Voltage_Cell_01;
        public ODEnt_Float CO_STR2_Voltage_Cell_02;
        public ODEnt_Float CO_STR2_Voltage_Cell_03;
        public ODEnt_Float CO_STR2_Voltage_Cell_04;

        // Block String 3 Cell Data
        public ODEnt_Float CO_STR3_Voltage_Cell_01;
        public ODEnt_Float CO_STR3_Voltage_Cell_02;
        public ODEnt_Float CO_STR3_Voltage_Cell_03;
        public ODEnt_Float CO_STR3_Voltage_Cell_04;

        // Block String 4 Cell Data
        public ODEnt_Float CO_STR4_Voltage_Cell_01;
        public ODEnt_Float CO_STR4_Voltage_Cell_02;
        public ODEnt_Float CO_STR4_Voltage_Cell_03;
        public ODEnt_Float CO_STR4_Voltage_Cell_04;


        // Block String 1, 2, 3 , 4 Config
        public ODEnt_Float CO_CONFIG_SHUNT;

        // 2V BATTERY MONITOR OBJECT DICTIONARY ENTRIES
        //-----------------------------------------

        // 1008 : Manufacturer device name
        // 1009 : Manufacturer hardware version
        // 100A : Manufacturer software version

        public ODEnt_SEGMENTED OD_Manufacturer_Device_Name;
        /// <summary>
        /// These three identity strings are read back through GetEntryAsString in two places: by
        /// the description-table delegates, and by the HW_Info, SW_Info and ProductName overrides,
        /// which fall back to defaults on exceptions.
        /// </summary>
        public ODEnt_SEGMENTED OD_Manufacturer_Hardware_Version;
        public ODEnt_SEGMENTED OD_Manufacturer_Software_Version;

        /// <summary>
        /// In-memory shunt calibration value; it starts at 0 until written. The config-table setter
        /// parses user text into it by ref, and RefreshSlow passes it with CO_CONFIG_SHUNT to
        /// CheckAndUpdateIfNecessary. Nothing in this class reads the value back from
        /// CO_CONFIG_SHUNT into this field.
        /// </summary>
        public float shunt1_config;


        /// <summary>
        /// Passes false as the third base-constructor argument and sets the type fields before any
        /// entry exists. Only the 2V layout is built here; a 12V layout needs a separate call to
        /// InitExentsion_BCM12V and a change of myBCM_Type.
        /// </summary>
        public Node_Extension_Alpha_BCM2V(MinenorMonitoringGlobals _minenorMonitoringGlobals, uint aNodeID)
            : base(_minenorMonitoringGlobals, aNodeID, false)
        {
            myBCM_Type  = BCM_TYPE.BCM2V;
            myCanOpenNodeType = CanOpenNodeType.Extensions;
            NodeFullyCreated = true;

            // Creates the STR1 bus voltage, current and temperature entries, the 24 STR1 cells,
            // the shunt entry and the three identity strings. The STR2 to STR4 fields remain null
            // after this call.
            InitExentsion_BCM2V();
        }


        /// <summary>
        /// Static check on a node whose identity has already been read. Nodes flagged NodeIsNotLSS
        /// are rejected at once. All others match only when the vendor id and the product code held
        /// in theCAnOpenStdEntry both equal the Alpha_BCM entry of the LSS supported-device list.
        /// </summary>
        public static bool Node_IsOfMyType(CanOpenNode anode)
        {
            if (anode.NodeIsNotLSS)
                return false;
            // Both comparisons must hold. A node with the right vendor id but any other product
            // code returns false, and so does the reverse.
            return (anode.theCAnOpenStdEntry.OD_VendorId.value == Minenor.LibCanOpen.LSS_MASTER.lss_SupportedDevices.Alpha_BCM.vendor_id
                    && anode.theCAnOpenStdEntry.OD_ProductCode.value == Minenor.LibCanOpen.LSS_MASTER.lss_SupportedDevices.Alpha_BCM.product_id);
        }

    /// <summary>
    /// Puts all measurements under index 0x6404. Subindices 0x01 to 0x18 are cells 1 to 24 in
    /// order, 0x19 is current, 0x1A is temperature and 0x1B is bus voltage; the shunt sits
    /// separately at 0x2010 subindex 0x19. Calling the method again replaces every field with new
    /// entry objects.
    /// </summary>
    public void InitExentsion_BCM2V()
    {
        // RPDOS - Block String 1

        // 20 mV , -32000mV
        CO_STR1_TEMPERATURE = new ODEnt_Float(this, 0x6404, 0x1A, 2, 5000, SomeDelegates.FloatFromSINT16_DivBy10);
        // 30 mV , resolution = 0-65.535V
        CO_STR1_VBUS = new ODEnt_Float(this, 0x6404, 0x1B, 2, 2000, SomeDelegates.FloatDivideBy100FromUINT16);
        // 30 mV , 30020 mA
        CO_STR1_Ibat = new ODEnt_Float(this, 0x6404, 0x19, 2, 2000, SomeDelegates.FloatFromSINT16_DivBy10); //-30,020 to 30,020 mA
        // 20 mV , 0-20000 mV
        CO_STR1_Voltage_Cell_01 = new ODEnt_Float(this, 0X6404, 0X01, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_02 = new ODEnt_Float(this, 0X6404, 0X02, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_03 = new ODEnt_Float(this, 0X6404, 0X03, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_04 = new ODEnt_Float(this, 0X6404, 0X04, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_05 = new ODEnt_Float(this, 0X6404, 0X05, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_06 = new ODEnt_Float(this, 0X6404, 0X06, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_07 = new ODEnt_Float(this, 0X6404, 0X07, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_08 = new ODEnt_Float(this, 0X6404, 0X08, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_09 = new ODEnt_Float(this, 0X6404, 0X09, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        // The subindex equals the cell number written in hex. For example, cell 10 is 0x0A, cell
        // 16 is 0x10 and cell 24 is 0x18, which leaves 0x19 onward for the current, temperature
        // and bus voltage created above.
        CO_STR1_Voltage_Cell_10 = new ODEnt_Float(this, 0X6404, 0X0A, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_11 = new ODEnt_Float(this, 0X6404, 0X0B, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_12 = new ODEnt_Float(this, 0X6404, 0X0C, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_13 = new ODEnt_Float(this, 0X6404, 0X0D, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_14 = new ODEnt_Float(this, 0X6404, 0X0E, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_15 = new ODEnt_Float(this, 0X6404, 0X0F, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_16 = new ODEnt_Float(this, 0X6404, 0X10, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);       
        CO_STR1_Voltage_Cell_17 = new ODEnt_Float(this, 0X6404, 0X11, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_18 = new ODEnt_Float(this, 0X6404, 0X12, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_19 = new ODEnt_Float(this, 0X6404, 0X13, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_20 = new ODEnt_Float(this, 0X6404, 0X14, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);       
        CO_STR1_Voltage_Cell_21 = new ODEnt_Float(this, 0X6404, 0X15, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_22 = new ODEnt_Float(this, 0X6404, 0X16, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_23 = new ODEnt_Float(this, 0X6404, 0X17, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);
        CO_STR1_Voltage_Cell_24 = new ODEnt_Float(this, 0X6404, 0X18, 2, 20000, SomeDelegates.FloatDivideBy1000FromUINT16);

        // TPDOS - Block String 1,2,3,4 Config

        CO_CONFIG_SHUNT = new ODEnt_Float(this, 0X2010, 0x19, 4, 20000, SomeDelegates.FloatDivideBy100FromUINT16);

        //1008 : Manufacturer device name
        //1009 : Manufacturer hardware version
        //100A : Manufacturer software version

        OD_Manufacturer_Hardware_Version = new ODEnt_SEGMENTED(this, 0x1009, 0, 0, 3600000);
        // The identity entries are created only in this 2V init. InitExentsion_BCM12V does not
        // recreate them, so they stay in place if that method is called afterwards.
        OD_Manufacturer_Device_Name = new ODEnt_SEGMENTED(this, 0x1008, 0, 0, 3600000);
        OD_Manufacturer_Software_Version = new ODEnt_SEGMENTED(this, 0x100A, 0, 0, 3600000);
    }

    /// <summary>
    /// Packs four strings of four cells each, consecutively under 0x6404, in blocks of seven
    /// subindices: four cells, then bus voltage, current and temperature. String k starts at 1 +
    /// 7·(k−1), so string 3 begins at 0x0F and its temperature lands at 0x15. The method reassigns
    /// the STR1 fields made by the 2V init and leaves cells 5 to 24 and CO_CONFIG_SHUNT as they
    /// were. The constructor does not call it.
    /// </summary>
    public void InitExentsion_BCM12V()
    {
        // RPDOS - Block String 1

        CO_STR1_Voltage_Cell_01 = new ODEnt_Float(this, 0X6404, 0X01, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR1_Voltage_Cell_02 = new ODEnt_Float(this, 0X6404, 0X02, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR1_Voltage_Cell_03 = new ODEnt_Float(this, 0X6404, 0X03, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR1_Voltage_Cell_04 = new ODEnt_Float(this, 0X6404, 0X04, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR1_VBUS = new ODEnt_Float(this, 0x6404, 0x05, 2, 200, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR1_Ibat = new ODEnt_Float(this, 0x6404, 0x06, 2, 200, SomeDelegates.FloatFromSINT16_DivBy100); //-100,00 to 100,00 A
        CO_STR1_TEMPERATURE = new ODEnt_Float(this, 0x6404, 0x07, 2, 5000, SomeDelegates.FloatFromSINT16_DivBy100);

        // RPDOS - Block String 2

        CO_STR2_Voltage_Cell_01 = new ODEnt_Float(this, 0X6404, 0X08, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR2_Voltage_Cell_02 = new ODEnt_Float(this, 0X6404, 0X09, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR2_Voltage_Cell_03 = new ODEnt_Float(this, 0X6404, 0X0A, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        // String 2 ends its cells at 0x0B. Its bus voltage, current and temperature follow at 0x0C
        // to 0x0E, and string 3 then begins at 0x0F.
        CO_STR2_Voltage_Cell_04 = new ODEnt_Float(this, 0X6404, 0X0B, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR2_VBUS = new ODEnt_Float(this, 0x6404, 0x0C, 2, 2000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR2_Ibat = new ODEnt_Float(this, 0x6404, 0x0D, 2, 2000, SomeDelegates.FloatFromSINT16_DivBy100);
        CO_STR2_TEMPERATURE = new ODEnt_Float(this, 0x6404, 0x0E, 2, 5000, SomeDelegates.FloatFromSINT16_DivBy100);

        // RPDOS - Block String 3

        CO_STR3_Voltage_Cell_01 = new ODEnt_Float(this, 0X6404, 0X0F, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR3_Voltage_Cell_02 = new ODEnt_Float(this, 0X6404, 0X10, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR3_Voltage_Cell_03 = new ODEnt_Float(this, 0X6404, 0X11, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR3_Voltage_Cell_04 = new ODEnt_Float(this, 0X6404, 0X12, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR3_VBUS = new ODEnt_Float(this, 0x6404, 0x13, 2, 2000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR3_Ibat = new ODEnt_Float(this, 0x6404, 0x14, 2, 2000, SomeDelegates.FloatFromSINT16_DivBy100);
        CO_STR3_TEMPERATURE = new ODEnt_Float(this, 0x6404, 0x15, 2, 5000, SomeDelegates.FloatFromSINT16_DivBy100);

        // RPDOS - Block String 4

        CO_STR4_Voltage_Cell_01 = new ODEnt_Float(this, 0X6404, 0X16, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR4_Voltage_Cell_02 = new ODEnt_Float(this, 0X6404, 0X17, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR4_Voltage_Cell_03 = new ODEnt_Float(this, 0X6404, 0X18, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR4_Voltage_Cell_04 = new ODEnt_Float(this, 0X6404, 0X19, 2, 20000, SomeDelegates.FloatDivideBy100FromUINT16);
        // The same 0x6404 subindices carry different quantities in the two layouts. For example,
        // 0x1A is STR1 temperature under 2V but STR4 bus voltage here, and 0x19 is STR1 current
        // under 2V but STR4 cell 4 here. The layout built must therefore match the device.
        CO_STR4_VBUS = new ODEnt_Float(this, 0x6404, 0x1A, 2, 2000, SomeDelegates.FloatDivideBy100FromUINT16);
        CO_STR4_Ibat = new ODEnt_Float(this, 0x6404, 0x1B, 2, 2000, SomeDelegates.FloatFromSINT16_DivBy100);
        CO_STR4_TEMPERATURE = new ODEnt_Float(this, 0x6404, 0x1C, 2, 5000, SomeDelegates.FloatFromSINT16_DivBy100);
    }

    /// <summary>
    /// Sums the currents whose entries report valid and skips invalid ones instead of adding their
    /// value. Under BCM2V only string 1 is counted; any type other than BCM12V also counts only
    /// string 1. Example: with BCM12V and string currents 12.5, invalid, −2.0 and 3.0, the result
    /// is 13.5. With no valid entry it returns 0.
    /// </summary>
    public double total_battery_current
    {
        get
        {
            double totalCurrent = 0.0f;
            
            if (CO_STR1_Ibat.valid)
                totalCurrent += CO_STR1_Ibat.value;
            
            // The STR2 to STR4 fields are null under the 2V layout, so they are read only inside
            // this branch. Entering it requires InitExentsion_BCM12V to have run, or the first
            // valid check throws on a null reference.
            if (myBCM_Type == BCM_TYPE.BCM12V)
            {
                if (CO_STR2_Ibat.valid)
                    totalCurrent += CO_STR2_Ibat.value;
                if (CO_STR3_Ibat.valid)
                    totalCurrent += CO_STR3_Ibat.value;
                if (CO_STR4_Ibat.valid)
                    totalCurrent += CO_STR4_Ibat.value;
            }
            
            return totalCurrent;
        }
    }

    /// <summary>
    /// Does work only for BCM2V, where it pairs the in-memory shunt1_config with the
    /// CO_CONFIG_SHUNT entry for the base-class CheckAndUpdateIfNecessary. Under BCM12V nothing is
    /// done on the slow refresh.
    /// </summary>
    public override
        void RefreshSlow()
    {
        if (myBCM_Type == BCM_TYPE.BCM2V)
            CheckAndUpdateIfNecessary(shunt1_config, CO_CONFIG_SHUNT);
    }

    /// <summary>
    /// Registers four rows, with ids 1, 3, 4 and 21. Each value is supplied as a delegate rather
    /// than a fixed string, so it reflects the entry content at whatever time ElementDescription
    /// calls it. The three identity rows carry LicOptions.Asset; the node-id row carries
    /// LicOptions.Basic.
    /// </summary>
    public override
        void AddToDescriptionTable(List<ElementDescription> TableDescription)
    {
        new ElementDescription(TableDescription, 1, "Product Name", "Product Info", ""
            ,
                delegate()
                {
                    // This delegate has no try/catch, unlike the ProductName property further
                    // down. An exception from GetEntryAsString therefore reaches whoever invokes
                    // the delegate.
                    return OD_Manufacturer_Device_Name.GetEntryAsString();
                }
            , null, "The rectifier product name", Minenor.LibElements.SomeEnum.LicOptions.Asset);

        new ElementDescription(TableDescription, 3, "Hardware Revision", "Product Info", ""
            ,
                delegate()
                {
                    return OD_Manufacturer_Hardware_Version.GetEntryAsString();
                }
            , null, "The rectifier hardware revision. (With CAN capable Rectifiers)", Minenor.LibElements.SomeEnum.LicOptions.Asset);
        new ElementDescription(TableDescription, 4, "Software Reference", "Product Info", ""
            ,
                delegate()
                {
                    return OD_Manufacturer_Software_Version.GetEntryAsString();
                }
            , null,
                  "The rectifier software reference. This corresponds to the Daltalia 12NC (With CAN capable rectifiers)", Minenor.LibElements.SomeEnum.LicOptions.Asset);

        // The node-id row sits in its own "CAN Bus" category and reads myNodeId, which is held by
        // the base class.
        new ElementDescription(TableDescription, 21, "CAN Node Id", "CAN Bus", ""
            ,
            delegate()
            {
                return myNodeId.ToString();
            }
            , null, "The CAN Bus Node ID", Minenor.LibElements.SomeEnum.LicOptions.Basic);

    }

    /// <summary>
    /// Left empty, so this node adds no alarm rows to the table.
    /// </summary>
    public override void AddToAlarmTable(List<ElementAlarm> TableAlarm)
    {
    }
    /// <summary>
    /// Data row ids depend on the layout. Under BCM2V, ids 11, 12 and 13 are bus voltage, current
    /// and temperature, and cell n gets id 20 + n, so cell 1 is 21 and cell 24 is 44. Under BCM12V,
    /// string k uses 10k + 1 for bus voltage, 10k + 2 for current, 10k + 3 for temperature and 10k
    /// + 3 + c for cell c, so string 3 cell 2 is 35. Any other type adds no rows.
    /// </summary>
    public override
        void AddToDataTable(List<ElementData> TableData)
    {
        if (myBCM_Type == BCM_TYPE.BCM2V)
        {

            // Each row gets two delegates: one formats value as text with theNumberFormat, and one
            // returns the raw number for numeric use. Both read value directly each time they are
            // called.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 11, "String Bus Voltage", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_VBUS.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_VBUS.value); }, true
                ,
                "String Bus Voltage");

                // Current rows use the AMPERE unit and one decimal. The number shown is whatever
                // the FloatFromSINT16_DivBy10 delegate produced for this entry.
                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 12, "String Current", "String", "", Minenor.LibElements.SomeEnum.Unit.AMPERE
                    ,
                    delegate() { return (CO_STR1_Ibat.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                    ,
                    delegate() { return (CO_STR1_Ibat.value); }, true
                    ,
               "String Current");

                // Temperature rows are registered with Unit.NO_UNIT, so no unit symbol is attached
                // to them.
                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 13, "String Temperature", "String", "", Minenor.LibElements.SomeEnum.Unit.NO_UNIT
                ,
                delegate() { return (CO_STR1_TEMPERATURE.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
                delegate() { return (CO_STR1_TEMPERATURE.value); }, true
                ,
                "String Temperature");

                // In the 2V layout, cell rows are formatted with two decimals (F2), while bus,
                // current and temperature rows use one (F1). A cell value of 2.153 therefore
                // displays with two fractional digits rather than one.
                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 21, "String Cell 1", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_01.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_01.value); }, true
                ,
                "String Cell 1 voltage");


                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 22, "String Cell 2", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_02.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_02.value); }, true
                ,
                "String Cell 2 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 23, "String Cell 3", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_03.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_03.value); }, true
                ,
                "String Cell 3 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 24, "String Cell 4", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_04.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_04.value); }, true
                ,
                "String Cell 4 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 25, "String Cell 5", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_05.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_05.value); }, true
                ,
                "String Cell 5 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 26, "String Cell 6", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_06.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_06.value); }, true
                ,
                "String Cell 6 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 27, "String Cell 7", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_07.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_07.value); }, true
                ,
                "String Cell 7 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 28, "String Cell 8", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_08.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_08.value); }, true
                ,
                "String Cell 8 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 29, "String Cell 9", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_09.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_09.value); }, true
                ,
                "String Cell 9 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 30, "String Cell 10", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_10.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_10.value); }, true
                ,
                "String Cell 10 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 31, "String Cell 11", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_11.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_11.value); }, true
                ,
                "String Cell 11 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 32, "String Cell 12", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_12.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_12.value); }, true
                ,
                "String Cell 12 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 33, "String Cell 13", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_13.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_13.value); }, true
                ,
                "String Cell 13 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 34, "String Cell 14", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_14.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_14.value); }, true
                ,
                "String Cell 14 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 35, "String Cell 15", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_15.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_15.value); }, true
                ,
                "String Cell 15 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 36, "String Cell 16", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_16.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_16.value); }, true
                ,
                "String Cell 16 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 37, "String Cell 17", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_17.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_17.value); }, true
                ,
                "String Cell 17 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 38, "String Cell 18", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_18.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_18.value); }, true
                ,
                "String Cell 18 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 39, "String Cell 19", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_19.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_19.value); }, true
                ,
                "String Cell 19 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 40, "String Cell 20", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_20.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_20.value); }, true
                ,
                "String Cell 20 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 41, "String Cell 21", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_21.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_21.value); }, true
                ,
                "String Cell 21 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 42, "String Cell 22", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_22.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_22.value); }, true
                ,
                "String Cell 22 voltage");

                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 43, "String Cell 23", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_23.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_23.value); }, true
                ,
                "String Cell 23 voltage");

                // Cell 24 takes id 44, the last 2V row. Under 12V, id 44 is string 4 cell 1
                // instead, so anything keyed on row id must know which layout produced it.
                new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 44, "String Cell 24", "String", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_24.value).ToString("F2", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_24.value); }, true
                ,
                "String Cell 24 voltage");

        }else if (myBCM_Type == BCM_TYPE.BCM12V)
        {
            // In the 12V layout every row, including the cells, uses F1. The category carries the
            // string number, so rows group by "String 1" to "String 4".
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 11, "String 1 Bus Voltage", "String 1", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_VBUS.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_VBUS.value); }, true
                ,
                "String 1 Bus Voltage");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 12, "String 1 Current", "String 1", "", Minenor.LibElements.SomeEnum.Unit.AMPERE
                ,
                delegate() { return (CO_STR1_Ibat.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
                delegate() { return (CO_STR1_Ibat.value); }, true
                ,
                "String 1 Current");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 13, "String 1 Temperature", "String 1", "", Minenor.LibElements.SomeEnum.Unit.NO_UNIT
                ,
                delegate() { return (CO_STR1_TEMPERATURE.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
                delegate() { return (CO_STR1_TEMPERATURE.value); }, true
                ,
                "String 1 Temperature");

            // String 1 cells occupy ids 14 to 17, directly after temperature at 13, following the
            // 10k + 3 + c rule.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 14, "String 1 Cell 1", "String 1", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_01.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_01.value); }, true
                ,
                "String 1 Cell 1 voltage");


            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 15, "String 1 Cell 2", "String 1", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_02.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_02.value); }, true
                ,
                "String 1 Cell 2 voltage");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 16, "String 1 Cell 3", "String 1", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_03.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_03.value); }, true
                ,
                "String 1 Cell 3 voltage");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 17, "String 1 Cell 4", "String 1", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR1_Voltage_Cell_04.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR1_Voltage_Cell_04.value); }, true
                ,
                "String 1 Cell 4 voltage");

            //STRING 2

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 21, "String 2 Bus Voltage", "String 2", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR2_VBUS.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR2_VBUS.value); }, true
                ,
                "String 2 Bus Voltage");

            // From here on the delegates dereference the STR2 to STR4 entries. Those exist only
            // after InitExentsion_BCM12V, so building this branch on a 2V-initialised node leaves
            // delegates that throw when called.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 22, "String 2 Current", "String 2", "", Minenor.LibElements.SomeEnum.Unit.AMPERE
                ,
                delegate() { return (CO_STR2_Ibat.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
                delegate() { return (CO_STR2_Ibat.value); }, true
                ,
                "String 2 Current");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 23, "String 2 Temperature", "String 2", "", Minenor.LibElements.SomeEnum.Unit.NO_UNIT
                ,
                delegate() { return (CO_STR2_TEMPERATURE.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
                delegate() { return (CO_STR2_TEMPERATURE.value); }, true
                ,
                "String 2 Temperature");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 24, "String 2 Cell 1", "String 2", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR2_Voltage_Cell_01.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR2_Voltage_Cell_01.value); }, true
                ,
                "String 2 Cell 1 voltage");


            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 25, "String 2 Cell 2", "String 2", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR2_Voltage_Cell_02.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR2_Voltage_Cell_02.value); }, true
                ,
                "String 2 Cell 2 voltage");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 26, "String 2 Cell 3", "String 2", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR2_Voltage_Cell_03.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR2_Voltage_Cell_03.value); }, true
                ,
                "String 2 Cell 3 voltage");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 27, "String 2 Cell 4", "String 2", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR2_Voltage_Cell_04.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR2_Voltage_Cell_04.value); }, true
                ,
                "String 2 Cell 4 voltage");

            //STRING 3

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 31, "String 3 Bus Voltage", "String 3", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR3_VBUS.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR3_VBUS.value); }, true
                ,
                "String 3 Bus Voltage");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 32, "String 3 Current", "String 3", "", Minenor.LibElements.SomeEnum.Unit.AMPERE
                ,
                delegate() { return (CO_STR3_Ibat.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
                delegate() { return (CO_STR3_Ibat.value); }, true
                ,
                "String 3 Current");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 33, "String 3 Temperature", "String 3", "", Minenor.LibElements.SomeEnum.Unit.NO_UNIT
                ,
                delegate() { return (CO_STR3_TEMPERATURE.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
                delegate() { return (CO_STR3_TEMPERATURE.value); }, true
                ,
                "String 3 Temperature");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 34, "String 3 Cell 1", "String 3", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR3_Voltage_Cell_01.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR3_Voltage_Cell_01.value); }, true
                ,
                "String 3 Cell 1 voltage");


            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 35, "String 3 Cell 2", "String 3", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR3_Voltage_Cell_02.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR3_Voltage_Cell_02.value); }, true
                ,
                "String 3 Cell 2 voltage");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 36, "String 3 Cell 3", "String 3", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR3_Voltage_Cell_03.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR3_Voltage_Cell_03.value); }, true
                ,
                "String 3 Cell 3 voltage");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 37, "String 3 Cell 4", "String 3", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR3_Voltage_Cell_04.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR3_Voltage_Cell_04.value); }, true
                ,
                "String 3 Cell 4 voltage");

            //STRING 4

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 41, "String 4 Bus Voltage", "String 4", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR4_VBUS.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR4_VBUS.value); }, true
                ,
                "String 4 Bus Voltage");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 42, "String 4 Current", "String 4", "", Minenor.LibElements.SomeEnum.Unit.AMPERE
                ,
                delegate() { return (CO_STR4_Ibat.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
                delegate() { return (CO_STR4_Ibat.value); }, true
                ,
                "String 4 Current");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 43, "String 4 Temperature", "String 4", "", Minenor.LibElements.SomeEnum.Unit.NO_UNIT
                ,
                delegate() { return (CO_STR4_TEMPERATURE.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
                delegate() { return (CO_STR4_TEMPERATURE.value); }, true
                ,
                "String 4 Temperature");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 44, "String 4 Cell 1", "String 4", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR4_Voltage_Cell_01.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR4_Voltage_Cell_01.value); }, true
                ,
                "String 4 Cell 1 voltage");


            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 45, "String 4 Cell 2", "String 4", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR4_Voltage_Cell_02.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR4_Voltage_Cell_02.value); }, true
                ,
                "String 4 Cell 2 voltage");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 46, "String 4 Cell 3", "String 4", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR4_Voltage_Cell_03.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR4_Voltage_Cell_03.value); }, true
                ,
                "String 4 Cell 3 voltage");

            // String 4 cell 4 gets id 47, the highest id in either layout.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 47, "String 4 Cell 4", "String 4", "", Minenor.LibElements.SomeEnum.Unit.VOLT
                ,
                delegate() { return (CO_STR4_Voltage_Cell_04.value).ToString("F1", MinenorStaticVars.theNumberFormat); }
                ,
            delegate() { return (CO_STR4_Voltage_Cell_04.value); }, true
                ,
                "String 4 Cell 4 voltage");
        }


    }
    /// <summary>
    /// Only BCM2V gets a config row; the if statement guards just the single ElementConfig that
    /// follows. The getter shows shunt1_config with two decimals. The setter passes the text to
    /// TryParseAndWriteFloat, which receives shunt1_config by ref, and then returns OK whatever the
    /// parse outcome. RefreshSlow later picks up the stored value.
    /// </summary>
    public override void AddToConfigTable(List<ElementConfig> TableConfig)
    {
         if (myBCM_Type == BCM_TYPE.BCM2V)
        new ElementConfig(TableConfig, 1, "String Shunt Calibration", "Shunt", "", Minenor.LibElements.SomeEnum.Unit.AMPERE
            ,
            delegate() { return (shunt1_config).ToString("F2", MinenorStaticVars.theNumberFormat); }
            ,
            delegate(string value) { Minenor.LibElements.SomeFunctions.TryParseAndWriteFloat(value, ref shunt1_config, false, 0f, 100000f); return Minenor.LibElements.SomeEnum.SetValueCode.OK; }
            ,
            "Shunt max", Minenor.LibElements.SomeFunctions.Range(0, 10000, shunt1_config));
    }
    /// <summary>
    /// Left empty, so this node exposes no control rows.
    /// </summary>
    public override
    void AddToControlTable(List<ElementControl> TableControl)
    {
    }

    /// <summary>
    /// Returns the hardware version text. Any exception thrown by GetEntryAsString is caught, and
    /// HW_Info_Default from the base class is returned instead.
    /// </summary>
    public override string HW_Info
    {
        get
        {
            try
            {
                return (OD_Manufacturer_Hardware_Version.GetEntryAsString());
            }
            catch
            {
                return (HW_Info_Default);
            }
        }
    }
    /// <summary>
    /// Same pattern for the software version: a failure inside GetEntryAsString yields
    /// SW_Info_Default rather than an exception.
    /// </summary>
    public override string SW_Info
    {
        get
        {
            try
            {
                return (OD_Manufacturer_Software_Version.GetEntryAsString());
            }
            catch
            {
                return (SW_Info_Default);
            }
        }
    }
    /// <summary>
    /// Returns the device-name entry as the product name. On any exception it falls back to
    /// ProductName_Default, which the description-table delegate for the same entry does not do.
    /// </summary>
    public override string ProductName
    {
        get
        {
            try
            {
                return (OD_Manufacturer_Device_Name.GetEntryAsString());
            }
            catch
            {
                return (ProductName_Default);
            }
        }
    }

}
}
