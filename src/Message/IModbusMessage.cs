namespace Minenor.LibModbus.Message
{
	/// <summary>
	/// A message built by the master (client) that initiates a Modbus transaction.
	/// </summary>
	public interface IModbusMessage
	{
	}
}
