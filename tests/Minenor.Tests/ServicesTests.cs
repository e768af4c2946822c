using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Minenor.LibCan;
using Minenor.LibElements;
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
            string file = Path.Combine(Directory.GetCurrentDirectory(), "licenseKey_test.xml");
            try
            {
                MinenorStaticVars.mode_emulator = true;
                MinenorMonitoringGlobals g = new MinenorMonitoringGlobals();

                g.myLicense.UpdateLicence();
                Assert.Equal("battery,asset,plc", g.myLicense.options);
                Assert.True(g.myLicense.HasOption(SomeEnum.LicOptions.Battery));

                // a key whose options were changed after signing
                File.WriteAllText(file, "<licenseKey><MAC_Address>" + g.netConnection.MacAddressString + "</MAC_Address><Options>gold,modbus</Options>"
                    + "<Signature>" + Convert.ToBase64String(new byte[256]) + "</Signature></licenseKey>");
                g.myLicense.UpdateLicence();
                Assert.Equal("none, invalid key", g.myLicense.options);
                Assert.False(g.myLicense.HasOption(SomeEnum.LicOptions.Modbus));

                // not a licence file: the key cannot be read, the defaults stay
                File.WriteAllText(file, "<licenseKey><Options>gold</Options></licenseKey>");
                g.myLicense.UpdateLicence();
                Assert.Equal("battery,asset,plc", g.myLicense.options);

                MinenorStaticVars.mode_emulator = false;
                File.Delete(file);
                g.myLicense.UpdateLicence();
                Assert.Equal("none", g.myLicense.options);
            }
            finally
            {
                File.Delete(file);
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
            w.Reset_AskCanOpenRefresh();
            Assert.False(w.Wait_AskCANOpenRefresh.TimeIsUp);
            Assert.False(w.Wait_SendPostEvents.TimeIsUp);

            Thread.Sleep(600);
            Assert.True(w.Wait_AskCANOpenRefresh.TimeIsUp);
            Assert.False(w.Wait_SendPostEvents.TimeIsUp);
            w.Reset_AskCanOpenRefresh();
            Assert.False(w.Wait_AskCANOpenRefresh.TimeIsUp);

            Thread.Sleep(500);
            Assert.True(w.Wait_SendPostEvents.TimeIsUp);
        }

        // an equipment of the site tree with its place in the tree and an empty table of alarms
        static T TreeNode<T>(string tag, uint id, string parentPath) where T : Equipment
        {
            T equ = (T)FormatterServices.GetUninitializedObject(typeof(T));
            typeof(Equipment).GetField("TagName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(equ, tag);
            equ.ListOfSubEquipment = new List<Equipment>();
            equ.TableAlarm = new List<ElementAlarm>();
            equ.myParentPath = parentPath;
            equ.id = id;
            return equ;
        }

        [Fact]
        public void TelnetConsoleListsTheTreePrintsATableAndAnswersUnknownCommands()
        {
            TestFolder.Enter();
            MinenorMonitoringGlobals g = new MinenorMonitoringGlobals();
            g.site = TreeNode<Site>("site", 1, "");
            EnergySystem energy = TreeNode<EnergySystem>("energy_system", 1, "/site/1");
            g.site.ListOfSubEquipment.Add(energy);
            new ElementAlarm(energy.TableAlarm, 3, "Mains Failure", SomeEnum.severity_type.major, 2, 0, () => false, "");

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

                stream.Write(new byte[] { 255, 253, 1 }, 0, 3);   // IAC DO ECHO
                writer.Write("list\r\n");
                Assert.Equal("> /site/1", reader.ReadLine());
                Assert.Equal("/site/1/energy_system/1", reader.ReadLine());

                writer.Write("select /site/1/energy_system/1\r\nalarm\r\n");
                Assert.Equal("> Selected: /site/1/energy_system/1", reader.ReadLine());
                Assert.StartsWith("> id  Alarm Name", reader.ReadLine());
                Assert.Equal("3   Mains Failure".PadRight(39) + "major  False", reader.ReadLine());

                writer.Write("show\r\n");
                Assert.StartsWith("> Unknown command: show", reader.ReadLine());
            }
        }

        static TcpClient Connect(int port)
        {
            for (int i = 0; ; i++)
            {
                try { return new TcpClient("127.0.0.1", port); }
                catch (SocketException) { if (i == 50) throw; Thread.Sleep(20); }
            }
        }

        // xunit runs a shadow copy of Minenor.exe: Mono looks for the CAN driver stand-in beside that copy
        static void CanDriverBesideMinenor()
        {
            Assembly minenor = typeof(CANDriver).Assembly;
            string from = Path.Combine(Path.GetDirectoryName(new Uri(minenor.CodeBase).LocalPath), "minenor_libscpp.dll");
            string to = Path.Combine(Path.GetDirectoryName(minenor.Location), "minenor_libscpp.dll");
            if (!File.Exists(to))
                File.Copy(from, to);
        }

        [Fact]
        public void CanDriverSendsThroughTheDeviceStandInWhichCountsTheFrame()
        {
            TestFolder.Enter();
            CanDriverBesideMinenor();
            bool emulator = MinenorStaticVars.mode_emulator;
            try
            {
                MinenorStaticVars.mode_emulator = false;
                MinenorMonitoringGlobals g = new MinenorMonitoringGlobals();
                g.site = (Site)FormatterServices.GetUninitializedObject(typeof(Site));   // only its CPU usage is written
                FieldInfo driverCount = typeof(CANDriver).GetField("SentCounter_driver", BindingFlags.NonPublic | BindingFlags.Instance);
                g.cANDriver.Init();
                g.cANDriver.ReadWriteCANMsgs();
                int before = (int)driverCount.GetValue(g.cANDriver);

                CANMsg msg = new CANMsg();
                msg.id = 0x601;
                msg.length = 8;
                msg.data = new byte[8];
                g.cANDriver.AddToPrioritySendMessageQueue(msg);
                g.cANDriver.ReadWriteCANMsgs();

                Assert.Equal(before + 1, (int)driverCount.GetValue(g.cANDriver));
                Assert.Equal(0, g.cANDriver.GetQueuedMsgToSendHPSize());
                Assert.Equal(0, g.cANDriver.GetQueuedMsgSize());
                Assert.False(g.cANDriver.CANBusProblem);
            }
            finally
            {
                MinenorStaticVars.mode_emulator = emulator;
            }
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
