namespace Minenor.LibModels
{
    public class ConfigBattery
    {
        public float ICh_Lim1;
        public float ICh_Lim2;
        public float ICh_Lim3;
        public uint Capacity;
        public uint Capacity2;
        public uint Capacity3;
        public float Temp_Low;
        public float Temp_High;
        public float Temp_Hysteresis;
        public float IsDischargingCurrent;
        public float IsDischargingCurrentHyst;
        public float ShuntRatingAt60mV;
        public float Shunt2RatingAt60mV;
        public float Shunt3RatingAt60mV;

        // same order as the MCU object 0x2023 (charge current limit, capacity, temperatures ..., shunt); strings 2 and 3 start as string 1
        public ConfigBattery(int _ICh_Lim, int _Capacity, int _Temp_Low, int _Temp_High, int _Temp_Hysteresis, float _IsDischargingCurrent, float _IsDischargingCurrentHyst, float _ShuntRatingAt60mV)
        {
            ICh_Lim1 = ICh_Lim2 = ICh_Lim3 = _ICh_Lim;
            Capacity = Capacity2 = Capacity3 = (uint)_Capacity;
            Temp_Low = _Temp_Low;
            Temp_High = _Temp_High;
            Temp_Hysteresis = _Temp_Hysteresis;
            IsDischargingCurrent = _IsDischargingCurrent;
            IsDischargingCurrentHyst = _IsDischargingCurrentHyst;
            ShuntRatingAt60mV = Shunt2RatingAt60mV = Shunt3RatingAt60mV = _ShuntRatingAt60mV;
        }

        // standard battery: capacity (Ah), charge current limit (A, often the capacity / 10), discharge detection current and hysteresis (A), shunt rating (A)
        public static ConfigBattery conf_std(int _Capacity, int _ICh_Lim, float _IsDischargingCurrent, float _IsDischargingCurrentHyst, int _ShuntRatingAt60mV)
        {
            return new ConfigBattery(_ICh_Lim, _Capacity, 0, 40, 2, _IsDischargingCurrent, _IsDischargingCurrentHyst, _ShuntRatingAt60mV);
        }

        public static ConfigBattery conf_std_min
        {
            get
            {
                return new ConfigBattery(1, 1, -40, 0, 0, 0, 0, 1);
            }
        }

        public static ConfigBattery conf_std_max
        {
            get
            {
                return new ConfigBattery(1000, 5000, 20, 100, 10, 500f, 100f, 5000f);
            }
        }
    }
}
