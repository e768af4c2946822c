using System;

namespace Minenor.LibCan
{
    /// <summary>
    /// One CAN frame, as queued to the CANDriver or read from it (standard 11 bits id, up to 8 data bytes).
    /// </summary>
    public class CANMsg
    {
        public uint id;
        public byte length;
        public byte[] data;
        public byte msgType;                // 0 = data frame, 1 = remote request frame

        // called by the CANDriver once the frame is on the bus
        public delegate void OnSentDelegate();
        public OnSentDelegate onSentDelegate;

        public CANMsg()
        {
            data = new byte[8];
        }

        public CANMsg(uint _id, int _length, byte[] _data, int _msgType)
            : this()
        {
            id = _id;
            length = (byte)_length;
            msgType = (byte)_msgType;
            if (_data != null)
                Array.Copy(_data, data, Math.Min(_data.Length, data.Length));
        }
    }
}
