using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web.Services;
using System.Xml;
using System.Xml.Xsl;
using Minenor.LibElements;
using Minenor.LibWeb;
using Xunit;

namespace Minenor.Tests
{
	/// <summary>The program's web server (WebServer.Activate: listener, extractor, processors) on a free loopback port.</summary>
	public class WebServerFixture : IDisposable
	{
		public readonly MinenorMonitoringGlobals Globals;
		public readonly int Port;

		public WebServerFixture()
		{
			TestFolder.Enter();
			Globals = new MinenorMonitoringGlobals();
			Port = WebTests.FreePort();
			Globals.webserver.port = Port;
			Thread thread = new Thread(Globals.webserver.Activate);
			thread.IsBackground = true;
			thread.Start();
			for (int i = 0; i < 100 && !Listening(Port); i++)
				Thread.Sleep(20);
		}

		static bool Listening(int port)
		{
			try { using (new TcpClient("127.0.0.1", port)) return true; }
			catch (SocketException) { return false; }
		}

		public void Dispose() { Globals.webserver.Terminate(); }
	}

	/// <summary>A web service named by an .asmx file, to call through the program's SOAP path.</summary>
	public class CalcService
	{
		int authId;
		public CalcService(MinenorMonitoringGlobals g, int authId) { this.authId = authId; }
		[WebMethod] public int Add(int a, int b) { return a + b + authId; }
	}

	public class WebTests : IClassFixture<WebServerFixture>
	{
		readonly WebServerFixture server;
		public WebTests(WebServerFixture server) { this.server = server; }

		public static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		string Http(string method, string url, string headers = "", string body = "")
		{
			using (TcpClient client = new TcpClient("127.0.0.1", server.Port))
			{
				client.ReceiveTimeout = 10000;
				byte[] data = Encoding.UTF8.GetBytes(body);
				byte[] request = Encoding.UTF8.GetBytes(method + " " + url + " HTTP/1.1\r\nHost: 127.0.0.1:" + server.Port + "\r\n" + headers
					+ (data.Length > 0 ? "Content-Length: " + data.Length + "\r\n" : "") + "\r\n" + body);
				NetworkStream stream = client.GetStream();
				stream.Write(request, 0, request.Length);
				return new StreamReader(stream, Encoding.UTF8).ReadToEnd();
			}
		}

		static string Body(string response) { return response.Substring(response.IndexOf("\r\n\r\n") + 4); }

