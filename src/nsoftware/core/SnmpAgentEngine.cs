using System;
using System.Net.Sockets;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
    internal partial class SnmpAgentEngine : SnmpEngine
    {
        /// <summary>
        /// Null when the parent does not implement ISnmpAgentEventSink; callbacks on the direct
        /// path are then dropped.
        /// </summary>
        private ISnmpAgentEventSink _Module;
        public SnmpAgentEngine(object parent, object forkingControl) : base(parent, forkingControl)
        {
            bool isModule = (parent is ISnmpAgentEventSink);
            if (isModule)
            {
                _Module = (ISnmpAgentEventSink) parent;
            }

            m_type = 2;
        }

        /// <summary>
        /// Handles the agent-specific names. On write, each stores the value and returns ""; on
        /// read, each returns the current value as text. Any other name falls through to
        /// base.ConfigInternal.
        /// </summary>
        protected internal override string ConfigInternal(ConfigItem cfg)
        {
            if (cfg.HasCfgName("TrapPort"))
            {
                if (!cfg.IsReading())
                {
                    this.m_TrapPort = cfg.IntValue();
                    return ipn80ap.EmptyString;
                }

                // Concatenating with EmptyString turns the int into its decimal text; in the
                // branches below it turns a null value into "".
                return ipn80ap.EmptyString + this.m_TrapPort;
            }
            else if (cfg.HasCfgName("TrapAgentAddress"))
            {
                if (!cfg.IsReading())
                {
                    this.SetTrapAgentAddress(cfg.StrValue());
                    return ipn80ap.EmptyString;
                }

                return ipn80ap.EmptyString + this.GetTrapAgentAddress();
            }
            else if (cfg.HasCfgName("TrapCommunity"))
            {
                if (!cfg.IsReading())
                {
                    this.SetTrapCommunity(cfg.StrValue());
                    return ipn80ap.EmptyString;
                }

                return ipn80ap.EmptyString + this.GetTrapCommunity();
            }
            else if (cfg.HasCfgName("TrapEnterprise"))
            {
                if (!cfg.IsReading())
                {
                    this.SetTrapEnterprise(cfg.StrValue());
                    return ipn80ap.EmptyString;
                }

                return ipn80ap.EmptyString + this.GetTrapEnterprise();
            }

            else if (cfg.HasCfgName("AuthenticationProtocol"))
            {
                if (!cfg.IsReading())
                {
                    // Writes go through SnmpAuthProtocols.parse and reads through
                    // SnmpAuthProtocols.toString, so the text form round-trips.
                    this.SetAuthenticationProtocol(SnmpAuthProtocols.parse(cfg.StrValue()));
                    return ipn80ap.EmptyString;
                }

                return ipn80ap.EmptyString +
                       SnmpAuthProtocols.toString(this.GetAuthenticationProtocol());
            }

            return base.ConfigInternal(cfg);
        }

        public void AddControl(String host, int port, String ident,
            int outID, String community)
        {
            // EmitDoneEvents runs before the trap is sent, and only when m_Packets is non-empty
            // and FindPacket returns a negative result.
            if (m_Packets.Length > 0 && this.FindPacket(m_Packets) < 0)
            {
                EmitDoneEvents(m_Packets, -1, -1);
            }

            SendTrapPacket(host, NextIP(), port, ident, outID, community);
        }

        public void SendTrap(String dest)
        {
            SendTrap(dest, NextIP());
        }

        /// <summary>
        /// Routing rule for every callback in this class: with connections open, a fork thread
        /// present and the caller not on that thread, the call is queued on m_forker and SignalFork
        /// wakes the fork thread. Otherwise it goes straight to _Module, or nowhere when _Module is
        /// null. The cast to Object makes the thread test a reference comparison.
        /// </summary>
        public override void OnUserEntry(byte[] engineId, int engineBoots, int engineTime,
            string user, string value1, string value2, string value3, string value4)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.UserEntry(engineId, engineBoots, engineTime, user,
                    value1, value2, value3, value4);
                SignalFork();
            }
            else if (_Module != null)
            {
                // engineId, engineBoots and engineTime are not passed on along the direct path.
                _Module.OnEvent(user, value1, value2, value3, value4);
            }
        }

        public override void OnPacketTrace(byte[] packet, int direction,
            string remoteAddress, int remotePort)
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

        public override void OnGetUserSecurityLevel(string user, byte[] engineId, int[] securityLevel)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.GetUserSecurityLevel(user, engineId, securityLevel);
                SignalFork();
            }
            else if (_Module != null)
            {
                _Module.OnEvent(user, engineId, securityLevel);
            }
        }

        public override void OnGetUserPassword(int passwordType, string user,
            byte[] engineId, string[] password, int[] algorithm)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.GetUserPassword(passwordType, user, engineId, password, algorithm);
                SignalFork();
            }
            else if (_Module != null)
            {
                // engineId is not passed on along the direct path.
                _Module.OnEvent(passwordType, user, password, algorithm);
            }
        }

        public override void OnGetBulkRequest(int messageId, int version, string community, string user,
            int securityLevel, string remoteAddress, int remotePort, int nonRepeaters, int maxRepetitions,
            int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.GetBulkRequest(messageId, version, community, user,
                    securityLevel, remoteAddress, remotePort, nonRepeaters, maxRepetitions,
                    errorIndex, errorStatus, errorDescription, respond);
                SignalFork();
            }
            else if (_Module != null)
            {
                // On the direct path, the errorIndex, errorStatus and respond arrays are handed
                // over as they are, so the sink's writes land in the caller's arrays.
                _Module.OnEvent(messageId, version, community, user, securityLevel,
                    remoteAddress, remotePort, nonRepeaters, maxRepetitions,
                    errorIndex, errorStatus, errorDescription, respond);
            }
        }

        public override void OnGetNextRequest(int messageId, int version, string community, string user,
            int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus,
            string errorDescription, bool[] respond)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.GetNextRequest(messageId, version, community, user,
                    securityLevel, remoteAddress, remotePort, errorIndex, errorStatus,
                    errorDescription, respond);
                SignalFork();
            }
            else if (_Module != null)
            {
                // GetNext maps to OnSecondEvent.
                _Module.OnSecondEvent(messageId, version, community, user, securityLevel,
                    remoteAddress, remotePort, errorIndex, errorStatus, errorDescription, respond);
            }
        }

        public override void OnGetRequest(int messageId, int version, string community, string user,
            int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus,
            string errorDescription, bool[] respond)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.GetRequest(messageId, version, community, user,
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

        public override void OnSetRequest(int messageId, int version, string community, string user,
            int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus,
            string errorDescription, bool[] respond)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.SetRequest(messageId, version, community, user,
                    securityLevel, remoteAddress, remotePort, errorIndex, errorStatus,
                    errorDescription, respond);
                SignalFork();
            }
            else if (_Module != null)
            {
                // Set maps to OnThirdEvent.
                _Module.OnThirdEvent(messageId, version, community, user, securityLevel,
                    remoteAddress, remotePort, errorIndex, errorStatus, errorDescription, respond);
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

        public override void OnBadPacket(byte[] packet, string remoteAddress, int remotePort,
            int errorCode, string errorDescription, bool[] respond)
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

        public override void OnDiscoveryRequest(byte[] engineId, int engineBoots, int engineTime,
            string user, int securityLevel, string remoteAddress, int remotePort, bool[] respond)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.DiscoveryRequest(engineId, engineBoots, engineTime, user,
                    securityLevel, remoteAddress, remotePort, respond);
                SignalFork();
            }
            else if (_Module != null)
            {
                _Module.OnEvent(engineId, engineBoots, engineTime, user,
                    securityLevel, remoteAddress, remotePort, respond);
            }
        }

        public override void OnDiscoveryRequestEx(byte[] engineId, int engineBoots, int engineTime,
            string user, int securityLevel, string remoteAddress, int remotePort, bool[] respond)
        {
            if (ConnectionCount > 0 && m_forkThread != null && ((Object) SnmpThreads.GetForkThread()) != m_forkThread)
            {
                m_forker.DiscoveryRequestEx(engineId, engineBoots, engineTime, user,
                    securityLevel, remoteAddress, remotePort, respond);
                SignalFork();
            }
            else if (_Module != null)
            {
                // Both discovery variants reach the same _Module.OnEvent overload on the direct
                // path, so the sink cannot tell them apart.
                _Module.OnEvent(engineId, engineBoots, engineTime, user,
                    securityLevel, remoteAddress, remotePort, respond);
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
