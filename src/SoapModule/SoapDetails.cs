using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

using Minenor.LibWeb.CompactListener;

namespace Minenor.LibWeb.SoapModule
{
	/// <summary>
	/// A request to a web service: the .asmx file names the class of the service (WebService directive, Class="...");
	/// GET gives its WSDL, or calls a method by HTTP GET (service.asmx/Method?param=value); POST calls a method by SOAP.
	/// </summary>
	public class SoapDetails
	{
		#region Public Data Definition
		/// <summary>
		/// Parallel arrays: paramName[i] goes with paramValue[i].
		/// </summary>
		public class RequestedParam
		{
			public string[] paramName;
			public object[] paramValue;
		}

		public bool IsSoapPacket;
		public string ResponseString;
		#endregion

		private MinenorMonitoringGlobals minenorMonitoringGlobals;

		#region Constructors and Destructors
		public SoapDetails(MinenorMonitoringGlobals _minenorMonitoringGlobals)
		{
			minenorMonitoringGlobals = _minenorMonitoringGlobals;
			ResponseString = "";
		}
		#endregion

		#region Public Methods
		// parameters of the query string
		public RequestedParam GetParametersFromStream(HttpProcessorWebRequest HttpReq)
		{
			List<string> names = new List<string>();
			List<object> values = new List<object>();
			// An empty query splits into one "" and is skipped. For "a=1&b=x+y&c", names are a, b,
			// c and values are "1", "x y", "". '+' becomes a space before unescaping, so "%2B"
			// stays '+'. Names are not given the '+' replacement.
			foreach(string pair in HttpReq.TheRequest.Url_parameters.Split('&'))
			{
				if(pair == "")
					continue;
				int j = pair.IndexOf('=');
				names.Add(Uri.UnescapeDataString(j == -1 ? pair : pair.Substring(0, j)));
				values.Add(j == -1 ? "" : Uri.UnescapeDataString(pair.Substring(j + 1).Replace('+', ' ')));
			}
			RequestedParam param = new RequestedParam();
			param.paramName = names.ToArray();
			param.paramValue = values.ToArray();
			return param;
		}

		// the class of the service, from the .asmx file (FileNotFoundException when there is none)
		public string GetMethodClassFromStream(HttpProcessorWebRequest HttpReq)
		{
			return ReadServiceClass(minenorMonitoringGlobals.webserver.GetRelativeAddress(GetWebServicesFileLocation(HttpReq)));
		}

		// "/dir/service.asmx" of "/dir/service.asmx" or "/dir/service.asmx/Method"
		public string GetWebServicesFileLocation(HttpProcessorWebRequest HttpReq)
		{
			string path = HttpReq.TheRequest.Url_absolutePathNoParam;
			// The match is case-insensitive. The path must contain ".asmx", because IndexOf
			// returning -1 would cut at 4 characters.
			return path.Substring(0, path.ToLower().IndexOf(".asmx") + ".asmx".Length);
		}

		// the SOAP envelope of a POST
		public string DissectPost(string post)
		{
			// Keeps the text from the first '<' to the last '>' and drops anything around the
			// envelope.
			int begin = post.IndexOf('<');
			if(begin == -1)
				return "";
			return post.Substring(begin, post.LastIndexOf('>') - begin + 1);
		}

		// GET: the WSDL of the service, or the result of the method named after the .asmx
		public void RequestDetails(ref RequestedParam requestParam, HttpProcessorWebRequest HttpReq, string methodClass)
		{
			object service = CreateService(methodClass, HttpReq.Auth_id);
			string path = HttpReq.TheRequest.Url_absolutePathNoParam;
			// Whatever follows the .asmx, with slashes trimmed; "/s.asmx/Get/" gives "Get", and ""
			// means a WSDL request.
			string method = path.Substring(GetWebServicesFileLocation(HttpReq).Length).Trim('/');
			if(method == "")
			{
				ResponseString = new WSDLGenerator(service, HttpReq).PrepareData();
				return;
			}
			string[] names = requestParam.paramName;
			ClassExtractor.MethodRep rep = FindMethod(service, method);
			object result = Invoke(service, rep, names, requestParam.paramValue);

			StringWriter text = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(text);
			writer.WriteStartElement(ResultElementName(rep), "http://tempuri.org/");
			WriteValue(writer, result);
			writer.WriteEndElement();
			ResponseString = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + text.ToString();
		}

