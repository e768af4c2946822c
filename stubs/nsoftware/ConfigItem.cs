// Stands in for the IP*Works! S/SNMP engine (nsoftware, not available): one item of a Config() string
// ("name=value" sets, "name" reads), written from the ConfigInternal calls in SnmpAgentEngine.cs and SnmpManagerEngine.cs.
using System;

namespace nsoftware.core
{
    public class ConfigItem
    {
        internal string Name;
        private string value;

        internal ConfigItem(string item)
        {
            int i = item.IndexOf('=');
            Name = (i < 0 ? item : item.Substring(0, i)).Trim();
            value = i < 0 ? null : item.Substring(i + 1).Trim();
        }

        public bool HasCfgName(string n) { return string.Compare(Name, n, StringComparison.OrdinalIgnoreCase) == 0; }
        public bool IsReading() { return value == null; }
        public string StrValue() { return value; }

        public int IntValue()
        {
            int r;
            if (!int.TryParse(value, out r)) throw new SnmpEngineException(null, 302, "Invalid value for " + Name + ": " + value);
            return r;
        }
    }
}
