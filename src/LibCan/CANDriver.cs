using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;

using Minenor.LibTime;

namespace Minenor.LibCan
{
    #region MINENOR CAN Structure

    public class CANDriver
    {

        #region A - Fields

        List<CANMsg> TheLowPrioritySendCANMsgQueue;
        List<CANMsg> TheMediumPrioritySendCANMsgQueue;
        List<CANMsg> TheHighPrioritySendCANMsgQueue;

        Queue<CANMsg> TheReceivedCANMsgQueue;

        bool _IsReady = true;
        public bool IsReady { get { return _IsReady; } 
            set {
                _IsReady = value;
            }
        }

        Int32 SentCounter_driver;
        Int32 ReceivedCounter_driver;

        Int32 SentCounter_minenor;
        Int32 ReceivedCounter_minenor;

        UInt32 SentCounter_second;
        UInt32 ReceivedCounter_second;
        DateTime TimeSecond = DateTime.Now;

        private struct EFLG_counter
        {
            public Int32 RX1OVR;
            public Int32 RX0OVR;
            public Int32 TXB0;
            public Int32 TXEP;
            public Int32 RXEP;
            public Int32 TXWAR;
            public Int32 RXWAR;
            public Int32 EWARN;
        }
        /// <summary>
        /// This is static, so it is shared by every CANDriver instance, and any instance's Init
        /// resets it.
        /// </summary>
        private static EFLG_counter theEFLG_counter;
        #endregion

        #region B - Dll entry points

        [DllImport("minenor_libscpp.dll")]
        public static extern void OS_GetBSPVersionInfoWithKernel(ref Int32 version_ID, ref Int32 version_MAJ, ref Int32 version_MIN);

        [DllImport("minenor_libscpp.dll")]
        public static extern void DisplayHelloFromDLL();

        [DllImport("minenor_libscpp.dll")]
        public static extern UInt16 dll_getProcID();

        [DllImport("minenor_libscpp.dll")]
        public static extern Int32 GetLibVersion();

        [DllImport("minenor_libscpp.dll")]
        public static extern Int32 ReadCANMsg(ref Int32 _id, ref byte _length, byte[] _data, ref byte _msgType);

        [DllImport("minenor_libscpp.dll")]
        public static extern void startloop();

        [DllImport("minenor_libscpp.dll")]
        public static extern void GetEFLG_Counter(ref Int32 RX0OVR, ref Int32 RX1OVR, ref Int32 TXB0, ref Int32 TXEP, ref Int32 RXEP, ref Int32 TXWAR, ref Int32 RXWAR, ref Int32 EWARN);

        [DllImport("minenor_libscpp.dll")]
        public static extern Int32 SendCANMsg(Int32 _id, byte _length, byte[] _data, byte _msgType, byte buf_id);

        [DllImport("minenor_libscpp.dll")]
        public static extern Int32 SendCANMsgs(Int32 _count, Int32[] _id, byte[] _length, byte[] _data, byte[] _msgType, byte buf_id);

        [DllImport("minenor_libscpp.dll")]
        public static extern void SetRB0Acceptance(UInt32 RXB0mask, UInt32 RXB0filter);

        [DllImport("minenor_libscpp.dll")]
        public static extern void GetStat(ref byte _canOK, ref Int32 _sentCounter, ref Int32 _receivedCounter, ref float _cpu_usage);

        [DllImport("minenor_libscpp.dll")]
        public static extern void SetMajorMinorStatus(byte MinorMajorStatus);

        #endregion

        #region C - Main Functions

        public void Init()
        {
            // In emulator mode nothing is reset here and IsReady is left as it is.
            if (MinenorStaticVars.mode_emulator) return;

            theEFLG_counter.RX1OVR = 0;
            theEFLG_counter.RX0OVR = 0;
            theEFLG_counter.TXB0 = 0;
            theEFLG_counter.TXEP = 0;
            theEFLG_counter.RXEP = 0;
            theEFLG_counter.TXWAR = 0;
            theEFLG_counter.RXWAR = 0;
            theEFLG_counter.EWARN = 0;
            IsReady = true;
            int myReleaseDate = GetLibVersion();
            GC.KeepAlive(myReleaseDate);
        }

