using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Minenor.LibElements;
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

		// The globals, users and site as StartApplication sets them up; then, when asked, SNMP.Init on a free port
		// (behind the runtime licence check).
		static MinenorMonitoringGlobals Globals(bool init)
		{
			TestFolder.Enter();
			MinenorMonitoringGlobals g = new MinenorMonitoringGlobals();
			Authenticator.MinenorUsers.Clear();          // the static list: fresh default users for each test
			g.authenticator.Init();
			g.site = new Site(g, 1, false);
			if (init)
			{
				Licensed(Agent(g));
				g.snmp.AgentPort = FreePort();
				g.snmp.Init();
			}
			return g;
		}

		// A setting of the site, as the web pages and the configuration file write it.
		static void Config(MinenorMonitoringGlobals g, int id, string value)
		{
			Assert.Equal(SomeEnum.SetValueCode.OK, g.site.SetValue("/site/1/config_table/config/" + id, value, 0));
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
			g.site.myAlarmSeverityLevel = 7;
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
				m.Objects.Add(new SNMPObject { Oid = Oid + ".10.3.2.0", Value = "Paris Nord", ObjectType = SNMPObjectTypes.otOctetString });
				m.SendSetRequest();                          // the site's name
				Assert.Equal(0, m.ErrorStatus);
				m.Objects[0].Value = "";
				m.SendGetRequest();
				Assert.Equal("Paris Nord", m.Objects[0].Value);

				m.Objects[0].Oid = Oid + ".1.0";
				m.SendSetRequest();                          // the site's status is read-only (Equipment.SNMP_Set)
				Assert.Equal(4, m.ErrorStatus);
				Assert.Equal(1, m.ErrorIndex);
			}
			finally { Agent(g).Active = false; }
		}

		// The first trap received (within 2 s each) whose text "version trapOID value,value,..." starts with start.
		static string Received(BlockingCollection<string> traps, string start)
		{
			string t;
			while (traps.TryTake(out t, 2000))
				if (t.StartsWith(start))
					return t;
			return null;
		}

		[Fact]
		public void WrongCommunityIsAnAuthenticationFailureAndTrapsReachTheTrapManager()
		{
			MinenorMonitoringGlobals g = Globals(true);
			int trapPort = FreePort();
			Agent(g).Config("TrapPort=" + trapPort);
			Snmptrapmgr traps = Licensed(new Snmptrapmgr());
			BlockingCollection<string> received = new BlockingCollection<string>();
			traps.OnTrap += (s, e) =>
			{
				List<string> values = new List<string>();
				for (int i = 0; i < traps.Objects.Count; i++) values.Add(traps.Objects[i].Value);
				received.Add(e.SNMPVersion + " " + e.TrapOID + " " + string.Join(",", values.ToArray()));
			};
			traps.LocalHost = "127.0.0.1";
			traps.LocalPort = trapPort;
			traps.Active = true;
			try
			{
				Config(g, 611, "127.0.0.1");                 // "SNMP Trap Targets IP"
				Snmpmgr m = Manager(g, "admin:wrong");
				m.Timeout = 1;
				m.Objects.Add(new SNMPObject { Oid = Oid + ".3.0" });
				Assert.Throws<IPWorksSSNMPSnmpmgrException>(() => m.SendGetRequest());    // no answer
				Assert.True(g.snmp.AuthenticationFailure);
				g.snmp.SendTrapAuthenticationfailure();      // as the main loop does
				Assert.Equal("2 1.3.6.1.6.3.1.1.5.5 ", Received(received, "2 1.3.6.1.6.3.1.1.5.5"));

				Config(g, 63, "V1");                         // "SNMP Trap Version"
				g.site.AddEvent(new ElementEvent(g.site.GetUniqueEventID(), "Mains failure", SomeEnum.severity_type.major));
				string trap = Received(received, "1 " + Oid + ".18.0.1 ");
				while (trap != null && !trap.Contains(",Mains failure,"))   // the configuration changes are events too
					trap = Received(received, "1 " + Oid + ".18.0.1 ");
				Assert.Contains(",major,", trap);
			}
			finally { traps.Active = false; Agent(g).Active = false; }
		}

		[Fact]
		public void ManagerWalksTheAgentAndGetsWithSnmpV3AuthAndPrivacy()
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

				Config(g, 66, "SHA");                        // "SNMP V3 Auth Algorithm"
				m.SNMPVersion = SnmpmgrSNMPVersions.snmpverV3;
				m.User = "admin";
				m.AuthenticationProtocol = SnmpmgrAuthenticationProtocols.authpHMACSHA96;
				m.AuthenticationPassword = "minenor";
				m.Objects.Clear();
				m.Objects.Add(new SNMPObject { Oid = Oid + ".10.3.1.0" });
				m.SendGetRequest();                          // discovery, then the authenticated request
				Assert.Equal("1", m.Objects[0].Value);      // the site number

				Config(g, 67, "AES");                        // "SNMP V3 Privacy Algorithm"
				Config(g, 68, "privpass1");                  // "SNMP V3 Privacy Password", common to all users
				m.EncryptionAlgorithm = SnmpmgrEncryptionAlgorithms.encraAES;
				m.EncryptionPassword = "privpass1";
				m.Objects[0].Value = "";
				m.SendGetRequest();
				Assert.Equal("1", m.Objects[0].Value);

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
			mib.SelectNode("siteEs1GlobalStatus");           // the energy system, named after its short name and id
			Assert.Equal(Oid + ".20.1.1", mib.NodeOid);
			mib.ListTraps();
			Assert.Contains("siteNotificationOfEvent 1 " + Oid + ".18", traps);
		}

		[Fact]
		public void WithoutRuntimeLicenceInitRefusesAndNothingListensOrSends()
		{
			MinenorMonitoringGlobals g = Globals(false);
			g.snmp.AgentPort = FreePort();
			Assert.Throws<IPWorksSSNMPSnmpagentException>(() => g.snmp.Init());
			Config(g, 611, "127.0.0.1");
			g.snmp.SendTrapColdStart();                      // the program goes on: nothing is sent
			using (new UdpClient(new IPEndPoint(IPAddress.Loopback, g.snmp.AgentPort))) { }      // the port stays free
		}

		static byte[] HexBytes(string hex)
		{
			byte[] b = new byte[hex.Length / 2];
			for (int i = 0; i < b.Length; i++) b[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
			return b;
		}
	}
}
