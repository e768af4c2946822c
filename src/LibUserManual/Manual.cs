using System;
using System.Xml;

namespace Minenor.LibUserManual
{
    // the user manual in XML (manual*.xml): the tables of every equipment of the site with their help, as manual.html shows them
    public class Manual
    {
        private MinenorMonitoringGlobals minenorMonitoringGlobals;

        public Manual(MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
        }

        public XmlDocument GetXmlmanual(string file)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement manual = doc.CreateElement("manual");
            doc.AppendChild(manual);
            manual.AppendChild(minenorMonitoringGlobals.site.GetXMLStandardNode("", doc, int.MaxValue,
                true, true, false, true, false, true, true, true, 0, 0, true, true));
            return doc;
        }
    }
}
