using System;
using System.Net.Sockets;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
    internal partial class SnmpManagerEngine : SnmpEngine
    {
        /// <summary>
        /// Null when the parent does not implement ISnmpManagerEventSink. Events handled on the
        /// calling thread are then dropped.
        /// </summary>
        private ISnmpManagerEventSink _Module;
        private bool autoTableIndexing = true;
        private int m_TableIndex = 0;

        public SnmpManagerEngine(object parent, object forkingControl) : base(parent, forkingControl)
        {
            bool isModule = (parent is ISnmpManagerEventSink);
            if (isModule)
            {
                _Module = (ISnmpManagerEventSink) parent;
            }

            m_type = 1;
        }

        protected internal override string ConfigInternal(ConfigItem cfg)
        {
            return base.ConfigInternal(cfg);
        }

        /// <summary>
        /// CheckDestroyed runs before base.DoStart, and likewise before base.DoStop.
        /// </summary>
        public override void DoStart(String name)
        {
            CheckDestroyed();
            base.DoStart(name);
        }

        public override void DoStop(String name)
        {
            CheckDestroyed();
            base.DoStop(name);
        }

        /// <summary>
        /// TimeTicks is the 64-bit sum m_Offset + SnmpBytes.GetHighLimit(), exposed as two 32-bit
        /// halves. An m_Offset of 0 counts as unset and reads as 0 for both halves. Example: a sum
        /// of 0x0000000200000005 gives high 2 and low 5.
        /// </summary>
        public int GetTimeTicksHigh()
        {
            long val;
            int result;
            bool isUnset = (m_Offset == 0L);
            if (isUnset)
            {
                result = 0;
            }
            else
            {
                val = m_Offset + SnmpBytes.GetHighLimit();
                // The cast keeps the low 32 bits of the shifted sum.
                result = (int) (val >> 32);
            }

            return result;
        }

        /// <summary>
        /// Setting 0 while unset returns early, so m_Offset stays 0. Otherwise the low half is
        /// kept: from the sum above, SetTimeTicksHigh(7) gives 0x0000000700000005. A negative val
        /// makes the sum negative.
        /// </summary>
        public void SetTimeTicksHigh(int val)
        {
            long ticks;
            bool needsUpdate = (m_Offset != 0L || val != 0);
            if (!needsUpdate)
            {
                return;
            }

            ticks = m_Offset + SnmpBytes.GetHighLimit();
            ticks = ((long) val << 32) + (ticks & 0xFFFFFFFFL);
            m_Offset = ticks - SnmpBytes.GetHighLimit();
        }

        public int GetTimeTicksLow()
        {
            long val;
            int result;
            bool isUnset = (m_Offset == 0L);
            if (isUnset)
            {
                result = 0;
            }
            else
            {
                val = m_Offset + SnmpBytes.GetHighLimit();
                // A low half of 0x80000000 or more comes back as a negative int; for example,
                // 0xFFFFFFFF reads as -1.
                result = (int) (val & 0xFFFFFFFFL);
            }

            return result;
        }

        public void SetTimeTicksLow(int val)
        {
            long ticks;
            bool needsUpdate = (m_Offset != 0L || val != 0);
            if (!needsUpdate)
            {
                return;
            }

            ticks = m_Offset + SnmpBytes.GetHighLimit();
            // The int val is sign-extended before the mask, so the mask is what stops a negative
            // val such as -1 from touching the high half; -1 stores 0xFFFFFFFF.
            ticks = (ticks & ~0xFFFFFFFFL) + (val & 0xFFFFFFFFL);
            m_Offset = ticks - SnmpBytes.GetHighLimit();
        }

        public int GetTableIndex()
        {
            int result;
            result = m_TableIndex;
            return result;
        }

        public void SetTableIndex(int val)
        {
            m_TableIndex = val;
        }

        public bool GetAutoTableIndex()
        {
            bool result;
            result = autoTableIndexing;
            return result;
        }

        public void SetAutoTableIndex(bool val)
        {
            autoTableIndexing = val;
        }

        /// <summary>
        /// Walks the subtree under oid. Afterwards the object list holds only the objects found
        /// strictly below oid, each one cloned. With auto table indexing off, the list ends empty.
        /// </summary>
        public void AddObject(string oid)
        {
            GetObjects().Clear();
            m_Coder.SetWalking(true);
            int i = 0;
            nsoftware.core.j2cs.EngineObjectList newObjects = new nsoftware.core.j2cs.EngineObjectList();
            GetObjects().Add(new SnmpEngineObject(oid));
            // The appended "." keeps an oid of 1.3.6.1.2 from matching 1.3.6.1.20.
            while (((SnmpEngineObject) GetObjects().Get(0)).GetIdent().Equals(oid) || ((SnmpEngineObject) GetObjects().Get(0)).GetIdent().StartsWith(oid + "." ))
            {
                // A positive table index caps the number of passes, counted by i. Zero or less
                // means no cap.
                if (m_TableIndex > 0 && m_TableIndex <= i)
                    break;
                RetrieveVariableBindings_UNCHECKED();
                // Any nonzero binding count ends the walk.
                if (GetBindingCount() > 0)
                    break;
                // Type 130 is the code GetTypeStr names endOfMibView.
                if (((SnmpEngineObject) GetObjects().Get(0)).GetType() == 130)
                    break;
                if (autoTableIndexing && ((SnmpEngineObject) GetObjects().Get(0)).GetIdent().StartsWith(oid + "." ))
                {
                    try
                    {
                        // Clone is shallow. If it throws, the object itself is kept instead.
                        newObjects.Add(((SnmpEngineObject) GetObjects().Get(0)).Clone());
                    }
                    catch (Exception)
                    {
                        newObjects.Add((SnmpEngineObject) GetObjects().Get(0));
                    }
                }

                i++;
            }

            // The results replace the list only after the loop, because the loop reads the current
            // object from element 0 of GetObjects().
            GetObjects().Clear();
            GetObjects().AddAll(newObjects);
        }

        /// <summary>
        /// Every event handler follows this pattern. With connections open and a fork thread that
        /// is not the current thread, the call is staged on m_forker and SignalFork is called.
        /// Otherwise the call goes straight to _Module, and it is dropped if _Module is null.
        /// </summary>
        public override void OnPacketTrace(byte[] packet, int direction, string remoteAddress, int remotePort)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.PacketTrace(packet, direction, remoteAddress, remotePort);
                SignalFork();
            }
            else if (_Module != null)
            {
                _Module.OnEvent(packet, direction, remoteAddress, remotePort);
            }
        }

        public override void OnDiscoveryResponseEx(byte[] engineId, int engineBoots, int engineTime, string user,
            int securityLevel, string remoteAddress, int remotePort)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.DiscoveryResponseEx(engineId, engineBoots, engineTime, user,
                    securityLevel, remoteAddress, remotePort);
                SignalFork();
            }
            else if (_Module != null)
            {
                _Module.OnEvent(engineId, engineBoots, engineTime, user, securityLevel,
                    remoteAddress, remotePort);
            }
        }

        public override void OnDiscoveryResponse(byte[] engineId, int engineBoots, int engineTime, string user,
            int securityLevel, string remoteAddress, int remotePort)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.DiscoveryResponse(engineId, engineBoots, engineTime, user,
                    securityLevel, remoteAddress, remotePort);
                SignalFork();
            }
            else if (_Module != null)
            {
                _Module.OnEvent(engineId, engineBoots, engineTime, user, securityLevel,
                    remoteAddress, remotePort);
            }
        }

        public override void OnError(int errorCode, string errorDescription)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.Error(errorCode, errorDescription);
                SignalFork();
            }
            else if (_Module != null)
            {
                _Module.OnEvent(errorCode, errorDescription);
            }
        }

        public override void OnBadPacket(byte[] packet, string remoteAddress, int remotePort, int errorCode,
            string errorDescription, bool[] respond)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.BadPacket(packet, remoteAddress, remotePort, errorCode,
                    errorDescription, respond);
                SignalFork();
            }
            else if (_Module != null)
            {
                _Module.OnEvent(packet, remoteAddress, remotePort, errorCode,
                    errorDescription, respond);
            }
        }

        public override void OnInformRequest(int messageId, int version, string community, string user,
            int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus,
            string errorDescription, bool[] respond)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.InformRequest(messageId, version, community, user,
                    securityLevel, remoteAddress, remotePort, errorIndex, errorStatus,
                    errorDescription, respond);
                SignalFork();
            }
            else if (_Module != null)
            {
                _Module.OnEvent(messageId, version, community, user, securityLevel,
                    remoteAddress, remotePort, errorIndex, errorStatus, errorDescription, respond);
            }
        }

        public override void OnResponse(int messageId, int version, string community, string user,
            int securityLevel, string remoteAddress, int remotePort, int errorIndex, int errorStatus,
            string errorDescription)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.Response(messageId, version, community, user,
                    securityLevel, remoteAddress, remotePort, errorIndex, errorStatus,
                    errorDescription);
                SignalFork();
            }
            else if (_Module != null)
            {
                _Module.OnEvent(messageId, version, community, user, securityLevel,
                    remoteAddress, remotePort, errorIndex, errorStatus, errorDescription);
            }
        }

        public override void OnTrap(int messageId, int version, string community, string user,
            int securityLevel, string trapOid, int timeStamp, string agentAddress,
            string remoteAddress, int remotePort)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.Trap(messageId, version, community, user,
                    securityLevel, trapOid, timeStamp, agentAddress, remoteAddress,
                    remotePort);
                SignalFork();
            }
            else if (_Module != null)
            {
                _Module.OnEvent(messageId, version, community, user, securityLevel,
                    trapOid, timeStamp, remoteAddress, remotePort);
            }
        }

        public override void OnDiscoveryRequest(byte[] engineId, int engineBoots, int engineTime, string user,
            int securityLevel, string remoteAddress, int remotePort, bool[] respond)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.DiscoveryRequest(engineId, engineBoots, engineTime, user,
                    securityLevel, remoteAddress, remotePort, respond);
                SignalFork();
            }
            else if (_Module != null)
            {
                _Module.OnEvent(engineId, engineBoots, engineTime, user, securityLevel,
                    remoteAddress, remotePort, respond);
            }
        }

        public override void OnDiscoveryRequestEx(byte[] engineId, int engineBoots, int engineTime, string user,
            int securityLevel, string remoteAddress, int remotePort, bool[] respond)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.DiscoveryRequestEx(engineId, engineBoots, engineTime, user,
                    securityLevel, remoteAddress, remotePort, respond);
                SignalFork();
            }
            else if (_Module != null)
            {
                _Module.OnEvent(engineId, engineBoots, engineTime, user, securityLevel,
                    remoteAddress, remotePort, respond);
            }
        }

        public override void OnUserLookup(string name, int type, string[] result)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.UserLookup(name, type, result);
                SignalFork();
            }
            else if (_Module != null)
            {
                _Module.OnEvent(name, type, result);
            }
        }
    }
}
