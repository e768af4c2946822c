/*
 * Builds a set of emulated CAN nodes from a named site configuration and then drives them.
 * SiteHarware keeps the configuration names in a fixed-order list. InitLight picks a name by
 * index, and InitWithTemplate creates the matching emulated objects, each given the shared
 * listOfNodes. At run time, Decode routes incoming SDO requests by node id to the first match in
 * listOfNodes. SimulateHeartbeat injects a heartbeat frame for each active node into the CAN
 * driver's receive path, and CheckIfNewState steps a once-per-second scenario that changes load,
 * alarm inputs and node activity.
 */
using System;
using System.Collections.Generic;
using Minenor.LibCan;
using Minenor.LibCanOpen;
using Minenor.LibTime;

namespace Minenor.LibEmulation
{
    /// <summary>
    /// Catalogue of site configurations: each constant is both a display name and the key that the
    /// template methods below compare with ==, so two constants must never hold the same text or
    /// only the first matching branch would ever run.
    /// </summary>
    public static class SiteHarware
    {
        /// <summary>
        /// Position in this list is the number InitLight accepts. Reordering the Add calls in the
        /// static constructor changes which configuration a given id selects.
        /// </summary>
        public static List<string> ListOfConfigurations = new List<string>(); 

        public const string Rack_850W_4x850W_SAM0948 = 	    "Rack_850W_:_MCU0948_+_4xCAR0948_SAM0948";
        public const string Rack_850WX2_2x850W_SAM0948 = 	"Rack_850W_:_2xMCU0948_+_8xCAR0948_+_2SAM0948";
        public const string Rack_850WX2_4x850W_SAM0948 = 	"Rack_850W_X4_:_4xMCU0948_+_16xCAR0948_+_4SAM0948";
        public const string Rack_850W_2x850W_SAM0948 = 	    "Rack_850W_:_MCU0948_+_2xCAR0948_+_SAM0948";
        public const string Remote_System_4central = 		"Remote_System,_6_monito_central";
        public const string Remote_System_4centralAndRack4x850W = "Remote_System,_6_monito_central_+_Rack 850W_:_MCU0948_+_4xCAR0948_+_SAM0948";
        public const string Rack_2600W_90x2600W_3MCU = 		"Rack_2600W_:_3xMCU3048_+_90xCAR2648";
        public const string Rack_1800W_1x6 = 				"Rack 1800W : MCU1x6";
        public const string Independant_4Rack_1800W_1x6 = 	"4 Independant Racks 1800W - 1x6";
        public const string Independant_110V_SOFT40 = 		"Syst 110V_SOFT40";
        public const string Alpha_75Cordex_UCC = "Syst 75 Cordex 4KW, node 111,112";


        /// <summary>
        /// Fills the list once, before first use, giving indices 0 to 10 in this order. For
        /// example, index 6 is Rack_2600W_90x2600W_3MCU and index 10 is Alpha_75Cordex_UCC.
        /// </summary>
        static SiteHarware()
        {
            ListOfConfigurations.Add(SiteHarware.Rack_850W_4x850W_SAM0948);
            ListOfConfigurations.Add(SiteHarware.Rack_850WX2_2x850W_SAM0948);
            ListOfConfigurations.Add(SiteHarware.Rack_850WX2_4x850W_SAM0948);
            ListOfConfigurations.Add(SiteHarware.Rack_850W_2x850W_SAM0948);
            ListOfConfigurations.Add(SiteHarware.Remote_System_4central);
            ListOfConfigurations.Add(SiteHarware.Remote_System_4centralAndRack4x850W);
            ListOfConfigurations.Add(SiteHarware.Rack_2600W_90x2600W_3MCU);
            ListOfConfigurations.Add(SiteHarware.Rack_1800W_1x6);
            ListOfConfigurations.Add(SiteHarware.Independant_4Rack_1800W_1x6);
            ListOfConfigurations.Add(SiteHarware.Independant_110V_SOFT40);
	        ListOfConfigurations.Add(SiteHarware.Alpha_75Cordex_UCC);
        }
    }


