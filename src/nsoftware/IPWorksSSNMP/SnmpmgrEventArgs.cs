/*
 * Defines the exception type for the SNMP manager and the EventArgs payloads passed to its event
 * handlers. Each payload class keeps its values in internal fields, which only code in this
 * assembly can assign, and exposes them through public properties, most of them read-only. A few
 * properties also have setters, so a handler can write a decision or value back into the same
 * object it received, where the code that raised the event can read it again. Byte-array values
 * have string companions that are recomputed from the array on every read.
 */
using System;

namespace nsoftware.IPWorksSSNMP {

	using nsoftware.core;
	using nsoftware.core.j2cs;




	/// <summary>
	/// Exception for SNMP manager failures; each of its four constructors passes its arguments
	/// unchanged to the IPWorksSSNMPException base.
	/// </summary>
	public class IPWorksSSNMPSnmpmgrException: IPWorksSSNMPException {

		public IPWorksSSNMPSnmpmgrException() : base() {}
		public IPWorksSSNMPSnmpmgrException(string msg) : base(msg) {}
		public IPWorksSSNMPSnmpmgrException(string msg, Exception e) : base(msg, e) {}
		/// <summary>
		/// Internal, so only code in this assembly can wrap an SnmpEngineException this way;
		/// outside callers have only the message and inner-exception forms.
		/// </summary>
		internal IPWorksSSNMPSnmpmgrException(SnmpEngineException e) : base(e) {}

	} //class



	/// <summary>
	/// Payload for a received packet that could not be processed, with its raw bytes, sender
	/// endpoint, error code and description; Report is the only writable member.
	/// </summary>
	public class SnmpmgrBadPacketEventArgs : EventArgs {
		/// <summary>
		/// Returns the stored array reference itself rather than a copy, so writing into it also
		/// changes what later reads of PacketB and Packet return.
		/// </summary>
		public byte[] PacketB  {
			get {
				byte[] retVal = _PacketB;
				return retVal;
			}
		}
		/// <summary>
		/// Not cached: each read runs PacketB through HexCodec.b again, so reading it in a loop
		/// repeats the work each time.
		/// </summary>
		public string Packet  {
			get {
				string retVal = HexCodec.b(PacketB);
				return retVal;
			}
		} 
		public string SourceAddress  {
			get {
				string retVal = _SourceAddress;
				return retVal;
			}
		} 
		public int SourcePort  {
			get {
				int retVal = _SourcePort;
				return retVal;
			}
		} 
		public int ErrorCode  {
			get {
				int retVal = _ErrorCode;
				return retVal;
			}
		} 
		public string ErrorDescription  {
			get {
				string retVal = _ErrorDescription;
				return retVal;
			}
		} 
		/// <summary>
		/// The handler may assign this; it starts false and holds the last value assigned, which
		/// stays readable on the same instance after the handler returns.
		/// </summary>
		public bool Report  {
			get {
				bool retVal = _Report;
				return retVal;
			}
			set {
				_Report = value;
			}
		} 
		/// <summary>
		/// These initial values are what a handler sees for any field that is never assigned: null
		/// for arrays and strings, 0 for numbers and false for flags.
		/// </summary>
		internal byte[] _PacketB = null;
		internal string _SourceAddress = null;
		internal int _SourcePort = 0;
		internal int _ErrorCode = 0;
		internal string _ErrorDescription = null;
		internal bool _Report = false;

		public SnmpmgrBadPacketEventArgs() {}
	} //SnmpmgrBadPacketEventArgs



