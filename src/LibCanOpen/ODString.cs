using System;

namespace Minenor.LibCanOpen
{
    // a text of a node (product information read from its object dictionary), as the description tables show it
    public class ODString
    {
        private Func<string> read;

        public ODString(Func<string> _read)
        {
            read = _read;
        }

        public string Value
        {
            get { return (read()); }
        }
    }
}
