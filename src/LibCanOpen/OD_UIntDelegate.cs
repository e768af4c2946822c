using System;

namespace Minenor.LibCanOpen
{
    // conversion between the raw value of an entry (as on the bus) and its value in the program
    public class OD_UIntDelegate
    {
        public readonly Func<uint, uint> GetDelegate;
        public readonly Func<uint, uint> SetDelegate;

        public OD_UIntDelegate(Func<uint, uint> get, Func<uint, uint> set)
        {
            GetDelegate = get;
            SetDelegate = set;
        }
    }
}
