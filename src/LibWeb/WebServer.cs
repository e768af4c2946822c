/*
 * Routes HTTP requests to handlers. Activate creates an HttpRequestExtractor, subscribes
 * ProcessData to its completion event and starts it on port. ProcessData turns away
 * unauthenticated requests and maps "/" to the home page. It then picks a MIME type from the URL
 * extension and passes the request to a new HttpFileProcessor, or to a SoapProcessor for asmx.
 * GetRelativeAddress turns a URL path into a file name under rootDir and throws when the result
 * resolves outside that root.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

using Minenor.LibWeb.CompactListener;

namespace Minenor.LibWeb
{
	public class WebServer
	{
		/// <summary>
		/// Read by Activate and Activate2, so it must be set before either is called.
		/// </summary>
		public int port = 80;
		private string rootDir = "";
		private string homePage = "redirect.html";
		HttpRequestExtractor hre;

		public  MinenorMonitoringGlobals minenorMonitoringGlobals;

		public WebServer(MinenorMonitoringGlobals _minenorMonitoringGlobals)
		{
			minenorMonitoringGlobals = _minenorMonitoringGlobals;
		}

		public void Activate()
		{
			try
			{
				//you have to regist
				hre = new HttpRequestExtractor(minenorMonitoringGlobals);
				hre.OnProcessCompletion += new CompleteRequestDelegate(ProcessData);
				hre.Activate(port);  
			}

			catch(Exception Ex)
			{
				minenorMonitoringGlobals.debug.AddToList_Exceptions(Ex);
			}

		}

		/// <summary>
		/// If Activate2 throws, the exception is logged and the plain Activate path is tried on the
		/// same port.
		/// </summary>
		public void Activate2()
		{
			try
			{
				//you have to regist
				hre = new HttpRequestExtractor(minenorMonitoringGlobals);
				hre.OnProcessCompletion += new CompleteRequestDelegate(ProcessData);
				hre.Activate2(port);  
			}

			catch(Exception Ex)
			{
				minenorMonitoringGlobals.debug.AddToList_Exceptions(Ex);
				Activate();
			}
		}


		/// <summary>
		/// Does nothing until one of the Activate methods has created hre.
		/// </summary>
		public void Restart()
		{
			if(hre != null)
			{
				Terminate();
				Activate();
			}
		}

		public void ProcessData(object sender, ExtractorEventArgs e)
		{
			HttpProcessorWebRequest HttpReq = e.ProcessorWebRequest;
			
			if(HttpReq == null) 
			{
				return;
			}

			// Auth_id of -1 marks a failed authentication and gets a 401 reply before any routing.
			if(HttpReq.Auth_id == -1)
			{
				HttpErrors.Error(ref HttpReq, "Unauthorized", HttpStatusCode.Unauthorized);
				return;
			}

			String uri = HttpReq.TheRequest.Url_absolutePathNoParam;

			if(uri == "/")
			{
				uri += homePage; 
			}

			string strExtension = GetFileExtension(uri).ToLower();

			// Only the text after the first dot is matched, so "/a.xml.zip" gives "xml.zip"; that
			// is why the two-part cases exist.
			switch (strExtension)
			{
				case "html":
					HttpReq.MimeType = "text/html; charset=utf-8";
					StartNewHttpFileProcessor(HttpReq);
					break;
				case "js":
					HttpReq.MimeType = "text/javascript; charset=utf-8";
					StartNewHttpFileProcessor(HttpReq);
					break;
				case "jpg":
					HttpReq.MimeType = "image/jpeg";
					StartNewHttpFileProcessor(HttpReq);
					break;
				case "gif":
					HttpReq.MimeType = "image/gif";
					StartNewHttpFileProcessor(HttpReq);
					break;
				case "txt":
					HttpReq.MimeType = "text/plain; charset=utf-8";
					StartNewHttpFileProcessor(HttpReq);
					break;
				case "xml":
					HttpReq.MimeType = "text/xml; charset=utf-8";
					StartNewHttpFileProcessor(HttpReq);
					break;
				case "xml.zip":
					HttpReq.MimeType = "application/x-gzip; charset=utf-8";
					StartNewHttpFileProcessor(HttpReq);
					break;
				case "xml.xls":
					HttpReq.MimeType = "application/vnd.ms-excel; charset=utf-8";
					StartNewHttpFileProcessor(HttpReq);
					break;
				case "zip":
					HttpReq.MimeType = "application/x-gzip";
					StartNewHttpFileProcessor(HttpReq);
					break;
				case "xslt":
					HttpReq.MimeType = "text/xsl; charset=utf-8";
					StartNewHttpFileProcessor(HttpReq);
					break;
				case "css":
					HttpReq.MimeType = "text/css; charset=utf-8";
					StartNewHttpFileProcessor(HttpReq);
					break;
				case "mib":
					HttpReq.MimeType = "text/plain; charset=utf-8";
					StartNewHttpFileProcessor(HttpReq);
					break;
				case "swf":
					HttpReq.MimeType = "application/x-shockwave-flash";
					StartNewHttpFileProcessor(HttpReq);
					break;
				case "exe":
					HttpReq.MimeType = "application/x-exe";
					StartNewHttpFileProcessor(HttpReq);
					break;
				case "csv":
					HttpReq.MimeType = "text/plain; charset=utf-8";
					StartNewHttpFileProcessor(HttpReq);
					break;
				// cgi and extensionless paths are served only for POST; a GET on them is answered
				// with an error.
				case "cgi":
					if(HttpReq.Method == "POST")
					{
						HttpReq.MimeType = "application/octet-stream";
						StartNewHttpFileProcessor(HttpReq);
						break;
					}
					else
					{
						HttpErrors.InternalServerError(ref HttpReq, "Unsupported extension");
						break;
					}
				case "":
					if(HttpReq.Method == "POST")
					{
						HttpReq.MimeType = "application/octet-stream";
						StartNewHttpFileProcessor(HttpReq);
						break;
					}
					else
					{
						HttpErrors.InternalServerError(ref HttpReq, "Unsupported extension");
						break;
					}

				case "asmx":
				{
					HttpReq.MimeType = "text/xml; charset=utf-8";
					SoapModule.SoapProcessor spp = new SoapModule.SoapProcessor(this);
					if(HttpReq.Method == "GET"){
						spp.ActivateGET(HttpReq);
					}
					else if (HttpReq.Method == "POST"){
						spp.ActivatePOST(HttpReq);
					}
					break;
				}
					
				default:
				{
					HttpErrors.InternalServerError(ref HttpReq, "Unsupported extension");
					break;
				}
				
				
			}

		}

		/// <summary>
		/// Calls hre directly, so it throws if neither Activate method has run.
		/// </summary>
		public void Terminate()
		{
			hre.Terminate();
		}

		/// <summary>
		/// A new processor is made for each request. Methods other than GET and POST reach neither
		/// branch and are not passed on.
		/// </summary>
		private void StartNewHttpFileProcessor(HttpProcessorWebRequest HttpReq)
		{
			HttpFileProcessor newHFP = new HttpFileProcessor(minenorMonitoringGlobals);
			if(HttpReq.Method == "GET"){
				newHFP.ActivateGET(HttpReq);
			}
			else if(HttpReq.Method == "POST"){
				newHFP.ActivatePOST(HttpReq);
			}
		}

		/// <summary>
		/// Cuts the path at the first slash or space after the first dot, lowercases it and changes
		/// slashes to backslashes. It then drops one leading backslash and prefixes rootDir. For
		/// example, "/Pages/Index.html" becomes "pages\index.html".
		/// </summary>
		public string GetRelativeAddress(string uri)
		{
			int intDot = uri.IndexOf(".") + 1;
			int intCurSlash = uri.IndexOf("/", intDot) ;
			int intCurSpc = uri.IndexOf(" ", intDot);

			int length;
			if(intCurSlash == -1 && intCurSpc == -1)
			{
				length = uri.Length;
			}
			else if(intCurSlash == -1){
				length = intCurSpc;
			}
			else if(intCurSpc == -1){
				length = intCurSlash;
			}
			else if(intCurSlash < intCurSpc){
				length = intCurSlash;
			}
			else
			{
				length = intCurSpc;
			}

			string fileName = uri.Substring(0, length).ToLower().Replace('/', '\\');
			
			if(fileName.Length > 0)
			{
				if(fileName[0] == '\\')
				{
					fileName = fileName.Substring(1, fileName.Length - 1);
				}
			}
							  
			string fullName = (rootDir + fileName).Trim();

			// An empty result skips the root check and is returned as is.
			if(fullName.Length > 0 && !IsInsideRoot(fullName))
			{
				throw new UnauthorizedAccessException("Requested path is outside the web root.");
			}
			
			return fullName;
		}

		/// <summary>
		/// Both sides are resolved to absolute paths before comparing. The separator is appended to
		/// the base so a sibling such as "C:\web2" does not pass as inside "C:\web". With an empty
		/// rootDir, the current directory is the root.
		/// </summary>
		private bool IsInsideRoot(string path)
		{
			string basePath = Path.GetFullPath(rootDir.Length > 0 ? rootDir : ".")
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			string target = Path.GetFullPath(path);

			return target.Equals(basePath, StringComparison.OrdinalIgnoreCase)
				|| target.StartsWith(basePath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Example: "/index.html?x=1" has its dot at 6, so intDot is 7. No slash follows, and the
		/// "?" at 11 ends the cut, giving Substring(7, 4) = "html". With no dot, intDot is 0, and
		/// the leading slash makes the length 0, giving "".
		/// </summary>
		public static string GetFileExtension(string uri)
		{
			int intDot = uri.IndexOf(".") + 1;
			int intCurSlash = uri.IndexOf("/", intDot);

			if(intCurSlash < 0)
			{
				int theQuestionMark =  uri.IndexOf("?", intDot);
				if(theQuestionMark >= 0)
				{ 
					intCurSlash = theQuestionMark;
				}
			}

			int intCurSpc = uri.IndexOf(" ", intDot);

			int length;
			if(intCurSlash == -1 && intCurSpc == -1)
			{
				length = uri.Length;
			}
			else if(intCurSlash == -1){
				length = intCurSpc;
			}
			else if(intCurSpc == -1){
				length = intCurSlash;
			}
			else if(intCurSlash < intCurSpc){
				length = intCurSlash;
			}
			else
			{
				length = intCurSpc;
			}

			return uri.Substring(intDot, length - intDot).ToLower();
		}
	}

}
