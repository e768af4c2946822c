namespace Minenor.LibModels
{
    // One product of the Daltalia catalogue: the nodes tell their type by the start of their software 12NC (SW_Info)
    public class DaltaliaProduct
    {
        public string Name;
        public string Software12NC;

        public DaltaliaProduct(string _Name, string _Software12NC)
        {
            Name = _Name;
            Software12NC = _Software12NC;
        }
    }
}
