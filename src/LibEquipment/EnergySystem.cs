using System;
using System.Collections.Generic;

using Minenor.LibModbusDevice;

using static Minenor.LibElements.SomeEnum;

namespace Minenor.LibEquipment
{
    public class EnergySystem : Equipment
    {
        // Sub Equipments (created by the system definition of the site when their nodes appear)
        public Dictionary<uint, DC_System> dicoDCSystems = new Dictionary<uint, DC_System>();
        public Dictionary<uint, DC_System_Cordex> dicoDCSystemsCordex = new Dictionary<uint, DC_System_Cordex>();
        public Inverter_System myInverterSystem;
        public Remote_Power_Feeding_System myRemotePowerFeedingSystem;

        // PM9C power meters on the RS485 bus, by RS485 address (site configuration "PM9C(n);...")
        public Dictionary<uint, ModbusDevice_PM9C> dicoModbusPM9C = new Dictionary<uint, ModbusDevice_PM9C>();

        // The elements of the meter number n take the ids from PM9C_FirstId + 100 * (n - 1)
        const int PM9C_FirstId = 2000;

        public EnergySystem(MinenorMonitoringGlobals _minenorMonitoringGlobals, Site _mySite, int anid)
            : base(_minenorMonitoringGlobals, _mySite, "Energy System", "energy_system", (uint)anid, _mySite.myLevel + 1,
                _mySite.SNMP_relOID + "20." + anid.ToString() + ".", _mySite.GetAbolutePath(), _mySite.GetAboluteXPath(), "es")
        {
            LoadMyXMLFileConfig();
            LoadMyFileXMLEvents();
            LoadMyFileXMLDataRecords();
        }

        public void UpdateListOfRS485PM9C(List<byte> addresses)
        {
            Dictionary<uint, ModbusDevice_PM9C> aNewDico = new Dictionary<uint, ModbusDevice_PM9C>();
            foreach (byte address in addresses)
            {
                if (dicoModbusPM9C.ContainsKey(address))
                    aNewDico[address] = dicoModbusPM9C[address];
                else
                    aNewDico[address] = new ModbusDevice_PM9C(address, minenorMonitoringGlobals);
            }
            dicoModbusPM9C = aNewDico;

            InitTableAll();
            if (dicoModbusPM9C.Count > 0)
                LoadMyConfigFromXMLFileWithRange(PM9C_FirstId, PM9C_FirstId + 100 * dicoModbusPM9C.Count - 1);
        }

        void ForEachPM9C(Action<ModbusDevice_PM9C, int, uint> add)
        {
            uint number = 1;
            foreach (ModbusDevice_PM9C pm in dicoModbusPM9C.Values)
            {
                add(pm, PM9C_FirstId + 100 * (int)(number - 1), number);
                number++;
            }
        }

        public override void ExecuteOnSubEquipmentListChanged()
        {
            UpdateDicoOfType(ref dicoDCSystems);
            UpdateDicoOfType(ref dicoDCSystemsCordex);
        }

        public override void RefreshSubElements(bool recursive)
        {
            RefreshSubElements_Default(recursive);
        }

        public override void InitTableDescription()
        {
            TableDescription.Clear();
        }

        public override void InitTableAlarm()
        {
            TableAlarm.Clear();
        }

        public override void InitTableData()
        {
            TableData.Clear();
            ForEachPM9C((pm, start_id, number) => pm.AddToDataTable(TableData, start_id, number));
        }

        public override void InitTableConfig()
        {
            TableConfig.Clear();
            ForEachPM9C((pm, start_id, number) => pm.AddToConfigTable(TableConfig, start_id, number));
            AddStandardEquipmentConfig();
        }

        public override void InitTableControl()
        {
            TableControl.Clear();
            ForEachPM9C((pm, start_id, number) => pm.AddToControlTable(TableControl, start_id, number));
            AddStandardEquipmentControl();
        }

        public override void RefreshSlow()
        {
            if (myRemotePowerFeedingSystem != null)
            {
                myRemotePowerFeedingSystem.RefreshSlow();
            }
            if (needRefreshSub)
            {
                RefreshSubElements(false);
            }
        }

        public override void UpdateAlarmTableAndStatus()
        {
            // the DC systems and the sensors are updated by the refresh job, these two here
            if (myRemotePowerFeedingSystem != null)
                myRemotePowerFeedingSystem.UpdateAlarmTableAndStatus();
            if (myInverterSystem != null)
                myInverterSystem.UpdateAlarmTableAndStatus();

            UpdateAlarmTableAndStatus_Default();

            // pick up the highest alarm state of the sub equipments
            foreach (Equipment equip in ListOfSubEquipment)
            {
                if (equip.myStatus == Status.alarms)
                {
                    if (equip.myAlarmSeverityType > myAlarmSeverityType)
                        myAlarmSeverityType = equip.myAlarmSeverityType;
                    if (equip.myAlarmSeverityLevel > myAlarmSeverityLevel)
                        myAlarmSeverityLevel = equip.myAlarmSeverityLevel;
                    myStatus = Status.alarms;
                }
            }
        }
    }
}
