namespace Minenor.LibEquipment
{
    // Kind of equipment ordered by MyEquipmentSorter; the inverters are shown by the inverter system, no inverter equipment is created
    public class Inverter
    {
    }
}