        /// <summary>
        /// Add a new element in the SendMessage Queue of CANDrivers
        /// </summary>
        /// <param name="TheMsg">CANPayLoad of the object to send</param>
        public void AddToSendMessageQueueIfNotExist(CANMsg TheMsg, bool PriorityIsMedium)
        {

            if (TheMsg == null) return;

            if (PriorityIsMedium)
            {
                lock (TheMediumPrioritySendCANMsgQueue)
                {
                    TheMediumPrioritySendCANMsgQueue.Add(TheMsg);
                }
            }
            else
            {
                lock (TheLowPrioritySendCANMsgQueue)
                {
                    TheLowPrioritySendCANMsgQueue.Add(TheMsg);
                }
            }
        }

        /// <summary>
        /// Add a new element in the SendMessage Queue
        /// </summary>
        /// <param name="TheMsg">CANMsg of the object to send</param>
        public void AddToPrioritySendMessageQueue(CANMsg TheMsg)
        {
            // While not ready, messages are dropped silently rather than queued.
            if (!IsReady) return;
            if (TheMsg == null) return;
            lock (TheHighPrioritySendCANMsgQueue)
            {
                TheHighPrioritySendCANMsgQueue.Add(TheMsg);
            }

        }

        /// <summary>
        /// Add a new element in the SendMessage Queue
        /// </summary>
        /// <param name="id">identifier of the message to send</param>
        /// <param name="len">length of the message to send</param>
        /// <param name="datas">data of the message to send</param>
        public void AddToPrioritySendMessageQueue(uint id, byte len, byte[] datas)
        {
            if (!IsReady) return;

            CANMsg TheMsg = new CANMsg();
            TheMsg.id = id;
            TheMsg.length = len;
            // A null payload becomes a single zero byte. Length still comes from len, not from
            // datas.Length.
            if (datas == null) { datas = new byte[1]; datas[0] = 0; }
            // Bytes are copied by index, so datas must not be longer than TheMsg.data.
            for (int i = 0; i < datas.Length; i++)
                TheMsg.data[i] = datas[i];

            lock (TheHighPrioritySendCANMsgQueue)
            {
                TheHighPrioritySendCANMsgQueue.Add(TheMsg);
            }

        }

        public void ReveiveOnlyBootloaderInRXB0()
        {
            // The mask 0x07FF spans all eleven bits of a standard identifier.
            SetRB0Acceptance(0x07FF, 0x06FE);
        }

        public void RemoveFiltering()
        {
            SetRB0Acceptance(0x0000, 0x0000); // remove filtering
        }

        /// <summary>
        /// This starts at 1, so CANBusProblem reads false until GetStat reports a different status
        /// byte.
        /// </summary>
        private byte _CANBusOK = 1;
        public bool CANBusProblem
        {
            // Any value other than exactly 1 counts as a problem, not only 0.
            get { return (_CANBusOK != 1); }
        }

        Minenor.LibTime.WaitForTicks WaitDelayResetCANBusProblem = new WaitForTicks(TimeSpan.FromMilliseconds(1));

        Minenor.LibTime.WaitForTicks wait_Sent_High_TX1 = new WaitForTicks(TimeSpan.FromMilliseconds(2));
        Minenor.LibTime.WaitForTicks wait_Sent_Normal_TX2 = new WaitForTicks(TimeSpan.FromMilliseconds(2));
        Minenor.LibTime.WaitForTicks wait_Sent_Low_TX3 = new WaitForTicks(TimeSpan.FromMilliseconds(2));

        MinenorMonitoringGlobals minenorMonitoringGlobals;

