/*
 * Models a CANopen node of the central type as a fixed set of object-dictionary entries, each
 * created with an index, a subindex and a conversion delegate. Node_IsOfMyType decides from a
 * node's software information whether it belongs to this type. The constructor runs the base node
 * setup, builds every entry through InitOD, and only then marks the node fully created and sets
 * its node type. Index 0x2001 holds the central unit's own entries, and indexes 0x2002 to 0x2005
 * repeat one six-entry layout for four remotes.
 */
using System;

using Minenor.LibModels;

namespace Minenor.LibCanOpen
{
    public class Node_Central : CanOpenNode
    {
        #region OD
        /// <summary>
        /// Entries of index 0x2001, all created by InitOD; every one holds an unsigned value except
        /// CO_TensionEntree.
        /// </summary>
        public ODEnt_UInt CO_TypeMonitoring;
        public ODEnt_UInt CO_AlarmSlot0;
        public ODEnt_UInt CO_AlarmSlot1to4;
        public ODEnt_UInt CO_AlarmSlot5to8;
        public ODEnt_UInt CO_AlarmSlot9to12;
        public ODEnt_UInt CO_AlarmSlot13to16;
        public ODEnt_UInt CO_StatusRack;
        public ODEnt_UInt CO_Settings;
        public ODEnt_Float CO_TensionEntree;
        public ODEnt_UInt CO_Temperature;
        public ODEnt_UInt CO_SettingsDIP1;
        public ODEnt_UInt CO_SettingsDIP2;
        public ODEnt_UInt CO_OverrideRelays;

        /// <summary>
        /// Entries of the first remote, at index 0x2002; remotes 2, 3 and 4 use indexes 0x2003,
        /// 0x2004 and 0x2005 with the same subindexes.
        /// </summary>
        public ODEnt_UInt CO_TypeRemote1;
        public ODEnt_UInt CO_TensionEntreeRemote1;
        public ODEnt_UInt CO_TensionDeDesequilibre1;
        public ODEnt_UInt CO_TensionSortieRemote1;
        public ODEnt_UInt CO_TemperatureRemote1;
        public ODEnt_UInt CO_AlarmeRemote1;

        public ODEnt_UInt CO_TypeRemote2;
        public ODEnt_UInt CO_TensionEntreeRemote2;
        public ODEnt_UInt CO_TensionDeDesequilibre2;
        public ODEnt_UInt CO_TensionSortieRemote2;
        public ODEnt_UInt CO_TemperatureRemote2;
        public ODEnt_UInt CO_AlarmeRemote2;

        public ODEnt_UInt CO_TypeRemote3;
        public ODEnt_UInt CO_TensionEntreeRemote3;
        public ODEnt_UInt CO_TensionDeDesequilibre3;
        public ODEnt_UInt CO_TensionSortieRemote3;
        public ODEnt_UInt CO_TemperatureRemote3;
        public ODEnt_UInt CO_AlarmeRemote3;

        public ODEnt_UInt CO_TypeRemote4;
        public ODEnt_UInt CO_TensionEntreeRemote4;
        public ODEnt_UInt CO_TensionDeDesequilibre4;
        public ODEnt_UInt CO_TensionSortieRemote4;
        public ODEnt_UInt CO_TemperatureRemote4;
        public ODEnt_UInt CO_AlarmeRemote4;

       
        #endregion

        /// <summary>
        /// Compares with every space removed on both sides and only checks a prefix, so software
        /// info "12 34 5" matches a reference "1234"; anything after the reference in SW_Info is
        /// ignored.
        /// </summary>
        static public bool Node_IsOfMyType(CanOpenNode anode)
        {
            return anode.SW_Info.Replace(" ", "").StartsWith(Minenor.LibModels.DaltaliaProducts.CEM03_RemotePowerFeedingSystem.Software12NC.Replace(" ", ""));
        }

