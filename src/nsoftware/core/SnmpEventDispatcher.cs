using System.Net.Sockets;

namespace nsoftware.core {
    /// <summary>
    /// Hands one engine callback to another thread. A setter such as GetRequest stores the
    /// arguments and the pending callback code. Run, on the thread that processes it, then invokes
    /// the matching parent handler once. Only one call is held at a time: a second setter before
    /// Run overwrites the code and any shared fields, and the earlier call is never dispatched.
    /// </summary>
    internal class SnmpEventDispatcher
    {
        /// <summary>
        /// Callback codes kept in m_meth. 0 means nothing is pending. Run also dispatches nothing
        /// for a code missing from its switch, such as 15, which no setter here assigns.
        /// </summary>
        private const int m_IPNCallbackCompleted = 0;
        private const int m_IPNCallbackDiscoveryRequest = 1;
        private const int m_IPNCallbackDiscoveryRequestEx = 2;
        private const int m_IPNCallbackBadPacket = 3;
        private const int m_IPNCallbackUserEntry = 4;
        private const int m_IPNCallbackAuthenticationCheck = 5;
        private const int m_IPNCallbackError = 6;
        private const int m_IPNCallbackGetBulkRequest = 7;
        private const int m_IPNCallbackGetRequest = 8;
        private const int m_IPNCallbackGetNextRequest = 9;
        private const int m_IPNCallbackGetUserSecurityLevel = 10;
        private const int m_IPNCallbackGetUserPassword = 11;
        private const int m_IPNCallbackUserLookup = 12;
        private const int m_IPNCallbackInformRequest = 13;
        private const int m_IPNCallbackPacketTrace = 14;
        private const int m_IPNCallbackPacketCheck = 15;
        private const int m_IPNCallbackDiscoveryResponse = 16;
        private const int m_IPNCallbackDiscoveryResponseEx = 17;
        private const int m_IPNCallbackResponse = 18;
        private const int m_IPNCallbackSetRequest = 19;
        private const int m_IPNCallbackTrap = 20;

        /// <summary>
        /// Fields are shared between callbacks. Each setter overwrites only the ones its callback
        /// uses, so the rest keep values from earlier calls.
        /// </summary>
        private SnmpEngine m_parent = null;
        private object m_forkingControl = null;
        private int m_meth = 0;
        private byte[] m_engineId = ipn80ap.EmptyBytes;
        private int m_engineBoots = 0;
        private int m_engineTime = 0;
        private string m_user = ipn80ap.EmptyString;
        private int m_securityLevel = 0;
        private string m_remoteAddress = ipn80ap.EmptyString;
        private int m_remotePort = 0;
        /// <summary>
        /// One-element arrays act as out-parameters. Setters store the caller's array reference,
        /// not a copy, so a handler writing element 0 writes straight into the caller's array.
        /// </summary>
        private bool[] m_respond = new bool[1];
        private byte[] m_packet = ipn80ap.EmptyBytes;
        private int m_errorCode = 0;
        private string m_errorDescription = ipn80ap.EmptyString;
        private string m_value1 = ipn80ap.EmptyString;
        private string m_value2 = ipn80ap.EmptyString;
        private string m_value3 = ipn80ap.EmptyString;
        private string m_value4 = ipn80ap.EmptyString;
        private bool m_flag = false;
        private bool[] m_result = new bool[1];
        private int m_messageId = 0;
        private int m_version = 0;
        private string m_community = ipn80ap.EmptyString;
        private int m_nonRepeaters = 0;
        private int m_maxRepetitions = 0;
        /// <summary>
        /// These two must start with one element, because Response writes element 0 without
        /// replacing the array.
        /// </summary>
        private int[] m_errorIndex = new int[1];
        private int[] m_errorStatus = new int[1];
        private int m_passwordType = 0;
        private string[] m_password = new string[] { ipn80ap.EmptyString };
        private int[] m_algorithm = new int[1];
        private int[] m_userSecurityLevel = new int[1];
        private string m_lookupName = ipn80ap.EmptyString;
        private string[] m_lookupResult = new string[] { ipn80ap.EmptyString };
        private byte[] m_tracePacket = ipn80ap.EmptyBytes;
        private int m_direction = 0;
        private byte[] m_checkData = ipn80ap.EmptyBytes;
        private string m_trapOid = ipn80ap.EmptyString;
        private int m_timeStamp = 0;
        private string m_agentAddress = ipn80ap.EmptyString;
        private int m_lookupType = 0;
        private bool m_checkFlag = false;

