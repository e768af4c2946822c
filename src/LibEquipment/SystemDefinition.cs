using System.Collections.Generic;

using Minenor.LibCanOpen;
using Minenor.LibElements;

namespace Minenor.LibEquipment
{
    // Creates the equipments of the site when their CAN nodes appear:
    // a DC system for each master MCU (node 100 + DC system id), the remote power feeding system for the central nodes,
    // the inverter system for the T2S node, sensors and actuators for the extension nodes (node 110 + id),
    // and the Cordex DC systems given by the configuration "dc<id>(<first>-<last>);..." (CAN node ids of their rectifiers)
    public class SystemDefinition
    {
        MinenorMonitoringGlobals minenorMonitoringGlobals;

        string config = "";
        Dictionary<uint, uint[]> dicoCordexSystems = new Dictionary<uint, uint[]>();

        public SystemDefinition(MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
        }

        public string GetConfig()
        {
            return config;
        }

        public bool LoadFromString(string value, LSS_SupportedDevices devices)
        {
            Dictionary<uint, uint[]> aNewDico = new Dictionary<uint, uint[]>();
            if (value != "")
            {
                foreach (string item in value.Split(';'))
                {
                    int open = item.IndexOf('(');
                    int dash = item.IndexOf('-');
                    if (!item.StartsWith("dc") || open < 0 || dash < open || !item.EndsWith(")"))
                        return false;

                    uint anid = 0, first = 0, last = 0;
                    if (!SomeFunctions.TryParseAndWriteUInt(item.Substring(2, open - 2), ref anid, 1, 100)
                        || !SomeFunctions.TryParseAndWriteUInt(item.Substring(open + 1, dash - open - 1), ref first, devices.RectCordex.start_id, devices.RectCordex.end_id)
                        || !SomeFunctions.TryParseAndWriteUInt(item.Substring(dash + 1, item.Length - dash - 2), ref last, first, devices.RectCordex.end_id)
                        || aNewDico.ContainsKey(anid))
                        return false;
                    aNewDico.Add(anid, new uint[] { first, last });
                }
            }
            dicoCordexSystems = aNewDico;
            config = value;
            return true;
        }

        public void CheckIfNewEquipmentToCreate()
        {
            Site site = minenorMonitoringGlobals.site;
            EnergySystem energySystem = site.EnergySystem1;
            CANOpen cANOpen = minenorMonitoringGlobals.cANOpen;

            // DC systems with MCU
            List<Node_MCU> listOfMCU = new List<Node_MCU>();
            lock (cANOpen.DicoNodeMCU)
            {
                listOfMCU.AddRange(cANOpen.DicoNodeMCU.Values);
            }
            foreach (Node_MCU mcu in listOfMCU)
            {
                uint anid = mcu.myNodeId - 100;
                if (!mcu.IsAssignedAsSlave && mcu.CO_DC_Mode.valid && mcu.CO_DC_Mode.value != (uint)MCU_DC_Mode.MCU_Slave
                    && !energySystem.dicoDCSystems.ContainsKey(anid))
                {
                    energySystem.AddSubEquipment(new DC_System(minenorMonitoringGlobals, energySystem, anid));
                }
            }

            // Cordex DC systems
            foreach (uint anid in dicoCordexSystems.Keys)
            {
                if (energySystem.dicoDCSystemsCordex.ContainsKey(anid))
                {
                    energySystem.dicoDCSystemsCordex[anid].first_rect_node_id = dicoCordexSystems[anid][0];
                    energySystem.dicoDCSystemsCordex[anid].last_rect_node_id = dicoCordexSystems[anid][1];
                }
                else
                {
                    energySystem.AddSubEquipment(new DC_System_Cordex(minenorMonitoringGlobals, energySystem, anid, dicoCordexSystems[anid][0], dicoCordexSystems[anid][1]));
                }
            }
            foreach (DC_System_Cordex cordex in energySystem.dicoDCSystemsCordex.Values)
            {
                if (!dicoCordexSystems.ContainsKey(cordex.id))
                {
                    cordex.MustBeRemoved = true;
                    energySystem.needRefreshSub = true;
                }
            }

            // Remote power feeding system
            if (energySystem.myRemotePowerFeedingSystem == null && cANOpen.DicoNodeCentral.Count > 0)
            {
                energySystem.myRemotePowerFeedingSystem = new Remote_Power_Feeding_System(minenorMonitoringGlobals, energySystem);
                energySystem.AddSubEquipment(energySystem.myRemotePowerFeedingSystem);
            }

            // Inverter system
            if (energySystem.myInverterSystem == null && cANOpen.DicoNodeT2S.Count > 0)
            {
                uint aNodeId = 0;
                lock (cANOpen.DicoNodeT2S)
                {
                    foreach (uint key in cANOpen.DicoNodeT2S.Keys)
                        aNodeId = key;
                }
                energySystem.myInverterSystem = new Inverter_System(minenorMonitoringGlobals, energySystem, aNodeId);
                energySystem.AddSubEquipment(energySystem.myInverterSystem);
            }

            // Sensors and actuators
            List<uint> listOfExtensions = new List<uint>();
            lock (cANOpen.DicoNodeExtensions)
            {
                listOfExtensions.AddRange(cANOpen.DicoNodeExtensions.Keys);
            }
            foreach (uint aNodeId in listOfExtensions)
            {
                uint anid = (aNodeId > 110) ? aNodeId - 110 : aNodeId;
                if (!site.dicoOfSensorsAndActuators.ContainsKey(anid))
                {
                    site.AddSubEquipment(new SensorsAndActuators(minenorMonitoringGlobals, site, anid, aNodeId));
                }
            }
        }
    }
}
