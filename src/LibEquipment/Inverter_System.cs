namespace Minenor.LibEquipment
{
    // Equipment of the T2S inverter node (CET_ONDULEUR) of the CAN bus: its tables are the ones of the node
    public class Inverter_System : SensorsAndActuators
    {
        public Inverter_System(MinenorMonitoringGlobals _minenorMonitoringGlobals, EnergySystem _myParentEnergySystem, uint aNodeId)
            : base(_minenorMonitoringGlobals, _myParentEnergySystem, "Inverter System", "inverter_system", 1, "27.", "inv", aNodeId)
        {
        }
    }
}