    /// <summary>
    /// This class allow simulating CAN traffic on CAN_RX by connecting them to simulated sensors or actuator.
    /// These sensors or actuators react to incomming SDO and Pre_Op commands (incoming change of state) and provide according 
    /// response on their CAN_TX.
    /// </summary>
    public class EmulationOfNodes
    {
        /// <summary>
        /// Shared registry of emulated nodes: every emulated object is constructed with this list,
        /// and Decode, SimulateHeartbeat and the state scenario find nodes only by scanning it.
        /// </summary>
        public List<EmulatedNode> listOfNodes=new List<EmulatedNode>();

        // General Init
        MinenorMonitoringGlobals minenorMonitoringGlobals;

        /// <summary>
        /// One-second timer polled by CheckIfNewState; it is replaced by a fresh instance each time
        /// it expires, so one scenario step happens per elapsed second at most.
        /// </summary>
        public WaitForTicks StateUpdate = new WaitForTicks(new TimeSpan(0, 0, 1));

        // Emulated Monitoring - By priority order
        public Emulated_MCU0948 Monitoring1 = null;
        /// <summary>
        /// In the multi-rack 850W templates, Monitoring2 to Monitoring4 take node ids 102 to 104,
        /// each paired with four rectifiers and one extension.
        /// </summary>
        public Emulated_MCU0948 Monitoring2 = null;
        public Emulated_MCU0948 Monitoring3 = null;
        public Emulated_MCU0948 Monitoring4 = null;
        public Emulated_MCU3048 Monitoring5 = null;
        public Emulated_MCU3048 Monitoring6 = null;
        public Emulated_MCU3048 Monitoring7 = null;
        public Emulated_MCU1x6 Monitoring8 = null;
        public Emulated_MCU1x6 Monitoring9 = null;
        public Emulated_MCU1x6 Monitoring10 = null;
        public Emulated_MCU1x6 Monitoring11 = null;
		public Emulated_MCUMCU_30110 Monitoring12 = null;

        // Emulated Rectifier
        public Emulated850W Rect850W_1 = null;
        public Emulated850W Rect850W_2 = null;
        public Emulated850W Rect850W_3 = null;
        public Emulated850W Rect850W_4 = null;
        public Emulated850W Rect850W_6 = null;
        public Emulated850W Rect850W_7 = null;
        public Emulated850W Rect850W_8 = null;
        public Emulated850W Rect850W_9 = null;
        public Emulated850W Rect850W_11 = null;
        public Emulated850W Rect850W_12 = null;
        public Emulated850W Rect850W_13 = null;
        public Emulated850W Rect850W_14 = null;
        public Emulated850W Rect850W_16 = null;
        public Emulated850W Rect850W_17 = null;
        public Emulated850W Rect850W_18 = null;
        public Emulated850W Rect850W_19 = null;

        //2600W
        public Emulated2600W Rect2600W_7 = null;
        public Emulated2600W Rect2600W_8 = null;
        public Emulated2600W Rect2600W_9 = null;
        public Emulated2600W Rect2600W_10 = null;
        public Emulated2600W Rect2600W_11 = null;
        public Emulated2600W Rect2600W_12 = null;
        public Emulated2600W Rect2600W_13 = null;
        public Emulated2600W Rect2600W_14 = null;
        public Emulated2600W Rect2600W_15 = null;
        public Emulated2600W Rect2600W_16 = null;
        public Emulated2600W Rect2600W_17 = null;
        public Emulated2600W Rect2600W_18 = null;
        public Emulated2600W Rect2600W_19 = null;
        public Emulated2600W Rect2600W_20 = null;
        public Emulated2600W Rect2600W_21 = null;
        public Emulated2600W Rect2600W_22 = null;
        public Emulated2600W Rect2600W_23 = null;
        public Emulated2600W Rect2600W_24 = null;

        // Emulated Extension
        public EmulatedExtensionTORNENIA ExtensionTORNENIA1 = null;
        public EmulatedExtensionTORNENIA ExtensionTORNENIA2 = null;
        public EmulatedExtensionTORNENIA ExtensionTORNENIA3 = null;
        public EmulatedExtensionTORNENIA ExtensionTORNENIA4 = null;

