/*
 * Runs the master side of CANopen LSS: it finds slaves that have no node ID, narrows each one down
 * to a single vendor/product/revision/serial identity, and gives it a node ID, reusing IDs from a
 * saved device list where the identity matches. Each request goes to the CAN driver's priority
 * send queue, and its sent callback arms Wait_TimeOut. ProcessLSSMessage counts replies from the
 * slave identifier into the ACK_* counters. A caller polling CheckTimeOut then runs
 * ProcessTimeout, which reads those counters, picks the next request and advances lls_State.
 * StartInventory or StartNewInventory must run first to put the machine in its reset state. Saved
 * configurations pass in and out as ';'-joined strings of device entries.
 */
using Minenor.LibCan;
using Minenor.LibTime;
using System;
using System.Collections.Generic;

namespace Minenor.LibCanOpen
{
    public class LSS_MASTER
    {

        //const
        public const UInt32 SLSS_ADRESS = 2020;
        /// <summary>
        /// CAN identifier put on every request this class builds. ProcessLSSMessage accepts replies
        /// only on SLSS_ADRESS.
        /// </summary>
        public const UInt32 MLSS_ADRESS = 2021;
        const byte SDELAY_OFF = 0;
        const byte SDELAY_FIRST = 1;
        const byte SDELAY_SECOND = 2;
        /// <summary>
        /// Values for byte 1 of a global switch-mode request, built by switch_mode_global.
        /// </summary>
        const byte LSS_WAITING_MODE = 0;
        const byte LSS_CONFIGURATION_MODE = 1;
        /// <summary>
        /// Command specifiers written to byte 0 of each outgoing request. ProcessLSSMessage matches
        /// the reply specifiers against byte 0 of incoming frames.
        /// </summary>
        const byte LSS_SM_GLOBAL = 0x04;
        const byte LSS_SM_SELECTIVE_VENDOR = 0x40;
        const byte LSS_SM_SELECTIVE_PRODUCT = 0x41;
        const byte LSS_SM_SELECTIVE_REVISION = 0x42;
        const byte LSS_SM_SELECTIVE_SERIAL = 0x43;
        const byte LSS_SM_SELECTIVE_RESP = 0x44;
        const byte LSS_CONF_NODE_ID = 0x11;
        const byte LSS_CONF_BIT_TIMING = 0x13;
        const byte LSS_CONF_ACT_BIT_TIMING = 0x15;
        const byte LSS_CONF_STORE = 0x17;
        const byte LSS_INQ_VENDOR_ID = 0x5A;
        const byte LSS_INQ_PRODUCT_CODE = 0x5B;
        const byte LSS_INQ_REV_NUMBER = 0x5C;
        const byte LSS_INQ_SERIAL_NUMBER = 0x5D;
        const byte LSS_INQ_NODE_ID = 0x5E;
        const byte LSS_IDENT_REMOTE_VENDOR = 0x46;
        const byte LSS_IDENT_REMOTE_PRODUCT = 0x47;
        const byte LSS_IDENT_REMOTE_REV_LOW = 0x48;
        const byte LSS_IDENT_REMOTE_REV_HIGH = 0x49;
        const byte LSS_IDENT_REMOTE_SERIAL_LOW = 0x4A;
        const byte LSS_IDENT_REMOTE_SERIAL_HIGH = 0x4B;
        const byte LSS_IDENT_REMOTE_NON_CONF = 0x4C;
        const byte LSS_IDENT_SLAVE = 0x4F;
        const byte LSS_IDENT_NON_CONF_SLAVE = 0x50;
        const byte LSS_IDENT_FASTSCAN = 0x51;
        const byte LSS_FS_RESET = 0x00;
        const byte LSS_FS_PROCESSING = 0x01;
        const byte LSS_FS_CONFIRMATION = 0x02;

        #region variables
        /// <summary>
        /// Static, so every LSS_MASTER instance shares the same supported-device entries. Its list
        /// is walked in order by ConfigureForNextDeviceSearch, one device type at a time.
        /// </summary>
        public static LSS_SupportedDevices lss_SupportedDevices = new LSS_SupportedDevices();
        /// <summary>
        /// Devices known in the current inventory, keyed by the node ID they were given.
        /// GetLSSNodeId treats every key as taken, and really_configured marks entries that were
        /// reached in this pass.
        /// </summary>
        public Dictionary<byte, lss_device_info> dicoLssDevices;
        /// <summary>
        /// Persisted device list. StartInventory rebuilds dicoLssDevices from it, so these IDs are
        /// handed back to the same identities on the next inventory.
        /// </summary>
        public List<lss_device_info> listOfSavedLssDevices;
        /// <summary>
        /// Reply window for the current step. The 500-tick start value is 50 microseconds, and the
        /// sent callbacks replace it. While it is null, CheckTimeOut never fires, so the machine
        /// waits until a request has actually been sent.
        /// </summary>
        public WaitForTicks Wait_TimeOut = new WaitForTicks(new TimeSpan(500));

        public CANOpen cANOpen;

        //variable de synchro
        public LLS_State lls_State;

        //other variables
        MinenorMonitoringGlobals minenorMonitoringGlobals;
        /// <summary>
        /// Default reply window, in milliseconds, armed after most single LSS requests have been
        /// sent.
        /// </summary>
        uint timeOutLimit_ms = 20;

        //used to sequencaly cofigure all supported slaves
        LSS_SupportedDevice LSS_ActualDevice;

        //dicho variables
        uint dicho_serial_min;
        /// <summary>
        /// Inclusive bisection windows for the serial number (full 32-bit range) and the revision
        /// number (0–255). Each *_previous_max keeps the upper bound from before the last ACK
        /// halved it, so that a later NAK can move into the upper half of that older window.
        /// </summary>
        uint dicho_serial_max = 0xFFFFFFFF;
        uint dicho_serial_previous_max = 0xFFFFFFFF;
        uint dicho_revision_number_min;
        uint dicho_revision_number_max = 255;
        uint dicho_revision_number_previous_max = 255;


