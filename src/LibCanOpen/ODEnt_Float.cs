namespace Minenor.LibCanOpen
{
    public class ODEnt_Float : ODEnt_Converted<float>
    {
        public ODEnt_Float(CanOpenNode node, int index, int subIndex, int length, int refreshTimeMs, ODConverter<float> conv)
            : base(node, index, subIndex, length, refreshTimeMs, conv)
        {
        }
    }
}