        /// <summary>
        /// forkingControl is handed to SnmpThreads.Finish after every Run.
        /// </summary>
        internal SnmpEventDispatcher(SnmpEngine parent, object forkingControl)
        {
            m_parent       = parent;
            m_forkingControl = forkingControl;
        }

        internal void Run()
        {
            // The code is taken and m_meth reset before dispatch. As a result, Complete turns true
            // as soon as Run starts, before the handler has returned. A second Run without a new
            // setter dispatches nothing.
            int meth = m_meth;
            m_meth = m_IPNCallbackCompleted;
            // run the parent method in the thread
            switch (meth)
            {
                case m_IPNCallbackDiscoveryRequest:
                    m_parent.OnDiscoveryRequest(m_engineId, m_engineBoots, m_engineTime, m_user, m_securityLevel, m_remoteAddress, m_remotePort, m_respond);
                    break;
                case m_IPNCallbackDiscoveryRequestEx:
                    m_parent.OnDiscoveryRequestEx(m_engineId, m_engineBoots, m_engineTime, m_user, m_securityLevel, m_remoteAddress, m_remotePort, m_respond);
                    break;
                case m_IPNCallbackBadPacket:
                    m_parent.OnBadPacket(m_packet, m_remoteAddress, m_remotePort, m_errorCode, m_errorDescription, m_respond);
                    break;
                case m_IPNCallbackUserEntry:
                    m_parent.OnUserEntry(m_engineId, m_engineBoots, m_engineTime, m_user, m_value1, m_value2, m_value3, m_value4);
                    break;
                case m_IPNCallbackAuthenticationCheck:
                    m_parent.OnAuthenticationCheck(m_engineId, m_engineBoots, m_engineTime, m_user, m_securityLevel, m_remoteAddress, m_remotePort, m_flag, m_result);
                    break;
                case m_IPNCallbackError:
                    m_parent.OnError(m_errorCode, m_errorDescription);
                    break;
                case m_IPNCallbackGetBulkRequest:
                    m_parent.OnGetBulkRequest(m_messageId, m_version, m_community, m_user, m_securityLevel, m_remoteAddress, m_remotePort, m_nonRepeaters, m_maxRepetitions, m_errorIndex, m_errorStatus, m_errorDescription, m_respond);
                    break;
                case m_IPNCallbackGetRequest:
                    m_parent.OnGetRequest(m_messageId, m_version, m_community, m_user, m_securityLevel, m_remoteAddress, m_remotePort, m_errorIndex, m_errorStatus, m_errorDescription, m_respond);
                    break;
                case m_IPNCallbackGetUserPassword:
                    m_parent.OnGetUserPassword(m_passwordType, m_user, m_engineId, m_password, m_algorithm);
                    break;
                case m_IPNCallbackGetNextRequest:
                    m_parent.OnGetNextRequest(m_messageId, m_version, m_community, m_user, m_securityLevel, m_remoteAddress, m_remotePort, m_errorIndex, m_errorStatus, m_errorDescription, m_respond);
                    break;
                case m_IPNCallbackGetUserSecurityLevel:
                    m_parent.OnGetUserSecurityLevel(m_user, m_engineId, m_userSecurityLevel);
                    break;
                case m_IPNCallbackUserLookup:
                    m_parent.OnUserLookup(m_lookupName, m_lookupType, m_lookupResult);
                    break;
                case m_IPNCallbackInformRequest:
                    m_parent.OnInformRequest(m_messageId, m_version, m_community, m_user, m_securityLevel, m_remoteAddress, m_remotePort, m_errorIndex, m_errorStatus, m_errorDescription, m_respond);
                    break;
                case m_IPNCallbackPacketTrace:
                    m_parent.OnPacketTrace(m_tracePacket, m_direction, m_remoteAddress, m_remotePort);
                    break;
                case m_IPNCallbackPacketCheck:
                    m_parent.OnPacketCheck(m_engineId, m_checkData, m_remoteAddress, m_remotePort, m_checkFlag);
                    break;
                case m_IPNCallbackDiscoveryResponse:
                    m_parent.OnDiscoveryResponse(m_engineId, m_engineBoots, m_engineTime, m_user, m_securityLevel, m_remoteAddress, m_remotePort);
                    break;
                case m_IPNCallbackDiscoveryResponseEx:
                    m_parent.OnDiscoveryResponseEx(m_engineId, m_engineBoots, m_engineTime, m_user, m_securityLevel, m_remoteAddress, m_remotePort);
                    break;
                case m_IPNCallbackResponse:
                    // Response and its handler take plain ints, read from element 0 at dispatch
                    // time.
                    m_parent.OnResponse(m_messageId, m_version, m_community, m_user, m_securityLevel, m_remoteAddress, m_remotePort, m_errorIndex[0], m_errorStatus[0], m_errorDescription);
                    break;
                case m_IPNCallbackSetRequest:
                    m_parent.OnSetRequest(m_messageId, m_version, m_community, m_user, m_securityLevel, m_remoteAddress, m_remotePort, m_errorIndex, m_errorStatus, m_errorDescription, m_respond);
                    break;
                case m_IPNCallbackTrap:
                    m_parent.OnTrap(m_messageId, m_version, m_community, m_user, m_securityLevel, m_trapOid, m_timeStamp, m_agentAddress, m_remoteAddress, m_remotePort);
                    break;
            }
            // Reached whatever the code was, including when nothing was pending.
            SnmpThreads.Finish(m_forkingControl);	// complete the method
        }

