using System;

namespace Minenor.LibCanOpen
{
    /// <summary>
    /// The conversions used by the object dictionary entries: raw value on the bus (little endian, 1 to 4 bytes) to value and back.
    /// </summary>
    public static class SomeDelegates
    {
        public static OD_UIntDelegate OD_UIntDelegate_Nothing = new OD_UIntDelegate(raw => raw, v => v);

        public static OD_IntDelegate OD_IntDelegate_IntFromSINT16 = new OD_IntDelegate(raw => (Int16)raw, v => (UInt16)v);
        public static OD_IntDelegate OD_IntDelegate_IntFromSINT32 = new OD_IntDelegate(raw => (Int32)raw, v => (UInt32)v);

        public static OD_FloatDelegate FloatDivideBy1000FromUINT16 = FromUnsigned(1000f, 0f);
        public static OD_FloatDelegate FloatDivideBy100FromUINT16 = FromUnsigned(100f, 0f);
        public static OD_FloatDelegate FloatDivideBy100Less60FromUINT16 = FromUnsigned(100f, 60f);
        public static OD_FloatDelegate FloatDivideBy10FromUINT16 = FromUnsigned(10f, 0f);
        public static OD_FloatDelegate FloatDivideBy100FromSINT16 = FromSINT16(100f);
        public static OD_FloatDelegate FloatFromSINT16_DivBy100 = FromSINT16(100f);
        public static OD_FloatDelegate FloatFromSINT16_DivBy10 = FromSINT16(10f);
        public static OD_FloatDelegate FloatFromSINT8_DivBy1 = new OD_FloatDelegate(raw => (SByte)raw, v => (Byte)(int)Math.Round(v));

        // value = raw / divisor - offset
        static OD_FloatDelegate FromUnsigned(float divisor, float offset)
        {
            return new OD_FloatDelegate(raw => raw / divisor - offset, v => (uint)(int)Math.Round((v + offset) * divisor));
        }

        // value = signed 16 bits raw / divisor
        static OD_FloatDelegate FromSINT16(float divisor)
        {
            return new OD_FloatDelegate(raw => (Int16)raw / divisor, v => (UInt16)(int)Math.Round(v * divisor));
        }
    }
}