		// POST: the SOAP response (or fault) of the call
		public void RequestSoapDetails(string method, string[] names, string[] values, string localAsmx, HttpProcessorWebRequest HttpReq)
		{
			StringWriter text = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(text);
			writer.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
			writer.WriteStartElement("soap", "Body", null);
			try
			{
				// Everything runs inside the try, so a missing class or method also becomes a
				// soap:Fault. The two closing calls below then close Body and Envelope on both
				// paths.
				object service = CreateService(ReadServiceClass(localAsmx), HttpReq.Auth_id);
				ClassExtractor.MethodRep rep = FindMethod(service, method);
				object result = Invoke(service, rep, names, values);
				// A non-blank messageName names the response; FindMethod accepts either name.
				string methodName = rep.messageName != null && rep.messageName.Trim().Length > 0 ? rep.messageName : rep.name;
				writer.WriteStartElement(methodName + "Response", "http://tempuri.org/");
				writer.WriteStartElement(methodName + "Result");
				WriteValue(writer, result);
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			catch(Exception ex)
			{
				// Reflection wraps exceptions from the web method, so the inner one is used for
				// faultstring.
				if(ex is TargetInvocationException && ex.InnerException != null)
					ex = ex.InnerException;
				writer.WriteStartElement("soap", "Fault", null);
				writer.WriteElementString("faultcode", "soap:Server");
				writer.WriteElementString("faultstring", ex.Message);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
			ResponseString = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + text.ToString();
		}
		#endregion

		#region Private Methods
		private static string ReadServiceClass(string localAsmx)
		{
			Match match = Regex.Match(File.ReadAllText(localAsmx), "Class\\s*=\\s*\"([^\"]+)\"", RegexOptions.IgnoreCase);
			if(!match.Success)
				throw new FileNotFoundException("No web service class in " + localAsmx, localAsmx);
			return match.Groups[1].Value;
		}

		private object CreateService(string className, int authId)
		{
			// Throws if the class is not found. The class needs a constructor taking
			// (MinenorMonitoringGlobals, int).
			return Activator.CreateInstance(Type.GetType(className, true), minenorMonitoringGlobals, authId);
		}

		private static ClassExtractor.MethodRep FindMethod(object service, string method)
		{
			foreach(ClassExtractor.MethodRep rep in new ClassExtractor(service).getWebMethods())
			{
				if(rep.name == method || rep.messageName == method)
					return rep;
			}
			throw new MissingMethodException(service.GetType().Name, method);
		}

		private static object Invoke(object service, ClassExtractor.MethodRep rep, string[] names, object[] values)
		{
			RequestedParam param = ParameterOrganizer.DisectParameters(names, values, rep.argNames, rep.argActualType);
			return rep.methodObject.Invoke(service, Translator.ConvertType(rep.argTypes, rep.argActualType, param.paramValue));
		}

		private static string ResultElementName(ClassExtractor.MethodRep rep)
		{
			if(rep.aClassType == ClassExtractor.ClassType.array)
				return "ArrayOf" + rep.actualClassType;
			return new WSDLNSLookup("s", "tns").GetActualName(rep.returnType);
		}

		private static void WriteValue(XmlTextWriter writer, object result)
		{
			if(result is Array)
			{
				foreach(object item in (Array)result)
					writer.WriteElementString((item == null ? result.GetType().GetElementType() : item.GetType()).Name.ToLower(), Convert.ToString(item, MinenorStaticVars.theNumberFormat));
			}
			else if(result != null)
				writer.WriteString(Convert.ToString(result, MinenorStaticVars.theNumberFormat));
		}
		#endregion
	}
}
