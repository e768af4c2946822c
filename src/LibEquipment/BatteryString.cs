namespace Minenor.LibEquipment
{
    // Kind of equipment ordered by MyEquipmentSorter; the battery strings are shown by their DC system, no battery string equipment is created
    public class BatteryString
    {
    }
}
