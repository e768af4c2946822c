using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using Minenor.LibElements;
using Minenor.LibEmulation;
using Minenor.LibEquipment;
using Minenor.LibModbus.Device;
using Minenor.LibModbusDevice;
using Xunit;

namespace Minenor.Tests
{
	public class ModbusTests
	{
		// the site of the controller (no licence file: no option) or of the emulator (its default options: battery, asset, plc)
		static MinenorMonitoringGlobals NewSite(bool emulator)
		{
			TestFolder.Enter();
			// mode_emulator is static and read by UpdateLicence, so it is set first. The finally
			// restores it even if building the site throws, leaving other tests as they were.
			bool before = MinenorStaticVars.mode_emulator;
			MinenorStaticVars.mode_emulator = emulator;
			try
			{
				MinenorMonitoringGlobals g = new MinenorMonitoringGlobals();
				g.authenticator.Init();
				g.myLicense.UpdateLicence();
				g.site = new Site(g, 1, false);
				return g;
			}
			finally { MinenorStaticVars.mode_emulator = before; }
		}

		static string Get(MinenorMonitoringGlobals g, string path)
		{
			string value = null;
			Assert.Equal(SomeEnum.SetValueCode.OK, g.site.GetValue(path, ref value, 0));   // 0: admin
			return value;
		}

		[Fact]
		public void TcpSlaveServesTheDcSystemRunsItsCoilsAndAnswersExceptions()
		{
			// the DC system of the MCU 101 as the emulator makes it, after one slow refresh of the site and of the DC system
			MinenorMonitoringGlobals g = NewSite(false);
			Emulated_MCU0948 mcu = new Emulated_MCU0948(g, new List<EmulatedNode>(), 101);
			g.cANOpen.AddCanOpenNode(mcu.myNode);
			g.site.RefreshSlow();
			DC_System dc = g.site.EnergySystem1.dicoDCSystems[1];
			dc.RefreshSlow();

			// Port 0 lets the system pick a free port. Starting the listener here makes
			// LocalEndpoint carry that port.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();                             // a free port (Listen starts it again: no change)
			ModbusTcpSlave slave = new ModbusTcpSlave(g, 1, listener);
			// The thread is background so it cannot keep the test process alive. Stop in finally
			// ends Listen with a SocketException, which is swallowed here.
			new Thread(() => { try { slave.Listen(); } catch (SocketException) { } }) { IsBackground = true }.Start();
			try
			{
				using (TcpClient client = new TcpClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port))
				{
					NetworkStream stream = client.GetStream();
					// input registers 10-11: bus voltage x10 and load x100, the DC system's data 11 and 12
					byte[] registers = Exchange(stream, 4, 0, 10, 0, 2);
					Assert.Equal(new byte[] { 4, 4 }, new ArraySegment<byte>(registers, 0, 2));
					string path = "/site/1/energy_system/1/dc_system/1/data_table/data/";
					// For example, 0x01E0 = 480 reads 48.0.
					Assert.Equal(Get(g, path + "11"), (((registers[2] << 8) | registers[3]) / 10.0).ToString("F1", MinenorStaticVars.theNumberFormat));
					Assert.Equal(Get(g, path + "12"), (((registers[4] << 8) | registers[5]) / 100.0).ToString("F2", MinenorStaticVars.theNumberFormat));

					// input register 61: the battery current x10, negative in two's complement
					mcu.myNode.CO_Ibat.EmulValue(-44.1f);
					dc.RefreshSlow();
					// -44.1 x 10 = -441; as 16 bits that is 65536 - 441 = 65095 = 0xFE47.
					Assert.Equal(new byte[] { 4, 2, 0xFE, 0x47 }, Exchange(stream, 4, 0, 60, 0, 1));   // 65095 = -441

					// coil 10 runs the control 11 "Open The LVD"; coil 3 the control 4 "Start Boost Mode", refused without the Battery option
					mcu.myNode.CO_StartBoost.WriteSuccess = true;   // a write to the MCU would reset it
					// Function 5 with value 0xFF00 sets the coil, and the answer echoes the
					// request.
					Assert.Equal(new byte[] { 5, 0, 10, 0xFF, 0 }, Exchange(stream, 5, 0, 10, 0xFF, 0));
					Assert.True(dc.the_battery.Force_Open_LVD);
					// Function 15 here is start 3, quantity 1, one data byte with bit 0 set; the
					// answer echoes start and quantity. A licence refusal still answers normally.
					Assert.Equal(new byte[] { 15, 0, 3, 0, 1 }, Exchange(stream, 15, 0, 3, 0, 1, 1, 1));
					// WriteSuccess is still true, so no write reached the MCU and the command was
					// refused.
					Assert.True(mcu.myNode.CO_StartBoost.WriteSuccess);
					// Coils 0-7 come in one byte, all 0, coil 3 included.
					Assert.Equal(new byte[] { 1, 1, 0 }, Exchange(stream, 1, 0, 0, 0, 8));   // the coils fall back once run

					// Start 0xFFFF plus one register passes the end, giving exception 2 with 0x80
					// added to the function code.
					Assert.Equal(new byte[] { 0x84, 2 }, Exchange(stream, 4, 0xFF, 0xFF, 0, 1));   // beyond the address range
					// Modbus allows at most 125 registers per read, so 126 gives exception 3.
					Assert.Equal(new byte[] { 0x84, 3 }, Exchange(stream, 4, 0, 0, 0, 126));       // too many registers
					Assert.Equal(new byte[] { 0x83, 1 }, Exchange(stream, 3, 0, 0, 0, 1));         // no holding registers
				}
			}
			finally { listener.Stop(); }
		}

