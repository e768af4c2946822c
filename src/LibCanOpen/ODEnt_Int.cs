using System;

namespace Minenor.LibCanOpen
{
    public class ODEnt_Int : ODEnt
    {
        public int value;
        private OD_IntDelegate conv;

        public ODEnt_Int(CanOpenNode node, int index, int subIndex, int length, int refreshTimeMs, OD_IntDelegate _conv)
            : base(node, index, subIndex, length, refreshTimeMs)
        {
            conv = _conv;
        }

        protected override void RawToValue()
        {
            value = conv.GetDelegate(COEnt_value);
        }

        // value an emulated node answers with
        public void EmulValue(int v)
        {
            value = v;
            COEnt_value = conv.SetDelegate(v);
            valid = true;
        }
    }
}
