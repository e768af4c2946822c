/*
 * Emulates an MCU node. The constructor creates a Node_MCU, sets identity and configuration
 * values, then calls RefreshValues once. RefreshValues derives rectifier counts, currents, bus
 * voltage, alarm vector and DC mode from dcload, batload, NumberOfRect and AC_FAILURE. It sends
 * the alarm vector and DC mode as PDO2 and PDO1 frames into the CAN driver's simulated receive
 * path. Changing the public fields has no effect until RefreshValues is called again.
 */
using System.Collections.Generic;
using Minenor.LibCan;
using Minenor.LibCanOpen;
using static Minenor.LibCanOpen.LSS_MASTER;
using Minenor.LibElements;


namespace Minenor.LibEmulation
{
    public class Emulated_MCU1x6 : EmulatedNode
    {
        public Node_MCU myNode;

		/// <summary>
		/// dcload and batload are each multiplied by 8.5 and divided by CO_Conf_Vbus_Float_25.value
		/// to give currents per rectifier.
		/// </summary>
		public int dcload = 55;
		public int batload = 10;
		/// <summary>
		/// Count of present rectifiers, checked against the fixed maximum of 4 in RefreshValues; it
		/// also sets how many low bits are set in the rectifier masks.
		/// </summary>
		public uint NumberOfRect = 4;

        /// <summary>
        /// Selects which of the two value sets RefreshValues writes, and whether the AC-fail mask
        /// is filled.
        /// </summary>
        public bool AC_FAILURE = false;