        /// <summary>
        /// True when no call is pending. It does not wait for a handler that is still running.
        /// </summary>
        internal bool Complete()
        {
            return m_meth == m_IPNCallbackCompleted;
        }

        /// <summary>
        /// Every setter assigns m_meth last, after all arguments are in place.
        /// </summary>
        internal void DiscoveryRequest(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort, bool[] respond)
        {
            m_engineId = engineId;
            m_engineBoots = engineBoots;
            m_engineTime = engineTime;
            m_user = user;
            m_securityLevel = securityLevel;
            m_remoteAddress = remoteAddress;
            m_remotePort = remotePort;
            m_respond = respond;
            m_meth = m_IPNCallbackDiscoveryRequest;
        }

        /// <summary>
        /// Stores the same fields as DiscoveryRequest; only the callback code differs.
        /// </summary>
        internal void DiscoveryRequestEx(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort, bool[] respond)
        {
            m_engineId = engineId;
            m_engineBoots = engineBoots;
            m_engineTime = engineTime;
            m_user = user;
            m_securityLevel = securityLevel;
            m_remoteAddress = remoteAddress;
            m_remotePort = remotePort;
            m_respond = respond;
            m_meth = m_IPNCallbackDiscoveryRequestEx;
        }

        internal void BadPacket(byte[] packet, string remoteAddress, int remotePort, int errorCode, string errorDescription, bool[] respond)
        {
            m_packet = packet;
            m_remoteAddress = remoteAddress;
            m_remotePort = remotePort;
            m_errorCode = errorCode;
            m_errorDescription = errorDescription;
            m_respond = respond;
            m_meth = m_IPNCallbackBadPacket;
        }

