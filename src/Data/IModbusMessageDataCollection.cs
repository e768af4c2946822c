namespace Minenor.LibModbus.Data
{
    /// <summary>
    /// Because ByteCount is a byte, an implementation can report at most 255 units of data.
    /// </summary>
    public interface IModbusMessageDataCollection
    {
        byte[] NetworkBytes { get; }

        /// <summary>
        /// The byte count, or amount of unitary data held by the message.
        /// </summary>
        byte ByteCount { get; }
    }
}