        public EmulatedExtension Extension_1 = null;
        public EmulatedExtension Extension_2 = null;
        public EmulatedExtension Extension_3 = null;
        public EmulatedExtension Extension_4 = null;

        // Emulated Central
        public EmulatedCentral Central1 = null;
        /// <summary>
        /// Central nodes use ids 100, 96, 92 and 88, counting down in steps of four from Central1.
        /// </summary>
        public EmulatedCentral Central2 = null;
        public EmulatedCentral Central3 = null;
        public EmulatedCentral Central4 = null;
        public EmulatedCentral Central5 = null;
        public EmulatedCentral Central6 = null;


        // properties
        public int systemload1=55;
        /// <summary>
        /// Created once in the constructor and reused, so repeated InitValuesWithTemplate calls
        /// draw from one sequence.
        /// </summary>
        private Random rand;
        /// <summary>
        /// Scenario step counter for CheckIfNewState; it starts at 0 and is raised before it is
        /// tested on each tick.
        /// </summary>
        private int state;

        /// <summary>
        /// Only stores the globals and seeds the random source; no nodes exist until InitLight or
        /// InitWithTemplate runs.
        /// </summary>
        public EmulationOfNodes(MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
            rand = new Random();
        }

        /// <summary>
        /// Maps a numeric configuration id to a template name and builds it. Id 0, or any id not
        /// below the list count (11 with the shown entries), falls back to the first configuration;
        /// id 7, for example, builds Rack_1800W_1x6.
        /// </summary>
        public void InitLight(uint id)
        {
            string template_to_use = SiteHarware.Rack_850W_4x850W_SAM0948;

            // The id > 0 test is what sends 0 to the default, even though index 0 holds the same
            // default name.
            if (id > 0 && id < SiteHarware.ListOfConfigurations.Count)
            {
                template_to_use = SiteHarware.ListOfConfigurations[(int)id];
            }
            InitWithTemplate(template_to_use);
        }

		/// <summary>
		/// Writes a fixed rack-to-site mapping for up-converter system id, numbering sites from
		/// start_site + 1. With start_site 4, rows 0 to 2 map to site 5 in all four columns, row 3
		/// maps to site 6, and row 9 maps column 0 to site 5 and column 1 to site 6.
		/// </summary>
		public void Central_InitAndCreateRelations(uint id,uint start_site)
		{
			// The remote power feeding system is refreshed before dicoUpConverterSystem[id] is
			// read, and the id must already be present there when the indexer runs.
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.RefreshSlow();
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[0,0]=start_site+1;
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[0,1]=start_site+1; 
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[0,2]=start_site+1; 
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[0,3]=start_site+1; 
									  				 
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[1,0]=start_site+1; 
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[1,1]=start_site+1; 
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[1,2]=start_site+1; 
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[1,3]=start_site+1; 
								
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[2,0]=start_site+1; 
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[2,1]=start_site+1; 
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[2,2]=start_site+1; 
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[2,3]=start_site+1; 
								
			// Row 3 is the only full row sent to the second site.
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[3,0]=start_site+2; 
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[3,1]=start_site+2; 
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[3,2]=start_site+2; 
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[3,3]=start_site+2; 
						
			// Only two columns of row 9 are set; the others keep whatever value they already had.
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[9,0]=start_site+1; 
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].rack_site_relation[9,1]=start_site+2; 
														
			// After the table is written, the up-converter system is refreshed and then the remote
			// sites dictionary is rebuilt, so both see the new relations.
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.dicoUpConverterSystem[id].RefreshSlow();
			minenorMonitoringGlobals.site.EnergySystem1.myRemotePowerFeedingSystem.RefreshRemoteSitesDico();
		}


        // nothing to do !! just creation !!!
        public void AddEmulatedNodeWithCONode(CanOpenNode node)
        {
            // Registers the prebuilt CANopen node with the CANopen layer first, then wraps it in
            // an EmulatedNode. The wrapper is not kept in a local or a field; its only link back
            // here is listOfNodes, which its constructor receives.
            minenorMonitoringGlobals.cANOpen.AddCanOpenNode(node);
            EmulatedNode EN = new EmulatedNode(minenorMonitoringGlobals, listOfNodes, node.myNodeId, node);
        }