        public bool HasInitiatedLSS;
        public bool first_try_to_find_device = false;
        public bool first_try_next_serial_number=false;
        /// <summary>
        /// Node ID currently being written. BootUpMessageReceived counts boot-ups only from this
        /// ID, and it is reset to 0 after each device is finished.
        /// </summary>
        byte newidtoassign = 0;
        /// <summary>
        /// Reply counters. ProcessLSSMessage increments them, and ProcessTimeout reads and clears
        /// them. A value above 1 means more than one slave answered in the same window.
        /// </summary>
        UInt32 ACK_SWITCH_MODE_SELECTIVE = 0;
        UInt32 ACK_SWITCH_MODE_SELECTIVE_UNCONFIGURED = 0;
        UInt32 ACK_CONFIGURE_NODE_ID_Protocol = 0;
        UInt32 ACK_INQUIRE_NODE_ID_Protocol = 0;
        UInt32 ACK_LSS_IDENTIFY_SLAVE_Protocol = 0;
        UInt32 ACK_LSS_IDENTIFY_NON_CONFIGURED_SLAVE_Protocol = 0;
        UInt32 ACK_BOOT_UP_MESSAGE = 0;
        /// <summary>
        /// Node ID carried in the last inquire reply. 0xFF is treated as "no ID assigned" by the
        /// inquire step.
        /// </summary>
        byte last_inquire_node_id_value = 0;
        bool IsRunningInventory;
        /// <summary>
        /// Saved device being re-addressed by its exact identity. When it is null, a bisection
        /// search for an unknown device is running.
        /// </summary>
        lss_device_info lss_device_to_configure = null;
        /// <summary>
        /// Index of the next entry in lss_SupportedDevices.list to search. It wraps to 0 once every
        /// type has been tried.
        /// </summary>
        int id_in_List;
        /// <summary>
        /// Saved node IDs still to be re-addressed in this pass, used in front-first order.
        /// </summary>
        List<byte> dico_id_to_check = new List<byte>();
        bool IsDiscoveringNewDevices;
        public bool HasResetTo0xFF;
        /// <summary>
        /// Number of NAK-driven narrowing steps in a row since the last ACK. When it passes 50, the
        /// search moves on to the next device type.
        /// </summary>
        uint nack_counter;
        #endregion


