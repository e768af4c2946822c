using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Minenor.LibEquipment;
using Minenor.LibModbus.Data;

namespace Minenor.LibModbus.Device
{
	/// <summary>
	/// Modbus TCP slave: serves the DataStore that the DC systems fill (DC_System.UpdateModbusDatabase).
	/// Function codes: 1 (read coils), 2 (read input discretes), 4 (read input registers),
	/// 5 and 15 (write coils: the DC system runs the matching command).
	/// </summary>
	public class ModbusTcpSlave
	{
		private MinenorMonitoringGlobals minenorMonitoringGlobals;
		private byte unitId;
		private TcpListener tcpListener;
		private DataStore dataStore = new DataStore();

		public ModbusTcpSlave(MinenorMonitoringGlobals _minenorMonitoringGlobals, byte _unitId, TcpListener _tcpListener)
		{
			this.minenorMonitoringGlobals = _minenorMonitoringGlobals;
			this.unitId = _unitId;
			this.tcpListener = _tcpListener;
		}

		/// <summary>
		/// Starts the listener and serves each connected master in its own thread; returns only by an exception.
		/// </summary>
		public void Listen()
		{
			tcpListener.Start();
			while (true)
			{
				TcpClient client = tcpListener.AcceptTcpClient();
				Thread thread = new Thread(delegate() { ServeMaster(client); });
				thread.IsBackground = true;
				thread.Start();
			}
		}

		private void ServeMaster(TcpClient client)
		{
			try
			{
				using (client)
				{
					NetworkStream stream = client.GetStream();
					byte[] header = new byte[7];   // MBAP: transaction id, protocol id, length, unit id
					while (ReadAll(stream, header))
					{
						int length = (header[4] << 8) | header[5];
						if (length < 2 || length > 254)
							return;
						byte[] request = new byte[length - 1];
						if (!ReadAll(stream, request))
							return;
						if (header[6] != unitId && header[6] != 0xFF)
							continue;

						byte[] response = ApplyRequest(request);
						byte[] frame = new byte[7 + response.Length];   // one write: the MBAP header and the PDU in one segment
						Array.Copy(header, frame, 4);
						frame[5] = (byte)(response.Length + 1);
						frame[6] = header[6];
						response.CopyTo(frame, 7);
						stream.Write(frame, 0, frame.Length);
					}
				}
			}
			catch (Exception e)
			{
				minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
			}
		}

		private static bool ReadAll(Stream stream, byte[] buffer)
		{
			for (int done = 0, n; done < buffer.Length; done += n)
				if ((n = stream.Read(buffer, done, buffer.Length - done)) == 0)
					return false;
			return true;
		}

		/// <summary>
		/// Answers one request PDU from the values of the DC systems; the coils written run their command at once.
		/// </summary>
		private byte[] ApplyRequest(byte[] request)
		{
			lock (dataStore)
			{
				try
				{
					UpdateDataStore();
					byte[] response = Answer(request);
					if (response[0] == 5 || response[0] == 15)
						UpdateDataStore();
					return response;
				}
				catch (Exception e)
				{
					minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
					return Error(request[0], 4);    // slave device failure
				}
			}
		}

		private void UpdateDataStore()
		{
			foreach (DC_System dcSystem in minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems.Values)
				dcSystem.UpdateModbusDatabase(dataStore);
		}

		private byte[] Answer(byte[] request)
		{
			byte function = request[0];
			if (function != 1 && function != 2 && function != 4 && function != 5 && function != 15)
				return Error(function, 1);    // illegal function
			if (request.Length < 5)
				return Error(function, 3);    // illegal data value
			int address = (request[1] << 8) | request[2];
			int count = (request[3] << 8) | request[4];    // the value for function 5

			if (function == 5)
			{
				if (count != 0xFF00 && count != 0)
					return Error(function, 3);
				count = 1;
			}
			else if (count < 1 || count > (function == 4 ? 125 : function == 15 ? 1968 : 2000)
				|| (function == 15 && (request.Length < 6 || request[5] != (count + 7) / 8 || request.Length != 6 + request[5])))
				return Error(function, 3);
			if (address + count >= InputRegistersOrBits(function).Length)
				return Error(function, 2);    // illegal data address

			byte[] response;
			switch (function)
			{
				case 4:
					response = new byte[2 + 2 * count];
					response[1] = (byte)(2 * count);
					for (int i = 0; i < count; i++)
					{
						response[2 + 2 * i] = (byte)(dataStore.InputRegisters[address + 1 + i] >> 8);
						response[3 + 2 * i] = (byte)dataStore.InputRegisters[address + 1 + i];
					}
					break;
				case 5:
					dataStore.CoilDiscretes[address + 1] = request[3] == 0xFF;
					response = new byte[5];
					Array.Copy(request, response, 5);
					break;
				case 15:
					for (int i = 0; i < count; i++)
						dataStore.CoilDiscretes[address + 1 + i] = (request[6 + i / 8] & (1 << (i % 8))) != 0;
					response = new byte[5];
					Array.Copy(request, response, 5);
					break;
				default:
					bool[] bits = (bool[])InputRegistersOrBits(function);
					response = new byte[2 + (count + 7) / 8];
					response[1] = (byte)((count + 7) / 8);
					for (int i = 0; i < count; i++)
						if (bits[address + 1 + i])
							response[2 + i / 8] |= (byte)(1 << (i % 8));
					break;
			}
			response[0] = function;
			return response;
		}

		private static byte[] Error(byte function, byte code)
		{
			return new byte[] { (byte)(function | 0x80), code };
		}

		private Array InputRegistersOrBits(byte function)
		{
			if (function == 4)
				return dataStore.InputRegisters;
			if (function == 2)
				return dataStore.InputDiscretes;
			return dataStore.CoilDiscretes;
		}
	}
}