	/// <summary>
	/// Payload carrying an engine id, boots and time counters, user and security level, plus the
	/// sender address and port; the handler's answer goes into Respond.
	/// </summary>
	public class SnmpmgrDiscoveryRequestEventArgs : EventArgs {
		public byte[] EngineIdB  {
			get {
				byte[] retVal = _EngineIdB;
				return retVal;
			}
		}
		/// <summary>
		/// Follows the same pattern as Packet: EngineIdB is passed through HexCodec.b on every
		/// access, and nothing is stored.
		/// </summary>
		public string EngineId  {
			get {
				string retVal = HexCodec.b(EngineIdB);
				return retVal;
			}
		} 
		public int EngineBoots  {
			get {
				int retVal = _EngineBoots;
				return retVal;
			}
		} 
		public int EngineTime  {
			get {
				int retVal = _EngineTime;
				return retVal;
			}
		} 
		public string User  {
			get {
				string retVal = _User;
				return retVal;
			}
		} 
		public int SecurityLevel  {
			get {
				int retVal = _SecurityLevel;
				return retVal;
			}
		} 
		public string SourceAddress  {
			get {
				string retVal = _SourceAddress;
				return retVal;
			}
		} 
		public int SourcePort  {
			get {
				int retVal = _SourcePort;
				return retVal;
			}
		} 
		/// <summary>
		/// This is the only setter in the class; a handler that never assigns it leaves the value
		/// at its false default.
		/// </summary>
		public bool Respond  {
			get {
				bool retVal = _Respond;
				return retVal;
			}
			set {
				_Respond = value;
			}
		} 
		internal byte[] _EngineIdB = null;
		internal int _EngineBoots = 0;
		internal int _EngineTime = 0;
		internal string _User = null;
		internal int _SecurityLevel = 0;
		internal string _SourceAddress = null;
		internal int _SourcePort = 0;
		internal bool _Respond = false;

		public SnmpmgrDiscoveryRequestEventArgs() {}
	} //SnmpmgrDiscoveryRequestEventArgs



	/// <summary>
	/// Has the same engine, user and endpoint properties as the discovery request payload, but with
	/// no Respond member, so a handler can only read it.
	/// </summary>
	public class SnmpmgrDiscoveryResponseEventArgs : EventArgs {
		public byte[] EngineIdB  {
			get {
				byte[] retVal = _EngineIdB;
				return retVal;
			}
		}
		public string EngineId  {
			get {
				string retVal = HexCodec.b(EngineIdB);
				return retVal;
			}
		} 
		public int EngineBoots  {
			get {
				int retVal = _EngineBoots;
				return retVal;
			}
		} 
		public int EngineTime  {
			get {
				int retVal = _EngineTime;
				return retVal;
			}
		} 
		public string User  {
			get {
				string retVal = _User;
				return retVal;
			}
		} 
		public int SecurityLevel  {
			get {
				int retVal = _SecurityLevel;
				return retVal;
			}
		} 
		public string SourceAddress  {
			get {
				string retVal = _SourceAddress;
				return retVal;
			}
		} 
		public int SourcePort  {
			get {
				int retVal = _SourcePort;
				return retVal;
			}
		} 
		internal byte[] _EngineIdB = null;
		internal int _EngineBoots = 0;
		internal int _EngineTime = 0;
		internal string _User = null;
		internal int _SecurityLevel = 0;
		internal string _SourceAddress = null;
		internal int _SourcePort = 0;

		public SnmpmgrDiscoveryResponseEventArgs() {}
	} //SnmpmgrDiscoveryResponseEventArgs



	/// <summary>
	/// Holds just an error code and its description, both read-only and left at 0 and null until
	/// assigned inside the assembly.
	/// </summary>
	public class SnmpmgrErrorEventArgs : EventArgs {
		public int ErrorCode  {
			get {
				int retVal = _ErrorCode;
				return retVal;
			}
		}
		public string Description  {
			get {
				string retVal = _Description;
				return retVal;
			}
		}
		internal int _ErrorCode = 0;
		internal string _Description = null;

		public SnmpmgrErrorEventArgs() {}
	} //SnmpmgrErrorEventArgs



	/// <summary>
	/// Password and AuthAlgorithm are read-only inputs to the handler, while Hash is the output
	/// slot: it starts null and keeps whatever the handler assigns.
	/// </summary>
	public class SnmpmgrHashPasswordEventArgs : EventArgs {
		public string Password  {
			get {
				string retVal = _Password;
				return retVal;
			}
		}
		public int AuthAlgorithm  {
			get {
				int retVal = _AuthAlgorithm;
				return retVal;
			}
		} 
		public string Hash  {
			get {
				string retVal = _Hash;
				return retVal;
			}
			set {
				_Hash = value;
			}
		} 
		internal string _Password = null;
		internal int _AuthAlgorithm = 0;
		internal string _Hash = null;

		public SnmpmgrHashPasswordEventArgs() {}
	} //SnmpmgrHashPasswordEventArgs



