using System;
using System.Collections.Generic;

using Minenor.LibCanOpen;
using Minenor.LibElements;

using static Minenor.LibElements.SomeEnum;

namespace Minenor.LibEquipment
{
    // DC system made of Alpha Cordex rectifiers (LSS nodes, no MCU): the rectifiers are the Cordex nodes
    // whose CAN node ids are in the range given by the system definition of the site ("dc1(1-80)")
    public class DC_System_Cordex : Equipment
    {
        public Dictionary<uint, Rectifier_Alpha> DicoOfRectifiersAlpha = new Dictionary<uint, Rectifier_Alpha>();
        public List<VODEntry> List_VOD_DCSystem = new List<VODEntry>();

        public uint first_rect_node_id;
        public uint last_rect_node_id;
        public List<uint> ListForcedRectifierOffId = new List<uint>();

        // charge current control offset that the rectifiers must have (see Rectifier_Alpha.Check_Ccc_Offset)
        public int Accumulated_Offset_ccc = 0;

        uint NumberRect_Present = 0;
        uint NumberRect_Fail = 0;
        uint NumberRect_ACFail = 0;
        public uint Conf_MinimalNumberOfRectifiers = 2;

        private string customerDescription;
        private string customerReference;

        public DC_System_Cordex(MinenorMonitoringGlobals _minenorMonitoringGlobals, EnergySystem _myParentEnergySystem, uint anid, uint first_node_id, uint last_node_id)
            : base(_minenorMonitoringGlobals, _myParentEnergySystem, "DC System", "dc_system_cordex", anid, _myParentEnergySystem.myLevel + 1,
                _myParentEnergySystem.SNMP_relOID + "22." + anid.ToString() + ".", _myParentEnergySystem.GetAbolutePath(), _myParentEnergySystem.GetAboluteXPath(), "dcc")
        {
            first_rect_node_id = first_node_id;
            last_rect_node_id = last_node_id;
            Present = false;
            LoadMyXMLFileConfig();
            LoadMyFileXMLEvents();
            LoadMyFileXMLDataRecords();
        }

        public bool RectifierWithIdMustBeRemoteOff(uint id)
        {
            return ListForcedRectifierOffId.Contains(id);
        }

        // a Cordex system holds no located rectifier: Locate only logs the event
        public void ClearLocate_Rectifiers()
        {
        }

        public void Locate(uint id)
        {
            AddEvent(new ElementEvent(GetUniqueEventID(), "Locate Rectifier " + id.ToString(), severity_type.none));
        }

        public void DEBUG_MSG(string s)
        {
            minenorMonitoringGlobals.debug.AddToList_Debug(s);
        }

        public override void ExecuteOnSubEquipmentListChanged()
        {
            UpdateDicoOfType(ref DicoOfRectifiersAlpha);
        }

        public override void RefreshSubElements(bool recursive)
        {
            RefreshSubElements_Default(recursive);
        }

        public override void InitTableDescription()
        {
            TableDescription.Clear();

            new ElementDescription(TableDescription, 1, "Description", "Customer", "", () => { return customerDescription; },
                (string value) => { customerDescription = value; return SetValueCode.OK; },
                "A free text zone to write a system description");

            new ElementDescription(TableDescription, 2, "Reference", "Customer", "", () => { return customerReference; },
                (string value) => { customerReference = value; return SetValueCode.OK; },
                "A free text zone to write the customer reference of the system");
        }

        public override void InitTableAlarm()
        {
            TableAlarm.Clear();

            new ElementAlarm(TableAlarm, 6, "Mains Failure", severity_type.minor, 4,
                () => NumberRect_Present > 0 && NumberRect_ACFail == NumberRect_Present, "All the rectifiers are in AC Failure");

            new ElementAlarm(TableAlarm, 10, "One Rectifier Failure", severity_type.minor, 2,
                () => NumberRect_Fail == 1, "One rectifier must be replaced");

            new ElementAlarm(TableAlarm, 11, "More Than One Rectifier Failure", severity_type.major, 1,
                () => NumberRect_Fail > 1, "More than one rectifier must be replaced");

            new ElementAlarm(TableAlarm, 12, "Missing Rectifiers", severity_type.major, 1,
                () => NumberRect_Present < Conf_MinimalNumberOfRectifiers, "There is not enough rectifier according to the minimal number of rectifier configuration element");
        }

