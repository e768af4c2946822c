using System;

namespace Minenor.LibCanOpen
{
    public class ODEnt_Float : ODEnt
    {
        public float value;
        private OD_FloatDelegate conv;

        public ODEnt_Float(CanOpenNode node, int index, int subIndex, int length, int refreshTimeMs, OD_FloatDelegate _conv)
            : base(node, index, subIndex, length, refreshTimeMs)
        {
            conv = _conv;
        }

        protected override void RawToValue()
        {
            value = conv.GetDelegate(COEnt_value);
        }

        // value an emulated node answers with
        public void EmulValue(float v)
        {
            value = v;
            COEnt_value = conv.SetDelegate(v);
            valid = true;
        }
    }
}
