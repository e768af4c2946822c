using System;

namespace Minenor.LibCanOpen
{
    public class ODEnt_Bool : ODEnt
    {
        public bool value;

        public ODEnt_Bool(CanOpenNode node, int index, int subIndex, int length, int refreshTimeMs)
            : base(node, index, subIndex, length, refreshTimeMs)
        {
        }

        protected override void RawToValue()
        {
            value = (COEnt_value != 0);
        }
    }
}
