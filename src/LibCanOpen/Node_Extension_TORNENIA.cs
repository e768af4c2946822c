/*
 * Drives one CANopen extension node that reports cabinet sensors, two badge-and-lock access
 * channels and ten digital inputs. The constructor creates the object-dictionary entries and a
 * TPDO handler that unpacks each 7-byte PDO into them, forcing a UID read when an access request
 * is flagged; that read runs BadgeRQ_Callback, which may unlock a channel. RefreshSlow rewrites
 * the lock register, relocks channels whose auto-close timer ran out and pushes configured masks,
 * thresholds and the relay condition. The table overrides expose alarms, data, settings and
 * commands as closures over the fields; the alarm table must be built before the config table,
 * which reads the input alarms' names.
 */
using System;
using System.Collections.Generic;
using Minenor.LibElements;
using Minenor.LibTime;
using Minenor.ExpressionEvaluation;

namespace Minenor.LibCanOpen
{
    public class Node_Extension_TORNENIA : CanOpenNode
    {

        /// <summary>
        /// Selects this class for a node by a prefix test on its software info string, so text
        /// holding the prefix anywhere but at the start gives false, and an empty SW_Info gives
        /// false. SW_Info must be non-null, since StartsWith is called on it directly.
        /// </summary>
        public static bool Node_IsOfMyType(CanOpenNode anode)
        {
            return anode.SW_Info.StartsWith("SOFT 000003");
        }

        /// <summary>
        /// Alarm thresholds that the config table edits and the alarm rules read; the constructor
        /// gives the defaults. Because this is a struct held by value in theconfig, the config
        /// setters pass its fields by ref so the stored copy itself changes.
        /// </summary>
        private struct configurExtTORNENIA
        {
            //Alarms
            public float max_temperature ;
            public float min_temperature ;
            public float max_humidity;
            public float min_humidity;
            public float max_tiltX;
            public float max_tiltY;
            public uint max_score_vandalism;

        }

        #region ATTRIBUTES

        /// <summary>
        /// Single instance of the threshold struct; as a value-type field, its members are modified
        /// in place by the ref arguments in AddToConfigTable, and the alarm closures read the
        /// current values each time they run.
        /// </summary>
        configurExtTORNENIA theconfig;
        
        /// <summary>
        /// Set while a channel is held unlocked by a badge or a command. RefreshLockState treats a
        /// set flag as lock released, and RefreshSlow clears it through LockAccess1/2 once the
        /// matching auto-close timer has expired.
        /// </summary>
        private bool must_OpenAccess1 = false;
        private bool must_OpenAccess2 = false;
        /// <summary>
        /// Time of the latest badge UID read, set by BadgeRQ_Callback. Until a badge is presented,
        /// the initial DateTime(0) shows in the data table as 0001-01-01T00:00:00.
        /// </summary>
        public DateTime LastBR_Request = new DateTime(0);
        /// <summary>
        /// Auto-close timers, created only by UnlockAccess1/2, so they are null until the first
        /// unlock. RefreshSlow only reads one after testing the matching must_OpenAccess flag,
        /// which is set in the same method that creates the timer.
        /// </summary>
        private WaitForTicks access1_Ticks;
        private WaitForTicks access2_Ticks;


        //Configuration
        private string AllowedUIDAccess1 = "";
        /// <summary>
        /// UID lists for the two channels, separated by commas or semicolons, parsed afresh on each
        /// badge read by BadgeRQ_Callback. An empty list means any presented badge unlocks that
        /// channel.
        /// </summary>
        private string AllowedUIDAccess2 = "";
        /// <summary>
        /// Highest cabinet temperature seen since construction, raised in RefreshSlow; it starts at
        /// -50 so the first reading above that replaces it, and nothing in this class lowers it
        /// again.
        /// </summary>
        public float maxReachedTemp = -50f;

        /// <summary>
        /// Expected resting state of each digital input: the input's alarm fires when its bit
        /// differs from its flag. DiginNormallyClosedVector packs these flags into the expected
        /// door values that RefreshSlow sends to the node.
        /// </summary>
        private bool Digin1_NormallyClosed = true;
        private bool Digin2_NormallyClosed = true;
        private bool Digin3_NormallyClosed = true;
        private bool Digin4_NormallyClosed = true;
        private bool Digin5_NormallyClosed = true;
        private bool Digin6_NormallyClosed = true;
        private bool Digin7_NormallyClosed = true;
        private bool Digin8_NormallyClosed = true;
        private bool Digin9_NormallyClosed = true;
        private bool Digin10_NormallyClosed = true;

        //Expression evaluation
        public ExpressionEval eval_Relay1Energized;

        //Digital input alarms
        private ElementAlarm EA_GInput1;
        /// <summary>
        /// References kept to the ten input alarms so the config table can read and rename them;
        /// they stay null until AddToAlarmTable has run, which is why that table has to be built
        /// first.
        /// </summary>
        private ElementAlarm EA_GInput2;
        private ElementAlarm EA_GInput3;
        private ElementAlarm EA_GInput4;
        private ElementAlarm EA_GInput5;
        private ElementAlarm EA_GInput6;
        private ElementAlarm EA_GInput7;
        private ElementAlarm EA_GInput8;
        private ElementAlarm EA_GInput9;
        private ElementAlarm EA_GInput10;

        //OD FOR INPUTS

        public ODEnt_UInt OD_Status;        
        /// <summary>
        /// Entries filled by the TPDO handler: the status byte, the two access status bytes and the
        /// input and output words; OD_UID1 is instead read on demand when an access request
        /// arrives.
        /// </summary>
        public ODEnt_UInt OD_ACCESS1;
        public ODEnt_UInt OD_UID1;
        public ODEnt_UInt OD_ACCESS2;
        public ODEnt_UInt OD_gpi;
        public ODEnt_UInt OD_gpo;
        //OD FOR OUTPUTS
        public ODEnt_UInt OD_access_gpi_mask_1;
        public ODEnt_UInt OD_access_gpi_value_1;
        public ODEnt_UInt OD_access_gpi_mask_2;
        public ODEnt_UInt OD_access_gpi_value_2;
        //OD FOR GET SENSOR INFORMATION
        public ODEnt_Float OD_TEMP_CAB;        
        /// <summary>
        /// Sensor values converted by the delegates given in the constructor, plus the lock command
        /// register, the tilt calibration trigger, the vandalism score and its threshold register,
        /// and the badge reader error entry.
        /// </summary>
        public ODEnt_Float OD_TiltX;
        public ODEnt_Float OD_TiltY;
        public ODEnt_Float OD_RelHumidity;
        public ODEnt_UInt OD_Assert_Lock;
        public ODEnt_UInt OD_CALIBRATION_TILT0;
        public ODEnt_UInt OD_ASHOCK; 
        public ODEnt_UInt OD_ASHOCKMAX;
        public ODEnt_UInt OD_badgeReaderError;
   
  
        #endregion

        #region STATUS PROPERTY
        //uint Status[1] Input device status
        //uint AccessStatus1[1] First access control status
        //uint AccessStatus2[1] Second access control status

        //STATUS PROPERTY

        //bit 0 Temperature alarm maximum
        //bit 1 Humidity alarm maximum
        //bit 2 Water heating cable alarm
        //bit 3 Inclination alarm
        //bit 4 Vandalism alarm
        //bit 5 to 7 Not used
        public bool STATUS_TCAB_ALARM { get { return SomeFunctions.byteToBool(OD_Status.value & 0x01); } }
        /// <summary>
        /// Each flag masks one bit of the status byte the TPDO writes into OD_Status; 0x10 tests
        /// bit 4, the vandalism flag that alarm 41 follows, and 0x04 the water flag behind alarm
        /// 21.
        /// </summary>
        public bool STATUS_HUMIDITY_ALARM { get { return SomeFunctions.byteToBool(OD_Status.value & 0x02); } }
        public bool STATUS_WATER_ALARM { get { return SomeFunctions.byteToBool(OD_Status.value & 0x04); } }
        public bool STATUS_TILT_ALARM { get { return SomeFunctions.byteToBool(OD_Status.value & 0x08); } }
        public bool STATUS_VANDALISM_ALARM { get { return SomeFunctions.byteToBool(OD_Status.value & 0x10); } }

