using System;
using System.Xml;

namespace Minenor.LibElements
{
	internal static partial class SomeFunctions
	{
		// XML form of the description, config and control elements: <tag id name group subgroup unit help help_range license>value</tag>
		// (an attribute given null or "" is left out)
		public static void WriteElementXML(XmlWriter xmlWriter, string tag, int id, string name, string group, string subgroup,
			string unit, string help, string help_range, string license, string value)
		{
			xmlWriter.WriteStartElement(tag);
			xmlWriter.WriteAttributeString("id", id.ToString());
			xmlWriter.WriteAttributeString("name", name);
			string[] names = { "group", "subgroup", "unit", "help", "help_range", "license" };
			string[] values = { group, subgroup, unit, help, help_range, license };
			for(int i=0; i<names.Length; i++)
			{
				if(!string.IsNullOrEmpty(values[i]))
					xmlWriter.WriteAttributeString(names[i], values[i]);
			}
			if(value != null)
				xmlWriter.WriteString(value);
			xmlWriter.WriteEndElement();
		}

		// the same form as an XmlElement of the document
		public static XmlElement ToXmlElement(XmlDocument xmldoc, Action<XmlWriter> write)
		{
			XmlDocumentFragment fragment = xmldoc.CreateDocumentFragment();
			using(XmlWriter xmlWriter = fragment.CreateNavigator().AppendChild())
			{
				write(xmlWriter);
			}
			return (XmlElement)fragment.FirstChild;
		}
	}
}
