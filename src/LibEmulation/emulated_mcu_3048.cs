/*
 * Emulates an MCU node with up to six rectifiers, with two node ids that get a reduced fixed set
 * of values. The constructor creates a Node_MCU, writes identification and configuration entries,
 * and calls RefreshValues. For node ids 102 and 103, RefreshValues writes a fixed raw DC mode, a
 * fixed battery current and the rectifier counts, then returns. Other ids go through the full
 * computation from dcload, batload, NumberOfRect and AC_FAILURE and also send PDO1 and PDO2 frames
 * to the CAN driver. Changing those fields only takes effect on the next RefreshValues call.
 */
using System.Collections.Generic;
using Minenor.LibCan;
using Minenor.LibCanOpen;
using Minenor.LibElements;

namespace Minenor.LibEmulation
{
    public class Emulated_MCU3048 : EmulatedNode
    {
        /// <summary>
        /// Node whose entries hold the emulated values; it is shared with the base class through
        /// myCanOpenNode.
        /// </summary>
        public Node_MCU myNode;

        /// <summary>
        /// Loads used by the current formulas; their sum drives the rectifier current in the float
        /// branch.
        /// </summary>
        public int dcload;
        public int batload;
        /// <summary>
        /// Default 6. It scales the currents, and the absent count is 6 minus this value.
        /// </summary>
        public uint NumberOfRect;
        /// <summary>
        /// Chooses the discharge branch; ignored for node ids 102 and 103, which return before it
        /// is read.
        /// </summary>
        public bool AC_FAILURE;

