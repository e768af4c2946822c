/*
 * Sets up three emulated CANopen nodes on top of EmulatedNode. Each constructor creates the
 * matching node object and stores it in the inherited myCanOpenNode. It then fills identity
 * objects such as the 12NC words, revisions, manufacturing fields and product name through
 * EmulValue, packing four characters per entry with Convert4Chars. EmulatedCentral also sets
 * remote temperatures, alarm slots, remote types and CO_TensionEntree values.
 * EmulatedExtensionTORNENIA adds RefreshValues for its sensor objects and EmulateAccessRequest,
 * which stores a UID and then places a PDO frame in the CAN driver as a simulated received
 * message.
 */
using Minenor.LibCanOpen;
using static Minenor.LibCanOpen.LSS_MASTER;
using Minenor.LibElements;
using System.Collections.Generic;
using Minenor.LibCan;

namespace Minenor.LibEmulation
{
    public class EmulatedCentral : EmulatedNode
    {
        /// <summary>
        /// Typed handle on the central node; the constructor also puts the same instance into
        /// myCanOpenNode.
        /// </summary>
        public Node_Central myNode;


        /// <summary>
        /// _id is both the node id passed to Node_Central and the offset in OD_MFG_WB, so node id 3
        /// reports 1203.
        /// </summary>
        public EmulatedCentral(MinenorMonitoringGlobals _minenorMonitoringGlobals, List<EmulatedNode> _listOfNodes, uint _id)
            : base(_minenorMonitoringGlobals, _listOfNodes, _id)
        {
     
           myNode = new Node_Central(_minenorMonitoringGlobals, (uint)_id);
            // Both fields point to one object, so every value set below through myNode can also be
            // reached through myCanOpenNode.
            myCanOpenNode = myNode;


            //Reading of SDO 1008h : 12NC_0 
            myNode.theStdOD.OD_HW12NC_0.EmulValue((uint)SomeFunctions.Convert4Chars('9', '4', '1', '3'));
            // The 12NC words continue one character sequence across entries 0 to 3. The last entry
            // uses only two characters and fills the rest with '\0'.
            myNode.theStdOD.OD_HW12NC_1.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '0', '4', '4'));
            myNode.theStdOD.OD_HW12NC_2.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '8', '9', '4'));
            myNode.theStdOD.OD_HW12NC_3.EmulValue((uint)SomeFunctions.Convert4Chars('2', '1', '\0', '\0'));

            //Reading of SDO 1009h : Hardware Revision
            myNode.theStdOD.OD_HWRev.EmulValue( 4);
            myNode.theStdOD.OD_SW12NC_0.EmulValue((uint)SomeFunctions.Convert4Chars('S', 'O', 'F', 'T'));
            myNode.theStdOD.OD_SW12NC_1.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '0', '0', '0'));
            myNode.theStdOD.OD_SW12NC_2.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '0', '2', '2'));
            myNode.theStdOD.OD_SW12NC_3.EmulValue((uint)SomeFunctions.Convert4Chars('0', '1', '\0', '\0'));

            //Reading of SDO 100Bh : Software Revision
            myNode.theStdOD.OD_SWRev.EmulValue( 3);

            //Reading of SDO 100Ch : MFG date 0
            myNode.theStdOD.OD_MFG_DATE0.EmulValue((uint)SomeFunctions.Convert4Chars('D', 'A', 'T', 'E'));

            //Reading of SDO 100Dh : MFG date 1
            myNode.theStdOD.OD_MFG_DATE1.EmulValue((uint)SomeFunctions.Convert4Chars('S', 'O', 'F', '\0'));

            //Reading of SDO 100Eh : MFG week and batch number 
            myNode.theStdOD.OD_MFG_WB.EmulValue(1200 + _id);


            //Reading of SDO 1021h : Product Name 0
            myNode.theStdOD.OD_PRODUCTNAME_0.EmulValue((uint)SomeFunctions.Convert4Chars('C', 'E', 'M', '0'));
            // Only product name entries 0 to 4 are set for this node, while the TORNENIA extension
            // sets entries 0 to 7.
            myNode.theStdOD.OD_PRODUCTNAME_1.EmulValue((uint)SomeFunctions.Convert4Chars('3', '\0', ' ', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_2.EmulValue((uint)SomeFunctions.Convert4Chars('\0', 'A', 'R', '9'));
            myNode.theStdOD.OD_PRODUCTNAME_3.EmulValue((uint)SomeFunctions.Convert4Chars('C', 'A', 'R', '9'));
            myNode.theStdOD.OD_PRODUCTNAME_4.EmulValue((uint)SomeFunctions.Convert4Chars('C', 'A', 'R', '9'));


            // Each remote index gets its own temperature, running from 21 to 24.
            myNode.CO_TemperatureRemote1.EmulValue(21);
            myNode.CO_TemperatureRemote2.EmulValue(22);
            myNode.CO_TemperatureRemote3.EmulValue(23);
            myNode.CO_TemperatureRemote4.EmulValue(24);

            // Slot 0 has its own object. The other slots are set in the groups named 1to4, 5to8
            // and 9to12, each as one 32-bit constant.
            myNode.CO_AlarmSlot0.EmulValue(1);
            myNode.CO_AlarmSlot1to4.EmulValue(0x01010101);
            myNode.CO_AlarmSlot5to8.EmulValue(0x05040302);
            myNode.CO_AlarmSlot9to12.EmulValue(0x01010106);


            // All four remotes are given the same type value 0x01.
            myNode.CO_TypeRemote1.EmulValue( 0x01);
            myNode.CO_TypeRemote2.EmulValue( 0x01);
            myNode.CO_TypeRemote3.EmulValue( 0x01);
            myNode.CO_TypeRemote4.EmulValue(0x01);

            // The four constants differ only in their second byte, which rises by one per remote
            // (0xC9 to 0xCC).
            myNode.CO_TensionEntreeRemote1.EmulValue( 0xC900);
            myNode.CO_TensionEntreeRemote2.EmulValue( 0xCA00);
            myNode.CO_TensionEntreeRemote3.EmulValue(0xCB00);
            myNode.CO_TensionEntreeRemote4.EmulValue(0xCC00);

        }


        public void RefreshValues()
        {

        }

    }

    /// <summary>
    /// Generic extension node: a plain CanOpenNode with only the software 12NC words set, and no
    /// RefreshValues.
    /// </summary>
    public class EmulatedExtension : EmulatedNode
    {
        public CanOpenNode myNode;

        public EmulatedExtension(MinenorMonitoringGlobals _minenorMonitoringGlobals, List<EmulatedNode> _listOfNodes, uint _id)
            : base(_minenorMonitoringGlobals, _listOfNodes, _id)
        {
     
            // Uses the inherited minenorMonitoringGlobals field rather than the constructor
            // parameter, and passes an extra true flag to CanOpenNode.
            myNode = new CanOpenNode(minenorMonitoringGlobals, (uint)_id,true);

            myNode.theStdOD.OD_SW12NC_0.EmulValue((uint)SomeFunctions.Convert4Chars('S', 'O', 'F', 'T'));
            myNode.theStdOD.OD_SW12NC_1.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '0', '0', '0'));
            myNode.theStdOD.OD_SW12NC_2.EmulValue((uint)SomeFunctions.Convert4Chars('0', '9', '9', ' '));
            myNode.theStdOD.OD_SW12NC_3.EmulValue((uint)SomeFunctions.Convert4Chars('0', '1', '\0', '\0'));


            // Here myCanOpenNode is assigned only after the values are set. Nothing in between
            // reads it, so the order has no effect.
            myCanOpenNode = myNode;
        }
    }

    /// <summary>
    /// Extension node with identity values set at construction, sensor values set on demand, and an
    /// access-request frame that can be injected.
    /// </summary>
    public class EmulatedExtensionTORNENIA : EmulatedNode
    {
        public Node_Extension_TORNENIA myNode;

        public EmulatedExtensionTORNENIA(MinenorMonitoringGlobals _minenorMonitoringGlobals, List<EmulatedNode> _listOfNodes, uint _id)
            : base(_minenorMonitoringGlobals, _listOfNodes, _id)
        {
     
            myNode = new Node_Extension_TORNENIA(_minenorMonitoringGlobals, (uint)_id);
            myCanOpenNode = myNode;


            // Hardware and software 12NC words follow the same four-entry layout as the central
            // node, with different characters.
            myNode.theStdOD.OD_HW12NC_0.EmulValue((uint)SomeFunctions.Convert4Chars('9', '4', '1', '3'));
            myNode.theStdOD.OD_HW12NC_1.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '0', '0', '0'));
            myNode.theStdOD.OD_HW12NC_2.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '4', '8', '3'));
            myNode.theStdOD.OD_HW12NC_3.EmulValue((uint)SomeFunctions.Convert4Chars('0', '1', '\0', '\0'));


            myNode.theStdOD.OD_SW12NC_0.EmulValue((uint)SomeFunctions.Convert4Chars('S', 'O', 'F', 'T'));
            myNode.theStdOD.OD_SW12NC_1.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '0', '0', '0'));
            myNode.theStdOD.OD_SW12NC_2.EmulValue((uint)SomeFunctions.Convert4Chars('0', '0', '3', ' '));
            myNode.theStdOD.OD_SW12NC_3.EmulValue((uint)SomeFunctions.Convert4Chars('0', '1', '\0', '\0'));

            myNode.theStdOD.OD_MFG_DATE0.EmulValue((uint)SomeFunctions.Convert4Chars('D', 'A', 'T', 'E'));
            myNode.theStdOD.OD_MFG_DATE1.EmulValue((uint)SomeFunctions.Convert4Chars('S', 'O', 'F', '\0'));

            myNode.theStdOD.OD_MFG_WB.EmulValue(1200 + _id);

            //Reading of SDO 1021h : Product Name 0
            myNode.theStdOD.OD_PRODUCTNAME_0.EmulValue((uint)SomeFunctions.Convert4Chars('S', 'A', 'M', ' '));
            // Entries 0 to 7 are all written; entries 3 to 7 hold only spaces.
            myNode.theStdOD.OD_PRODUCTNAME_1.EmulValue((uint)SomeFunctions.Convert4Chars('0', '9', '4', '8'));
            myNode.theStdOD.OD_PRODUCTNAME_2.EmulValue((uint)SomeFunctions.Convert4Chars('\0', 'W', '\0', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_3.EmulValue((uint)SomeFunctions.Convert4Chars(' ', ' ', ' ', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_4.EmulValue((uint)SomeFunctions.Convert4Chars(' ', ' ', ' ', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_5.EmulValue((uint)SomeFunctions.Convert4Chars(' ', ' ', ' ', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_6.EmulValue((uint)SomeFunctions.Convert4Chars(' ', ' ', ' ', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_7.EmulValue((uint)SomeFunctions.Convert4Chars(' ', ' ', ' ', ' '));

            // Hardware revision is not set for this node, only the software revision.
            myNode.theStdOD.OD_SWRev.EmulValue(3);
       
        }


        /// <summary>
        /// The constructor does not call this method. The sensor objects get their values only when
        /// a caller invokes it, and every call writes the same four constants.
        /// </summary>
        public void RefreshValues()
        {

            myNode.OD_RelHumidity.EmulValue(55);
            myNode.OD_TEMP_CAB.EmulValue(42);
            myNode.OD_TiltX.EmulValue(5);
            myNode.OD_TiltY.EmulValue(3);

        }

        /// <summary>
        /// Writes uid into OD_UID1 before queuing the frame, so that object already holds the new
        /// UID once the frame is in the driver's simulated receive path.
        /// </summary>
        public void EmulateAccessRequest(uint uid)
        {
            myNode.OD_UID1.EmulValue(uid);


            CANMsg mymsg = new CANMsg();

            // 0x180 plus the node id is the CANopen default COB-ID range for TPDO1; for example,
            // node id 0x10 gives 0x190. This uses the inherited id field, not the constructor's
            // _id.
            mymsg.id = 0x0180 + id;
            mymsg.data[0] = 0x00;
            mymsg.data[1] = 0x24;
            mymsg.data[2] = 0x04;
            mymsg.data[3] = 0x00;
            mymsg.data[4] = 0x00;
            mymsg.data[5] = 0x00;
            mymsg.data[6] = 0x00;

            // Length 7 matches the bytes data[0] to data[6] set above; data[7] is not written
            // here.
            mymsg.length = 7;

            // Hands the frame to the CAN driver's AddSimulatedReceivedMsg instead of transmitting
            // it.
            minenorMonitoringGlobals.cANDriver.AddSimulatedReceivedMsg(mymsg);
        }
    }

}
