using System;

namespace Minenor.LibCanOpen
{
    /// <summary>
    /// The conversions used by the object dictionary entries: raw value on the bus (little endian, 1 to 4 bytes) to value and back.
    /// </summary>
    public static class SomeDelegates
    {
        public static ODConverter<uint> OD_UIntDelegate_Nothing = new ODConverter<uint>(raw => raw, v => v);

        public static ODConverter<int> OD_IntDelegate_IntFromSINT16 = new ODConverter<int>(raw => (Int16)raw, v => (UInt16)v);
        public static ODConverter<int> OD_IntDelegate_IntFromSINT32 = new ODConverter<int>(raw => (Int32)raw, v => (UInt32)v);

        public static ODConverter<float> FloatDivideBy1000FromUINT16 = FromUnsigned(1000f, 0f);
        public static ODConverter<float> FloatDivideBy100FromUINT16 = FromUnsigned(100f, 0f);
        public static ODConverter<float> FloatDivideBy100Less60FromUINT16 = FromUnsigned(100f, 60f);
        public static ODConverter<float> FloatDivideBy10FromUINT16 = FromUnsigned(10f, 0f);
        public static ODConverter<float> FloatDivideBy100FromSINT16 = FromSINT16(100f);
        public static ODConverter<float> FloatFromSINT16_DivBy100 = FromSINT16(100f);
        public static ODConverter<float> FloatFromSINT16_DivBy10 = FromSINT16(10f);
        public static ODConverter<float> FloatFromSINT8_DivBy1 = new ODConverter<float>(raw => (SByte)raw, v => (Byte)(int)Math.Round(v));

        // value = raw / divisor - offset
        static ODConverter<float> FromUnsigned(float divisor, float offset)
        {
            return new ODConverter<float>(raw => raw / divisor - offset, v => (uint)(int)Math.Round((v + offset) * divisor));
        }

        // value = signed 16 bits raw / divisor
        static ODConverter<float> FromSINT16(float divisor)
        {
            return new ODConverter<float>(raw => (Int16)raw / divisor, v => (UInt16)(int)Math.Round(v * divisor));
        }
    }
}
