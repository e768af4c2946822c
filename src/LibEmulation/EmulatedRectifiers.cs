/*
 * Sets up three emulated rectifier nodes. Emulated850W and Emulated2600W each create a
 * Node_Rectifier, fill identity objects and an initial OD_IOUT of 8, and expose RefreshValues.
 * RefreshValues recomputes output power, current and limits from the public dcload and
 * output_voltage fields, so a caller changes those fields and then calls RefreshValues to update
 * the values. EmulatedCordex4kW only sets product code and vendor id from the lss_SupportedDevices
 * entry and has no refresh step.
 */
using Minenor.LibCanOpen;
using static Minenor.LibCanOpen.LSS_MASTER;
using Minenor.LibElements;
using System.Collections.Generic;

namespace Minenor.LibEmulation
{
   /// <summary>
   /// Rectifier with an 850 W power figure; PMAX and IMAX are derived from it in RefreshValues.
   /// </summary>
   public class Emulated850W : EmulatedNode
    {
        public Node_Rectifier myNode;

        /// <summary>
        /// Load factor that scales output power as 8.5 × dcload; the default 50 gives 425.
        /// </summary>
        public int dcload = 50;
        /// <summary>
        /// Divisor for both IMAX (integer division) and IOUT (float division). A value of zero
        /// makes the IMAX line throw DivideByZeroException before IOUT is reached.
        /// </summary>
        public int output_voltage = 54;