        /// <summary>
        /// constructor
        /// </summary>
        public CANDriver(MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {

            // All queues are created here, and every lock in this class uses these instances, so
            // the fields must not be reassigned afterwards.
            TheLowPrioritySendCANMsgQueue = new List<CANMsg>();
            TheMediumPrioritySendCANMsgQueue = new List<CANMsg>();
            TheHighPrioritySendCANMsgQueue = new List<CANMsg>();

            TheReceivedCANMsgQueue = new Queue<CANMsg>();

            minenorMonitoringGlobals = _minenorMonitoringGlobals;
        }

        int tick_last_ReadWriteCANMsgs = 0;

        public int GetTimeSinceLastCANMsgsRead()
        {
            // Environment.TickCount wraps after about 24.9 days. The int subtraction wraps the
            // same way, so the difference stays correct as long as it is under int.MaxValue
            // milliseconds. Before the first read the stored tick is 0, so this returns the raw
            // tick count.
            return  (Environment.TickCount - tick_last_ReadWriteCANMsgs);
        }

        public void ReadWriteCANMsgs()
        {

            #region Emulator management

            // In emulator mode each call takes at most one message from each queue, in the order
            // low, medium, high. The callback runs before Decode, outside any try, so an exception
            // here propagates to the caller.
            if (MinenorStaticVars.mode_emulator)
            {

                if (TheLowPrioritySendCANMsgQueue.Count > 0)
                    lock (TheLowPrioritySendCANMsgQueue)
                    {
                        CANMsg tempCANMsg = TheLowPrioritySendCANMsgQueue[0];
                        TheLowPrioritySendCANMsgQueue.RemoveAt(0);

                        if (tempCANMsg.onSentDelegate != null) tempCANMsg.onSentDelegate();

                        minenorMonitoringGlobals.emulationOfNodes.Decode(tempCANMsg);
                    }

                if (TheMediumPrioritySendCANMsgQueue.Count > 0)
                    lock (TheMediumPrioritySendCANMsgQueue)
                    {
                        CANMsg tempCANMsg = TheMediumPrioritySendCANMsgQueue[0];
                        TheMediumPrioritySendCANMsgQueue.RemoveAt(0);

                        if (tempCANMsg.onSentDelegate != null) tempCANMsg.onSentDelegate();

                        minenorMonitoringGlobals.emulationOfNodes.Decode(tempCANMsg);
                    }

                if (TheHighPrioritySendCANMsgQueue.Count > 0)
                    lock (TheHighPrioritySendCANMsgQueue)
                    {
                        CANMsg tempCANMsg = TheHighPrioritySendCANMsgQueue[0];
                        TheHighPrioritySendCANMsgQueue.RemoveAt(0);

                        if (tempCANMsg.onSentDelegate != null) tempCANMsg.onSentDelegate();

                        minenorMonitoringGlobals.emulationOfNodes.Decode(tempCANMsg);
                    }

                return;
            }

            #endregion

            // Any exception in the steps below is logged and ends this pass. The remaining steps
            // are skipped until the next call.
            try
            {
                #region 1 - Send High Priority Messages

                // Count is read outside the lock as a quick empty check. The size is read again
                // under the lock before sending.
                if (TheHighPrioritySendCANMsgQueue.Count > 0)
                    lock (TheHighPrioritySendCANMsgQueue)
                    {
                        if (TheHighPrioritySendCANMsgQueue.Count == 1)
                        {
                            CANMsg TheTempCANMsg = TheHighPrioritySendCANMsgQueue[0];
                            // The last argument selects the driver buffer by priority: 1 for high,
                            // 2 for medium and 3 for low. The same mapping is used for batch
                            // sends.
                            if (SendCANMsg((Int32)TheTempCANMsg.id, TheTempCANMsg.length, TheTempCANMsg.data, TheTempCANMsg.msgType, 1) != -1)
                            {
                                SentCounter_minenor++;
                                try 
                                { 
                                    if (TheTempCANMsg.onSentDelegate !=null) TheTempCANMsg.onSentDelegate(); 
                                } catch { }
                                minenorMonitoringGlobals.debug.AddToList_Debug_CAN_ALL(TheTempCANMsg,"TXHP");
                                // Removal follows the callback and the debug log, so a message
                                // whose send returned -1 is never logged as sent and stays at the
                                // head for retry.
                                TheHighPrioritySendCANMsgQueue.RemoveAt(0);
                            }
                            else
                            {
                                int notSent = 0;
                                GC.KeepAlive(notSent);
                            }
                        }
                        else
                        {
                            int count = TheHighPrioritySendCANMsgQueue.Count;
                            // At most 10 high-priority messages go out per call. For example, 14
                            // queued gives 10 now and 4 on a later call.
                            if (count > 10) count = 10;

                            Int32[] ids = new Int32[count];
                            byte[] len = new byte[count];
                            // Messages are packed into one flat buffer at 8 bytes each, so message
                            // i sits at offsets i*8 to i*8+7. For example, 3 messages give 24
                            // bytes with the third at 16..23. Each CANMsg.data must therefore hold
                            // at least 8 bytes, even when length is smaller.
                            byte[] data = new byte[count * 8];
                            byte[] msgtype = new byte[count];

                            for (int i = 0; i < count; i++)
                            {
                                ids[i] = (Int32)TheHighPrioritySendCANMsgQueue[i].id;
                                len[i] = TheHighPrioritySendCANMsgQueue[i].length;
                                for (int j = 0; j < 8; j++)
                                    data[i * 8 + j] = TheHighPrioritySendCANMsgQueue[i].data[j];
                                msgtype[i] = TheHighPrioritySendCANMsgQueue[i].msgType;
                            }
                            // Messages are removed only after the batch call returns something
                            // other than -1. On -1 the whole batch stays at the head of the queue
                            // and is retried on the next call, in the same order.
                            if (SendCANMsgs(count, ids, len, data, msgtype, 1) != -1)
                            {
                                // The sent messages are always the first count entries, so index 0
                                // is removed count times. The on-sent callback runs before the
                                // removal, and its exceptions are swallowed so a failing callback
                                // cannot leave an already-sent message queued.
                                for (int i = 0; i < count; i++)
                                {
                                    SentCounter_minenor++;
                                    try
                                    {
                                        if (TheHighPrioritySendCANMsgQueue[0].onSentDelegate != null)
                                            TheHighPrioritySendCANMsgQueue[0].onSentDelegate();
                                    }
                                    catch { }
                                    minenorMonitoringGlobals.debug.AddToList_Debug_CAN_ALL(TheHighPrioritySendCANMsgQueue[0], "TXHP");
                                    TheHighPrioritySendCANMsgQueue.RemoveAt(0);
                                }
                            }
                            else
                            {
                                int notSent = 0;
                                GC.KeepAlive(notSent);
                            }
                        }
                    }

                #endregion

                #region 2 - Send Medium Priority Messages

                if (TheMediumPrioritySendCANMsgQueue.Count > 0)
                    lock (TheMediumPrioritySendCANMsgQueue)
                    {
                        if (TheMediumPrioritySendCANMsgQueue.Count == 1)
                        {
                            CANMsg TheTempCANMsg = TheMediumPrioritySendCANMsgQueue[0];
                            if (SendCANMsg((Int32)TheTempCANMsg.id, TheTempCANMsg.length, TheTempCANMsg.data, TheTempCANMsg.msgType, 2) != -1)
                            {
                                SentCounter_minenor++;
                                try
                                {
                                    if (TheTempCANMsg.onSentDelegate != null) TheTempCANMsg.onSentDelegate();
                                }
                                catch { }
                                minenorMonitoringGlobals.debug.AddToList_Debug_CAN_ALL(TheTempCANMsg, "TXMP");
                                TheMediumPrioritySendCANMsgQueue.RemoveAt(0);
                            }
                        }
                        else
                        {

                            int count = TheMediumPrioritySendCANMsgQueue.Count;
                            if (count > 10) count = 5;

                            Int32[] ids = new Int32[count];
                            byte[] len = new byte[count];
                            byte[] data = new byte[count * 8];
                            byte[] msgtype = new byte[count];

                            for (int i = 0; i < count; i++)
                            {
                                ids[i] = (Int32)TheMediumPrioritySendCANMsgQueue[i].id;
                                len[i] = TheMediumPrioritySendCANMsgQueue[i].length;
                                for (int j = 0; j < 8; j++)
                                    data[i * 8 + j] = TheMediumPrioritySendCANMsgQueue[i].data[j];
                                msgtype[i] = TheMediumPrioritySendCANMsgQueue[i].msgType;
                            }
                            if (SendCANMsgs(count, ids, len, data, msgtype, 2) != -1)
                            {
                                for (int i = 0; i < count; i++)
                                {
                                    SentCounter_minenor++;
                                    try
                                    {
                                        if (TheMediumPrioritySendCANMsgQueue[0].onSentDelegate != null)
                                            TheMediumPrioritySendCANMsgQueue[0].onSentDelegate();
                                    }
                                    catch { }
                                    minenorMonitoringGlobals.debug.AddToList_Debug_CAN_ALL(TheMediumPrioritySendCANMsgQueue[0], "TXMP");
                                    TheMediumPrioritySendCANMsgQueue.RemoveAt(0);
                                }
                            }
                        }
                    }

                #endregion

                #region 3 - Send Low Priority Messages

                if (TheLowPrioritySendCANMsgQueue.Count > 0)
                    lock (TheLowPrioritySendCANMsgQueue)
                    {
                        if (TheLowPrioritySendCANMsgQueue.Count == 1)
                        {
                            CANMsg TheTempCANMsg = TheLowPrioritySendCANMsgQueue[0];
                            if (SendCANMsg((Int32)TheTempCANMsg.id, TheTempCANMsg.length, TheTempCANMsg.data, TheTempCANMsg.msgType, 3) != -1)
                            {
                                SentCounter_minenor++;
                                try
                                {
                                    if (TheTempCANMsg.onSentDelegate != null) TheTempCANMsg.onSentDelegate();
                                }
                                catch { }
                                minenorMonitoringGlobals.debug.AddToList_Debug_CAN_ALL(TheTempCANMsg, "TXLP");
                                TheLowPrioritySendCANMsgQueue.RemoveAt(0);
                            }
                        }
                        else
                        {

                            int count = TheLowPrioritySendCANMsgQueue.Count;
                            if (count > 10) count = 5;

                            Int32[] ids = new Int32[count];
                            byte[] len = new byte[count];
                            byte[] data = new byte[count * 8];
                            byte[] msgtype = new byte[count];

                            for (int i = 0; i < count; i++)
                            {
                                ids[i] = (Int32)TheLowPrioritySendCANMsgQueue[i].id;
                                len[i] = TheLowPrioritySendCANMsgQueue[i].length;
                                for (int j = 0; j < 8; j++)
                                    data[i * 8 + j] = TheLowPrioritySendCANMsgQueue[i].data[j];
                                msgtype[i] = TheLowPrioritySendCANMsgQueue[i].msgType;
                            }
                            if (SendCANMsgs(count, ids, len, data, msgtype, 3) != -1)
                            {
                                for (int i = 0; i < count; i++)
                                {
                                    SentCounter_minenor++;
                                    try
                                    {
                                        if (TheLowPrioritySendCANMsgQueue[0].onSentDelegate != null)
                                            TheLowPrioritySendCANMsgQueue[0].onSentDelegate();
                                    }
                                    catch { }
                                    minenorMonitoringGlobals.debug.AddToList_Debug_CAN_ALL(TheLowPrioritySendCANMsgQueue[0], "TXLP");
                                    TheLowPrioritySendCANMsgQueue.RemoveAt(0);
                                }
                            }
                        }
                    }

                #endregion

                #region 4 - Receive Message

                // boucle pour lire le CAN, tant qu'il y a des messages
                int return_ReadCAN = -1;
                do
                {
                    Int32 id = 0;
                    byte length = 0;
                    // A new 8-byte buffer is allocated per read, so every received CANMsg is built
                    // from its own array rather than one reused across iterations.
                    byte[] data = new byte[8];
                    byte msgType = 0;
                    // The timestamp is taken before each read attempt, so it advances only while
                    // the non-emulator path reaches the receive step.
                    tick_last_ReadWriteCANMsgs = Environment.TickCount;
                    return_ReadCAN = ReadCANMsg(ref id, ref length, data, ref msgType);
                    if (return_ReadCAN != -1)
                    {
                        CANMsg TheTempCANMsg = new CANMsg((UInt32)id, length, data, msgType);
                        lock (TheReceivedCANMsgQueue)
                        {
                            minenorMonitoringGlobals.debug.AddToList_Debug_CAN_ALL(TheTempCANMsg, "RX  ");
                            TheReceivedCANMsgQueue.Enqueue(TheTempCANMsg);
                            ReceivedCounter_minenor++;
                        }
                    }
                }
                while (return_ReadCAN > 0);

                #endregion

                #region 5 - events

                // The counters are passed by reference and refreshed on every pass. They are
                // matched by field name, not by struct order, so RX0OVR goes first here.
                GetEFLG_Counter(ref theEFLG_counter.RX0OVR, ref theEFLG_counter.RX1OVR, ref theEFLG_counter.TXB0, ref theEFLG_counter.TXEP, ref theEFLG_counter.RXEP, ref theEFLG_counter.TXWAR, ref theEFLG_counter.RXWAR, ref theEFLG_counter.EWARN);

                #endregion

                #region 6 - Read Can Drive Status

                // GetStat overwrites these locals. The status byte drives CANBusProblem, and the
                // two counts are the driver-side totals shown beside the managed counters.
                byte TheCANDriver_CANBusOK = 0;
                Int32 TheCANDriver_Count_TX = 0;
                Int32 TheCANDriver_Count_RX = 0;
                float TheCANDriverCpuUsage = 0;
                GetStat(ref TheCANDriver_CANBusOK, ref TheCANDriver_Count_TX, ref TheCANDriver_Count_RX, ref TheCANDriverCpuUsage);
                minenorMonitoringGlobals.site.CPUUsage = TheCANDriverCpuUsage;
                _CANBusOK = TheCANDriver_CANBusOK;
 
                SentCounter_driver = TheCANDriver_Count_TX;
                ReceivedCounter_driver = TheCANDriver_Count_RX;

                #endregion
            }
            catch (Exception anException)
            {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(anException);
            }
        }

        /// <summary>
        /// This bypasses the native driver and feeds the same queue GetQueuedMsg reads. Null
        /// messages are ignored, and nothing is queued while not ready.
        /// </summary>
        public void AddSimulatedReceivedMsg(CANMsg aCANMsg)
        {
            if (!IsReady) return;
            if (aCANMsg != null)
                lock (TheReceivedCANMsgQueue)
                {
                    TheReceivedCANMsgQueue.Enqueue(aCANMsg);
                }
        }

        /// <summary>
        /// Read the next element to read in the RX MessageQueue from the TheReceivedCANMsgQueue : thread safe
        /// </summary>
        /// <returns>The next element in the RX MessageQueue</returns>
        public CANMsg GetQueuedMsg()
        {
            // This returns null when the queue is empty, so callers must check for null rather
            // than rely on an exception.
            lock (TheReceivedCANMsgQueue)
            {
                if (TheReceivedCANMsgQueue.Count > 0)
                {
                    return TheReceivedCANMsgQueue.Dequeue();
                }
            }
            return null;
        }

        /// <summary>
        /// Get the number of elements in the TheReceivedCANMsgQueue
        /// </summary>
        /// <returns>Element number of TheReceivedCANMsgQueue</returns>
        public int GetQueuedMsgSize()
        {
            return TheReceivedCANMsgQueue.Count;
        }

        public int GetQueuedMsgToSendHPSize()
        {
            return TheHighPrioritySendCANMsgQueue.Count;
        }

        public StringBuilder GetHTMLCanInfo()
        {
            StringBuilder aSB = new StringBuilder("<table class=\"centered-table\">");
            aSB.Append("<tr>"); aSB.Append("<th class=\"cell_left\">To Send Message Queue Length</th>");
            lock (TheLowPrioritySendCANMsgQueue)
            {
                // The count shown is low plus medium. High-priority messages are not included.
                aSB.Append("<th class=\"cell_left\">" + (TheLowPrioritySendCANMsgQueue.Count + TheMediumPrioritySendCANMsgQueue.Count) + "</th>");
            }
            aSB.Append("</tr>");

            aSB.Append("<tr>"); aSB.Append("<th class=\"cell_left\">Sent Msg</th>");
            // Each cell shows the driver's own count first, then the count kept by this class.
            aSB.Append("<th class=\"cell_left\">" + SentCounter_driver + " / " + SentCounter_minenor + "</th>"); aSB.Append("</tr>");

            aSB.Append("<tr>"); aSB.Append("<th class=\"cell_left\">Received Msg</th>");
            aSB.Append("<th class=\"cell_left\">" + ReceivedCounter_driver + " / " + ReceivedCounter_minenor + "</th>"); aSB.Append("</tr>");

            aSB.Append("<tr>"); aSB.Append("<th class=\"cell_left\">RX1OVR counter</th>");
            aSB.Append("<th class=\"cell_left\">" + theEFLG_counter.RX1OVR + "</th>");
            aSB.Append("</tr>");

            aSB.Append("<tr>"); aSB.Append("<th class=\"cell_left\">RX0OVR counter</th>");
            aSB.Append("<th class=\"cell_left\">" + theEFLG_counter.RX0OVR + "</th>");
            aSB.Append("</tr>");

            aSB.Append("<tr>"); aSB.Append("<th class=\"cell_left\">TXB0 counter</th>");
            aSB.Append("<th class=\"cell_left\">" + theEFLG_counter.TXB0 + "</th>");
            aSB.Append("</tr>");

            aSB.Append("<tr>"); aSB.Append("<th class=\"cell_left\">TXEP counter</th>");
            aSB.Append("<th class=\"cell_left\">" + theEFLG_counter.TXEP + "</th>");
            aSB.Append("</tr>");

            aSB.Append("<tr>"); aSB.Append("<th class=\"cell_left\">RXEP counter</th>");
            aSB.Append("<th class=\"cell_left\">" + theEFLG_counter.RXEP + "</th>");
            aSB.Append("</tr>");

            aSB.Append("<tr>"); aSB.Append("<th class=\"cell_left\">TXWAR counter</th>");
            aSB.Append("<th class=\"cell_left\">" + theEFLG_counter.TXWAR + "</th>");
            aSB.Append("</tr>");

            aSB.Append("<tr>"); aSB.Append("<th class=\"cell_left\">RXWAR counter</th>");
            aSB.Append("<th class=\"cell_left\">" + theEFLG_counter.RXWAR + "</th>");
            aSB.Append("</tr>");

            aSB.Append("<tr>"); aSB.Append("<th class=\"cell_left\">EWARN counter</th>");
            aSB.Append("<th class=\"cell_left\">" + theEFLG_counter.EWARN + "</th>");
            aSB.Append("</tr>");

            aSB.Append("</table>");

            Minenor.LibWeb.HTML_Generator.IncludeInHtml_Block(ref aSB, "CAN Information", 1, "caninformation");

            return aSB;
        }
        #endregion
    }
    #endregion
}
