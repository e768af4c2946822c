using System;
using System.Collections.Generic;

namespace Minenor.LibEquipment
{
    /// <summary>
    /// Orders equipment by the rank from GetEquipmentOrder, lower rank first, then by id. Both
    /// arguments must be non-null, since Compare calls GetType on them.
    /// </summary>
    public class MyEquipmentSorter : IComparer<Equipment>
    {
        // 1: Site
        // 2: EnergySystem
        // 3: DC_System, DC_System_Cordex
        // 4: BatteryString
        // 5: Rectifier
        // 6: Rectifier_Alpha
        // 7: Remote_Power_Feeding_System
        // 8: Up_Converter_System
        // 9: Remote_Site
        // 10: Inverter
        // 11: Inverter_System
        // 12: SensorsAndActuators
        public uint GetEquipmentOrder(Equipment equ)
        {
            // Exact type match: a class derived from a listed type does not match and gets rank
            // 99, the same as any unlisted type.
            System.Type equType = equ.GetType(); 

            if (equType == typeof(Site))
                return 1;

            if (equType == typeof(EnergySystem))
                return 2;

            if (equType == typeof(DC_System))
                return 3;

            if (equType == typeof(DC_System_Cordex))
                return 3;

            if (equType == typeof(BatteryString))
                return 4;

            if (equType == typeof(Rectifier))
                return 5;

            if (equType == typeof(Rectifier_Alpha))
                return 6;
  
            if (equType == typeof(Remote_Power_Feeding_System))
                return 7;

            if (equType == typeof(Up_Converter_System))
                return 8;

            if (equType == typeof(Remote_Site))
                return 9;

            if (equType == typeof(Inverter))
                return 10;

            if (equType == typeof(Inverter_System))
                return 11;

            if (equType == typeof(SensorsAndActuators))
                return 12;

            return 99;

        }

        public int Compare(Equipment equ1, Equipment equ2)
        {
            if (equ1.GetType() == equ2.GetType())
            {
                if (equ1.id < equ2.id)
                    return -1;
                else if (equ1.id == equ2.id)
                    return 0;
                else
                    return 1;
            }
            else
            {
                // Different types can share a rank, such as DC_System and DC_System_Cordex at 3,
                // or two unlisted types at 99. Those fall back to id order, and equal ids then
                // compare as 0.
                if (GetEquipmentOrder(equ1) < GetEquipmentOrder(equ2))
                    return -1;
                else if (GetEquipmentOrder(equ1) == GetEquipmentOrder(equ2))
                    return equ1.id < equ2.id ? -1 : (equ1.id == equ2.id ? 0 : 1);
                else
                    return 1;
            }
        }
    }

    public class Equipment_ElementEvent
    {
        public Equipment equipment;
        public Minenor.LibElements.ElementEvent elementEvent;

        // konstruktor
        public Equipment_ElementEvent(Equipment anEqu, Minenor.LibElements.ElementEvent anEE)
        {
            this.equipment = anEqu;

            this.elementEvent  = anEE;
        }
    }

}
