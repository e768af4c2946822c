/*
 * Holds the owning Node_T2S and the object-dictionary index of one DC input group, numbered 1 to
 * 8.
 */
using System.Collections.Generic;
using Minenor.LibElements;

namespace Minenor.LibCanOpen
{
	public class T2S_LiveDC_InGroup
	{
        Node_T2S nodeT2S;
        ushort index;

        public ODEnt_UInt OD_LiveDCGroup_01_bNbInvOK;
        public ODEnt_UInt OD_LiveDCGroup_01_bNbInvMO;
        public ODEnt_UInt OD_LiveDCGroup_01_bNbInvKO;
        public ODEnt_UInt OD_LiveDCGroup_01_lPinDC;
        public ODEnt_UInt OD_LiveDCGroup_01_wIinDC;
        public ODEnt_UInt OD_LiveDCGroup_01_wVinDC;
        public ODEnt_UInt OD_LiveDCGroup_01_bNbInvSeen;
        public ODEnt_UInt OD_LiveDCGroup_01_bDCInOk;

        public T2S_LiveDC_InGroup(
        Node_T2S _nodeT2S, 
        ushort id)
		{
            // An id outside 1..8 returns at once, leaving index at 0 and nodeT2S null.
            if ((id < 1) || (id > 8)) return;

            // Group 1 maps to 0x2301 and group 8 maps to 0x2308.
            index = (ushort) (0x2300 + id);
            nodeT2S = _nodeT2S;

		}

        public void AddToDataTable( List<ElementData> TableData, int start_id)
        {

        }

    }
}
