/*
 * Wraps a SnmpTrapManagerEngine held in obj as a Component: properties and methods forward to the
 * engine, and setters and methods rethrow SnmpEngineException as IPWorksSSNMPSnmptrapmgrException.
 * The engine calls back through the ISnmpEventSink.OnEvent overloads. Each overload fills an
 * event-args object and raises the matching public event, either directly or on the InvokeThrough
 * control's thread. It then copies any values the handler may change back into one-element arrays
 * that the engine reads afterwards. Each public method runs a one-time check keyed on rtk_pass
 * before its first forward to the engine.
 */
namespace nsoftware.IPWorksSSNMP
{
	#pragma warning disable 1591
	using System;
	using System.ComponentModel;
	using nsoftware.core;
	using j2cs = nsoftware.core.j2cs;

	public class Snmptrapmgr : System.ComponentModel.Component, ISnmpEventSink
	{

		static object GetHttpContextBase()
		{
			object x = null;
			return x;
		}

		/// <summary>
		/// Returns what GetHttpContextBase gives, which in the shown body is null, and turns any
		/// exception into null as well.
		/// </summary>
		static object GetHttpContext()
		{
			try
			{
				return GetHttpContextBase();
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// The engine that every property, method and callback forwards to; the constructor creates
		/// it with this component passed as both arguments.
		/// </summary>
		internal SnmpTrapManagerEngine obj;
		/// <summary>
		/// Cached runtime license string; null means not yet obtained, and the RuntimeLicense
		/// getter fills it lazily.
		/// </summary>
		private string rtk = null;
		

		/* Events */
		public delegate void OnBadPacketHandler(object sender, SnmptrapmgrBadPacketEventArgs e);
		public delegate void OnCacheEntryHandler(object sender, SnmptrapmgrCacheEntryEventArgs e);
		public delegate void OnCheckEngineHandler(object sender, SnmptrapmgrCheckEngineEventArgs e);
		public delegate void OnDiscoveryRequestHandler(object sender, SnmptrapmgrDiscoveryRequestEventArgs e);
		public delegate void OnErrorHandler(object sender, SnmptrapmgrErrorEventArgs e);
		public delegate void OnGetUserPasswordHandler(object sender, SnmptrapmgrGetUserPasswordEventArgs e);
		public delegate void OnGetUserSecurityLevelHandler(object sender, SnmptrapmgrGetUserSecurityLevelEventArgs e);
		public delegate void OnHashPasswordHandler(object sender, SnmptrapmgrHashPasswordEventArgs e);
		public delegate void OnInformRequestHandler(object sender, SnmptrapmgrInformRequestEventArgs e);
		public delegate void OnPacketTraceHandler(object sender, SnmptrapmgrPacketTraceEventArgs e);
		public delegate void OnTrapHandler(object sender, SnmptrapmgrTrapEventArgs e);

		/// <summary>
		/// Same as constructing with a null container, so the component is added to no container.
		/// </summary>
		public Snmptrapmgr() : this(null) { 
		}

		/// <summary>
		/// Called from Dispose(bool) for both values of disposing, so the engine is disposed
		/// whether cleanup comes from Dispose() or from the Component finalizer path.
		/// </summary>
		private void MyDispose() {
			obj.Dispose();
		}

		public String RuntimeLicense {
			get { 
				// A non-empty cached value is returned as is; an empty string is treated like null
				// and triggers another lookup.
				if (rtk != null && rtk.Length > 0) return rtk;

				// Any exception from the lookup is swallowed, leaving rtk as it was, and the
				// getter maps null to "", so callers never receive null.
				try {
					int ipworkssnmprk_int = 0;
					rtk = ipn80bg.v(75, typeof(Snmptrapmgr), ref ipworkssnmprk_int);
				}
				catch (Exception ex) {}
				return rtk == null ? "" : rtk; }
			// Null or empty values are ignored. "-" is first stored by the first check and then
			// cleared by the second, so rtk ends null and the next get repeats the lookup.
			set { 
				if (value != null && value.Length > 0) rtk = value; 
				if(value == "-") rtk = null; }
		}

		private static readonly object licenseManagerLock = new object();

		/// <summary>
		/// Once true, the public methods skip their ipn80bg.b call; the constructor sets it when
		/// ipn80ap.a9() returns true, otherwise the first method call that gets past ipn80bg.b sets
		/// it.
		/// </summary>
		private bool rtk_pass = false;

		public Snmptrapmgr(IContainer container)
		{
			// Adding to the container lets the container dispose this component along with itself.
			if (container != null) container.Add(this);
			// An empty byte array goes through the same engine call as the LocalEngineIdB setter,
			// and 162 through the same call as the LocalPort setter, so a new instance starts as
			// if LocalPort were set to 162. An SnmpEngineException from any of these steps is
			// dropped, and construction still completes.
			try { 
				obj = new SnmpTrapManagerEngine(this, this);
				obj.s(new byte[0]);
				obj.aq(162);
			} catch (SnmpEngineException ex) { }
			if (ipn80ap.a9()) { rtk_pass = true; }
			else { }
		}

		/// <summary>
		/// base.Dispose runs in finally, so the Component's own disposal still happens even if the
		/// engine's Dispose throws.
		/// </summary>
		protected override void Dispose(bool disposing) {
			try { MyDispose(); }
			finally { base.Dispose(disposing); }
		}

		/// <summary>
		/// Fixed identification string; the setter discards whatever is assigned.
		/// </summary>
		public String About {
			get { string ret;
				ret = "IP*Works! S/SNMP V8 [Build 3477]";
				return ret;
			}
			set { }
		}



		public event OnBadPacketHandler OnBadPacket;
		public event OnCacheEntryHandler OnCacheEntry;
		public event OnCheckEngineHandler OnCheckEngine;
		public event OnDiscoveryRequestHandler OnDiscoveryRequest;
		public event OnErrorHandler OnError;
		public event OnGetUserPasswordHandler OnGetUserPassword;
		public event OnGetUserSecurityLevelHandler OnGetUserSecurityLevel;
		public event OnHashPasswordHandler OnHashPassword;
		public event OnInformRequestHandler OnInformRequest;
		public event OnPacketTraceHandler OnPacketTrace;
		public event OnTrapHandler OnTrap;

		/// <summary>
		/// While null, every event handler runs on whichever thread the engine raises the callback
		/// from.
		/// </summary>
		private System.Windows.Forms.Control invoker = null;

		/// <summary>
		/// Set to a control to have handlers run on that control's thread whenever the raising
		/// thread differs; the raising thread then waits until the handler has finished.
		/// </summary>
		public System.Windows.Forms.Control InvokeThrough {
			get { return invoker; }
			set { invoker = value; }
		}


		/// <summary>
		/// Passed straight to and read back from the engine; this class takes no lock of its own
		/// with it.
		/// </summary>
		public Object SyncRoot {
			set { 
				obj.dl			(value);
			}
			get { Object ret;
				ret = obj.de();
				return ret;
			}
		}

		/// <summary>
		/// The same pattern repeats in every OnEvent overload. Without a subscriber nothing
		/// happens, and any array the engine passed keeps its value. Otherwise an args object is
		/// filled, and the handler runs directly or, when InvokeThrough needs marshalling, through
		/// BeginInvoke. In that case this thread polls IsCompleted, calling SnmpThreads.e(this, 10)
		/// between checks, inside an EventBracket d/c pair whose closing call sits in finally.
		/// </summary>
		void ISnmpEventSink.OnEvent			(byte[] packet, string sourceAddress, int sourcePort, int errorCode, string errorDescription, bool[] report) {
			if (OnBadPacket != null) {
				SnmptrapmgrBadPacketEventArgs e = new SnmptrapmgrBadPacketEventArgs();
				e._PacketB = packet;
				e._SourceAddress = sourceAddress;
				e._SourcePort = sourcePort;
				e._ErrorCode = errorCode;
				e._ErrorDescription = errorDescription;
				// report is a one-element array used as a by-reference flag: its incoming value
				// seeds e._Report, and whatever the handler leaves there is written back after the
				// try.
				e._Report = report[0];
				
				try {
					if (invoker != null && invoker.InvokeRequired) {
						j2cs.EventBracket.d			(this);
						try { 
							IAsyncResult ar = invoker.BeginInvoke(OnBadPacket, new Object[] { this, e } );
							while (!ar.IsCompleted) SnmpThreads.e(this,10);
							invoker.EndInvoke(ar);
						} finally { j2cs.EventBracket.c			(this); }
					}
					else { OnBadPacket(this, e); }
				}
				catch (Exception ee) {
					// A handler exception is wrapped with code -1 and a prefixed message, so a
					// handler throwing "boom" is reported as "External application error: boom".
					// It goes to OnError if anyone subscribes, then to obj.dp.
					SnmpEngineException ex = new SnmpEngineException(ee, -1, "External application error: " + ee.Message);
					if (OnError != null) {
						SnmptrapmgrErrorEventArgs err = new SnmptrapmgrErrorEventArgs();
						err._ErrorCode = ex.b			();
						err._Description = ex.a		();
						OnError(this,err);
					}
					obj.dp			(ex);

				}
				// Written back after the catch, so a value the handler set before throwing still
				// reaches the engine.
				report[0] = e._Report;
			}
		}

		/// <summary>
		/// Input only: nothing the handler changes on the args flows back to the engine, so this
		/// overload takes no array parameters.
		/// </summary>
		void ISnmpEventSink.OnEvent			(byte[] engineId, int engineBoots, int engineTime, string user, string authenticationProtocol, string authenticationPassword, string encryptionAlgorithm, string encryptionPassword) {
			if (OnCacheEntry != null) {
				SnmptrapmgrCacheEntryEventArgs e = new SnmptrapmgrCacheEntryEventArgs();
				e._EngineIdB = engineId;
				e._EngineBoots = engineBoots;
				e._EngineTime = engineTime;
				e._User = user;
				e._AuthenticationProtocol = authenticationProtocol;
				e._AuthenticationPassword = authenticationPassword;
				e._EncryptionAlgorithm = encryptionAlgorithm;
				e._EncryptionPassword = encryptionPassword;
				
				try {
					if (invoker != null && invoker.InvokeRequired) {
						j2cs.EventBracket.d			(this);
						try { 
							IAsyncResult ar = invoker.BeginInvoke(OnCacheEntry, new Object[] { this, e } );
							while (!ar.IsCompleted) SnmpThreads.e(this,10);
							invoker.EndInvoke(ar);
						} finally { j2cs.EventBracket.c			(this); }
					}
					else { OnCacheEntry(this, e); }
				}
				catch (Exception ee) {
					SnmpEngineException ex = new SnmpEngineException(ee, -1, "External application error: " + ee.Message);
					if (OnError != null) {
						SnmptrapmgrErrorEventArgs err = new SnmptrapmgrErrorEventArgs();
						err._ErrorCode = ex.b			();
						err._Description = ex.a		();
						OnError(this,err);
					}
					obj.dp			(ex);

				}

			}
		}

		/// <summary>
		/// accept works like report in the bad-packet callback: it seeds e._Accept and receives the
		/// handler's choice afterwards. With no subscriber, the engine's own value is left in
		/// place.
		/// </summary>
		void ISnmpEventSink.OnEvent			(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string remoteAddress, int remotePort, bool isNew, bool[] accept) {
			if (OnCheckEngine != null) {
				SnmptrapmgrCheckEngineEventArgs e = new SnmptrapmgrCheckEngineEventArgs();
				e._EngineIdB = engineId;
				e._EngineBoots = engineBoots;
				e._EngineTime = engineTime;
				e._User = user;
				e._SecurityLevel = securityLevel;
				e._RemoteAddress = remoteAddress;
				e._RemotePort = remotePort;
				e._IsNew = isNew;
				e._Accept = accept[0];
				
				try {
					if (invoker != null && invoker.InvokeRequired) {
						j2cs.EventBracket.d			(this);
						try { 
							IAsyncResult ar = invoker.BeginInvoke(OnCheckEngine, new Object[] { this, e } );
							while (!ar.IsCompleted) SnmpThreads.e(this,10);
							invoker.EndInvoke(ar);
						} finally { j2cs.EventBracket.c			(this); }
					}
					else { OnCheckEngine(this, e); }
				}
				catch (Exception ee) {
					SnmpEngineException ex = new SnmpEngineException(ee, -1, "External application error: " + ee.Message);
					if (OnError != null) {
						SnmptrapmgrErrorEventArgs err = new SnmptrapmgrErrorEventArgs();
						err._ErrorCode = ex.b			();
						err._Description = ex.a		();
						OnError(this,err);
					}
					obj.dp			(ex);

				}
				accept[0] = e._Accept;
			}
		}

		/// <summary>
		/// respond seeds e._Respond and is overwritten with the handler's value once the try and
		/// catch complete.
		/// </summary>
		void ISnmpEventSink.OnEvent			(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string sourceAddress, int sourcePort, bool[] respond) {
			if (OnDiscoveryRequest != null) {
				SnmptrapmgrDiscoveryRequestEventArgs e = new SnmptrapmgrDiscoveryRequestEventArgs();
				e._EngineIdB = engineId;
				e._EngineBoots = engineBoots;
				e._EngineTime = engineTime;
				e._User = user;
				e._SecurityLevel = securityLevel;
				e._SourceAddress = sourceAddress;
				e._SourcePort = sourcePort;
				e._Respond = respond[0];
				
				try {
					if (invoker != null && invoker.InvokeRequired) {
						j2cs.EventBracket.d			(this);
						try { 
							IAsyncResult ar = invoker.BeginInvoke(OnDiscoveryRequest, new Object[] { this, e } );
							while (!ar.IsCompleted) SnmpThreads.e(this,10);
							invoker.EndInvoke(ar);
						} finally { j2cs.EventBracket.c			(this); }
					}
					else { OnDiscoveryRequest(this, e); }
				}
				catch (Exception ee) {
					SnmpEngineException ex = new SnmpEngineException(ee, -1, "External application error: " + ee.Message);
					if (OnError != null) {
						SnmptrapmgrErrorEventArgs err = new SnmptrapmgrErrorEventArgs();
						err._ErrorCode = ex.b			();
						err._Description = ex.a		();
						OnError(this,err);
					}
					obj.dp			(ex);

				}

				respond[0] = e._Respond;
			}
		}

		/// <summary>
		/// When the OnError handler itself throws, the wrapped exception goes only to obj.dp and
		/// OnError is not raised again, so a throwing error handler cannot re-enter itself.
		/// </summary>
		void ISnmpEventSink.OnEvent			(int errorCode, string description) {
			if (OnError != null) {
				SnmptrapmgrErrorEventArgs e = new SnmptrapmgrErrorEventArgs();
				e._ErrorCode = errorCode;
				e._Description = description;
				
				try {
					if (invoker != null && invoker.InvokeRequired) {
						j2cs.EventBracket.d			(this);
						try { 
							IAsyncResult ar = invoker.BeginInvoke(OnError, new Object[] { this, e } );
							while (!ar.IsCompleted) SnmpThreads.e(this,10);
							invoker.EndInvoke(ar);
						} finally { j2cs.EventBracket.c			(this); }
					}
					else { OnError(this, e); }
				}
				catch (Exception ee) {
					SnmpEngineException ex = new SnmpEngineException(ee, -1, "External application error: " + ee.Message);
					obj.dp			(ex);

				}

			}
		}

		/// <summary>
		/// Two by-reference results: password[0] and encryptionAlgorithm[0] seed the args and then
		/// receive whatever the handler left in Password and EncryptionAlgorithm.
		/// </summary>
		void ISnmpEventSink.OnEvent			(int passwordType, string user, byte[] engineId, string[] password, int[] encryptionAlgorithm) {
			if (OnGetUserPassword != null) {
				SnmptrapmgrGetUserPasswordEventArgs e = new SnmptrapmgrGetUserPasswordEventArgs();
				e._PasswordType = passwordType;
				e._User = user;
				e._EngineIdB = engineId;
				e._Password = password[0];
				e._EncryptionAlgorithm = encryptionAlgorithm[0];
				
				try {
					if (invoker != null && invoker.InvokeRequired) {
						j2cs.EventBracket.d			(this);
						try { 
							IAsyncResult ar = invoker.BeginInvoke(OnGetUserPassword, new Object[] { this, e } );
							while (!ar.IsCompleted) SnmpThreads.e(this,10);
							invoker.EndInvoke(ar);
						} finally { j2cs.EventBracket.c			(this); }
					}
					else { OnGetUserPassword(this, e); }
				}
				catch (Exception ee) {
					SnmpEngineException ex = new SnmpEngineException(ee, -1, "External application error: " + ee.Message);
					if (OnError != null) {
						SnmptrapmgrErrorEventArgs err = new SnmptrapmgrErrorEventArgs();
						err._ErrorCode = ex.b			();
						err._Description = ex.a		();
						OnError(this,err);
					}
					obj.dp			(ex);

				}

				password[0] = e._Password;
				encryptionAlgorithm[0] = e._EncryptionAlgorithm;
			}
		}

		/// <summary>
		/// securityLevel[0] both seeds the args and carries the handler's chosen level back to the
		/// engine.
		/// </summary>
		void ISnmpEventSink.OnEvent			(string user, byte[] engineId, int[] securityLevel) {
			if (OnGetUserSecurityLevel != null) {
				SnmptrapmgrGetUserSecurityLevelEventArgs e = new SnmptrapmgrGetUserSecurityLevelEventArgs();
				e._User = user;
				e._EngineIdB = engineId;
				e._SecurityLevel = securityLevel[0];
				
				try {
					if (invoker != null && invoker.InvokeRequired) {
						j2cs.EventBracket.d			(this);
						try { 
							IAsyncResult ar = invoker.BeginInvoke(OnGetUserSecurityLevel, new Object[] { this, e } );
							while (!ar.IsCompleted) SnmpThreads.e(this,10);
							invoker.EndInvoke(ar);
						} finally { j2cs.EventBracket.c			(this); }
					}
					else { OnGetUserSecurityLevel(this, e); }
				}
				catch (Exception ee) {
					SnmpEngineException ex = new SnmpEngineException(ee, -1, "External application error: " + ee.Message);
					if (OnError != null) {
						SnmptrapmgrErrorEventArgs err = new SnmptrapmgrErrorEventArgs();
						err._ErrorCode = ex.b			();
						err._Description = ex.a		();
						OnError(this,err);
					}
					obj.dp			(ex);

				}

				securityLevel[0] = e._SecurityLevel;
			}
		}

		/// <summary>
		/// hash[0] seeds e._Hash and receives the handler's value afterwards; password and
		/// authAlgorithm are input only.
		/// </summary>
		void ISnmpEventSink.OnEvent			(string password, int authAlgorithm, string[] hash) {
			if (OnHashPassword != null) {
				SnmptrapmgrHashPasswordEventArgs e = new SnmptrapmgrHashPasswordEventArgs();
				e._Password = password;
				e._AuthAlgorithm = authAlgorithm;
				e._Hash = hash[0];
				
				try {
					if (invoker != null && invoker.InvokeRequired) {
						j2cs.EventBracket.d			(this);
						try { 
							IAsyncResult ar = invoker.BeginInvoke(OnHashPassword, new Object[] { this, e } );
							while (!ar.IsCompleted) SnmpThreads.e(this,10);
							invoker.EndInvoke(ar);
						} finally { j2cs.EventBracket.c			(this); }
					}
					else { OnHashPassword(this, e); }
				}
				catch (Exception ee) {
					SnmpEngineException ex = new SnmpEngineException(ee, -1, "External application error: " + ee.Message);
					if (OnError != null) {
						SnmptrapmgrErrorEventArgs err = new SnmptrapmgrErrorEventArgs();
						err._ErrorCode = ex.b			();
						err._Description = ex.a		();
						OnError(this,err);
					}
					obj.dp			(ex);

				}

				hash[0] = e._Hash;
			}
		}

		/// <summary>
		/// Three results go back: errorIndex[0], errorStatus[0] and respond[0]. errorDescription is
		/// input only, so a handler's change to it is not returned.
		/// </summary>
		void ISnmpEventSink.OnEvent			(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) {
			if (OnInformRequest != null) {
				SnmptrapmgrInformRequestEventArgs e = new SnmptrapmgrInformRequestEventArgs();
				e._RequestId = requestId;
				e._SNMPVersion = SNMPVersion;
				e._Community = community;
				e._User = user;
				e._SecurityLevel = securityLevel;
				e._SourceAddress = sourceAddress;
				e._SourcePort = sourcePort;
				e._ErrorIndex = errorIndex[0];
				e._ErrorStatus = errorStatus[0];
				e._ErrorDescription = errorDescription;
				e._Respond = respond[0];
				
				try {
					if (invoker != null && invoker.InvokeRequired) {
						j2cs.EventBracket.d			(this);
						try { 
							IAsyncResult ar = invoker.BeginInvoke(OnInformRequest, new Object[] { this, e } );
							while (!ar.IsCompleted) SnmpThreads.e(this,10);
							invoker.EndInvoke(ar);
						} finally { j2cs.EventBracket.c			(this); }
					}
					else { OnInformRequest(this, e); }
				}
				catch (Exception ee) {
					SnmpEngineException ex = new SnmpEngineException(ee, -1, "External application error: " + ee.Message);
					if (OnError != null) {
						SnmptrapmgrErrorEventArgs err = new SnmptrapmgrErrorEventArgs();
						err._ErrorCode = ex.b			();
						err._Description = ex.a		();
						OnError(this,err);
					}
					obj.dp			(ex);

				}

				errorIndex[0] = e._ErrorIndex;
				errorStatus[0] = e._ErrorStatus;
				respond[0] = e._Respond;
			}
		}

		/// <summary>
		/// Input only: direction, address, port and packet bytes go to the handler, and nothing is
		/// copied back.
		/// </summary>
		void ISnmpEventSink.OnEvent			(byte[] packet, int direction, string packetAddress, int packetPort) {
			if (OnPacketTrace != null) {
				SnmptrapmgrPacketTraceEventArgs e = new SnmptrapmgrPacketTraceEventArgs();
				e._PacketB = packet;
				e._Direction = direction;
				e._PacketAddress = packetAddress;
				e._PacketPort = packetPort;
				
				try {
					if (invoker != null && invoker.InvokeRequired) {
						j2cs.EventBracket.d			(this);
						try { 
							IAsyncResult ar = invoker.BeginInvoke(OnPacketTrace, new Object[] { this, e } );
							while (!ar.IsCompleted) SnmpThreads.e(this,10);
							invoker.EndInvoke(ar);
						} finally { j2cs.EventBracket.c			(this); }
					}
					else { OnPacketTrace(this, e); }
				}
				catch (Exception ee) {
					SnmpEngineException ex = new SnmpEngineException(ee, -1, "External application error: " + ee.Message);
					if (OnError != null) {
						SnmptrapmgrErrorEventArgs err = new SnmptrapmgrErrorEventArgs();
						err._ErrorCode = ex.b			();
						err._Description = ex.a		();
						OnError(this,err);
					}
					obj.dp			(ex);

				}

			}
		}

		/// <summary>
		/// Input only: changes the handler makes to these args are not copied back to the engine.
		/// </summary>
		void ISnmpEventSink.OnEvent			(int requestId, int SNMPVersion, string community, string user, int securityLevel, string trapOID, int timeStamp, string agentAddress, string sourceAddress, int sourcePort) {
			if (OnTrap != null) {
				SnmptrapmgrTrapEventArgs e = new SnmptrapmgrTrapEventArgs();
				e._RequestId = requestId;
				e._SNMPVersion = SNMPVersion;
				e._Community = community;
				e._User = user;
				e._SecurityLevel = securityLevel;
				e._TrapOID = trapOID;
				e._TimeStamp = timeStamp;
				e._AgentAddress = agentAddress;
				e._SourceAddress = sourceAddress;
				e._SourcePort = sourcePort;
				
				try {
					if (invoker != null && invoker.InvokeRequired) {
						j2cs.EventBracket.d			(this);
						try { 
							IAsyncResult ar = invoker.BeginInvoke(OnTrap, new Object[] { this, e } );
							while (!ar.IsCompleted) SnmpThreads.e(this,10);
							invoker.EndInvoke(ar);
						} finally { j2cs.EventBracket.c			(this); }
					}
					else { OnTrap(this, e); }
				}
				catch (Exception ee) {
					SnmpEngineException ex = new SnmpEngineException(ee, -1, "External application error: " + ee.Message);
					if (OnError != null) {
						SnmptrapmgrErrorEventArgs err = new SnmptrapmgrErrorEventArgs();
						err._ErrorCode = ex.b			();
						err._Description = ex.a		();
						OnError(this,err);
					}
					obj.dp			(ex);

				}

			}
		}
		/// <summary>
		/// Builds a new SNMPObjectList around obj.by() on every read, passing false as its second
		/// argument.
		/// </summary>
		public SNMPObjectList Objects { get {
				SNMPObjectList coll = new SNMPObjectList( obj.by(), false );
				return coll;
			}
		}

		/// <summary>
		/// This setter and the following property setters rethrow SnmpEngineException as
		/// IPWorksSSNMPSnmptrapmgrException; the getters forward without wrapping.
		/// </summary>
		public bool AcceptData { 
			get {
				return obj.cc();
			}
			set {
				try { obj.e((value));
				} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
			}
		}
		
		public bool Active { 
			get {
				return obj.co();
			}
			set {
				try { obj.a((value));
				} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
			}
		}
		
		public byte[] LocalEngineIdB { 
			get {
				return obj.b5();
			}
			set {
				// Clones the array so that later changes by the caller do not reach the engine;
				// null is passed on as null.
				try { obj.s((value != null) ? (byte[])value.Clone() : null);
				} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
			}
		}
		
		/// <summary>
		/// Text view over the same bytes as LocalEngineIdB, converted through j2cs.HexCodec in each
		/// direction, so a value set through either property shows up in both.
		/// </summary>
		public string LocalEngineId { 
			get {
				return j2cs.HexCodec.b(obj.b5());
			}
			set {
				try { obj.s(j2cs.HexCodec.a((value)));
				} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
			}
		}
		/// <summary>
		/// Passes value, offset and length through SnmpBytes.ah and stores the result through the
		/// same call as the LocalEngineIdB setter; unlike that setter, it does not clone value
		/// itself.
		/// </summary>
		public void SetLocalEngineId(byte[] value, int offset, int length) {
			try { obj.s(SnmpBytes.ah((value),(offset),(length)));
			} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
		}
		
		public string LocalHost { 
			get {
				return obj.cd();
			}
			set {
				try { obj.a4((value));
				} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
			}
		}
		
		/// <summary>
		/// Reads 162 on a fresh instance unless the constructor's setup step failed.
		/// </summary>
		public int LocalPort { 
			get {
				return obj.cs();
			}
			set {
				try { obj.aq((value));
				} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
			}
		}
		
		public int RequestId { 
			get {
				return obj.bv();
			}
			set {
				try { obj.n((value));
				} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
			}
		}
		


		/* Methods */

		public void AddEngine			(byte[] engineId, int engineBoots, int engineTime) {
			// This check runs at most once per instance in the normal case: rtk_pass is set only
			// after ipn80bg.b returns, so if that call throws, the next method call repeats it.
			// Every public method below starts with the same block.
			if (!rtk_pass) {
				ipn80bg.b(75, typeof(Snmptrapmgr), rtk);
				rtk_pass = true;
			}
			try { obj.dq((engineId),(engineBoots),(engineTime));
			} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
		}

		public void AddUser			(string user, byte[] engineId, int authenticationProtocol, string authenticationPassword, int encryptionAlgorithm, string encryptionPassword) {
			if (!rtk_pass) {
				ipn80bg.b(75, typeof(Snmptrapmgr), rtk);
				rtk_pass = true;
			}
			try { obj.dn((user),(engineId),(authenticationProtocol),(authenticationPassword),(encryptionAlgorithm),(encryptionPassword));
			} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
		}

		public void ClearCache			() {
			if (!rtk_pass) {
				ipn80bg.b(75, typeof(Snmptrapmgr), rtk);
				rtk_pass = true;
			}
			try { obj.b8();
			} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
		}
		/// <summary>
		/// Returns the engine's string result for the given configuration string, with
		/// SnmpEngineException rethrown wrapped like the other methods.
		/// </summary>
		public string Config			(string configurationString) {
			if (!rtk_pass) {
				ipn80bg.b(75, typeof(Snmptrapmgr), rtk);
				rtk_pass = true;
			}
			try { return obj.a7((configurationString));
			} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
		}

		public void DoEvents			() {
			if (!rtk_pass) {
				ipn80bg.b(75, typeof(Snmptrapmgr), rtk);
				rtk_pass = true;
			}
			try { obj.c1();
			} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
		}

		public void HashPasswords		() {
			if (!rtk_pass) {
				ipn80bg.b(75, typeof(Snmptrapmgr), rtk);
				rtk_pass = true;
			}
			try { obj.bg();
			} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
		}

		public void RemoveEngine		(byte[] engineId) {
			if (!rtk_pass) {
				ipn80bg.b(75, typeof(Snmptrapmgr), rtk);
				rtk_pass = true;
			}
			try { obj.t((engineId));
			} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
		}

		public void RemoveUser			(string user, byte[] engineId) {
			if (!rtk_pass) {
				ipn80bg.b(75, typeof(Snmptrapmgr), rtk);
				rtk_pass = true;
			}
			try { obj.av((user),(engineId));
			} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
		}

		public void Reset			() {
			if (!rtk_pass) {
				ipn80bg.b(75, typeof(Snmptrapmgr), rtk);
				rtk_pass = true;
			}
			try { obj.b9();
			} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
		}

		public void ShowCache			() {
			if (!rtk_pass) {
				ipn80bg.b(75, typeof(Snmptrapmgr), rtk);
				rtk_pass = true;
			}
			try { obj.bn();
			} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
		}
		/// <summary>
		/// Returns the engine's string for the given OID; engine failures surface as
		/// IPWorksSSNMPSnmptrapmgrException.
		/// </summary>
		public string Value			(string OID) {
			if (!rtk_pass) {
				ipn80bg.b(75, typeof(Snmptrapmgr), rtk);
				rtk_pass = true;
			}
			try { return obj.ay((OID));
			} catch (SnmpEngineException ee) { throw new IPWorksSSNMPSnmptrapmgrException(ee); }
		}

	}

}
#pragma warning restore 1591
