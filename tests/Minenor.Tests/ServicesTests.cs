using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Minenor.LibCan;
using Minenor.LibElements;
using Minenor.LibEmulation;
using Minenor.LibEquipment;
using Minenor.LibSecurity;
using Minenor.LibTelnet;
using Xunit;

namespace Minenor.Tests
{
    public class ServicesTests
    {
        static int FreeTcpPort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void LicenceFileMissingGivesTheCodeDefaultsAndAlteredOrMalformedFilesAreRefused()
        {
            TestFolder.Enter();
            bool emulator = MinenorStaticVars.mode_emulator;
            string folder = MinenorStaticVars.FlashPath + "\\user\\";   // a literal folder name under Mono
            try
            {
                MinenorStaticVars.mode_emulator = true;
                MinenorMonitoringGlobals g = new MinenorMonitoringGlobals();
                g.myLicense.UpdateLicence();
                Assert.Equal("battery,asset,plc", g.myLicense.options);

                // a reload with a key that is not valid withdraws the options granted before
                string emulatorKey = Path.GetFullPath("licenseKey_emulator.xml");
                File.WriteAllText(emulatorKey, "<licenseKey><MAC_Address/><Options>battery</Options><Signature/></licenseKey>");
                g.myLicense.UpdateLicence();
                File.Delete(emulatorKey);
                Assert.Equal("none, invalid key", g.myLicense.options);
                Assert.False(g.myLicense.HasOption(SomeEnum.LicOptions.Battery));

                MinenorStaticVars.mode_emulator = false;
                g.myLicense.UpdateLicence();
                Assert.Equal("none", g.myLicense.options);

                // a key whose options were changed after signing
                string file = Path.Combine(Directory.CreateDirectory(folder).FullName, "licenseKey_site.xml");
                File.WriteAllText(file, "<licenseKey><MAC_Address>" + g.netConnection.MacAddressString + "</MAC_Address><Options>gold,modbus</Options>"
                    + "<Signature>" + Convert.ToBase64String(new byte[256]) + "</Signature></licenseKey>");
                g.myLicense.UpdateLicence();
                Assert.Equal("none, invalid key", g.myLicense.options);
                Assert.False(g.myLicense.HasOption(SomeEnum.LicOptions.Modbus));

                // not a licence file: the key cannot be read, the defaults stay
                File.WriteAllText(file, "<licenseKey><Options>gold</Options></licenseKey>");
                g.myLicense.UpdateLicence();
                Assert.Equal("none", g.myLicense.options);
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
                MinenorStaticVars.mode_emulator = emulator;
            }
        }

