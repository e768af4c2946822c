using System;
using System.Collections.Generic;
using System.Xml;

namespace Minenor.LibWeb.SoapModule
{
	public class SoapPacketExtractor
	{
		#region Public Methods
		// <soap:Envelope><soap:Body><Method><param>value</param><arrayParam><item>v1</item><item>v2</item></arrayParam></Method>...
		// gives the method and the parameters, an array parameter once per item
		public void ProcessSoapPacket(string packet, out string method, out string[] names, out string[] values)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(packet);

			SoapElement body = ToSoapElement(doc.DocumentElement).GetChildElement("Body");
			SoapElement call = body.GetAllChildElement()[0];
			method = call.AccessorName;

			List<string> nameList = new List<string>();
			List<string> valueList = new List<string>();
			foreach(SoapElement param in call.GetAllChildElement())
			{
				SoapElement[] items = param.GetAllChildElement();
				if(items.Length == 0)
				{
					nameList.Add(param.AccessorName);
					valueList.Add(param.ElementValue);
				}
				foreach(SoapElement item in items)
				{
					nameList.Add(param.AccessorName);
					valueList.Add(item.ElementValue);
				}
			}
			names = nameList.ToArray();
			values = valueList.ToArray();
		}
		#endregion

		#region Private Methods
		private static SoapElement ToSoapElement(XmlElement xmlElement)
		{
			SoapElement element = new SoapElement(xmlElement.LocalName, xmlElement.NamespaceURI, "");
			foreach(XmlNode child in xmlElement.ChildNodes)
			{
				if(child is XmlElement)
					element.AddChildElement(ToSoapElement((XmlElement)child));
				else if(child is XmlText || child is XmlCDataSection)
					element.ElementValue += child.Value;
			}
			return element;
		}
		#endregion
	}
}
