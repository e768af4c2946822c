/*
 * Same signature as Stream.Read, so that method can be bound to it directly.
 */
namespace Minenor.LibModbus.IO
{
	internal delegate int StreamReadWriteDelegate(byte[] buffer, int offset, int count);
}