        [Fact]
        public void SntpExchangeWithALocalServerGivesItsTimeAndRefusesAnUnsynchronisedServer()
        {
            TestFolder.Enter();
            MinenorMonitoringGlobals g = new MinenorMonitoringGlobals();
            using (UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                g.time.SNTPPort = ((IPEndPoint)server.Client.LocalEndPoint).Port;
                DateTime serverTime = DateTime.UtcNow.AddHours(1);
                byte leap = 0;
                byte[] request = null;
                Thread responder = new Thread(() =>
                {
                    for (int n = 0; n < 2; n++)
                    {
                        IPEndPoint client = null;
                        request = server.Receive(ref client);
                        byte[] answer = new byte[48];
                        answer[0] = (byte)((leap << 6) | (4 << 3) | 4);   // version 4, mode server
                        answer[1] = 2;                                    // stratum: secondary reference
                        Array.Copy(request, 40, answer, 24, 8);           // originate = the client's transmit time
                        ulong seconds = (ulong)(serverTime - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
                        for (int i = 0; i < 4; i++)
                            answer[32 + i] = answer[40 + i] = (byte)(seconds >> (24 - 8 * i));
                        server.Send(answer, answer.Length, client);
                        leap = 3;   // the next answer: alarm, server not synchronised
                    }
                });
                responder.IsBackground = true;
                responder.Start();

                DateTime utc;
                Assert.True(g.time.GetSNTPTime("127.0.0.1", out utc));
                Assert.Equal(0x1B, request[0]);   // no warning, version 3, mode client
                Assert.InRange((utc - serverTime).TotalSeconds, -5, 5);

                Assert.False(g.time.GetSNTPTime("127.0.0.1", out utc));
            }
        }

        [Fact]
        public void RefreshLoopTimersRunOutAfterTheirPeriodsAndTheConfiguredPostPeriod()
        {
            WaitTicks w = new WaitTicks();
            w.period_SendPostEvents_second = 1;
            w.Reset_SendPostEvents();
            w.Reset_CheckNodes();
            Assert.False(w.Wait_CheckNodes.TimeIsUp);
            Assert.False(w.Wait_SendPostEvents.TimeIsUp);

            Thread.Sleep(600);
            Assert.True(w.Wait_AskCANOpenRefresh.TimeIsUp);     // the basical refresh runs at each turn of the loop
            Assert.False(w.Wait_CheckNodes.TimeIsUp);
            Assert.False(w.Wait_SendPostEvents.TimeIsUp);

            Thread.Sleep(500);
            Assert.True(w.Wait_CheckNodes.TimeIsUp);
            Assert.True(w.Wait_SendPostEvents.TimeIsUp);
        }

        [Fact]
        public void TelnetConsoleListsTheSiteSelectsTheDcSystemPrintsItsTablesAndAnswersUnknownCommands()
        {
            TestFolder.Enter();
            MinenorMonitoringGlobals g = new MinenorMonitoringGlobals();
            g.site = new Site(g, 1, false);
            g.cANOpen.AddCanOpenNode(new Emulated_MCU0948(g, new List<EmulatedNode>(), 101).myNode);   // an MCU with 4 rectifiers
            g.site.RefreshSlow();
            g.site.EnergySystem1.dicoDCSystems[1].RefreshSlow();

            ServerTelnetD telnetd = new ServerTelnetD(g);
            telnetd.port = FreeTcpPort();
            Thread server = new Thread(telnetd.InitServer);
            server.IsBackground = true;
            server.Start();

            using (TcpClient client = Connect(telnetd.port))
            {
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = 5000;
                StreamReader reader = new StreamReader(stream);
                StreamWriter writer = new StreamWriter(stream);
                writer.AutoFlush = true;
                reader.ReadLine();   // banner
                Answer(writer, reader, "");

                stream.Write(new byte[] { 255, 253, 1 }, 0, 3);   // IAC DO ECHO
                string tree = Answer(writer, reader, "list");
                Assert.StartsWith("/site/1\r\n/site/1/energy_system/1\r\n/site/1/energy_system/1/dc_system/1\r\n", tree);
                Assert.Contains("/site/1/energy_system/1/dc_system/1/rectifier/4\r\n", tree);
                Assert.Equal("Selected: /site/1/energy_system/1/dc_system/1\r\n", Answer(writer, reader, "select /site/1/energy_system/1/dc_system/1"));
                Assert.Contains("32  " + "Number Of Present Rectifier".PadRight(40) + "4", Answer(writer, reader, "data"));
                Assert.Contains("12  " + "Missing Rectifiers".PadRight(35) + "major  False", Answer(writer, reader, "alarm"));
                Assert.Contains("1   " + "DC Bus Float Voltage at 25 degC".PadRight(40) + "54.00", Answer(writer, reader, "config"));
                Assert.StartsWith("Unknown command: show", Answer(writer, reader, "show"));
                writer.Write("quit\r\n");
                Assert.Null(reader.ReadLine());
            }
        }

        // sends a command line and reads the console's answer up to its next prompt ("> " at the start of a line)
        static string Answer(StreamWriter writer, StreamReader reader, string command)
        {
            if (command != "")
                writer.Write(command + "\r\n");
            StringBuilder text = new StringBuilder();
            int c;
            while ((c = reader.Read()) != -1)
            {
                text.Append((char)c);
                int n = text.Length;
                if (n >= 2 && text[n - 2] == '>' && c == ' ' && (n == 2 || text[n - 3] == '\n'))
                    return text.ToString(0, n - 2);
            }
            return text.ToString();
        }

        static TcpClient Connect(int port)
        {
            for (int i = 0; ; i++)
            {
                try { return new TcpClient("127.0.0.1", port); }
                catch (SocketException) { if (i == 50) throw; Thread.Sleep(20); }
            }
        }

        [Fact]
        public void CanDriverSendsThroughTheDeviceStandInWhichCountsTheFrame()
        {
            TestFolder.Enter();
            bool emulator = MinenorStaticVars.mode_emulator;
            try
            {
                MinenorStaticVars.mode_emulator = false;
                MinenorMonitoringGlobals g = new MinenorMonitoringGlobals();
                g.site = new Site(g, 1, false);
                g.cANDriver.Init();
                g.cANDriver.ReadWriteCANMsgs();
                int before = SentByTheDriver(g.cANDriver);

                CANMsg msg = new CANMsg();
                msg.id = 0x601;
                msg.length = 8;
                msg.data = new byte[8];
                g.cANDriver.AddToPrioritySendMessageQueue(msg);
                g.cANDriver.ReadWriteCANMsgs();

                Assert.Contains("Sent Msg</th><th class=\"cell_left\">" + (before + 1) + " / 1<", g.cANDriver.GetHTMLCanInfo().ToString());
                Assert.Equal(0, g.cANDriver.GetQueuedMsgToSendHPSize());
                Assert.Equal(0, g.cANDriver.GetQueuedMsgSize());
                Assert.False(g.cANDriver.CANBusProblem);
            }
            finally
            {
                MinenorStaticVars.mode_emulator = emulator;
            }
        }

        // the frames counted by the driver, as the CAN information of advanced.html shows them ("driver / program")
        static int SentByTheDriver(CANDriver driver)
        {
            return int.Parse(Regex.Match(driver.GetHTMLCanInfo().ToString(), "Sent Msg</th><th class=\"cell_left\">(\\d+) /").Groups[1].Value);
        }

        [Fact]
        public void StoredPasswordDecryptsOnlyForItsOwnUser()
        {
            UserInfo admin = new UserInfo(0, "admin", "s3cret");
            UserInfo reloaded = new UserInfo(0, "admin", "");
            reloaded.EncPassword = admin.EncPassword;
            Assert.True(admin.EncPassword.Length > 32);   // Authenticator.UpdateFromConfig tells it from a md5 hash by its length
            Assert.Equal("s3cret", reloaded.Password);

            UserInfo other = new UserInfo(1, "user1", "");
            other.EncPassword = admin.EncPassword;
            Assert.False(other.valid);
        }
    }
}
