/*
 * Boots and runs a monitoring application that supervises power equipment over CAN/CANopen and
 * exposes it through web, SNMP, Modbus TCP and, in emulator mode, Telnet. StartApplication runs a
 * fixed startup sequence: platform detection, licence and translation loading, Site construction,
 * CAN driver init, command-line parsing, and then the worker threads. The worker threads all share
 * one MinenorMonitoringGlobals instance: a CAN pump, a periodic refresh loop, a Modbus master poll
 * loop and a self-restarting Modbus slave listener. The refresh loop uses timers and clock-field
 * changes to run the alarm evaluation, data-record shifting, archiving and event posting. The two
 * TestEmulatedSite methods build a separate emulated instance with a reduced set of threads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using Minenor.LibEquipment;
using Minenor.LibCan;
using Minenor.LibCanOpen;
using Minenor.LibCE;
using Minenor.LibModbus;
using Minenor.LibRessources;
using Minenor.LibModbus.Device;
using System.Net;
using System.Net.Sockets;
using Minenor.LibModbusDevice;
using Minenor.LibTelnet;
using Minenor.Languages;
using Minenor.LibElements;
using Minenor.LibEmulation;

namespace Minenor
{
    /// <summary>
    /// Process-wide settings read by the rest of the program; StartApplication overwrites the
    /// platform and Ethernet chip values at startup, so other readers should run after that point.
    /// </summary>
    public static class MinenorStaticVars
    {
        /// <summary>
        /// Processor variants; StartApplication sets only PXA300 or PXA270, based on the Ethernet
        /// chip name prefix.
        /// </summary>
        public enum PXA
        {
            PXA255,
            PXA270,
            PXA300
        }

        /// <summary>
        /// Selects the emulator path in StartApplication and DoRefreshJob: when true, native DLL
        /// extraction and the BSP query are skipped, the console banner is printed, node emulation
        /// and Telnet start, and the Modbus slave starts regardless of licence.
        /// </summary>
        public static bool mode_emulator = false; // par défaut on n'est pas en émulation
        /// <summary>
        /// Built with the CultureInfo constructor rather than a cached read-only culture, so its
        /// NumberFormat stays writable and the static constructor can modify it.
        /// </summary>
        public static System.Globalization.CultureInfo theCultureInfo = new System.Globalization.CultureInfo("en-us");
        public static System.Globalization.NumberFormatInfo theNumberFormat = theCultureInfo.NumberFormat;
        /// <summary>
        /// Default only; StartApplication always assigns this from the Ethernet chip name before
        /// any worker thread starts.
        /// </summary>
        public static PXA thePXA = PXA.PXA300;
        /// <summary>
        /// Default only; StartApplication replaces it together with thePXA, keeping the two values
        /// paired.
        /// </summary>
        public static string EthChipName = "DM90001";

        public static string FlashPath = "\\FlashDisk";

        /// <summary>
        /// Runs once, before the first access to any static member, so every reader of
        /// theNumberFormat sees "." as the decimal separator.
        /// </summary>
        static MinenorStaticVars()
        {
            theNumberFormat.NumberDecimalSeparator = ".";
        }
    };


    /// <summary>
    /// Owns the worker threads and the shared globals object; every loop here reads and writes
    /// minenorMonitoringGlobals with no locking shown in this class.
    /// </summary>
    public class MinenorMonitoring
    {
        public Thread threadWebServer;
        public Thread threadRefresh;
        /// <summary>
        /// TickCount at the start of the most recent CAN pass; written only by
        /// DecodeNewCanMsgAndSendNewMsgOnce and read by GetTimeSinceLastMsgDecoding.
        /// </summary>
        private int tick_last_decoded_msg = 0;

        /// <summary>
        /// Single state container shared by all threads started from this instance; the test
        /// methods create their own MinenorMonitoring and so get a separate one.
        /// </summary>
        public MinenorMonitoringGlobals minenorMonitoringGlobals = new MinenorMonitoringGlobals();

        /// <summary>
        /// Startup order matters: the native DLL must be extracted before anything calls into it,
        /// the Site must exist before threads that read it start, the CAN driver is initialised
        /// before its pump thread, SNMP is initialised before the cold-start trap, and
        /// InitJobRefresh seeds the timestamps before the refresh thread reads them. An exception
        /// anywhere is printed by the outer catch and the remaining steps are skipped, while
        /// threads already started keep running.
        /// </summary>
        public void StartApplication(string[] args)
        {
            try
            {
                // we write the files that are in the RessourcesDLL folder on the ressource directory
                // we need to do this step before calling any other function because it the protocol dll that are unpacked
                if (!MinenorStaticVars.mode_emulator)
                    RessourceTools.ExtractResourceToFile("Minenor.LibRessources.minenor_libscpp.dll", "minenor_libscpp.dll", this.minenorMonitoringGlobals.debug);
                //get BSP version info
                int Platform, BuildMajorV, BuildMinorV;
                // Zero defaults matter: if the BSP query is skipped (emulator) or throws, Platform
                // stays 0 and the version string becomes "UNKNOWN".
                Platform = 0;
                BuildMajorV = 0;
                BuildMinorV = 0;
                if (!MinenorStaticVars.mode_emulator)
                {
                    
                    // The exception is swallowed so a missing or failing native call only degrades
                    // the version string instead of aborting startup.
                    try { CANDriver.OS_GetBSPVersionInfoWithKernel(ref Platform, ref BuildMajorV, ref BuildMinorV); }
                    catch (System.Exception) { }
                }
                // The version string is "major.minorLow", plus "B" and the high 16 bits when they
                // are non-zero. For example, BuildMajorV=5 and BuildMinorV=0x00020003 give
                // "5.3B2", and BuildMinorV=3 gives "5.3".
                string siw = "";
                if (Platform != 1)
                    siw = "UNKNOWN";
                else
                {
                    siw = siw + BuildMajorV.ToString() + ".";
                    siw = siw + (BuildMinorV & 0xFFFF).ToString();
                    if (((Int32)BuildMinorV >> 16) != 0)
                        siw = siw + "B" + (BuildMinorV >> 16).ToString();
                }
                minenorMonitoringGlobals.BspVersion = siw;


                //set the max offset memory size for an external program process
                WINCE_API.SetProgramMemory();
                // Called after SetProgramMemory and before anything else in the globals that may
                // depend on the flash path.
                minenorMonitoringGlobals.UpdateFlashPath();

                //if necessary, increment the time used because of a target bug
                //the target restart at 1st jan 2009, but the date is the date at which it was shutdown
                minenorMonitoringGlobals.time.CorrectRTCBugIfNecessary();

                // The chip name prefix alone decides both static values: an "AX" prefix selects
                // PXA300 with the AX-named chip, and anything else, including an empty name,
                // selects PXA270 with the other chip name.
                if (this.minenorMonitoringGlobals.netConnection.EthernetChip.StartsWith("AX"))
                {
                    MinenorStaticVars.thePXA = MinenorStaticVars.PXA.PXA300;
                    MinenorStaticVars.EthChipName = "AX887961";
                }
                else
                {
                    MinenorStaticVars.thePXA = MinenorStaticVars.PXA.PXA270;
                    MinenorStaticVars.EthChipName = "DM90001";
                }

                // Authentication and licence are loaded before the Site is built and before the
                // licence check that gates the Modbus slave thread further down.
                minenorMonitoringGlobals.authenticator.Init();
                minenorMonitoringGlobals.myLicense.UpdateLicence();

                // The dictionary is created empty and then filled, so translated strings are
                // available before Site construction and the web server start.
                CStr.CreateEmptyDico();  
                CStr.LoadDico();   // load translation files

                // The Site must exist before the CAN pump, refresh and Modbus threads start,
                // because their loops dereference minenorMonitoringGlobals.site.
                minenorMonitoringGlobals.site = new Site(minenorMonitoringGlobals, 1, false); // false = no modbus Slave

                //init CAN
                minenorMonitoringGlobals.cANDriver.Init();
                //create the new CAN messages treat thread
                Thread threadCanMsgs = new Thread(new ThreadStart(DecodeNewCanMsgAndSendNewMsg));
                // Above-normal priority keeps the CAN pump ahead of the web, SNMP and Modbus
                // threads, which run at normal or below-normal priority.
                threadCanMsgs.Priority = ThreadPriority.AboveNormal;
                threadCanMsgs.Start();

                // real and virtual devices processing tests  
                #region VIRTUAL DEVICES PROCESSING
                int DeviceChoosenNumber = 0;

                if (MinenorStaticVars.mode_emulator)
                {
                    Console.WriteLine("*** COMP@S : THE DALTALIA INNOVATIONS MONITORING SYSTEM ***\r\n\r\n");
                    Console.WriteLine("Comp@s Emulator is starting...");
                    Console.WriteLine("To stop the emulator, just close this console window");
                    Console.WriteLine("\r\n");
                }

                // Positional arguments: args[0] is the web port and args[1] the SNMP port, read
                // only when args[0] exists. args[2] is either "LIST", which prompts interactively,
                // or an emulated configuration index. A value that fails to parse leaves the
                // current port or index unchanged and logs the exception.
                if (args != null)
                {
                    if (args.Length > 0)
                    {
                        try
                        {
                            // uint.Parse rejects negative or non-numeric text, so those values
                            // fall into the catch and the previously set port stays in use.
                            uint port_web = uint.Parse(args[0]);
                            minenorMonitoringGlobals.webserver.port = (int)port_web;
                        }
                        catch (System.Exception e)
                        {
                            minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                            Console.WriteLine("Wrong Argument, Web Server starting on port 80");
                        }
                        if (args.Length > 1)
                        {
                            try
                            {
                                uint port_snmp = uint.Parse(args[1]);
                                minenorMonitoringGlobals.snmp.AgentPort = (int)port_snmp;
                            }
                            catch (System.Exception e)
                            {
                                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                                Console.WriteLine("Wrong Argument, SNMP Agent starting on port 161");
                            }
                        }
                    }
                    // Tested independently of the args[0] block; with fewer than three arguments
                    // DeviceChoosenNumber stays 0, which is the configuration used by InitLight.
                    if (args.Length > 2)
                    {
                        // The prompt lists SiteHarware.ListOfConfigurations with their indexes, so
                        // the number typed is an index into that list; invalid input leaves index
                        // 0.
                        if (args[2] == "LIST")
                        {
                            Console.WriteLine("List of available system emualor :");
                            for (int i = 0; i < SiteHarware.ListOfConfigurations.Count; i++)
                                Console.WriteLine(i + " - " + SiteHarware.ListOfConfigurations[i]);
                            Console.WriteLine("\r\n");
                            Console.WriteLine("Please enter your choice : ");
                            string ch = Console.ReadLine();
                            try
                            {
                                DeviceChoosenNumber = (int)uint.Parse(ch);
                            }
                            catch (System.Exception e)
                            {
                                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                                Console.WriteLine("Wrong Argument, Invalid System Number - starting default system");
                            }
                        }
                        else
                        {
                            try
                            {
                                DeviceChoosenNumber = (int)uint.Parse(args[2]);
                            }
                            catch (System.Exception e)
                            {
                                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                                Console.WriteLine("Wrong Argument, Invalid System Number");
                            }
                        }
                    }
                }

                // The chosen index is used only here, so outside emulator mode args[2] is parsed
                // but has no effect.
                if (MinenorStaticVars.mode_emulator)
                    minenorMonitoringGlobals.emulationOfNodes.InitLight((uint)DeviceChoosenNumber);
                #endregion

                if (MinenorStaticVars.mode_emulator)
                {
                    Console.WriteLine("\r\n");
                    Console.WriteLine("\r\n");
                    Console.WriteLine("TESTING WEB INTERFACE");
                    // Port 80 is omitted from the printed URL because it is the HTTP default; any
                    // other port is appended after a colon.
                    if (minenorMonitoringGlobals.webserver.port == 80)
                        Console.WriteLine("* Url: http://127.0.0.1");
                    else
                        Console.WriteLine("* Url http://127.0.0.1:" + minenorMonitoringGlobals.webserver.port.ToString());
                    Console.WriteLine("* Default login:     admin");
                    Console.WriteLine("* Default password:  minenor");
                    Console.WriteLine("\r\n");

                    Console.WriteLine("TESTING SNMP agent");
                    Console.WriteLine("* Address: 127.0.0.1  (port is " + minenorMonitoringGlobals.snmp.AgentPort.ToString() + ")");
                    Console.WriteLine("* Read Community  :  admin:minenor");
                    Console.WriteLine("* Write Community :  admin:minenor");
                    Console.WriteLine("\r\n");

                    Console.WriteLine("THIS EMULATOR IS THE PROPERTY OF DALTALIA INNOVATIONS");
                    Console.WriteLine("PLEASE DO NOT DISTRIBUTE IT WITHOUT AUTORIZATION");
                }
                //start the threads for test
                threadWebServer = new Thread(new ThreadStart(minenorMonitoringGlobals.webserver.Activate));
                // Below-normal priority lets the CAN pump and the refresh loop preempt web request
                // handling.
                threadWebServer.Priority = ThreadPriority.BelowNormal;
                threadWebServer.Start();

#region SNMP_Init
                // SNMP init failures are logged but do not stop startup, so the web, Modbus and
                // refresh threads still start without a working agent.
                try
                {
                minenorMonitoringGlobals.snmp.Init();
                }
                catch(System.Exception e)
                {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                }
#endregion SNMP_Init

                // Telnet is started only in emulator mode, on its own thread.
                if (MinenorStaticVars.mode_emulator)
                {
                    ServerTelnetD mytelnetd = new ServerTelnetD(minenorMonitoringGlobals);
                    Thread threadTelnet = new Thread(new ThreadStart(mytelnetd.InitServer));
                    threadTelnet.Priority = ThreadPriority.Normal;
                    threadTelnet.Start();
                }

                Thread threadSlaveModbus = new Thread(new ThreadStart(ModbusLoop_Slave));
                threadSlaveModbus.Priority = ThreadPriority.BelowNormal;
                // The thread object is always created but started only with the Modbus licence
                // option or in emulator mode; otherwise nothing listens for Modbus TCP requests.
                if (minenorMonitoringGlobals.myLicense.HasOption(SomeEnum.LicOptions.Modbus) || MinenorStaticVars.mode_emulator)       // LICENCE CONTROL
                    threadSlaveModbus.Start();

                // The master poll thread starts unconditionally; it does nothing while no PM9C
                // devices are configured.
                Thread threadMastermodbus = new Thread(new ThreadStart(ModbusLoop_Master));
                threadMastermodbus.Priority = ThreadPriority.BelowNormal;
                threadMastermodbus.Start();

                // Sent after snmp.Init so the agent is set up; if Init threw above, this call
                // still runs.
                minenorMonitoringGlobals.snmp.SendTrapColdStart();

                // Must precede the refresh thread start: it seeds the Records_LastShift timestamps
                // and Tick_START_MAX that DoRefreshJob compares against on its first pass.
                InitJobRefresh();

                threadRefresh = new Thread(new ThreadStart(ThreadRefresh));
                threadRefresh.Priority = ThreadPriority.Normal;
                threadRefresh.Start();

                // Inventory starts last, after the CAN pump and refresh loop are running, so
                // discovery traffic is handled and IsDiscoveringDevices checks in DoRefreshJob
                // apply from the start.
                minenorMonitoringGlobals.cANOpen.LLSMaster.StartInventory();  
            }
            catch(Exception e)
            {
                // Only reached for exceptions not caught by the inner try blocks; the message goes
                // to the console, not to the debug exception list.
                System.Console.WriteLine(e);
            }
        }

        /// <summary>
        /// One CAN pass: it exchanges pending frames with the driver and then drains the whole
        /// receive queue, routing each frame to the bootloader or the CANopen decoder. It is called
        /// from the pump loop and repeatedly during the NMT flush.
        /// </summary>
        public void DecodeNewCanMsgAndSendNewMsgOnce()
        {
            try
            {
                // Stamped at the start of the pass, so GetTimeSinceLastMsgDecoding measures time
                // since the last pass began, whether or not any frame arrived.
                tick_last_decoded_msg = Environment.TickCount;

                // Driver read/write comes first so frames received in this call are already queued
                // for the drain loop below.
                minenorMonitoringGlobals.cANDriver.ReadWriteCANMsgs();
                while (minenorMonitoringGlobals.cANDriver.GetQueuedMsgSize() > 0)        //check if there is any new msg to decode
                {
                    // Per-frame try: a frame that throws is logged and dropped, and the loop
                    // continues with the rest of the queue.
                    try
                    {
                        CANMsg theCanMsg = minenorMonitoringGlobals.cANDriver.GetQueuedMsg();
                        // Exactly these two identifiers go to the bootloader handler; every other
                        // frame, whatever its identifier, is passed to the CANopen decoder.
                        if ((theCanMsg.id == 0x6FB) || (theCanMsg.id == 0x6FE))       //bootloader msg (must no be decoded as canopen)
                            minenorMonitoringGlobals.bootloader.ProcessMessage(theCanMsg);
                        else  //it is a CANOpen msg
                            minenorMonitoringGlobals.cANOpen.DecodeCANOpenMsg(theCanMsg);
                    }
                    catch (Exception e)
                    {
                    minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                    }
                    
                }
            }
            catch (Exception e)
            {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
            }
        }


        /// <summary>
        /// Elapsed milliseconds since the last CAN pass started. The int subtraction stays correct
        /// across TickCount wrap-around because unchecked overflow wraps the difference back to the
        /// true elapsed value.
        /// </summary>
        public int GetTimeSinceLastMsgDecoding()
        {
            return (Environment.TickCount - tick_last_decoded_msg);
        }


        /// <summary>
        /// The CAN pump thread body; it never returns. Each iteration runs one pass and sleeps 10
        /// ms. When a pass was quick (under 2 ms), it also lets the LLS master check its timeout
        /// and then flushes the high-priority send queue.
        /// </summary>
        public void DecodeNewCanMsgAndSendNewMsg()
        {
            //SEND AND RECEIVE MSGS 
            int compteurSameSlot = 0;
            // Counts iterations whose pass took 2 ms or more; compteurSameSlot counts the quicker
            // ones.
            int compteurNewSlot = 0;

            while (true)
            {
                // The start tick taken here measures only the pass duration, not the 10 ms sleep.
                int time_start = Environment.TickCount;
                DecodeNewCanMsgAndSendNewMsgOnce();

                // These two delays are read on every iteration, from the driver and from
                // GetTimeSinceLastMsgDecoding.
                int delay_since_last_read = minenorMonitoringGlobals.cANDriver.GetTimeSinceLastCANMsgsRead();
                int delay_since_last_write = GetTimeSinceLastMsgDecoding();

                // The timeout check runs only after a fast pass. For example, a pass that took 0
                // or 1 ms goes in here, while a pass that took 5 ms skips the check until a later
                // quick iteration.
                if ((Environment.TickCount - time_start) < 2)
                {
                    // On timeout the master has queued NMT frames. The extra pass starts
                    // transmitting them, and the loop below keeps passing every 1 ms until the
                    // high-priority send queue is empty, so they leave without waiting for the 10
                    // ms cycle.
                    if (minenorMonitoringGlobals.cANOpen.LLSMaster.CheckTimeOut() == true) //a timeout has occurred, the Master want to send NMT
                    {
                        DecodeNewCanMsgAndSendNewMsgOnce();
                        // If the queue never empties, this inner loop keeps the thread here and
                        // normal 10 ms cycling does not resume until it does.
                        while (minenorMonitoringGlobals.cANDriver.GetQueuedMsgToSendHPSize() > 0)
                        {
                            Thread.Sleep(1);
                            DecodeNewCanMsgAndSendNewMsgOnce();
                        }
                    }
                    compteurSameSlot++;
                }
                else
                    compteurNewSlot++;

                // The sleep paces the loop to about one pass per 10 ms plus the pass time, which
                // bounds CAN latency and CPU use.
                Thread.Sleep(10);
            }

        }//end of DecodeNewCanMsgAndSendNewMsg

        /// <summary>
        /// One pass of the periodic work, called every 20 ms by ThreadRefresh. Sections gated by
        /// waitTicks timers cover the CANopen refresh, node management, slow refresh and event
        /// posting. Data-record shifts are driven by wall-clock changes. Each section stores its
        /// duration and the running maximum; the maxima are cleared every Tick_Delay_MAX
        /// milliseconds.
        /// </summary>
        public void DoRefreshJob()
        {
            //reset max values at fixed period
            if ((Environment.TickCount - minenorMonitoringGlobals.Tick_START_MAX) > minenorMonitoringGlobals.Tick_Delay_MAX)
            {
                // The window restarts before the maxima are cleared, so each maximum covers one
                // Tick_Delay_MAX window and reflects recent peaks rather than peaks since boot.
                minenorMonitoringGlobals.Tick_START_MAX = Environment.TickCount;

                minenorMonitoringGlobals.Tick_LoopThreadRedresh_max = 0;
                minenorMonitoringGlobals.Tick_AskCANOpenRefresh_MAX = 0;
                minenorMonitoringGlobals.Tick_CheckNodes_MAX = 0;
                minenorMonitoringGlobals.Tick_SlowRefresh_MAX = 0;
                minenorMonitoringGlobals.Tick_Records_LastShiftSeconds_MAX = 0;
                minenorMonitoringGlobals.Tick_Records_LastShiftMinutes_MAX = 0;
                minenorMonitoringGlobals.Tick_Records_LastShiftHours_MAX = 0;
                minenorMonitoringGlobals.Tick_Records_LastShiftDays_MAX = 0;
                minenorMonitoringGlobals.Tick_SendPostEvents_MAX = 0;
            }


            // Time between consecutive DoRefreshJob calls, which includes the previous job and the
            // 20 ms sleep. On the first call it is measured from whatever
            // Tick_LoopThreadRedresh_start held before.
            minenorMonitoringGlobals.Tick_LoopThreadRedresh = Environment.TickCount - minenorMonitoringGlobals.Tick_LoopThreadRedresh_start;
            minenorMonitoringGlobals.Tick_LoopThreadRedresh_start = Environment.TickCount;
            if (minenorMonitoringGlobals.Tick_LoopThreadRedresh > minenorMonitoringGlobals.Tick_LoopThreadRedresh_max)
                minenorMonitoringGlobals.Tick_LoopThreadRedresh_max = minenorMonitoringGlobals.Tick_LoopThreadRedresh;

            try
            {
                #region tick_AskCANOPenRefresh
                // Every timed section resets its timer at the start of its work, so the period
                // runs from start to start and the work duration does not stretch it.
                if (minenorMonitoringGlobals.waitTicks.Wait_AskCANOpenRefresh.TimeIsUp) // Basical Refresh
                {
                    minenorMonitoringGlobals.Tick_temp = Environment.TickCount;
                    minenorMonitoringGlobals.site.SetLedAndStatus();   //first, in order to avoid flash :set a green led (dots are manage here)
                    // Tick_temp is one shared scratch field, so each section reads it back before
                    // the next section overwrites it.
                    minenorMonitoringGlobals.waitTicks.Reset_AskCanOpenRefresh();

                    // Skipped while discovery runs, but the timer has already been reset, so the
                    // next attempt waits a full period.
                    if (minenorMonitoringGlobals.cANOpen.LLSMaster.IsDiscoveringDevices() == false) //We doesn't refresh the elemnts during the network discovery in order to avoid file on the CAN
                        minenorMonitoringGlobals.cANOpen.AskNecessaryRefreshs();

                    if (MinenorStaticVars.mode_emulator)
                        minenorMonitoringGlobals.emulationOfNodes.CheckIfNewState();  //will change the state of emulated objects (rectifiers ...)

                    minenorMonitoringGlobals.Tick_AskCANOpenRefresh = Environment.TickCount - minenorMonitoringGlobals.Tick_temp;
                    if (minenorMonitoringGlobals.Tick_AskCANOpenRefresh > minenorMonitoringGlobals.Tick_AskCANOpenRefresh_MAX)
                        minenorMonitoringGlobals.Tick_AskCANOpenRefresh_MAX = minenorMonitoringGlobals.Tick_AskCANOpenRefresh;
                }
                #endregion tick_AskCANOPenRefresh

                #region tick_CheckNodes
                // Node management runs on its own timer, independently of discovery state.
                if (minenorMonitoringGlobals.waitTicks.Wait_CheckNodes.TimeIsUp)
                {
                    minenorMonitoringGlobals.Tick_temp = Environment.TickCount;
                    minenorMonitoringGlobals.waitTicks.Reset_CheckNodes();
                    minenorMonitoringGlobals.cANOpen.ManageNodes();
                    minenorMonitoringGlobals.Tick_CheckNodes = Environment.TickCount - minenorMonitoringGlobals.Tick_temp;
                    if (minenorMonitoringGlobals.Tick_CheckNodes > minenorMonitoringGlobals.Tick_CheckNodes_MAX)
                        minenorMonitoringGlobals.Tick_CheckNodes_MAX = minenorMonitoringGlobals.Tick_CheckNodes;
                }
                #endregion tick_CheckNodes

                #region tick_SlowRefresh
                if (minenorMonitoringGlobals.waitTicks.Wait_SlowRefresh.TimeIsUp)
                {
                    // Runs before Tick_temp is captured, so its time is not included in
                    // Tick_SlowRefresh.
                    minenorMonitoringGlobals.cANOpen.LLSMaster.CheckDicoCanOpenNodeToAssign(); //update list of unregistred node that must be allocated with @canopen

                    minenorMonitoringGlobals.Tick_temp = Environment.TickCount;
                    minenorMonitoringGlobals.waitTicks.Reset_SlowRefresh();

                    if (MinenorStaticVars.mode_emulator)
                        minenorMonitoringGlobals.emulationOfNodes.SimulateHeartbeat();

                    // Standard DC systems are refreshed even during discovery; only the CORDEX
                    // block below is skipped then. Rectifiers are refreshed before their parent
                    // system so the system works from current rectifier values.
                    foreach (DC_System syst in minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems.Values)
                    {
                        foreach (Rectifier rect in syst.DicoOfRectifiers.Values)
                        { rect.RefreshSlow(); rect.UpdateAlarmTableAndStatus(); }
                        DC_System dSys = (DC_System)syst;
                        dSys.RefreshSlow();
                        // System-level alarm evaluation waits until uptime exceeds 5 seconds,
                        // while RefreshSlow runs from the first pass; this same gate applies to
                        // sensors, the energy system and the site below.
                        if (minenorMonitoringGlobals.time.GetUptime().TotalSeconds > 5.0)
                            dSys.UpdateAlarmTableAndStatus();
                    }

                    // The CORDEX systems are skipped entirely during discovery, including their
                    // rectifiers.
                    if (minenorMonitoringGlobals.cANOpen.LLSMaster.IsDiscoveringDevices() == false) //We doesn't refresh the elemnts during the network discovery in order to avoid file on the CAN
                    { 
                        #region CORDEX
                        foreach (DC_System_Cordex syst in minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystemsCordex.Values)
                        {
                            foreach (Rectifier_Alpha rect in syst.DicoOfRectifiersAlpha.Values)
                            { rect.RefreshSlow(); rect.UpdateAlarmTableAndStatus(); }
                            DC_System_Cordex dSys = (DC_System_Cordex)syst;
                            dSys.RefreshSlow();
                            if (minenorMonitoringGlobals.time.GetUptime().TotalSeconds > 5.0)
                                dSys.UpdateAlarmTableAndStatus();
                        }
                        #endregion CORDEX
                    }

                    //Sensors Delegate states   
                    foreach (SensorsAndActuators mysensor in minenorMonitoringGlobals.site.dicoOfSensorsAndActuators.Values)
                    {
                        // Each sensor refreshes before its alarm evaluation, and all sensors are
                        // updated before the energy system and site, which come last in bottom-up
                        // order.
                        mysensor.RefreshSlow();
                        if (minenorMonitoringGlobals.time.GetUptime().TotalSeconds > 5.0)
                            mysensor.UpdateAlarmTableAndStatus();
                    }

                    //modbus stuff
                    if (minenorMonitoringGlobals.site.EnergySystem1.myInverterSystem != null)
                        minenorMonitoringGlobals.site.EnergySystem1.myInverterSystem.RefreshSlow();


                    //slow refresh energy system
                    minenorMonitoringGlobals.site.EnergySystem1.RefreshSlow();
                    if (minenorMonitoringGlobals.time.GetUptime().TotalSeconds > 5.0)
                        minenorMonitoringGlobals.site.EnergySystem1.UpdateAlarmTableAndStatus();

                    //slow refresh site
                    minenorMonitoringGlobals.site.RefreshSlow();
                    if (minenorMonitoringGlobals.time.GetUptime().TotalSeconds > 5.0)
                        minenorMonitoringGlobals.site.UpdateAlarmTableAndStatus();


                    // The flag is consumed here: one rebuild of defaults per slow-refresh pass,
                    // then cleared, however many times it was set in between.
                    if (minenorMonitoringGlobals.StructureNeedRefresh == true)
                    {
                        minenorMonitoringGlobals.site.RefreshSubElements_Default(true); //(default values only)
                        minenorMonitoringGlobals.StructureNeedRefresh = false;
                    }

                    // Any number of SNMP authentication failures since the last slow refresh
                    // produce a single trap, because the flag is cleared right after sending.
                    if (minenorMonitoringGlobals.snmp.AuthenticationFailure == true)
                    {
                        minenorMonitoringGlobals.snmp.SendTrapAuthenticationfailure();
                        minenorMonitoringGlobals.snmp.AuthenticationFailure = false;
                    }

                    // Measured from the Tick_temp taken after the node-assignment check, so that
                    // check is excluded.
                    minenorMonitoringGlobals.Tick_SlowRefresh = Environment.TickCount - minenorMonitoringGlobals.Tick_temp;
                    if (minenorMonitoringGlobals.Tick_SlowRefresh > minenorMonitoringGlobals.Tick_SlowRefresh_MAX)
                        minenorMonitoringGlobals.Tick_SlowRefresh_MAX = minenorMonitoringGlobals.Tick_SlowRefresh;
                }
                #endregion tick_SlowRefresh

                #region ARCHIVE AND DATARECORD AUTODUMP
                // Seconds shifting uses elapsed wall time of at least 1 s, not a change of the
                // Second field. Because InitJobRefresh sets the stamp 10 s into the future, the
                // first shift comes about 11 s after start.
                if ((DateTime.Now - minenorMonitoringGlobals.Records_LastShiftSeconds).TotalSeconds >= 1.0)
                {
                    minenorMonitoringGlobals.Tick_temp = Environment.TickCount;
                    minenorMonitoringGlobals.Records_LastShiftSeconds = DateTime.Now;
                    foreach (ElementDataRecord mydata in minenorMonitoringGlobals.elementDataRecords)
                        mydata.ShiftSeconds();
                    minenorMonitoringGlobals.Tick_Records_LastShiftSeconds = Environment.TickCount - minenorMonitoringGlobals.Tick_temp;
                    if (minenorMonitoringGlobals.Tick_Records_LastShiftSeconds > minenorMonitoringGlobals.Tick_Records_LastShiftSeconds_MAX)
                        minenorMonitoringGlobals.Tick_Records_LastShiftSeconds_MAX = minenorMonitoringGlobals.Tick_Records_LastShiftSeconds;
                }
                // Minute, hour and day shifts fire when that field of the current time differs
                // from the stored stamp. For example, starting at hh:00:30 stores hh:00:40, so the
                // first minute shift happens at hh:01:00; starting at hh:00:55 stores hh:01:05, so
                // the shift fires on the first pass.
                if ((System.DateTime.Now.Minute != minenorMonitoringGlobals.Records_LastShiftMinutes.Minute))
                {
                    minenorMonitoringGlobals.Tick_temp = Environment.TickCount;
                    minenorMonitoringGlobals.Records_LastShiftMinutes = System.DateTime.Now;
                    foreach (ElementDataRecord mydata in minenorMonitoringGlobals.elementDataRecords)
                        mydata.ShiftMinutes(minenorMonitoringGlobals.Records_LastShiftMinutes);
                    minenorMonitoringGlobals.Tick_Records_LastShiftMinutes = Environment.TickCount - minenorMonitoringGlobals.Tick_temp;
                    if (minenorMonitoringGlobals.Tick_Records_LastShiftMinutes > minenorMonitoringGlobals.Tick_Records_LastShiftMinutes_MAX)
                        minenorMonitoringGlobals.Tick_Records_LastShiftMinutes_MAX = minenorMonitoringGlobals.Tick_Records_LastShiftMinutes;
                }

                // Each hour change shifts all records and then advances the auto-archive counter.
                if ((System.DateTime.Now.Hour != minenorMonitoringGlobals.Records_LastShiftHours.Hour))
                {
                    minenorMonitoringGlobals.Tick_temp = Environment.TickCount;
                    minenorMonitoringGlobals.Records_LastShiftHours = System.DateTime.Now;
                    foreach (ElementDataRecord mydata in minenorMonitoringGlobals.elementDataRecords)
                        mydata.ShiftHours(minenorMonitoringGlobals.Records_LastShiftHours);
                    minenorMonitoringGlobals.Tick_Records_LastShiftHours = Environment.TickCount - minenorMonitoringGlobals.Tick_temp;
                    if (minenorMonitoringGlobals.Tick_Records_LastShiftHours > minenorMonitoringGlobals.Tick_Records_LastShiftHours_MAX)
                        minenorMonitoringGlobals.Tick_Records_LastShiftHours_MAX = minenorMonitoringGlobals.Tick_Records_LastShiftHours;

                    //Archive auto one time every X hours
                    minenorMonitoringGlobals.AutoArchivePeriodInHourCounter++;
                    // A period of 0 or less disables auto-archiving. With a period of 6,
                    // ArchiveRecords is first called on the sixth hour change counted here.
                    if ((minenorMonitoringGlobals.AutoArchivePeriodInHour > 0) && (minenorMonitoringGlobals.AutoArchivePeriodInHourCounter >= minenorMonitoringGlobals.AutoArchivePeriodInHour))
                        minenorMonitoringGlobals.xMLGenerator.ArchiveRecords();
                }
                // On a day change the records are shifted and then saved; a failed save is logged
                // and does not stop the event-posting section below.
                if ((System.DateTime.Now.Day != minenorMonitoringGlobals.Records_LastShiftDays.Day))
                {
                    minenorMonitoringGlobals.Tick_temp = Environment.TickCount;
                    minenorMonitoringGlobals.Records_LastShiftDays = System.DateTime.Now;
                    foreach (ElementDataRecord mydata in minenorMonitoringGlobals.elementDataRecords)
                        mydata.ShiftDays(minenorMonitoringGlobals.Records_LastShiftDays);
                    minenorMonitoringGlobals.Tick_Records_LastShiftDays = Environment.TickCount - minenorMonitoringGlobals.Tick_temp;
                    if (minenorMonitoringGlobals.Tick_Records_LastShiftDays > minenorMonitoringGlobals.Tick_Records_LastShiftDays_MAX)
                        minenorMonitoringGlobals.Tick_Records_LastShiftDays_MAX = minenorMonitoringGlobals.Tick_Records_LastShiftDays;
                    try
                    {
                        minenorMonitoringGlobals.xMLGenerator.SaveRecords("", true); // automatic save
                                          //  can cause an exception if the thread is in the middle of reading the file doc
                    }
                    catch (System.Exception e)
                    {
                        minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                    }
                }
                #endregion ARCHIVE AND DATARECORD AUTODUMP

                #region tick_SendPostEvents
                // Events are posted, in order, for the site, the standard DC systems, the sensors
                // and, when present, the remote power feeding system with its up-converter systems
                // and remote sites.
                if (minenorMonitoringGlobals.waitTicks.Wait_SendPostEvents.TimeIsUp)
                {
                    minenorMonitoringGlobals.Tick_temp = Environment.TickCount;
                    minenorMonitoringGlobals.waitTicks.Reset_SendPostEvents();
                    minenorMonitoringGlobals.site.PostNewEvents();
                    foreach (Minenor.LibEquipment.DC_System syst in minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems.Values)
                        syst.PostNewEvents();
                    foreach (Minenor.LibEquipment.SensorsAndActuators mysensor in minenorMonitoringGlobals.site.dicoOfSensorsAndActuators.Values)
                        mysensor.PostNewEvents();

                    //post new events for the inverter system and remote power feeding system
                    if (minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem != null)
                    {
                        // The null check covers the whole remote power feeding group, so its
                        // sub-dictionaries are read only when the system exists.
                        minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.PostNewEvents();
                        foreach (Up_Converter_System up in minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem.Values)
                            up.PostNewEvents();
                        foreach (Remote_Site rem in minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoRemoteSite.Values)
                            rem.PostNewEvents();
                    }
                    minenorMonitoringGlobals.Tick_SendPostEvents = Environment.TickCount - minenorMonitoringGlobals.Tick_temp;
                    if (minenorMonitoringGlobals.Tick_SendPostEvents > minenorMonitoringGlobals.Tick_SendPostEvents_MAX)
                        minenorMonitoringGlobals.Tick_SendPostEvents_MAX = minenorMonitoringGlobals.Tick_SendPostEvents;
                } //tick_SendPostEvents
                #endregion tick_SendPostEvents
            }
            catch (Exception e)
            {
                // An exception in any section ends this pass and skips later sections until the
                // next call 20 ms later. Timers already reset in earlier sections stay reset.
                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
            }
        }

        /// <summary>
        /// Seeds the state DoRefreshJob depends on and logs a cold-start event; it must run before
        /// the refresh thread starts.
        /// </summary>
        public void InitJobRefresh()
        {
            minenorMonitoringGlobals.site.AddEvent(new ElementEvent(minenorMonitoringGlobals.site.GetUniqueEventID(), "Comp@s Monitoring Started", SomeEnum.severity_type.major, SomeEnum.EventType.cold_start));
            // The four stamps are set 10 s ahead. The seconds shift is therefore held off for
            // about 11 s, while the minute, hour and day shifts wait for the next change of their
            // field relative to that future time.
            minenorMonitoringGlobals.Records_LastShiftSeconds = System.DateTime.Now.AddSeconds(10);
            minenorMonitoringGlobals.Records_LastShiftMinutes = System.DateTime.Now.AddSeconds(10);
            minenorMonitoringGlobals.Records_LastShiftHours = System.DateTime.Now.AddSeconds(10);
            minenorMonitoringGlobals.Records_LastShiftDays = System.DateTime.Now.AddSeconds(10);
            // Starts the first window of the duration maxima that DoRefreshJob clears each
            // Tick_Delay_MAX.
            minenorMonitoringGlobals.Tick_START_MAX = Environment.TickCount;
        }

        /// <summary>
        /// Never returns. The effective period is the job duration plus 20 ms, so waitTicks periods
        /// shorter than this only take effect at that granularity.
        /// </summary>
        public void ThreadRefresh()
        {
            while (true)
            {
                DoRefreshJob();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs the Modbus TCP slave. If creation or Listen throws, it stops the listener, logs,
        /// waits 1 s and starts a fresh thread running this same method. The failed thread then
        /// ends, so at most one listener thread is active at a time.
        /// </summary>
        public void ModbusLoop_Slave()
        {
            try
            {
                // Fixed unit identifier and port: the slave answers as unit 1 on TCP port 502 on
                // every local interface.
                byte nslave = 1;
                int port = 502;

                // Stored in the field so the catch block can stop the listener that was created in
                // the try.
                tcpListener_MODBUS_SLAVE = new TcpListener(IPAddress.Any, port);
                minenorMonitoringGlobals.theModbusSlave = new ModbusTcpSlave(minenorMonitoringGlobals, nslave, tcpListener_MODBUS_SLAVE);
                // Listen is expected to block for the slave's lifetime; if it returns without
                // throwing, this thread ends and no restart happens.
                minenorMonitoringGlobals.theModbusSlave.Listen();
            }
            catch (System.Exception e)
            {

                //stop and close the tcpListener
                try { tcpListener_MODBUS_SLAVE.Stop(); }
                catch (System.Exception) { minenorMonitoringGlobals.debug.AddToList_Exceptions("Modbus Slave - Exception in stopping tcpListener"); }

                //restart the thread
                minenorMonitoringGlobals.debug.AddToList_Exceptions("Modbus Slave - Restarting Thread/tcplister");
                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                // The 1 s pause keeps a repeating failure, such as the port still being bound,
                // from restarting continuously.
                Thread.Sleep(1000);
                Thread threadSlaveModbus = new Thread(new ThreadStart(ModbusLoop_Slave));
                threadSlaveModbus.Priority = ThreadPriority.BelowNormal;
                threadSlaveModbus.Start();

            }
        }




        /// <summary>
        /// Listener of the current slave thread; each restart overwrites it with a new instance.
        /// </summary>
        TcpListener tcpListener_MODBUS_SLAVE;


        /// <summary>
        /// Polls every configured PM9C power meter every 5 seconds. An exception from one device is
        /// logged and skips the remaining devices for that round only; the next round starts with
        /// all devices again.
        /// </summary>
        public void ModbusLoop_Master()
        {
            while (true)
            {
                #region MODBUS PM9C
                try
                {
                    if (minenorMonitoringGlobals.site.EnergySystem1.dicoModbusPM9C.Count > 0)
                    {
                        foreach (ModbusDevice_PM9C pm in minenorMonitoringGlobals.site.EnergySystem1.dicoModbusPM9C.Values)
                            pm.RefreshData();
                    }
                }
                catch (System.Exception e)
                { minenorMonitoringGlobals.debug.AddToList_Exceptions(e); }

                // The sleep is outside the try, so the 5 s pacing holds even after a failed round.
                Thread.Sleep(5000);
                #endregion MODBUS PM9C
            }
        }




        /// <summary>
        /// Builds a second, independent emulated instance with its own globals, CAN pump, web
        /// server (started through Activate2) and refresh loop. It does not start SNMP, Modbus or
        /// Telnet, and it does not touch this instance's threads. The SNMP port is only stored.
        /// </summary>
        public void TestEmulatedSite(int web_port)
        {
            // Working through the new instance keeps its threads and state separate from whatever
            // this object is running.
            MinenorMonitoring thecompassMonitoring = new MinenorMonitoring();

            thecompassMonitoring.minenorMonitoringGlobals.authenticator.Init();
            thecompassMonitoring.minenorMonitoringGlobals.myLicense.UpdateLicence();

            CStr.CreateEmptyDico();  // ON crée le dictionnaire vide
            CStr.LoadDico();   // on charge la traduction 

            thecompassMonitoring.minenorMonitoringGlobals.site = new Site(thecompassMonitoring.minenorMonitoringGlobals, 1, false); // false = no modbus Slave

            //create the new CAN messages treat thread
            Thread threadCanMsgs = new Thread(new ThreadStart(thecompassMonitoring.DecodeNewCanMsgAndSendNewMsg));
            threadCanMsgs.Priority = ThreadPriority.AboveNormal;
            threadCanMsgs.Start();
            // Emulated configuration 0 is loaded after the CAN pump has started.
            thecompassMonitoring.minenorMonitoringGlobals.emulationOfNodes.InitLight((uint)0);
            thecompassMonitoring.minenorMonitoringGlobals.webserver.port = web_port;
            thecompassMonitoring.minenorMonitoringGlobals.snmp.AgentPort = 161;

            //start the threads for test
            Thread threadWebServer = new Thread(new ThreadStart(thecompassMonitoring.minenorMonitoringGlobals.webserver.Activate2));
            // Below-normal priority, the same as the web server in StartApplication.
            threadWebServer.Priority = ThreadPriority.BelowNormal;
            threadWebServer.Start();

            
            thecompassMonitoring.InitJobRefresh();

            Thread myThreadRefresh = new Thread(new ThreadStart(thecompassMonitoring.ThreadRefresh));
            myThreadRefresh.Priority = ThreadPriority.Normal;
            myThreadRefresh.Start();
        }


        /// <summary>
        /// Like TestEmulatedSite, but it starts no CAN pump thread. Instead, it inserts the
        /// emulated nodes directly into the CANopen node dictionaries, so the web server and
        /// refresh loop see them without any discovery traffic.
        /// </summary>
        public void TestEmulatedSiteV2(int web_port)
        {
            MinenorMonitoring thecompassMonitoring = new MinenorMonitoring();

            thecompassMonitoring.minenorMonitoringGlobals.authenticator.Init();
            thecompassMonitoring.minenorMonitoringGlobals.myLicense.UpdateLicence();

            CStr.CreateEmptyDico();  // ON crée le dictionnaire vide
            CStr.LoadDico();   // on charge la traduction 

            thecompassMonitoring.minenorMonitoringGlobals.site = new Site(thecompassMonitoring.minenorMonitoringGlobals, 1, false); // false = no modbus Slave

            thecompassMonitoring.minenorMonitoringGlobals.emulationOfNodes.InitLight((uint)0);

			// Node 101 is registered as the monitoring MCU node and nodes 1 to 4 as rectifiers.
			// Each node also goes into DicoCanOpenNode under the same key, keeping the general
			// node table in step with the type-specific tables.
			thecompassMonitoring.minenorMonitoringGlobals.cANOpen.DicoNodeMCU.Add((uint)101, thecompassMonitoring.minenorMonitoringGlobals.emulationOfNodes.Monitoring1.myNode);
            thecompassMonitoring.minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.Add((uint)101, thecompassMonitoring.minenorMonitoringGlobals.emulationOfNodes.Monitoring1.myNode);
            thecompassMonitoring.minenorMonitoringGlobals.cANOpen.DicoNodeRectifiers.Add((uint)1, thecompassMonitoring.minenorMonitoringGlobals.emulationOfNodes.Rect850W_1.myNode);
            thecompassMonitoring.minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.Add((uint)1, thecompassMonitoring.minenorMonitoringGlobals.emulationOfNodes.Rect850W_1.myNode);
            thecompassMonitoring.minenorMonitoringGlobals.cANOpen.DicoNodeRectifiers.Add((uint)2, thecompassMonitoring.minenorMonitoringGlobals.emulationOfNodes.Rect850W_2.myNode);
            thecompassMonitoring.minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.Add((uint)2, thecompassMonitoring.minenorMonitoringGlobals.emulationOfNodes.Rect850W_2.myNode);
            thecompassMonitoring.minenorMonitoringGlobals.cANOpen.DicoNodeRectifiers.Add((uint)3, thecompassMonitoring.minenorMonitoringGlobals.emulationOfNodes.Rect850W_3.myNode);
            thecompassMonitoring.minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.Add((uint)3, thecompassMonitoring.minenorMonitoringGlobals.emulationOfNodes.Rect850W_3.myNode);
            thecompassMonitoring.minenorMonitoringGlobals.cANOpen.DicoNodeRectifiers.Add((uint)4, thecompassMonitoring.minenorMonitoringGlobals.emulationOfNodes.Rect850W_4.myNode);
            thecompassMonitoring.minenorMonitoringGlobals.cANOpen.DicoCanOpenNode.Add((uint)4, thecompassMonitoring.minenorMonitoringGlobals.emulationOfNodes.Rect850W_4.myNode);


            // Ports are assigned before the web thread starts, so Activate2 picks up web_port.
            thecompassMonitoring.minenorMonitoringGlobals.webserver.port = web_port;
            thecompassMonitoring.minenorMonitoringGlobals.snmp.AgentPort = 161;

            //start the threads for test
            Thread threadWebServer = new Thread(new ThreadStart(thecompassMonitoring.minenorMonitoringGlobals.webserver.Activate2));
            threadWebServer.Priority = ThreadPriority.BelowNormal;
            threadWebServer.Start();


            // As in StartApplication, the timestamps are seeded before the refresh thread starts.
            thecompassMonitoring.InitJobRefresh();

            Thread myThreadRefresh = new Thread(new ThreadStart(thecompassMonitoring.ThreadRefresh));
            myThreadRefresh.Priority = ThreadPriority.Normal;
            myThreadRefresh.Start();
        }

    }

}
