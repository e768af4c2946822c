using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;
using Minenor.LibEquipment;
using Minenor.LibModbus.Data;
using Minenor.LibModbus.Device;
using Minenor.LibModbusDevice;
using Xunit;

namespace Minenor.Tests
{
	public class ModbusTests
	{
		[Fact]
		public void TcpSlaveReadsWritesCoilsAndAnswersExceptions()
		{
			var globals = (MinenorMonitoringGlobals)FormatterServices.GetUninitializedObject(typeof(MinenorMonitoringGlobals));
			var site = (Site)FormatterServices.GetUninitializedObject(typeof(Site));
			site.EnergySystem1 = (EnergySystem)FormatterServices.GetUninitializedObject(typeof(EnergySystem));
			site.EnergySystem1.dicoDCSystems = new Dictionary<uint, DC_System>();
			globals.site = site;
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var slave = new ModbusTcpSlave(globals, 1, listener);
			var store = (DataStore)typeof(ModbusTcpSlave).GetField("dataStore", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(slave);
			store.InputRegisters[12] = 0x1234;   // address 11: the DC load register of DC_System.UpdateModbusDatabase
			new Thread(() => { try { slave.Listen(); } catch (SocketException) { } }) { IsBackground = true }.Start();
			try
			{
				using (var client = new TcpClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port))
				{
					NetworkStream stream = client.GetStream();
					Assert.Equal(new byte[] { 4, 4, 0x12, 0x34, 0, 0 }, Exchange(stream, 4, 0, 11, 0, 2));
					Assert.Equal(new byte[] { 5, 0, 11, 0xFF, 0 }, Exchange(stream, 5, 0, 11, 0xFF, 0));
					Assert.Equal(new byte[] { 1, 1, 0x08 }, Exchange(stream, 1, 0, 8, 0, 8));
					Assert.Equal(new byte[] { 0x84, 2 }, Exchange(stream, 4, 0xFF, 0xFF, 0, 1));   // beyond the address range
					Assert.Equal(new byte[] { 0x83, 1 }, Exchange(stream, 3, 0, 0, 0, 1));         // no holding registers
				}
			}
			finally { listener.Stop(); }
		}

		static byte[] Exchange(NetworkStream stream, params byte[] pdu)
		{
			byte[] request = new byte[7 + pdu.Length];
			request[0] = 0x12; request[1] = 0x34; request[5] = (byte)(pdu.Length + 1); request[6] = 1;
			pdu.CopyTo(request, 7);
			stream.Write(request, 0, request.Length);
			byte[] header = ReadBytes(stream, 7);
			Assert.Equal(new byte[] { 0x12, 0x34, 0, 0, 0 }, new ArraySegment<byte>(header, 0, 5));
			Assert.Equal(1, header[6]);
			return ReadBytes(stream, header[5] - 1);
		}

		static byte[] ReadBytes(Stream stream, int count)
		{
			byte[] buffer = new byte[count];
			for (int done = 0, n; done < count; done += n)
				Assert.NotEqual(0, n = stream.Read(buffer, done, count - done));
			return buffer;
		}

		[Fact]
		public void RtuMasterReadsAndWritesWithCrcOverThePseudoTerminalCom1()
		{
			TestFolder.Enter();
			// the meter's end of a pseudo-terminal; "COM1" (the master's port name) links to the other end
			using (var meter = new FileStream("/dev/ptmx", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
			{
				int fd = meter.SafeFileHandle.DangerousGetHandle().ToInt32();
				Assert.Equal(0, grantpt(fd) | unlockpt(fd));
				string line = Marshal.PtrToStringAnsi(ptsname(fd));
				Assert.Equal(0, symlink(line, "COM1"));
				var lineEnd = new FileStream(line, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);   // kept open: the meter's end reads EIO while no one holds the line
				int lineFd = lineEnd.SafeFileHandle.DangerousGetHandle().ToInt32();
				byte[] termios = new byte[64];
				Assert.Equal(0, tcgetattr(lineFd, termios));
				cfmakeraw(termios);
				termios[17 + 6] = 0; termios[17 + 5] = 5;   // c_cc[VMIN] = 0, c_cc[VTIME] = 0.5 s: a missing answer ends the master's read
				Assert.Equal(0, tcsetattr(lineFd, 0, termios));

				// frames with their CRC16 (low byte first), computed apart
				var answers = new Queue<byte[]>(new[] {
					new byte[] { 1, 3, 4, 0x00, 0x08, 0x00, 0x0A, 0xFB, 0xF6 },
					new byte[] { 1, 6, 0x00, 0xC8, 0x10, 0x00, 0x05, 0xF4 },
					new byte[] { 1, 3, 4, 0x00, 0x08, 0x00, 0x0A, 0xFB, 0xF7 },   // damaged CRC
					new byte[] { 1, 0x83, 2, 0xC0, 0xF1 } });                   // illegal data address
				var requests = new List<byte[]>();
				var responder = new Thread(() => {
					while (answers.Count > 0)
					{
						byte[] request = new byte[8];
						read(fd, request, (IntPtr)8);
						requests.Add(request);
						write(fd, answers.Peek(), (IntPtr)answers.Dequeue().Length);
					}
				}) { IsBackground = true };
				responder.Start();

				var master = new ModbusRTUSerialLight();
				master.InitPort();
				Assert.Equal(new ushort[] { 8, 10 }, master.ReadHoldingRegisters(1, 100, 2));
				master.WriteSingleRegister(1, 200, 0x1000);
				Assert.Throws<IOException>(() => master.ReadHoldingRegisters(1, 100, 2));
				Assert.Throws<IOException>(() => master.ReadHoldingRegisters(1, 1000, 2));
				Assert.Equal(new byte[] { 1, 3, 0x00, 0x64, 0x00, 0x02, 0x85, 0xD4 }, requests[0]);
				Assert.Equal(new byte[] { 1, 6, 0x00, 0xC8, 0x10, 0x00, 0x05, 0xF4 }, requests[1]);
				Assert.Equal(new byte[] { 1, 3, 0x03, 0xE8, 0x00, 0x02, 0x44, 0x7B }, requests[3]);
			}
		}

		[DllImport("libc")] static extern int grantpt(int fd);
		[DllImport("libc")] static extern int unlockpt(int fd);
		[DllImport("libc")] static extern IntPtr ptsname(int fd);
		[DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
		[DllImport("libc")] static extern void cfmakeraw(byte[] termios);
		[DllImport("libc")] static extern int tcsetattr(int fd, int optionalActions, byte[] termios);
		[DllImport("libc")] static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
		[DllImport("libc")] static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
		[DllImport("libc")] static extern int symlink(string target, string link);
	}
}