        internal void UserEntry(byte[] engineId, int engineBoots, int engineTime, string user, string value1, string value2, string value3, string value4)
        {
            m_engineId = engineId;
            m_engineBoots = engineBoots;
            m_engineTime = engineTime;
            m_user = user;
            m_value1 = value1;
            m_value2 = value2;
            m_value3 = value3;
            m_value4 = value4;
            m_meth = m_IPNCallbackUserEntry;
        }

        /// <summary>
        /// flag is copied by value. result is a shared one-element array that the handler answers
        /// through.
        /// </summary>
        internal void AuthenticationCheck(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort, bool flag, bool[] result)
        {
            m_engineId = engineId;
            m_engineBoots = engineBoots;
            m_engineTime = engineTime;
            m_user = user;
            m_securityLevel = securityLevel;
            m_remoteAddress = remoteAddress;
            m_remotePort = remotePort;
            m_flag = flag;
            m_result = result;
            m_meth = m_IPNCallbackAuthenticationCheck;
        }

        internal void Error(int errorCode, string errorDescription)
        {
            m_errorCode = errorCode;
            m_errorDescription = errorDescription;
            m_meth = m_IPNCallbackError;
        }

        /// <summary>
        /// errorIndex, errorStatus and respond are kept by reference so the handler's answers reach
        /// the caller. errorDescription is a string and does not flow back.
        /// </summary>
        internal void GetBulkRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int nonRepeaters, int maxRepetitions, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond)
        {
            m_messageId = messageId;
            m_version = version;
            m_community = community;
            m_user = user;
            m_securityLevel = securityLevel;
            m_remoteAddress = remoteAddress;
            m_remotePort = remotePort;
            m_nonRepeaters = nonRepeaters;
            m_maxRepetitions = maxRepetitions;
            m_errorIndex = errorIndex;
            m_errorStatus = errorStatus;
            m_errorDescription = errorDescription;
            m_respond = respond;
            m_meth = m_IPNCallbackGetBulkRequest;
        }