		static byte[] Exchange(NetworkStream stream, params byte[] pdu)
		{
			// This is the MBAP header: transaction id 0x1234, protocol id 0, and length = unit
			// byte + PDU. The length high byte stays 0, so the PDU must be under 255 bytes. The
			// unit is 1.
			byte[] request = new byte[7 + pdu.Length];
			request[0] = 0x12; request[1] = 0x34; request[5] = (byte)(pdu.Length + 1); request[6] = 1;
			pdu.CopyTo(request, 7);
			stream.Write(request, 0, request.Length);
			byte[] header = ReadBytes(stream, 7);
			// The answer must echo the transaction id, protocol id and unit. Its length counts the
			// unit byte, hence header[5] - 1.
			Assert.Equal(new byte[] { 0x12, 0x34, 0, 0, 0 }, new ArraySegment<byte>(header, 0, 5));
			Assert.Equal(1, header[6]);
			return ReadBytes(stream, header[5] - 1);
		}

		static byte[] ReadBytes(Stream stream, int count)
		{
			byte[] buffer = new byte[count];
			// Read may return fewer bytes than asked, so this loops. A 0 means the peer closed,
			// which fails the test instead of looping forever.
			for (int done = 0, n; done < count; done += n)
				Assert.NotEqual(0, n = stream.Read(buffer, done, count - done));
			return buffer;
		}

