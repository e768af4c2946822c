using System;
using System.Web.Services;
using Minenor.LibElements;

namespace Minenor.LibWeb.SoapModule
{
	/// <summary>
	/// The SOAP web service of the site (the Class of the WebService directive of an .asmx file in the web root):
	/// reads and writes the values of the site tree, with the rights of the user of the request.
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

		[WebMethod]
		public string SetValue(string path, string value)
		{
			return SomeEnum.SetValueCodeToString(minenorMonitoringGlobals.site.SetValue(path, value, auth_id));
		}
	}
}
