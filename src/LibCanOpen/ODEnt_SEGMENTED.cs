using System;
using System.Collections.Generic;
using System.Text;

namespace Minenor.LibCanOpen
{
    /// <summary>
    /// Object dictionary entry longer than 4 bytes (a string), read by segmented SDO upload:
    /// initiate upload (answer = size), then upload segments of 7 bytes with alternate toggle bit until the last one.
    /// Only one segmented transfer runs at a time on a node (CanOpenNode.busy_ODEnt_SEGMENTED).
    /// </summary>
    public class ODEnt_SEGMENTED : ODEnt
    {
        private List<byte> received = new List<byte>();
        private byte[] entry = new byte[0];
        private uint announcedLength;
        private bool toggle;

        public ODEnt_SEGMENTED(CanOpenNode node, int index, int subIndex, int length, int refreshTimeMs)
            : base(node, index, subIndex, length, refreshTimeMs)
        {
        }

        protected override void Register()
        {
            myNode.Entries_Segmented.Add(this);
        }

        public override void AskRefresh()
        {
            NextTick = Environment.TickCount + RefreshTimems;
            if (myNode.minenorMonitoringGlobals.cANOpen.SDO_UploadRequest(myNode.myNodeId, (UInt16)Index, (Byte)SubIndex))
            {
                myNode.busy_ODEnt_SEGMENTED = this;
                myNode.busy_ODEnt_SEGMENTED_tick_start = Environment.TickCount;
            }
        }

        public bool IndexSubIndexMatch(int anIndexSubIndex)
        {
            return (anIndexSubIndex == IndexSubIndex);
        }

        // answer to the initiate upload: size of the entry, then ask the first segment
        public void NewRefresh_Length(uint _length)
        {
            announcedLength = _length;
            received.Clear();
            toggle = false;
            myNode.minenorMonitoringGlobals.cANOpen.SDO_UploadRequest_Segmented(myNode.myNodeId, toggle);
        }

        public void NewSegmentReceived(byte[] data)
        {
            if (((data[0] & 0x10) != 0) != toggle)
                return; // not the segment asked for
            int unused = (data[0] >> 1) & 0x07;
            for (int i = 1; i < 8 - unused; i++)
                received.Add(data[i]);

            if ((data[0] & 0x01) == 0x01) // last segment
            {
                if (announcedLength > 0 && received.Count > announcedLength)
                    received.RemoveRange((int)announcedLength, received.Count - (int)announcedLength);
                entry = received.ToArray();
                valid = true;
                UpdateReceived = true;
                NextTick = Environment.TickCount + RefreshTimems;
                if (myNode.busy_ODEnt_SEGMENTED == this)
                    myNode.busy_ODEnt_SEGMENTED = null;
            }
            else
            {
                toggle = !toggle;
                myNode.minenorMonitoringGlobals.cANOpen.SDO_UploadRequest_Segmented(myNode.myNodeId, toggle);
            }
        }

        public string GetEntryAsString()
        {
            string s = Encoding.ASCII.GetString(entry);
            int i = s.IndexOf('\0');
            if (i != -1)
                return (s.Substring(0, i));
            return (s);
        }
    }
}
