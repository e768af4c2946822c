using System;
using System.IO;

namespace Minenor.LibModbus.IO
{
	/// <summary>
	/// Modbus RTU framing on a serial line: slave address, PDU (function code and data), CRC16 low byte first.
	/// </summary>
	public class ModbusSerialTransport
	{
		private Stream input;
		private Stream output;

		public ModbusSerialTransport(Stream input, Stream output)
		{
			this.input = input;
			this.output = output;
		}

		/// <summary>
		/// Sends the request PDU to the slave and returns the PDU of its response (responseLength bytes long).
		/// Throws a TimeoutException when the slave does not answer, an IOException on a bad frame or a Modbus exception response.
		/// </summary>
		public byte[] UnicastMessage(byte slaveAddress, byte[] request, int responseLength)
		{
			byte[] frame = new byte[request.Length + 3];
			frame[0] = slaveAddress;
			Array.Copy(request, 0, frame, 1, request.Length);
			SetCrc(frame);
			output.Write(frame, 0, frame.Length);
			output.Flush();

			byte[] response = new byte[responseLength + 3];
			Read(response, 0, 2);
			if ((response[1] & 0x80) != 0)
				Array.Resize(ref response, 5);   // exception response: address, function | 0x80, exception code, CRC
			Read(response, 2, response.Length - 2);

			int crc = response[response.Length - 2] | (response[response.Length - 1] << 8);
			if (crc != CalculateCrc(response, response.Length - 2))
				throw new IOException("Modbus RTU: bad CRC in the response of slave " + slaveAddress);
			if (response[0] != slaveAddress || (response[1] & 0x7F) != request[0])
				throw new IOException("Modbus RTU: response from slave " + response[0] + " function " + response[1] + " to a request to slave " + slaveAddress + " function " + request[0]);
			if ((response[1] & 0x80) != 0)
				throw new IOException("Modbus RTU: slave " + slaveAddress + " answers the exception code " + response[2]);

			byte[] pdu = new byte[responseLength];
			Array.Copy(response, 1, pdu, 0, responseLength);
			return pdu;
		}

		private void Read(byte[] buffer, int offset, int count)
		{
			for (int n; count > 0; offset += n, count -= n)
				if ((n = input.Read(buffer, offset, count)) == 0)
					throw new TimeoutException("Modbus RTU: no response");
		}

		private static void SetCrc(byte[] frame)
		{
			ushort crc = CalculateCrc(frame, frame.Length - 2);
			frame[frame.Length - 2] = (byte)crc;
			frame[frame.Length - 1] = (byte)(crc >> 8);
		}

		/// <summary>
		/// CRC16 of Modbus RTU (polynomial 0xA001 reflected, initial value 0xFFFF).
		/// </summary>
		private static ushort CalculateCrc(byte[] data, int count)
		{
			ushort crc = 0xFFFF;
			for (int i = 0; i < count; i++)
			{
				crc ^= data[i];
				for (int bit = 0; bit < 8; bit++)
					crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
			}
			return crc;
		}
	}
}
