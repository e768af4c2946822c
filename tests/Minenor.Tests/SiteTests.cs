using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Minenor.LibCanOpen;
using Minenor.LibElements;
using Minenor.LibEmulation;
using Minenor.LibEquipment;
using Xunit;

namespace Minenor.Tests
{
	public class SiteTests
	{
		// the site as the program builds it, with the node of the MCU 101 (4 rectifiers) as the emulator makes it,
		// after one slow refresh of the site (which creates the DC system) and of the DC system (which finds its MCU)
		static DC_System SiteWithDcSystem(out MinenorMonitoringGlobals g, out Emulated_MCU0948 mcu)
		{
			TestFolder.Enter();
			g = new MinenorMonitoringGlobals();
			g.authenticator.Init();
			g.site = new Site(g, 1, false);
			mcu = new Emulated_MCU0948(g, new List<EmulatedNode>(), 101);
			g.cANOpen.AddCanOpenNode(mcu.myNode);
			g.site.RefreshSlow();
			DC_System dc = g.site.EnergySystem1.dicoDCSystems[1];
			dc.RefreshSlow();
			return dc;
		}

		[Fact]
		public void DcSystemAppearsWithItsMcuAndRectifiers()
		{
			MinenorMonitoringGlobals g;
			Emulated_MCU0948 mcu;
			DC_System dc = SiteWithDcSystem(out g, out mcu);

			Assert.True(dc.Present);
			Assert.Same(mcu.myNode, dc.myNodeMCUMaster);
			Assert.Equal(new uint[] { 1, 2, 3, 4 }, new List<uint>(dc.DicoOfRectifiers.Keys).ToArray());
			Assert.Same(dc.DicoOfRectifiers[3], g.site.GetEquipment("/site/1/energy_system/1/dc_system/1/rectifier/3"));
			Assert.Contains(dc.TableEvent, e => e.Name == "DC System Started");
		}

		[Fact]
		public void RectifierFailureRaisesItsAlarmAnEventAndTheSiteStatus()
		{
			MinenorMonitoringGlobals g;
			Emulated_MCU0948 mcu;
			DC_System dc = SiteWithDcSystem(out g, out mcu);
			mcu.myNode.CO_RECT_DC_FAIL.EmulValue(2);        // rectifier 2
			mcu.myNode.CO_NumberRect_DCFail.EmulValue(1);

			for (int i = 0; i < 7; i++)                      // the refresh job's order; an alarm is set after 5 refreshes
			{
				foreach (Rectifier rect in dc.DicoOfRectifiers.Values)
				{ rect.RefreshSlow(); rect.UpdateAlarmTableAndStatus(); }
				dc.RefreshSlow();
				dc.UpdateAlarmTableAndStatus();
				g.site.EnergySystem1.RefreshSlow();
				g.site.EnergySystem1.UpdateAlarmTableAndStatus();
				g.site.RefreshSlow();
				g.site.UpdateAlarmTableAndStatus();
			}

			Rectifier rect2 = dc.DicoOfRectifiers[2];
			Assert.True(rect2.EA_DC_FAIL.is_on);
			Assert.False(dc.DicoOfRectifiers[1].EA_DC_FAIL.is_on);
			Assert.Contains(rect2.TableEvent, e => e.Name == "Alarm Set : DC Failure");
			Assert.True(dc.EA_10_OneRectifierFailure.is_on);
			Assert.Contains(dc.TableEvent, e => e.Name == "Alarm Set : One Rectifier Failure");
			Assert.Equal(SomeEnum.Status.alarms, g.site.myStatus);
			Assert.Equal(dc.EA_10_OneRectifierFailure.SeverityType, g.site.myAlarmSeverityType);
		}

