/*
 * Keeps a registry of the CANopen nodes seen on the bus, routes each received CAN frame to the
 * right node, and builds outgoing PDO, SDO and NMT frames for the CAN driver. DecodeCANOpenMsg
 * sorts incoming frames by identifier range. PDO payloads and SDO replies go to the matching
 * CanOpenNode, SDO requests for node 127 go to minenorMonitoringGlobals.nodeMinenor, heartbeats
 * refresh or create nodes, and LSS frames go to the LSS_MASTER. AddCanOpenNode and
 * RemoveCanOpenNode keep DicoCanOpenNode and the per-type dictionaries in step, and both take the
 * DicoCanOpenNode lock before a per-type dictionary's lock. ManageNodes drops nodes whose
 * heartbeat has timed out, and string helpers read and write the required-node list and the
 * rectifier id range.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Minenor.LibCan;
using Minenor.LibWeb;
using Minenor.LibElements;

namespace Minenor.LibCanOpen
{
    /// <summary>
    /// Owns the node dictionaries and the LSS_MASTER. Most send methods report a refusal by
    /// returning false rather than throwing: an unknown node, a node with a heartbeat timeout, a
    /// driver that is not ready, or an out-of-range parameter.
    /// </summary>
    public class CANOpen
    {
        /// <summary>
        /// Created in the constructor with a reference back to this object. DecodeCANOpenMsg hands
        /// it LSS frames and boot-up notices. Its dicoLssDevices and HasResetTo0xFF decide what an
        /// unknown heartbeat id leads to.
        /// </summary>
        public LSS_MASTER LLSMaster;

        /// <summary>
        /// Master registry of every known node, keyed by node id. Its monitor is the lock used
        /// throughout this class, and code that also changes a per-type dictionary takes this lock
        /// first.
        /// </summary>
        public readonly Dictionary<UInt32, CanOpenNode> DicoCanOpenNode;
        /// <summary>
        /// The per-type dictionaries hold the same node objects as DicoCanOpenNode, filtered by
        /// myCanOpenNodeType. Each is also guarded by its own monitor while it is changed.
        /// AddCanOpenNode and RemoveCanOpenNode keep an id in a per-type dictionary matched by an
        /// entry in DicoCanOpenNode.
        /// </summary>
        public readonly Dictionary<UInt32, Node_Rectifier> DicoNodeRectifiers;
        public readonly Dictionary<UInt32, Node_MCU> DicoNodeMCU;
        /// <summary>
        /// Extension nodes are stored as base CanOpenNode objects, since AddCanOpenNode adds them
        /// without a cast.
        /// </summary>
        public readonly Dictionary<UInt32, CanOpenNode> DicoNodeExtensions;
        public readonly Dictionary<UInt32, Node_LVD> DicoNodeLVDs;
        public readonly Dictionary<UInt32, Node_CDM> DicoNodeCDM;
        public readonly Dictionary<UInt32, Node_Central> DicoNodeCentral;
        public readonly Dictionary<UInt32, Node_T2S> DicoNodeT2S;
        public readonly Dictionary<UInt32, Node_Rectifier_Alpha> DicoNodeRectifiersAlpha;

        /// <summary>
        /// Node ids that should be present. MissingNodeOnTheBus reports true when any of them is
        /// absent from DicoCanOpenNode. SetRequiredNodeIdsFromString replaces the whole list rather
        /// than editing it in place.
        /// </summary>
        public List<UInt32> RequiredNodeId;

        /// <summary>
        /// Shared services reached through this object: site events, the debug list, the CAN
        /// driver, bootloader state and the node object that answers SDO requests for id 127.
        /// </summary>
        public MinenorMonitoringGlobals minenorMonitoringGlobals;

        /// <summary>
        /// When true, successful SDO download and upload replies are also written to the debug
        /// list. SDO error replies are logged whatever this flag holds.
        /// </summary>
        private Boolean full_debug = false;

        /// <summary>
        /// Removes a node from the master registry and from the one per-type dictionary that its
        /// recorded type points to. An id that is not registered does nothing. A removal event is
        /// logged for every type except unknown. Types without a case below are only dropped from
        /// DicoCanOpenNode.
        /// </summary>
        public void RemoveCanOpenNode(UInt32 id)
        {
            System.Threading.Monitor.Enter(DicoCanOpenNode);
            try
            {
                if (DicoCanOpenNode.ContainsKey(id))
                {
                    // The type is read before anything is removed because it selects which
                    // per-type dictionary to clean.
                    CanOpenNodeType NodeType = DicoCanOpenNode[id].myCanOpenNodeType;

                    // Logging information
                    if (NodeType != CanOpenNodeType.unknown)
                    {
                        minenorMonitoringGlobals.site.AddEvent(new ElementEvent(minenorMonitoringGlobals.site.GetUniqueEventID(), "CAN Bus Node Removed : " + id.ToString(), SomeEnum.severity_type.none));
                    }

                    switch (NodeType)
                    {
                        case CanOpenNodeType.Rectifiers:
                            if (DicoNodeRectifiers.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeRectifiers);
                                try
                                {
                                    DicoNodeRectifiers.Remove(id);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeRectifiers);
                                }
                            }
                            break;

                        case CanOpenNodeType.RectifiersAlpha:
                            if (DicoNodeRectifiersAlpha.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeRectifiersAlpha);
                                try
                                {
                                    DicoNodeRectifiersAlpha.Remove(id);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeRectifiersAlpha);
                                }
                            }
                            break;

                        case CanOpenNodeType.T2S:
                            if (DicoNodeT2S.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeT2S);
                                try
                                {
                                    DicoNodeT2S.Remove(id);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeT2S);
                                }
                            }
                            break;

                        case CanOpenNodeType.MCU:
                            if (DicoNodeMCU.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeMCU);
                                try
                                {
                                    DicoNodeMCU.Remove(id);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeMCU);
                                }
                            }
                            break;

                        case CanOpenNodeType.LVDs:
                            if (DicoNodeLVDs.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeLVDs);
                                try
                                {
                                    DicoNodeLVDs.Remove(id);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeLVDs);
                                }
                            }
                            break;

                        case CanOpenNodeType.Extensions:
                            if (DicoNodeExtensions.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeExtensions);
                                try
                                {
                                    DicoNodeExtensions.Remove(id);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeExtensions);
                                }
                            }
                            break;

                        case CanOpenNodeType.Central:
                            if (DicoNodeCentral.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeCentral);
                                try
                                {
                                    DicoNodeCentral.Remove(id);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeCentral);
                                }
                            }
                            break;

                        case CanOpenNodeType.CDM:
                            if (DicoNodeCDM.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeCDM);
                                try
                                {
                                    DicoNodeCDM.Remove(id);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeCDM);
                                }
                            }
                            break;
                    }

                    // The master entry is dropped last, inside the same hold of the master lock as
                    // the per-type removal, so code that takes that lock sees both removals
                    // together.
                    DicoCanOpenNode.Remove(id);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(DicoCanOpenNode);
            }
        }

        /// <summary>
        /// Registers a node under its myNodeId. A duplicate id is ignored without error and the
        /// existing node is kept. The node goes first into the per-type dictionary matching
        /// myCanOpenNodeType, then into DicoCanOpenNode. The casts require the object's class to
        /// match its declared type. A mismatch throws InvalidCastException before the master entry
        /// is added, and the finally still releases the lock. DecodeCANOpenMsg calls this while
        /// already holding DicoCanOpenNode, which works because Monitor locks are reentrant for the
        /// same thread.
        /// </summary>
        public void AddCanOpenNode(CanOpenNode NewNode)
        {
            System.Threading.Monitor.Enter(DicoCanOpenNode);
            try
            {
                UInt32 id = NewNode.myNodeId;
                if (!DicoCanOpenNode.ContainsKey(id))
                {
                    CanOpenNodeType NodeType = NewNode.myCanOpenNodeType;

                    switch (NodeType)
                    {
                        case CanOpenNodeType.Rectifiers:
                            // The inner ContainsKey runs before this dictionary's own lock is
                            // taken. Adders that come through this method are already serialised
                            // by the master lock above.
                            if (!DicoNodeRectifiers.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeRectifiers);
                                try
                                {
                                    DicoNodeRectifiers.Add(id, (Node_Rectifier)NewNode);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeRectifiers);
                                }
                            }
                            break;

                        case CanOpenNodeType.RectifiersAlpha:
                            if (!DicoNodeRectifiersAlpha.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeRectifiersAlpha);
                                try
                                {
                                    DicoNodeRectifiersAlpha.Add(id, (Node_Rectifier_Alpha)NewNode);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeRectifiersAlpha);
                                }
                            }
                            break;

                        case CanOpenNodeType.T2S:
                            if (!DicoNodeT2S.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeT2S);
                                try
                                {
                                    DicoNodeT2S.Add(id, (Node_T2S)NewNode);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeT2S);
                                }
                            }
                            break;

                        case CanOpenNodeType.MCU:
                            if (!DicoNodeMCU.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeMCU);
                                try
                                {
                                    DicoNodeMCU.Add(id, (Node_MCU)NewNode);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeMCU);
                                }
                            }
                            break;

                        case CanOpenNodeType.LVDs:
                            if (!DicoNodeLVDs.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeLVDs);
                                try
                                {
                                    DicoNodeLVDs.Add(id, (Node_LVD)NewNode);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeLVDs);
                                }
                            }
                            break;

                        case CanOpenNodeType.Extensions:
                            if (!DicoNodeExtensions.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeExtensions);
                                try
                                {
                                    DicoNodeExtensions.Add(id, NewNode);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeExtensions);
                                }
                            }
                            break;

                        case CanOpenNodeType.Central:
                            if (!DicoNodeCentral.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeCentral);
                                try
                                {
                                    DicoNodeCentral.Add(id, (Node_Central)NewNode);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeCentral);
                                }
                            }
                            break;

                        case CanOpenNodeType.CDM:
                            if (!DicoNodeCDM.ContainsKey(id))
                            {
                                System.Threading.Monitor.Enter(DicoNodeCDM);
                                try
                                {
                                    DicoNodeCDM.Add(id, (Node_CDM)NewNode);
                                }
                                finally
                                {
                                    System.Threading.Monitor.Exit(DicoNodeCDM);
                                }
                            }
                            break;
                    }

                    // The master entry is added only after the per-type entry succeeded, so a
                    // failing cast leaves the master registry unchanged.
                    DicoCanOpenNode.Add(id, NewNode);
                    // Only nodes marked NodeFullyCreated log a detection event; others are
                    // registered silently.
                    if (NewNode.NodeFullyCreated)
                        minenorMonitoringGlobals.site.AddEvent(new ElementEvent(minenorMonitoringGlobals.site.GetUniqueEventID(), "CAN Bus Node Detected : " + NewNode.myNodeId.ToString(), SomeEnum.severity_type.none));
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(DicoCanOpenNode);
            }
        }

        /// <summary>
        /// Allocates all dictionaries and the required-id list before creating LSS_MASTER, which
        /// receives this object and so finds these fields already set. The dictionaries are
        /// readonly, so every lock and lookup works on the same instances for the object's
        /// lifetime.
        /// </summary>
        public CANOpen(MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {
            DicoCanOpenNode = new Dictionary<UInt32, CanOpenNode>();
            DicoNodeRectifiers = new Dictionary<UInt32, Node_Rectifier>();
            DicoNodeMCU = new Dictionary<UInt32, Node_MCU>();
            DicoNodeExtensions = new Dictionary<UInt32, CanOpenNode>();
            DicoNodeLVDs = new Dictionary<UInt32, Node_LVD>();
            DicoNodeCDM = new Dictionary<UInt32, Node_CDM>();
            DicoNodeCentral = new Dictionary<UInt32, Node_Central>();
            DicoNodeT2S = new Dictionary<UInt32, Node_T2S>();
            DicoNodeRectifiersAlpha = new Dictionary<UInt32, Node_Rectifier_Alpha>();

            RequiredNodeId = new List<UInt32>();

            minenorMonitoringGlobals = _minenorMonitoringGlobals;

            LLSMaster = new LSS_MASTER(this, minenorMonitoringGlobals);
        }

        /// <summary>
        /// Parses a comma-separated list such as "5,3,12" into the ascending list [3,5,12]. An
        /// empty string clears the list and returns true. Each item is checked by
        /// SomeFunctions.TryParseAndWriteUInt with bounds 1 and 127, and an item that fails makes
        /// the method return false. Duplicates are kept, so "3,3" yields [3,3].
        /// </summary>
        public Boolean SetRequiredNodeIdsFromString(String astring)
        {
            if (astring == "")
            {
                RequiredNodeId = new List<UInt32>();
                return true;
            }

            String[] splitarray = astring.Split(',');
            List<UInt32> list_temp = new List<UInt32>();
            for (int i = 0; i < splitarray.Length; i++)
            {
                UInt32 id = 0;
                if (SomeFunctions.TryParseAndWriteUInt(splitarray[i], ref id, 1, 127))
                {
                    list_temp.Add(id);
                }
                else
                {
                    return false;
                }
                list_temp.Sort();
                RequiredNodeId = list_temp;
            }
            return true;
        }

        /// <summary>
        /// Formats the static RectCordex id range as "start-end"; for example, start 1 and end 80
        /// give "1-80". SetRectifierNodeIdRangeFromString reads the same format back.
        /// </summary>
        public String GetRectifierNodeIdRangeString()
        {
            return LSS_MASTER.lss_SupportedDevices.RectCordex.start_id + "-" + LSS_MASTER.lss_SupportedDevices.RectCordex.end_id;
        }

        /// <summary>
        /// Accepts exactly two values separated by one hyphen, each checked with bounds 1 and 100.
        /// Only when both pass does it write them as bytes to the static RectCordex range, which is
        /// shared by all users of LSS_MASTER. "10-40" sets start 10 and end 40. "10" or "10-20-30"
        /// returns false without writing.
        /// </summary>
        public Boolean SetRectifierNodeIdRangeFromString(String value)
        {
            String[] splitarray = value.Split('-');
            // These starting values are locals only; nothing reaches RectCordex unless both parses
            // succeed.
            UInt32 value1 = 1;
            UInt32 value2 = 80;

            if (splitarray.Length == 2)
            {
                Boolean successvalue1 = SomeFunctions.TryParseAndWriteUInt(splitarray[0], ref value1, 1, 100);
                Boolean successvalue2 = SomeFunctions.TryParseAndWriteUInt(splitarray[1], ref value2, 1, 100);
                if ((successvalue1) && (successvalue2))
                {
                    LSS_MASTER.lss_SupportedDevices.RectCordex.start_id = (Byte)value1;
                    LSS_MASTER.lss_SupportedDevices.RectCordex.end_id = (Byte)value2;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Joins RequiredNodeId with commas and no spaces, the format SetRequiredNodeIdsFromString
        /// reads. An empty list gives an empty string, which that setter treats as clearing the
        /// list.
        /// </summary>
        public String GetRequiredNodeIdString()
        {
            String mystring = "";
            for (int i = 0; i < RequiredNodeId.Count; i++)
            {
                if (i > 0)
                    mystring += ",";

                mystring += RequiredNodeId[i].ToString();
            }
            return mystring;
        }

        /// <summary>
        /// Returns true at the first required id that is absent from DicoCanOpenNode. An empty
        /// required list returns false. The dictionary is read without taking its lock.
        /// </summary>
        public Boolean MissingNodeOnTheBus()
        {
            for (int i = 0; i < RequiredNodeId.Count; i++)
            {
                if (!DicoCanOpenNode.ContainsKey(RequiredNodeId[i]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Calls AskNecessaryRefresh on each registered node while holding the master lock, so the
        /// node set cannot change during the loop. Each node's refresh runs under that lock.
        /// </summary>
        public void AskNecessaryRefreshs()
        {
            System.Threading.Monitor.Enter(DicoCanOpenNode);
            try
            {
                foreach (CanOpenNode onenode in DicoCanOpenNode.Values)
                {
                    onenode.AskNecessaryRefresh();
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(DicoCanOpenNode);
            }
        }

        /// <summary>
        /// Builds one line per node with its GetotalUploadBySecond rate to three decimals, for
        /// example "12 : 4.500Msg/sec", in dictionary order. A TOTAL line summing the same values
        /// follows. That line is appended after the lock is released because it uses only the local
        /// sum.
        /// </summary>
        public StringBuilder GetBandwithStat()
        {
            StringBuilder result = new StringBuilder();
            float total = 0;
            System.Threading.Monitor.Enter(DicoCanOpenNode);
            try
            {

                foreach (CanOpenNode onenode in DicoCanOpenNode.Values)
                {
                    float temp = onenode.GetotalUploadBySecond();
                    total += temp;
                    result.Append(onenode.myNodeId.ToString() + " : " + temp.ToString("F3") + "Msg/sec\r\n");
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(DicoCanOpenNode);
            }
            result.Append("TOTAL: " + total.ToString("F3"));
            return result;
        }

        /// <summary>
        /// Renders one table row per node, in ascending node id order. The availability cell shows
        /// the heartbeat interval in ms when HeartBeatTimeOut is false, and "false" otherwise. The
        /// finished table is passed by reference to HTML_Generator.IncludeInHtml_Block with the
        /// title "CAN Bus Nodes" before it is returned.
        /// </summary>
        public StringBuilder GetHTMLCANOpen()
        {
            StringBuilder sb = new StringBuilder("<table class=\"centered-table\">");

            sb.Append("<tr>");
            sb.Append("<th class=\"line_name\">Node ID</th>");
            sb.Append("<th class=\"line_name\">Node Available</th>");
            sb.Append("<th class=\"line_name\">HW Info</th>");
            sb.Append("<th class=\"line_name\">SW Info</th>");
            sb.Append("<th class=\"line_name\">Product Name</th>");
            sb.Append("</tr>");

            List<UInt32> sortlist;
            CanOpenNode tempcanopennode;
            System.Threading.Monitor.Enter(DicoCanOpenNode);
            try
            {
                // Keys are copied to a list and sorted because Dictionary enumeration does not
                // follow key order.
                sortlist = new List<UInt32>();
                foreach (UInt32 key in DicoCanOpenNode.Keys)
                {
                    sortlist.Add(key);
                }
                sortlist.Sort();

                foreach (UInt32 key in sortlist)
                {
                    tempcanopennode = DicoCanOpenNode[key];

                    sb.Append("<tr>");
                    sb.Append("<th class=\"cell_left\">" + tempcanopennode.myNodeId.ToString() + "</th>");

                    sb.Append("<th class=\"cell_left\">");
                    if (!tempcanopennode.HeartBeatTimeOut)
                    {
                        sb.Append("true - Heartbeat(" + tempcanopennode.ms_between_HeartBeat.ToString() + " ms)");
                    }
                    else
                    {
                        sb.Append("false");
                    }
                    sb.Append("</th>");

                    sb.Append("<th class=\"cell_left\">" + tempcanopennode.HW_Info + "</th>");
                    sb.Append("<th class=\"cell_left\">" + tempcanopennode.SW_Info + "</th>");
                    sb.Append("<th class=\"cell_left\">" + tempcanopennode.ProductName + "</th>");

                    sb.Append("</tr>");
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(DicoCanOpenNode);
            }
            sb.Append("</table>");

            HTML_Generator.IncludeInHtml_Block(ref sb, "CAN Bus Nodes", 1, "canopen");
            return sb;
        }

        /// <summary>
        /// Comma-joins the result of GetSortedIntNodeIdList for the same type filter. A null
        /// result, which occurs when no node is registered at all, becomes an empty string. For
        /// example, MCU ids 7 and 3 give "3,7".
        /// </summary>
        public String GetCSVNodeIdList(String type)
        {
            uint[] intlist = GetSortedIntNodeIdList(type);
            if (intlist == null)
            {
                return "";
            }

            String result = "";
            foreach (uint value in intlist)
            {
                if (result != "")
                {
                    result += ",";
                }
                result += value.ToString();
            }
            return result;
        }

        /// <summary>
        /// Returns node ids sorted ascending: all nodes for "", or only the MCU, Rectifier or
        /// Extension dictionary for those names. When DicoCanOpenNode is empty the result is null,
        /// even with a type filter. When nodes exist but the chosen type dictionary is empty, the
        /// result is an empty array. The type dictionaries are read under the master lock only.
        /// </summary>
        public UInt32[] GetSortedIntNodeIdList(String type)
        {
            System.Threading.Monitor.Enter(DicoCanOpenNode);
            try
            {
                UInt32[] result = new UInt32[1];
                if (DicoCanOpenNode.Count > 0)
                {
                    int index = 0;

                    if (type == "")
                    {
                        result = new UInt32[DicoCanOpenNode.Count];
                        foreach (UInt32 value in DicoCanOpenNode.Keys)
                        {
                            result[index] = value;
                            index++;
                        }
                    }
                    else  if (type == "MCU")
                    {
                        result = new UInt32[DicoNodeMCU.Count];
                        foreach (UInt32 value in DicoNodeMCU.Keys)
                        {
                            result[index] = value;
                            index++;
                        }
                    }
                    else  if (type == "Rectifier")
                    {
                        result = new UInt32[DicoNodeRectifiers.Count];
                        foreach (UInt32 value in DicoNodeRectifiers.Keys)
                        {
                            result[index] = value;
                            index++;
                        }
                    }
                    else  if (type == "Extension")
                    {
                        result = new UInt32[DicoNodeExtensions.Count];
                        foreach (UInt32 value in DicoNodeExtensions.Keys)
                        {
                            result[index] = value;
                            index++;
                        }
                    }
                    // Sorting is needed because keys come out in dictionary enumeration order.
                    Array.Sort<UInt32>(result);
                    return result;
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(DicoCanOpenNode);
            }
        }

        /// <summary>
        /// Returns all node ids as decimal strings in dictionary enumeration order, not sorted.
        /// Returns null when no node is registered.
        /// </summary>
        public String[] GetNodeIdList()
        {
            System.Threading.Monitor.Enter(DicoCanOpenNode);
            try
            {
                if (DicoCanOpenNode.Count > 0)
                {
                    String[] sortlist = new String[DicoCanOpenNode.Count];
                    int i = 0;
                    foreach (UInt32 value in DicoCanOpenNode.Keys)
                    {
                        sortlist[i] = value.ToString();
                        i++;
                    }
                    return sortlist;
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(DicoCanOpenNode);
            }
        }

        /// <summary>
        /// Queues a receive PDO frame carrying the given bytes, with the frame length taken from
        /// the array length. Node id 127 skips the presence and heartbeat checks; any other id must
        /// be registered with no heartbeat timeout. RPODId must be 1 to 3 and NodeId 1 to 127,
        /// otherwise the method returns false.
        /// </summary>
        public Boolean RPDO_Send(UInt32 NodeId, UInt32 RPODId, Byte[] array)
        {
            //Test if it is possible
            if (NodeId != 127)
            {
                if (!minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.ContainsKey(NodeId))
                {
                    return false;
                }
                else //check if nodeid is online
                {
                    if (minenorMonitoringGlobals.cANOpen.DicoCanOpenNode[NodeId].HeartBeatTimeOut)
                    {
                        return false;
                    }
                }
            }
            CANMsg msgtosend = new CANMsg();
            if ((RPODId > 0) && (RPODId < 4) && (NodeId <= 127) && (NodeId > 0))
            {
                // The id is 0x200 plus the node id plus 256 for each PDO number after the first.
                // Node 5 with RPODId 2 gives 0x305, and with RPODId 3 it gives 0x405. The largest
                // result, 0x47F, fits the UInt16 cast.
                msgtosend.id = (UInt16)(NodeId + 0x200 + (RPODId - 1) * 256);
                msgtosend.length = (Byte)array.Length;
                msgtosend.data = array;
                msgtosend.msgType = 0;
                minenorMonitoringGlobals.cANDriver.AddToSendMessageQueueIfNotExist(msgtosend, true);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Asks a registered node without heartbeat timeout to transmit one of its first three
        /// TPDOs. The id is 0x180 plus the node id plus 256 per PDO number after the first; for
        /// example, node 10 with tpdo_id 2 gives 0x28A. The frame has length 0 and msgType 1,
        /// unlike the msgType 0 data frame built by RPDO_Send.
        /// </summary>
        public Boolean TPDO_remoteRequest(UInt32 ID, byte tpdo_id)
        {
            //Test if it is possible
            if (!minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.ContainsKey(ID))
            {
                return false;
            }
            else //check if nodeid is online
            {
                if (minenorMonitoringGlobals.cANOpen.DicoCanOpenNode[ID].HeartBeatTimeOut)
                {
                    return false;
                }
            }
            CANMsg msgtosend = new CANMsg();
            if ((tpdo_id > 0) && (tpdo_id < 4) && (ID <= 127) && (ID > 0))
            {
                msgtosend.id = (UInt16)(ID + 0x180 + (tpdo_id - 1) * 256);
                msgtosend.length = 0;
                msgtosend.msgType = 1;

                minenorMonitoringGlobals.cANDriver.AddToSendMessageQueueIfNotExist(msgtosend, false);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Requests the next segment of a segmented SDO upload on 0x600 plus the node id, from a
        /// registered node without heartbeat timeout. The first byte is 0x60, or 0x70 when toggle
        /// sets bit 0x10. In the CANopen protocol that toggle must alternate from one segment
        /// request to the next. The frame is sent with length 8.
        /// </summary>
        public Boolean SDO_UploadRequest_Segmented(UInt32 ID, Boolean toggle)
        {
            //Test if it is possible
            if (!minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.ContainsKey(ID))
            {
                return false;
            }
            else //check if nodeid is online
            {
                if (minenorMonitoringGlobals.cANOpen.DicoCanOpenNode[ID].HeartBeatTimeOut)
                {
                    return false;
                }
            }
            CANMsg msgtosend = new CANMsg();
            msgtosend.id = (UInt16)(ID + 0x600);
            msgtosend.length = 8;
            msgtosend.data[0] = 0x60;
            if (toggle)
            {
                msgtosend.data[0] = 0x70;
            }
            minenorMonitoringGlobals.cANDriver.AddToSendMessageQueueIfNotExist(msgtosend, true);
            return true;
        }

        /// <summary>
        /// Starts an SDO read with command 0x40 on 0x600 plus the node id. Byte 1 carries the index
        /// low byte, byte 2 its high byte and byte 3 the subindex, so index 0x1018 subindex 2
        /// becomes 40 18 10 02. Only these four bytes are sent. The reply comes back through the
        /// SDO response branch of DecodeCANOpenMsg.
        /// </summary>
        public Boolean SDO_UploadRequest(UInt32 ID, UInt16 index, Byte subindex)
        {
            //Test if it is possible
            if (!minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.ContainsKey(ID))
            {
                return false;
            }
            else //check if nodeid is online
            {
                if (minenorMonitoringGlobals.cANOpen.DicoCanOpenNode[ID].HeartBeatTimeOut)
                {
                    return false;
                }
            }
            CANMsg msgtosend = new CANMsg();
            msgtosend.id = (UInt16)(ID + 0x600);
            msgtosend.length = 4;
            msgtosend.data[0] = 0x40;
            msgtosend.data[1] = (Byte)(index & 0xFF);
            msgtosend.data[2] = (Byte)(index >> 8);
            msgtosend.data[3] = subindex;

            minenorMonitoringGlobals.cANDriver.AddToSendMessageQueueIfNotExist(msgtosend, false);
            return true;
        }

        /// <summary>
        /// Writes up to four bytes from data to a registered node without heartbeat timeout, as an
        /// expedited SDO download. A null array or a length above four returns false. The array
        /// must hold at least length bytes for the copy loop.
        /// </summary>
        public Boolean SDO_DownloadRequest(UInt32 ID, UInt16 index, Byte subindex, byte length, byte[] data)
        {
            //Test if it is possible
            if (!minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.ContainsKey(ID))
            {
                return false;
            }
            else //check if nodeid is online
            {
                if (minenorMonitoringGlobals.cANOpen.DicoCanOpenNode[ID].HeartBeatTimeOut)
                {
                    return false;
                }
            }
            if ((data != null) && (length <= 4))
            {
                CANMsg msgtosend = new CANMsg();
                msgtosend.id = ID + 0x600;
                msgtosend.length = (byte)(4 + length);
                // The command byte counts the unused bytes as 4 per byte added to 0x23, so length
                // 4 gives 0x23, 2 gives 0x2B and 1 gives 0x2F. The frame length is 4 plus length.
                msgtosend.data[0] = (byte)(0x23 + (4 - length) * 4);
                msgtosend.data[1] = (byte)(index & 0xFF);
                msgtosend.data[2] = (byte)(index >> 8);
                msgtosend.data[3] = subindex;
                for (byte i = 0; i < length; i++)
                {
                    msgtosend.data[4 + i] = data[i];
                }
                minenorMonitoringGlobals.cANDriver.AddToSendMessageQueueIfNotExist(msgtosend, true);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the same frame as the UInt32 overload of SDO_DownloadRequest but skips the check
        /// that the node is registered and alive. It only needs the driver to be ready or emulator
        /// mode to be on. Size 2 with Data 0x1234 sends 2B, the index bytes, the subindex, then 34
        /// 12.
        /// </summary>
        public Boolean SDO_DownloadRequest_NoLiveCheck(UInt32 NodeID, UInt16 Index, Byte SubIndex, byte Size, UInt32 Data)
        {
            // Refuses only when the driver is not ready and emulator mode is off, so emulator mode
            // queues the frame even with the driver not ready.
            if (!minenorMonitoringGlobals.cANDriver.IsReady && !MinenorStaticVars.mode_emulator)
            {
                return false;
            }
            if ((Size <= 4))
            {
                CANMsg msgtosend = new CANMsg();
                msgtosend.id = NodeID + 0x600;
                msgtosend.length = (byte)(4 + Size);
                msgtosend.data[0] = (byte)(0x23 + (4 - Size) * 4);
                msgtosend.data[1] = (Byte)(Index & 0xFF);
                msgtosend.data[2] = (Byte)(Index >> 8);
                msgtosend.data[3] = SubIndex;
                // Data is split little-endian, and each byte is written only when Size covers it,
                // so bytes of Data above Size are not sent.
                if (Size > 0)
                {
                    msgtosend.data[4] = (byte)(Data & 0x000000FF);
                }
                if (Size > 1)
                {
                    msgtosend.data[5] = (byte)((Data & 0x0000FF00) >> 8);
                }
                if (Size > 2)
                {
                    msgtosend.data[6] = (byte)((Data & 0x00FF0000) >> 16);
                }
                if (Size > 3)
                {
                    msgtosend.data[7] = (byte)((Data & 0xFF000000) >> 24);
                }
                minenorMonitoringGlobals.cANDriver.AddToSendMessageQueueIfNotExist(msgtosend, true);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Expedited write of a numeric value. It needs a ready driver or emulator mode, then a
        /// registered node without heartbeat timeout, then a Size of at most four. For example,
        /// Size 4 with Data 0x12345678 sends 23, the index bytes, the subindex, then 78 56 34 12.
        /// </summary>
        public Boolean SDO_DownloadRequest(UInt32 NodeID, UInt16 Index, Byte SubIndex, byte Size, UInt32 Data)
        {
            //Test if it is possible
            if (!minenorMonitoringGlobals.cANDriver.IsReady && !MinenorStaticVars.mode_emulator)
            {
                return false;
            }
            if (!minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.ContainsKey(NodeID))
            {
                return false;
            }
            else //check if nodeid is online
            {
                if (minenorMonitoringGlobals.cANOpen.DicoCanOpenNode[NodeID].HeartBeatTimeOut)
                {
                    return false;
                }
            }
            if ((Size <= 4))
            {
                CANMsg msgtosend = new CANMsg();
                msgtosend.id = NodeID + 0x600;
                msgtosend.length = (byte)(4 + Size);
                msgtosend.data[0] = (byte)(0x23 + (4 - Size) * 4);
                msgtosend.data[1] = (Byte)(Index & 0xFF);
                msgtosend.data[2] = (Byte)(Index >> 8);
                msgtosend.data[3] = SubIndex;
                if (Size > 0)
                {
                    msgtosend.data[4] = (byte)(Data & 0x000000FF);
                }
                if (Size > 1)
                {
                    msgtosend.data[5] = (byte)((Data & 0x0000FF00) >> 8);
                }
                if (Size > 2)
                {
                    msgtosend.data[6] = (byte)((Data & 0x00FF0000) >> 16);
                }
                if (Size > 3)
                {
                    msgtosend.data[7] = (byte)((Data & 0xFF000000) >> 24);
                }
                minenorMonitoringGlobals.cANDriver.AddToSendMessageQueueIfNotExist(msgtosend, true);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the acknowledgement a server gives after accepting a download: command 0x60
        /// echoing the index and subindex. It goes on 0x580 plus the node id, the direction
        /// DecodeCANOpenMsg receives from other nodes, so here this program acts as the SDO server.
        /// No registration check is made.
        /// </summary>
        public Boolean SDO_DowloadResponse(UInt32 NodeID, UInt16 Index, Byte SubIndex)
        {
            if (!minenorMonitoringGlobals.cANDriver.IsReady && !MinenorStaticVars.mode_emulator)
            {
                return false;
            }

            CANMsg msgtosend = new CANMsg();
            msgtosend.id = NodeID + 0x580;
            msgtosend.length = 4;
            msgtosend.data[0] = (byte)(0x60);
            msgtosend.data[1] = (Byte)(Index & 0xFF);
            msgtosend.data[2] = (Byte)(Index >> 8);
            msgtosend.data[3] = SubIndex;

            minenorMonitoringGlobals.cANDriver.AddToSendMessageQueueIfNotExist(msgtosend, false);
            return true;
        }

        /// <summary>
        /// Sends an expedited upload reply carrying Size bytes of Data, little-endian, on 0x580
        /// plus the node id. The command is 0x43 with the number of unused bytes in bits 2 and 3,
        /// so Size 4 gives 0x43, Size 2 gives 0x4B and Size 1 gives 0x4F. A Size above four returns
        /// false.
        /// </summary>
        public Boolean SDO_UploadResponse(UInt32 NodeID, UInt16 Index, Byte SubIndex, byte Size, UInt32 Data)
        {
            if (!minenorMonitoringGlobals.cANDriver.IsReady && !MinenorStaticVars.mode_emulator)
            {
                return false;
            }
            if ((Size <= 4))
            {
                CANMsg msgtosend = new CANMsg();
                msgtosend.id = NodeID + 0x580;
                msgtosend.length = (byte)(4 + Size);
                msgtosend.data[0] = (byte)(0x43 | ((4 - Size) << 2));
                msgtosend.data[1] = (byte)(Index & 0xFF);
                msgtosend.data[2] = (byte)(Index >> 8);
                msgtosend.data[3] = SubIndex;
                if (Size > 0)
                {
                    msgtosend.data[4] = (byte)(Data & 0x000000FF);
                }
                if (Size > 1)
                {
                    msgtosend.data[5] = (byte)((Data & 0x0000FF00) >> 8);
                }
                if (Size > 2)
                {
                    msgtosend.data[6] = (byte)((Data & 0x00FF0000) >> 16);
                }
                if (Size > 3)
                {
                    msgtosend.data[7] = (byte)((Data & 0xFF000000) >> 24);
                }
                minenorMonitoringGlobals.cANDriver.AddToSendMessageQueueIfNotExist(msgtosend, true);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Parses a node id with bounds 0 and 128 and passes it to ResetNode. It returns true after
        /// a successful parse even when ResetNode sends nothing because the id is not registered.
        /// </summary>
        public Boolean ResetNodeFromString(String value)
        {
            UInt32 id = 0;
            if (SomeFunctions.TryParseAndWriteUInt(value, ref id, 0, 128))
            {
                ResetNode(id);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the NMT reset-node command 0x81 with the node id on CAN id 0 through the priority
        /// queue, but only for a registered node.
        /// </summary>
        public void ResetNode(UInt32 nodeid)
        {
            System.Threading.Monitor.Enter(DicoCanOpenNode);
            try
            {
                if (DicoCanOpenNode.ContainsKey(nodeid))
                {
                    byte[] canmsg = new byte[2];
                    canmsg[0] = 0x81;
                    canmsg[1] = (byte)nodeid;
                    minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(0, 2, canmsg);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(DicoCanOpenNode);
            }
        }

        /// <summary>
        /// NMT stop command 0x02 for one node, sent on id 0 through the priority queue, with no
        /// registration check. In CANopen NMT, node id 0 addresses all nodes.
        /// </summary>
        public void NMT_STOP(byte nodeid)
        {
            byte[] canmsg = new byte[2];
            canmsg[0] = 0x02;
            canmsg[1] = (byte)nodeid;
            minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(0, 2, canmsg);
        }

        /// <summary>
        /// NMT start command 0x01, which switches the node to operational; the framing matches
        /// NMT_STOP.
        /// </summary>
        public void NMT_GO_OPERATIONNAL(byte nodeid)
        {
            byte[] canmsg = new byte[2];
            canmsg[0] = 0x01;
            canmsg[1] = (byte)nodeid;
            minenorMonitoringGlobals.cANDriver.AddToPrioritySendMessageQueue(0, 2, canmsg);
        }

        /// <summary>
        /// Dispatches one received frame by identifier range. 0x80 to 0x17F is ignored. Four TPDO
        /// ranges of 256 ids each start at 0x180. SDO responses use 0x580 to 0x5FF, SDO requests
        /// 0x600 to 0x67F, heartbeats 0x700 to 0x77F, and LSS uses ids 2020 and 2021. Node
        /// callbacks run while this thread holds the DicoCanOpenNode lock, and ids outside these
        /// ranges are dropped.
        /// </summary>
        public void DecodeCANOpenMsg(CANMsg Msg)
        {
            if ((Msg.id >= 128) && (Msg.id < 384))
            { }
            else if ((Msg.id >= 384) && (Msg.id < 640))//TPDO1
            {
                // Id 0x185 gives node 5. Node ids here can reach 255, and a frame for an
                // unregistered node or a node without this PDO object is ignored.
                UInt32 nodeid = Msg.id - 384;
                System.Threading.Monitor.Enter(DicoCanOpenNode);
                try
                {
                    if (DicoCanOpenNode.ContainsKey(nodeid) && DicoCanOpenNode[nodeid].TPDO_1 != null)
                    {
                        // The payload is copied into an array sized to Msg.length, so the handler
                        // receives only the valid bytes.
                        byte[] bytes = new byte[Msg.length];
                        for (int i = 0; i < Msg.length; i++)
                        {
                            bytes[i] = Msg.data[i];
                        }
                        DicoCanOpenNode[nodeid].TPDO_1.OnReivedPDOStandard(bytes, Msg.length);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DicoCanOpenNode);
                }
            }
            else if ((Msg.id >= 640) && (Msg.id < 896))//TPDO2
            {
                UInt32 nodeid = Msg.id - 640;
                System.Threading.Monitor.Enter(DicoCanOpenNode);
                try
                {
                    if (DicoCanOpenNode.ContainsKey(nodeid) && DicoCanOpenNode[nodeid].TPDO_2 != null)
                    {
                        byte[] bytes = new byte[Msg.length];
                        for (int i = 0; i < Msg.length; i++)
                        {
                            bytes[i] = Msg.data[i];
                        }
                        DicoCanOpenNode[nodeid].TPDO_2.OnReivedPDOStandard(bytes, Msg.length);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DicoCanOpenNode);
                }
            }
            else if ((Msg.id >= 896) && (Msg.id < 1152))//TPDO3
            {
                UInt32 nodeid = Msg.id - 896;
                System.Threading.Monitor.Enter(DicoCanOpenNode);
                try
                {
                    if (DicoCanOpenNode.ContainsKey(nodeid) && DicoCanOpenNode[nodeid].TPDO_3 != null)
                    {
                        byte[] bytes = new byte[Msg.length];
                        for (int i = 0; i < Msg.length; i++)
                        {
                            bytes[i] = Msg.data[i];
                        }
                        DicoCanOpenNode[nodeid].TPDO_3.OnReivedPDOStandard(bytes, Msg.length);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DicoCanOpenNode);
                }
            }
            else if ((Msg.id >= 1152) && (Msg.id < 1408))//TPDO4
            {
                UInt32 nodeid = Msg.id - 1152;
                System.Threading.Monitor.Enter(DicoCanOpenNode);
                try
                {
                    if (DicoCanOpenNode.ContainsKey(nodeid) && DicoCanOpenNode[nodeid].TPDO_4 != null)
                    {
                        byte[] bytes = new byte[Msg.length];
                        for (int i = 0; i < Msg.length; i++)
                        {
                            bytes[i] = Msg.data[i];
                        }
                        DicoCanOpenNode[nodeid].TPDO_4.OnReivedPDOStandard(bytes, Msg.length);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DicoCanOpenNode);
                }
            }
            else if ((Msg.id >= 1408) && (Msg.id < 1536))//SDO response
            {
                UInt32 nodeid = Msg.id - 1408;
                // The top three bits of the first byte hold the server command; a value of 0 marks
                // a segmented upload response.
                byte rescommand = (byte)((Msg.data[0] & 0xE0) >> 5);

                // Packs index and subindex into one value: the index shifted left by 8, plus the
                // subindex. Bytes 18 10 01 for index 0x1018 subindex 1 give 0x101801, and node
                // handlers receive this combined value.
                int index = (Msg.data[2] << 16);
                index += (Msg.data[1] << 8);
                index += Msg.data[3];

                // Bits 2 and 3 count the unused data bytes: 0x4B has 0x8 there, so the length is 4
                // - 2 = 2. Commands 0x80 and 0x60 have those bits clear and so read all four
                // bytes, which for 0x80 gives the 32-bit abort code.
                byte length = (byte)(4 - (Msg.data[0] & 0xC) / 4);
                UInt32 data = 0;
                switch (length)
                {
                    case 1: data = Msg.data[4]; break;
                    case 2: data = (UInt32)(Msg.data[4] + (Msg.data[5] << 8)); break;
                    case 3: data = (UInt32)(Msg.data[4] + (Msg.data[5] << 8) + (Msg.data[6] << 16)); break;
                    case 4: data = (UInt32)(Msg.data[4] + (Msg.data[5] << 8) + (Msg.data[6] << 16) + (Msg.data[7] << 24)); break;
                }

                // The exact values 0x80 and 0x60 are tested first; only other first bytes are
                // classified by the command bits.
                if (Msg.data[0] == 0x80)
                {//anormal response
                    System.Threading.Monitor.Enter(DicoCanOpenNode);
                    try
                    {
                        minenorMonitoringGlobals.debug.AddToList_Debug("CANOpen SDO Error " + data.ToString("X") + " - Node:" + nodeid.ToString() + " Index:" + index.ToString("X") + " Data:" + data.ToString());
                        if (DicoCanOpenNode.ContainsKey(nodeid))
                        {
                            // The handler gets the packed index-subindex value and the abort code.
                            DicoCanOpenNode[nodeid].OnSDOUploadResponseERROR(index, data);
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(DicoCanOpenNode);
                    }
                }
                else if (Msg.data[0] == 0x60)
                {//Download Response
                    System.Threading.Monitor.Enter(DicoCanOpenNode);
                    try
                    {
                        if (full_debug)
                            minenorMonitoringGlobals.debug.AddToList_Debug("SDO Download Response : " + nodeid.ToString() + ":" + index.ToString("X") + ":" + data.ToString());
                        
                        if (DicoCanOpenNode.ContainsKey(nodeid))
                        {
                            // Only the packed index is passed on; the decoded data of a 0x60 frame
                            // is used only for logging.
                            DicoCanOpenNode[nodeid].OnSDODownloadResponse(index);
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(DicoCanOpenNode);
                    }
                }
                else if (rescommand == 0)
                {//Upload segmented Response
                    System.Threading.Monitor.Enter(DicoCanOpenNode);
                    try
                    {
                        if (DicoCanOpenNode.ContainsKey(nodeid))
                        {
                            // The whole data array is handed over because a segment carries its
                            // payload differently from an expedited reply.
                            DicoCanOpenNode[nodeid].OnSDOSegmentedUploadResponse(Msg.data);
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(DicoCanOpenNode);
                    }

                }
                else // expedited upload reply
                {
                    System.Threading.Monitor.Enter(DicoCanOpenNode);
                    try
                    {
                        if (full_debug)
                            minenorMonitoringGlobals.debug.AddToList_Debug("SDO Upload Response : " + nodeid.ToString() + ":" + index.ToString("X") + ":" + data.ToString());
                        
                        if (DicoCanOpenNode.ContainsKey(nodeid))
                        {
                            // The handler gets the packed index and the little-endian value of the
                            // decoded length.
                            DicoCanOpenNode[nodeid].OnSDOUploadResponse(index, data);
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(DicoCanOpenNode);
                    }
                }
            }
            else if ((Msg.id >= 1536) && (Msg.id < 1664))//SDO request
            {
                UInt32 nodeid = Msg.id - 1536;
                // Only requests addressed to node 127 are answered, by
                // minenorMonitoringGlobals.nodeMinenor; requests for any other id are ignored.
                if (nodeid == 127)
                {
                    byte cmd = (byte)(Msg.data[0] & 0xE0);
                    // Upload requests are forwarded with the packed index-subindex value. Download
                    // requests are handled only when both the expedited and size-indicated bits
                    // are set; for example, a first byte of 0x2B gives size 4 - 2 = 2. Other
                    // commands are ignored.
                    if (cmd == 0x40)//SDO Upload Request
                    {
                        UInt32 index = (uint)(Msg.data[2] << 16);
                        index += (uint)(Msg.data[1] << 8);
                        index += Msg.data[3];

                        minenorMonitoringGlobals.nodeMinenor.ReplySDOUploadRequest(index);
                    }
                    else if ((cmd == 0x20) && ((Msg.data[0] & 0x03) == 0x03))//SDO Download Request
                    {
                        byte size = (byte)(4 - ((Msg.data[0] & 0xC) >> 2));

                        UInt32 index = (uint)(Msg.data[2] << 16);
                        index += (uint)(Msg.data[1] << 8);
                        index += Msg.data[3];

                        UInt32 data = 0;
                        switch (size)
                        {
                            case 1: data = Msg.data[4]; break;
                            case 2: data = (UInt32)(Msg.data[4] + (Msg.data[5] << 8)); break;
                            case 3: data = (UInt32)(Msg.data[4] + (Msg.data[5] << 8) + (Msg.data[6] << 16)); break;
                            case 4: data = (UInt32)(Msg.data[4] + (Msg.data[5] << 8) + (Msg.data[6] << 16) + (Msg.data[7] << 24)); break;
                        }

                        minenorMonitoringGlobals.nodeMinenor.ReplySDODownloadRequest(index, size, data);
                    }
                }
            }
            else if ((Msg.id >= 1792) && (Msg.id <= 1919))//NMT
            {
                // The node id is the frame id minus 0x700, so id 0x705 is node 5.
                UInt32 nodeid = Msg.id - 1792;

                System.Threading.Monitor.Enter(DicoCanOpenNode);
                try
                {

                    // For a known node, the heartbeat timer is reset and the LSS master is told.
                    // For a node id assigned through LSS, only the LSS master is told. An unknown
                    // id is added as a new CanOpenNode only while the LSS master reports
                    // HasResetTo0xFF, and is ignored otherwise.
                    if (DicoCanOpenNode.ContainsKey(nodeid))// The node is already detected
                    {
                        DicoCanOpenNode[nodeid].ResetHeartBeatTimeOut();
                        this.LLSMaster.BootUpMessageReceived((byte)nodeid);

                    }
                    else if (LLSMaster.dicoLssDevices.ContainsKey((Byte)nodeid))// the node id have been asigned by software
                    {
                        this.LLSMaster.BootUpMessageReceived((Byte)nodeid);

                    }
                    else if (minenorMonitoringGlobals.cANOpen.LLSMaster.HasResetTo0xFF)// the node is recently plugged
                    {
                        // AddCanOpenNode re-enters the lock already held here, which Monitor
                        // allows for the same thread.
                        AddCanOpenNode(new CanOpenNode(minenorMonitoringGlobals, nodeid, true));
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DicoCanOpenNode);
                }
            }
            else if ((Msg.id == 2020) || (Msg.id == 2021))
            {
                // LSS traffic on ids 2020 and 2021 is handled entirely by the LSS master.
                LLSMaster.ProcessLSSMessage(Msg);
            }
        }

        /// <summary>
        /// Adds a plain CanOpenNode for an id, built with false as the third argument where the
        /// heartbeat path passes true. The first ContainsKey runs without the lock, and
        /// AddCanOpenNode repeats the check under it, so a duplicate is still ignored. Any
        /// exception from the add is swallowed.
        /// </summary>
        public void AddNodeLSS(UInt32 id)
        {

            try
            {
                if (!DicoCanOpenNode.ContainsKey(id))
                {
                    CanOpenNode newnode = new CanOpenNode(minenorMonitoringGlobals, id, false);
                    AddCanOpenNode(newnode);
                }
            }
            catch
            {
                //may be thread issue
            }
        }

        /// <summary>
        /// Removes each node whose heartbeat has timed out, except while the bootloader is active.
        /// Keys are copied under the lock and the loop runs over that copy, so RemoveCanOpenNode
        /// can change the dictionary without breaking the iteration. The ContainsKey check skips
        /// ids removed in the meantime.
        /// </summary>
        public void ManageNodes()
        {
            uint[] tempcopy;
            lock (DicoCanOpenNode)
            {
                tempcopy = new uint[DicoCanOpenNode.Count];
                DicoCanOpenNode.Keys.CopyTo(tempcopy, 0);
            }
            for (int i = 0; i < tempcopy.Length; i++)
            {
                uint key = tempcopy[i];
                if (DicoCanOpenNode.ContainsKey(key))
                {
                    if ((DicoCanOpenNode[key].HeartBeatTimeOut) && !minenorMonitoringGlobals.bootloader.IsActive)
                    {  //remove the node
                        RemoveCanOpenNode(key);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the node's GetAllInfo text, or a fixed error string when the id is not
        /// registered. The dictionary is read without taking its lock.
        /// </summary>
        public String GetODOfId(uint id)
        {
            if (DicoCanOpenNode.ContainsKey(id))
            {
                return DicoCanOpenNode[id].GetAllInfo();
            }
            else
            {
                return "error, node does not exists";
            }
        }
    }
}
