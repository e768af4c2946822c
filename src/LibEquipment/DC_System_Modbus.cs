/*
 * Publishes the DC system's live state into a Modbus data store and acts on Modbus coil commands.
 * It also offers small lookups for alarm relays and rectifier current. UpdateModbusDatabase copies
 * each alarm state into the input discrete addressed by the alarm id. It then writes mode, clock,
 * voltages, currents, powers, rectifier counts, battery and battery-test values into fixed input
 * registers as scaled integers. Finally it scans a fixed list of coil ids, clears each set coil
 * and executes the control with the same id. The registers hold a snapshot of the class's shared
 * fields at the moment of the call.
 */
using System;
using Minenor.LibElements;
using Minenor.LibCan;
using Minenor.LibCanOpen;
using Minenor.LibModbus;
using Minenor.LibModbus.Data;


namespace Minenor.LibEquipment
{
    /// <summary>
    /// Summary description for DC_System.
    /// </summary>    
    public partial class DC_System : Equipment
    {
        public struct battery
        {
            public float current;
            public float power;
            public float temperature;
            public bool Force_Open_LVD;
            public bool Must_Open_LVD;
            public bool Must_Unlock_LVD;            
            public uint NumberOfString;
            public float currentString1;
            public float currentString2;
            public float currentString3;
        }

        public struct output
        {
            public float voltage;
            public float current;
            public float current_max;
            public float power;
            public float power_max;
            public float power_rating;
            public float power_load;
            public float current_load;
        }

        /// <summary>
        /// Returns the relay number of the alarm with this id, or 0 when no such alarm exists, so
        /// an unknown id reads the same as relay 0.
        /// </summary>
        public uint TryGetRelay(int id)
        {
            ElementAlarm tmp = GetElementAlarmByID(id);
            if (tmp != null)
                return (uint) tmp.relay_number;

            else
                return 0;
        }

        /// <summary>
        /// Only relay values 0 to 4 are stored; anything else, or an unknown id, is ignored without
        /// any error being returned.
        /// </summary>
        public void TrySetRelay(int id, int value)
        {
            ElementAlarm tmp = GetElementAlarmByID(id);
            if ((tmp != null)&&(value<5)&&(value>=0))
                tmp.relay_number = value;
        }


        /// <summary>
        /// Returns the output current of the rectifier keyed by id, or 0.0 when the id is absent or
        /// the lookup throws, so a missing rectifier reads like an idle one.
        /// </summary>
        public float TryGetRectifierCurrent(uint id)
        {
            try
            {
                if (DicoOfRectifiers.ContainsKey(id))
                {                   
                    return (DicoOfRectifiers[id].OutputCurrent);
                }

                return 0.0f;
            }
            catch (Exception)
            {
                return 0.0f;
            }        
        }

