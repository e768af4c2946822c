namespace Minenor.LibCanOpen
{
    public class ODEnt_Bool : ODEnt_Converted<bool>
    {
        static readonly ODConverter<bool> BoolFromRaw = new ODConverter<bool>(raw => raw != 0, v => (v ? 1u : 0u));

        public ODEnt_Bool(CanOpenNode node, int index, int subIndex, int length, int refreshTimeMs)
            : base(node, index, subIndex, length, refreshTimeMs, BoolFromRaw)
        {
        }
    }
}