        //bit 0 Access 1 Door 1 status (1 = open)
        //bit 1 Access 1 Lock 1 status (1 = open)
        //bit 2 Access 1 Lock 1 enabled (1 = enabled)
        //bit 3 Access 1 Lock 1 open timeout (1 = timeout)
        //bit 4 Access 1 reader tamper (1 =error)
        //bit 5 Access 1 Access request (1 = request)
        //bit 6 to 7 Not used
        public bool ACCESS1_DOOR1_OPEN { get { return SomeFunctions.byteToBool(OD_ACCESS1.value & 0x01); } }
        /// <summary>
        /// Same bit pattern for channel 1. The reader failure bit (0x10) also feeds
        /// RefreshLockState for both channels and alarm 51, and the TPDO handler checks the request
        /// bit (0x20) to force a UID read.
        /// </summary>
        public bool ACCESS1_LOCK1_OPEN { get { return SomeFunctions.byteToBool(OD_ACCESS1.value & 0x02); } }
        public bool ACCESS1_LOCK1_ENABLED { get { return SomeFunctions.byteToBool(OD_ACCESS1.value & 0x04); } }
        public bool ACCESS1_LOCK1_TIMEOUT { get { return SomeFunctions.byteToBool(OD_ACCESS1.value & 0x08); } }
        public bool ACCESS1_READER1_FAILED { get { return SomeFunctions.byteToBool(OD_ACCESS1.value & 0x10); } }

        public bool ACCESS1_ACCESS1_REQUEST { get { return SomeFunctions.byteToBool(OD_ACCESS1.value & 0x20); } }

        //bit 0 Access 2 Door 2 status (1 = open)
        //bit 1 Access 2 Lock 2 status (1 = open)
        //bit 2 Access 2 Lock 2 enabled (1 = enabled)
        //bit 3 Access 2 Lock 2 open timeout (1 = timeout)
        //bit 4 Access 2 reader tamper (1 =error)
        //bit 5 Access 2 Access request (1 = request)
        //bit 6 to 7 Not used
        public bool ACCESS2_DOOR2_OPEN { get { return SomeFunctions.byteToBool(OD_ACCESS2.value & 0x01); } }
        /// <summary>
        /// Channel 2 flags read the same bit positions from OD_ACCESS2.
        /// </summary>
        public bool ACCESS2_LOCK2_OPEN { get { return SomeFunctions.byteToBool(OD_ACCESS2.value & 0x02); } }
        public bool ACCESS2_LOCK2_ENABLED { get { return SomeFunctions.byteToBool(OD_ACCESS2.value & 0x04); } }
        public bool ACCESS2_LOCK2_TIMEOUT { get { return SomeFunctions.byteToBool(OD_ACCESS2.value & 0x08); } }
        public bool ACCESS2_READER2_FAILED { get { return SomeFunctions.byteToBool(OD_ACCESS2.value & 0x10); } }
        public bool ACCESS2_ACCESS2_REQUEST { get { return SomeFunctions.byteToBool(OD_ACCESS2.value & 0x20); } }

