namespace Minenor.LibCanOpen
{
    public class ODEnt_UInt : ODEnt_Converted<uint>
    {
        public delegate void OnRefreshedUint();
        public OnRefreshedUint OnRefreshedUintDelegate;

        public ODEnt_UInt(CanOpenNode node, int index, int subIndex, int length, int refreshTimeMs, ODConverter<uint> conv)
            : base(node, index, subIndex, length, refreshTimeMs, conv)
        {
        }

        protected override void RawToValue()
        {
            base.RawToValue();
            if (OnRefreshedUintDelegate != null)
                OnRefreshedUintDelegate();
        }

        public bool Write(uint v)
        {
            return (WriteRaw(conv.SetDelegate(v)));
        }
    }
}
