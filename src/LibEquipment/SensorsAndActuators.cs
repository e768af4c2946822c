using Minenor.LibCanOpen;
using Minenor.LibElements;

using static Minenor.LibElements.SomeEnum;

namespace Minenor.LibEquipment
{
    // Equipment of an extension node of the CAN bus (inputs, relays, sensors): its tables are the ones of the node
    public class SensorsAndActuators : Equipment
    {
        protected uint myNodeId;
        string startedEventName;

        // The sensors and actuators n are the extension node 110 + n
        public SensorsAndActuators(MinenorMonitoringGlobals _minenorMonitoringGlobals, Site _mySite, uint anid, uint aNodeId)
            : this(_minenorMonitoringGlobals, _mySite, "Sensors And Actuators", "sensors_and_actuators", anid, "28.", "sa", aNodeId)
        {
        }

        protected SensorsAndActuators(MinenorMonitoringGlobals _minenorMonitoringGlobals, Equipment _myParent, string aDisplayName, string aTagName,
            uint anid, string aSNMP_type, string _shortname, uint aNodeId)
            : base(_minenorMonitoringGlobals, _myParent, aDisplayName, aTagName, anid, _myParent.myLevel + 1,
                _myParent.SNMP_relOID + aSNMP_type + anid.ToString() + ".", _myParent.GetAbolutePath(), _myParent.GetAboluteXPath(), _shortname)
        {
            myNodeId = aNodeId;
            startedEventName = aDisplayName + " Started";
            Present = false;
        }

        public override void ExecuteOnSubEquipmentListChanged()
        {
        }

        public override void RefreshSubElements(bool recursive)
        {
        }

        public override void InitTableDescription()
        {
            TableDescription.Clear();
            if (myCanOpen != null)
                myCanOpen.AddToDescriptionTable(TableDescription);
        }

        public override void InitTableAlarm()
        {
            TableAlarm.Clear();
            if (myCanOpen != null)
                myCanOpen.AddToAlarmTable(TableAlarm);
        }

        public override void InitTableData()
        {
            TableData.Clear();
            if (myCanOpen != null)
                myCanOpen.AddToDataTable(TableData);
        }

        public override void InitTableConfig()
        {
            TableConfig.Clear();
            if (myCanOpen != null)
                myCanOpen.AddToConfigTable(TableConfig);
            AddStandardEquipmentConfig();
        }

        public override void InitTableControl()
        {
            TableControl.Clear();
            if (myCanOpen != null)
                myCanOpen.AddToControlTable(TableControl);
            AddStandardEquipmentControl();
        }

        public override void RefreshSlow()
        {
            CanOpenNode aNode = null;
            lock (minenorMonitoringGlobals.cANOpen.DicoCanOpenNode)
            {
                minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.TryGetValue(myNodeId, out aNode);
            }

            if (aNode == null)
            {
                Present = false;
                return;
            }
            if (aNode != myCanOpen)
            {
                // (new) node of the equipment: its elements make the tables
                bool first = (myCanOpen == null);
                myCanOpen = aNode;
                aNode.myEquipmentLink = this;
                InitTableAll();
                LoadMyXMLFileConfig();
                if (first)
                {
                    LoadMyFileXMLEvents();
                    LoadMyFileXMLDataRecords();
                    AddEvent(new ElementEvent(GetUniqueEventID(), startedEventName, severity_type.major, EventType.cold_start));
                }
            }
            Present = true;
            myCanOpen.RefreshSlow();
        }

        public override void UpdateAlarmTableAndStatus()
        {
            UpdateAlarmTableAndStatus_Default();
        }
    }
}