        internal void GetRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond)
        {
            m_messageId = messageId;
            m_version = version;
            m_community = community;
            m_user = user;
            m_securityLevel = securityLevel;
            m_remoteAddress = remoteAddress;
            m_remotePort = remotePort;
            m_errorIndex = errorIndex;
            m_errorStatus = errorStatus;
            m_errorDescription = errorDescription;
            m_respond = respond;
            m_meth = m_IPNCallbackGetRequest;
        }

        /// <summary>
        /// password and algorithm are out-arrays the handler fills for the caller.
        /// </summary>
        internal void GetUserPassword(int passwordType, string user, byte[] engineId, string[] password, int[] algorithm)
        {
            m_passwordType = passwordType;
            m_user = user;
            m_engineId = engineId;
            m_password = password;
            m_algorithm = algorithm;
            m_meth = m_IPNCallbackGetUserPassword;
        }

        internal void GetNextRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond)
        {
            m_messageId = messageId;
            m_version = version;
            m_community = community;
            m_user = user;
            m_securityLevel = securityLevel;
            m_remoteAddress = remoteAddress;
            m_remotePort = remotePort;
            m_errorIndex = errorIndex;
            m_errorStatus = errorStatus;
            m_errorDescription = errorDescription;
            m_respond = respond;
            m_meth = m_IPNCallbackGetNextRequest;
        }

        /// <summary>
        /// The answer goes into securityLevel[0]. It is held in m_userSecurityLevel, apart from the
        /// int m_securityLevel used by request callbacks.
        /// </summary>
        internal void GetUserSecurityLevel(string user, byte[] engineId, int[] securityLevel)
        {
            m_user = user;
            m_engineId = engineId;
            m_userSecurityLevel = securityLevel;
            m_meth = m_IPNCallbackGetUserSecurityLevel;
        }

        /// <summary>
        /// The handler answers through result[0].
        /// </summary>
        internal void UserLookup(string name, int type, string[] result)
        {
            m_lookupName = name;
            m_lookupType = type;
            m_lookupResult = result;
            m_meth = m_IPNCallbackUserLookup;
        }

        internal void InformRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond)
        {
            m_messageId = messageId;
            m_version = version;
            m_community = community;
            m_user = user;
            m_securityLevel = securityLevel;
            m_remoteAddress = remoteAddress;
            m_remotePort = remotePort;
            m_errorIndex = errorIndex;
            m_errorStatus = errorStatus;
            m_errorDescription = errorDescription;
            m_respond = respond;
            m_meth = m_IPNCallbackInformRequest;
        }

        /// <summary>
        /// The packet is held in m_tracePacket, separate from the m_packet used by BadPacket.
        /// </summary>
        internal void PacketTrace(byte[] packet, int direction, string remoteAddress, int remotePort)
        {
            m_tracePacket = packet;
            m_direction = direction;
            m_remoteAddress = remoteAddress;
            m_remotePort = remotePort;
            m_meth = m_IPNCallbackPacketTrace;
        }

        /// <summary>
        /// There is no respond array, so the handler has nothing to answer.
        /// </summary>
        internal void DiscoveryResponse(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort)
        {
            m_engineId = engineId;
            m_engineBoots = engineBoots;
            m_engineTime = engineTime;
            m_user = user;
            m_securityLevel = securityLevel;
            m_remoteAddress = remoteAddress;
            m_remotePort = remotePort;
            m_meth = m_IPNCallbackDiscoveryResponse;
        }

        internal void DiscoveryResponseEx(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort)
        {
            m_engineId = engineId;
            m_engineBoots = engineBoots;
            m_engineTime = engineTime;
            m_user = user;
            m_securityLevel = securityLevel;
            m_remoteAddress = remoteAddress;
            m_remotePort = remotePort;
            m_meth = m_IPNCallbackDiscoveryResponseEx;
        }

        /// <summary>
        /// Unlike the request setters, this writes into element 0 of the arrays already held
        /// instead of storing new ones. Those may be arrays that an earlier request setter took
        /// from its caller.
        /// </summary>
        internal void Response(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int errorIndex, int errorStatus, string errorDescription)
        {
            m_messageId = messageId;
            m_version = version;
            m_community = community;
            m_user = user;
            m_securityLevel = securityLevel;
            m_remoteAddress = remoteAddress;
            m_remotePort = remotePort;
            m_errorIndex[0] = errorIndex;
            m_errorStatus[0] = errorStatus;
            m_errorDescription = errorDescription;
            m_meth = m_IPNCallbackResponse;
        }

        internal void SetRequest(int messageId, int version, string community, string user, int securityLevel, string remoteAddress, int remotePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond)
        {
            m_messageId = messageId;
            m_version = version;
            m_community = community;
            m_user = user;
            m_securityLevel = securityLevel;
            m_remoteAddress = remoteAddress;
            m_remotePort = remotePort;
            m_errorIndex = errorIndex;
            m_errorStatus = errorStatus;
            m_errorDescription = errorDescription;
            m_respond = respond;
            m_meth = m_IPNCallbackSetRequest;
        }

        /// <summary>
        /// agentAddress is kept apart from remoteAddress, and both reach OnTrap.
        /// </summary>
        internal void Trap(int messageId, int version, string community, string user, int securityLevel, string trapOid, int timeStamp, string agentAddress, string remoteAddress, int remotePort)
        {
            m_messageId = messageId;
            m_version = version;
            m_community = community;
            m_user = user;
            m_securityLevel = securityLevel;
            m_trapOid = trapOid;
            m_timeStamp = timeStamp;
            m_agentAddress = agentAddress;
            m_remoteAddress = remoteAddress;
            m_remotePort = remotePort;
            m_meth = m_IPNCallbackTrap;
        }
    }
}