        public override void InitTableData()
        {
            TableData.Clear();

            new ElementData(TableData, elementDataRecords, 1, "Number Of Present Rectifiers", "Rectifiers", "", Unit.None,
                () => { return NumberRect_Present.ToString(); }, () => { return (float)NumberRect_Present; }, false,
                "The number of Cordex rectifiers found on the CAN bus in the node id range of the system");

            new ElementData(TableData, elementDataRecords, 2, "Output Current", "Output", "", Unit.Ampere,
                () => { return Sum(node => node.OD_IOUT.value).ToString("F1", MinenorStaticVars.theNumberFormat); }, () => { return Sum(node => node.OD_IOUT.value); }, true,
                "The current delivered by all the rectifiers");

            new ElementData(TableData, elementDataRecords, 3, "Output Power", "Output", "", Unit.Watt,
                () => { return Sum(node => node.OD_POUT.value).ToString("F1", MinenorStaticVars.theNumberFormat); }, () => { return Sum(node => node.OD_POUT.value); }, true,
                "The power delivered by all the rectifiers");
        }

        public override void InitTableConfig()
        {
            TableConfig.Clear();

            new ElementConfig(TableConfig, 21, "Minimal Number Of Present Rectifiers", "Rectifiers", "", Unit.None,
                () => { return Conf_MinimalNumberOfRectifiers.ToString(); },
                (string value) => { return TrySet(SomeFunctions.TryParseAndWriteUInt(value, ref Conf_MinimalNumberOfRectifiers, 0, 100)); },
                "Under this number of present rectifiers, the alarm 'Missing Rectifiers' is set", SomeFunctions.Range(0, 100, Conf_MinimalNumberOfRectifiers));

            new ElementConfig(TableConfig, 27, "Forced Remote Off Rectifiers", "Rectifiers", "", Unit.None,
                () => { return string.Join(",", ListForcedRectifierOffId.ConvertAll(x => x.ToString()).ToArray()); },
                (string value) =>
                {
                    List<uint> aList = new List<uint>();
                    foreach (string item in value.Split(','))
                    {
                        uint aNodeId = 0;
                        if (item == "")
                            continue;
                        if (!SomeFunctions.TryParseAndWriteUInt(item, ref aNodeId, 1, 127))
                            return SetValueCode.BAD_ARGUMENT;
                        aList.Add(aNodeId);
                    }
                    aList.Sort();
                    ListForcedRectifierOffId = aList;
                    return SetValueCode.OK;
                },
                "The coma separated list of the CAN node ids of the rectifiers which must be in remote off", "");

            AddStandardEquipmentConfig();
        }

        public override void InitTableControl()
        {
            TableControl.Clear();
            AddStandardEquipmentControl();
        }

        float Sum(Func<Node_Rectifier_Alpha, float> value)
        {
            float sum = 0;
            foreach (Rectifier_Alpha rect in DicoOfRectifiersAlpha.Values)
                sum += value(rect.myCANRectifier);
            return sum;
        }

        public override void RefreshSlow()
        {
            // the rectifiers whose node is gone are marked by their own refresh, those out of the node range here
            foreach (Rectifier_Alpha rect in DicoOfRectifiersAlpha.Values)
                if (rect.id < first_rect_node_id || rect.id > last_rect_node_id)
                    rect.MustBeRemoved = true;
            CheckSubEquipmentToRemove();

            List<Node_Rectifier_Alpha> aListOfNodes = new List<Node_Rectifier_Alpha>();
            lock (minenorMonitoringGlobals.cANOpen.DicoNodeRectifiersAlpha)
            {
                aListOfNodes.AddRange(minenorMonitoringGlobals.cANOpen.DicoNodeRectifiersAlpha.Values);
            }
            foreach (Node_Rectifier_Alpha aNode in aListOfNodes)
            {
                if (aNode.myNodeId >= first_rect_node_id && aNode.myNodeId <= last_rect_node_id && !DicoOfRectifiersAlpha.ContainsKey(aNode.myNodeId))
                {
                    AddSubEquipment(new Rectifier_Alpha(minenorMonitoringGlobals, this, aNode));
                }
            }

            uint present = 0, fail = 0, acfail = 0;
            foreach (Rectifier_Alpha rect in DicoOfRectifiersAlpha.Values)
            {
                present++;
                if (rect.Rect_AC_Mains_Fail)
                    acfail++;
                else if (rect.Rectifier_Fail)
                    fail++;
            }
            NumberRect_Present = present;
            NumberRect_Fail = fail;
            NumberRect_ACFail = acfail;
            Present = (present > 0);

            if (needRefreshSub)
                RefreshSubElements(false);
        }

        public override void UpdateAlarmTableAndStatus()
        {
            UpdateAlarmTableAndStatus_Default();
        }
    }
}