		[Fact]
		public void Pm9cOfTheRs485ConfigurationIsReadOverRtuWithCrc()
		{
			MinenorMonitoringGlobals g = NewSite(true);   // the RS485 configuration needs the Asset option
			// the meter's end of a pseudo-terminal; "COM1" (the master's port name) links to the other end
			using (FileStream meter = new FileStream("/dev/ptmx", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
			{
				// grantpt and unlockpt must both succeed before the line end is opened; either
				// failing makes the OR nonzero.
				int fd = meter.SafeFileHandle.DangerousGetHandle().ToInt32();
				Assert.Equal(0, grantpt(fd) | unlockpt(fd));
				string line = Marshal.PtrToStringAnsi(ptsname(fd));
				// The link is relative, so it is made in the current folder, where the master
				// opens COM1.
				Assert.Equal(0, symlink(line, "COM1"));
				FileStream lineEnd = new FileStream(line, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);   // kept open: the meter's end reads EIO while no one holds the line
				int lineFd = lineEnd.SafeFileHandle.DangerousGetHandle().ToInt32();
				// In the Linux struct termios, four 4-byte flag words and c_line come first, so
				// c_cc starts at 17. VTIME is c_cc[5] in tenths of a second and VMIN is c_cc[6].
				// 64 bytes leaves room beyond the struct.
				byte[] termios = new byte[64];
				Assert.Equal(0, tcgetattr(lineFd, termios));
				cfmakeraw(termios);
				termios[17 + 6] = 0; termios[17 + 5] = 5;   // c_cc[VMIN] = 0, c_cc[VTIME] = 0.5 s: a missing answer ends the master's read
				Assert.Equal(0, tcsetattr(lineFd, 0, termios));

				// registers 1000-1055: I1 = 12345 mA, U12 = 400000 mV (32 bits, high word first); 100-104: configuration
				byte[] measures = new byte[3 + 112];
				measures[0] = 1; measures[1] = 3; measures[2] = 112;
				measures[5] = 0x30; measures[6] = 0x39;
				measures[20] = 6; measures[21] = 0x1A; measures[22] = 0x80;
				// Byte 8 is the high byte of the CRC, so flipping a bit makes the check fail.
				byte[] damaged = Frame(1, 3, 4, 0, 9, 0, 9);
				damaged[8] ^= 1;
				// Answers come in the order the master asks. First the echo of the reset write
				// (function 6, register 200, value 1), then the measures and registers 100-104 (10
				// bytes). Last come the damaged frame and the exception for the two direct reads.
				var answers = new Queue<byte[]>(new[] {
					Frame(1, 6, 0, 200, 0, 1),
					Frame(measures),
					Frame(1, 3, 10, 0, 8, 0, 10, 0, 1, 0, 0, 0, 5),
					damaged,
					Frame(1, 0x83, 2) });                 // illegal data address
				var requests = new List<byte[]>();
				var responder = new Thread(() => {
					while (answers.Count > 0)
					{
						// Every request here is 8 bytes (function 3 or 6 plus CRC), so one read
						// takes one request.
						byte[] request = new byte[8];
						read(fd, request, (IntPtr)8);
						requests.Add(request);
						// Peek and Dequeue return the same array, giving both its bytes and its
						// length.
						write(fd, answers.Peek(), (IntPtr)answers.Dequeue().Length);
					}
				}) { IsBackground = true };
				responder.Start();

				// the site's "RS485 Extensions configuration" makes the meter; a reset control is sent before the next poll
				Assert.Equal(SomeEnum.SetValueCode.OK, g.site.SetValue("/site/1/config_table/config/210", "PM9C(1)", 0));
				ModbusDevice_PM9C pm = g.site.EnergySystem1.dicoModbusPM9C[1];
				Assert.Equal(SomeEnum.SetValueCode.COMMAND_EXECUTED, g.site.SetValue("/site/1/energy_system/1/control_table/control/2000", "1", 0));
				pm.RefreshData();                         // as ModbusLoop_Master polls it
				Assert.Equal("12.35", Get(g, "/site/1/energy_system/1/data_table/data/2000"));
				Assert.Equal("400.00", Get(g, "/site/1/energy_system/1/data_table/data/2004"));
				Assert.Equal("3-3 Ct", Get(g, "/site/1/energy_system/1/config_table/config/2002"));

				Assert.Throws<IOException>(() => pm.myModbusMaster.ReadHoldingRegisters(1, 100, 2));   // bad CRC
				Assert.Throws<IOException>(() => pm.myModbusMaster.ReadHoldingRegisters(1, 1000, 2));  // exception response
				Assert.Equal(new byte[] { 1, 6, 0x00, 0xC8, 0x00, 0x01, 0xC9, 0xF4 }, requests[0]);  // CRCs computed apart
				// 0x03E8 = 1000 and 0x0038 = 56 registers, matching the 112 bytes answered above.
				Assert.Equal(new byte[] { 1, 3, 0x03, 0xE8, 0x00, 0x38, 0xC4, 0x68 }, requests[1]);
				// 0x0064 = 100, for 5 registers.
				Assert.Equal(new byte[] { 1, 3, 0x00, 0x64, 0x00, 0x05, 0xC4, 0x16 }, requests[2]);
				Assert.Equal(new byte[] { 1, 3, 0x03, 0xE8, 0x00, 0x02, 0x44, 0x7B }, requests[4]);
			}
		}

		// the frame with its CRC16 (low byte first)
		static byte[] Frame(params byte[] data)
		{
			byte[] frame = new byte[data.Length + 2];
			data.CopyTo(frame, 0);
			// This is the Modbus RTU CRC-16: start 0xFFFF, reflected polynomial 0xA001. It is sent
			// low byte first, so CRC 0xF4C9 ends a frame with C9 F4.
			int crc = 0xFFFF;
			foreach (byte b in data)
			{
				crc ^= b;
				for (int bit = 0; bit < 8; bit++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
			}
			frame[data.Length] = (byte)crc;
			frame[data.Length + 1] = (byte)(crc >> 8);
			return frame;
		}

		/// <summary>
		/// These are libc calls, so the test needs libc, /dev/ptmx and the Linux termios layout.
		/// </summary>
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
