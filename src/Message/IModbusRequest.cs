namespace Minenor.LibModbus.Message
{
	/// <summary>
	/// Modbus request interface.
	/// </summary>
	public interface IModbusRequest : IModbusMessage
	{
		/// <summary>
		/// Validates the correctness of response to request.
		/// </summary>
		/// <param name="response">Response associated with request.</param>
		void ValidateResponse(IModbusMessage response);
	}
}
