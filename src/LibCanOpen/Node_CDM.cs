using System;

namespace Minenor.LibCanOpen
{
    public class Node_CDM : CanOpenNode
    {
        public Node_CDM(MinenorMonitoringGlobals _minenorMonitoringGlobals, UInt32 aNodeID)
            : base(_minenorMonitoringGlobals, aNodeID, true)
        {
            myCanOpenNodeType = CanOpenNodeType.CDM;
            NodeFullyCreated = true;
        }
    }
}
