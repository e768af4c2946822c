/*
 * Turns web requests routed to the SOAP module into responses. The GET and POST entry points fill
 * one shared SoapDetails object from the request and then send its ResponseString back. A POST
 * that carries a SOAP action is first parsed into a method name and parameter name and value
 * arrays, which go through ActivateSOAP. Exceptions become HTTP error replies through HttpErrors.
 */
using System;

using System.IO;
using System.Net;

using Minenor.LibWeb.CompactListener;

namespace Minenor.LibWeb.SoapModule
{
	public class SoapProcessor
	{
		#region Private Variable Declaration
		/// <summary>
		/// One instance serves every request this processor handles, so the IsSoapPacket flag and
		/// the response text persist between calls; each entry point sets the flag before it uses
		/// the object.
		/// </summary>
		private SoapDetails dataDetails;
		private WebServer webServer;
		#endregion

		#region Constructors and Destructors
		public SoapProcessor(WebServer _webServer)
		{
			dataDetails = new SoapDetails(_webServer.minenorMonitoringGlobals);
			webServer = _webServer;
		}
		#endregion

		#region Private Methods

        // General Response
        public void SendBaseResponse(HttpProcessorWebRequest HttpReq, string stringContents)
        {
            HttpProcessorWebResponse response=HttpReq.GetResponse();
            response.ContentType=HttpReq.MimeType;
            response.ContentLength=stringContents.Length;
            response.SendToClient(stringContents, HttpReq.WorkingSocketManager, HttpReq.digest_ok);
        }
		#endregion

		#region Public Methods
		public void ActivateGET(HttpProcessorWebRequest HttpReq)
		{
            try
            {
                dataDetails.IsSoapPacket = false;
                SoapDetails.RequestedParam _requestParam = dataDetails.GetParametersFromStream(HttpReq);
                // RequestDetails takes the parsed parameters by ref and the method class read from
                // the request; the reply is then read back from dataDetails.ResponseString.
                dataDetails.RequestDetails(ref _requestParam, HttpReq, dataDetails.GetMethodClassFromStream(HttpReq));
                SendBaseResponse(HttpReq, dataDetails.ResponseString);

            }
            catch (System.IO.FileNotFoundException)
            {
                // A missing file becomes a 404 reply; any other exception falls through to Error
                // and a 400.
                HttpErrors.Error(ref HttpReq, "File Not Found", System.Net.HttpStatusCode.NotFound);
            }
            catch (Exception)
            {
				Error(HttpReq);
            }
		}

		public void ActivatePOST(HttpProcessorWebRequest HttpReq)
		{
            try
            {
                if (HttpReq.IsSoapAction==true)
                {
                    dataDetails.IsSoapPacket = true;
                    SoapPacketExtractor _soapPacketExtractor = new SoapPacketExtractor();

                    string methodName;
                    string[] paramsName;
                    string[] paramsValue;
                    // The body is read as UTF-8 text and dissected before the method name,
                    // parameter names and parameter values are extracted from it.
                    string dissectedPost = dataDetails.DissectPost(HttpReq.TheRequest.DataUTF8);

                    _soapPacketExtractor.ProcessSoapPacket(dissectedPost, out methodName, out paramsName, out paramsValue); ;

                    // The web-services file location is turned into a server-relative address
                    // before dispatch.
                    ActivateSOAP(HttpReq, webServer.GetRelativeAddress(dataDetails.GetWebServicesFileLocation(HttpReq)), methodName, paramsName, paramsValue);
                }
                // Runs for every POST, with or without a SOAP action.
                SendBaseResponse(HttpReq, dataDetails.ResponseString);
            }
            catch (Exception exc)
            {
                HttpErrors.InternalServerError(ref HttpReq, String.Format("Exception Occured at Activate POST : ", exc.ToString()));
            }
		}

		public void ActivateSOAP(HttpProcessorWebRequest HttpReq, string localAsmx, string method, string[] parameterNames, string[] parameterValues)
		{
            try
            {
                dataDetails.RequestSoapDetails(method, parameterNames, parameterValues, localAsmx, HttpReq);
            }
            catch (Exception exc)
            {
                HttpErrors.InternalServerError(ref HttpReq, String.Format("Exception Occured at Activate SOAP : ", exc.ToString()));
            }
		}
		

		public void Error(HttpProcessorWebRequest httpReq)
		{
			HttpErrors.Error(ref httpReq, "Bad Request", HttpStatusCode.BadRequest);
		}
		#endregion
	}
}
