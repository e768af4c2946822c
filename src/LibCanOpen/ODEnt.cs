using System;

namespace Minenor.LibCanOpen
{
    /// <summary>
    /// One entry (index, subindex) of the object dictionary of a CANOpen node.
    /// The entry registers itself in its node; CanOpenNode.AskNecessaryRefresh reads it by SDO upload every RefreshTimems
    /// (0 = never by itself), the answer comes back through NewRefresh (SDO upload response or PDO).
    /// </summary>
    public class ODEnt
    {
        public CanOpenNode myNode;
        public int Index;
        public int SubIndex;
        public int length;                  // in bytes, 1 to 4
        public uint COEnt_value;            // raw value, as on the bus
        public int RefreshTimems;
        public int NextTick;                // Environment.TickCount of the next refresh
        public bool valid;                  // a value has been received (or emulated)
        public bool UpdateReceived;         // set at each received value, reset by the user of the value
        public bool WriteSuccess;           // the node has confirmed the last SDO download
        public uint SDO_AbortErrorCode;

        public ODEnt(CanOpenNode node, int index, int subIndex, int _length, int refreshTimeMs)
        {
            myNode = node;
            Index = index;
            SubIndex = subIndex;
            length = _length;
            RefreshTimems = refreshTimeMs;
            NextTick = Environment.TickCount;   // first refresh as soon as possible
            Register();
        }

        // key of the entry in the node, as CANOpen decodes it from an SDO frame
        public int IndexSubIndex
        {
            get { return ((Index << 8) + SubIndex); }
        }

        protected virtual void Register()
        {
            myNode.Entries_Global_Dico[IndexSubIndex] = this;
        }

        public virtual void AskRefresh()
        {
            NextTick = Environment.TickCount + RefreshTimems;
            myNode.minenorMonitoringGlobals.cANOpen.SDO_UploadRequest(myNode.myNodeId, (UInt16)Index, (Byte)SubIndex);
        }

        // the entry is read at the next AskNecessaryRefresh of the node, whatever its refresh period
        public void ForceRefresh()
        {
            lock (myNode.minenorMonitoringGlobals.cANOpen.DicoCanOpenNode)   // the lock AskNecessaryRefreshs holds
            {
                if (!myNode.Entries_TO_UPDATE.Contains(this))
                    myNode.Entries_TO_UPDATE.Add(this);
            }
        }

        public void NewRefresh(uint raw)
        {
            COEnt_value = raw;
            valid = true;
            UpdateReceived = true;
            SDO_AbortErrorCode = 0;
            NextTick = Environment.TickCount + RefreshTimems;
            RawToValue();
        }

        protected virtual void RawToValue()
        {
        }

        // SDO download (expedited) of a raw value to the node
        protected bool WriteRaw(uint raw)
        {
            WriteSuccess = false;
            return (myNode.minenorMonitoringGlobals.cANOpen.SDO_DownloadRequest(myNode.myNodeId, (UInt16)Index, (Byte)SubIndex, (byte)length, raw));
        }
    }
}
