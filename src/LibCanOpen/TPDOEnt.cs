using System;

namespace Minenor.LibCanOpen
{
    /// <summary>
    /// A transmit PDO of a node (PDO 1 to 4: COB-ID 0x180/0x280/0x380/0x480 + node id).
    /// The node's code decodes the bytes in OnReceivedPDO; with a refresh period the PDO is asked by remote request frame.
    /// </summary>
    public class TPDOEnt
    {
        public CanOpenNode myNode;
        public int PDONumber;
        public int RefreshTimems;
        public int NextTick;

        public delegate void OnReceivedPDODelegate(byte[] data, byte length);
        public OnReceivedPDODelegate OnReceivedPDO;

        public TPDOEnt(CanOpenNode node, int pdoNumber, int refreshTimeMs)
        {
            myNode = node;
            PDONumber = pdoNumber;
            RefreshTimems = refreshTimeMs;
            NextTick = Environment.TickCount;
            node.Entries_TPDOEnt.Add(this);
        }

        public void AskRefresh()
        {
            NextTick = Environment.TickCount + RefreshTimems;
            myNode.minenorMonitoringGlobals.cANOpen.TPDO_remoteRequest(myNode.myNodeId, (byte)PDONumber);
        }

        public void OnReivedPDOStandard(byte[] data, byte length)
        {
            myNode.Reset_Tick_LastCANMsgReceived();
            NextTick = Environment.TickCount + RefreshTimems;
            if (OnReceivedPDO != null)
                OnReceivedPDO(data, length);
        }
    }
}