        /// <summary>
        /// This function provide the ability to create a number of emulated CAN nodes according to a template so quickly.
        /// </summary>
        /// <param name="template"></param>
        public void InitWithTemplate(string template)
        {
            // Each branch builds the nodes for one configuration and returns, so at most one
            // branch runs per call. A name matching no branch creates nothing. Fields set by an
            // earlier call are overwritten by a later one, not cleared.
            if (template == SiteHarware.Rack_850W_4x850W_SAM0948)
            {
                Monitoring1 = new Emulated_MCU0948(minenorMonitoringGlobals, listOfNodes, 101);
                Rect850W_1 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 1);
                Rect850W_2 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 2);
                Rect850W_3 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 3);
                Rect850W_4 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 4);
	            // Extension nodes use ids 111 upward, one per rack, alongside the rack's
	            // monitoring unit at 101 upward.
	            ExtensionTORNENIA1 = new EmulatedExtensionTORNENIA(minenorMonitoringGlobals, listOfNodes, 111);
	            return;
            }

            if (template == SiteHarware.Rack_850WX2_2x850W_SAM0948)
            {
                Monitoring1 = new Emulated_MCU0948(minenorMonitoringGlobals, listOfNodes, 101);
                Rect850W_1 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 1);
                Rect850W_2 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 2);
                Rect850W_3 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 3);
                Rect850W_4 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 4);
				ExtensionTORNENIA1 = new EmulatedExtensionTORNENIA(minenorMonitoringGlobals, listOfNodes, 111);

                // The second rack skips rectifier id 5 and uses 6 to 9 with monitoring id 102; the
                // third and fourth racks below follow the same pattern with 11 to 14 and 16 to 19.
                Monitoring2 = new Emulated_MCU0948(minenorMonitoringGlobals, listOfNodes, 102);
                Rect850W_6 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 6);
                Rect850W_7 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 7);
                Rect850W_8 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 8);
                Rect850W_9 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 9);
				ExtensionTORNENIA2 = new EmulatedExtensionTORNENIA(minenorMonitoringGlobals, listOfNodes, 112);

                return;
            }

            if (template == SiteHarware.Rack_850WX2_4x850W_SAM0948)
            {
                Monitoring1 = new Emulated_MCU0948(minenorMonitoringGlobals, listOfNodes, 101);
                Rect850W_1 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 1);
                Rect850W_2 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 2);
                Rect850W_3 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 3);
                Rect850W_4 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 4);
				ExtensionTORNENIA1 = new EmulatedExtensionTORNENIA(minenorMonitoringGlobals, listOfNodes, 111);

                Monitoring2 = new Emulated_MCU0948(minenorMonitoringGlobals, listOfNodes, 102);
                Rect850W_6 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 6);
                Rect850W_7 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 7);
                Rect850W_8 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 8);
                Rect850W_9 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 9);
				ExtensionTORNENIA2 = new EmulatedExtensionTORNENIA(minenorMonitoringGlobals, listOfNodes, 112);

                Monitoring3 = new Emulated_MCU0948(minenorMonitoringGlobals, listOfNodes, 103);
                Rect850W_11 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 11);
                Rect850W_12 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 12);
                Rect850W_13 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 13);
                Rect850W_14 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 14);
				ExtensionTORNENIA3 = new EmulatedExtensionTORNENIA(minenorMonitoringGlobals, listOfNodes, 113);

                Monitoring4 = new Emulated_MCU0948(minenorMonitoringGlobals, listOfNodes, 104);
                Rect850W_16 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 16);
                Rect850W_17 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 17);
                Rect850W_18 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 18);
                Rect850W_19 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 19);
				ExtensionTORNENIA4 = new EmulatedExtensionTORNENIA(minenorMonitoringGlobals, listOfNodes, 114);

                return;
            }

            if (template == SiteHarware.Rack_850W_2x850W_SAM0948)
            {
                Monitoring1 = new Emulated_MCU0948(minenorMonitoringGlobals, listOfNodes, 101);
                Rect850W_1 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 1);
                Rect850W_2 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 2);
                ExtensionTORNENIA1 = new EmulatedExtensionTORNENIA(minenorMonitoringGlobals, listOfNodes, 111);
                return;
            }

            if (template == SiteHarware.Remote_System_4central)
            {
                // Centrals only, with no monitoring unit or rectifiers, so Decode finds just these
                // four ids.
                Central1 = new EmulatedCentral(minenorMonitoringGlobals, listOfNodes, 100);

                Central2 = new EmulatedCentral(minenorMonitoringGlobals, listOfNodes, 96);
                
                Central3 = new EmulatedCentral(minenorMonitoringGlobals, listOfNodes, 92);
                Central4 = new EmulatedCentral(minenorMonitoringGlobals, listOfNodes, 88);
 
                return;
            }


            if (template == SiteHarware.Remote_System_4centralAndRack4x850W)
            {
                Monitoring1 = new Emulated_MCU0948(minenorMonitoringGlobals, listOfNodes, 101);
                Rect850W_1 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 1);
                Rect850W_2 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 2);
                Rect850W_3 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 3);
                Rect850W_4 = new Emulated850W(minenorMonitoringGlobals, listOfNodes, 4);
                ExtensionTORNENIA1 = new EmulatedExtensionTORNENIA(minenorMonitoringGlobals, listOfNodes, 111);

                Central1 = new EmulatedCentral(minenorMonitoringGlobals, listOfNodes, 100);
                Central2 = new EmulatedCentral(minenorMonitoringGlobals, listOfNodes, 96);
                Central3 = new EmulatedCentral(minenorMonitoringGlobals, listOfNodes, 92);
                Central4 = new EmulatedCentral(minenorMonitoringGlobals, listOfNodes, 88);
                return;
            }

            if (template == SiteHarware.Rack_2600W_90x2600W_3MCU)
            {
	            // The 90 rectifiers, ids 1 to 90, are created without being stored in any field;
	            // they can only be reached through listOfNodes.
	            for (uint idx=1; idx<=90; idx++)
		            new Emulated2600W(minenorMonitoringGlobals, listOfNodes, idx);

                Monitoring5 = new Emulated_MCU3048(minenorMonitoringGlobals, listOfNodes, 101);
                Monitoring6 = new Emulated_MCU3048(minenorMonitoringGlobals, listOfNodes, 102);
                Monitoring7 = new Emulated_MCU3048(minenorMonitoringGlobals, listOfNodes, 103);

                return;
            }

			if (template == SiteHarware.Alpha_75Cordex_UCC)
            {
                // Unlike the other branches, these nodes are built as CanOpenNode objects by
                // factory methods and go through AddEmulatedNodeWithCONode, so each one is also
                // registered with the CANOpen layer here.
                for (uint idx=1; idx<=75; idx++)
					AddEmulatedNodeWithCONode(Node_Rectifier_Alpha.GetEmulatedNode(minenorMonitoringGlobals, idx));
				AddEmulatedNodeWithCONode(Node_Extension_UCCMCU.GetEmulatedNode(minenorMonitoringGlobals, 111));
				AddEmulatedNodeWithCONode(Node_Extension_UCCMCU.GetEmulatedNode(minenorMonitoringGlobals, 112));
                return;
            }

            if (template == SiteHarware.Rack_1800W_1x6)
            {
                // A single monitoring unit is the only emulated node in this configuration.
                Monitoring8 = new Emulated_MCU1x6(minenorMonitoringGlobals, listOfNodes, 101);
                return;
            }

            if (template == SiteHarware.Independant_4Rack_1800W_1x6)
            {
                Monitoring8 = new Emulated_MCU1x6(minenorMonitoringGlobals, listOfNodes, 101);
                Monitoring9 = new Emulated_MCU1x6(minenorMonitoringGlobals, listOfNodes, 102);
                Monitoring10 = new Emulated_MCU1x6(minenorMonitoringGlobals, listOfNodes, 103);
                Monitoring11 = new Emulated_MCU1x6(minenorMonitoringGlobals, listOfNodes, 104);
                return;
            }

            // As the last branch, this one needs no return.
            if (template == SiteHarware.Independant_110V_SOFT40)
            {
                Monitoring12 = new Emulated_MCUMCU_30110(minenorMonitoringGlobals, listOfNodes, 101);
            }


        }

        /// <summary>
        /// This function forces re evaluation of all alarms and status.
        /// </summary>
        public void RefreshAlarmsAndStatus()
        {
            // Re-evaluates alarms from the DC system level to the energy system, the site, and
            // then sensors and actuators. DC system 1 and sensor/actuator entry 1 are skipped when
            // absent, while EnergySystem1 and site are expected to exist.
            if (minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems.ContainsKey(1))
            {
                minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].UpdateEquSeverityAndStatus();
            }
            minenorMonitoringGlobals.site.EnergySystem1.UpdateAlarmTableAndStatus();
            minenorMonitoringGlobals.site.UpdateAlarmTableAndStatus();
            if (minenorMonitoringGlobals.site.dicoOfSensorsAndActuators.ContainsKey(1))
            {
                minenorMonitoringGlobals.site.dicoOfSensorsAndActuators[1].UpdateAlarmTableAndStatus();
            }
        }


        /// <summary>
        /// This function provide the ability to initialize some alarms when creating a number of emulated CAN nodes according to a template so quickly.
        /// </summary>
        /// <param name="template"></param>
        /// <param name="id"></param>
        public void InitAlarmsWithTemplate(string template, int id)
        {
            // Only the two single-rack 850W templates get alarms; any other template returns
            // without change. The ToString calls on strings return the same text, and a null
            // template throws here.
            if (template.ToString() == SiteHarware.Rack_850W_4x850W_SAM0948.ToString() || template.ToString() == SiteHarware.Rack_850W_2x850W_SAM0948.ToString())
            {
                // Alarms are chosen by divisibility of id, so several can fire together. Id 80
                // sets mains failure and DC bus extra low, id 120 sets only mains failure, and id
                // 0 sets all five. DC system 1 must exist, because it is read without a
                // ContainsKey check.
                if (id % 40 == 0)
                {
                    // The delay counter is set to 10 before SetAlarm is called for each alarm, and
                    // the same sequence is repeated for every alarm below.
                    minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].EA_06_MainsFailure.delay_set_counter = 10;
                    minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].SetAlarm(minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].EA_06_MainsFailure);
                }
                if (id % 80 == 0)
                {
                    minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].EA_01_DCBusExtraLow.delay_set_counter = 10;
                    minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].SetAlarm(minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].EA_01_DCBusExtraLow);
                }
                if (id % 86 == 0)
                {
                    minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].EA_10_OneRectifierFailure.delay_set_counter = 10;
                    minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].SetAlarm(minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].EA_10_OneRectifierFailure);
                }
                if (id % 44 == 0)
                {
                    minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].EA_12_Missing_Rectifiers.delay_set_counter = 10;
                    minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].SetAlarm(minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].EA_12_Missing_Rectifiers);
                }
                if (id % 42 == 0)
                {
                    minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].EA_18_BatteryTemperatureHigh.delay_set_counter = 10;
                    minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].SetAlarm(minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].EA_18_BatteryTemperatureHigh);
                }
            }
        }

        /// <summary>
        /// This function initialize variables (like current, voltage) according to a template when creating a number of sites.
        /// </summary>
        /// <param name="template"></param>
        /// <param name="site_id"></param>
        public void InitValuesWithTemplate(string template, int site_id)
        {
            // Only the single-rack 4x850W template gets values; DC system 1 must exist.
            if (template == SiteHarware.Rack_850W_4x850W_SAM0948)
            {
                minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].the_output.voltage = 54;

                // rand.Next(100) gives 0 to 99. For example, val 30 sets current 30 and power 54 ×
                // 30 = 1620, keeping power equal to the fixed 54 V voltage times current.
                int val = rand.Next(100);

                minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].the_output.power = 54 * val;
                minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].the_output.current = val;
                // Battery temperature is drawn independently in the range 0 to 49.
                minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].the_battery.temperature = rand.Next(50);
            }
        }

        /// <summary>
        /// Makes every active emulated node look alive to the monitoring side.
        /// </summary>
        public void SimulateHeartbeat()
        {
            for (int i = 0; i < listOfNodes.Count; i++)
            {
                if (listOfNodes[i].actif)
                {
                    // CANopen heartbeat identifiers are 0x700 plus the node id, so node 101 (0x65)
                    // sends on 0x765; the payload is eight zero bytes.
                    CANMsg HeartBeatMsg = new CANMsg(0x700 + (listOfNodes[i].id), 0, new byte[8], 0);
                    minenorMonitoringGlobals.cANDriver.AddSimulatedReceivedMsg(HeartBeatMsg);
                    // The node's heartbeat timeout is reset directly, alongside injecting the
                    // frame. Nodes with actif false get neither, which is how the scenario in
                    // CheckIfNewState makes them appear lost.
                    listOfNodes[i].myCanOpenNode.ResetHeartBeatTimeOut();
                }
            }
        }


        /// <summary>
        /// Handles frames the monitoring side sends toward emulated nodes; only SDO requests are
        /// acted on, and every other identifier is ignored.
        /// </summary>
        public void Decode(CANMsg aCANmsg)
        {
            // SDO request identifiers are 0x600 plus the node id; the strict bounds accept 0x601
            // to 0x6FF, so node id 0 and 0x700 are excluded.
            if((aCANmsg.id > 0x600) && (aCANmsg.id < 0x700)) // SDO
            {
                // Decoding messages on CAN_RX
                int nodeid = (int)(aCANmsg.id - 0x600);
                // The top three bits of byte 0 carry the client command specifier. The 16-bit
                // object index is little-endian in bytes 1 and 2, and byte 3 is the subindex.
                // Bytes 1 to 3 are 0x21, 0x20 and 0x01 for index 0x2021, subindex 1.
                int ccs = (aCANmsg.data[0] & 0xE0);
                int index = ((aCANmsg.data[2] << 8) + aCANmsg.data[1]);
                int subindex = aCANmsg.data[3];

                // In CANopen, 0x40 is an initiate upload request, which reads an object and
                // carries no data, so only index and subindex are passed on. The search stops at
                // the first node with a matching id.
                if (ccs == 0x40)
                {
                    for (int i = 0; i < listOfNodes.Count; i++)
                    {
                        if (listOfNodes[i].id == nodeid)
                        {
                            listOfNodes[i].NewSDODownloadRequest(index, subindex);
                            break;
                        }
                    }
                }
                else if (ccs == 0x20)
                {
                    // 0x20 is an initiate download request, which writes a value carried in bytes
                    // 4 to 7.
                    for (int i = 0; i < listOfNodes.Count; i++)
                    {
                        if (listOfNodes[i].id == nodeid)
                        {
                            // Only writes to index 0x2021 are forwarded; a write to any other
                            // index reaches a matching node but is dropped.
                            if (index == 0x2021)
                            {
                                UInt32 val = 0;
                                // Each data byte is added only if the frame length covers it,
                                // assembling a little-endian value. Bytes 0x10, 0x27, 0x00, 0x00
                                // with length 8 give 0x2710 = 10000, and the same frame with
                                // length 5 gives 0x10 = 16.
                                if (aCANmsg.length > 4) val = val + aCANmsg.data[4];
                                if (aCANmsg.length > 5) val = val + ((UInt32)(aCANmsg.data[5]) << 8);
                                if (aCANmsg.length > 6) val = val + ((UInt32)(aCANmsg.data[6]) << 16);
                                if (aCANmsg.length > 7) val = val + ((UInt32)(aCANmsg.data[7]) << 24);
                                listOfNodes[i].NewSDOUploadRequest(index, subindex, val);
                            }
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Meant to be polled often. At most once per second it advances the scenario one step and
        /// then refreshes a fixed set of emulated objects.
        /// </summary>
        public void CheckIfNewState()
        {
            if (StateUpdate.TimeIsUp)
            {
                // A new timer is created only after expiry, so time spent between polls is not
                // carried over and the steps can drift beyond one second.
                StateUpdate = new WaitForTicks(new TimeSpan(0, 0, 1));
                // The counter rises before the branches below, so a fresh run sees 1 on its first
                // tick. After the reset at 121, the next tick sees 1 again, giving a 121-step
                // cycle.
                state = state + 1;

                if (state == 0)
                {
                    UpdateDCLOAD1(67);
                }
                else if (state == 20)
                {
                    // At step 20, extension 1, if present, emulates an access request carrying
                    // this fixed 32-bit value.
                    if (ExtensionTORNENIA1 != null)
                        ExtensionTORNENIA1.EmulateAccessRequest(0xA6F140E8);
                }
                else if (state == 50)
                {
                    // At step 50, mains failure is raised on the first monitoring unit, and nodes
                    // 19, 57 and 58 are marked inactive, so SimulateHeartbeat stops sending frames
                    // for them.
                    if (Monitoring1 != null) Monitoring1.AC_FAILURE = true;
                    // Any exception thrown while scanning listOfNodes is swallowed, so a failure
                    // here never stops the refresh calls below.
                    try
                    {
                        for (int i = 0; i < listOfNodes.Count; i++)
                        {
                            if (listOfNodes[i].id == 19)
                            {
                                listOfNodes[i].actif = false;
                            }
                            if (listOfNodes[i].id == 58)
                            {
                                listOfNodes[i].actif = false;
                            }
                            if (listOfNodes[i].id == 57)
                            {
                                listOfNodes[i].actif = false;
                            }
                        }
                    }
                    catch
                    {
                    }

                }
                else if (state == 50)
                {
                    if (Monitoring1 != null) Monitoring1.AC_FAILURE = false;
                }
                else if (state == 45)
                {
                    // At step 45, the DC load on the first rack becomes 70.
                    UpdateDCLOAD1(70);
                }
                else if (state == 50)
                {
                    UpdateDCLOAD1(80);
                }
                else if (state > 120)
                {
                    // Past step 120, the cycle restarts: the counter goes back to 0, mains failure
                    // is cleared and the load returns to 67.
                    state = 0;
                    if (Monitoring1 != null) Monitoring1.AC_FAILURE = false;
                    UpdateDCLOAD1(67);
                }

                // These refresh calls run on every tick, after the branch above, so RefreshValues
                // is called after any load or AC_FAILURE change made on the same tick. Only the
                // objects listed here are refreshed, each one only if it exists.
                if (Monitoring1 != null) Monitoring1.RefreshValues();
                if (Rect850W_1 != null) Rect850W_1.RefreshValues();
                if (Rect850W_2 != null) Rect850W_2.RefreshValues();
                if (Rect850W_3 != null) Rect850W_3.RefreshValues();


                if (Monitoring2 != null) Monitoring2.RefreshValues();
                if (Rect850W_6 != null) Rect850W_6.RefreshValues();
                if (Rect850W_7 != null) Rect850W_7.RefreshValues();
                if (Rect850W_8 != null) Rect850W_8.RefreshValues();

                if (ExtensionTORNENIA1 != null) ExtensionTORNENIA1.RefreshValues();
                if (ExtensionTORNENIA2 != null) ExtensionTORNENIA2.RefreshValues();
            }
        }


        /// <summary>
        /// Pushes one DC load value to the first monitoring unit and rectifiers 1 to 3; any of them
        /// left null by the chosen template is skipped.
        /// </summary>
        public void UpdateDCLOAD1(int load)
        {
            if (Monitoring1 != null)
            {
                Monitoring1.dcload = load;
            }
            if (Rect850W_1 != null)
            {
                Rect850W_1.dcload = load;
            }
            if (Rect850W_2 != null)
            {
                Rect850W_2.dcload = load;
            }
            if (Rect850W_3 != null)
            {
                Rect850W_3.dcload = load;
            }
        }
        
    }


}
