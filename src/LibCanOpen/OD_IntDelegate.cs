using System;

namespace Minenor.LibCanOpen
{
    // conversion between the raw value of an entry (as on the bus) and its value in the program
    public class OD_IntDelegate
    {
        public readonly Func<uint, int> GetDelegate;
        public readonly Func<int, uint> SetDelegate;

        public OD_IntDelegate(Func<uint, int> get, Func<int, uint> set)
        {
            GetDelegate = get;
            SetDelegate = set;
        }
    }
}
