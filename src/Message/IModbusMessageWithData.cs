namespace Minenor.LibModbus.Message
{
	/// <summary>
	/// A modbus generic message.
	/// </summary>
	/// <typeparam name="TData">The type of data contained in the generic message.</typeparam>
	public interface IModbusMessageWithData<TData>: IModbusMessage
	{
		/// <summary>
		/// contents of generic message data.
		/// </summary>
		TData[] Data { get; }
	}
}
