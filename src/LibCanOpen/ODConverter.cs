using System;

namespace Minenor.LibCanOpen
{
    // conversion between the raw value of an entry (as on the bus) and its value in the program
    public class ODConverter<T>
    {
        public readonly Func<uint, T> GetDelegate;
        public readonly Func<T, uint> SetDelegate;

        public ODConverter(Func<uint, T> get, Func<T, uint> set)
        {
            GetDelegate = get;
            SetDelegate = set;
        }
    }
}
