/*
 * Models one CANopen node for a monitoring program. It keeps the node's object-dictionary entries,
 * polls them on a timer, feeds SDO responses back into them and builds identity strings from them.
 * A caller drives polling by calling AskNecessaryRefresh repeatedly. That method sends at most
 * max_msg_in_10ms requests per call from three work queues. When all the queues are empty,
 * Update_Entries_TO_UPDATE refills them from entries whose NextTick has passed. Identity comes
 * either from four CANopen 0x1018 entries or from twenty-five 0x2010 entries, chosen by
 * NodeIsNotLSS. Get_Node_Extension_Full_Object uses reflection over GetListOfTYpes to build a
 * specialised subclass and copies the identity values into it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Minenor.LibCan;
using Minenor.LibTime;
using Minenor.LibEquipment;
using Minenor.LibElements;
using System.Reflection;

namespace Minenor.LibCanOpen
{
    /// <summary>
    /// Base node shared by all node subtypes. Liveness is tracked two ways: a raw tick of the last
    /// SDO traffic, and a heartbeat timer that gates all polling.
    /// </summary>
    public class CanOpenNode
    {
        public CanOpenNodeType myCanOpenNodeType;
        public bool IsEmulated;
        public Minenor.LibEquipment.Equipment myEquipmentLink = null;

        /// <summary>
        /// Get_Node_Extension_Full_Object looks this method up by name on every listed type and
        /// invokes it statically. The default GetMethod lookup does not return inherited static
        /// methods, so a subtype that does not declare its own is skipped rather than reaching this
        /// false.
        /// </summary>
        public static bool Node_IsOfMyType(CanOpenNode anode)
        {
            return (false);
        }

        /// <summary>
        /// When true, identity is read from 0x2010 subindices 1 to 25 (theStdOD). When false, it is
        /// read from 0x1018 subindices 1 to 4 (theCAnOpenStdEntry). Only the set chosen at
        /// construction is created; the other set's fields stay null.
        /// </summary>
        public bool NodeIsNotLSS;
        /// <summary>
        /// Added to 0x580 to form the COB-ID in SendEmulValue. A value of 0 makes
        /// AskNecessaryRefresh skip all polling.
        /// </summary>
        public UInt32 myNodeId;
        /// <summary>
        /// The heartbeat timeout is this value times 150 ms, i.e. one and a half times the value
        /// counted in 100 ms steps. The default 100 gives 15000 ms.
        /// </summary>
        public int HeartBeatTime100ms;

        /// <summary>
        /// A null value counts as timed out: HeartBeatTimeOut returns true until
        /// ResetHeartBeatTimeOut starts a new timer.
        /// </summary>
        public WaitForTicks WaitHeartBeatTimeOut = null;

        /// <summary>
        /// Milliseconds between the last two ResetHeartBeatTimeOut calls, or 0 when there was no
        /// running timer to measure from.
        /// </summary>
        public int ms_between_HeartBeat;
        /// <summary>
        /// Environment.TickCount of the last SDO response or reset. Compared by subtraction, so it
        /// stays correct across the counter wrapping.
        /// </summary>
        public int Tick_LastCANMsgReceived;
        public void Reset_Tick_LastCANMsgReceived()
        {
            Tick_LastCANMsgReceived = System.Environment.TickCount;
        }
        /// <summary>
        /// Unchecked int subtraction keeps the difference right even if TickCount wrapped to
        /// negative, for gaps under about 24.8 days. Example: last 1000, now 6500, limit 5000 gives
        /// 5500 &gt; 5000, so true.
        /// </summary>
        public bool DeviceIsNotRespondingSince(int time_in_ms)
        {
            int tick_now = System.Environment.TickCount;
            int ms_since_last_canopen_msg = tick_now - Tick_LastCANMsgReceived;
            return (ms_since_last_canopen_msg > time_in_ms);
        }

        /// <summary>
        /// Restarts the heartbeat timer. It first records how long the previous timer had been
        /// running, so the order of these steps matters: after the new WaitForTicks replaces the
        /// old one, the interval can no longer be measured.
        /// </summary>
        public void ResetHeartBeatTimeOut()
        {
            Reset_Tick_LastCANMsgReceived();
            if (WaitHeartBeatTimeOut != null)
                ms_between_HeartBeat = System.Environment.TickCount - WaitHeartBeatTimeOut.StartTicks;
            else
                ms_between_HeartBeat = 0;
            // Example: HeartBeatTime100ms = 100 gives a wait of 100 * 150 = 15000 ms.
            WaitHeartBeatTimeOut = new WaitForTicks(TimeSpan.FromMilliseconds(HeartBeatTime100ms * 150));
        }

        public bool NodeFullyCreated;

        /// <summary>
        /// Keyed by the combined index and subindex integer that the SDO response handlers receive.
        /// A key with no entry is silently ignored by those handlers.
        /// </summary>
        public Dictionary<int, ODEnt> Entries_Global_Dico;
        /// <summary>
        /// Polled separately from the dictionary and queued into Entries_TPDOEnt_TO_UPDATE.
        /// </summary>
        public List<TPDOEnt> Entries_TPDOEnt;
        /// <summary>
        /// Multi-segment entries. Only one segmented transfer is followed at a time, through
        /// busy_ODEnt_SEGMENTED.
        /// </summary>
        public List<ODEnt_SEGMENTED> Entries_Segmented;

        public delegate void onReceivedSHeartBeat(byte aStateHearBeat);
        public onReceivedSHeartBeat OnReceivedSHeartBeat;

        public TPDOEnt TPDO_1;
        public TPDOEnt TPDO_2;
        public TPDOEnt TPDO_3;
        public TPDOEnt TPDO_4;

        public delegate void onNoHeartBeat();
        public onNoHeartBeat OnNoHeartBeat; 

        public CAnOpenStdEntry theCAnOpenStdEntry;
        public StdODDaltalia theStdOD;
        public MinenorMonitoringGlobals minenorMonitoringGlobals;
        /// <summary>
        /// Start index of the segmented-entry scan in Update_Entries_TO_UPDATE; entries below it
        /// are never queued.
        /// </summary>
        public int last_a;
        public int last_category;

        /// <summary>
        /// Builds a new key-to-subtype table on each call. Keys must be unique, since
        /// Dictionary.Add throws on a duplicate. Node_Extension_BIOM appears under both "4" and
        /// "10", so its test runs twice.
        /// </summary>
        public static Dictionary<string, Type> GetListOfTYpes()
        {
            Dictionary<string, Type> TypeList = new Dictionary<string, Type>();
            TypeList.Add("RectCordex", typeof(Node_Rectifier_Alpha));
            TypeList.Add("MCU", typeof(Node_MCU));
            TypeList.Add("1", typeof(Node_Extension_CIDT07));
            TypeList.Add("2", typeof(Node_Extension_CIDR08));
            TypeList.Add("3", typeof(Node_Extension_TORNENIA));
            TypeList.Add("4", typeof(Node_Extension_BIOM));
            TypeList.Add("5", typeof(Node_Extension_OperaNet));
            TypeList.Add("6", typeof(Node_Extension_UCCMCU));
            TypeList.Add("7", typeof(Node_Extension_Alpha_BCM2V));
            TypeList.Add("8", typeof(Node_Central));
            TypeList.Add("9", typeof(Node_CDM));
            TypeList.Add("10", typeof(Node_Extension_BIOM));
            TypeList.Add("11", typeof(Node_LVD));
            TypeList.Add("12", typeof(Node_T2S));
            TypeList.Add("RectDaltalia",typeof(Node_Rectifier));
            return (TypeList);
        }



        /// <summary>
        /// For each listed type, invokes its static Node_IsOfMyType with this generic node. The
        /// first type that answers true and has a (MinenorMonitoringGlobals, UInt32) constructor is
        /// instantiated. Its identity values and node id are copied from this node and the new
        /// object is returned. Returns null when no type matches. Which match wins depends on the
        /// dictionary's enumeration order.
        /// </summary>
        public object Get_Node_Extension_Full_Object()
        {
            Dictionary<string, Type> NodeList = GetListOfTYpes();
            foreach (string KeyType in NodeList.Keys)
            {
                MethodInfo m = NodeList[KeyType].GetMethod("Node_IsOfMyType");
                if (m != null)
                {
                    // A null target is passed because the method is static; the result is boxed,
                    // hence the null check and the cast to bool.
                    Object oResult = m.Invoke(null, new Object[] { this });
                    if (oResult != null)
                        if ((bool)oResult == true)
                        {
                            // A type whose constructor signature differs is passed over, and the
                            // search goes on to the next key.
                            ConstructorInfo constructor = NodeList[KeyType].GetConstructor(new Type[] { typeof(MinenorMonitoringGlobals), typeof(UInt32) });
                            if (constructor != null)
                            {
                                Object o = constructor.Invoke(new Object[] { minenorMonitoringGlobals, myNodeId });
                                if (o != null)
                                {
                                    ((CanOpenNode)o).CopyStandardInfoFrom(this);
                                    ((CanOpenNode)o).myNodeId = (UInt32)myNodeId;
                                    return (o);
                                }
                            }
                        }
                }
            }
            return (null);
        }

        /// <summary>
        /// Copies the flag first, and then the flag chooses which identity set to copy. Each value
        /// is pushed with EmulValue. This node must have been constructed with the same flag value,
        /// because only that set's entries were created here.
        /// </summary>
        public void CopyStandardInfoFrom(CanOpenNode old_node)
        {
            NodeIsNotLSS = old_node.NodeIsNotLSS;

            if (NodeIsNotLSS == false)
            {
                theCAnOpenStdEntry.OD_VendorId.EmulValue(old_node.theCAnOpenStdEntry.OD_VendorId.value);
                theCAnOpenStdEntry.OD_ProductCode.EmulValue(old_node.theCAnOpenStdEntry.OD_ProductCode.value);
                theCAnOpenStdEntry.OD_RevisionNumber.EmulValue(old_node.theCAnOpenStdEntry.OD_RevisionNumber.value);
                theCAnOpenStdEntry.OD_SerialNumber.EmulValue(old_node.theCAnOpenStdEntry.OD_SerialNumber.value);
            }
            else
            {
                theStdOD.OD_HW12NC_0.EmulValue(old_node.theStdOD.OD_HW12NC_0.value);
                theStdOD.OD_HW12NC_1.EmulValue(old_node.theStdOD.OD_HW12NC_1.value);
                theStdOD.OD_HW12NC_2.EmulValue(old_node.theStdOD.OD_HW12NC_2.value);
                theStdOD.OD_HW12NC_3.EmulValue(old_node.theStdOD.OD_HW12NC_3.value);
                theStdOD.OD_HWRev.EmulValue(old_node.theStdOD.OD_HWRev.value);
                theStdOD.OD_SW12NC_0.EmulValue(old_node.theStdOD.OD_SW12NC_0.value);
                theStdOD.OD_SW12NC_1.EmulValue(old_node.theStdOD.OD_SW12NC_1.value);
                theStdOD.OD_SW12NC_2.EmulValue(old_node.theStdOD.OD_SW12NC_2.value);
                theStdOD.OD_SW12NC_3.EmulValue(old_node.theStdOD.OD_SW12NC_3.value);
                theStdOD.OD_SWRev.EmulValue(old_node.theStdOD.OD_SWRev.value);
                theStdOD.OD_MFG_ID0.EmulValue(old_node.theStdOD.OD_MFG_ID0.value);
                theStdOD.OD_MFG_ID1.EmulValue(old_node.theStdOD.OD_MFG_ID1.value);
                theStdOD.OD_MFG_ID2.EmulValue(old_node.theStdOD.OD_MFG_ID2.value);
                theStdOD.OD_MFG_ID3.EmulValue(old_node.theStdOD.OD_MFG_ID3.value);
                theStdOD.OD_MFG_WB.EmulValue(old_node.theStdOD.OD_MFG_WB.value);
                theStdOD.OD_MFG_DATE0.EmulValue(old_node.theStdOD.OD_MFG_DATE0.value);
                theStdOD.OD_MFG_DATE1.EmulValue(old_node.theStdOD.OD_MFG_DATE1.value);
                theStdOD.OD_PRODUCTNAME_0.EmulValue(old_node.theStdOD.OD_PRODUCTNAME_0.value);
                theStdOD.OD_PRODUCTNAME_1.EmulValue(old_node.theStdOD.OD_PRODUCTNAME_1.value);
                theStdOD.OD_PRODUCTNAME_2.EmulValue(old_node.theStdOD.OD_PRODUCTNAME_2.value);
                theStdOD.OD_PRODUCTNAME_3.EmulValue(old_node.theStdOD.OD_PRODUCTNAME_3.value);
                theStdOD.OD_PRODUCTNAME_4.EmulValue(old_node.theStdOD.OD_PRODUCTNAME_4.value);
                theStdOD.OD_PRODUCTNAME_5.EmulValue(old_node.theStdOD.OD_PRODUCTNAME_5.value);
                theStdOD.OD_PRODUCTNAME_6.EmulValue(old_node.theStdOD.OD_PRODUCTNAME_6.value);
                theStdOD.OD_PRODUCTNAME_7.EmulValue(old_node.theStdOD.OD_PRODUCTNAME_7.value);
            }
        }

        /// <summary>
        /// Writes only when the value differs and the target is currently valid. An invalid target
        /// keeps its old value and stays invalid.
        /// </summary>
        public void CheckAndUpdateIfNecessary(float source, ODEnt_Float target)
        {
            if (target.value != source && target.valid)
            {
                target.value = source;
            }
        }
        /// <summary>
        /// Defaults are set first, and then the constructor argument overrides NodeIsNotLSS. The
        /// collections are created before any ODEnt_UInt receives this, so they already exist when
        /// the entry constructors run. The call ends with ResetHeartBeatTimeOut; because no timer
        /// exists yet, ms_between_HeartBeat starts at 0 and a fresh heartbeat wait begins.
        /// </summary>
        public CanOpenNode(MinenorMonitoringGlobals _minenorMonitoringGlobals, UInt32 aNodeId, bool _NodeHasDaltaliaODSoftReference)
        {
            NodeIsNotLSS = true;
            HeartBeatTime100ms = 100;
            Tick_LastCANMsgReceived = System.Environment.TickCount;
            busy_ODEnt_SEGMENTED_tick_start = System.Environment.TickCount;
            theCAnOpenStdEntry = new CAnOpenStdEntry();
            theStdOD = new StdODDaltalia();
            global_next_tick = System.Environment.TickCount;
            Entries_TO_UPDATE = new List<ODEnt>();
            Entries_TPDOEnt_TO_UPDATE = new List<TPDOEnt>();
            Entries_Segmented_TO_UPDATE = new List<ODEnt_SEGMENTED>();
            // One request per AskNecessaryRefresh call, so each queue item costs one call.
            max_msg_in_10ms = 1;

            NodeIsNotLSS = _NodeHasDaltaliaODSoftReference;
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
            myNodeId = (UInt32)aNodeId;
            Entries_TPDOEnt = new List<TPDOEnt>();
            Entries_Segmented = new List<ODEnt_SEGMENTED>();
            Entries_Global_Dico = new Dictionary<int, ODEnt>();

            if (NodeIsNotLSS == true)
            {
                // Subindices 1 to 25 of 0x2010. The two revision entries are 1 byte long; every
                // other entry is 4 bytes and holds four characters of a packed ASCII field.
                theStdOD.OD_HW12NC_0 = new ODEnt_UInt(this, 0x2010, 1, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_HW12NC_1 = new ODEnt_UInt(this, 0x2010, 2, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_HW12NC_2 = new ODEnt_UInt(this, 0x2010, 3, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_HW12NC_3 = new ODEnt_UInt(this, 0x2010, 4, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_HWRev = new ODEnt_UInt(this, 0x2010, 5, 1, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_SW12NC_0 = new ODEnt_UInt(this, 0x2010, 6, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_SW12NC_1 = new ODEnt_UInt(this, 0x2010, 7, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_SW12NC_2 = new ODEnt_UInt(this, 0x2010, 8, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_SW12NC_3 = new ODEnt_UInt(this, 0x2010, 9, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_SWRev = new ODEnt_UInt(this, 0x2010, 10, 1, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_MFG_ID0 = new ODEnt_UInt(this, 0x2010, 11, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_MFG_ID1 = new ODEnt_UInt(this, 0x2010, 12, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_MFG_ID2 = new ODEnt_UInt(this, 0x2010, 13, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_MFG_ID3 = new ODEnt_UInt(this, 0x2010, 14, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_MFG_WB = new ODEnt_UInt(this, 0x2010, 15, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_MFG_DATE0 = new ODEnt_UInt(this, 0x2010, 16, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_MFG_DATE1 = new ODEnt_UInt(this, 0x2010, 17, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_PRODUCTNAME_0 = new ODEnt_UInt(this, 0x2010, 18, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_PRODUCTNAME_1 = new ODEnt_UInt(this, 0x2010, 19, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_PRODUCTNAME_2 = new ODEnt_UInt(this, 0x2010, 20, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_PRODUCTNAME_3 = new ODEnt_UInt(this, 0x2010, 21, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_PRODUCTNAME_4 = new ODEnt_UInt(this, 0x2010, 22, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_PRODUCTNAME_5 = new ODEnt_UInt(this, 0x2010, 23, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_PRODUCTNAME_6 = new ODEnt_UInt(this, 0x2010, 24, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theStdOD.OD_PRODUCTNAME_7 = new ODEnt_UInt(this, 0x2010, 25, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
            }
            else
            {
                // Standard 0x1018 identity entries. This branch also raises HeartBeatTime100ms far
                // above the default 100.
                theCAnOpenStdEntry.OD_VendorId = new ODEnt_UInt(this, 0x1018, 1, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theCAnOpenStdEntry.OD_ProductCode = new ODEnt_UInt(this, 0x1018, 2, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theCAnOpenStdEntry.OD_RevisionNumber = new ODEnt_UInt(this, 0x1018, 3, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                theCAnOpenStdEntry.OD_SerialNumber = new ODEnt_UInt(this, 0x1018, 4, 4, 3600000, SomeDelegates.OD_UIntDelegate_Nothing);
                HeartBeatTime100ms = 99999999;
            }
            Reset_Tick_LastCANMsgReceived();
            ResetHeartBeatTimeOut();
        }

        // DC mode of an MCU (Node_MCU.CO_DC_Mode)
        public enum DCMode
        {
            Float = 0,
            Discharge = 3
        }

        /// <summary>
        /// Byte values of the CANopen NMT state carried in a heartbeat message.
        /// </summary>
        public enum StateHeartBeatType : byte
        {
            BOOT_UP = 0x00,
            STOPPED = 0x04,
            OPERATIONAL = 0x05,
            PRE_OPERATIONAL = 0x7F
        };

        /// <summary>
        /// Adds seven identity rows, with ids 1 to 4 and 6 to 8. Each row gets a lambda, so the
        /// property is read again on every access. For 0x2010 nodes, reading a row whose parts are
        /// not yet valid calls ForceRefresh on those parts.
        /// </summary>
        public void AddDaltaliaStandardDescriptionTable(List<ElementDescription> TableDescription)
        {
            ElementDescription ab;
            ab = new ElementDescription(TableDescription, 1, "Product Name", "Product Info", "", () => ProductName, null, "The commercial name of the extension card.");

            ab = new ElementDescription(TableDescription, 2, "Hardware Reference", "Product Info", "", () => HW_Info, null, "The hardware refence");

            ab = new ElementDescription(TableDescription, 3, "Hardware Revision", "Product Info", "", () => HWRev, null, "The hardware revision");

            ab = new ElementDescription(TableDescription, 4, "Software Reference", "Product Info", "", () => SW_Info, null, "The software reference");

            ab = new ElementDescription(TableDescription, 6, "Serial Number", "Product Info", "", () => MFG_WB, null, "The serial number.");

            ab = new ElementDescription(TableDescription, 7, "Manufacturing ID", "Product Info", "", () => MFG_ID, null, "The production batch id."); ;

            ab = new ElementDescription(TableDescription, 8, "Manufacturing Date", "Product Info", "", () => MFG_DATE, null, "The production date.");
        }


        /// <summary>
        /// True only when all four 0x1018 entries are valid. It dereferences those entries, so it
        /// needs a node built with NodeIsNotLSS false.
        /// </summary>
        public bool CANOpenStdEntryReceivedComplete
        {
            get
            {
                if (this.theCAnOpenStdEntry.OD_VendorId.valid &&
                    this.theCAnOpenStdEntry.OD_ProductCode.valid &&
                    this.theCAnOpenStdEntry.OD_RevisionNumber.valid &&
                    this.theCAnOpenStdEntry.OD_SerialNumber.valid
                   )
                {
                    return (true);
                }
                return (false);
            }
        }

        /// <summary>
        /// Reading this has a side effect. Once the timer has expired, the timer is dropped, and
        /// every later read returns true until ResetHeartBeatTimeOut runs again.
        /// </summary>
        public bool HeartBeatTimeOut
        {
            get
            {
                if (WaitHeartBeatTimeOut == null)
                    return (true);
                if (WaitHeartBeatTimeOut.TimeIsUp == false)
                    return (false);
                WaitHeartBeatTimeOut = null;
                return (true);
            }
        }

        /// <summary>
        /// Takes SW_Info with spaces turned into underscores, requires exactly 14 characters, and
        /// checks that the file name starts with the first 12 of them. Example: "AB 1234 567 89"
        /// becomes "AB_1234_567_89", so "AB_1234_567_90.bin" matches. "unknown" has 7 characters
        /// and always fails.
        /// </summary>
        public bool IsCompatibleWithSoftware(string file)
        {
            string swinfo = SW_Info;
            swinfo = swinfo.Replace(' ', '_');
            if (swinfo.Length != 14)
                return (false);

            if (file.StartsWith(swinfo.Substring(0, 12)) == false)
                return (false);

            return (true);
        }


        /// <summary>
        /// Rebuilds the work queues, but only when all three are empty and global_next_tick has
        /// been reached. Entries with RefreshTimems 0 are never queued. Due entries are queued. The
        /// wake-up tick is set to 1000 ms ahead and then pulled back to the earliest NextTick still
        /// in the future. Example: at now 5000, an entry due at 4990 is queued and one due at 5300
        /// lowers the wake-up from about 6000 to 5300.
        /// </summary>
        public void Update_Entries_TO_UPDATE()
        {
            if (Entries_TO_UPDATE.Count > 0)
                return;
            if (Entries_Segmented_TO_UPDATE.Count > 0)
                return;
            if (Entries_TPDOEnt_TO_UPDATE.Count > 0)
                return;

            int tick_now = System.Environment.TickCount;
            int tick_to_wait = global_next_tick - tick_now;
            // A positive gap means the next due time has not come yet. Subtraction keeps this test
            // right across TickCount wraparound.
            if (tick_to_wait > 0)// above 0 - wait
                return;

            global_next_tick = System.Environment.TickCount + 1000;

            int next_refresh_tick;
            foreach (ODEnt anObjectEntry in Entries_Global_Dico.Values)
            {
                next_refresh_tick = anObjectEntry.NextTick;
                if (anObjectEntry.RefreshTimems == 0)
                    continue;
                if ((next_refresh_tick - tick_now) < 0)
                    Entries_TO_UPDATE.Add(anObjectEntry);
                else if ((next_refresh_tick - global_next_tick) < 0)
                    global_next_tick = next_refresh_tick;
            }
            for (int i = 0; i < Entries_TPDOEnt.Count; i++)
            {
                next_refresh_tick = Entries_TPDOEnt[i].NextTick;
                if (Entries_TPDOEnt[i].RefreshTimems == 0)
                    continue;
                if ((next_refresh_tick - tick_now) < 0)
                    Entries_TPDOEnt_TO_UPDATE.Add(Entries_TPDOEnt[i]);
                else if ((next_refresh_tick - global_next_tick) < 0)
                    global_next_tick = next_refresh_tick;
            }
            // Unlike the two loops above, this one starts at last_a instead of 0.
            for (int i = last_a; i < Entries_Segmented.Count; i++)
            {
                next_refresh_tick = Entries_Segmented[i].NextTick;
                if (Entries_Segmented[i].RefreshTimems == 0)
                    continue;
                if ((next_refresh_tick - tick_now) < 0)
                    Entries_Segmented_TO_UPDATE.Add(Entries_Segmented[i]);
                else if ((next_refresh_tick - global_next_tick) < 0)
                    global_next_tick = next_refresh_tick;
            }
        }
        public List<ODEnt> Entries_TO_UPDATE;
        public List<TPDOEnt> Entries_TPDOEnt_TO_UPDATE;
        public List<ODEnt_SEGMENTED> Entries_Segmented_TO_UPDATE;

        /// <summary>
        /// Request budget for one AskNecessaryRefresh call, shared by all three queues in priority
        /// order.
        /// </summary>
        private int max_msg_in_10ms;
        /// <summary>
        /// Polling runs only with a nonzero node id, a live heartbeat and no segmented transfer in
        /// progress. Plain entries go first, then one TPDO entry, then one segmented entry, until
        /// the budget is spent. With the budget of 1, a TPDO entry is asked only once the plain
        /// queue is empty. The queues are refilled only when all three end empty. Because
        /// &amp;&amp; short-circuits, HeartBeatTimeOut and its side effect are evaluated only when
        /// myNodeId is nonzero.
        /// </summary>
        public void AskNecessaryRefresh()
        {
            if (myNodeId != 0 && HeartBeatTimeOut == false && busy_ODEnt_SEGMENTED == null)
            {
                int real_nb_message = 0;
                for (int i = 0; i < max_msg_in_10ms && i < Entries_TO_UPDATE.Count; i++)
                {
                    Entries_TO_UPDATE[i].AskRefresh();
                    real_nb_message++;
                }
                // Sent items are removed from the front only after the loop, so the indices used
                // while asking stay stable.
                for (int i = 0; i < real_nb_message; i++)
                {
                    Entries_TO_UPDATE.RemoveAt(0);
                }
                if (real_nb_message >= max_msg_in_10ms)
                    return;
                if (Entries_TPDOEnt_TO_UPDATE.Count > 0)
                {
                    Entries_TPDOEnt_TO_UPDATE[0].AskRefresh();
                    Entries_TPDOEnt_TO_UPDATE.RemoveAt(0);
                    real_nb_message++;
                }
                if (real_nb_message >= max_msg_in_10ms)
                    return;
                // No budget check follows this step, so it can run after the TPDO step has used
                // the budget.
                if (Entries_Segmented_TO_UPDATE.Count > 0)
                {
                    Entries_Segmented_TO_UPDATE[0].AskRefresh();
                    Entries_Segmented_TO_UPDATE.RemoveAt(0);
                    real_nb_message++;
                }
                if (Entries_TO_UPDATE.Count > 0)
                    return;
                if (Entries_Segmented_TO_UPDATE.Count > 0)
                    return;
                if (Entries_TPDOEnt_TO_UPDATE.Count > 0)
                    return;
                // UPdate the list of things to update
                Update_Entries_TO_UPDATE();

            }
            else if (busy_ODEnt_SEGMENTED != null && ((System.Environment.TickCount - busy_ODEnt_SEGMENTED_tick_start) > 20000))
            {
                // A segmented transfer stuck for more than 20000 ms is abandoned. Setting its
                // NextTick to now makes it due again at the next rebuild, and clearing the busy
                // slot lets polling resume.
                busy_ODEnt_SEGMENTED.NextTick = System.Environment.TickCount;
                busy_ODEnt_SEGMENTED = null;
                minenorMonitoringGlobals.debug.AddToList_Debug("CANOpen SDO Segmented Error - Node:" + myNodeId.ToString() + " - resetting request");
            }
        }


        /// <summary>
        /// Sums 1000 / RefreshTimems over the dictionary entries, which gives refreshes per second.
        /// Example: entries at 500 ms and 2000 ms give 2 + 0.5 = 2.5. Entries at 0 are skipped, and
        /// the TPDO and segmented lists are not counted.
        /// </summary>
        public float GetotalUploadBySecond()
        {
            float total_bytes = 0;
            foreach (ODEnt anObjectEntry in Entries_Global_Dico.Values)
            {
                if (anObjectEntry.RefreshTimems != 0)
                    total_bytes = total_bytes + (1000 / (float)anObjectEntry.RefreshTimems);
            }
            return (total_bytes);
        }

        /// <summary>
        /// While non-null, AskNecessaryRefresh sends nothing, and segment payloads are routed to
        /// this entry.
        /// </summary>
        public ODEnt_SEGMENTED busy_ODEnt_SEGMENTED;
        public int busy_ODEnt_SEGMENTED_tick_start;

        /// <summary>
        /// Every response counts as traffic for liveness, even one for an unknown key. For a known
        /// key, only WriteSuccess is set.
        /// </summary>
        public void OnSDODownloadResponse(int anIndexSubIndex)
        {
            Reset_Tick_LastCANMsgReceived();
            if (Entries_Global_Dico.ContainsKey(anIndexSubIndex) == true)
                Entries_Global_Dico[anIndexSubIndex].WriteSuccess = true;
            else
            {
            }
        }



        /// <summary>
        /// A segment that arrives with no busy transfer is dropped after the liveness reset.
        /// </summary>
        public void OnSDOSegmentedUploadResponse(byte[] array)
        {
            Reset_Tick_LastCANMsgReceived();
            if (busy_ODEnt_SEGMENTED != null)
                busy_ODEnt_SEGMENTED.NewSegmentReceived(array);
        }
        /// <summary>
        /// A dictionary hit stores the value. Otherwise the value goes, as a length, to the first
        /// segmented entry whose IndexSubIndexMatch accepts the key. The break stops later matches
        /// from also receiving it.
        /// </summary>
        public void OnSDOUploadResponse(int anIndexSubIndex, UInt32 value)
        {
            Reset_Tick_LastCANMsgReceived();
            if (Entries_Global_Dico.ContainsKey(anIndexSubIndex) == true)
                Entries_Global_Dico[anIndexSubIndex].NewRefresh(value);
            else
            {
                foreach (ODEnt_SEGMENTED aSegmentedEntry in Entries_Segmented)
                {
                    if (aSegmentedEntry.IndexSubIndexMatch(anIndexSubIndex) == true)
                    {
                        aSegmentedEntry.NewRefresh_Length(value);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Stores the abort code and clears valid. The identity properties then return "unknown"
        /// for that entry and ask ForceRefresh again; CheckAndUpdateIfNecessary also stops writing
        /// it.
        /// </summary>
        public void OnSDOUploadResponseERROR(int anIndexSubIndex, UInt32 error_code)
        {
            Reset_Tick_LastCANMsgReceived();
            if (Entries_Global_Dico.ContainsKey(anIndexSubIndex) == true)
            {
                Entries_Global_Dico[anIndexSubIndex].SDO_AbortErrorCode = error_code;
                Entries_Global_Dico[anIndexSubIndex].valid = false;
            }
            else
            {
            }
        }

        /// <summary>
        /// The four 0x1018 identity entries, filled in by the constructor only when NodeIsNotLSS is
        /// false. The node holds this as a field, so its members can be assigned in place.
        /// </summary>
        public struct CAnOpenStdEntry
        {
            public ODEnt_UInt OD_VendorId;
            public ODEnt_UInt OD_ProductCode;
            public ODEnt_UInt OD_RevisionNumber;
            public ODEnt_UInt OD_SerialNumber;
        }



        /// <summary>
        /// References to the twenty-five 0x2010 entries. Consecutive parts are joined by
        /// Get_String_FromArray: four for each of HW12NC, SW12NC and MFG_ID, two for MFG_DATE and
        /// eight for PRODUCTNAME.
        /// </summary>
        public struct StdODDaltalia
        {
            public ODEnt_UInt OD_HW12NC_0;
            public ODEnt_UInt OD_HW12NC_1;
            public ODEnt_UInt OD_HW12NC_2;
            public ODEnt_UInt OD_HW12NC_3;
            public ODEnt_UInt OD_HWRev;
            public ODEnt_UInt OD_SW12NC_0;
            public ODEnt_UInt OD_SW12NC_1;
            public ODEnt_UInt OD_SW12NC_2;
            public ODEnt_UInt OD_SW12NC_3;
            public ODEnt_UInt OD_SWRev;
            public ODEnt_UInt OD_MFG_ID0;
            public ODEnt_UInt OD_MFG_ID1;
            public ODEnt_UInt OD_MFG_ID2;
            public ODEnt_UInt OD_MFG_ID3;
            public ODEnt_UInt OD_MFG_WB;
            public ODEnt_UInt OD_MFG_DATE0;
            public ODEnt_UInt OD_MFG_DATE1;
            public ODEnt_UInt OD_PRODUCTNAME_0;
            public ODEnt_UInt OD_PRODUCTNAME_1;
            public ODEnt_UInt OD_PRODUCTNAME_2;
            public ODEnt_UInt OD_PRODUCTNAME_3;
            public ODEnt_UInt OD_PRODUCTNAME_4;
            public ODEnt_UInt OD_PRODUCTNAME_5;
            public ODEnt_UInt OD_PRODUCTNAME_6;
            public ODEnt_UInt OD_PRODUCTNAME_7;
        }



        public static class ExtensionTypes
        {
            public const string ExtensionTORNENIA = "SOFT 000003";
            public const string ExtensionBIOM = "SOFT 000037";
            public const string ExtensionOperaNet = "SOFT 000094";
            public const string ExtensionCIDTO7 = "SOFT 000095";
            public const string ExtensionCIDRO8 = "SOFT 000096";
            public const string ExtensionStdIOForUCC = "SOFT 000099";
        }

        /// <summary>
        /// Builds an expedited SDO upload response for the entry and injects it into the driver as
        /// if it had been received. The byte-0 size bits hold 4 - length, so the length must be 1
        /// to 4. Example: length 2 gives 0x43 | (2 &lt;&lt; 2) = 0x4B and a frame length of 6.
        /// </summary>
        public void SendEmulValue(ODEnt anEntry)
        {
            CANMsg canmsg = new CANMsg();
            canmsg.id = (UInt32)(myNodeId + 0x580);

            canmsg.data[0] = (byte)(0x43 | ((4 - anEntry.length) << 2));
            // Index low byte first, then high byte, then subindex. The value follows from byte 4,
            // least significant byte first.
            canmsg.data[1] = (byte)(anEntry.Index);
            canmsg.data[2] = (byte)(anEntry.Index >> 8);
            canmsg.data[3] = (byte)(anEntry.SubIndex);
            canmsg.length = (byte)(4 + anEntry.length);

            for (int i = 0; i < anEntry.length; i++)
                canmsg.data[4 + i] = (byte)(anEntry.COEnt_value >> (i * 8));
            minenorMonitoringGlobals.cANDriver.AddSimulatedReceivedMsg(canmsg);
        }

        /// <summary>
        /// In emulation, a download on a known entry is answered by echoing that entry's current
        /// raw value through SendEmulValue.
        /// </summary>
        public void EmulSDODownloadResponse(int anIndexSubIndex)
        {
            Reset_Tick_LastCANMsgReceived();
            if (Entries_Global_Dico.ContainsKey(anIndexSubIndex) == true)
            {
                SendEmulValue(Entries_Global_Dico[anIndexSubIndex]);
            }
            else
            {
            }
        }

        /// <summary>
        /// In emulation, the value is stored as the entry's raw COEnt_value; unknown keys are
        /// ignored.
        /// </summary>
        public void EmulSDOUploadResponse(int anIndexSubIndex, UInt32 value)
        {
            Reset_Tick_LastCANMsgReceived();
            if (Entries_Global_Dico.ContainsKey(anIndexSubIndex) == true)
                Entries_Global_Dico[anIndexSubIndex].COEnt_value = value;
            else
            {
            }
        }

        /// <summary>
        /// Unpacks each UInt32 into four bytes, least significant first, and decodes them as ASCII.
        /// Example: 0x00004241 gives the bytes 41 42 00 00, which is "AB" followed by two NULs.
        /// Bytes above 0x7F decode as '?'.
        /// </summary>
        private String Get_String_FromArray(UInt32[] anArray)
        {
            Encoding encoding = Encoding.ASCII;
            String s = "";
            int anArrayLength = anArray.Length;
            byte[] anByteArray = new byte[anArrayLength * 4];
            for (int i = 0; i < anArrayLength; i++)
            {
                anByteArray[(4 * i) + 0] = (byte)(anArray[i] & 0x000000FF);
                anByteArray[(4 * i) + 1] = (byte)((anArray[i] & 0x0000FF00) >> 8);
                anByteArray[(4 * i) + 2] = (byte)((anArray[i] & 0x00FF0000) >> 16);
                anByteArray[(4 * i) + 3] = (byte)((anArray[i] & 0xFF000000) >> 24);
            }
            s = encoding.GetString(anByteArray, 0, anArrayLength * 4);
            return (s);
        }

        /// <summary>
        /// For 0x1018 nodes, returns "vendor/product" in decimal. For 0x2010 nodes, decodes the 16
        /// bytes and cuts at the first NUL. A full 16 bytes with no NUL counts as "unknown". Parts
        /// that are not yet valid trigger ForceRefresh and also give "unknown".
        /// </summary>
        public string HW_Info_Default
        {
            get
            {
                String s;
                if (NodeIsNotLSS == false)
                {
                    UInt32 first_part = this.theCAnOpenStdEntry.OD_VendorId.value;
                    return (first_part.ToString() + "/" + this.theCAnOpenStdEntry.OD_ProductCode.value.ToString());
                }
                else
                {
                    if (this.theStdOD.OD_HW12NC_0.valid &&
                        this.theStdOD.OD_HW12NC_1.valid &&
                        this.theStdOD.OD_HW12NC_2.valid &&
                        this.theStdOD.OD_HW12NC_3.valid)
                    {
                        s = Get_String_FromArray(new UInt32[] { this.theStdOD.OD_HW12NC_0.value, this.theStdOD.OD_HW12NC_1.value, this.theStdOD.OD_HW12NC_2.value, this.theStdOD.OD_HW12NC_3.value });
                        int i = s.IndexOf('\0');
                        if (i != -1)
                            return (s.Substring(0, i));
                        else
                            return ("unknown");
                    }
                    else
                    {
                        if (this.theStdOD.OD_HW12NC_0.valid == false)
                            this.theStdOD.OD_HW12NC_0.ForceRefresh();
                        if (this.theStdOD.OD_HW12NC_1.valid == false)
                            this.theStdOD.OD_HW12NC_1.ForceRefresh();
                        if (this.theStdOD.OD_HW12NC_2.valid == false)
                            this.theStdOD.OD_HW12NC_2.ForceRefresh();
                        if (this.theStdOD.OD_HW12NC_3.valid == false)
                            this.theStdOD.OD_HW12NC_3.ForceRefresh();
                    }
                    return ("unknown");
                }
            }
        }

        /// <summary>
        /// Overridable. IsCompatibleWithSoftware and the description table reach the default
        /// through the SW_Info and HW_Info virtuals.
        /// </summary>
        public virtual string HW_Info
        {
            get
            {
                return (HW_Info_Default);
            }
        }

        /// <summary>
        /// Same decoding as HW_Info_Default but over the SW12NC parts. For 0x1018 nodes it returns
        /// the same "vendor/product" text as HW_Info_Default.
        /// </summary>
        public string SW_Info_Default
        {
            get
            {
                String s;
                if (NodeIsNotLSS == false)
                {
                    UInt32 first_part = this.theCAnOpenStdEntry.OD_VendorId.value;
                    return (first_part.ToString() + "/" + this.theCAnOpenStdEntry.OD_ProductCode.value.ToString());
                }
                else
                {
                    if (this.theStdOD.OD_SW12NC_0.valid &&
                        this.theStdOD.OD_SW12NC_1.valid &&
                        this.theStdOD.OD_SW12NC_2.valid &&
                        this.theStdOD.OD_SW12NC_3.valid)
                    {
                        s = Get_String_FromArray(new UInt32[] { this.theStdOD.OD_SW12NC_0.value, this.theStdOD.OD_SW12NC_1.value, this.theStdOD.OD_SW12NC_2.value, this.theStdOD.OD_SW12NC_3.value });
                        int i = s.IndexOf('\0');
                        if (i != -1)
                            return (s.Substring(0, i));
                        else
                            return ("unknown");
                    }
                    else
                    {
                        if (this.theStdOD.OD_SW12NC_0.valid == false)
                            this.theStdOD.OD_SW12NC_0.ForceRefresh();
                        if (this.theStdOD.OD_SW12NC_1.valid == false)
                            this.theStdOD.OD_SW12NC_1.ForceRefresh();
                        if (this.theStdOD.OD_SW12NC_2.valid == false)
                            this.theStdOD.OD_SW12NC_2.ForceRefresh();
                        if (this.theStdOD.OD_SW12NC_3.valid == false)
                            this.theStdOD.OD_SW12NC_3.ForceRefresh();
                    }
                    return ("unknown");
                }
            }
        }

        public virtual string SW_Info
        {
            get
            {
                return (SW_Info_Default);
            }
        }

        /// <summary>
        /// Empty for 0x1018 nodes. Otherwise the four MFG_ID parts are decoded up to the first NUL,
        /// with ForceRefresh on any part that is still invalid.
        /// </summary>
        public string MFG_ID
        {
            get
            {
                if (this.NodeIsNotLSS == false)
                {
                    return ("");
                }
                else
                {
                    if (this.theStdOD.OD_MFG_ID0.valid &&
                        this.theStdOD.OD_MFG_ID1.valid &&
                        this.theStdOD.OD_MFG_ID2.valid &&
                        this.theStdOD.OD_MFG_ID3.valid)
                    {
                        String s = Get_String_FromArray(new UInt32[] { this.theStdOD.OD_MFG_ID0.value, this.theStdOD.OD_MFG_ID1.value, this.theStdOD.OD_MFG_ID2.value, this.theStdOD.OD_MFG_ID3.value });
                        int i = s.IndexOf('\0');
                        if (i != -1)
                            return (s.Substring(0, i));
                        else
                            return ("unknown");
                    }
                    else
                    {
                        if (this.theStdOD.OD_MFG_ID0.valid == false)
                            this.theStdOD.OD_MFG_ID0.ForceRefresh();
                        if (this.theStdOD.OD_MFG_ID1.valid == false)
                            this.theStdOD.OD_MFG_ID1.ForceRefresh();
                        if (this.theStdOD.OD_MFG_ID2.valid == false)
                            this.theStdOD.OD_MFG_ID2.ForceRefresh();
                        if (this.theStdOD.OD_MFG_ID3.valid == false)
                            this.theStdOD.OD_MFG_ID3.ForceRefresh();
                    }
                    return ("unknown");
                }
            }
        }

        /// <summary>
        /// Two parts, so 8 bytes. Unlike the other text properties, an invalid part here does not
        /// call ForceRefresh.
        /// </summary>
        public string MFG_DATE
        {
            get
            {
                if (this.NodeIsNotLSS == false)
                {
                    return ("");
                }
                else
                {
                    if (this.theStdOD.OD_MFG_DATE0.valid &&
                        this.theStdOD.OD_MFG_DATE1.valid)
                    {
                        String s = Get_String_FromArray(new UInt32[] { this.theStdOD.OD_MFG_DATE0.value, this.theStdOD.OD_MFG_DATE1.value });
                        int i = s.IndexOf('\0');
                        if (i != -1)
                            return (s.Substring(0, i));
                        else
                            return ("unknown");
                    }
                    else
                    {
                        return ("unknown");
                    }
                }
            }
        }

        public virtual string ProductName
        {
            get
            {
                return (ProductName_Default);
            }
        }

        /// <summary>
        /// Eight parts give up to 32 bytes, cut at the first NUL. Any invalid part is re-asked with
        /// ForceRefresh and the result is "unknown".
        /// </summary>
        public string ProductName_Default
        {
            get
            {
                if (this.NodeIsNotLSS == false)
                {
                    return ("");
                }
                else
                {
                    if (this.theStdOD.OD_PRODUCTNAME_0.valid &&
                        this.theStdOD.OD_PRODUCTNAME_1.valid &&
                        this.theStdOD.OD_PRODUCTNAME_2.valid &&
                        this.theStdOD.OD_PRODUCTNAME_3.valid &&
                        this.theStdOD.OD_PRODUCTNAME_4.valid &&
                        this.theStdOD.OD_PRODUCTNAME_5.valid &&
                        this.theStdOD.OD_PRODUCTNAME_6.valid &&
                        this.theStdOD.OD_PRODUCTNAME_7.valid)
                    {
                        String s = Get_String_FromArray(new UInt32[] {
					                this.theStdOD.OD_PRODUCTNAME_0.value,
					                this.theStdOD.OD_PRODUCTNAME_1.value,
					                this.theStdOD.OD_PRODUCTNAME_2.value,
					                this.theStdOD.OD_PRODUCTNAME_3.value,
					                this.theStdOD.OD_PRODUCTNAME_4.value,
					                this.theStdOD.OD_PRODUCTNAME_5.value,
					                this.theStdOD.OD_PRODUCTNAME_6.value,
					                this.theStdOD.OD_PRODUCTNAME_7.value});
                        int i = s.IndexOf('\0');
                        if (i != -1)
                            return (s.Substring(0, i));
                        else
                            return ("unknown");
                    }
                    else
                    {
                        if (this.theStdOD.OD_PRODUCTNAME_0.valid == false)
                            this.theStdOD.OD_PRODUCTNAME_0.ForceRefresh();
                        if (this.theStdOD.OD_PRODUCTNAME_1.valid == false)
                            this.theStdOD.OD_PRODUCTNAME_1.ForceRefresh();
                        if (this.theStdOD.OD_PRODUCTNAME_2.valid == false)
                            this.theStdOD.OD_PRODUCTNAME_2.ForceRefresh();
                        if (this.theStdOD.OD_PRODUCTNAME_3.valid == false)
                            this.theStdOD.OD_PRODUCTNAME_3.ForceRefresh();
                        if (this.theStdOD.OD_PRODUCTNAME_4.valid == false)
                            this.theStdOD.OD_PRODUCTNAME_4.ForceRefresh();
                        if (this.theStdOD.OD_PRODUCTNAME_5.valid == false)
                            this.theStdOD.OD_PRODUCTNAME_5.ForceRefresh();
                        if (this.theStdOD.OD_PRODUCTNAME_6.valid == false)
                            this.theStdOD.OD_PRODUCTNAME_6.ForceRefresh();
                        if (this.theStdOD.OD_PRODUCTNAME_7.valid == false)
                            this.theStdOD.OD_PRODUCTNAME_7.ForceRefresh();
                    }
                    return ("unknown");
                }
            }
        }

        /// <summary>
        /// For 0x1018 nodes, returns the revision number in decimal whatever its valid flag. For
        /// 0x2010 nodes, returns the 1-byte revision or "unknown", without asking for a refresh.
        /// </summary>
        public string HWRev
        {
            get
            {
                if (this.NodeIsNotLSS == false)
                {
                    UInt32 first_part = this.theCAnOpenStdEntry.OD_RevisionNumber.value;
                    return (first_part.ToString());
                }
                else
                {
                    if (this.theStdOD.OD_HWRev.valid)
                    {
                        return (this.theStdOD.OD_HWRev.value.ToString());
                    }
                    return ("unknown");
                }
            }
        }

        /// <summary>
        /// Earliest tick at which Update_Entries_TO_UPDATE may rebuild the queues. It starts at
        /// construction time, so the first rebuild can happen at once.
        /// </summary>
        public int global_next_tick;

        public string SWRev
        {
            get
            {
                if (this.NodeIsNotLSS == false)
                {
                    return ("");
                }
                else
                {
                    if (this.theStdOD.OD_SWRev.valid)
                    {
                        return (this.theStdOD.OD_SWRev.value.ToString());
                    }
                    return ("unknown");
                }
            }
        }


        /// <summary>
        /// For 0x1018 nodes, returns the serial number in decimal. Otherwise it appends the value
        /// to MFG_ID unless the value is 0. Example: MFG_ID "X1" with value 42 gives "X1-42".
        /// MFG_ID is read here too, so missing ID parts can show as "unknown-42".
        /// </summary>
        public string MFG_WB
        {
            get
            {
                if (this.NodeIsNotLSS == false)
                {
                    UInt32 first_part = this.theCAnOpenStdEntry.OD_SerialNumber.value;
                    return (first_part.ToString());
                }
                else
                {
                    if (this.theStdOD.OD_MFG_WB.valid)
                    {
                        if (this.theStdOD.OD_MFG_WB.value == 0)
                            return (MFG_ID);
                        else
                            return (MFG_ID + "-" + this.theStdOD.OD_MFG_WB.value.ToString());
                    }
                    return ("unknown");
                }
            }
        }

        public void CopyVarTo(CanOpenNode anode)
        {
        }


        /// <summary>
        /// Emits one fixed-width line per dictionary entry. The columns are index (7), subindex
        /// (5), length (2), raw hex (11), typed value (14), refresh ms (8), UpdateReceived (6) and
        /// valid (6), ending with CRLF.
        /// </summary>
        public string GetAllInfo()
        {
            String s = "";

            foreach (ODEnt anObjectEntry in Entries_Global_Dico.Values)
            {
                string stringValue = "NA";
                // Exact type comparison, so a subclass of these entry types shows "NA" in the
                // typed-value column.
                if (anObjectEntry.GetType() == typeof(ODEnt_Bool))
                {
                    bool boolValue = ((ODEnt_Bool)anObjectEntry).value;
                    stringValue = boolValue.ToString();
                }
                else if (anObjectEntry.GetType() == typeof(ODEnt_Float))
                {
                    float floatValue = ((ODEnt_Float)anObjectEntry).value;
                    stringValue = floatValue.ToString();
                }
                else if (anObjectEntry.GetType() == typeof(ODEnt_Int))
                {
                    int intValue = ((ODEnt_Int)anObjectEntry).value;
                    stringValue = intValue.ToString();
                }
                else if (anObjectEntry.GetType() == typeof(ODEnt_UInt))
                {
                    UInt32 uintValue = ((ODEnt_UInt)anObjectEntry).value;
                    stringValue = uintValue.ToString();
                }
                s = s + ("0x" + anObjectEntry.Index.ToString("X")).PadRight(7)
                    + ("0x" + anObjectEntry.SubIndex.ToString("X")).PadRight(5)
                    + anObjectEntry.length.ToString().PadRight(2)
                    + ("0x" + anObjectEntry.COEnt_value.ToString("X")).PadRight(11)
                    + stringValue.PadRight(14)
                    + anObjectEntry.RefreshTimems.ToString().PadRight(8)
                    + anObjectEntry.UpdateReceived.ToString().PadRight(6)
                    + anObjectEntry.valid.ToString().PadRight(6)
                    + "\r\n";
            }
            return (s);
        }


        public virtual void RefreshSlow()
        {
            // do nothing, overriden if necessary
        }

		/// <summary>
		/// Hooks that subclasses override to append their own rows.
		/// AddDaltaliaStandardDescriptionTable is available for adding the identity rows.
		/// </summary>
		public virtual void AddToDescriptionTable( List <ElementDescription> TableDescription)
		{
			// do nothing, overriden if necessary
		}
		
		public virtual void AddToAlarmTable( List <ElementAlarm> TableAlarm)
		{
			// do nothing, overriden if necessary
		}

		public virtual void AddToDataTable( List <ElementData> TableData)
		{
			// do nothing, overriden if necessary
		}
		public virtual void AddToConfigTable( List <ElementConfig> TableConfig)
		{
			// do nothing, overriden if necessary
		}
		public virtual void AddToControlTable( List <ElementControl> TableControl)
		{
			// do nothing, overriden if necessary
		}
    }
}
