using System;

namespace Minenor.LibCanOpen
{
    // conversion between the raw value of an entry (as on the bus) and its value in the program
    public class OD_FloatDelegate
    {
        public readonly Func<uint, float> GetDelegate;
        public readonly Func<float, uint> SetDelegate;

        public OD_FloatDelegate(Func<uint, float> get, Func<float, uint> set)
        {
            GetDelegate = get;
            SetDelegate = set;
        }
    }
}
