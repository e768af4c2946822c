namespace Minenor.LibCanOpen
{
    public class ODEnt_Int : ODEnt_Converted<int>
    {
        public ODEnt_Int(CanOpenNode node, int index, int subIndex, int length, int refreshTimeMs, ODConverter<int> conv)
            : base(node, index, subIndex, length, refreshTimeMs, conv)
        {
        }
    }
}
