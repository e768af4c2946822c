namespace Minenor.LibModbus.Device
{
	/// <summary>
	/// Modbus master interface.
	/// </summary>
	public interface IModbusMaster
	{
	}
}
