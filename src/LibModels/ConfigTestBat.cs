namespace Minenor.LibModels
{
    public class ConfigTestBat
    {
        public uint DaysPeriod;
        public float Discharge_RatioCapacity;
        public float End_Voltage;
        public float Discharge_Current;
        public float Discharge_Current_Min;
        public uint TimeOut_InMinutes;
        public uint Only_After_NoACfail_Minutes;

        // same order as the MCU object 0x2025, then the minutes without mains failure required before a test
        public ConfigTestBat(int _DaysPeriod, int _Discharge_RatioCapacity, float _End_Voltage, float _Discharge_Current, float _Discharge_Current_Min, int _TimeOut_InMinutes, int _Only_After_NoACfail_Minutes)
        {
            DaysPeriod = (uint)_DaysPeriod;
            Discharge_RatioCapacity = _Discharge_RatioCapacity;
            End_Voltage = _End_Voltage;
            Discharge_Current = _Discharge_Current;
            Discharge_Current_Min = _Discharge_Current_Min;
            TimeOut_InMinutes = (uint)_TimeOut_InMinutes;
            Only_After_NoACfail_Minutes = (uint)_Only_After_NoACfail_Minutes;
        }
    }
}
