/*
 * Serial Modbus master contract that exposes its transport, is disposable and adds a bool query
 * taking an address and data.
 */
using System;
using Minenor.LibModbus.IO;

namespace Minenor.LibModbus.Device
{
    public interface IModbusSerialMaster : IModbusMaster, IDisposable
    { 
        ModbusSerialTransport Transport { get; }
        bool ReturnQueryData(byte slaveAddress, ushort data);
    }
}
