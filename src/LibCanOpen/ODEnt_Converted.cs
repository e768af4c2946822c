using System;

namespace Minenor.LibCanOpen
{
    // entry whose value is its raw value through a converter (SomeDelegates)
    public class ODEnt_Converted<T> : ODEnt
    {
        public T value;
        protected ODConverter<T> conv;

        public ODEnt_Converted(CanOpenNode node, int index, int subIndex, int length, int refreshTimeMs, ODConverter<T> _conv)
            : base(node, index, subIndex, length, refreshTimeMs)
        {
            conv = _conv;
        }

        protected override void RawToValue()
        {
            value = conv.GetDelegate(COEnt_value);
        }

        // value an emulated node answers with
        public void EmulValue(T v)
        {
            value = v;
            COEnt_value = conv.SetDelegate(v);
            valid = true;
        }
    }
}