	/// <summary>
	/// Unlike the Response and Report payloads, ErrorIndex and ErrorStatus here have setters. A
	/// handler can therefore set them together with Respond, while ErrorDescription stays
	/// read-only.
	/// </summary>
	public class SnmpmgrInformRequestEventArgs : EventArgs {
		public int RequestId  {
			get {
				int retVal = _RequestId;
				return retVal;
			}
		}
		public int SNMPVersion  {
			get {
				int retVal = _SNMPVersion;
				return retVal;
			}
		} 
		public string Community  {
			get {
				string retVal = _Community;
				return retVal;
			}
		} 
		public string User  {
			get {
				string retVal = _User;
				return retVal;
			}
		} 
		public int SecurityLevel  {
			get {
				int retVal = _SecurityLevel;
				return retVal;
			}
		} 
		public string SourceAddress  {
			get {
				string retVal = _SourceAddress;
				return retVal;
			}
		} 
		public int SourcePort  {
			get {
				int retVal = _SourcePort;
				return retVal;
			}
		} 
		public int ErrorIndex  {
			get {
				int retVal = _ErrorIndex;
				return retVal;
			}
			set {
				_ErrorIndex = value;
			}
		} 
		public int ErrorStatus  {
			get {
				int retVal = _ErrorStatus;
				return retVal;
			}
			set {
				_ErrorStatus = value;
			}
		} 
		public string ErrorDescription  {
			get {
				string retVal = _ErrorDescription;
				return retVal;
			}
		} 
		public bool Respond  {
			get {
				bool retVal = _Respond;
				return retVal;
			}
			set {
				_Respond = value;
			}
		} 
		/// <summary>
		/// ErrorIndex and ErrorStatus start at 0 and Respond starts at false, and each keeps these
		/// values unless a handler assigns a new one.
		/// </summary>
		internal int _RequestId = 0;
		internal int _SNMPVersion = 0;
		internal string _Community = null;
		internal string _User = null;
		internal int _SecurityLevel = 0;
		internal string _SourceAddress = null;
		internal int _SourcePort = 0;
		internal int _ErrorIndex = 0;
		internal int _ErrorStatus = 0;
		internal string _ErrorDescription = null;
		internal bool _Respond = false;

		public SnmpmgrInformRequestEventArgs() {}
	} //SnmpmgrInformRequestEventArgs



	/// <summary>
	/// Carries a raw packet with its Direction and the remote address and port; Direction is a
	/// plain int, and its values come from whatever the raising code stores.
	/// </summary>
	public class SnmpmgrPacketTraceEventArgs : EventArgs {
		public byte[] PacketB  {
			get {
				byte[] retVal = _PacketB;
				return retVal;
			}
		}
		/// <summary>
		/// Derived from PacketB on every read, exactly as in the bad-packet payload.
		/// </summary>
		public string Packet  {
			get {
				string retVal = HexCodec.b(PacketB);
				return retVal;
			}
		} 
		public int Direction  {
			get {
				int retVal = _Direction;
				return retVal;
			}
		} 
		public string PacketAddress  {
			get {
				string retVal = _PacketAddress;
				return retVal;
			}
		} 
		public int PacketPort  {
			get {
				int retVal = _PacketPort;
				return retVal;
			}
		} 
		internal byte[] _PacketB = null;
		internal int _Direction = 0;
		internal string _PacketAddress = null;
		internal int _PacketPort = 0;

		public SnmpmgrPacketTraceEventArgs() {}
	} //SnmpmgrPacketTraceEventArgs



	/// <summary>
	/// Adds no members to EventArgs; raising the event is the whole signal, and handlers receive
	/// nothing to read or set.
	/// </summary>
	public class SnmpmgrReadyToSendEventArgs : EventArgs {
		public SnmpmgrReadyToSendEventArgs() {}
	} //SnmpmgrReadyToSendEventArgs



	/// <summary>
	/// Has the same read-only fields as the Response payload: request id, version, community or
	/// user with security level, sender endpoint, and error status, index and description.
	/// </summary>
	public class SnmpmgrReportEventArgs : EventArgs {
		public int RequestId  {
			get {
				int retVal = _RequestId;
				return retVal;
			}
		}
		public int SNMPVersion  {
			get {
				int retVal = _SNMPVersion;
				return retVal;
			}
		} 
		public string Community  {
			get {
				string retVal = _Community;
				return retVal;
			}
		} 
		public string User  {
			get {
				string retVal = _User;
				return retVal;
			}
		} 
		public int SecurityLevel  {
			get {
				int retVal = _SecurityLevel;
				return retVal;
			}
		} 
		public string SourceAddress  {
			get {
				string retVal = _SourceAddress;
				return retVal;
			}
		} 
		public int SourcePort  {
			get {
				int retVal = _SourcePort;
				return retVal;
			}
		} 
		/// <summary>
		/// Read-only here, unlike the InformRequest payload, where the same property has a setter.
		/// </summary>
		public int ErrorIndex  {
			get {
				int retVal = _ErrorIndex;
				return retVal;
			}
		} 
		public int ErrorStatus  {
			get {
				int retVal = _ErrorStatus;
				return retVal;
			}
		} 
		public string ErrorDescription  {
			get {
				string retVal = _ErrorDescription;
				return retVal;
			}
		} 
		internal int _RequestId = 0;
		internal int _SNMPVersion = 0;
		internal string _Community = null;
		internal string _User = null;
		internal int _SecurityLevel = 0;
		internal string _SourceAddress = null;
		internal int _SourcePort = 0;
		internal int _ErrorIndex = 0;
		internal int _ErrorStatus = 0;
		internal string _ErrorDescription = null;

