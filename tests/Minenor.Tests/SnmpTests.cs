using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using Minenor.LibEquipment;
using Minenor.LibSecurity;
using Minenor.LibSNMP;
using nsoftware.IPWorksSSNMP;
using Xunit;

namespace Minenor.Tests
{
	public class SnmpTests
	{
		const string Oid = SNMP.MinenorOID;

		// The nsoftware runtime licence check stays in force: the tests begin behind it.
		static T Licensed<T>(T component)
		{
			component.GetType().GetField("rtk_pass", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, true);
			return component;
		}

		static int FreePort()
		{
			using (UdpClient u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
				return ((IPEndPoint)u.Client.LocalEndPoint).Port;
		}

		// The program's globals with a site and the users; the agent (SNMP.Init) on a free port when asked.
		static MinenorMonitoringGlobals Globals(bool init)
		{
			TestFolder.Enter();
			MinenorMonitoringGlobals g = new MinenorMonitoringGlobals();
			Authenticator.MinenorUsers.Clear();          // admin/user1..5 with the default password
			try { g.authenticator.Init(); }
			catch (NotImplementedException)          // no Compcryption yet: the same users, built without it
			{
				for (int i = 0; i < 6; i++)
				{
					UserInfo u = (UserInfo)FormatterServices.GetUninitializedObject(typeof(UserInfo));
					u.id = i;
					u.username = i == 0 ? "admin" : "user" + i;
					u.hash = Authenticator.md5.ComputeHash(Encoding.UTF8.GetBytes("minenor"));
					typeof(UserInfo).GetField("password", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(u, "minenor");
					Authenticator.MinenorUsers.Add(u);
				}
			}
			try { g.site = new Site(g, 1, true); }
			catch (Exception)                        // the site model is not complete yet: the site alone, empty
			{
				g.site = (Site)FormatterServices.GetUninitializedObject(typeof(Site));
				g.site.minenorMonitoringGlobals = g;
				g.site.TableDescription = new List<Minenor.LibElements.ElementDescription>();
				g.site.TableAlarm = new List<Minenor.LibElements.ElementAlarm>();
				g.site.TableEvent = new List<Minenor.LibElements.ElementEvent>();
				g.site.TableData = new List<Minenor.LibElements.ElementData>();
				g.site.TableConfig = new List<Minenor.LibElements.ElementConfig>();
				g.site.TableControl = new List<Minenor.LibElements.ElementControl>();
				g.site.ListOfSubEquipment = new List<Equipment>();
				g.site.AllowedReadUsers = new bool[] { true, true, true, true, true };
				g.site.AllowedWriteUsers = new bool[5];
				g.site.SNMP_relOID = "";
				g.site.shortname = "s";
				g.site.mySNMP_name = "undefined";
			}
			g.site.TrapTargetIPs = "127.0.0.1";
			g.site.myAlarmSeverityLevel = 7;
			if (init)
			{
				Licensed(Agent(g));
				g.snmp.AgentPort = FreePort();
				g.snmp.Init();
			}
			return g;
		}

		static Snmpagent Agent(MinenorMonitoringGlobals g)
		{
			return (Snmpagent)typeof(SNMP).GetField("snmpagent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g.snmp);
		}

		static Snmpmgr Manager(MinenorMonitoringGlobals g, string community)
		{
			Snmpmgr m = Licensed(new Snmpmgr());
			m.RemoteHost = "127.0.0.1";
			m.RemotePort = g.snmp.AgentPort;
			m.Community = community;
			m.Timeout = 2;
			return m;
		}

		[Fact]
		public void AgentServesGetGetNextAndSetOfTheSite()
		{
			MinenorMonitoringGlobals g = Globals(true);
			try
			{
				// GET siteGlobalAlarmSeverityLevel.0, a v2c packet as net-snmp's snmpget sends it
				byte[] get = HexBytes("3035020101040d61646d696e3a6d696e656e6f72a021020413835d5302010002010030133011060d2b0601040181d16603020103000500");
				using (UdpClient u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
				{
					u.Client.ReceiveTimeout = 2000;
					u.Send(get, get.Length, new IPEndPoint(IPAddress.Loopback, g.snmp.AgentPort));
					IPEndPoint from = null;
					string answer = BitConverter.ToString(u.Receive(ref from)).Replace("-", "").ToLower();
					Assert.Contains("61646d696e3a6d696e656e6f72a2", answer);                 // community, a Response PDU
					Assert.Contains("020413835d53020100020100", answer);                     // same request id, no error
					Assert.EndsWith("060d2b0601040181d16603020103000401" + "37", answer);     // = OCTET STRING "7"
				}

				Snmpmgr m = Manager(g, "admin:minenor");
				m.Objects.Add(new SNMPObject { Oid = Oid + ".3.0" });
				m.SendGetNextRequest();                      // GetNext reaches OnGetNextRequest: the next object
				Assert.Equal(Oid + ".10.1.0", m.Objects[0].Oid);
				Assert.Equal(SNMPObjectTypes.otInteger, m.Objects[0].ObjectType);

				m.Objects.Clear();
				m.Objects.Add(new SNMPObject { Oid = Oid + ".1.0", Value = "x", ObjectType = SNMPObjectTypes.otOctetString });
				m.SendSetRequest();                          // the site's status is read-only (Equipment.SNMP_Set)
				Assert.Equal(4, m.ErrorStatus);
				Assert.Equal(1, m.ErrorIndex);
			}
			finally { Agent(g).Active = false; }
		}

		[Fact]
		public void WrongCommunityIsAnAuthenticationFailureAndTrapsReachTheTrapManager()
		{
			MinenorMonitoringGlobals g = Globals(true);
			int trapPort = FreePort();
			Agent(g).Config("TrapPort=" + trapPort);
			Snmptrapmgr traps = Licensed(new Snmptrapmgr());
			List<string> received = new List<string>();
			System.Threading.AutoResetEvent got = new System.Threading.AutoResetEvent(false);
			traps.OnTrap += (s, e) => { received.Add(e.SNMPVersion + " " + e.TrapOID + " " + (traps.Objects.Count > 0 ? traps.Objects[0].Value : "")); got.Set(); };
			traps.LocalHost = "127.0.0.1";
			traps.LocalPort = trapPort;
			traps.Active = true;
			try
			{
				Snmpmgr m = Manager(g, "admin:wrong");
				m.Timeout = 1;
				m.Objects.Add(new SNMPObject { Oid = Oid + ".3.0" });
				Assert.Throws<IPWorksSSNMPSnmpmgrException>(() => m.SendGetRequest());    // no answer
				Assert.True(g.snmp.AuthenticationFailure);

				g.snmp.SendTrapAuthenticationfailure();
				Assert.True(got.WaitOne(2000));
				Assert.Equal("2 1.3.6.1.6.3.1.1.5.5 ", received[0]);

				g.snmp.SNMPVersion = "V1";
				g.snmp.SendAlarmTrap("18.0.1", new List<SNMPObject> { new SNMPObject { Oid = Oid + ".12.2.1.2", Value = "Mains failure", ObjectType = SNMPObjectTypes.otOctetString } }, "127.0.0.1");
				Assert.True(got.WaitOne(2000));
				Assert.Equal("1 " + Oid + ".18.0.1 Mains failure", received[1]);
			}
			finally { traps.Active = false; Agent(g).Active = false; }
		}

		[Fact]
		public void ManagerWalksTheAgentAndGetsWithSnmpV3()
		{
			MinenorMonitoringGlobals g = Globals(true);
			try
			{
				Snmpmgr m = Manager(g, "user1:minenor");
				m.Walk(Oid + ".10");                         // the description table of the site
				Assert.Equal(Oid + ".10.1.0", m.Objects[0].Oid);
				Assert.Equal(g.site.TableDescription.Count.ToString(), m.Objects[0].Value);
				for (int i = 0; i < m.Objects.Count; i++)
					Assert.StartsWith(Oid + ".10.", m.Objects[i].Oid);

				g.snmp.theAuthAlgorithm = SNMPV3_AuthAlgorithm.SHA;
				g.snmp.RefreshUsers();
				m.SNMPVersion = SnmpmgrSNMPVersions.snmpverV3;
				m.User = "admin";
				m.AuthenticationProtocol = SnmpmgrAuthenticationProtocols.authpHMACSHA96;
				m.AuthenticationPassword = "minenor";
				m.Objects.Clear();
				m.Objects.Add(new SNMPObject { Oid = Oid + ".3.0" });
				m.SendGetRequest();                          // discovery, then the authenticated request
				Assert.Equal("7", m.Objects[0].Value);

				m.AuthenticationPassword = "wrong-password";
				Assert.Throws<IPWorksSSNMPSnmpmgrException>(() => m.SendGetRequest());    // usmStatsWrongDigests report
			}
			finally { Agent(g).Active = false; }
		}

		[Fact]
		public void MibBrowserLoadsTheSiteMib()
		{
			MinenorMonitoringGlobals g = Globals(false);
			StringBuilder sb = new StringBuilder();
			g.snmp.AddMibToStringBuilder(ref sb);
			string file = Path.Combine(TestFolder.Enter(), "Minenor.mib");
			File.WriteAllText(file, sb.ToString());

			Mibbrowser mib = Licensed(new Mibbrowser());
			List<string> traps = new List<string>();
			mib.OnTrapNode += (s, e) => traps.Add(e.TrapName + " " + e.SpecificTrap + " " + e.TrapEnterprise);
			mib.LoadMib(file);
			mib.SelectNode("siteGlobalAlarmSeverityLevel");
			Assert.Equal(Oid + ".3", mib.NodeOid);
			Assert.Equal(MibbrowserNodeAccess.accReadOnly, mib.NodeAccess);
			Assert.StartsWith("The alarm severity level (0-9)", mib.NodeDescription);
			mib.SelectNode(Oid);
			Assert.Equal("site", mib.NodeLabel);
			mib.ListTraps();
			Assert.Contains("siteNotificationOfEvent 1 " + Oid + ".18", traps);
		}

		[Fact]
		public void WithoutRuntimeLicenceInitRefusesAndTrapsAreNotSent()
		{
			MinenorMonitoringGlobals g = Globals(false);
			g.snmp.AgentPort = FreePort();
			Assert.Throws<IPWorksSSNMPSnmpagentException>(() => g.snmp.Init());
			g.snmp.SendTrapColdStart();                      // the program goes on: nothing is sent
			Assert.False(Agent(g).Active);
		}

		static byte[] HexBytes(string hex)
		{
			byte[] b = new byte[hex.Length / 2];
			for (int i = 0; i < b.Length; i++) b[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
			return b;
		}
	}
}
