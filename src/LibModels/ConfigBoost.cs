namespace Minenor.LibModels
{
    public class ConfigBoost
    {
        public bool BoostAutomatic;
        public float ActivationLowVoltage;
        public float TerminationVoltage;
        public float TerminationCurrent;
        public uint TerminationTime;

        // same order as the MCU object 0x2024; the last value of the models (boost period) is not used by the monitoring
        public ConfigBoost(bool _BoostAutomatic, float _ActivationLowVoltage, float _TerminationVoltage, int _TerminationCurrent, int _TerminationTime, int _Period)
        {
            BoostAutomatic = _BoostAutomatic;
            ActivationLowVoltage = _ActivationLowVoltage;
            TerminationVoltage = _TerminationVoltage;
            TerminationCurrent = _TerminationCurrent;
            TerminationTime = (uint)_TerminationTime;
        }
    }
}
