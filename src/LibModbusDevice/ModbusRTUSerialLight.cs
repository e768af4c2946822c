using System;
using System.IO;
using System.IO.Ports;

using Minenor.LibModbus.IO;

namespace Minenor.LibModbusDevice
{
    /// <summary>
    /// Light Modbus RTU master on the RS485 port (one per PM9C meter: the meters of the bus share the port).
    /// Under Mono the port name is a file name: "COM1" in the working folder, e.g. a link to the pseudo-terminal of the PM9C stand-in.
    /// </summary>
    public class ModbusRTUSerialLight
    {
        const string PortName = "COM1";

        static readonly object portLock = new object();
        static SerialPort serialPort;
        static ModbusSerialTransport transport;

        /// <summary>
        /// Prepares the RS485 port, Modbus RTU default settings (19200 bauds, 8 bits, even parity, 1 stop bit);
        /// it is opened by the first exchange.
        /// </summary>
        public void InitPort()
        {
            lock (portLock)
            {
                if (serialPort == null)
                {
                    serialPort = new SerialPort(PortName, 19200, Parity.Even, 8, StopBits.One);
                    serialPort.ReadTimeout = 1000;
                    serialPort.WriteTimeout = 1000;
                }
            }
        }

        public ushort[] ReadHoldingRegisters(byte slave, int start, int count)
        {
            byte[] response = Exchange(slave, new byte[] { 3, (byte)(start >> 8), (byte)start, (byte)(count >> 8), (byte)count }, 2 + 2 * count);
            ushort[] registers = new ushort[count];
            for (int i = 0; i < count; i++)
                registers[i] = (ushort)((response[2 + 2 * i] << 8) | response[3 + 2 * i]);
            return registers;
        }

        public void WriteSingleRegister(byte slave, int address, ushort value)
        {
            Exchange(slave, new byte[] { 6, (byte)(address >> 8), (byte)address, (byte)(value >> 8), (byte)value }, 5);
        }

        byte[] Exchange(byte slave, byte[] request, int responseLength)
        {
            lock (portLock)
            {
                if (transport == null)
                {
                    try
                    {
                        serialPort.Open();
                        transport = new ModbusSerialTransport(serialPort.BaseStream, serialPort.BaseStream);
                    }
                    catch (IOException)
                    {
                        // Mono refuses the modem lines of a pseudo-terminal: the stand-in's one is used as a plain file
                        // (its settings give the read timeout), one stream each way (Mono's FileStream mixes them up)
                        transport = new ModbusSerialTransport(new FileStream(PortName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite),
                            new FileStream(PortName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite));
                    }
                }
                return transport.UnicastMessage(slave, request, responseLength);
            }
        }
    }
}