		[Fact]
		public void SlaveMcuJoinsTheDcSystemOfItsMaster()
		{
			MinenorMonitoringGlobals g;
			Emulated_MCU0948 mcu;
			DC_System dc = SiteWithDcSystem(out g, out mcu);
			Emulated_MCU0948 slave = new Emulated_MCU0948(g, new List<EmulatedNode>(), 102);
			slave.myNode.CO_DC_Mode.EmulValue((uint)MCU_DC_Mode.MCU_Slave);
			g.cANOpen.AddCanOpenNode(slave.myNode);

			dc.RefreshSlow();
			g.site.RefreshSlow();

			Assert.Single(g.site.EnergySystem1.dicoDCSystems);                  // no DC system 2 for the slave
			Assert.Same(slave.myNode, dc.myNodesMCUSlave[0]);
			Assert.Equal("MCU 4x850W", dc.GetElementDescriptionByID(501).GetIfLicenceIsOk(g.myLicense));   // MCU2 Product Name
			Assert.Equal(new uint[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new List<uint>(dc.DicoOfRectifiers.Keys).ToArray());

			// a second slave comes and goes: the tables of the first one stay
			Emulated_MCU0948 slave2 = new Emulated_MCU0948(g, new List<EmulatedNode>(), 103);
			slave2.myNode.CO_DC_Mode.EmulValue((uint)MCU_DC_Mode.MCU_Slave);
			g.cANOpen.AddCanOpenNode(slave2.myNode);
			dc.RefreshSlow();
			Assert.NotNull(dc.GetElementDataByID(601));                           // MCU3 Digital Input 1
			g.cANOpen.RemoveCanOpenNode(103);
			dc.RefreshSlow();
			Assert.Null(dc.GetElementDataByID(601));
			Assert.NotNull(dc.GetElementDataByID(501));                           // MCU2 Digital Input 1
			Assert.NotNull(dc.GetElementDescriptionByID(501));                    // MCU2 Product Name
			Assert.NotNull(dc.GetElementConfigByID(1501));                        // MCU2 Dry Alarm 1 Boolean Condition
		}

		[Fact]
		public void DataRecordsOfOneMinuteAreReadBackAndWrittenOnceToTheCsvFile()
		{
			TestFolder.Enter();
			File.Delete(MinenorStaticVars.FlashPath + @"\User\data_records.xml");
			MinenorMonitoringGlobals g;
			Emulated_MCU0948 mcu;
			DC_System dc = SiteWithDcSystem(out g, out mcu);
			for (int s = 0; s < 60; s++)
				g.elementDataRecords.ForEach(r => r.ShiftSeconds());
			g.elementDataRecords.ForEach(r => r.ShiftMinutes(new DateTime(2031, 5, 4, 10, 1, 0)));
			Assert.Equal("No Record Available", g.site.EnergySystem1.GetCSVFile("day", "").ToString());   // data_record.csv of an equipment without records

			// the CSV file of the records, written again: no minute twice
			dc.SaveCSVRecordsFile("dc1_minutes.csv", "minute", "", 4000, 200);
			dc.SaveCSVRecordsFile("dc1_minutes.csv", "minute", "", 4000, 200);
			List<string> minutes = new List<string>();
			foreach (string line in File.ReadAllLines(MinenorStaticVars.FlashPath + @"\records\dc1_minutes.csv"))
				minutes.Add(line.Split(';')[0]);
			Assert.Equal(minutes.Count, new HashSet<string>(minutes).Count);

			// the records file, read at the next start: the one minute only
			DateTime[] saved = dc.GetElementDataByID(11).theElementDataRecord.GetArray_DateTimeMinutes();
			Assert.True(g.site.SaveRecords());
			dc = SiteWithDcSystem(out g, out mcu);
			Assert.Equal(saved, dc.GetElementDataByID(11).theElementDataRecord.GetArray_DateTimeMinutes());
		}

		[Fact]
		public void SavedConfigurationIsLoadedAgainAtTheNextStart()
		{
			MinenorMonitoringGlobals g;
			Emulated_MCU0948 mcu;
			DC_System dc = SiteWithDcSystem(out g, out mcu);
			g.site.GetElementDescriptionByID(2).set("Site 42");
			g.site.GetElementConfigByID(93).set("dc2(1-40)");               // System Nodes Definition: a Cordex DC system
			dc.GetElementConfigByID(25).set("3");                            // Minimal Number Of Present Rectifiers
			Assert.True(g.site.SaveConfig());

			dc = SiteWithDcSystem(out g, out mcu);                          // next start of the program
			Assert.Equal("Site 42", g.site.the_description_user.name);
			Assert.Equal("3", dc.GetElementConfigByID(25).get());
			Assert.Equal(40u, g.site.EnergySystem1.dicoDCSystemsCordex[2].last_rect_node_id);
		}

		[Fact]
		public void SystemDefinitionTakesCordexSystemsInTheLssRangeOnly()
		{
			TestFolder.Enter();
			SystemDefinition definition = new SystemDefinition(new MinenorMonitoringGlobals());
			LSS_SupportedDevices devices = LSS_MASTER.lss_SupportedDevices;

			Assert.True(definition.LoadFromString("dc1(1-40);dc2(41-80)", devices));
			Assert.False(definition.LoadFromString("dc3(0-10)", devices));           // node 0 is no rectifier node
			Assert.False(definition.LoadFromString("dc3(20-10)", devices));
			Assert.False(definition.LoadFromString("dc1(1-10);dc1(11-20)", devices));
			Assert.False(definition.LoadFromString("rect1(1-10)", devices));
			Assert.Equal("dc1(1-40);dc2(41-80)", definition.GetConfig());          // a refused value keeps the definition

			// through the site configuration 93: a narrowed node range lets go of the rectifiers outside it
			MinenorMonitoringGlobals g = new MinenorMonitoringGlobals();
			g.authenticator.Init();
			g.site = new Site(g, 1, false);
			for (uint id = 1; id <= 4; id++)
				g.cANOpen.AddCanOpenNode(new Node_Rectifier_Alpha(g, id));
			foreach (string config in new[] { "dc1(1-4)", "dc1(1-2);dc2(3-4)" })
			{
				Assert.Equal(SomeEnum.SetValueCode.OK, g.site.SetValue("/site/1/config_table/config/93", config, 0));
				g.site.RefreshSlow();
				foreach (DC_System_Cordex cordex in g.site.EnergySystem1.dicoDCSystemsCordex.Values)
					cordex.RefreshSlow();
			}
			Assert.Equal(2, g.site.EnergySystem1.dicoDCSystemsCordex[1].DicoOfRectifiersAlpha.Count);
			Assert.Equal(2, g.site.EnergySystem1.dicoDCSystemsCordex[2].DicoOfRectifiersAlpha.Count);
		}

		[Fact]
		public void DownloaderGetsTheFileWithItsLoginFromAnHttpServer()
		{
			TestFolder.Enter();
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			HttpListener server = new HttpListener();
			server.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.AuthenticationSchemes = AuthenticationSchemes.Basic;
			server.Start();
			Thread serve = new Thread(() =>
			{
				HttpListenerContext context = server.GetContext();
				HttpListenerBasicIdentity identity = (HttpListenerBasicIdentity)context.User.Identity;
				byte[] body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath + " for " + identity.Name + ":" + identity.Password);
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			});
			serve.Start();

			HttpFileDownloader downloader = new HttpFileDownloader(new MinenorMonitoringGlobals());
			downloader.url = "http://127.0.0.1:" + port + "/firmware/soft.bin";
			downloader.destination_file_name = "soft.bin";
			downloader.username = "bob";
			downloader.password = "secret";
			Assert.True(downloader.StartDownloadInThread());

			string file = MinenorStaticVars.FlashPath + "\\user\\upload\\soft.bin";
			string expected = "/firmware/soft.bin for bob:secret", content = null;
			for (int i = 0; i < 100 && content != expected; i++)
			{
				Thread.Sleep(50);
				try { content = File.ReadAllText(file); }
				catch (IOException) { }
			}
			server.Close();
			Assert.Equal(expected, content);
		}
	}
}
