/*
 * Defines the identity records used for LSS device handling. lss_device_info holds one device's
 * node id, vendor, product, revision, serial and phase, and converts to and from a parenthesised,
 * comma-separated text form. LSS_SupportedDevices builds a fixed table of three known device
 * types. Each entry is an LSS_SupportedDevice carrying vendor and product codes and a node id
 * range.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;

namespace Minenor.LibCanOpen
{
    public class lss_device_info
    {
        public byte node_id; 
        public UInt32 vendor_id;     //Vendor-ID, 32
        public UInt32 product_id ;   //Product-Code,32
        public UInt32 revision_number ;   //Revision-Number, 32
        public UInt32 serial_number;      //serial-number, 32

        public UInt32 phase;
        /// <summary>
        /// Neither constructor sets this flag, so it starts false, and the copy constructor does
        /// not carry it over.
        /// </summary>
        public bool really_configured;
            
        /// <summary>
        /// The parameter order differs from the text form: node_id is the fifth argument here but
        /// the first field in the string.
        /// </summary>
        public lss_device_info(
            UInt32 _vendor_id,
            UInt32 _product_id,
            UInt32 _revision_number,
            UInt32 _serial_number,
            byte _node_id,
            UInt32 _phase
            )
        {
            vendor_id = _vendor_id;
            product_id = _product_id;
            revision_number = _revision_number;
            serial_number = _serial_number;
            node_id = _node_id;
            phase = _phase;
        }

        public lss_device_info(
            lss_device_info  temp_info)
        {
            vendor_id = temp_info.vendor_id;
            product_id = temp_info.product_id;
            revision_number = temp_info.revision_number;
            serial_number = temp_info.serial_number;
            node_id = temp_info.node_id;
            phase = temp_info.phase;
        }
        /// <summary>
        /// Numbers are written in decimal; for example, node 5, vendor 426, product 12350, revision
        /// 1, serial 7 and phase 2 gives "(5,426,12350,1,7,2)".
        /// </summary>
        public string GetLssDeviceStringInfo()
        {
            return "(" + node_id.ToString() + "," + vendor_id.ToString() + "," + product_id + "," + revision_number + "," + serial_number.ToString() + "," + phase.ToString()+")";
        }

        /// <summary>
        /// Reverses GetLssDeviceStringInfo by removing every parenthesis, splitting on commas and
        /// requiring at least five fields. For example, "(5,426,12350,1,7)" gives phase 0, and any
        /// field after the sixth is ignored. Fewer than five fields gives null, and so do a node id
        /// above 255, text that is not a number, or a null string, through the catch.
        /// </summary>
        public static lss_device_info GetLss_device_info(string load_text)
        {
            try
            {
                load_text = load_text.Replace("(", "").Replace(")", "");
                string[] items = load_text.Split(',');
                if (items.Length >= 5)
                {
                    byte node_id = byte.Parse(items[0]);
                    UInt32 vendor_id = UInt32.Parse(items[1]);
                    UInt32 product_id = UInt32.Parse(items[2]);
                    UInt32 revision_number = UInt32.Parse(items[3]);
                    UInt32 serial_number = UInt32.Parse(items[4]);
                    UInt32 phase = 0;
                    if (items.Length > 5)
                    {
                        phase = UInt32.Parse(items[5]);
                    }

                    return new lss_device_info(vendor_id, product_id, revision_number, serial_number, node_id, phase);
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
    
    }//end of lss_device_info


    public class LSS_SupportedDevices
    {
        public List<LSS_SupportedDevice> list;
        public LSS_SupportedDevice RectCordex;
        public LSS_SupportedDevice Alpha_BCM;
        public LSS_SupportedDevice T2S;

        /// <summary>
        /// The named fields and the list refer to the same objects, so a change made through either
        /// is seen through both. The list order is RectCordex, Alpha_BCM, then T2S.
        /// </summary>
        public LSS_SupportedDevices()
        {
            list = new List<LSS_SupportedDevice>();
            // The node id ranges are 1 to 100 for RectCordex, 0x73 to 0x74 (115 to 116) for
            // Alpha_BCM, and only 0x7D (125) for T2S.
            RectCordex = new LSS_SupportedDevice(
                    0x011B,
                    0x00003039,
                    "RECT CORDEX 4KW",
                    1,
                    100);
            Alpha_BCM = new LSS_SupportedDevice(
                   0x011B,
                   0x0000303a,
                   "Alpha BCM 2V",
                   0x73,
                   0x74);
            T2S= new LSS_SupportedDevice(
              0x01AA,
              0x0000303e,
              "CET_ONDULEUR",
              0x7D,
              0x7D);

            list.Add(RectCordex);
            list.Add(Alpha_BCM);
            list.Add(T2S);
        }


    }

    public class LSS_SupportedDevice
    {
        public UInt32 vendor_id;
        public UInt32 product_id;
        public string description;
        public byte start_id;
        public byte end_id;
        public UInt32 last_found_serial;
        public UInt32 last_found_rev;

        public LSS_SupportedDevice(
        UInt32 _vendor_id,
        UInt32 _product_id,
        string _description,
        byte _start_id,
        byte _end_id
        )
        {
            // These defaults are always overwritten by the arguments below, and last_found_serial
            // and last_found_rev are left at 0.
            description = "";
            start_id = 1;
            end_id = 100;

            vendor_id = _vendor_id;
            product_id = _product_id;
            description = _description;
            start_id = _start_id;
            end_id = _end_id;
        }
    }
}
