using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Xsl;
using Minenor.Languages;
using Minenor.LibElements;
using Minenor.LibEmulation;
using Minenor.LibEquipment;
using Minenor.LibSecurity;
using Minenor.LibZip;
using Xunit;

namespace Minenor.Tests
{
	/// <summary>
	/// The program's web server (WebServer.Activate: listener, extractor, processors) on a free loopback port, over the site
	/// as the program builds it, with the emulator's MCU 101 (4 rectifiers) on the bus.
	/// </summary>
	public class WebServerFixture : IDisposable
	{
		public readonly MinenorMonitoringGlobals Globals;
		public readonly int Port;

		public WebServerFixture()
		{
			TestFolder.Enter();
			Globals = new MinenorMonitoringGlobals();
			Globals.authenticator.Init();
			CStr.CreateEmptyDico();							// as the program's start
			Globals.site = new Site(Globals, 1, false);
			Globals.cANOpen.AddCanOpenNode(new Emulated_MCU0948(Globals, new List<EmulatedNode>(), 101).myNode);
			Globals.site.RefreshSlow();						// creates the DC system,
			Globals.site.EnergySystem1.dicoDCSystems[1].RefreshSlow();	// which finds its MCU and rectifiers
			Port = WebTests.FreePort();
			Globals.webserver.port = Port;
			System.Threading.Thread thread = new System.Threading.Thread(Globals.webserver.Activate);
			thread.IsBackground = true;
			thread.Start();
			for (int i = 0; i < 100 && !Listening(Port); i++)
				System.Threading.Thread.Sleep(20);
		}

		static bool Listening(int port)
		{
			try { using (new TcpClient("127.0.0.1", port)) return true; }
			catch (SocketException) { return false; }
		}

		public void Dispose() { Globals.webserver.Terminate(); }
	}

	public class WebTests : IClassFixture<WebServerFixture>
	{
		const string Dc = "/site/1/energy_system/1/dc_system/1";
		static readonly string Admin = Basic("admin:minenor");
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

		static string Basic(string userAndPassword)
		{
			return "Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userAndPassword)) + "\r\n";
		}