        public Emulated_MCU3048(MinenorMonitoringGlobals _minenorMonitoringGlobals, List<EmulatedNode> _listOfNodes, uint _id)
            : base(_minenorMonitoringGlobals, _listOfNodes, _id)
        {
            dcload = 55;
            batload = 10;
            NumberOfRect = 6;
            myNode = new Node_MCU(_minenorMonitoringGlobals, _id);
            myCanOpenNode = myNode;

            // Each identification entry stores Convert4Chars' uint for the given characters.
            myNode.theStdOD.OD_HW12NC_0.EmulValue((uint) '9'.Convert4Chars('4', '1', '3'));
            myNode.theStdOD.OD_HW12NC_1.EmulValue((uint) ' '.Convert4Chars('0', '6', '2'));
            myNode.theStdOD.OD_HW12NC_2.EmulValue((uint) ' '.Convert4Chars('6', '5', '0'));
            myNode.theStdOD.OD_HW12NC_3.EmulValue((uint) '0'.Convert4Chars('1'));
            myNode.theStdOD.OD_HWRev.EmulValue(1);
            myNode.theStdOD.OD_SW12NC_0.EmulValue((uint) 'S'.Convert4Chars('O', 'F', 'T'));
            myNode.theStdOD.OD_SW12NC_1.EmulValue((uint) ' '.Convert4Chars('0', '0', '0'));
            myNode.theStdOD.OD_SW12NC_2.EmulValue((uint) '0'.Convert4Chars('7', '0', ' '));
            myNode.theStdOD.OD_SW12NC_3.EmulValue((uint) '0'.Convert4Chars('0'));
            myNode.theStdOD.OD_SWRev.EmulValue(1);
            myNode.theStdOD.OD_MFG_DATE0.EmulValue((uint) 'D'.Convert4Chars('A', 'T', 'E'));
            myNode.theStdOD.OD_MFG_DATE1.EmulValue((uint) 'S'.Convert4Chars('O', 'F'));
            // Differs per node: id 102 yields 1302.
            myNode.theStdOD.OD_MFG_WB.EmulValue(1200 + _id);
            myNode.theStdOD.OD_PRODUCTNAME_0.EmulValue((uint) 'M'.Convert4Chars('C', 'U', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_1.EmulValue((uint) '6'.Convert4Chars('x', '2', '6'));
            myNode.theStdOD.OD_PRODUCTNAME_2.EmulValue((uint) '0'.Convert4Chars('0', 'W'));
            myNode.theStdOD.OD_PRODUCTNAME_3.EmulValue((uint) ' '.Convert4Chars(' ', ' ', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_4.EmulValue((uint) ' '.Convert4Chars(' ', ' ', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_5.EmulValue((uint) ' '.Convert4Chars(' ', ' ', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_6.EmulValue((uint) ' '.Convert4Chars(' ', ' ', ' '));
            myNode.theStdOD.OD_PRODUCTNAME_7.EmulValue((uint) ' '.Convert4Chars(' ', ' ', ' '));


            // Written before RefreshValues, which divides by it and copies it into CO_Vbus outside
            // AC failure.
            myNode.CO_Conf_Vbus_Float_25.EmulValue(54);
            myNode.CO_DigitalInputs.EmulValue(0);

            RefreshValues();
        }

        public void RefreshValues()
        {
            // Early exit: only the DC mode, battery current and rectifier counts are written, no
            // PDO frames are sent, and AC_FAILURE is not read.
            if (myNode.myNodeId == 102)
            {
                myNode.CO_DC_Mode.EmulValue(4);
                myNode.CO_Ibat.EmulValue(21f);
                myNode.CO_NumberRect_Max.EmulValue(6);
                myNode.CO_NumberRect_Present.EmulValue(NumberOfRect);
                myNode.CO_NumberRect_Absent.EmulValue(6 - NumberOfRect);
                myNode.CO_NumberRect_RemoteOff.EmulValue(0);
                myNode.CO_NumberRect_DCFail.EmulValue(0);
                myNode.CO_NumberRect_OVT.EmulValue(0);
                return;
            }

            // Same shortcut as id 102, differing only in the battery current, 25 instead of 21.
            if (myNode.myNodeId == 103)
            {
                myNode.CO_DC_Mode.EmulValue(4);
                myNode.CO_Ibat.EmulValue(25f);
                myNode.CO_NumberRect_Max.EmulValue(6);
                myNode.CO_NumberRect_Present.EmulValue(NumberOfRect);
                myNode.CO_NumberRect_Absent.EmulValue(6 - NumberOfRect);
                myNode.CO_NumberRect_RemoteOff.EmulValue(0);
                myNode.CO_NumberRect_DCFail.EmulValue(0);
                myNode.CO_NumberRect_OVT.EmulValue(0);
                return;
            }

            myNode.CO_NumberRect_Max.EmulValue(6);
            myNode.CO_NumberRect_Present.EmulValue(NumberOfRect);
            myNode.CO_NumberRect_Absent.EmulValue(6 - NumberOfRect);
            if (AC_FAILURE)
            {
                myNode.CO_NumberRect_Active.EmulValue(0);
                myNode.CO_NumberRect_ACFail.EmulValue(NumberOfRect);
                myNode.CO_Irectifiers.EmulValue(0);
                // With six rectifiers the default discharge current is -55*8.5/54*6 ≈ -51.94.
                myNode.CO_Ibat.EmulValue((-dcload*8.5f/myNode.CO_Conf_Vbus_Float_25.value)*NumberOfRect);
                myNode.CO_Vbus.EmulValue(49);
                myNode.CO_AlarmStateVector.EmulValue(32);
                // Frame sent after the value is stored, so it carries 32 as bytes 32,0,0,0.
                EmulatePDO2(myNode.CO_AlarmStateVector.value);

                myNode.CO_DC_Mode.EmulValue((uint)LibCanOpen.CanOpenNode.DCMode.Discharge);
                myNode.CO_Previous_DC_Mode.EmulValue((uint)LibCanOpen.CanOpenNode.DCMode.Float);
                EmulatePDO1((byte)myNode.CO_DC_Mode.value, (byte)myNode.CO_Previous_DC_Mode.value); 
            }
            else
            {
                myNode.CO_NumberRect_Active.EmulValue(NumberOfRect);
                myNode.CO_NumberRect_ACFail.EmulValue(0);
                // Defaults with six rectifiers: (65*8.5/54)*6 ≈ 61.39 for the rectifiers and
                // (10*8.5/54)*6 ≈ 9.44 for the battery.
                myNode.CO_Irectifiers.EmulValue(((dcload + batload)*8.5f/myNode.CO_Conf_Vbus_Float_25.value)*NumberOfRect);
                myNode.CO_Ibat.EmulValue((batload*8.5f/myNode.CO_Conf_Vbus_Float_25.value)*NumberOfRect);
                myNode.CO_Vbus.EmulValue(myNode.CO_Conf_Vbus_Float_25.value);
                myNode.CO_AlarmStateVector.EmulValue(0);
                EmulatePDO2(myNode.CO_AlarmStateVector.value);

                myNode.CO_DC_Mode.EmulValue((uint)LibCanOpen.CanOpenNode.DCMode.Float);
                myNode.CO_Previous_DC_Mode.EmulValue((uint)LibCanOpen.CanOpenNode.DCMode.Discharge);

                // The two mode bytes go out in PDO1 after both entries are written.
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

			uint rectpresbitval = 0;
			// Sets one low bit per rectifier: the default 6 gives 0b111111 = 63.
			for ( int rect = 0; rect < NumberOfRect; rect++) {
				rectpresbitval += (uint) 1 << rect;
			}

			myNode.CO_RECT_PRESENT.EmulValue(rectpresbitval);
			myNode.CO_RECT_DC_FAIL.EmulValue(0);
			myNode.CO_RECT_OVT.EmulValue(0);
			if ( AC_FAILURE) {
				// Every present rectifier is flagged as AC-failed by reusing the presence mask.
				myNode.CO_RECT_AC_FAIL.EmulValue(rectpresbitval);
			} else {
				myNode.CO_RECT_AC_FAIL.EmulValue(0);
			}

			myNode.CO_RECT_REMOTE_OFF.EmulValue(0);
        }

        public void EmulatePDO1(byte value1, byte value2)
        {
            CANMsg tnsCAN = new CANMsg();
            // The CANopen default COB-ID for transmit PDO1 is 0x180 plus the node id.
            tnsCAN.id = 384+id;
            tnsCAN.data[0] = value1;
            tnsCAN.data[1] = value2;
            tnsCAN.length = 2;
            minenorMonitoringGlobals.cANDriver.AddSimulatedReceivedMsg(tnsCAN);
        }

        public void EmulatePDO2(uint value)
        {
            CANMsg tnsCAN = new CANMsg();
            // The CANopen default COB-ID for transmit PDO2 is 0x280 plus the node id; the uint is
            // sent least significant byte first.
            tnsCAN.id = 640+id;
            tnsCAN.data[0] = (byte)(value & 255);
            tnsCAN.data[1] = (byte)((value >> 8) & 255);
            tnsCAN.data[2] = (byte)((value >> 16) & 255);
            tnsCAN.data[3] = (byte)((value >> 24) & 255);
            tnsCAN.length = 4;
            minenorMonitoringGlobals.cANDriver.AddSimulatedReceivedMsg(tnsCAN);
        }
    }
}