		public SnmpmgrReportEventArgs() {}
	} //SnmpmgrReportEventArgs



	/// <summary>
	/// Every property is read-only, so a handler cannot change the error values that were filled in
	/// before the event was raised.
	/// </summary>
	public class SnmpmgrResponseEventArgs : EventArgs {
		public int RequestId  {
			get {
				int retVal = _RequestId;
				return retVal;
			}
		}
		public int SNMPVersion  {
			get {
				int retVal = _SNMPVersion;
				return retVal;
			}
		} 
		public string Community  {
			get {
				string retVal = _Community;
				return retVal;
			}
		} 
		public string User  {
			get {
				string retVal = _User;
				return retVal;
			}
		} 
		public int SecurityLevel  {
			get {
				int retVal = _SecurityLevel;
				return retVal;
			}
		} 
		public string SourceAddress  {
			get {
				string retVal = _SourceAddress;
				return retVal;
			}
		} 
		public int SourcePort  {
			get {
				int retVal = _SourcePort;
				return retVal;
			}
		} 
		public int ErrorIndex  {
			get {
				int retVal = _ErrorIndex;
				return retVal;
			}
		} 
		public int ErrorStatus  {
			get {
				int retVal = _ErrorStatus;
				return retVal;
			}
		} 
		public string ErrorDescription  {
			get {
				string retVal = _ErrorDescription;
				return retVal;
			}
		} 
		internal int _RequestId = 0;
		internal int _SNMPVersion = 0;
		internal string _Community = null;
		internal string _User = null;
		internal int _SecurityLevel = 0;
		internal string _SourceAddress = null;
		internal int _SourcePort = 0;
		internal int _ErrorIndex = 0;
		internal int _ErrorStatus = 0;
		internal string _ErrorDescription = null;

		public SnmpmgrResponseEventArgs() {}
	} //SnmpmgrResponseEventArgs



	/// <summary>
	/// Adds TrapOID and TimeStamp to the common request and endpoint properties and has no error
	/// properties; every member is read-only.
	/// </summary>
	public class SnmpmgrTrapEventArgs : EventArgs {
		public int RequestId  {
			get {
				int retVal = _RequestId;
				return retVal;
			}
		}
		public int SNMPVersion  {
			get {
				int retVal = _SNMPVersion;
				return retVal;
			}
		} 
		public string Community  {
			get {
				string retVal = _Community;
				return retVal;
			}
		} 
		public string User  {
			get {
				string retVal = _User;
				return retVal;
			}
		} 
		public int SecurityLevel  {
			get {
				int retVal = _SecurityLevel;
				return retVal;
			}
		} 
		public string TrapOID  {
			get {
				string retVal = _TrapOID;
				return retVal;
			}
		} 
		public int TimeStamp  {
			get {
				int retVal = _TimeStamp;
				return retVal;
			}
		} 
		public string SourceAddress  {
			get {
				string retVal = _SourceAddress;
				return retVal;
			}
		} 
		public int SourcePort  {
			get {
				int retVal = _SourcePort;
				return retVal;
			}
		} 
		/// <summary>
		/// Each field starts at null or 0 and changes only when code inside this assembly assigns
		/// it.
		/// </summary>
		internal int _RequestId = 0;
		internal int _SNMPVersion = 0;
		internal string _Community = null;
		internal string _User = null;
		internal int _SecurityLevel = 0;
		internal string _TrapOID = null;
		internal int _TimeStamp = 0;
		internal string _SourceAddress = null;
		internal int _SourcePort = 0;

		public SnmpmgrTrapEventArgs() {}
	} //SnmpmgrTrapEventArgs



} //ns
