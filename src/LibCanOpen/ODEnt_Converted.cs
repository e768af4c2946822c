using System;

namespace Minenor.LibCanOpen
{
    // entry whose value is its raw value through a converter (SomeDelegates)
    public class ODEnt_Converted<T> : ODEnt
    {
        protected ODConverter<T> conv;

        public ODEnt_Converted(CanOpenNode node, int index, int subIndex, int length, int refreshTimeMs, ODConverter<T> _conv)
            : base(node, index, subIndex, length, refreshTimeMs)
        {
            conv = _conv;
        }

        // a value set by the program (configuration, command) is written to the node by SDO download
        public T value
        {
            get { return conv.GetDelegate(COEnt_value); }
            set
            {
                COEnt_value = conv.SetDelegate(value);
                WriteRaw(COEnt_value);
            }
        }

        // value an emulated node answers with
        public void EmulValue(T v)
        {
            COEnt_value = conv.SetDelegate(v);
            valid = true;
        }
    }
}