        public void UpdateModbusDatabase(DataStore aDataStore)
        {

            // Each alarm's on/off state goes to the input discrete whose address equals the alarm
            // id, so alarm ids must fall inside the discrete table.
            for (int i=0;i<this.TableAlarm.Count;i++)
            {
                aDataStore.InputDiscretes[this.TableAlarm[i].id] = this.TableAlarm[i].is_on;
            }



            aDataStore.InputRegisters[1] = (ushort)myDCMode;
            aDataStore.InputRegisters[2] = (ushort)myPreviousDCMode;


            aDataStore.InputRegisters[5] = (ushort)DateTime.Now.Day;
            aDataStore.InputRegisters[6] = (ushort)DateTime.Now.Month;
            aDataStore.InputRegisters[7] = (ushort)DateTime.Now.Year;

            aDataStore.InputRegisters[8] = (ushort)DateTime.Now.Hour;
            aDataStore.InputRegisters[9] = (ushort)DateTime.Now.Minute;
            aDataStore.InputRegisters[10] = (ushort)DateTime.Now.Second;

            // Values are scaled to fixed-point integers before the ushort cast: voltage in tenths
            // (53.5 V becomes 535), load in hundredths, and power in hundreds of units (2450
            // becomes 24); the cast truncates rather than rounds.
            aDataStore.InputRegisters[11] = (ushort)(the_output.voltage * (float) 10);
            aDataStore.InputRegisters[12] = (ushort)(DCSystemLoad * (float) 100);

            // Integer division turns minutes into whole hours, so 125 minutes is published as 2.
            aDataStore.InputRegisters[13] = (ushort)(MinutesSinceLastACFailBegin /(uint) 60);
            aDataStore.InputRegisters[14] = (ushort)(MinutesSinceLastACFailEnd /(uint) 60);

            aDataStore.InputRegisters[21] = (ushort)(the_output.power / (float)100);
            aDataStore.InputRegisters[22] = (ushort)(the_output.current * (float)10);
            aDataStore.InputRegisters[23] = (ushort)(the_output.power_max / (float)100);
            aDataStore.InputRegisters[24] = (ushort)(the_output.current_max * (float)10);

            aDataStore.InputRegisters[31] = (ushort)NumberRect_Max_Total;
            aDataStore.InputRegisters[32] = (ushort)NumberRect_Present;
            aDataStore.InputRegisters[33] = (ushort)NumberRect_Absent;
            aDataStore.InputRegisters[34] = (ushort)NumberRect_Active;
            aDataStore.InputRegisters[35] = (ushort)NumberRect_ACFail;
            aDataStore.InputRegisters[36] = (ushort)NumberRect_DCFail;
            aDataStore.InputRegisters[37] = (ushort)NumberRect_RemoteOff;
            aDataStore.InputRegisters[38] = (ushort)NumberRect_OVT;

            aDataStore.InputRegisters[41] = (ushort)(phase1_voltage * (float)10);
            aDataStore.InputRegisters[42] = (ushort)(phase2_voltage * (float)10);
            aDataStore.InputRegisters[43] = (ushort)(phase3_voltage * (float)10);

            aDataStore.InputRegisters[51] = (ushort)(the_output.power_load / (float)100);
            aDataStore.InputRegisters[52] = (ushort)(the_output.current_load * (float)10);

            // Battery current, power and temperature can be negative, so they pass through short
            // first to keep the two's complement pattern: -12.3 A times 10 is -123, stored as
            // 65413.
            aDataStore.InputRegisters[61] = (ushort)(short)(the_battery.current * (float)10);
            aDataStore.InputRegisters[62] = (ushort)(short)(the_battery.power / (float)100);

            aDataStore.InputRegisters[71] = (ushort)(short)(the_battery.temperature * (float)10);
            aDataStore.InputRegisters[72] = (ushort)myBatteryTestState;

            aDataStore.InputRegisters[73] = (ushort)(LastBatTest_Discharged_Capacity * (float)100);
            aDataStore.InputRegisters[74] = (ushort)LastBatTest_Discharged_Capacity_Ah;
            aDataStore.InputRegisters[75] = (ushort)(LastBatTest_FinalVoltage * (float)10);

            aDataStore.InputRegisters[151] = (ushort)(short)(Temperature_Ambient * (float)10);

            aDataStore.InputRegisters[161] = (ushort)(VSense_1 * (float)10);
            aDataStore.InputRegisters[162] = (ushort)(VSense_2 * (float)10);
            aDataStore.InputRegisters[163] = (ushort)(VSense_3 * (float)10);




            // Only these coil addresses are polled for commands; coils at other addresses are
            // never acted on.
            int[] ids = { 1,2,3,4,11,12,31,41,51};
            foreach (int id in ids)
            {
                try
                {
                    // A set coil is cleared before execution, so the command runs once per write
                    // even if execution throws; any exception, including one from a missing
                    // control for an id, is logged and the loop moves on to the next id.
                    if (aDataStore.CoilDiscretes[id])
                    {
                        aDataStore.CoilDiscretes[id] = false;

                        ElementControl theControl = GetElementControlByID(id);

                        // The control receives the value "1" together with the global license
                        // object.
                        theControl.ExecuteIfLicenceIsOk("1",minenorMonitoringGlobals.myLicense);

                        minenorMonitoringGlobals.debug.AddToList_Debug("Modbus Command Executed : " + id.ToString() + " : " + theControl.name);
                    }
                }
                catch (System.Exception ex)
                {
                    minenorMonitoringGlobals.debug.AddToList_Exceptions(ex);
                }
                
            }
        }
    }
}
