/*
 * Emulated CAN nodes and canned SDO replies. Each EmulResp and EmulatedNode adds itself to the
 * caller's list when it is constructed. An EmulatedNode passes SDO requests on to its attached
 * CANopen node as emulated responses.
 */
using System;
using System.Collections.Generic;


namespace Minenor.LibEmulation
{
    public class EmulResp
    {
        public int index;
        public int subindex;
        public int size;
        public int response;

        /// <summary>
        /// The list is the last thing touched, after every field is set, so it never holds a
        /// half-filled entry.
        /// </summary>
        public EmulResp(List<EmulResp> alist, int _index, int _subindex, int _size, int _response)
        {
            index = _index;
            subindex = _subindex;
            size = _size;
            response = _response;
            alist.Add(this);
        }
    }

    public class EmulatedNode
    {
        public LibCanOpen.CanOpenNode myCanOpenNode;
        
        public UInt32 id;
        public bool actif;

        public MinenorMonitoringGlobals minenorMonitoringGlobals;

        public EmulatedNode(MinenorMonitoringGlobals _minenorMonitoringGlobals,List<EmulatedNode> _listOfNodes, UInt32 _id)
        {
            actif = true;
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
            _listOfNodes.Add(this);
            id = _id;
        }

        /// <summary>
        /// Same as the other constructor, but it also attaches newnode. Without a node, both SDO
        /// methods below return at once.
        /// </summary>
        public EmulatedNode(MinenorMonitoringGlobals _minenorMonitoringGlobals, List<EmulatedNode> _listOfNodes, UInt32 _id, LibCanOpen.CanOpenNode newnode)
        {
            actif = true;
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
            _listOfNodes.Add(this);
            id = _id;
            myCanOpenNode = newnode;
        }

        public void NewSDODownloadRequest(int index, int subindex)
        {
            if (myCanOpenNode == null) return;
            // Index and subindex are packed into one key as (index << 8) + subindex. For example,
            // index 0x1018 with subindex 2 gives 0x101802.
            myCanOpenNode.EmulSDODownloadResponse((index << 8) + subindex);
        }
        public void NewSDOUploadRequest(int index,int subindex,uint value) 
        {
            if (myCanOpenNode == null) return;
            myCanOpenNode.EmulSDOUploadResponse((index << 8) + subindex, value);
        }
    }
}