		[Fact]
		public void PagesNeedALoginAndAreServedWhenTheWebSecurityIsOff()
		{
			string noLogin = Http("GET", "/");
			Assert.StartsWith("HTTP/1.1 401", noLogin);
			Assert.Contains("WWW-Authenticate: Basic realm=\"Minenor\"", noLogin);
			string wrongLogin = Http("GET", "/", "Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("admin:wrong")) + "\r\n");
			Assert.StartsWith("HTTP/1.1 401", wrongLogin);

			server.Globals.web_security_enabled = false;
			try
			{
				string home = Http("GET", "/");			// redirect.html, an embedded resource
				Assert.StartsWith("HTTP/1.1 200", home);
				Assert.Contains("url=index.html", home);
				Assert.StartsWith("HTTP/1.1 404", Http("GET", "/missing.js"));
				Assert.StartsWith("HTTP/1.1 500", Http("GET", "/missing.xyz"));	// unsupported extension
			}
			finally { server.Globals.web_security_enabled = true; }
		}

		[Fact]
		public void TheExcelStylesheetNeedsNoLoginAndTurnsAViewIntoAWorkbook()
		{
			string response = Http("GET", "/ES202336_ToXLS.xslt");
			Assert.StartsWith("HTTP/1.1 200", response);

			XslCompiledTransform xslt = new XslCompiledTransform();
			xslt.Load(XmlReader.Create(new StringReader(Body(response))));
			XmlDocument view = new XmlDocument();
			view.LoadXml("<site id=\"1\" status=\"normal\"><config_table><config id=\"3\" name=\"Site Name\">Paris</config></config_table>"
				+ "<energy_system id=\"1\"><data_table><data id=\"7\" name=\"Load Current\" unit=\"A\">12.5</data></data_table></energy_system></site>");
			StringWriter result = new StringWriter();
			xslt.Transform(view, null, result);

			XmlDocument workbook = new XmlDocument();
			workbook.LoadXml(result.ToString());
			XmlNamespaceManager ns = new XmlNamespaceManager(workbook.NameTable);
			ns.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");
			XmlNodeList rows = workbook.SelectNodes("/ss:Workbook/ss:Worksheet/ss:Table/ss:Row", ns);
			Assert.Equal(3, rows.Count);
			Assert.Equal("/site/1/energy_system/1|data_table|7|Load Current|12.5|A", string.Join("|",
				new[] { 0, 1, 2, 3, 4, 5 }.Select(i => rows[2].ChildNodes[i].InnerText)));
		}

		[Fact]
		public void AnAsmxGivesItsWsdlOnGetAndRunsASoapCallOnPost()
		{
			server.Globals.web_security_enabled = false;
			try
			{
				File.WriteAllText("calc.asmx", "<%@ WebService Language=\"C#\" Class=\"Minenor.Tests.CalcService, Minenor.Tests\" %>");
				File.WriteAllText("minenor.asmx", "<%@ WebService Language=\"C#\" Class=\"Minenor.LibWeb.SoapModule.MinenorService\" %>");

				string wsdl = Http("GET", "/Minenor.asmx");
				Assert.StartsWith("HTTP/1.1 200", wsdl);
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(Body(wsdl));
				XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
				ns.AddNamespace("wsdl", "http://schemas.xmlsoap.org/wsdl/");
				ns.AddNamespace("soap", "http://schemas.xmlsoap.org/wsdl/soap/");
				Assert.Equal(2, doc.SelectNodes("/wsdl:definitions/wsdl:portType[@name='MinenorServiceSoap']/wsdl:operation", ns).Count);
				Assert.Equal("http://127.0.0.1:" + server.Port + "/Minenor.asmx", doc.SelectSingleNode("//soap:address/@location", ns).Value);
				Assert.StartsWith("HTTP/1.1 404", Http("GET", "/none.asmx"));

				string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
					+ "<{0} xmlns=\"http://tempuri.org/\"><a>2</a><b>3</b></{0}></soap:Body></soap:Envelope>";
				string call = Body(Http("POST", "/calc.asmx", "SOAPAction: \"http://tempuri.org/Add\"\r\n", string.Format(envelope, "Add")));
				Assert.Contains("<AddResponse xmlns=\"http://tempuri.org/\"><AddResult>5</AddResult></AddResponse>", call);
				string fault = Body(Http("POST", "/calc.asmx", "SOAPAction: \"http://tempuri.org/Sub\"\r\n", string.Format(envelope, "Sub")));
				Assert.Contains("<faultcode>soap:Server</faultcode>", fault);
			}
			finally { server.Globals.web_security_enabled = true; }
		}

		[Fact]
		public void EventsGoToTheSecondaryServerWhenThePrimaryFails()
		{
			int receiverPort = FreePort();
			HttpListener receiver = new HttpListener();
			receiver.Prefixes.Add("http://127.0.0.1:" + receiverPort + "/");
			receiver.Start();
			try
			{
				SomeEnum.PostStatus status = SomeEnum.PostStatus.idle;
				ManualResetEvent done = new ManualResetEvent(false);
				server.Globals.postClient.AskToPost(new PostInfo("http://127.0.0.1:" + FreePort() + "/events", "user1", "pw1",
					Encoding.UTF8.GetBytes("<site id=\"1\"/>"), 2000, s => { status = s; done.Set(); },
					"http://127.0.0.1:" + receiverPort + "/events", "user2", "pw2", 2000));

				IAsyncResult received = receiver.BeginGetContext(null, null);
				Assert.True(received.AsyncWaitHandle.WaitOne(5000));
				HttpListenerContext context = receiver.EndGetContext(received);
				string auth = context.Request.Headers["Authorization"];
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				context.Response.StatusCode = 200;
				context.Response.Close();

				Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("user2:pw2")), auth);
				Assert.Equal("<site id=\"1\"/>", body);
				Assert.True(done.WaitOne(5000));
				Assert.Equal(SomeEnum.PostStatus.ok, status);
			}
			finally { receiver.Close(); }
		}
	}
}