		static string Digest(string user, string password, string uri, string nonce)
		{
			Func<string, string> md5 = s => BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s))).Replace("-", "").ToLower();
			string response = md5(md5(user + ":Minenor:" + password) + ":" + nonce + ":00000001:0a4f113b:auth:" + md5("GET:" + uri));
			return "Authorization: Digest username=\"" + user + "\", realm=\"Minenor\", nonce=\"" + nonce + "\", uri=\"" + uri
				+ "\", qop=auth, nc=00000001, cnonce=\"0a4f113b\", response=\"" + response + "\"\r\n";
		}

		byte[] Raw(string method, string url, string headers, string body)
		{
			using (TcpClient client = new TcpClient("127.0.0.1", server.Port))
			{
				client.ReceiveTimeout = 10000;
				byte[] data = Encoding.UTF8.GetBytes(body);
				byte[] request = Encoding.UTF8.GetBytes(method + " " + url + " HTTP/1.1\r\nHost: 127.0.0.1:" + server.Port + "\r\n" + headers
					+ (data.Length > 0 ? "Content-Length: " + data.Length + "\r\n" : "") + "\r\n" + body);
				NetworkStream stream = client.GetStream();
				stream.Write(request, 0, request.Length);
				MemoryStream response = new MemoryStream();
				stream.CopyTo(response);
				return response.ToArray();
			}
		}

		string Http(string method, string url, string headers = "", string body = "")
		{
			return Encoding.UTF8.GetString(Raw(method, url, headers, body));
		}

		static string Body(string response) { return response.Substring(response.IndexOf("\r\n\r\n") + 4); }

		XmlDocument Xml(string url)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(Body(Http("GET", url, Admin)));
			return doc;
		}

		string Set(string path, string value)
		{
			return Body(Http("POST", "/SetValue.cgi", Admin, "path=" + path + "&value=" + value));
		}

		[Fact]
		public void LoginIsBasicOrDigestAgainstTheUsers()
		{
			string noLogin = Http("GET", "/");
			Assert.StartsWith("HTTP/1.1 401", noLogin);
			Assert.Contains("WWW-Authenticate: Basic realm=\"Minenor\"", noLogin);
			Assert.StartsWith("HTTP/1.1 401", Http("GET", "/", Basic("admin:wrong")));
			string home = Http("GET", "/", Admin);			// redirect.html, an embedded resource
			Assert.StartsWith("HTTP/1.1 200", home);
			Assert.Contains("url=index.html", home);
			Assert.Contains("src=\"functions.js\"", Http("GET", "/index.html", Basic("user1:minenor")));

			Assert.Equal("OK", Set("/site/1/config_table/config/24", "Digest access"));
			try
			{
				string challenge = Http("GET", "/index.html", Admin);
				Assert.StartsWith("HTTP/1.1 401", challenge);
				string nonce = Regex.Match(challenge, "Digest realm=\"Minenor\".*nonce=\"([0-9a-f]{16})\"").Groups[1].Value;
				Assert.StartsWith("HTTP/1.1 200", Http("GET", "/index.html", Digest("admin", "minenor", "/index.html", nonce)));
				Assert.StartsWith("HTTP/1.1 401", Http("GET", "/index.html", Digest("admin", "wrong", "/index.html", nonce)));
				string old = (DateTime.Now.Ticks - TimeSpan.FromMinutes(1).Ticks).ToString("x16");	// a nonce lives 30 s
				Assert.StartsWith("HTTP/1.1 401", Http("GET", "/index.html", Digest("admin", "minenor", "/index.html", old)));
			}
			finally { Authenticator.SetAuthenticationMode(Authenticator.AuthenticationMode.Basic_access); }
		}

		[Fact]
		public void PagesShowTheTreeAndTheDcSystemWithItsValues()
		{
			Assert.Contains("GetContentHTML('" + Dc + "/rectifier/3',5)\">Rectifier (3)</a>", Http("GET", "/treeview.html", Admin));
			string low = server.Globals.site.EnergySystem1.dicoDCSystems[1].GetElementConfigByID(4).get();
			string content = Http("GET", "/content.html?path=" + Dc + "/config_table", Admin);
			Assert.Contains("DC System (1) - Status is", content);
			Assert.Contains("DC Bus Voltage Low (Volt)</th><th class=\"cell_left\">" + low + "</th>", content);
			Assert.Contains("value=\"" + low + "\"/><input type=\"button\" value=\"Modify\" onclick=\"ModifyValue('" + Dc + "/config_table/config/4'",
				Http("GET", "/config.html?path=" + Dc + "/config_table", Admin));

			File.WriteAllText(@"\FlashDisk\user\website\custom\page.html", "Low=<#minenor# data=" + Dc + "/config_table/config/4> X=<#minenor# data=/site/1/none>");
			Assert.Equal("Low=" + low + " X=/site/1/none NOT EXISTS\n", Body(Http("GET", "/custom/page.html", Admin)));
			Assert.StartsWith("HTTP/1.1 404", Http("GET", "/missing.js", Admin));
			Assert.StartsWith("HTTP/1.1 500", Http("GET", "/missing.xyz", Admin));	// unsupported extension
		}

		[Fact]
		public void PagesAreTranslatedByTheUserCsvFilesForTheirLang()
		{
			string dir = MinenorStaticVars.FlashPath + "\\user\\translation";
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "fr.csv"), "#LANGUAGE;Francais\n#LANG;FR\nDC System;Système CC\nDescription;Descriptif\nConfiguration;\n", Encoding.UTF8);
			Assert.Equal("OK", Set("/site/1/control_table/control/41", "1"));	// Reload Translations

			string french = Http("GET", "/content.html?path=" + Dc + "&lang=FR", Admin);
			Assert.Contains("Système CC (1)", french);
			Assert.Contains(">Descriptif</a>", french);
			Assert.Contains(">Configuration</a>", french);		// an empty translation keeps the English text
			Assert.Contains(">DC System (1) - ", Http("GET", "/content.html?path=" + Dc + "&lang=DE", Admin));
			Assert.Contains("<a href=\"Javascript:SetLang('FR')\">Francais</a>", Http("GET", "/leftmenu.html?lang=FR", Admin));
		}

		[Fact]
		public void XmlViewsAreWellFormedWithTheSiteValues()
		{
			Assert.NotNull(Xml("/site.xml").SelectSingleNode("/site/energy_system/dc_system[@id='1']/rectifier[@id='3']"));
			XmlDocument config = Xml("/config.xml?path=/site/1&level=0");
			Assert.Equal(server.Globals.PostTimeout.ToString(), config.SelectSingleNode("/site/config_table/config[@id='43']").InnerText);
			Assert.Null(config.SelectSingleNode("/site/data_table | /site/energy_system"));
			Assert.NotNull(Xml("/data.xml?path=" + Dc + "&level=0").SelectSingleNode("/dc_system/data_table/data[@name='Number Of Rectifier Max']"));
			Assert.NotNull(Xml("/event.xml").SelectSingleNode("//dc_system/event_table/event[.='DC System Started']"));
			Assert.NotNull(Xml("/data_record.xml?path=" + Dc + "&level=0").SelectSingleNode("/dc_system/data_record_table/data_record[@id='11']/last_seconds"));

			Assert.Empty(Raw("GET", "/site.xml.zip", Admin, ""));		// the zip licence check refuses: no answer
			object gzipper = typeof(Compression).GetField("gzipper", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			FieldInfo pass = gzipper.GetType().GetField("rtk_pass", BindingFlags.NonPublic | BindingFlags.Instance);
			pass.SetValue(gzipper, true);
			try
			{
				byte[] response = Raw("GET", "/event.xml.zip?path=/site/1&level=0", Admin, "");
				int body = Encoding.ASCII.GetString(response).IndexOf("\r\n\r\n") + 4;
				Assert.Contains("Content-Type: application/x-gzip", Encoding.ASCII.GetString(response, 0, body));
				using (GZipStream gz = new GZipStream(new MemoryStream(response, body, response.Length - body), CompressionMode.Decompress))
					Assert.Contains("<event_table>", new StreamReader(gz).ReadToEnd());
			}
			finally { pass.SetValue(gzipper, false); }
		}

		[Fact]
		public void TheExcelExportIsTheViewWithAStylesheetServedWithoutLogin()
		{
			string stylesheet = Http("GET", "/ES202336_ToXLS.xslt");
			Assert.StartsWith("HTTP/1.1 200", stylesheet);
			string export = Body(Http("GET", "/config.xml.xls?path=/site/1&level=0", Admin));
			Assert.Contains("<?xml-stylesheet type=\"text/xsl\" href=\"ES202336_ToXLS.xslt\"?>", export);

			XslCompiledTransform xslt = new XslCompiledTransform();
			xslt.Load(XmlReader.Create(new StringReader(Body(stylesheet))));
			StringWriter result = new StringWriter();
			xslt.Transform(XmlReader.Create(new StringReader(export)), null, result);
			XmlDocument workbook = new XmlDocument();
			workbook.LoadXml(result.ToString());
			XmlNamespaceManager ns = new XmlNamespaceManager(workbook.NameTable);
			ns.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");
			XmlNode row = workbook.SelectSingleNode("//ss:Row[ss:Cell[3]/ss:Data='43']", ns);
			Assert.Equal("/site/1|config_table|43|XML Event Posting Timeout|" + server.Globals.PostTimeout,
				string.Join("|", Enumerable.Range(0, 5).Select(i => row.ChildNodes[i].InnerText)));
		}

		[Fact]
		public void PostsSetAValueRunAControlAndUploadAFile()
		{
			string path = "/site/1/config_table/config/43";	// XML Event Posting Timeout
			Assert.Equal("OK", Set(path, "4321"));
			Assert.Equal(4321u, server.Globals.PostTimeout);
			Assert.Equal("4321", Body(Http("GET", "/get.txt?path=" + path, Admin)));
			Assert.Equal("ACCESS_DENIED", Body(Http("POST", "/SetValue.cgi", Basic("user1:minenor"), "path=" + path + "&value=1")));

			Assert.Equal("OK", Set("/site/1/control_table/control/35", "1"));	// Archive Data Records
			string archive = Directory.GetFiles(".").Select(Path.GetFileName).Last(f => f.StartsWith(@"\FlashDisk\records\data_records_"));
			XmlDocument records = Xml("/files/records/" + archive.Substring(@"\FlashDisk\records\".Length));
			Assert.NotNull(records.SelectSingleNode("//dc_system/data_record_table/data_record[@id='11']"));
			Assert.Contains(server.Globals.site.TableEvent, e => e.Name == "Records Archived");

			string type = "Content-Type: multipart/form-data; boundary=XyZ\r\n";
			string upload = "--XyZ\r\nContent-Disposition: form-data; name=\"uploadedfile\"; filename=\"C:\\docs\\up.txt\"\r\n"
				+ "Content-Type: text/plain\r\n\r\nline 1\r\nline 2\r\n--XyZ--\r\n";
			Assert.Equal("ACCESS_DENIED", Body(Http("POST", "/upload.cgi", Basic("user1:minenor") + type, upload)));
			Assert.Equal("OK", Body(Http("POST", "/upload.cgi", Admin + type, upload)));
			Assert.Equal("line 1\r\nline 2", Body(Http("GET", "/files/user/upload/up.txt", Admin)));
		}

		[Fact]
		public void AnAsmxGivesItsWsdlAndAnswersASoapCall()
		{
			File.WriteAllText("minenor.asmx", "<%@ WebService Language=\"C#\" Class=\"Minenor.LibWeb.SoapModule.MinenorService\" %>");
			XmlDocument wsdl = Xml("/Minenor.asmx");
			XmlNamespaceManager ns = new XmlNamespaceManager(wsdl.NameTable);
			ns.AddNamespace("wsdl", "http://schemas.xmlsoap.org/wsdl/");
			ns.AddNamespace("soap", "http://schemas.xmlsoap.org/wsdl/soap/");
			Assert.Equal("GetValue", wsdl.SelectSingleNode("/wsdl:definitions/wsdl:portType[@name='MinenorServiceSoap']/wsdl:operation/@name", ns).Value);
			Assert.Equal("http://127.0.0.1:" + server.Port + "/Minenor.asmx", wsdl.SelectSingleNode("//soap:address/@location", ns).Value);
			Assert.StartsWith("HTTP/1.1 404", Http("GET", "/none.asmx", Admin));

			string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
				+ "<GetValue xmlns=\"http://tempuri.org/\"><path>{0}</path></GetValue></soap:Body></soap:Envelope>";
			string action = Admin + "SOAPAction: \"http://tempuri.org/GetValue\"\r\n";
			string timeout = server.Globals.PostTimeout.ToString();
			Assert.Contains("<GetValueResponse xmlns=\"http://tempuri.org/\"><GetValueResult>" + timeout + "</GetValueResult>",
				Body(Http("POST", "/Minenor.asmx", action, string.Format(envelope, "/site/1/config_table/config/43"))));
			Assert.Contains("<faultcode>soap:Server</faultcode>", Body(Http("POST", "/Minenor.asmx", action, string.Format(envelope, "/site/1/none"))));
			Assert.Contains(">" + timeout + "</string>", Http("GET", "/Minenor.asmx/GetValue?path=/site/1/config_table/config/43", Admin));
		}

		[Fact]
		public void NewEventsGoToTheSecondaryServerWhenThePrimaryFails()
		{
			int receiverPort = FreePort();
			HttpListener receiver = new HttpListener();
			receiver.Prefixes.Add("http://127.0.0.1:" + receiverPort + "/");
			receiver.Start();
			Site site = server.Globals.site;
			string[] settings = { "651", "http://127.0.0.1:" + FreePort() + "/events", "652", "user1", "653", "pw1",
				"661", "http://127.0.0.1:" + receiverPort + "/events", "662", "user2", "663", "pw2", "45", "True" };
			for (int i = 0; i < settings.Length; i += 2)
				Assert.Equal(SomeEnum.SetValueCode.OK, site.SetValue("/site/1/config_table/config/" + settings[i], settings[i + 1], 0));
			try
			{
				site.AddEvent(new ElementEvent(site.GetUniqueEventID(), "Test Event"));
				site.PostNewEvents();

				IAsyncResult received = receiver.BeginGetContext(null, null);
				Assert.True(received.AsyncWaitHandle.WaitOne(10000));
				HttpListenerContext context = receiver.EndGetContext(received);
				string auth = context.Request.Headers["Authorization"];
				XmlDocument posted = new XmlDocument();
				posted.Load(context.Request.InputStream);
				context.Response.Close();

				Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("user2:pw2")), auth);
				Assert.NotNull(posted.SelectSingleNode("/site/event_table/event[.='Test Event']"));
			}
			finally
			{
				receiver.Close();
				site.SetValue("/site/1/config_table/config/651", "", 0);
				site.SetValue("/site/1/config_table/config/661", "", 0);
			}
		}
	}
}