        //bit 0 Digital Input 1
        //bit 1 Digital Input 2
        //bit 2 Digital Input 3
        //bit 3 Digital Input 4
        //bit 4 Digital Input 5
        //bit 5 Digital Input 6
        //bit 6 Digital Input 7
        //bit 7 Digital Input 8
        //bit 8 Digital Input 9
        //bit 9 Digital Input 10
        //bit 10 to 15 Not used
        public bool DigInput1 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x001); } }
        /// <summary>
        /// Input N is bit N-1 of the 16-bit OD_gpi word that the TPDO assembles from bytes 3 and 4,
        /// so input 1 tests 0x001 and input 10 tests 0x200.
        /// </summary>
        public bool DigInput2 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x002); } }
        public bool DigInput3 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x004); } }
        public bool DigInput4 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x008); } }
        public bool DigInput5 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x010); } }
        public bool DigInput6 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x020); } }
        public bool DigInput7 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x040); } }
        public bool DigInput8 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x080); } }
        public bool DigInput9 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x100); } }
        public bool DigInput10 { get { return SomeFunctions.byteToBool(OD_gpi.value & 0x200); } }

        /// <summary>
        /// Packs the ten NormallyClosed flags into a word with input N at bit N-1, the same layout
        /// as OD_gpi. With every flag at its default true the result is 0x03FF (1023); clearing
        /// Digin7 alone gives 1023 - 64 = 959.
        /// </summary>
        private ushort DiginNormallyClosedVector
        {
            get
            {
                ushort diginvector = 0;
                if (Digin1_NormallyClosed) diginvector++ ;
                if (Digin2_NormallyClosed) diginvector+=2 ;
                if (Digin3_NormallyClosed) diginvector+=4 ;
                if (Digin4_NormallyClosed) diginvector+=8 ;
                if (Digin5_NormallyClosed) diginvector+=16 ;
                if (Digin6_NormallyClosed) diginvector+=32 ;
                if (Digin7_NormallyClosed) diginvector+=64 ;
                if (Digin8_NormallyClosed) diginvector+=128 ;
                if (Digin9_NormallyClosed) diginvector+=256;
                if (Digin10_NormallyClosed) diginvector+=512;
                return diginvector;
            }
        }

        /// <summary>
        /// Turns a door mask into the 1-based input numbers of its set bits, lowest first, by
        /// testing the low bit and halving sixteen times. 0x0340 is 832 = 64 + 256 + 512, bits 6, 8
        /// and 9, so it yields "7,9,10"; a mask of 0 yields an empty string.
        /// </summary>
        private string BitDoorsToString(ushort attributValue)
        {
            string res = "";
            for (int i = 0; i < 16; i++)
            {
                if (attributValue % 2 == 1)
                {
                    if (res != "") res += ",";
                    res += (i + 1).ToString();
                }
                attributValue /= 2;
            }
            return res;
        }
        /// <summary>
        /// Inverse of BitDoorsToString, used by the door-input settings. A null string leaves the
        /// mask unchanged. Otherwise each comma-separated piece is parsed with bounds 1 and 10
        /// handed to the parser, and each nonzero result N adds 1 &lt;&lt; (N-1): "7,9,10" gives 64
        /// + 256 + 512 = 0x0340. Pieces that leave currentInt at 0 add nothing.
        /// </summary>
        public void StringToBitDoors(string astring, ref ushort doors)
        {
            if (astring == null)
            {
                return;
            }
            // The empty case does not return: the loop below still runs, and its result is what
            // finally ends up in doors.
            if (astring == "")
            {
                doors = 0;
            }
            string[] tabNumberString = astring.Split(new char[] { ',' });

            int newAttrValue = 0;
            for (int i = 0; i < tabNumberString.Length; i++)
            {
                uint currentInt = 0;
                SomeFunctions.TryParseAndWriteUInt(tabNumberString[i], ref currentInt, 1, 10);
                if (currentInt != 0)
                {
                    // Input 1 maps to shift 0 and input 10 to shift 9, matching the bit layout of
                    // OD_gpi and DiginNormallyClosedVector.
                    newAttrValue += 1 << ((int)currentInt - 1);
                }
            }
            doors = (ushort)(newAttrValue);

        }


        /// <summary>
        /// Auto-close delays in seconds, 30 by default and bounded to 0..1000 by their settings.
        /// UnlockAccess1/2 read them when starting a timer, so a change affects only later unlocks,
        /// not one already running.
        /// </summary>
        public uint AutoCloseAccess1Time = 30;
        public uint AutoCloseAccess2Time = 30;

        ushort Access1Doors = 0x0340;//inputs 7,9,10 are "Access 1 Doors"
        ushort Access2Doors = 0x0080;//input 8 is "Access 2 Doors"
        bool AccessControl1Enabled = false;
        bool AccessControl2Enabled = false;
        /// <summary>
        /// When true, a failed badge reader releases the lock in RefreshLockState. Both flags are
        /// tested against the reader failure bit of OD_ACCESS1.
        /// </summary>
        bool AccessControl1DisabledIfBR1Failure = true;
        bool AccessControl2DisabledIfBR1Failure = true;
        #endregion

        #region LOCK ACCESS FUNCTION
        /// <summary>
        /// Holds lock 1 released for AutoCloseAccess1Time seconds: sets the flag, restarts the
        /// timer (so a second badge during the window extends it), logs an event when an equipment
        /// link exists, and writes the new lock mask at once. With a delay of 0 the next
        /// RefreshSlow relocks immediately.
        /// </summary>
        public void UnlockAccess1()
        {
            must_OpenAccess1 = true;
            access1_Ticks = new WaitForTicks(new TimeSpan(0, 0, (int)AutoCloseAccess1Time));
            if (myEquipmentLink != null)
            {
                myEquipmentLink.AddEvent(new ElementEvent(myEquipmentLink.GetUniqueEventID(), "Electronic Lock 1 Disabled", SomeEnum.severity_type.none));

            }
            RefreshLockState();
        }
        /// <summary>
        /// Channel 2 counterpart of UnlockAccess1, with its own flag, timer, delay and event text.
        /// </summary>
        public void UnlockAccess2()
        {
            must_OpenAccess2 = true;
            access2_Ticks = new WaitForTicks(new TimeSpan(0, 0, (int)AutoCloseAccess2Time));
            if (myEquipmentLink != null)
            {
                myEquipmentLink.AddEvent(new ElementEvent(myEquipmentLink.GetUniqueEventID(), "Electronic Lock 2 Disabled", SomeEnum.severity_type.none));

            }
            RefreshLockState();
        }
        /// <summary>
        /// Ends a hold by clearing the flag and rewriting the lock mask; the timer is left
        /// untouched because RefreshSlow only reads it while the flag is set. Called by RefreshSlow
        /// on timeout and by the Lock Door 1 command, and it logs its event even when the lock was
        /// not being held.
        /// </summary>
        public void LockAccess1()
        {
            must_OpenAccess1 = false;
            RefreshLockState();
            if (myEquipmentLink != null)
            {
                myEquipmentLink.AddEvent(new ElementEvent(myEquipmentLink.GetUniqueEventID(), "Electronic Lock 1 Enabled", SomeEnum.severity_type.none));

            }
        }

        /// <summary>
        /// Channel 2 counterpart of LockAccess1, called from RefreshSlow and the Lock Door 2
        /// command.
        /// </summary>
        public void LockAccess2()
        {
            must_OpenAccess2 = false;
            RefreshLockState();
            if (myEquipmentLink != null)
            {
                myEquipmentLink.AddEvent(new ElementEvent(myEquipmentLink.GetUniqueEventID(), "Electronic Lock 2 Enabled", SomeEnum.severity_type.none));

            }
        }

        /// <summary>
        /// Computes the two-bit lock command and writes it to OD_Assert_Lock: starting from 3, bit
        /// 0 is removed for channel 1 and bit 1 for channel 2 whenever that lock should be
        /// released. With both channels enabled, the reader working and only channel 1 held open,
        /// the result is 3 - 1 = 2. With the default settings both channels are disabled, so 0 is
        /// written.
        /// </summary>
        public void RefreshLockState()
        {
            //0 = acces 2 disabled / acces 1 disabled
            //1 = acces 2 disabled / acces 1 enabled
            //2 = acces 2 enabled / acces 1 disabled
            //3 = acces 2 enabled / acces 1 enabled
            //(STD_ODPar.Assert_Lock)
            byte mask = 3;
            // A lock is released if it is held open, its access control is disabled, or the reader
            // has failed with the failure option set; any one condition suffices, and each channel
            // subtracts at most once, which keeps the mask within 0..3.
            if (must_OpenAccess1 || !AccessControl1Enabled ||(AccessControl1DisabledIfBR1Failure && ACCESS1_READER1_FAILED)) 
                mask--;
            // Subtracting 2 clears bit 1 only, independent of channel 1: both released gives 3 - 1
            // - 2 = 0.
            if (must_OpenAccess2 || !AccessControl2Enabled || (AccessControl2DisabledIfBR1Failure && ACCESS1_READER1_FAILED)) 
                mask-=2;
            // Written on every call, even when the value has not changed; RefreshSlow relies on
            // this to repeat the command every 30 seconds.
            OD_Assert_Lock.Write(mask);
        }

        #endregion

        /// <summary>
        /// The first expiry is one second away so the lock mask is sent soon after construction;
        /// RefreshSlow then replaces this timer with 30-second ones.
        /// </summary>
        WaitForTicks WaitTicks_RefreshLockState = new WaitForTicks(TimeSpan.FromSeconds(1));
        /// <summary>
        /// Periodic work of the node. The lock mask is rewritten before the timeouts are checked,
        /// so a relock in the same pass writes a second, updated mask. This override calls
        /// myEquipmentLink without a null test, so it needs the link to be set.
        /// </summary>
        public override void RefreshSlow()
        {

            //rewrite the lock state every 30s in case it was missed...
            if (WaitTicks_RefreshLockState.TimeIsUp)
            {
                // A new timer is created each time the old one expires, giving a repeat period of
                // 30 seconds measured from this pass.
                WaitTicks_RefreshLockState = new WaitForTicks(TimeSpan.FromSeconds(30));

                RefreshLockState();
            }

            // must_OpenAccess1 is tested first so the timer is only read after an unlock has
            // created it; the short-circuit && skips the timer otherwise.
            if (must_OpenAccess1 && access1_Ticks.TimeIsUp)
                LockAccess1();
            if (must_OpenAccess2 && access2_Ticks.TimeIsUp)
                LockAccess2();


            // Running maximum only, compared against the converted cabinet temperature on each
            // pass.
            if (OD_TEMP_CAB.value > maxReachedTemp) maxReachedTemp = OD_TEMP_CAB.value;
            
            // Pushes the vandalism threshold, both door masks and the door expected values through
            // the equipment link on every pass, so settings edited in the config table reach the
            // node on the next refresh.
            myEquipmentLink.CheckAndUpdateIfNecessary(theconfig.max_score_vandalism, OD_ASHOCKMAX);
            myEquipmentLink.CheckAndUpdateIfNecessary(Access1Doors, OD_access_gpi_mask_1);
            myEquipmentLink.CheckAndUpdateIfNecessary(Access2Doors, OD_access_gpi_mask_2);
            // Expected door values are the NormallyClosed bits restricted to each mask: with
            // defaults 0x03FF & 0x0340 = 0x0340 for channel 1 and 0x03FF & 0x0080 = 0x0080 for
            // channel 2.
            myEquipmentLink.CheckAndUpdateIfNecessary((uint)(DiginNormallyClosedVector & Access1Doors), OD_access_gpi_value_1);
            myEquipmentLink.CheckAndUpdateIfNecessary((uint)(DiginNormallyClosedVector & Access2Doors), OD_access_gpi_value_2);

            //Default Plc Boolean condition to energize the relay 1 is a False...
            
            uint tempRelayS_I1 = 0;
            // Bit 0 of the output word is set when the relay 1 expression evaluates true; the
            // default expression "False" leaves 0. Any exception from evaluation or from the
            // update is swallowed, and OD_gpo is then not updated on this pass.
            try
            {
                if (myEquipmentLink.GetBoolFromEval(ref eval_Relay1Energized))
                    tempRelayS_I1 += 1;

                // Only bit 0 is ever set here, so any other output bits are written as 0.
                myEquipmentLink.CheckAndUpdateIfNecessary(tempRelayS_I1, OD_gpo);
            }
            catch (Exception)
            {
            }
            

        }
        /// <summary>
        /// The description table is filled by the base class helper only; this node adds no entries
        /// of its own.
        /// </summary>
        public override void AddToDescriptionTable(List<ElementDescription> TableDescription)
        {
            AddDaltaliaStandardDescriptionTable(TableDescription);
        }
        /// <summary>
        /// Registers the alarms with fixed ids: 1-3 temperature, 11-12 humidity, 21 water, 31-32
        /// tilt, 41 vandalism, 51 badge reader, 71-80 digital inputs. Each rule is a closure
        /// evaluated later against the current OD values and theconfig, so threshold edits take
        /// effect without rebuilding the table.
        /// </summary>
        public override void  AddToAlarmTable(List<ElementAlarm> TableAlarm)
        {
            // The upper bound of 200 keeps readings above 200, which alarm 3 reports as a sensor
            // failure, out of this alarm.
            new ElementAlarm(TableAlarm, 1, "Cabinet Temperature High",
                        SomeEnum.severity_type.major, 0,
                        new ElementAlarm.ActivationRules(delegate(){
                            return     OD_TEMP_CAB.value > theconfig.max_temperature && 
                                        OD_TEMP_CAB.value < 200;
                        }),
                        "The temperature of the cabinet is too high.");

            // A reading below -60 also raises alarm 3 as a sensor failure, and this alarm too
            // whenever min_temperature is above the reading, as with the default -5.
            new ElementAlarm(TableAlarm, 2, "Cabinet Temperature Low",
                        SomeEnum.severity_type.major, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                            return OD_TEMP_CAB.value < theconfig.min_temperature; 
                        }),
                        "The temperature of the cabinet is too low.");

            // Fires on readings outside -60..200, which the rules treat as a faulty sensor rather
            // than a real temperature.
            new ElementAlarm(TableAlarm, 3, "Cabinet Temperature Sensor Fail",
                        SomeEnum.severity_type.minor, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                            return OD_TEMP_CAB.value < -60 || OD_TEMP_CAB.value > 200;
                        }),
                        "The cabinet temperature sense is defect.");

            // Humidity alarms compare the converted relative humidity with theconfig; with the
            // defaults, alarm 11 fires above 80 percent.
            new ElementAlarm(TableAlarm, 11, "Cabinet Humidity High",
                        SomeEnum.severity_type.major, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                            return OD_RelHumidity.value > theconfig.max_humidity;
                        }),
                        "The cabinet humidity is too high");

            new ElementAlarm(TableAlarm, 12, "Cabinet Humidity Low",
                        SomeEnum.severity_type.major, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                            return OD_RelHumidity.value < theconfig.min_humidity;
                        }),
                        "The cabinet humidity is too low");

            // Follows the water bit of OD_Status; no threshold is applied on this side.
            new ElementAlarm(TableAlarm, 21, "Water Detection Alarm",
                        SomeEnum.severity_type.major, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                        return STATUS_WATER_ALARM;
                        }),
                        "Water is detected by the water sensor.");

            // Tilt is compared by absolute value, so both -12 and 12 exceed the default limit of
            // 10 degrees.
            new ElementAlarm(TableAlarm, 31 , "Tilt X Alarm",
                        SomeEnum.severity_type.major, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                        return Math.Abs(OD_TiltX.value) > theconfig.max_tiltX;
                        }),
                        "The X-tilt absolute value is too high");

            new ElementAlarm(TableAlarm, 32, "Tilt Y Alarm",
                        SomeEnum.severity_type.major, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                        return Math.Abs(OD_TiltY.value) > theconfig.max_tiltY;
                        }),
                        "The Y-tilt absolute value is too high");

            // Follows the node's own vandalism bit in OD_Status rather than comparing OD_ASHOCK
            // here; the threshold reaches the node through OD_ASHOCKMAX in RefreshSlow.
            new ElementAlarm(TableAlarm, 41, "Vandalism Alarm",
                        SomeEnum.severity_type.major, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                        return STATUS_VANDALISM_ALARM;
                        }),
                        "The vandalism score is too high");

            // Raised from bit 4 of OD_ACCESS1, the same flag that can release both locks in
            // RefreshLockState.
            new ElementAlarm(TableAlarm, 51, "Badge Reader Failure",
                        SomeEnum.severity_type.major, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                        return ACCESS1_READER1_FAILED;
                        }),
                        "The badge reader is defect or not connected");

            // Each input alarm fires when the input differs from its NormallyClosed flag: with the
            // default true, input 1 reading 0 raises alarm 71, and with the flag set to false,
            // reading 1 does. The returned objects are kept so the config table can rename them.
            EA_GInput1 = new ElementAlarm(TableAlarm, 71, "General Input 1",
                        SomeEnum.severity_type.warning, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                        return (this.DigInput1 != Digin1_NormallyClosed);
                        }),
                        "Alarm related to digital input 1");

            EA_GInput2 =new ElementAlarm(TableAlarm, 72, "General Input 2",
                        SomeEnum.severity_type.warning, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                     return (this.DigInput2 != Digin2_NormallyClosed);
                        }),
                        "Alarm related to digital input 2");
            EA_GInput3 =new ElementAlarm(TableAlarm, 73, "General Input 3",
                        SomeEnum.severity_type.warning, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                     return (this.DigInput3 != Digin3_NormallyClosed);
                        }),
                        "Alarm related to digital input 3");

            EA_GInput4 = new ElementAlarm(TableAlarm, 74, "General Input 4",
                        SomeEnum.severity_type.warning, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                     return (this.DigInput4 != Digin4_NormallyClosed);
                        }),
                        "Alarm related to digital input 4");

            EA_GInput5 = new ElementAlarm(TableAlarm, 75, "General Input 5",
                        SomeEnum.severity_type.warning, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                     return (this.DigInput5 != Digin5_NormallyClosed);
                        }),
                        "Alarm related to digital input 5");

            EA_GInput6 = new ElementAlarm(TableAlarm, 76, "General Input 6",
                        SomeEnum.severity_type.warning, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                     return (this.DigInput6 != Digin6_NormallyClosed);
                        }),
                        "Alarm related to digital input 6");

            // Inputs 7 to 10 carry door titles; 7, 9 and 10 are in the default Access1Doors mask
            // and 8 in Access2Doors, but these alarms test only the NormallyClosed flag, not the
            // masks.
            EA_GInput7 = new ElementAlarm(TableAlarm, 77, "Door 1 Open",
                        SomeEnum.severity_type.warning, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                     return (this.DigInput7 != Digin7_NormallyClosed);
                        }),
                        "Alarm related to digital input 7, used for access control by default");

            EA_GInput8 = new ElementAlarm(TableAlarm, 78, "Door 2 Open",
                        SomeEnum.severity_type.warning, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                     return (this.DigInput8 != Digin8_NormallyClosed);
                        }),
                        "Alarm related to digital input 8, used for access control by default");

            EA_GInput9 = new ElementAlarm(TableAlarm, 79, "Door 3 Open",
                        SomeEnum.severity_type.warning, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                     return (this.DigInput9 != Digin9_NormallyClosed);
                        }),
                        "Alarm related to digital input 9, used for access control by default");

            EA_GInput10 = new ElementAlarm(TableAlarm, 80, "Door 4 Open",
                        SomeEnum.severity_type.warning, 0,
                        new ElementAlarm.ActivationRules(delegate()
                        {
                     return (this.DigInput10 != Digin10_NormallyClosed);
                        }),
                        "Alarm related to digital input 10, used for access control by default");
        }
        /// <summary>
        /// Registers read-only data points with ids 1 to 63; each gives a text formatter and a
        /// typed getter, both closures over the live OD values. The boolean before each description
        /// is true for the sensor values and false for the badge and lock entries.
        /// </summary>
        public override void AddToDataTable(List<ElementData> TableData)
        {
            // F1 rounds to one decimal in the shared number format: 23.46 shows as 23.5.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 1, "Cabinet Temperature", "Sensors", "",
                SomeEnum.Unit.DegreeCelcius, delegate()
                                {
                                    return this.OD_TEMP_CAB.value.ToString("F1", MinenorStaticVars.theNumberFormat);
                        }, delegate () 
                        {
                            return OD_TEMP_CAB.value;
                        }, true,
                        "The temperature in the cabinet");

            // Humidity, tilt and the values below use the default ToString with the shared format
            // provider, so their decimals are not fixed.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 11, "Relative Humidity", "Sensors", "",
                SomeEnum.Unit.percent, delegate()
                {
                    return this.OD_RelHumidity.value.ToString(MinenorStaticVars.theNumberFormat);
                }, delegate () 
                        {
                            return OD_RelHumidity.value;
                        }, true,
                        "The relative humidity in the cabinet");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 21, "Tilt X", "Sensors", "",
                SomeEnum.Unit.Degree, delegate()
                {
                    return OD_TiltX.value.ToString(MinenorStaticVars.theNumberFormat);
                }, delegate () 
                        {
                            return OD_TiltX.value;
                        }, true,
                        "The tilt-X value");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 22, "Tilt Y", "Sensors", "",
                SomeEnum.Unit.Degree, delegate()
                {
                    return OD_TiltY.value.ToString(MinenorStaticVars.theNumberFormat);
                }, delegate () 
                        {
                            return OD_TiltY.value;
                        }, true,
                        "The tilt-Y value");

            // OD_ASHOCK is an unsigned integer, cast to float for the typed getter.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 31, "Vandalism Score", "Sensors", "",
                SomeEnum.Unit.None, delegate()
                {
                    return OD_ASHOCK.value.ToString();
                }, delegate () 
                        {
                            return (float)OD_ASHOCK.value;
                        }, true,
                        "The vandalism score. This depends of the cabinet acceleration over time.");

            // The badge UID is shown as a decimal number, the same form BadgeRQ_Callback expects
            // in the allowed UID lists.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 41, "Last UID Badge Reader", "Badge Reader", "",
                SomeEnum.Unit.None, delegate()
                {
                    return OD_UID1.value.ToString();
                }, delegate () 
                        {
                            return OD_UID1.value;
                        }, false,
                        "The last uid value read by the badge reader");

            // Uses the sortable "s" format of the local time that BadgeRQ_Callback took from
            // DateTime.Now.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 42, "Last Time Badge Reader", "Badge Reader", "",
                SomeEnum.Unit.None, delegate()
                {
                    return LastBR_Request.ToString("s");
                }, delegate () 
                        {
                            return LastBR_Request;
                        }, false,
                        "The date and time at which the badge reader has been used");

            

            // Lock bits are read from OD_ACCESS1 and OD_ACCESS2 as last received by the TPDO
            // handler.
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 52, "Lock 1 Open", "Access Control 1", "",
                SomeEnum.Unit.None, delegate()
                {
                    return ACCESS1_LOCK1_OPEN.ToString();
                }, delegate () 
                        {
                            return ACCESS1_LOCK1_OPEN;
                        }, false,
                        "The lock 1 is mechanically closed");
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 53, "Lock 1 Enabled", "Access Control 1", "",
                SomeEnum.Unit.None, delegate()
                {
                    return ACCESS1_LOCK1_ENABLED.ToString();
                }, delegate () 
                        {
                            return ACCESS1_LOCK1_ENABLED;
                        }, false,
                        "The access control 1 is enabling the electronic lock 1");

            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 62, "Lock 2 Open", "Access Control 2", "",
                SomeEnum.Unit.None, delegate()
                {
                    return ACCESS2_LOCK2_OPEN.ToString();
                }, delegate () 
                        {
                            return ACCESS2_LOCK2_OPEN;
                        }, false,
                        "The lock 2 is mechanically closed");
            new ElementData(TableData, minenorMonitoringGlobals.elementDataRecords, 63, "Lock 2 Enabled", "Access Control 2", "",
                SomeEnum.Unit.None, delegate()
                {
                    return ACCESS2_LOCK2_ENABLED.ToString();
                }, delegate () 
                        {
                            return ACCESS2_LOCK2_ENABLED;
                        }, false,
                        "The access control 2 is enabling the electronic lock 2");
        } 
        

        
        /// <summary>
        /// Registers editable settings, each with a getter and a setter closure over this object's
        /// fields; most setters return OK in every case. Arguments such as the current-value range
        /// strings are evaluated once here, when the table is built. The digital input name entries
        /// read EA_GInputN, so AddToAlarmTable must have run first.
        /// </summary>
        public override void AddToConfigTable(List<ElementConfig> TableConfig)
        {
            // Temperature limits are parsed as floats with bounds -50 and 100 handed to the parser
            // and shown with two decimals, so the default 50 reads back as 50.00.
            new ElementConfig(TableConfig, 1, "Cabinet Temperature High",
                         "Alarm Parameters", "", SomeEnum.Unit.DegreeCelcius,
                        delegate()
                        {
                            return theconfig.max_temperature.ToString("F2", MinenorStaticVars.theNumberFormat);
                        }, delegate(string value)
                        {
                            SomeFunctions.TryParseAndWriteFloat(value, ref theconfig.max_temperature, true, -50, 100);
                            return SomeEnum.SetValueCode.OK;
                        }, "The temperature over which the cabinet temperature is too high",
                        SomeFunctions.Range(-50, 100, theconfig.max_temperature));

            new ElementConfig(TableConfig, 2, "Cabinet Temperature Low",
                         "Alarm Parameters", "", SomeEnum.Unit.DegreeCelcius,
                        delegate()
                        {
                            return theconfig.min_temperature.ToString("F2", MinenorStaticVars.theNumberFormat);
                        }, delegate(string value)
                        {
                            SomeFunctions.TryParseAndWriteFloat(value, ref theconfig.min_temperature, true, -50, 100);
                            return SomeEnum.SetValueCode.OK;
                        }, "The temperature under which the cabinet temperature is too low",
                        SomeFunctions.Range(-50, 100, theconfig.min_temperature));

            // Humidity limits use bounds 0 and 100, and tilt limits below use 0 and 90, since the
            // tilt alarms compare absolute values.
            new ElementConfig(TableConfig, 11, "Cabinet Humidity High",
                         "Alarm Parameters", "", SomeEnum.Unit.percent,
                        delegate()
                        {
                            return theconfig.max_humidity.ToString("F2",MinenorStaticVars.theNumberFormat);
                        }, delegate(string value)
                        {
                            SomeFunctions.TryParseAndWriteFloat(value, ref theconfig.max_humidity,false, 0, 100);
                            return SomeEnum.SetValueCode.OK;
                        }, "The relative humidity over which the cabinet humidity is too high",
                        SomeFunctions.Range(0, 100, theconfig.max_humidity));

            new ElementConfig(TableConfig, 12, "Cabinet Humidity Low",
                         "Alarm Parameters", "", SomeEnum.Unit.percent,
                        delegate()
                        {
                            return theconfig.min_humidity.ToString("F2", MinenorStaticVars.theNumberFormat);
                        }, delegate(string value)
                        {
                            SomeFunctions.TryParseAndWriteFloat(value, ref theconfig.min_humidity,false, 0, 100);
                            return SomeEnum.SetValueCode.OK;
                        }, "The relative humidity over which the cabinet humidity is too low",
                        SomeFunctions.Range(0, 100, theconfig.min_humidity));

            new ElementConfig(TableConfig, 21, "Tilt X High",
                         "Alarm Parameters", "", SomeEnum.Unit.Degree, 
                        delegate()
                        {
                            return theconfig.max_tiltX.ToString("F2",MinenorStaticVars.theNumberFormat);
                        }, delegate(string value)
                        {
                            SomeFunctions.TryParseAndWriteFloat(value, ref theconfig.max_tiltX, false, 0, 90);
                            return SomeEnum.SetValueCode.OK;
                        }, "The maximum absolute tilt-X value allowed for the cabinet",
                        SomeFunctions.Range(0, 90, theconfig.max_tiltX));

            new ElementConfig(TableConfig, 22, "Tilt Y High", 
                        "Alarm Parameters", "", SomeEnum.Unit.Degree,
                        delegate()
                        {
                            return theconfig.max_tiltY.ToString("F2",MinenorStaticVars.theNumberFormat);
                        }, delegate(string value)
                        {
                            SomeFunctions.TryParseAndWriteFloat(value, ref theconfig.max_tiltY, false, 0, 90);
                            return SomeEnum.SetValueCode.OK;
                        }, "The maximum absolute tilt-Y value allowed for the cabinet",
                        SomeFunctions.Range(0, 90, theconfig.max_tiltY));

            // The threshold is a uint bounded to 0..65535 here; RefreshSlow then sends it to
            // OD_ASHOCKMAX.
            new ElementConfig(TableConfig, 31, "Vandalism Detection Threshold",
                         "Alarm Parameters", "", SomeEnum.Unit.None, 
                        delegate()
                        {
                            return theconfig.max_score_vandalism.ToString();
                        }, delegate(string value)
                        {
                            SomeFunctions.TryParseAndWriteUInt(value, ref theconfig.max_score_vandalism, 0, 65535);
                            return SomeEnum.SetValueCode.OK;
                        }, "The maximum vandalism score allowed for the cabinet.",
                        SomeFunctions.Range(0, (int)UInt16.MaxValue, theconfig.max_score_vandalism));

            // Changing the enable flag rewrites the lock mask at once instead of waiting for the
            // next 30-second refresh; the failure-option settings do not, and take effect at the
            // next RefreshLockState.
            new ElementConfig(TableConfig, 41, "Access Control 1 Enabled",
                         "Access Control 1", "", SomeEnum.Unit.None,
                        delegate()
                        {
                            return AccessControl1Enabled.ToString();
                        }, delegate(string value)
                        {
                            SomeFunctions.TryParseAndWriteBoolean(value, ref AccessControl1Enabled);
                            RefreshLockState();
                            return SomeEnum.SetValueCode.OK;

                        }, SomeEnum.EC_Type.boolean,
                        "The access control 1 is enabled. The electronic lock 1 must be managed.",
                        SomeFunctions.TrueFalseRange(AccessControl1Enabled));

            // The UID list is stored as typed; BadgeRQ_Callback parses it on each badge read and
            // skips entries that are not unsigned integers.
            new ElementConfig(TableConfig, 42, "Access Control 1 Authorized UID",
                         "Access Control 1", "", SomeEnum.Unit.None,
                        delegate()
                        {
                            return AllowedUIDAccess1;
                        }, delegate(string value)
                        {
                            AllowedUIDAccess1 = value;
                            return SomeEnum.SetValueCode.OK;
                        },
                        "Coma separated list of the UID allowed to disable the electronic lock 1",
                        "");

            // The new delay only applies to the next unlock, since UnlockAccess1 reads it when
            // creating the timer.
            new ElementConfig(TableConfig, 43, "Access Control 1 Auto Close Time",
                         "Access Control 1", "", SomeEnum.Unit.second, 
                        delegate()
                        {
                            return AutoCloseAccess1Time.ToString();
                        }, delegate(string value)
                        {
                            SomeFunctions.TryParseAndWriteUInt(value, ref AutoCloseAccess1Time, 0, 1000);
                            return SomeEnum.SetValueCode.OK;
                        }, "Time in second after which the electronic lock 1 must be automatically locked again",
                        SomeFunctions.Range(0, 1000, AutoCloseAccess1Time));

            // Takes effect the next time RefreshLockState runs, at most 30 seconds later through
            // RefreshSlow.
            new ElementConfig(TableConfig, 44, "Access Control 1 Disabled If Badge Reader Failure",
                 "Access Control 1", "", SomeEnum.Unit.None,
                delegate()
                {
                    return AccessControl1DisabledIfBR1Failure.ToString();
                }, delegate(string value)
                {
                    SomeFunctions.TryParseAndWriteBoolean(value, ref AccessControl1DisabledIfBR1Failure);
                    return SomeEnum.SetValueCode.OK;

                }, SomeEnum.EC_Type.boolean,
                "The electronic lock 1 must be disabled if the 'Badge reader failure' alarm is set.",
                SomeFunctions.TrueFalseRange(AccessControl1DisabledIfBR1Failure));

            // Door inputs are edited as a list such as "7,9,10" and converted by StringToBitDoors;
            // RefreshSlow sends the new mask and expected value on its next pass.
            new ElementConfig(TableConfig, 45, "Access Control 1 Doors Inputs",
                         "Access Control 1", "", SomeEnum.Unit.None,
                        delegate()
                        {
                            return BitDoorsToString(Access1Doors);
                        }, delegate(string value)
                        {
                            StringToBitDoors(value, ref Access1Doors);
                            return SomeEnum.SetValueCode.OK;

                        },
                        "This is the coma separated list of the digital inputs which are door contacts related to the access control 1",
                        "(" + BitDoorsToString(Access1Doors) + ")");



            // Channel 2 settings mirror channel 1, including the immediate RefreshLockState after
            // changing the enable flag.
            new ElementConfig(TableConfig, 51, "Access Control 2 Enabled",
                         "Access Control 2", "",   SomeEnum.Unit.None,
                        delegate()
                        {
                            return AccessControl2Enabled.ToString();
                        }, delegate(string value)
                        {
                            SomeFunctions.TryParseAndWriteBoolean(value, ref AccessControl2Enabled);
                            RefreshLockState();
                            return SomeEnum.SetValueCode.OK;

                        }, SomeEnum.EC_Type.boolean,
                        "The access control 2 is enabled. The electronic lock 2 must be managed.",
                        SomeFunctions.TrueFalseRange(AccessControl2Enabled));

            new ElementConfig(TableConfig, 52, "Access Control 2 Authorized UID",
                         "Access Control 2", "", SomeEnum.Unit.None,
                        delegate()
                        {
                            return AllowedUIDAccess2;
                        }, delegate(string value)
                        {
                            AllowedUIDAccess2 = value;
                            return SomeEnum.SetValueCode.OK;
                        },
                        "Coma separated list of the UID allowed to disable the electronic lock 2",
                        "");

            new ElementConfig(TableConfig, 53, "Access Control 2 Auto Close Time",
                         "Access Control 2", "", SomeEnum.Unit.second,
                        delegate()
                        {
                            return AutoCloseAccess2Time.ToString();
                        }, delegate(string value)
                        {
                            SomeFunctions.TryParseAndWriteUInt(value, ref AutoCloseAccess2Time, 0, 1000);
                            return SomeEnum.SetValueCode.OK;
                        }, "Time in second after which the electronic lock 2 must be automatically locked again",
                        SomeFunctions.Range(0, 1000, AutoCloseAccess2Time));

            new ElementConfig(TableConfig, 54, "Access Control 2 Disabled If Badge Reader Failure",
                 "Access Control 2", "", SomeEnum.Unit.None,
                delegate()
                {
                    return AccessControl2DisabledIfBR1Failure.ToString();
                }, delegate(string value)
                {
                    SomeFunctions.TryParseAndWriteBoolean(value, ref AccessControl2DisabledIfBR1Failure);
                    return SomeEnum.SetValueCode.OK;

                }, SomeEnum.EC_Type.boolean,
                "The electronic lock 2 must be disabled if the 'Badge reader failure' alarm is set.",
                SomeFunctions.TrueFalseRange(AccessControl2DisabledIfBR1Failure));

            new ElementConfig(TableConfig, 55, "Access Control 2 Doors Inputs",
                         "Access Control 2", "", SomeEnum.Unit.None,
                        delegate()
                        {
                            return BitDoorsToString(Access2Doors);
                        }, delegate(string value)
                        {
                            StringToBitDoors(value, ref Access2Doors);
                            return SomeEnum.SetValueCode.OK;

                        },
                        "This is the coma separated list of the digital inputs which are door contacts related to the access control 2",
                        "(" + BitDoorsToString(Access2Doors) + ")");


            // Writes the name straight into the alarm object created by AddToAlarmTable; the last
            // argument is the name as it was when this table was built.
            new ElementConfig(TableConfig, 71, "Digital Input 1 Name",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return EA_GInput1.name;
                       }, delegate(string value)
                       {
                           EA_GInput1.name = value;
                           return SomeEnum.SetValueCode.OK;
                       },
                       "The name of the digital input 1",
                       EA_GInput1.name);

            // Flipping this flag changes both the input alarm's rule and, through
            // DiginNormallyClosedVector, the expected door value that RefreshSlow sends.
            new ElementConfig(TableConfig, 72, "Digital Input 1 Normally Closed",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return Digin1_NormallyClosed.ToString();
                       }, delegate(string value)
                       {
                           SomeFunctions.TryParseAndWriteBoolean(value, ref Digin1_NormallyClosed);
                           return SomeEnum.SetValueCode.OK;

                       }, SomeEnum.EC_Type.boolean,
                       "True/False value defining if the digital input 1 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                       SomeFunctions.TrueFalseRange(Digin1_NormallyClosed));
            
            new ElementConfig(TableConfig, 73, "Digital Input 2 Name",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return EA_GInput2.name;
                       }, delegate(string value)
                       {
                           EA_GInput2.name = value;
                           return SomeEnum.SetValueCode.OK;
                       },
                       "The name of the digital input 2",
                       EA_GInput2.name);

            new ElementConfig(TableConfig, 74, "Digital Input 2 Normally Closed",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return Digin2_NormallyClosed.ToString();
                       }, delegate(string value)
                       {
                           SomeFunctions.TryParseAndWriteBoolean(value, ref Digin2_NormallyClosed);
                           return SomeEnum.SetValueCode.OK;

                       }, SomeEnum.EC_Type.boolean,
                       "True/False value defining if the digital input 2 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                       SomeFunctions.TrueFalseRange(Digin2_NormallyClosed));
            
            new ElementConfig(TableConfig, 75, "Digital Input 3 Name",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return EA_GInput3.name;
                       }, delegate(string value)
                       {
                           EA_GInput3.name = value;
                           return SomeEnum.SetValueCode.OK;
                       },
                       "The name of the digital input 3",
                       EA_GInput3.name);

            new ElementConfig(TableConfig, 76, "Digital Input 3 Normally Closed",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return Digin3_NormallyClosed.ToString();
                       }, delegate(string value)
                       {
                           SomeFunctions.TryParseAndWriteBoolean(value, ref Digin3_NormallyClosed);
                           return SomeEnum.SetValueCode.OK;

                       }, SomeEnum.EC_Type.boolean,
                       "True/False value defining if the digital input 3 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                       SomeFunctions.TrueFalseRange(Digin3_NormallyClosed));
            
            new ElementConfig(TableConfig, 77, "Digital Input 4 Name",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return EA_GInput4.name;
                       }, delegate(string value)
                       {
                           EA_GInput4.name = value;
                           return SomeEnum.SetValueCode.OK;
                       },
                       "The name of the digital input 4",
                       EA_GInput4.name);

            new ElementConfig(TableConfig, 78, "Digital Input 4 Normally Closed",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return Digin4_NormallyClosed.ToString();
                       }, delegate(string value)
                       {
                           SomeFunctions.TryParseAndWriteBoolean(value, ref Digin4_NormallyClosed);
                           return SomeEnum.SetValueCode.OK;

                       }, SomeEnum.EC_Type.boolean,
                       "True/False value defining if the digital input 4 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                       SomeFunctions.TrueFalseRange(Digin4_NormallyClosed));
            
            new ElementConfig(TableConfig, 79, "Digital Input 5 Name",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return EA_GInput5.name;
                       }, delegate(string value)
                       {
                           EA_GInput5.name = value;
                           return SomeEnum.SetValueCode.OK;
                       },
                       "The name of the digital input 5",
                       EA_GInput5.name);

            new ElementConfig(TableConfig, 80, "Digital Input 5 Normally Closed",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return Digin5_NormallyClosed.ToString();
                       }, delegate(string value)
                       {
                           SomeFunctions.TryParseAndWriteBoolean(value, ref Digin5_NormallyClosed);
                           return SomeEnum.SetValueCode.OK;

                       }, SomeEnum.EC_Type.boolean,
                       "True/False value defining if the digital input 5 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                       SomeFunctions.TrueFalseRange(Digin5_NormallyClosed));

            new ElementConfig(TableConfig, 81, "Digital Input 6 Name",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return EA_GInput6.name;
                       }, delegate(string value)
                       {
                           EA_GInput6.name = value;
                           return SomeEnum.SetValueCode.OK;
                       },
                       "The name of the digital input 6",
                       EA_GInput6.name);

            new ElementConfig(TableConfig, 82, "Digital Input 6 Normally Closed",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return Digin6_NormallyClosed.ToString();
                       }, delegate(string value)
                       {
                           SomeFunctions.TryParseAndWriteBoolean(value, ref Digin6_NormallyClosed);
                           return SomeEnum.SetValueCode.OK;

                       }, SomeEnum.EC_Type.boolean,
                       "True/False value defining if the digital input 6 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                       SomeFunctions.TrueFalseRange(Digin6_NormallyClosed));
            
            new ElementConfig(TableConfig, 83, "Digital Input 7 Name",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return EA_GInput7.name;
                       }, delegate(string value)
                       {
                           EA_GInput7.name = value;
                           return SomeEnum.SetValueCode.OK;
                       },
                       "The name of the digital input 7",
                       EA_GInput7.name);

            new ElementConfig(TableConfig, 84, "Digital Input 7 Normally Closed",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return Digin7_NormallyClosed.ToString();
                       }, delegate(string value)
                       {
                           SomeFunctions.TryParseAndWriteBoolean(value, ref Digin7_NormallyClosed);
                           return SomeEnum.SetValueCode.OK;

                       }, SomeEnum.EC_Type.boolean,
                       "True/False value defining if the digital input 7 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                       SomeFunctions.TrueFalseRange(Digin7_NormallyClosed));
            
            new ElementConfig(TableConfig, 85, "Digital Input 8 Name",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return EA_GInput8.name;
                       }, delegate(string value)
                       {
                           EA_GInput8.name = value;
                           return SomeEnum.SetValueCode.OK;
                       },
                       "The name of the digital input 8",
                       EA_GInput8.name);

            new ElementConfig(TableConfig, 86, "Digital Input 8 Normally Closed",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return Digin8_NormallyClosed.ToString();
                       }, delegate(string value)
                       {
                           SomeFunctions.TryParseAndWriteBoolean(value, ref Digin8_NormallyClosed);
                           return SomeEnum.SetValueCode.OK;

                       }, SomeEnum.EC_Type.boolean,
                       "True/False value defining if the digital input 8 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                       SomeFunctions.TrueFalseRange(Digin8_NormallyClosed));

            new ElementConfig(TableConfig, 87, "Digital Input 9 Name",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return EA_GInput9.name;
                       }, delegate(string value)
                       {
                           EA_GInput9.name = value;
                           return SomeEnum.SetValueCode.OK;
                       },
                       "The name of the digital input 9",
                       EA_GInput9.name);

            new ElementConfig(TableConfig, 88, "Digital Input 9 Normally Closed",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return Digin9_NormallyClosed.ToString();
                       }, delegate(string value)
                       {
                           SomeFunctions.TryParseAndWriteBoolean(value, ref Digin9_NormallyClosed);
                           return SomeEnum.SetValueCode.OK;

                       }, SomeEnum.EC_Type.boolean,
                       "True/False value defining if the digital input 9 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                       SomeFunctions.TrueFalseRange(Digin9_NormallyClosed));
            
            new ElementConfig(TableConfig, 89, "Digital Input 10 Name",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return EA_GInput10.name;
                       }, delegate(string value)
                       {
                           EA_GInput10.name = value;
                           return SomeEnum.SetValueCode.OK;
                       },
                       "The name of the digital input 10",
                       EA_GInput10.name);

            new ElementConfig(TableConfig, 90, "Digital Input 10 Normally Closed",
                        "Digital Inputs", "", SomeEnum.Unit.None,
                       delegate()
                       {
                           return Digin10_NormallyClosed.ToString();
                       }, delegate(string value)
                       {
                           SomeFunctions.TryParseAndWriteBoolean(value, ref Digin10_NormallyClosed);
                           return SomeEnum.SetValueCode.OK;

                       }, SomeEnum.EC_Type.boolean,
                       "True/False value defining if the digital input 10 in normally closed. If this digital input is not in this default state, the related alarm is set.",
                       SomeFunctions.TrueFalseRange(Digin10_NormallyClosed));

            
            // The relay condition is an expression string evaluated in RefreshSlow; the initial
            // "False" keeps the relay off.
            new ElementConfig(TableConfig, 121, "Digital Output Relay 1 Energized Boolan Condition",
                "Digital Outputs", "", SomeEnum.Unit.None,
               delegate()
               {
                   return eval_Relay1Energized.Expression;
               }, delegate(string value)
               {
                   // Returns the code from PrepareExpressionEval instead of a fixed OK, and that
                   // call updates eval_Relay1Energized by ref.
                   return myEquipmentLink.PrepareExpressionEval(ref eval_Relay1Energized, value);
               },
               "PLC Boolean condition to energize the relay 1",
               "(" + eval_Relay1Energized.Expression + ")");

        }
        /// <summary>
        /// Commands: ids 1 and 2 unlock with auto-close, 11 and 12 relock, 31 asks the node to zero
        /// its tilt. The value argument is not used and each returns COMMAND_EXECUTED after the
        /// call.
        /// </summary>
        public override void AddToControlTable(List<ElementControl> TableControl)
        {
            new ElementControl(TableControl, 1, "Unlock Door 1",
                "Lock Control", "", delegate(string value)
                {
                    UnlockAccess1();
                    return SomeEnum.SetValueCode.COMMAND_EXECUTED;
                },   "Electronic lock 1 must be disabled");
            new ElementControl(TableControl, 2, "Unlock Door 2",
                "Lock Control", "", delegate(string value)
                {
                    UnlockAccess2();
                    return SomeEnum.SetValueCode.COMMAND_EXECUTED;
                },   "Electronic lock 2 must be disabled");
            

            // Relocking clears the hold at once; the auto-close timer is then ignored by
            // RefreshSlow.
            new ElementControl(TableControl, 11, "Lock Door 1",
                "Lock Control", "", delegate(string value)
                {
                    LockAccess1();
                    return SomeEnum.SetValueCode.COMMAND_EXECUTED;
                },   "Electronic lock 1 must be enabled");
            new ElementControl(TableControl, 12, "Lock Door 2",
                "Lock Control", "", delegate(string value)
                {
                    LockAccess2();
                    return SomeEnum.SetValueCode.COMMAND_EXECUTED;
                },   "Electronic lock 2 must be enabled");
            

            // Writes 1 to the calibration entry; nothing here reads a reply or writes it back to
            // 0.
            new ElementControl(TableControl, 31, "Auto Calibrate Tilt Zero",
                "Calibration", "", delegate(string value)
                {
                    OD_CALIBRATION_TILT0.Write(1);
                    return SomeEnum.SetValueCode.COMMAND_EXECUTED;
                },   "The tilt-X and tilt-Y must be calibrated to 0 with the actual tilt.");
        }



        #region LOW LEVEL NODE FUNCTIONALITIES

        /// <summary>
        /// Runs when OD_UID1 is refreshed, which the TPDO handler forces on an access request. Logs
        /// the UID as a major event and stamps LastBR_Request, then checks the same UID against
        /// each channel's list independently, so one badge can unlock both channels.
        /// </summary>
        void BadgeRQ_Callback()
        {
            if (myEquipmentLink != null)
            {
                myEquipmentLink.AddEvent(new ElementEvent(myEquipmentLink.GetUniqueEventID(), "Access Request Badge Reader 1 : " + OD_UID1.value.ToString(), SomeEnum.severity_type.major));

            }
            // Stamped before the list checks, so the time is recorded even when the badge is
            // refused.
            LastBR_Request = DateTime.Now;
            // Split on ';' and ','. An empty list goes to the else branch and unlocks for any UID.
            string[] tab = AllowedUIDAccess1.Split(new char[] { ';', ',' });
            if (AllowedUIDAccess1 != "" && tab.Length > 0)
            {
                int i;
                for (i = 0; i < tab.Length; i++)
                {
                    uint uidnumber = 0;
                    try
                    {
                        // uint.Parse accepts surrounding spaces, so "12, 34" matches UID 34;
                        // pieces that fail, such as "abc" or the empty piece in "12,,34", throw
                        // and are skipped. The first match unlocks and ends the search; no match
                        // leaves the lock as it is.
                        uidnumber = uint.Parse(tab[i]);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    // Compared with OD_UID1 as read after the request; the log above shows the
                    // same value.
                    if (uidnumber == OD_UID1.value)
                    {
                        UnlockAccess1();
                        break;
                    }
                }
            }
            else
                UnlockAccess1();
            // Channel 2 repeats the check against its own list but with the same UID from OD_UID1.
            tab = AllowedUIDAccess2.Split(new char[] { ';', ',' });
            if (AllowedUIDAccess2 != "" && tab.Length > 0)
            {
                int i;
                for (i = 0; i < tab.Length; i++)
                {
                    uint uidnumber = 0;
                    try
                    {
                        uidnumber = uint.Parse(tab[i]);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (uidnumber == OD_UID1.value)
                    {
                        UnlockAccess2();
                        break;
                    }
                }
            }
            else
                UnlockAccess2();
        }

        /// <summary>
        /// Passes true to the base constructor, marks the node as an extension and fully created,
        /// and sets the defaults before creating the OD entries and the TPDO handler.
        /// </summary>
        public Node_Extension_TORNENIA(MinenorMonitoringGlobals _minenorMonitoringGlobals, uint aNodeID)
            : base(_minenorMonitoringGlobals, aNodeID, true)
        {
            this.myCanOpenNodeType = CanOpenNodeType.Extensions;
            NodeFullyCreated = true;
            // The relay condition starts as "False", so OD_gpo bit 0 is written as 0 until a new
            // expression is set.
            eval_Relay1Energized = new ExpressionEval("False", minenorMonitoringGlobals);
            // Defaults: humidity 0 to 80, temperature -5 to 50, tilt 10 on each axis, vandalism
            // threshold 500.
            theconfig.max_humidity = 80.0f;
            theconfig.min_humidity = 0.0f;
            theconfig.max_temperature = 50.0f;
            theconfig.min_temperature = -5.0f;
            theconfig.max_tiltX = 10.0f;
            theconfig.max_tiltY = 10.0f;
            theconfig.max_score_vandalism = 500;

            #region OD DECLARATIONS INPUTS
            // The status, access, input and output entries also receive their values from the TPDO
            // handler below.
            OD_Status = new ODEnt_UInt(this, 0x2000, 0x1, 0x01, 2000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_ACCESS1 = new ODEnt_UInt(this, 0x2000, 0x2, 0x01, 2000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_UID1 = new ODEnt_UInt(this, 0x2000, 0x3, 0x04, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            // Refreshing the UID entry runs the badge check; with ForceRefresh in the TPDO
            // handler, each access request leads to BadgeRQ_Callback once the entry is refreshed.
            OD_UID1.OnRefreshedUintDelegate = delegate()
                    {
                        BadgeRQ_Callback();
                    };
            OD_ACCESS2 = new ODEnt_UInt(this, 0x2000, 0x4, 0x01, 2000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_gpi = new ODEnt_UInt(this, 0x2000, 0x6, 0x02, 2000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_gpo = new ODEnt_UInt(this, 0x2000, 0x7, 0x02, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_access_gpi_mask_1 = new ODEnt_UInt(this, 0x2000, 0x8, 0x02, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_access_gpi_value_1 = new ODEnt_UInt(this, 0x2000, 0x9, 0x02, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_access_gpi_mask_2 = new ODEnt_UInt(this, 0x2000, 0xA, 0x02, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_access_gpi_value_2 = new ODEnt_UInt(this, 0x2000, 0xB, 0x02, 10000, SomeDelegates.OD_UIntDelegate_Nothing);
            // Sensor entries convert raw values through the delegates named here; the alarm rules
            // and data table use the converted floats.
            OD_TEMP_CAB = new ODEnt_Float(this, 0x2002, 0x2, 0x02, 2000, SomeDelegates.FloatDivideBy100FromSINT16);
            OD_TiltX = new ODEnt_Float(this, 0x2002, 0x6, 0x01, 2000, SomeDelegates.FloatFromSINT16_DivBy10);
            OD_TiltY = new ODEnt_Float(this, 0x2002, 0x7, 0x01, 2000, SomeDelegates.FloatFromSINT16_DivBy10);
            OD_RelHumidity = new ODEnt_Float(this, 0x2002, 0x9, 0x02, 2000, SomeDelegates.FloatDivideBy10FromUINT16);
            OD_ASHOCK = new ODEnt_UInt(this, 0x2002, 0xa, 0x04, 2000, SomeDelegates.OD_UIntDelegate_Nothing);
            // The lock command and calibration trigger are written by RefreshLockState and the
            // calibration command; OD_ASHOCKMAX receives max_score_vandalism from RefreshSlow.
            OD_Assert_Lock = new ODEnt_UInt(this, 0x2008, 0x02, 0x01, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_CALIBRATION_TILT0 = new ODEnt_UInt(this, 0x2008, 0x04, 0x01, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_ASHOCKMAX = new ODEnt_UInt(this, 0x2022, 0x13, 0x02, 20000, SomeDelegates.OD_UIntDelegate_Nothing);
            OD_badgeReaderError = new ODEnt_UInt(this, 0x200E, 0x22, 0x01, 0, SomeDelegates.OD_UIntDelegate_Nothing);
            // The badge error refresh, forced by the TPDO handler while the reader failure bit is
            // set, runs an empty delegate.
            OD_badgeReaderError.OnRefreshedUintDelegate = delegate()
                    {

                    };

            // TPDO 1 carries the node's status in 7 bytes; frames of any other length are ignored
            // and leave the previous values in place.
            TPDO_1 = new TPDOEnt(this, 1, 0);
            TPDO_1.OnReceivedPDO = delegate(byte[] thedata, byte len)
                    {
                        if (len == 7)
                        {
                            OD_Status.value = thedata[0];
                            OD_ACCESS1.value = thedata[1];
                            OD_ACCESS2.value = thedata[2];
                            // Input and output words are little-endian: bytes 0x40 and 0x03 give
                            // 0x0340, inputs 7, 9 and 10 active.
                            OD_gpi.value = (UInt16)(thedata[3] + ((thedata[4]) << 8));
                            OD_gpo.value = (UInt16)(thedata[5] + ((thedata[6]) << 8));
                            // Tested after OD_ACCESS1 is set from this frame, so a request in the
                            // frame just received forces a UID read that runs BadgeRQ_Callback; a
                            // failed reader forces a read of the error entry.
                            if (ACCESS1_ACCESS1_REQUEST) OD_UID1.ForceRefresh();
                            if (ACCESS1_READER1_FAILED) OD_badgeReaderError.ForceRefresh();
                        }
                    };
            #endregion

        }
        #endregion

    }
}
