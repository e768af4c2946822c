using System;
using System.Web.Services;
using Minenor.LibElements;

namespace Minenor.LibWeb.SoapModule
{
	/// <summary>
	/// The SOAP web service of the site: the Class that an .asmx file in the web root names (WebService directive),
	/// for the SOAP module to describe (WSDL) and call; it reads a value of the site tree with the rights of the user of the request.
	/// </summary>
	public class MinenorService
	{
		private MinenorMonitoringGlobals minenorMonitoringGlobals;
		private int auth_id;

		public MinenorService(MinenorMonitoringGlobals _minenorMonitoringGlobals, int _auth_id)
		{
			minenorMonitoringGlobals = _minenorMonitoringGlobals;
			auth_id = _auth_id;
		}

		[WebMethod]
		public string GetValue(string path)
		{
			string value = "";
			SomeEnum.SetValueCode code = minenorMonitoringGlobals.site.GetValue(path, ref value, auth_id);
			if (code != SomeEnum.SetValueCode.OK)
				throw new InvalidOperationException(SomeEnum.SetValueCodeToString(code));
			return value;
		}
	}
}