        /// <summary>
        /// Needs lss_SupportedDevices.list to hold at least one entry, because element 0 becomes
        /// the first searched type.
        /// </summary>
        public LSS_MASTER(CANOpen _cANOpen, MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {


            dicoLssDevices = new Dictionary<byte, lss_device_info>();
            listOfSavedLssDevices = new List<lss_device_info>();

            minenorMonitoringGlobals = _minenorMonitoringGlobals;
            cANOpen = _cANOpen;

            LSS_ActualDevice = lss_SupportedDevices.list[0];


        }



        public bool IsDiscoveringDevices()
        {
            return IsDiscoveringNewDevices;
        }

        /// <summary>
        /// Joins the entries of devices reached in this inventory with ';', with no leading or
        /// trailing separator. Entries whose really_configured flag is false are left out.
        /// </summary>
        public string GetStringOfActualLssDevices()
        {
            string message = "";
            foreach (lss_device_info dev in dicoLssDevices.Values)
            {
                if(dev.really_configured)
                {
                    if (message != "")
                        message += ";";
                    message += dev.GetLssDeviceStringInfo();
                }
            }
            return message;
        }

        /// <summary>
        /// Replaces the saved list with the devices reached in this inventory by sending them
        /// through the same string form that is used for persistence.
        /// </summary>
        public void SaveLssActualConfig()
        {
            string message = GetStringOfActualLssDevices();
            LoadSavedLssDevicesFromString(message);
        }

        /// <summary>
        /// Serialises the saved list with the same ';' format that LoadSavedLssDevicesFromString
        /// parses.
        /// </summary>
        public string GetStringOfSavedLssDevices()
        {
            string message = "";
            foreach (lss_device_info dev in listOfSavedLssDevices)
            {
                if (message != "")
                    message += ";";
                message += dev.GetLssDeviceStringInfo();
            }
            return message;
        }

        /// <summary>
        /// Parses a ';'-joined string into the saved list. If any entry fails to parse, it returns
        /// false and leaves the existing list untouched. An empty string yields an empty list and
        /// returns true.
        /// </summary>
        public bool LoadSavedLssDevicesFromString(string value)
        {
            string []str = value.Split(';');
            List<lss_device_info> l = new List<lss_device_info>();
            // "".Split(';') gives one empty element, so this check stops an empty string from
            // being read as one unparseable entry.
            if (value != "")
            {
                for (int i = 0; i < str.Length; i++)
                {
                    lss_device_info d = lss_device_info.GetLss_device_info(str[i]);
                    if (d != null)
                        l.Add(d);
                    else
                        return false;
                }
            }
            // The new list is built fully before it is swapped in, so the saved list is never left
            // half-loaded.
            listOfSavedLssDevices.Clear();
            listOfSavedLssDevices = l;
            return true;
        }



        #region send LSS Messages

        /// <summary>
        /// Returns a new NodeID for a suupprted device
        /// </summary>
        /// <param name="lssDevice"></param>
        /// <returns></returns>
        public byte GetLSSNodeId(LSS_SupportedDevice lssDevice)
        {
            // Returns the lowest node ID in the matching product's start_id..end_id range that is
            // not yet a key in dicoLssDevices. For example, with a range of 10–12 where 10 and 11
            // are used, it returns 12. It returns 0 when the vendor/product pair matches none of
            // the three checked entries or when every ID in the range is taken.
            if (lssDevice.vendor_id == lss_SupportedDevices.RectCordex.vendor_id)
            {
                if (lssDevice.product_id == lss_SupportedDevices.RectCordex.product_id)
                {
                    for (byte id = lss_SupportedDevices.RectCordex.start_id; id <= lss_SupportedDevices.RectCordex.end_id; id++)
                    {
                        if(!dicoLssDevices.ContainsKey(id))
                            return id;
                    }
                }
                else if (lssDevice.product_id == lss_SupportedDevices.Alpha_BCM.product_id)
                {
                    for (byte id = lss_SupportedDevices.Alpha_BCM.start_id; id <= lss_SupportedDevices.Alpha_BCM.end_id; id++)
                    {
                        if (!dicoLssDevices.ContainsKey(id))
                            return id;
                    }
                }
            }
            else if (lssDevice.vendor_id == lss_SupportedDevices.T2S.vendor_id)
            {
                if (lssDevice.product_id == lss_SupportedDevices.T2S.product_id)
                {
                    for (byte id = lss_SupportedDevices.T2S.start_id; id <= lss_SupportedDevices.T2S.end_id; id++)
                    {
                        if (!dicoLssDevices.ContainsKey(id))
                            return id;
                    }
                }
            }
            return 0;
        }


        /// <summary>
        /// Sends a global switch-mode request to all slaves. With a timeout of 0, no sent callback
        /// is attached, so the request does not arm Wait_TimeOut.
        /// </summary>
        void switch_mode_global(byte mode, UInt32 timeout)
        {

            CANMsg msg = new CANMsg();
            msg.length = 8;
            msg.id = MLSS_ADRESS;
            msg.data[0] = LSS_SM_GLOBAL;
            msg.data[1] = mode;
            if (timeout != 0)
                msg.onSentDelegate = () => { Wait_TimeOut = new WaitForTicks(TimeSpan.FromMilliseconds(timeout)); };

            cANOpen.minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(msg);
        }

        /// <summary>
        /// Asks the single slave in configuration mode for its current node ID. The reply lands in
        /// last_inquire_node_id_value.
        /// </summary>
        void InquireNodeID()
        {
            // Cleared before sending, so a value left over from an earlier device is not taken as
            // this device's answer.
            last_inquire_node_id_value = 0;
            CANMsg msg = new CANMsg();
            msg.length = 8;
            msg.id = MLSS_ADRESS;
            msg.data[0] = LSS_INQ_NODE_ID;
            msg.onSentDelegate = () => { Wait_TimeOut = new WaitForTicks(TimeSpan.FromMilliseconds(timeOutLimit_ms)); };

            cANOpen.minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(msg);
        }

        /// <summary>
        /// Writes a node ID to whichever slaves are in configuration mode, then arms the default
        /// reply window.
        /// </summary>
        void ConfigureNodeId(byte nodeid)
        {
            CANMsg msg = new CANMsg();
            msg.length = 8;
            msg.id = MLSS_ADRESS;
            msg.data[0] = LSS_CONF_NODE_ID;
            msg.data[1] = nodeid;
            msg.onSentDelegate = () => { Wait_TimeOut = new WaitForTicks(TimeSpan.FromMilliseconds(timeOutLimit_ms)); };



            cANOpen.minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(msg);
        }

        /// <summary>
        /// Asks slaves that report having no node ID to answer. The counter is cleared first so
        /// that only replies to this request are counted in the window.
        /// </summary>
        public void identify_non_configured_remote_slaves(UInt32 timeout)
        {
            ACK_LSS_IDENTIFY_NON_CONFIGURED_SLAVE_Protocol = 0;
            CANMsg msg = new CANMsg();
            msg.length = 8;
            msg.id = MLSS_ADRESS;
            msg.data[0] = LSS_IDENT_REMOTE_NON_CONF;
            msg.onSentDelegate = () => { Wait_TimeOut = new WaitForTicks(TimeSpan.FromMilliseconds(timeout)); };

            cANOpen.minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(msg);
        }

        /// <summary>
        /// Called when a boot-up frame arrives. Only boot-ups from the ID being assigned are
        /// counted, and SettingNewNodeToOperational waits for that count.
        /// </summary>
        public void BootUpMessageReceived(UInt32 nodeid)
        {
            if (nodeid == newidtoassign)
                ACK_BOOT_UP_MESSAGE++;
        }

        /// <summary>
        /// Sends the six range-identify requests: vendor, product, revision low/high and serial
        /// low/high. Any slave whose identity falls inside all the bounds answers with an
        /// identify-slave reply.
        /// </summary>
        public void identify_remote_slaves(UInt32 vendor_id, UInt32 product_code, UInt32 revision_number_low, UInt32 revision_number_high, UInt32 serial_number_low, UInt32 serial_number_high)
        {
            CANMsg msgvendor_id = new CANMsg();
            msgvendor_id.id = MLSS_ADRESS;
            msgvendor_id.length = 8;
            msgvendor_id.data[0] = LSS_IDENT_REMOTE_VENDOR;
            // Each 32-bit value is packed little-endian into bytes 1–4. For example, 0x12345678
            // becomes 78 56 34 12.
            msgvendor_id.data[1] = (byte)(vendor_id & 0xff);
            msgvendor_id.data[2] = (byte)((vendor_id >> 8) & 0xff);
            msgvendor_id.data[3] = (byte)((vendor_id >> 16) & 0xff);
            msgvendor_id.data[4] = (byte)((vendor_id >> 24) & 0xff);

            CANMsg msgproduct_code = new CANMsg();
            msgproduct_code.id = MLSS_ADRESS;
            msgproduct_code.length = 8;
            msgproduct_code.data[0] = LSS_IDENT_REMOTE_PRODUCT;
            msgproduct_code.data[1] = (byte)(product_code & 0xff);
            msgproduct_code.data[2] = (byte)((product_code >> 8) & 0xff);
            msgproduct_code.data[3] = (byte)((product_code >> 16) & 0xff);
            msgproduct_code.data[4] = (byte)((product_code >> 24) & 0xff);

            CANMsg msgrevision_number_low = new CANMsg();
            msgrevision_number_low.id = MLSS_ADRESS;
            msgrevision_number_low.length = 8;
            msgrevision_number_low.data[0] = LSS_IDENT_REMOTE_REV_LOW;
            msgrevision_number_low.data[1] = (byte)(revision_number_low & 0xff);
            msgrevision_number_low.data[2] = (byte)((revision_number_low >> 8) & 0xff);
            msgrevision_number_low.data[3] = (byte)((revision_number_low >> 16) & 0xff);
            msgrevision_number_low.data[4] = (byte)((revision_number_low >> 24) & 0xff);

            CANMsg msgrevision_number_high = new CANMsg();
            msgrevision_number_high.id = MLSS_ADRESS;
            msgrevision_number_high.length = 8;
            msgrevision_number_high.data[0] = LSS_IDENT_REMOTE_REV_HIGH;
            msgrevision_number_high.data[1] = (byte)(revision_number_high & 0xff);
            msgrevision_number_high.data[2] = (byte)((revision_number_high >> 8) & 0xff);
            msgrevision_number_high.data[3] = (byte)((revision_number_high >> 16) & 0xff);
            msgrevision_number_high.data[4] = (byte)((revision_number_high >> 24) & 0xff);

            CANMsg msgserial_number_low = new CANMsg();
            msgserial_number_low.id = MLSS_ADRESS;
            msgserial_number_low.length = 8;
            msgserial_number_low.data[0] = LSS_IDENT_REMOTE_SERIAL_LOW;
            msgserial_number_low.data[1] = (byte)(serial_number_low & 0xff);
            msgserial_number_low.data[2] = (byte)((serial_number_low >> 8) & 0xff);
            msgserial_number_low.data[3] = (byte)((serial_number_low >> 16) & 0xff);
            msgserial_number_low.data[4] = (byte)((serial_number_low >> 24) & 0xff);

            CANMsg msgserial_number_high = new CANMsg();
            msgserial_number_high.id = MLSS_ADRESS;
            msgserial_number_high.length = 8;
            msgserial_number_high.data[0] = LSS_IDENT_REMOTE_SERIAL_HIGH;
            msgserial_number_high.data[1] = (byte)(serial_number_high & 0xff);
            msgserial_number_high.data[2] = (byte)((serial_number_high >> 8) & 0xff);
            msgserial_number_high.data[3] = (byte)((serial_number_high >> 16) & 0xff);
            msgserial_number_high.data[4] = (byte)((serial_number_high >> 24) & 0xff);
            // Only the last request of the group arms the timer. The reply window therefore starts
            // once the whole group has been reported sent, not after the first frame.
            msgserial_number_high.onSentDelegate = () => { Wait_TimeOut = new WaitForTicks(TimeSpan.FromMilliseconds(timeOutLimit_ms)); };

            cANOpen.minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(msgvendor_id);
            cANOpen.minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(msgproduct_code);
            cANOpen.minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(msgrevision_number_low);
            cANOpen.minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(msgrevision_number_high);
            cANOpen.minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(msgserial_number_low);
            cANOpen.minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(msgserial_number_high);
        }



        /// <summary>
        /// Sends the four selective switch requests, which carry one exact
        /// vendor/product/revision/serial identity. Only the slave that matches all four is
        /// expected to enter configuration mode and send a selective response.
        /// </summary>
        public void switch_mode_selective(UInt32 vendor_id, UInt32 product_code, UInt32 revision_number, UInt32 serial_number)
        {

            CANMsg msgvendor_id = new CANMsg();
            msgvendor_id.id = MLSS_ADRESS;
            msgvendor_id.length = 8;
            msgvendor_id.data[0] = LSS_SM_SELECTIVE_VENDOR;
            msgvendor_id.data[1] = (byte)(vendor_id & 0xff);
            msgvendor_id.data[2] = (byte)((vendor_id >> 8) & 0xff);
            msgvendor_id.data[3] = (byte)((vendor_id >> 16) & 0xff);
            msgvendor_id.data[4] = (byte)((vendor_id >> 24) & 0xff);

            CANMsg msgproduct_code = new CANMsg();
            msgproduct_code.id = MLSS_ADRESS;
            msgproduct_code.length = 8;
            msgproduct_code.data[0] = LSS_SM_SELECTIVE_PRODUCT;
            msgproduct_code.data[1] = (byte)(product_code & 0xff);
            msgproduct_code.data[2] = (byte)((product_code >> 8) & 0xff);
            msgproduct_code.data[3] = (byte)((product_code >> 16) & 0xff);
            msgproduct_code.data[4] = (byte)((product_code >> 24) & 0xff);

            CANMsg msgrevision_number_low = new CANMsg();
            msgrevision_number_low.id = MLSS_ADRESS;
            msgrevision_number_low.length = 8;
            msgrevision_number_low.data[0] = LSS_SM_SELECTIVE_REVISION;
            msgrevision_number_low.data[1] = (byte)(revision_number & 0xff);
            msgrevision_number_low.data[2] = (byte)((revision_number >> 8) & 0xff);
            msgrevision_number_low.data[3] = (byte)((revision_number >> 16) & 0xff);
            msgrevision_number_low.data[4] = (byte)((revision_number >> 24) & 0xff);

            CANMsg msgserial_number_low = new CANMsg();
            msgserial_number_low.id = MLSS_ADRESS;
            msgserial_number_low.length = 8;
            msgserial_number_low.data[0] = LSS_SM_SELECTIVE_SERIAL;
            msgserial_number_low.data[1] = (byte)(serial_number & 0xff);
            msgserial_number_low.data[2] = (byte)((serial_number >> 8) & 0xff);
            msgserial_number_low.data[3] = (byte)((serial_number >> 16) & 0xff);
            msgserial_number_low.data[4] = (byte)((serial_number >> 24) & 0xff);
            // The timer is armed by the final request only, as in identify_remote_slaves.
            msgserial_number_low.onSentDelegate = () => { Wait_TimeOut = new WaitForTicks(TimeSpan.FromMilliseconds(timeOutLimit_ms)); };


            cANOpen.minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(msgvendor_id);
            cANOpen.minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(msgproduct_code);
            cANOpen.minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(msgrevision_number_low);
            cANOpen.minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(msgserial_number_low);
        }


        #endregion



        /// <summary>
        /// Stops any inventory running and starts a new inventory
        /// </summary>
        public void StartNewInventory()
        {
            // Removes the CANopen node for each currently known LSS ID. Exceptions are swallowed,
            // so a removal that fails does not stop the new inventory.
            try
            {
                //Tentative de remove t fonctionne
                foreach (byte value in dicoLssDevices.Keys)
                {

                    if (minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.ContainsKey(value))
                        minenorMonitoringGlobals.cANOpen.RemoveCanOpenNode(value);
                }
            }
            catch { };

            if (dicoLssDevices.Count > 0)
                dicoLssDevices.Clear();

            // The saved list is also emptied, so StartInventory rebuilds nothing and every device
            // found is treated as new.
            listOfSavedLssDevices.Clear();

            StartInventory();
        }

        /// <summary>
        /// Removes missing devices after an inventory
        /// </summary>
        public void RemoveMissingLSSDevices()
        {
            try
            {
                //Tentative de remove t fonctionne
                foreach (byte value in dicoLssDevices.Keys)
                {
                    if (minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.ContainsKey(value) && minenorMonitoringGlobals.cANOpen.DicoCanOpenNode[value].DeviceIsNotRespondingSince(10000))
                        minenorMonitoringGlobals.cANOpen.RemoveCanOpenNode(value);
                }
            }
            catch { };
        }

        /// <summary>
        /// Start a new inventory
        /// </summary>
        public void StartInventory()
        {
            // Clears all reply counters so that replies from a previous run cannot satisfy the
            // first steps.
            ACK_SWITCH_MODE_SELECTIVE = 0;
            ACK_SWITCH_MODE_SELECTIVE_UNCONFIGURED = 0;
            ACK_CONFIGURE_NODE_ID_Protocol = 0;
            ACK_INQUIRE_NODE_ID_Protocol = 0;
            ACK_LSS_IDENTIFY_SLAVE_Protocol = 0;
            ACK_LSS_IDENTIFY_NON_CONFIGURED_SLAVE_Protocol = 0;
            ACK_BOOT_UP_MESSAGE = 0;

            dicoLssDevices.Clear();
            // Seeds the known devices with an entry built from each saved one. Two saved entries
            // with the same node_id would make Dictionary.Add throw here.
            for (int i = 0; i < listOfSavedLssDevices.Count; i++)
                dicoLssDevices.Add(listOfSavedLssDevices[i].node_id, new lss_device_info(listOfSavedLssDevices[i]));

            IsRunningInventory = true;
            // No timer runs until ConfigureNodeId's sent callback arms one, so CheckTimeOut stays
            // quiet while these requests are still queued.
            Wait_TimeOut = null;
            // Puts every slave into waiting mode and then into configuration mode, and writes 0xFF
            // to all of them. Every slave then reports 0xFF on the next inquire, which is the
            // value the inquire step treats as unassigned.
            switch_mode_global(LSS_WAITING_MODE, 00);
            switch_mode_global(LSS_CONFIGURATION_MODE, 00);
            ConfigureNodeId(0xFF);
            minenorMonitoringGlobals.debug.AddToList_Debug_CAN("Configuring Nodes to 0xFF");

            // The next timeout, armed after the 0xFF write is sent, continues in ProcessTimeout's
            // reset case.
            lls_State = LLS_State.LSS_Reset_AllNodesTo_0xFF;
        }

        //Started when an inventory is finished to continue to discover new devices of the same type
        public void InitConfigurationOfNextOneWithSameManuf_Device_Rev()
        {
            // Keeps the same device type and restarts bisection from the identity just handled.
            // The revision window begins at the last found revision, and the serial window begins
            // one above the last found serial.
            first_try_to_find_device = true;

            dicho_revision_number_min = LSS_ActualDevice.last_found_rev;
            dicho_revision_number_max = 255;
            dicho_revision_number_previous_max = 255;
            // If last_found_serial is 0xFFFFFFFF, adding 1 wraps to 0. The check below then leaves
            // the single-identity shortcut off.
            dicho_serial_min = LSS_ActualDevice.last_found_serial+1;
            dicho_serial_max = 0xFFFFFFFF;
            dicho_serial_previous_max = 0xFFFFFFFF;
            // Makes the next search first probe only the exact (revision, serial) pair, in case
            // the next serial is present, before it falls back to bisection.
            if(dicho_serial_min!=0)
                first_try_next_serial_number = true;
            string message = "NEW INIT CONFIGURATION SAME DEVICE TYPE:  " + dicho_revision_number_min + "-" + dicho_revision_number_max + " *** " + dicho_serial_min + "/" + dicho_serial_max;
            minenorMonitoringGlobals.debug.AddToList_Debug_CAN(message);
        }

        #region process_LSS_Message
        public void ProcessLSSMessage(CANMsg canMsg)
        {
            // Replies on other identifiers are ignored. Each reply only bumps a counter, and
            // ProcessTimeout interprets the counters when the current window ends.
            if (canMsg.id == SLSS_ADRESS)
            {


                if (canMsg.data[0] == LSS_SM_SELECTIVE_RESP)
                {
                    ACK_SWITCH_MODE_SELECTIVE++;
                    // A selective response with byte 1 equal to 1 is also counted separately. No
                    // step shown here reads that separate count.
                    if (canMsg.data[1] == 1)
                        ACK_SWITCH_MODE_SELECTIVE_UNCONFIGURED++;
                }
                else if (canMsg.data[0] == LSS_CONF_NODE_ID)
                {
                    ACK_CONFIGURE_NODE_ID_Protocol++;
                }
                else if (canMsg.data[0] == LSS_INQ_NODE_ID)
                {
                    // Stores the node ID the slave reports, which the inquiring step then compares
                    // with the saved ID and with 0xFF.
                    last_inquire_node_id_value = canMsg.data[1];
                    ACK_INQUIRE_NODE_ID_Protocol++;
                }
                else if (canMsg.data[0] == LSS_IDENT_SLAVE)
                {
                    ACK_LSS_IDENTIFY_SLAVE_Protocol++;
                }
                else if (canMsg.data[0] == LSS_IDENT_NON_CONF_SLAVE)
                {
                    ACK_LSS_IDENTIFY_NON_CONFIGURED_SLAVE_Protocol++;
                }
            }
        }
        #endregion

        #region process the LSS state machine
        /// <summary>
        /// Meant to be polled. Once the armed window has elapsed, it runs ProcessTimeout and
        /// returns true. It returns false while no timer is armed or the state is Nothing_to_do.
        /// </summary>
        public bool CheckTimeOut()
        {
            if (lls_State == LLS_State.Nothing_to_do)
                return false;

            if (Wait_TimeOut != null && Wait_TimeOut.TimeIsUp)
            {
                ProcessTimeout();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks the next target. Saved devices not reached in this pass come first. After those,
        /// it picks the next supported device type and resets both bisection windows to their full
        /// ranges. It returns false and wraps the type index to 0 once every type has been tried.
        /// </summary>
        public bool ConfigureForNextDeviceSearch(bool startFrom0)
        {
            lss_device_to_configure = null;
            if (startFrom0)
            {
                
                // A restart rebuilds the work list from scratch and begins again at the first
                // device type.
                id_in_List = 0;
                dico_id_to_check = new List<byte>();
                foreach (byte value in dicoLssDevices.Keys)
                {
                    if (minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.ContainsKey(dicoLssDevices[value].node_id))
                    {
                        
                        // A saved device whose CANopen node has not responded since 10000 (in
                        // DeviceIsNotRespondingSince's units) is marked not configured and queued
                        // for re-addressing. A responsive one is marked configured and skipped.
                        if (minenorMonitoringGlobals.cANOpen.DicoCanOpenNode[dicoLssDevices[value].node_id].DeviceIsNotRespondingSince(10000))
                            dicoLssDevices[value].really_configured = false;
                        else
                            dicoLssDevices[value].really_configured = true;
                    }
                    if (!dicoLssDevices[value].really_configured)
                        dico_id_to_check.Add(value);
                }
            }
            if (dico_id_to_check.Count > 0)
            {
                byte id = dico_id_to_check[0];
                lss_device_to_configure = dicoLssDevices[id];
                // Removes the chosen ID so that later calls with startFrom0 false move on to the
                // next saved device.
                dico_id_to_check.Remove(id);
                return true;
            }
            else
            {
                lss_device_to_configure = null;
                // first_try_to_find_device is set so that a NAK on the full range means "none of
                // this type" rather than "narrow further".
                if (id_in_List < lss_SupportedDevices.list.Count)
                {
                    first_try_to_find_device = true;
                    LSS_ActualDevice = lss_SupportedDevices.list[id_in_List];
                    id_in_List++;
                    dicho_serial_min = 0;
                    dicho_serial_max = 0xFFFFFFFF;
                    dicho_serial_previous_max = 0xFFFFFFFF;
                    dicho_revision_number_min = 0;
                    dicho_revision_number_max = 255;
                    dicho_revision_number_previous_max = 255;

                    return true;
                }
                else
                {


                    id_in_List = 0;
                    return false;
                }
            }
        }

        /// <summary>
        /// Runs when a step's reply window has elapsed. The ACK counters gathered during the window
        /// decide the next request and the next state. Every branch either arms a new timer through
        /// a sent callback or sets Wait_TimeOut directly, so the machine keeps stepping.
        /// </summary>
        public void ProcessTimeout()
        {
            string message = "State : " + lls_State;
            minenorMonitoringGlobals.debug.AddToList_Debug_CAN(message);
            switch (lls_State)
            {
                case LLS_State.LSS_Reset_AllNodesTo_0xFF:
                    // After the 0xFF write, all slaves are sent back to waiting mode without a
                    // timer. Then a 20 ms identify-non-configured window decides the next step.
                    switch_mode_global(LSS_WAITING_MODE, 00);
                    switch_mode_global(LSS_WAITING_MODE, 00);
                    Wait_TimeOut = null;
                    identify_non_configured_remote_slaves(timeOutLimit_ms);
                    lls_State = LLS_State.LSS_SearchingIfSlaveToAssign;
                    // Builds the list of saved devices that still need an ID and selects the first
                    // target.
                    ConfigureForNextDeviceSearch(true);
                    IsRunningInventory = true;
                    HasResetTo0xFF = true;
                    
                    break;
                case LLS_State.LSS_SearchingIfSlaveToAssign:
                    //At next timeout, no device found
                    if (ACK_LSS_IDENTIFY_NON_CONFIGURED_SLAVE_Protocol > 0)
                    {
                        // At least one slave reported having no node ID. A pending saved device is
                        // addressed directly by its full identity, and otherwise a range search
                        // over the current device type begins.
                        IsDiscoveringNewDevices = true;
                        ACK_LSS_IDENTIFY_NON_CONFIGURED_SLAVE_Protocol = 0;
                        if (lss_device_to_configure == null)
                        {
                            Wait_TimeOut = null;
                            lls_State = LLS_State.LSS_SearchingWithSelective;
                            // The single-identity shortcut probes just (revision min, serial min).
                            // Otherwise the whole current window is probed.
                            if (first_try_next_serial_number)
                                identify_remote_slaves(LSS_ActualDevice.vendor_id, LSS_ActualDevice.product_id, dicho_revision_number_min, dicho_revision_number_min, dicho_serial_min, dicho_serial_min);
                            else
                                identify_remote_slaves(LSS_ActualDevice.vendor_id, LSS_ActualDevice.product_id, dicho_revision_number_min, dicho_revision_number_max, dicho_serial_min, dicho_serial_max);
                        }
                        else
                        {
                            // The saved device's exact identity is known, so no bisection is
                            // needed and the selective switch goes out at once.
                            Wait_TimeOut = null;
                            lls_State = LLS_State.LSS_WaitingAckSwitchMode;
                            switch_mode_selective(lss_device_to_configure.vendor_id, lss_device_to_configure.product_id,
                                                  lss_device_to_configure.revision_number, lss_device_to_configure.serial_number);
                            minenorMonitoringGlobals.debug.AddToList_Debug_CAN("Switch selective - " + lss_device_to_configure.revision_number + "/" + lss_device_to_configure.serial_number);

                        }
                    }
                    else
                    {
                        //look for next device
                        IsDiscoveringNewDevices = false;
                        // No unconfigured slave answered. The work list is rebuilt, and the
                        // non-configured query is repeated with a 4000 ms window as an idle poll.
                        lls_State = LLS_State.LSS_SearchingIfSlaveToAssign;
                        ConfigureForNextDeviceSearch(true);

                        Wait_TimeOut = null;
                        identify_non_configured_remote_slaves(4000);
                        IsRunningInventory = false;
                    }
                    break;

                case LLS_State.LSS_SearchingWithSelective:
                    // The shortcut probe from the previous step is evaluated here. The flag is
                    // cleared afterwards, so it applies to one window only.
                    if (first_try_next_serial_number)
                    {
                        //starting a new inventory, trying to find next serial
                        if (ACK_LSS_IDENTIFY_SLAVE_Protocol > 0)
                        {
                            lls_State = LLS_State.LSS_UniqueSlaveFoundToGiveID;
                            // An ACK on the exact pair means that identity exists. Both windows
                            // are collapsed to that point, and a 2 ms timer steps straight to the
                            // selective switch.
                            Wait_TimeOut = new WaitForTicks(TimeSpan.FromMilliseconds(2));
                            ACK_LSS_IDENTIFY_SLAVE_Protocol = 0;
                            dicho_revision_number_max = dicho_revision_number_min;
                            dicho_serial_max = dicho_serial_min;
                        }
                        else
                        {
                            Wait_TimeOut = null;
                            identify_remote_slaves(LSS_ActualDevice.vendor_id, LSS_ActualDevice.product_id, dicho_revision_number_min, dicho_revision_number_max, dicho_serial_min, dicho_serial_max);
                        }
                        first_try_next_serial_number = false;

                    }
                    else
                    {
                        // The device is found only when both windows are a single value and a
                        // slave answered for them. For example, revision 3–3 with serial
                        // 0x1000–0x1000 plus an ACK selects identity (3, 0x1000).
                        if (dicho_revision_number_min == dicho_revision_number_max && dicho_serial_min == dicho_serial_max && ACK_LSS_IDENTIFY_SLAVE_Protocol > 0)
                        {
                            //last test was for only one device, we found our device
                            lls_State = LLS_State.LSS_UniqueSlaveFoundToGiveID;
                            Wait_TimeOut = new WaitForTicks(TimeSpan.FromMilliseconds(2));
                            ACK_LSS_IDENTIFY_SLAVE_Protocol = 0;
                        }
                        else
                        {
                            // Any other outcome narrows the windows according to whether a slave
                            // answered, then probes the new window.
                            UpdateDichoSerialValues(ACK_LSS_IDENTIFY_SLAVE_Protocol != 0);
                            Wait_TimeOut = null;
                            ACK_LSS_IDENTIFY_SLAVE_Protocol = 0;
                            identify_remote_slaves(LSS_ActualDevice.vendor_id, LSS_ActualDevice.product_id, dicho_revision_number_min, dicho_revision_number_max, dicho_serial_min, dicho_serial_max);
                        }

                    }
                    break;


                case LLS_State.LSS_UniqueSlaveFoundToGiveID:
                    Wait_TimeOut = null;
                    // The found identity is taken from the collapsed windows: revision min and
                    // serial min.
                    switch_mode_selective(LSS_ActualDevice.vendor_id, LSS_ActualDevice.product_id, dicho_revision_number_min, dicho_serial_min);
                    minenorMonitoringGlobals.debug.AddToList_Debug_CAN("FOUND UNIQUE - Switch selective - " + dicho_revision_number_min.ToString("X2") + "/" + dicho_serial_min.ToString("X2"));
                    lls_State = LLS_State.LSS_WaitingAckSwitchMode;

                    break;

                case LLS_State.LSS_WaitingAckSwitchMode://Process Teimout
                    // Exactly one selective response is required. If several arrive, more than one
                    // slave matched the identity and the whole inventory restarts.
                    if (ACK_SWITCH_MODE_SELECTIVE > 0)
                    {
                        if (ACK_SWITCH_MODE_SELECTIVE > 1)
                        {
                            minenorMonitoringGlobals.debug.AddToList_Debug_CAN("STRANGE ERROR !!!! Received more than one switch mode selective ack - restarting inventory");
                            StartInventory();
                            break;
                        }
                        ACK_SWITCH_MODE_SELECTIVE = 0;
                        lls_State = LLS_State.LSS_InquiringNodeID;
                        Wait_TimeOut = null;
                        InquireNodeID();
                    }
                    else
                    {
                        // With no response, a saved target is given up for this pass and the next
                        // one is tried. A device found by bisection that then fails to answer
                        // restarts the inventory.
                        if (lss_device_to_configure != null)
                        {
                            lls_State = LLS_State.LSS_SearchingIfSlaveToAssign;
                            ConfigureForNextDeviceSearch(false);
                            Wait_TimeOut = null;

                            identify_non_configured_remote_slaves(timeOutLimit_ms);
                        }
                        else
                        {
                            minenorMonitoringGlobals.debug.AddToList_Debug_CAN("STRANGE ERROR !!!! No Inquire Node Id ACK - restarting inventory");
                            StartInventory();
                        }

                    }
                    break;
                case LLS_State.LSS_InquiringNodeID://Process Timeout
                    // Exactly one inquire reply is required. More than one restarts the inventory.
                    if (ACK_INQUIRE_NODE_ID_Protocol > 0)
                    {
                        if (ACK_INQUIRE_NODE_ID_Protocol > 1)
                        {
                            StartInventory();
                            break;
                        }
                        ACK_INQUIRE_NODE_ID_Protocol = 0;
                        newidtoassign = 0;
                        // For a device found by bisection, the ID comes from the first known entry
                        // with the same full identity. Only if there is none is a fresh ID
                        // allocated.
                        if (lss_device_to_configure == null)
                        {
                            foreach (lss_device_info dev in dicoLssDevices.Values)
                            {
                                if (dev.vendor_id == LSS_ActualDevice.vendor_id && dev.product_id == LSS_ActualDevice.product_id && dev.revision_number == dicho_revision_number_min && dev.serial_number == dicho_serial_min)
                                {
                                    newidtoassign = dev.node_id;
                                    Wait_TimeOut = null;
                                    // The slave already holds its remembered ID, so no write is
                                    // sent. The configure ACK is faked and a 5 ms timer moves on
                                    // to the waiting-mode step.
                                    if (newidtoassign == last_inquire_node_id_value)
                                    {
                                        minenorMonitoringGlobals.debug.AddToList_Debug_CAN("Node already configured: " + newidtoassign);
                                        LSS_ActualDevice.last_found_serial = dicho_serial_min;
                                        LSS_ActualDevice.last_found_rev = dicho_revision_number_min;
                                        dev.really_configured = true;
                                        lls_State = LLS_State.LSS_ConfiguringNodeIDSuccess;
                                        Wait_TimeOut = new WaitForTicks(TimeSpan.FromMilliseconds(5));
                                        ACK_CONFIGURE_NODE_ID_Protocol = 1;
                                    }
                                    else if (last_inquire_node_id_value == 0xFF)
                                    {
                                        // The slave is unassigned, so it gets back its remembered
                                        // ID.
                                        ConfigureNodeId(newidtoassign);
                                        minenorMonitoringGlobals.debug.AddToList_Debug_CAN("Configuring Node " + newidtoassign);
                                        LSS_ActualDevice.last_found_serial = dicho_serial_min;
                                        LSS_ActualDevice.last_found_rev = dicho_revision_number_min;
                                        dev.really_configured = true;
                                        lls_State = LLS_State.LSS_ConfiguringNodeIDSuccess;
                                        // Pre-sets the boot-up count, so the operational step
                                        // sends NMT operational and registers the node even if no
                                        // boot-up from this ID arrives.
                                        ACK_BOOT_UP_MESSAGE = 1;
                                    }
                                    else
                                    {
                                        minenorMonitoringGlobals.debug.AddToList_Debug_CAN("Strange - id has changed ?? - Starting new inventory");
                                        // The slave reports an ID that is neither its remembered
                                        // one nor 0xFF, so everything is discarded and discovery
                                        // starts over from nothing.
                                        StartNewInventory();
                                    }
                                    break;
                                }
                            }
                            // No known entry matched, so this is a new device. Only a slave
                            // reporting 0xFF gets a freshly allocated ID, and any other reported
                            // ID restarts the inventory.
                            if (newidtoassign == 0)
                            {
                                if (last_inquire_node_id_value == 0xFF)
                                {
                                    newidtoassign = GetLSSNodeId(LSS_ActualDevice);
                                    Wait_TimeOut = null;
                                    ConfigureNodeId(newidtoassign);
                                    minenorMonitoringGlobals.debug.AddToList_Debug_CAN("Configuring new Node " + newidtoassign);
                                    // The new device is recorded at once, so GetLSSNodeId will not
                                    // hand out the same ID again in this run.
                                    dicoLssDevices.Add(newidtoassign, new lss_device_info(LSS_ActualDevice.vendor_id, LSS_ActualDevice.product_id, dicho_revision_number_min, dicho_serial_min, newidtoassign, 0));
                                    dicoLssDevices[newidtoassign].really_configured = true;
                                    LSS_ActualDevice.last_found_serial = dicho_serial_min;
                                    LSS_ActualDevice.last_found_rev = dicho_revision_number_min;
                                    lls_State = LLS_State.LSS_ConfiguringNodeIDSuccess;
                                }
                                else
                                {
                                    minenorMonitoringGlobals.debug.AddToList_Debug_CAN("STRANGE ERROR !!!! Node is not at address 0xFF - restarting inventory");
                                    StartInventory();
                                }
                            }
                        }
                        else//manage the case where a device recieved lss messages that put it in this state, so ve saved id is at 255... this is a big problems
                        {

                            // A saved target addressed by its identity gets back its saved ID,
                            // whatever ID it currently reports.
                            Wait_TimeOut = null;
                            lls_State = LLS_State.LSS_ConfiguringNodeIDSuccess;
                            ConfigureNodeId(lss_device_to_configure.node_id);
                            minenorMonitoringGlobals.debug.AddToList_Debug_CAN("Configuring Saved Node " + lss_device_to_configure.node_id);
                            newidtoassign = lss_device_to_configure.node_id;
                            lss_device_to_configure.really_configured = true;
                        }
                    }
                    else
                    {
                        // If no inquire reply arrives, a saved target is skipped in favour of the
                        // next one, while a device found by search restarts the inventory.
                        if (lss_device_to_configure != null)
                        {
                            lls_State = LLS_State.LSS_SearchingIfSlaveToAssign;
                            ConfigureForNextDeviceSearch(false);
                            Wait_TimeOut = null;

                            identify_non_configured_remote_slaves(timeOutLimit_ms);
                        }
                        else
                        {
                            minenorMonitoringGlobals.debug.AddToList_Debug_CAN("STRANGE ERROR !!!! No Inquire Node Id ACK - restarting inventory");
                            StartInventory();
                        }

                    }
                    break;
                case LLS_State.LSS_ConfiguringNodeIDSuccess: //Process Teimout
                    // Once the node ID write is acknowledged, all slaves return to waiting mode
                    // with a 100 ms window. During that window the boot-up from the new ID can be
                    // counted.
                    if (ACK_CONFIGURE_NODE_ID_Protocol > 0)
                    {
                        ACK_CONFIGURE_NODE_ID_Protocol = 0;
                        lls_State = LLS_State.LSS_SettingNewNodeToOperational;
                        Wait_TimeOut = null;
                        switch_mode_global(LSS_WAITING_MODE, 100);
                    }
                    else
                    {
                        // Without an ACK for the ID write, the device is left as it is and the
                        // search moves on.
                        minenorMonitoringGlobals.debug.AddToList_Debug_CAN("STRANGE ERROR !!!! NO ACK_CONFIGURE_NODE_ID_Protocol ACK");
                        lls_State = LLS_State.LSS_SearchingIfSlaveToAssign;
                        ConfigureForNextDeviceSearch(false);
                        Wait_TimeOut = null;

                        identify_non_configured_remote_slaves(timeOutLimit_ms);
                    }
                    break;

                case LLS_State.LSS_SettingNewNodeToOperational:
                    // A boot-up counted from the assigned ID, or a pre-set count, leads to
                    // starting the node with NMT operational and adding it on the CANopen side.
                    if (ACK_BOOT_UP_MESSAGE > 0)
                    {
                        ACK_BOOT_UP_MESSAGE = 0;
                        cANOpen.NMT_GO_OPERATIONNAL(newidtoassign);
                        cANOpen.AddNodeLSS(newidtoassign);
                    }
                    
                       



                    // After a saved target, the next saved device or type is chosen. After a found
                    // device, the search continues above that device's identity within the same
                    // type.
                    if (lss_device_to_configure != null)
                    {
                        lss_device_to_configure = null;
                        ConfigureForNextDeviceSearch(false);
                    }
                    else
                    {
                        InitConfigurationOfNextOneWithSameManuf_Device_Rev();
                    }
                    newidtoassign = 0;
                    ACK_BOOT_UP_MESSAGE = 0;
                    lls_State = LLS_State.LSS_SearchingIfSlaveToAssign;
                    Wait_TimeOut = null;
                    // Every path returns to the non-configured query with the default window, so
                    // the next device is picked up on its timeout.
                    identify_non_configured_remote_slaves(timeOutLimit_ms);

                    break;



            }
        }

        #endregion

        #region Find next configured device




        //************************************
        /// <summary>
        /// Update the dicho values
        /// </summary>
        /// <param name="hasReceivedAck">true if the last identify received an Ack, False if not</param>
        public void UpdateDichoSerialValues(bool hasReceivedAck)
        {
            // Runs one bisection step. The revision window is halved until it is a single value,
            // and only then is the serial window halved. An ACK keeps the lower half of the
            // window, while a NAK moves into the untested upper half of the window from before the
            // last ACK. Bounds outside the valid range, or too many NAKs in a row, move on to the
            // next target.
            string o = "";
            if (hasReceivedAck)
                o = "ACK";
            else
                o = "NAK";
            string message = o + " for " + dicho_revision_number_min.ToString("X2") + " - " + dicho_revision_number_max.ToString("X2") + " / " + dicho_serial_min.ToString("X6") + " - " + dicho_serial_max.ToString("X6");
            minenorMonitoringGlobals.debug.AddToList_Debug_CAN(message);
            if (hasReceivedAck)
            {
                first_try_to_find_device = false;
                // ACK example: revision 0–255 becomes 0–127, with previous_max staying at 255.
                if (dicho_revision_number_min != dicho_revision_number_max)
                {
                    dicho_revision_number_previous_max = dicho_revision_number_max;
                    dicho_revision_number_max = (UInt32)(dicho_revision_number_min + ((dicho_revision_number_max - dicho_revision_number_min) / 2));

                }
                else
                {
                    // Once the revision is fixed, an ACK halves the serial window. For example,
                    // 0–0xFFFFFFFF becomes 0–0x7FFFFFFF, with previous_max at 0xFFFFFFFF.
                    dicho_revision_number_previous_max = dicho_revision_number_max;
                    dicho_serial_previous_max = dicho_serial_max;
                    dicho_serial_max = (UInt32)(dicho_serial_min + ((dicho_serial_max - dicho_serial_min) / 2));
                }
                nack_counter = 0;
                return;
            }
            else
            {
                // A NAK on the very first probe of a type means no unconfigured slave of that type
                // lies in the range, so the next target is chosen.
                if (first_try_to_find_device)
                {
                    first_try_to_find_device = false;
                    minenorMonitoringGlobals.debug.AddToList_Debug_CAN("NO MORE DEVICES OF THIS TYPE");
                    ConfigureForNextDeviceSearch(false);
                    nack_counter = 0;
                    return;
                }
                else
                {
                    // NAK example for the revision: after 0–127 got no answer, the window becomes
                    // 128 to 128 + (255 − 128) / 2 = 191.
                    if (dicho_revision_number_min != dicho_revision_number_max || dicho_revision_number_max != dicho_revision_number_previous_max)
                    {
                        dicho_revision_number_min = dicho_revision_number_max + 1;
                        dicho_revision_number_max = (UInt32)(dicho_revision_number_min + ((dicho_revision_number_previous_max - dicho_revision_number_min) / 2));
                    }
                    else
                    {
                        // NAK example for the serial: after 0–0x7FFFFFFF got no answer, the
                        // minimum becomes 0x80000000. 0xFFFFFFFF + 1 wraps to 0 in unchecked uint
                        // arithmetic, and 0 − 0x80000000 wraps back to 0x80000000, so the
                        // half-width is 0x40000000 and the new maximum is 0xC0000000.
                        dicho_serial_min = dicho_serial_max + 1;
                        dicho_serial_max = (UInt32)(dicho_serial_min + (((dicho_serial_previous_max + 1) - dicho_serial_min) / 2));
                    }
                }
            }
            // An inverted or out-of-range window ends the search for this type, and the next
            // target is chosen.
            if (dicho_serial_min > dicho_serial_max || (dicho_revision_number_min > 0xFF) || (dicho_revision_number_max > 0xFF))
            {
                ConfigureForNextDeviceSearch(false);
                //error must restart some to ok
                minenorMonitoringGlobals.debug.AddToList_Debug_CAN("serial min bigger than serial max (" + dicho_serial_min + "-" + dicho_serial_max + ")");
            }
            else if (dicho_revision_number_min > dicho_revision_number_max)
            {
                ConfigureForNextDeviceSearch(false);
                //error must restart some to ok
                minenorMonitoringGlobals.debug.AddToList_Debug_CAN("serial min bigger than serial max (" + dicho_revision_number_max + "-" + dicho_revision_number_min + ")");
            }
            else
            {
                // Counts consecutive NAK steps, since an ACK returns early after clearing the
                // counter. Above 50, the search switches target, and the counter resets only if
                // another target exists.
                nack_counter++;
                if (nack_counter > 50)
                {
                    minenorMonitoringGlobals.debug.AddToList_Debug_CAN("NACK FOR 50 TIMES !!!!!");
                    if (ConfigureForNextDeviceSearch(false))
                        nack_counter = 0;
                }
            }
        }
        /// <summary>
        /// Check si des Nodes non assignes sont ajoutes dans la dictionnary dicoCanOpenNode
        /// </summary>
        public void CheckDicoCanOpenNodeToAssign()
        {
            // Replaces CANopen nodes that are not yet fully created with the fuller object each
            // one returns. The removal and add are keyed by that object's myNodeId. An exception
            // from a single node is ignored, and any other exception is logged.
            try
            {
                
                    List<CanOpenNode> listNodeTemp = new List<CanOpenNode>();
                    // The lock is held across both the scan and the replacement, so no other code
                    // holding the same lock sees the dictionary half-updated.
                    lock (cANOpen.DicoCanOpenNode)
                    {
                        //rechercher les node non finalises
                        foreach (uint node_id in cANOpen.DicoCanOpenNode.Keys)
                        {
                            if (!cANOpen.DicoCanOpenNode[node_id].NodeFullyCreated)
                            {
                                try
                                {
                                    CanOpenNode l = cANOpen.DicoCanOpenNode[node_id];
                                    // A null result leaves that node as it is.
                                    object o = l.Get_Node_Extension_Full_Object();
                                    if (o != null)
                                        listNodeTemp.Add((CanOpenNode)o);
                                }
                                catch (Exception)
                                {
                                    
                                }
                            }
                        }
                        // Replacements are collected first and applied after the scan, because
                        // changing the dictionary while enumerating its Keys would throw
                        // InvalidOperationException.
                        for (int i = 0; i < listNodeTemp.Count; i++)
                        {
                            cANOpen.RemoveCanOpenNode(listNodeTemp[i].myNodeId);
                            cANOpen.AddCanOpenNode(listNodeTemp[i]);
                        }
                    }
                
            }
            catch (Exception ex)
            {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(ex);
            }
        }

        #endregion

    }

}
