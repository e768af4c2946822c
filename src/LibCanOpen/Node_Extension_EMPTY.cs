/*
 * Represents a CANopen extension node that adds only the standard description entries from
 * CanOpenNode. Its slow refresh and its alarm, data, config and control table hooks add nothing.
 * The constructor marks it as an Extensions node that is fully created.
 */
using System.Collections.Generic;
using System;
using Minenor.LibElements;


namespace Minenor.LibCanOpen
{
	public class Node_Extension_EMPTY : CanOpenNode
	{
        // Return true if given node is of my type
        public static bool Node_IsOfMyType(CanOpenNode anode)
        {
            // Only the text prefix of SW_Info is checked, so any SW_Info beginning with these five
            // characters counts as this node type.
            return (anode.SW_Info.StartsWith("AAAAA"));
        }
        public Node_Extension_EMPTY(MinenorMonitoringGlobals _minenorMonitoringGlobals,uint aNodeID):
        base(_minenorMonitoringGlobals, aNodeID, true)
        {
            myCanOpenNodeType = CanOpenNodeType.Extensions;
            NodeFullyCreated = true;
        }
        public override void RefreshSlow()
        {

        }

        public override void AddToDescriptionTable(List<ElementDescription> TableDescription)
        {
            AddDaltaliaStandardDescriptionTable(TableDescription);
        }

        public override void AddToAlarmTable(List<ElementAlarm> TableAlarm)
        {

        }
        public override void AddToDataTable(List<ElementData> TableData)

        {
        }

        public override void AddToConfigTable(List<ElementConfig> TableConfig)
        {

        }
        public override void AddToControlTable(List<ElementControl> TableControl)
        {

        }
    }
}
