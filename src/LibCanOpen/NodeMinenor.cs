/*
 * Answers CANopen SDO read and write requests for the site's DC system from tables of VODEntry
 * objects, each binding a combined index/subindex key to a getter and a setter delegate. A
 * VODEntry adds itself to the list given to its constructor, so building entries is how a table
 * gets filled. NodeMinenor takes DC system 1 from the regular DC systems, or from the Cordex ones
 * only when the regular set has none. It scans that system's VODEntry list for the requested key
 * and answers through the shared cANOpen object. Both reply methods return true only when an
 * answer was sent.
 */
using System;
using System.Collections.Generic;

using Minenor.LibEquipment;

namespace Minenor.LibCanOpen
{
    public class VODEntry
    {
        public UInt32 COEnt_value;
        public Byte length;
        public delegate UInt32 GetValue();
        public GetValue myGetValue;
        public delegate void WriteValue(UInt32 val);
        public WriteValue myWriteValue;
        public int IndexSubIndex;

        public VODEntry(List<VODEntry> list,ushort anIndex, byte aSubIndex, byte alength, GetValue agetvalue,WriteValue aWriteValue)
        {
            length = alength;
            // Packs the 16-bit index above the 8-bit subindex: index 0x2001 with subindex 0x03
            // gives 0x200103, and the reply methods split this key back with >> 8 and a byte cast.
            IndexSubIndex = (anIndex*0x100) + aSubIndex;
            myGetValue = agetvalue;
            myWriteValue = aWriteValue;

            // The entry adds itself to the caller's list as the last constructor step, so a table
            // only ever holds entries whose fields are already set.
            list.Add(this);
        }

    }


    public class NodeMinenor
    {
        private MinenorMonitoringGlobals minenorMonitoringGlobals;

        private List<VODEntry> ListVODEntry;

        public NodeMinenor(MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {
            ListVODEntry = new List<VODEntry>();
            minenorMonitoringGlobals = _minenorMonitoringGlobals; 
        }


        /// <summary>
        /// Takes the first entry of DC system 1 whose key equals AnIndexSubIndex and that has a
        /// getter; entries with the key but no getter are passed over and the scan goes on. Returns
        /// false, with nothing sent, when neither dictionary has key 1 or no entry matches.
        /// </summary>
        public bool ReplySDOUploadRequest(UInt32 AnIndexSubIndex)
        {
            if (minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems.ContainsKey(1))
            {
                DC_System aDC_System = minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1];

                for (int i = 0; i < aDC_System.List_VOD_DCSystem.Count; i++)
                {
                    if (aDC_System.List_VOD_DCSystem[i].IndexSubIndex == AnIndexSubIndex)
                        if (aDC_System.List_VOD_DCSystem[i].myGetValue != null)
                        {
                            // The getter is called at request time, so the reply carries the
                            // current value, sent with the length stored in the entry.
                            uint val = aDC_System.List_VOD_DCSystem[i].myGetValue();

                            // The shift recovers the index and the byte cast keeps the low eight
                            // bits as subindex: 0x200103 gives 0x2001 and 0x03.
                            minenorMonitoringGlobals.cANOpen.SDO_UploadResponse(
                                0x7F,
                                (ushort)(AnIndexSubIndex >> 8),
                                (byte)(AnIndexSubIndex),
                                aDC_System.List_VOD_DCSystem[i].length, val);

                            return true;
                        }
    
                }
                return false;
            }
            else if (minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystemsCordex.ContainsKey(1))
            {
                DC_System_Cordex aDC_System = minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystemsCordex[1];

                for (int i = 0; i < aDC_System.List_VOD_DCSystem.Count; i++)
                {
                    if (aDC_System.List_VOD_DCSystem[i].IndexSubIndex == AnIndexSubIndex)
                        if (aDC_System.List_VOD_DCSystem[i].myGetValue != null)
                        {
                            uint val = aDC_System.List_VOD_DCSystem[i].myGetValue();

                            minenorMonitoringGlobals.cANOpen.SDO_UploadResponse(
                                0x7F,
                                (ushort)(AnIndexSubIndex >> 8),
                                (byte)(AnIndexSubIndex),
                                aDC_System.List_VOD_DCSystem[i].length, val);

                            return true;
                        }

                }
                return false;

            }
            return false;
        }

        /// <summary>
        /// Mirrors ReplySDOUploadRequest, but only matches entries that have a write delegate, and
        /// hands data to that delegate unchanged before acknowledging.
        /// </summary>
        public bool ReplySDODownloadRequest(UInt32 AnIndexSubIndex, Byte length, UInt32 data)
        {
            if (minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems.ContainsKey(1))
            {
                DC_System aDC_System = minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1];

                for (int i = 0; i < aDC_System.List_VOD_DCSystem.Count; i++)
                {
                    if (aDC_System.List_VOD_DCSystem[i].IndexSubIndex == AnIndexSubIndex)
                        if (aDC_System.List_VOD_DCSystem[i].myWriteValue != null)
                        {
                            
                            // The value is written before the acknowledgement is sent, so a write
                            // delegate that throws leaves the request without a response.
                            aDC_System.List_VOD_DCSystem[i].myWriteValue(data);
                            minenorMonitoringGlobals.cANOpen.SDO_DowloadResponse(
                                0x7F,
                                (ushort)(AnIndexSubIndex >> 8),
                                (byte)(AnIndexSubIndex));

                            return true;
                        }

                }
                return false;
            }
            else if (minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystemsCordex.ContainsKey(1))
            {
                DC_System_Cordex aDC_System = minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystemsCordex[1];

                for (int i = 0; i < aDC_System.List_VOD_DCSystem.Count; i++)
                {
                    if (aDC_System.List_VOD_DCSystem[i].IndexSubIndex == AnIndexSubIndex)
                        if (aDC_System.List_VOD_DCSystem[i].myWriteValue != null)
                        {

                            aDC_System.List_VOD_DCSystem[i].myWriteValue(data);
                            minenorMonitoringGlobals.cANOpen.SDO_DowloadResponse(
                                0x7F,
                                (ushort)(AnIndexSubIndex >> 8),
                                (byte)(AnIndexSubIndex));

                            return true;
                        }

                }
                return false;
            }
            return false;
        }

    }

}
