namespace Minenor.LibModbus.Data
{
	/// <summary>
	/// Types of data in modbus.
	/// </summary>
	public enum ModbusDataType
	{
		/// <summary>
		/// Members are numbered 0 to 3 in declaration order, so reordering changes their values.
		/// </summary>
		HoldingRegister,
		InputRegister,
		Coil,
		Input
	}
}
