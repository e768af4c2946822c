namespace Minenor.LibModbus.Data
{
	/// <summary>
	/// Object simulation of the slave's memory map (the whole Modbus address range).
	/// Index 0 is unused: the data at Modbus address n is at index n + 1.
	/// </summary>
	public class DataStore
	{
		public bool[] InputDiscretes = new bool[ushort.MaxValue + 1];
		public bool[] CoilDiscretes = new bool[ushort.MaxValue + 1];
		public ushort[] InputRegisters = new ushort[ushort.MaxValue + 1];
	}
}