        public Emulated_MCU1x6(MinenorMonitoringGlobals _minenorMonitoringGlobals, List<EmulatedNode> _listOfNodes, uint _id)
            : base(_minenorMonitoringGlobals, _listOfNodes, _id)
        {
    
            myNode = new Node_MCU(minenorMonitoringGlobals, (uint)_id);
            myCanOpenNode = myNode;


            //Reading of SDO 1008h : 12NC_0 
            myNode.theStdOD.OD_HW12NC_0.EmulValue((uint)SomeFunctions.Convert4Chars('9', '4', '1', '3'));
            myNode.theStdOD.OD_HW12NC_1.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '0', '6', '0'));
            myNode.theStdOD.OD_HW12NC_2.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '1', '0', '1'));
            myNode.theStdOD.OD_HW12NC_3.EmulValue((uint)SomeFunctions.Convert4Chars('2', '1', '\0', '\0'));

            //Reading of SDO 1009h : Hardware Revision
            myNode.theStdOD.OD_HWRev.EmulValue( 1);

            //Reading of SDO 100Ah : Software 12NC
            myNode.theStdOD.OD_SW12NC_0.EmulValue((uint)SomeFunctions.Convert4Chars('S', 'O', 'F', 'T'));
            myNode.theStdOD.OD_SW12NC_1.EmulValue((uint)SomeFunctions.Convert4Chars(' ', '0', '0', '0'));
            myNode.theStdOD.OD_SW12NC_2.EmulValue((uint)SomeFunctions.Convert4Chars('0', '6', '9', ' '));
            myNode.theStdOD.OD_SW12NC_3.EmulValue((uint)SomeFunctions.Convert4Chars('0', '3', '\0', '\0'));

            //Reading of SDO 100Bh : Software Revision
            myNode.theStdOD.OD_SWRev.EmulValue( 1);

            //Reading of SDO 100Ch : MFG date 0
            myNode.theStdOD.OD_MFG_DATE0.EmulValue((uint)SomeFunctions.Convert4Chars('D', 'A', 'T', 'E'));

            //Reading of SDO 100Dh : MFG date 1
            myNode.theStdOD.OD_MFG_DATE1.EmulValue((uint)SomeFunctions.Convert4Chars('S', 'O', 'F', '\0'));
    

            //Reading of SDO 100Eh : MFG week and batch number 
            myNode.theStdOD.OD_MFG_WB.EmulValue(1200 + _id); 


            //Reading of SDO 1021h : Product Name 0
            myNode.theStdOD.OD_PRODUCTNAME_0.EmulValue((uint)SomeFunctions.Convert4Chars('M', 'C', 'U', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_1.EmulValue((uint)SomeFunctions.Convert4Chars('1', 'x', '6', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_2.EmulValue((uint)SomeFunctions.Convert4Chars(' ', ' ', '\0', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_3.EmulValue((uint)SomeFunctions.Convert4Chars(' ', ' ', ' ', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_4.EmulValue((uint)SomeFunctions.Convert4Chars(' ', ' ', ' ', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_5.EmulValue((uint)SomeFunctions.Convert4Chars(' ', ' ', ' ', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_6.EmulValue((uint)SomeFunctions.Convert4Chars(' ', ' ', ' ', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_7.EmulValue((uint)SomeFunctions.Convert4Chars(' ', ' ', ' ', ' '));

            // Must be set before RefreshValues, because every current there divides by this value;
            // the constructor keeps that order.
            myNode.CO_Conf_Vbus_Float_25.EmulValue(54.0f);

            //Reading of SDO 2080h : Digital inputs 
            myNode.CO_DigitalInputs.EmulValue( 0);

            myNode.CO_Conf_SoftSpecificID.EmulValue(1);


            // Called at the end of construction, so the node has measurements and has queued one
            // PDO2 and one PDO1 frame before any caller acts.
            RefreshValues();
        }


        /// <summary>
        /// Recomputes every dynamic object from the current field values; each call queues two new
        /// frames.
        /// </summary>
        public void RefreshValues()
        {
            myNode.CO_NumberRect_Max.EmulValue(4);
            myNode.CO_NumberRect_Present.EmulValue(NumberOfRect);
            // In uint arithmetic a NumberOfRect above 4 wraps around; for example, 5 gives
            // 4294967295.
            myNode.CO_NumberRect_Absent.EmulValue(4 - NumberOfRect);
            if (AC_FAILURE)
            {
                myNode.CO_NumberRect_Active.EmulValue(0);
                myNode.CO_NumberRect_ACFail.EmulValue(NumberOfRect);
                myNode.CO_Irectifiers.EmulValue( 0);
                // During AC failure the battery current is negative: -55 × 8.5 / 54 × 4 ≈ -34.63
                // with the defaults.
                myNode.CO_Ibat.EmulValue(-1 *dcload * 8.5f/ myNode.CO_Conf_Vbus_Float_25.value * NumberOfRect);
                myNode.CO_Vbus.EmulValue(49);
                myNode.CO_AlarmStateVector.EmulValue(32);
                // Reads the value back from the object, so the frame carries what the object
                // holds.
                EmulatePDO2(myNode.CO_AlarmStateVector.value);
                myNode.CO_DC_Mode.EmulValue( 3);
                myNode.CO_Previous_DC_Mode.EmulValue(0);
                // In both branches PDO2 is queued before PDO1; the two DC mode values are swapped
                // between branches (3 and 0 here, 0 and 3 below).
                EmulatePDO1((byte)myNode.CO_DC_Mode.value, (byte)myNode.CO_Previous_DC_Mode.value);
            }
            else
            {
                myNode.CO_NumberRect_Active.EmulValue(NumberOfRect);
                myNode.CO_NumberRect_ACFail.EmulValue(0);
                // Rectifier current covers load plus battery: (55 + 10) × 8.5 / 54 × 4 ≈ 40.93.
                myNode.CO_Irectifiers.EmulValue( ((dcload + batload) * 8.5f / myNode.CO_Conf_Vbus_Float_25.value) * NumberOfRect);
                // 10 × 8.5 / 54 × 4 ≈ 6.30.
                myNode.CO_Ibat.EmulValue(batload * 8.5f / myNode.CO_Conf_Vbus_Float_25.value * NumberOfRect);
                // Bus voltage equals the configured float voltage, 54, while in the AC-failure
                // branch it is fixed at 49.
                myNode.CO_Vbus.EmulValue(myNode.CO_Conf_Vbus_Float_25.value);
                myNode.CO_AlarmStateVector.EmulValue(0);
                EmulatePDO2(myNode.CO_AlarmStateVector.value);
                myNode.CO_DC_Mode.EmulValue(0);
                myNode.CO_Previous_DC_Mode.EmulValue(3);
                EmulatePDO1((byte)myNode.CO_DC_Mode.value, (byte)myNode.CO_Previous_DC_Mode.value);
            }
            

            myNode.CO_NumberRect_RemoteOff.EmulValue(0);
            myNode.CO_NumberRect_DCFail.EmulValue(0);
            myNode.CO_NumberRect_OVT.EmulValue(0);

            myNode.CO_MinutesSinceLastACFailBegin.EmulValue(10);
            myNode.CO_MinutesSinceLastACFailEnd.EmulValue(10);
            myNode.CO_MinutesSinceLastBatteryTest.EmulValue(1000);
            myNode.CO_BatteryTestState.EmulValue(0);
            myNode.CO_BatteryPreviousTestState.EmulValue(0);
            myNode.CO_BatteryChargeCapacity.EmulValue(100);
            myNode.CO_CalculatedMinutesAutonomy.EmulValue(90);
            myNode.CO_ActualBatteryCurrentIntegrationAs.EmulValue(200);
            myNode.CO_Temp_Bat.EmulValue(25);
            // Builds a mask with one bit per present rectifier; 4 rectifiers give 1+2+4+8 = 15.
            uint alloc = 0;
            for (int i = 0; i < NumberOfRect; i++)
                alloc += (uint)(1 << i);

            myNode.CO_RECT_PRESENT.EmulValue( alloc);

            myNode.CO_RECT_DC_FAIL.EmulValue(0);
            myNode.CO_RECT_OVT.EmulValue(0);

            // The same mask marks every present rectifier as AC-failed, keeping it consistent with
            // CO_NumberRect_ACFail.
            if (AC_FAILURE)
                myNode.CO_RECT_AC_FAIL.EmulValue(alloc);
            else
                myNode.CO_RECT_AC_FAIL.EmulValue(0);

            myNode.CO_RECT_REMOTE_OFF.EmulValue(0);

           
        }

        /// <summary>
        /// Sends two bytes on COB-ID 0x180 + id, the CANopen default TPDO1 range, with value1
        /// first.
        /// </summary>
        public void EmulatePDO1(byte value1, byte value2)
        {
            CANMsg mymsg = new CANMsg();

            mymsg.id = 0x0180 + id;
            mymsg.data[0] = value1;
            mymsg.data[1] = value2;
            mymsg.length = 2;

            minenorMonitoringGlobals.cANDriver.AddSimulatedReceivedMsg(mymsg);
        }

        /// <summary>
        /// Sends value in little-endian byte order on COB-ID 0x280 + id, the default TPDO2 range;
        /// for example, 32 becomes bytes 20 00 00 00.
        /// </summary>
        public void EmulatePDO2(uint value)
        {
            CANMsg mymsg = new CANMsg();

            mymsg.id = 0x0280 + id;
            mymsg.data[0] = (byte)(value & 0xFF);
            mymsg.data[1] = (byte)((value >> 8) & 0xFF);
            mymsg.data[2] = (byte)((value >> 16) & 0xFF);
            mymsg.data[3] = (byte)((value >> 24) & 0xFF);
            mymsg.length = 4;

            minenorMonitoringGlobals.cANDriver.AddSimulatedReceivedMsg(mymsg);
        }




    }
}