        /// <summary>
        /// Passes true as the base constructor's third argument; the node type is assigned as the
        /// very last step.
        /// </summary>
        public Node_Central(MinenorMonitoringGlobals _minenorMonitoringGlobals, UInt32 aNodeID)
            : base(_minenorMonitoringGlobals, aNodeID, true)
        {
            /// Init of all objects in the OD
         
            InitOD();
            // NodeFullyCreated becomes true only after InitOD has built every entry.
            NodeFullyCreated = true;
            myCanOpenNodeType = CanOpenNodeType.Central;
        }

     
        /// <summary>
        /// Creates every entry in one pass, each with this node as first argument. The fourth
        /// argument is 1, 2 or 4. The fifth is 10000 for all but CO_TypeMonitoring, which uses
        /// 20000, and the four remote alarm entries, which use 1000.
        /// </summary>
        public void InitOD()
        {
            // Subindexes 0x01 to 0x0C run without a gap; CO_OverrideRelays sits at 0x10, leaving
            // 0x0D to 0x0F without an entry here.
            CO_TypeMonitoring = new ODEnt_UInt(this,0x2001,0x1,1,20000,SomeDelegates.OD_UIntDelegate_Nothing);
            CO_AlarmSlot0 = new ODEnt_UInt(this, 0x2001, 0x2, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_AlarmSlot1to4 = new ODEnt_UInt(this, 0x2001, 0x3, 4, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_AlarmSlot5to8 = new ODEnt_UInt(this, 0x2001, 0x4, 4, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_AlarmSlot9to12 = new ODEnt_UInt(this, 0x2001, 0x5, 4, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_AlarmSlot13to16 = new ODEnt_UInt(this, 0x2001, 0x6, 4, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_StatusRack = new ODEnt_UInt(this, 0x2001, 0x7, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_Settings     = new ODEnt_UInt(this, 0x2001, 0x8, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            // The only float entry: it uses FloatDivideBy10FromUINT16 instead of
            // OD_UIntDelegate_Nothing, which every other entry uses.
            CO_TensionEntree = new ODEnt_Float(this, 0x2001, 0x9, 2, 10000, SomeDelegates.FloatDivideBy10FromUINT16);
            CO_Temperature = new ODEnt_UInt(this, 0x2001, 0x0A, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_SettingsDIP1 = new ODEnt_UInt(this, 0x2001, 0x0B, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_SettingsDIP2 = new ODEnt_UInt(this, 0x2001, 0x0C, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_OverrideRelays = new ODEnt_UInt(this, 0x2001, 0x10, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);

            // Subindex layout of each remote group: 1 CO_TypeRemote, 2 CO_TensionEntreeRemote, 3
            // CO_TensionDeDesequilibre, 4 CO_TensionSortieRemote, 5 CO_TemperatureRemote, 6
            // CO_AlarmeRemote.
            CO_TypeRemote1 = new ODEnt_UInt(this, 0x2002, 0x1, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TensionEntreeRemote1 = new ODEnt_UInt(this, 0x2002, 0x2, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TensionDeDesequilibre1 = new ODEnt_UInt(this, 0x2002, 0x3, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TensionSortieRemote1 = new ODEnt_UInt(this, 0x2002, 0x4, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TemperatureRemote1 = new ODEnt_UInt(this, 0x2002, 0x5, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            // Each remote alarm entry takes 4 as fourth argument, like the four CO_AlarmSlot
            // entries of index 0x2001 except CO_AlarmSlot0.
            CO_AlarmeRemote1= new ODEnt_UInt(this, 0x2002, 0x6, 4, 1000, SomeDelegates.OD_UIntDelegate_Nothing);

            CO_TypeRemote2 = new ODEnt_UInt(this, 0x2003, 0x1, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TensionEntreeRemote2 = new ODEnt_UInt(this, 0x2003, 0x2, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TensionDeDesequilibre2 = new ODEnt_UInt(this, 0x2003, 0x3, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TensionSortieRemote2 = new ODEnt_UInt(this, 0x2003, 0x4, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TemperatureRemote2 = new ODEnt_UInt(this, 0x2003, 0x5, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_AlarmeRemote2 = new ODEnt_UInt(this, 0x2003, 0x6, 4, 1000, SomeDelegates.OD_UIntDelegate_Nothing);

            CO_TypeRemote3 = new ODEnt_UInt(this, 0x2004, 0x1, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TensionEntreeRemote3 = new ODEnt_UInt(this, 0x2004, 0x2, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TensionDeDesequilibre3 = new ODEnt_UInt(this, 0x2004, 0x3, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TensionSortieRemote3 = new ODEnt_UInt(this, 0x2004, 0x4, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TemperatureRemote3 = new ODEnt_UInt(this, 0x2004, 0x5, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_AlarmeRemote3 = new ODEnt_UInt(this, 0x2004, 0x6, 4, 1000, SomeDelegates.OD_UIntDelegate_Nothing);

            CO_TypeRemote4 = new ODEnt_UInt(this, 0x2005, 0x1, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TensionEntreeRemote4 = new ODEnt_UInt(this, 0x2005, 0x2, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TensionDeDesequilibre4 = new ODEnt_UInt(this, 0x2005, 0x3, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TensionSortieRemote4 = new ODEnt_UInt(this, 0x2005, 0x4, 2, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_TemperatureRemote4 = new ODEnt_UInt(this, 0x2005, 0x5, 1, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            CO_AlarmeRemote4 = new ODEnt_UInt(this, 0x2005, 0x6, 4, 1000, SomeDelegates.OD_UIntDelegate_Nothing);

        }
    }
  
}
