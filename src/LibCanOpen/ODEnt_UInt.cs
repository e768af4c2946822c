using System;

namespace Minenor.LibCanOpen
{
    public class ODEnt_UInt : ODEnt
    {
        public uint value;
        private OD_UIntDelegate conv;

        public delegate void OnRefreshedUint();
        public OnRefreshedUint OnRefreshedUintDelegate;

        public ODEnt_UInt(CanOpenNode node, int index, int subIndex, int length, int refreshTimeMs, OD_UIntDelegate _conv)
            : base(node, index, subIndex, length, refreshTimeMs)
        {
            conv = _conv;
        }

        protected override void RawToValue()
        {
            value = conv.GetDelegate(COEnt_value);
            if (OnRefreshedUintDelegate != null)
                OnRefreshedUintDelegate();
        }

        // value an emulated node answers with
        public void EmulValue(uint v)
        {
            value = v;
            COEnt_value = conv.SetDelegate(v);
            valid = true;
        }

        public bool Write(uint v)
        {
            return (WriteRaw(conv.SetDelegate(v)));
        }
    }
}
