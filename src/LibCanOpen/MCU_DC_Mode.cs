namespace Minenor.LibCanOpen
{
    // value of Node_MCU.CO_DC_Mode (0x2000,1) of an MCU working as slave of the MCU before it
    public enum MCU_DC_Mode
    {
        MCU_Slave = 4
    }
}
