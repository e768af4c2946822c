using System;
using Minenor.LibElements;

namespace Minenor.LibCanOpen
{
    /// <summary>
    /// A value of a node seen as a number by the configuration and data tables:
    /// a float entry (read only), or a field (mask) of an unsigned entry, written by SDO download.
    /// </summary>
    public class ODValue
    {
        private ODEnt_Float floatEntry;
        private ODEnt_UInt uintEntry;
        private uint mask;

        public ODValue(ODEnt_Float entry)
        {
            floatEntry = entry;
        }

        public ODValue(ODEnt_UInt entry, uint _mask)
        {
            uintEntry = entry;
            mask = _mask;
        }

        // lowest bit of the mask: unit of the field
        private uint FieldUnit
        {
            get { return (mask & (~mask + 1)); }
        }

        public float Value
        {
            get
            {
                if (floatEntry != null)
                    return (floatEntry.value);
                return ((uintEntry.value & mask) / FieldUnit);
            }
        }

        public SomeEnum.SetValueCode WriteValueToSDO(string s)
        {
            if (uintEntry == null)
                return SomeEnum.SetValueCode.READ_ONLY_VARIABLE;
            UInt32 v = 0;
            if (!SomeFunctions.TryParseAndWriteUInt(s, ref v, 0, mask / FieldUnit))
                return SomeEnum.SetValueCode.BAD_ARGUMENT;
            if (uintEntry.Write((uintEntry.value & ~mask) | (v * FieldUnit)))
                return SomeEnum.SetValueCode.OK;
            return SomeEnum.SetValueCode.COMMAND_ERROR;
        }
    }
}