        public Emulated850W(MinenorMonitoringGlobals _minenorMonitoringGlobals, List<EmulatedNode> _listOfNodes, uint _id)
            : base(_minenorMonitoringGlobals, _listOfNodes, _id)
        {
     
            myNode = new Node_Rectifier(minenorMonitoringGlobals, (uint)_id);
            myCanOpenNode = myNode;


            //Reading of SDO 1008h : 12NC_0 
            myNode.theStdOD.OD_HW12NC_0.EmulValue((uint)SomeFunctions.Convert4Chars('9', '4', '1', '1'));
            myNode.theStdOD.OD_HW12NC_1.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '0', '1', '0'));
            myNode.theStdOD.OD_HW12NC_2.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '9', '5', '0'));
            myNode.theStdOD.OD_HW12NC_3.EmulValue((uint)SomeFunctions.Convert4Chars('0', '1', '\0', '\0'));

            //Reading of SDO 1009h : Hardware Revision
            myNode.theStdOD.OD_HWRev.EmulValue(4);
            myNode.theStdOD.OD_SW12NC_0.EmulValue((uint)SomeFunctions.Convert4Chars('4', '0', '0', '4'));
            myNode.theStdOD.OD_SW12NC_1.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '1', '1', '0'));
            myNode.theStdOD.OD_SW12NC_2.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '6', '0', '9'));
            myNode.theStdOD.OD_SW12NC_3.EmulValue((uint)SomeFunctions.Convert4Chars('5', '3', '\0', '\0'));

            myNode.theStdOD.OD_SWRev.EmulValue( 3);

            //Reading of SDO 100Ch : MFG date 0
            myNode.theStdOD.OD_MFG_DATE0.EmulValue((uint)SomeFunctions.Convert4Chars('D', 'A', 'T', 'E'));

            //Reading of SDO 100Dh : MFG date 1
            myNode.theStdOD.OD_MFG_DATE1.EmulValue((uint)SomeFunctions.Convert4Chars('S', 'O', 'F', '\0'));

            //Reading of SDO 100Eh : MFG week and batch number 
            myNode.theStdOD.OD_MFG_WB.EmulValue(1200 + _id);


            //Reading of SDO 1021h : Product Name 0
            myNode.theStdOD.OD_PRODUCTNAME_0.EmulValue((uint)SomeFunctions.Convert4Chars('C', 'A', 'R', '9'));
            myNode.theStdOD.OD_PRODUCTNAME_1.EmulValue((uint)SomeFunctions.Convert4Chars('4', '8', 'T', 'N'));
            myNode.theStdOD.OD_PRODUCTNAME_2.EmulValue((uint)SomeFunctions.Convert4Chars('\0', 'A', 'R', '9'));
            myNode.theStdOD.OD_PRODUCTNAME_3.EmulValue((uint)SomeFunctions.Convert4Chars('C', 'A', 'R', '9'));
            myNode.theStdOD.OD_PRODUCTNAME_4.EmulValue((uint)SomeFunctions.Convert4Chars('C', 'A', 'R', '9'));


          // Temporary value of 8 until RefreshValues replaces it with the computed current, about
          // 7.87 with the default fields.
          myNode.OD_IOUT.EmulValue( 8);

        }


        public void RefreshValues()
        {
            myNode.OD_ENERGY.EmulValue(2500);
            myNode.OD_FANSPEED.EmulValue(5400);
            // Integer division truncates: 850 / 54 gives 15, not 15.74.
            myNode.OD_IMAX.EmulValue(850 / output_voltage);
            myNode.OD_PMAX.EmulValue(850);
            // 8.5f × dcload with the default 50 gives 425.
            myNode.OD_POUT.EmulValue(8.5f * dcload);
            myNode.OD_PRATING.EmulValue(100);
            myNode.OD_SERVICE_TIME.EmulValue(2578);
            myNode.OD_TAMB.EmulValue(55);
            myNode.OD_THERMAL_AGING.EmulValue(4567);
            myNode.OD_VOUT.EmulValue(output_voltage);
            myNode.OD_VIN.EmulValue(234);
            // Current equals power divided by voltage: 425 / 54 ≈ 7.87, computed in float.
            myNode.OD_IOUT.EmulValue( 8.5f * dcload / output_voltage);
        }

    }


    /// <summary>
    /// Rectifier node that only sets its LSS identity values and has no other emulated objects.
    /// </summary>
    public class EmulatedCordex4kW : EmulatedNode
    {
        /// <summary>
        /// Private here, unlike the other classes, so outside code can reach the node only through
        /// myCanOpenNode.
        /// </summary>
        private Node_Rectifier_Alpha myNode;


        public EmulatedCordex4kW(MinenorMonitoringGlobals _minenorMonitoringGlobals, List<EmulatedNode> _listOfNodes, uint _id)
            : base(_minenorMonitoringGlobals, _listOfNodes, _id)
        {
    
            myNode = new Node_Rectifier_Alpha(minenorMonitoringGlobals, (uint)_id);
            // Product code and vendor id come from the lss_SupportedDevices.RectCordex entry
            // (imported statically from LSS_MASTER), so the emulated identity equals that entry's
            // values.
            myNode.theCAnOpenStdEntry.OD_ProductCode.EmulValue( lss_SupportedDevices.RectCordex.product_id);
            myNode.theCAnOpenStdEntry.OD_VendorId.EmulValue( lss_SupportedDevices.RectCordex.vendor_id);
   
            myCanOpenNode = myNode;
        }
    }


    /// <summary>
    /// Same structure as Emulated850W, with 2600 in place of 850 and an extra OD_TMAX value.
    /// </summary>
    public class Emulated2600W : EmulatedNode
    {
        public Node_Rectifier myNode;


        public int dcload = 50;
        public int output_voltage= 54;

        public Emulated2600W(MinenorMonitoringGlobals _minenorMonitoringGlobals, List<EmulatedNode> _listOfNodes, uint _id)
            : base(_minenorMonitoringGlobals, _listOfNodes, _id)
        {
     
            myNode = new Node_Rectifier(minenorMonitoringGlobals, (uint)_id);
            myCanOpenNode = myNode;


            //Reading of SDO 1008h : 12NC_0 
            myNode.theStdOD.OD_HW12NC_0.EmulValue((uint)SomeFunctions.Convert4Chars('9', '4', '1', '1'));
            myNode.theStdOD.OD_HW12NC_1.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '0', '1', '0'));
            // Several 12NC characters are 'X' rather than digits, in both the hardware and
            // software words.
            myNode.theStdOD.OD_HW12NC_2.EmulValue((uint)SomeFunctions.Convert4Chars(' ', 'X', 'X', '0'));
            myNode.theStdOD.OD_HW12NC_3.EmulValue((uint)SomeFunctions.Convert4Chars('0', 'X', '\0', '\0'));

            //Reading of SDO 1009h : Hardware Revision
            myNode.theStdOD.OD_HWRev.EmulValue(4);
            myNode.theStdOD.OD_SW12NC_0.EmulValue((uint)SomeFunctions.Convert4Chars('4', '0', '0', '4'));
            myNode.theStdOD.OD_SW12NC_1.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '1', '1', '0'));
            myNode.theStdOD.OD_SW12NC_2.EmulValue((uint)SomeFunctions.Convert4Chars(' ', 'X', 'X', 'X'));
            myNode.theStdOD.OD_SW12NC_3.EmulValue((uint)SomeFunctions.Convert4Chars('X', 'X', '\0', '\0'));

            //Reading of SDO 100Bh : Software Revision
            myNode.theStdOD.OD_SWRev.EmulValue(3);

            //Reading of SDO 100Ch : MFG date 0
            myNode.theStdOD.OD_MFG_DATE0.EmulValue((uint)SomeFunctions.Convert4Chars('D', 'A', 'T', 'E'));

            //Reading of SDO 100Dh : MFG date 1
            myNode.theStdOD.OD_MFG_DATE1.EmulValue((uint)SomeFunctions.Convert4Chars('S', 'O', 'F', '\0'));

            //Reading of SDO 100Eh : MFG week and batch number 
            myNode.theStdOD.OD_MFG_WB.EmulValue(1200 + _id);


            //Reading of SDO 1021h : Product Name 0
            myNode.theStdOD.OD_PRODUCTNAME_0.EmulValue((uint)SomeFunctions.Convert4Chars('C', 'A', 'R', '2'));
            myNode.theStdOD.OD_PRODUCTNAME_1.EmulValue((uint)SomeFunctions.Convert4Chars('6', '4', '8', 'T'));
            myNode.theStdOD.OD_PRODUCTNAME_2.EmulValue((uint)SomeFunctions.Convert4Chars('N', '\0', 'R', '9'));
            myNode.theStdOD.OD_PRODUCTNAME_3.EmulValue((uint)SomeFunctions.Convert4Chars('C', 'A', 'R', '9'));
            myNode.theStdOD.OD_PRODUCTNAME_4.EmulValue((uint)SomeFunctions.Convert4Chars('C', 'A', 'R', '9'));



            // Temporary value of 8 until RefreshValues writes the computed current.
            myNode.OD_IOUT.EmulValue(8);

        }


        public void RefreshValues()
        {
            myNode.OD_ENERGY.EmulValue(2500);
            myNode.OD_FANSPEED.EmulValue(5400);
            // Integer division: 2600 / 54 gives 48.
            myNode.OD_IMAX.EmulValue(2600 / output_voltage);
            myNode.OD_PMAX.EmulValue(2600);
            myNode.OD_POUT.EmulValue(8.5f * dcload);
            myNode.OD_PRATING.EmulValue(100);
            myNode.OD_SERVICE_TIME.EmulValue(2578);
            myNode.OD_TAMB.EmulValue(55);
            myNode.OD_THERMAL_AGING.EmulValue(4567);
            // OD_TMAX is set only for this rectifier type.
            myNode.OD_TMAX.EmulValue(71);
            myNode.OD_VOUT.EmulValue(output_voltage);
            myNode.OD_VIN.EmulValue(234);
            // Same formula as the 850 W class: 425 / 54 ≈ 7.87 with the default fields.
            myNode.OD_IOUT.EmulValue(8.5f * dcload / output_voltage);
        }

    }
}
