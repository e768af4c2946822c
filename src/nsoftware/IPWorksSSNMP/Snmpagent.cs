using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using nsoftware.core;
using nsoftware.core.j2cs;

namespace nsoftware.IPWorksSSNMP {
	/// <summary>
	/// Creates a powerful object capable of receiving SNMP requests.
	///  
	/// <para>The component natively supports receiving <b>Get</b>, <b>GetNext</b>, and <b>Set</b> requests. You can accept <b>GetBulk</b> requests by setting <i>SNMPVersion</i> to V3, then configuring the component as if you were processing a <b>GetNext</b> request.</para>
	///  
	/// <para>In order to accept incoming SNMP requests, you must first add one or more SNMP user accounts to the component's local user-cache using <see cref="IPWorksSSNMP.Snmpagent.AddUser">AddUser</see>. If you are using SNMP v1 or v2c, you can also add "other" users to accept requests based on their community.</para>
	///  
	/// <para>Next, you must add one or more objects to the <see cref="IPWorksSSNMP.Snmpagent.Objects">Objects</see> colleciton, specifying the Object Identifier (OID) and value of one or more objects managed by the component.</para>
	///  
	/// <para>Once the component is properly configured, incoming SNMP requests can easily be fulfilled with the assistance of the <i>OnDiscoveryRequest</i>, <i>OnGetRequest</i>, <i>OnGetNextRequest</i>, <i>OnGetBulkRequest</i>, and <i>OnSetRequest</i> events. These events provide the necessary information to properly process incoming requests.</para>
	///  
	/// <para>Typically, you would search for the specified object OID using <see cref="IPWorksSSNMP.Snmpagent.Value">Value</see>, then use <see cref="IPWorksSSNMP.Snmpagent.SendResponse">SendResponse</see> to return a response with the specified results.</para>
	///  
	/// <para>If <i>SNMPVersion</i> is set to V3, the component will assume that you want to do secure communications (SNMP over UDP) with the remote host. In this case, for responses and traps (and only for responses and traps) you can use <see cref="IPWorksSSNMP.Snmpagent.SendSecureResponse">SendSecureResponse</see> or <see cref="IPWorksSSNMP.Snmpagent.SendSecureTrap">SendSecureTrap</see> instead to specify the user and/or encryption to be used. Alternatively, if you use <see cref="IPWorksSSNMP.Snmpagent.SendResponse">SendResponse</see> or <see cref="IPWorksSSNMP.Snmpagent.SendTrap">SendTrap</see>, and the user and/or encryption is not already configured, the component will use the first entry of the cache to fulfill the request.</para>
	///  
	/// <para>It is important to note that responses must go to the same machine and port from which the request came. On the other hand, traps must be sent to an SNMP management console listening to SNMP traps.</para>
	///  
	/// </summary>
	public class Snmpagent : System.ComponentModel.Component, ISnmpAgentEventSink {
		  /// <summary>
		  /// Every property and method below forwards to this engine. It receives this instance
		  /// twice at construction, and engine callbacks come back through the ISnmpAgentEventSink
		  /// members further down.
		  /// </summary>
		  internal SnmpAgentEngine obj;
		  /// <summary>
		  /// Null or empty means no key has been set or found yet. The ipn80bg.b call in the public
		  /// methods receives this field as it stands, not the RuntimeLicense getter, so only
		  /// reading the property runs the getter's fallback.
		  /// </summary>
		  private string rtk;

      /// <summary>
      /// One delegate field per event. Each is null while its event has no subscribers, and the
      /// dispatch code tests for null before it builds any event args.
      /// </summary>
      private OnBadPacketHandler badPacketHandler;
      private OnCacheEntryHandler cacheEntryHandler;
      private OnDiscoveryRequestHandler discoveryRequestHandler;
      private OnErrorHandler errorHandler;
      private OnGetBulkRequestHandler getBulkRequestHandler;
      private OnGetNextRequestHandler getNextRequestHandler;
      private OnGetRequestHandler getRequestHandler;
      private OnGetUserPasswordHandler getUserPasswordHandler;
      private OnGetUserSecurityLevelHandler getUserSecurityLevelHandler;
      private OnHashPasswordHandler hashPasswordHandler;
      private OnPacketTraceHandler packetTraceHandler;
      private OnReadyToSendHandler readyToSendHandler;
      private OnReportHandler reportHandler;
      private OnSetRequestHandler setRequestHandler;

      private static object GetHttpContextBase() {       
        object rValue = null;
        return rValue;
      }
      private static object GetHttpContext() {        
        try {
          return GetHttpContextBase();
        }
        catch {}
        return null;
      }

		/// <summary>
		/// Creates a new <i>Snmpagent</i> object.
		/// </summary>
		public Snmpagent() : this(null) {}

    /// <summary>
    /// Set after the ipn80bg.b call in a public method has returned, or at construction when
    /// ipn80ap.a9 returns true; from then on that call is skipped. Because it is set only after the
    /// call returns, a call that throws is tried again on the next method.
    /// </summary>
    private bool rtk_pass = false;
    /// <summary>
    /// Joins the container first, so a designer container disposes the component along with itself.
    /// Engine defaults are set after that.
    /// </summary>
    public Snmpagent(System.ComponentModel.IContainer container) {
		  if (container != null) {
			  container.Add(this);
		  }

		  try {
        // The engine is created inside the try as well. An SnmpEngineException from it or from the
        // defaults below is swallowed, so this constructor never throws that type.
        obj = new SnmpAgentEngine(this, this);
        // Same call the LocalEngineIdB setter makes, so the engine ID starts as a zero-length
        // array.
        obj.s(new byte[0]);
        // Same call the LocalPort setter makes, so LocalPort starts at 161.
        obj.aq(161);
        // Same call the SNMPVersion setter makes with the enum cast to int.
        // ShouldSerializeSNMPVersion treats snmpverV2c as the default, so keep this starting value
        // and that check in step.
        obj.ag(2);
      }
      catch (SnmpEngineException e) {}

      
			// Runs whether or not the engine setup above succeeded.
			if (ipn80ap.a9()) {
				rtk_pass = true;
			}
	  }

    /// <summary>
    /// Reached only from Dispose(bool).
    /// </summary>
    private void MyDispose() {
      obj.Dispose();
    }

    /// <summary>
    /// Internal runtime key to remove the need for the IPWorksSSNMP runtime license distribution. For internal use only.
    /// </summary>
    public string RuntimeLicense {
      // A key that was set or found earlier is returned without a second lookup. Otherwise
      // ipn80bg.v is asked and its result cached; any exception there is dropped and the key stays
      // unset.
      get {
        if (rtk != null && (rtk.Length > 0)) {
          return rtk;
        }
        else {
        try {
          int rsl = 0;
          rtk = ipn80bg.v(65, Type.GetType("nsoftware.IPWorksSSNMP.Snmpagent"), ref rsl);
        }
        catch (Exception e) {}
        }
        // Never returns null; with no key the result is an empty string.
        return rtk == null ? "" : rtk;
      }
      // Null and empty values are ignored and keep the current key. The single character "-"
      // clears it: the first branch stores "-", the second replaces it with null, so the next get
      // falls back to the lookup again.
      set {
        if (value != null && (value.Length > 0)) {
          rtk = value;
        }
        if (value == "-") {
          rtk = null;
        }
      }
    }

		/// <summary>
		/// Shuts down the component. This function should not be called directly. For more information refer to Dispose on MSDN.
		/// </summary>
		/// <param name="disposing">Indicates whether Dispose is being called explicitly</param>
		protected override void Dispose(bool disposing) {
		  // base.Dispose sits in finally, so the component still leaves its container and raises
		  // Disposed when disposing the engine throws.
		  try {
				MyDispose();
			}
			finally {
				base.Dispose(disposing);
			}
	  }

    /// <summary>
    /// Returns the version and build time of this component
    /// </summary>
    public string About {
      get {
        string rValue = "" +
  "IP*Works! S/SNMP V8 [Build 3477]"
        ;
        return rValue;
      }
      // Assignments are accepted and discarded, so a designer-serialized value cannot change the
      // reported build string.
      set {
        
      }
    }

    /// <summary>
    /// Fires when an invalid SNMP packet is received by the agent.
    ///  
    /// <para><b>Warning:</b> This event is NOT fired on the main thread (i.e. you would have to invoke a GUI control directly from this event). As a general rule, an event is not fired on the main thread if it is triggered by something that is not a direct result of a method call.</para>
    ///  
    /// <para>The agent component fires this event when it receives a packet that is not a valid SNMP packet.</para>
    ///  
    /// <para>The <i>PacketB</i> parameter returns the packet as it was received. The parameters <i>SourceAddress</i> and <i>SourcePort</i> contain the address and port, respectively, of the sender of the request. The parameters <i>ErrorCode</i> and <i>Description</i> will contain the code and description of the error, respectively, as provided by the SNMP library.</para>
    /// </summary>
    public event OnBadPacketHandler OnBadPacket {
      // Synchronized on an instance member locks this instance, so concurrent add and remove calls
      // on any of these events run one at a time. Delegate.Remove leaves the field null once the
      // last handler is gone, and the dispatch code reads null as no subscriber.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        badPacketHandler = (OnBadPacketHandler)System.Delegate.Combine(badPacketHandler, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        badPacketHandler = (OnBadPacketHandler)System.Delegate.Remove(badPacketHandler, value);
      }
    }

    /// <summary>
    /// Fires once for each user defined using AddUser.
    ///  
    /// <para><b>Warning:</b> This event is NOT fired on the main thread (i.e. you would have to invoke a GUI control directly from this event). As a general rule, an event is not fired on the main thread if it is triggered by something that is not a direct result of a method call.</para>
    ///  
    /// <para>When a user is added into the component's cache with AddUser, the agent fires the OnCacheEntry event for each entry added into the cache. The cache specifies how the agent is to interact with each SNMP user. The event provides information on how to interpret access from each SNMP user.</para>
    /// </summary>
    public event OnCacheEntryHandler OnCacheEntry {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        cacheEntryHandler = (OnCacheEntryHandler)System.Delegate.Combine(cacheEntryHandler, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        cacheEntryHandler = (OnCacheEntryHandler)System.Delegate.Remove(cacheEntryHandler, value);
      }
    }

    /// <summary>
    /// Fires when the component receives a discovery request from an SNMP management console.
    ///  
    /// <para><b>Warning:</b> This event is NOT fired on the main thread (i.e. you would have to invoke a GUI control directly from this event). As a general rule, an event is not fired on the main thread if it is triggered by something that is not a direct result of a method call.</para>
    ///  
    /// <para>The event is fired when an SNMP management console attempts to "discover" and SNMPv3 agent. Sometimes, the management console may require one round-trip to "discover" the agent's EngineID, EngineBoots, and EngineTime.</para>
    ///  
    /// <para>The parameter <i>EngineID</i> provides the EngineID that the management console received from the agent (if any). The parameters <i>EngineBoots</i> and <i>EngineTime</i> contain the EngineBoots and EngineTime as received from the agent, respectively.</para>
    ///  
    /// <para>The parameters <i>User</i> and <i>SecurityLevel</i> identify the user and security level seen in the incoming security header of the management console's discovery request.</para>
    ///  
    /// <para>The parameters <i>SourceAddress</i> and <i>SourcePort</i> identify the originating address and port of the DiscoveryRequest.</para>
    /// </summary>
    public event OnDiscoveryRequestHandler OnDiscoveryRequest {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        discoveryRequestHandler = (OnDiscoveryRequestHandler)System.Delegate.Combine(discoveryRequestHandler, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        discoveryRequestHandler = (OnDiscoveryRequestHandler)System.Delegate.Remove(discoveryRequestHandler, value);
      }
    }

    /// <summary>
    /// Information about errors during data delivery.
    ///  
    /// <para><b>Warning:</b> This event is NOT fired on the main thread (i.e. you would have to invoke a GUI control directly from this event). As a general rule, an event is not fired on the main thread if it is triggered by something that is not a direct result of a method call.</para>
    ///  
    /// <para>The event is fired in case of any exceptions. The description parameter contains the description of the error, and the ErrorCode parameter will contain the code of the error as defined by the local SNMP stack.</para>
    /// </summary>
    public event OnErrorHandler OnError {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        errorHandler = (OnErrorHandler)System.Delegate.Combine(errorHandler, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        errorHandler = (OnErrorHandler)System.Delegate.Remove(errorHandler, value);
      }
    }

    /// <summary>
    /// Fires when the component receives a GetBulk request from an SNMP management console.
    ///  
    /// <para><b>Warning:</b> This event is NOT fired on the main thread (i.e. you would have to invoke a GUI control directly from this event). As a general rule, an event is not fired on the main thread if it is triggered by something that is not a direct result of a method call.</para>
    ///  
    /// <para><b>GetBulk</b> allows for the retrieval of multiple OIDs chained together in a single request. This event allows the management console to request that the agent fulfill a GetBulk request. The Objects collection (newly populated by this event) contains the OIDs requested by the management console.</para>
    ///  
    /// <para>The parameter <i>RequestId</i> identifies the request.</para>
    ///  
    /// <para>The parameter <i>NonRepeaters</i> identifies the number of leading OIDs in the collection that do not repeat. In other words, for these leading OIDs, the agent returns the same effect as a GetNext.</para>
    ///  
    /// <para>The parameter <i>MaxRepetitions</i> indicates the maximum number of variable bindings that should be returned in a GetBulk, regardless of the OID count in the collection.</para>
    ///  
    /// <para>The parameters <i>User</i> and <i>SecurityLevel</i> indicate the SNMPv3 user and security level seen in the security header of the incoming management console request (only relevant for SNMPv3).</para>
    ///  
    /// <para>The parameters <i>SourceAddress</i> and <i>SourcePort</i> indicate the authenticated outgoing address and port of the management console request (only relevant for SNMPv3).</para>
    ///  
    /// <para>The event returns the results to the agent with the parameters <i>ErrorIndex</i>, <i>ErrorStatus</i>, <i>ErrorDescription</i>, and <i>Respond</i>, which the agent uses to construct and send the GetResponse. You can populate the collection Objects with the values to be returned.</para>
    ///  
    /// <para>To send a response with the newly assigned Objects collection values, set the parameter <i>Respond</i> to true. If <i>ErrorStatus</i> is set to a non-zero value (and the <i>Respond</i> is set to true), the agent returns this error value and the OIDs in the Objects collection when it responds to the GetBulkRequest.</para>
    ///  
    /// <para>To respond with no results for any reason, set the parameter <i>Respond</i> to false. In this case, the agent will not respond to the management console's original GetBulk request. This setting might be used, for example, when the OIDs specified in the request are not within the agent's MIB view.</para>
    ///  
    /// <para>To respond with a GenError, set the parameter ErrorStatus to a non-zero value ABove 5 (SNMPEv3 allows the error values 0-18, though 18 and 17 will normalize to 0 when sent back to the management console). In this case, the agent will return the GenError "ErrorStatus" and the OIDs in the Objects collection when it responds to the GetBulk request (regardless whether Respond is true or false). For any errors above 5, ErrorIndex defaults to 0.</para>
    ///  
    /// <para>To respond with any error below 5, set the field ErrorStatus, ErrorIndex, and Respond to appropriate values. For example, you may want to respond with "No such name" (accomplished by setting ErrorStatus to 2). In this case, the agent returns the ErrorStatus value and the OIDs in the Objects collection (regardless whether Respond is true or false). You can alternatively use this method to return the exact OIDs in question when responding to the GetBulk request. For example, if the management console requests an OID off the end of the agent's tree, or if the Objects collection is empty and requests an OID that is invalid.</para>
    ///  
    /// <para>Note that multiple OIDs may have been requested by the SNMP management console. By default, the Objects collection is populated with these original OIDs. You will need to update only those values that are Valid, otherwise they will be returned to the management console unchanged.</para>
    ///  
    /// <para>The Tag field is available for applications that need to associate custom data with an Object. You can assign the Tag field a value that relates to the current object processing.</para>
    ///  
    /// <para>The Valid field is true by default. In general, if the component agent does not have a value for a requested OID, then Valid is set to false and the agent will respond exactly as if the GetBulkRequest specifies an ending OID, in which case the component will step to the next OID in the MIB tree and return that value with no error. Setting Valid to true means that you want to return an object (ending or otherwise) and when the component agent receives your response with Valid set to true it will look into the Value field for its contents and the value will be returned as-is to the remote node. If you want to return an error (as in, "No such object" or "No such name", for example) that is not an ending OID, then you would set Valid to false and enter one of the error codes mentioned in the above paragraphs in the <i>ErrorStatus</i> field of this event.</para>
    ///  
    /// <para>The parameter <i>SNMPVersion</i> indicates the version of the request and response.</para>
    ///  
    /// <para>The parameter <i>Community</i> provides the community in case of SNMP version 2c - which is the same as SNMP version 1.</para>
    /// </summary>
    public event OnGetBulkRequestHandler OnGetBulkRequest {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        getBulkRequestHandler = (OnGetBulkRequestHandler)System.Delegate.Combine(getBulkRequestHandler, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        getBulkRequestHandler = (OnGetBulkRequestHandler)System.Delegate.Remove(getBulkRequestHandler, value);
      }
    }

    /// <summary>
    /// Fires when the component receives a GetNext request from an SNMP management console.
    ///  
    /// <para><b>Warning:</b> This event is NOT fired on the main thread (i.e. you would have to invoke a GUI control directly from this event). As a general rule, an event is not fired on the main thread if it is triggered by something that is not a direct result of a method call.</para>
    ///  
    /// <para><b>GetNext</b> allows for the retrieval of multiple OIDs chained together in a single request. When the SNMP management console receives a complete GetNext response (that is, the get-response PDU), it checks to see if there are any OIDs left. If so, the SNMP station issues another GetNext request with the OIDs left off the list. This event allows the management console to request that the agent fulfill a GetNext request. The Objects collection (newly populated by this event) contains the OIDs requested by the management console.</para>
    ///  
    /// <para>The parameter <i>RequestId</i> identifies the request.</para>
    ///  
    /// <para>The parameter <i>NonRepeaters</i> identifies the number of leading OIDs in the collection that do not repeat. In other words, for these leading OIDs, the agent returns the same effect as a GetNext.</para>
    ///  
    /// <para>The parameter <i>MaxRepetitions</i> indicates the maximum number of variable bindings that should be returned in a GetNext, regardless of the OID count in the collection.</para>
    ///  
    /// <para>The parameters <i>User</i> and <i>SecurityLevel</i> indicate the SNMPv3 user and security level seen in the security header of the incoming management console request (only relevant for SNMPv3).</para>
    ///  
    /// <para>The parameters <i>SourceAddress</i> and <i>SourcePort</i> indicate the authenticated outgoing address and port of the management console request (only relevant for SNMPv3).</para>
    ///  
    /// <para>The event returns the results to the agent with the parameters <i>ErrorIndex</i>, <i>ErrorStatus</i>, <i>ErrorDescription</i>, and <i>Respond</i>, which the agent uses to construct and send the GetResponse. You can populate the collection Objects with the values to be returned.</para>
    ///  
    /// <para>To send a response with the newly assigned Objects collection values, set the parameter <i>Respond</i> to true. If <i>ErrorStatus</i> is set to a non-zero value (and the <i>Respond</i> is set to true), the agent returns this error value and the OIDs in the Objects collection when it responds to the GetNextRequest.</para>
    ///  
    /// <para>To respond with no results for any reason, set the parameter <i>Respond</i> to false. In this case, the agent will not respond to the management console's original GetNext request. This setting might be used, for example, when the OIDs specified in the request are not within the agent's MIB view.</para>
    ///  
    /// <para>To respond with a GenError, set the parameter ErrorStatus to a non-zero value AbOve 5 (SNMPEv3 allows the error values 0-18, though 18 and 17 will normalize to 0 when sent back to the management console). In this case, the agent will return the GenError "ErrorStatus" and the OIDs in the Objects collection when it responds to the GetNext request (regardless whether Respond is true or false). For any errors above 5, ErrorIndex defaults to 0.</para>
    ///  
    /// <para>To respond with any error below 5, set the field ErrorStatus, ErrorIndex, and Respond to appropriate values. For example, you may want to respond with "No such name" (accomplished by setting ErrorStatus to 2). In this case, the agent returns the ErrorStatus value and the OIDs in the Objects collection (regardless whether Respond is true or false). You can alternatively use this method to return the exact OIDs in question when responding to the GetNext request. For example, if the management console requests an OID off the end of the agent's tree, or if the Objects collection is empty and requests an OID that is invalid.</para>
    ///  
    /// <para>Note that multiple OIDs may have been requested by the SNMP management console. By default, the Objects collection is populated with these original OIDs. You will need to update only those values that are Valid, otherwise they will be returned to the management console unchanged.</para>
    ///  
    /// <para>The Tag field is available for applications that need to associate custom data with an Object. You can assign the Tag field a value that relates to the current object processing.</para>
    ///  
    /// <para>The Valid field is true by default. In general, if the component agent does not have a value for a requested OID, then Valid is set to false and the agent will respond exactly as if the GetNext request specifies an ending OID, in which case the component will step to the next OID in the MIB tree and return that value with no error. Setting Valid to true means that you want to return an object (ending or otherwise) and when the component agent receives your response with Valid set to true it will look into the Value field for its contents and the value will be returned as-is to the remote node. If you want to return an error (as in, "No such object" or "No such name", for example) that is not an ending OID, then you would set Valid to false and enter one of the error codes mentioned in the above paragraphs in the <i>ErrorStatus</i> field of this event.</para>
    ///  
    /// <para>The parameter <i>SNMPVersion</i> indicates the version of the request and response.</para>
    ///  
    /// <para>The parameter <i>Community</i> provides the community in case of SNMP version 2c - which is the same as SNMP version 1.</para>
    /// </summary>
    public event OnGetNextRequestHandler OnGetNextRequest {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        getNextRequestHandler = (OnGetNextRequestHandler)System.Delegate.Combine(getNextRequestHandler, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        getNextRequestHandler = (OnGetNextRequestHandler)System.Delegate.Remove(getNextRequestHandler, value);
      }
    }

    /// <summary>
    /// Fires when the component receives a Get request from an SNMP management console.
    ///  
    /// <para><b>Warning:</b> This event is NOT fired on the main thread (i.e. you would have to invoke a GUI control directly from this event). As a general rule, an event is not fired on the main thread if it is triggered by something that is not a direct result of a method call.</para>
    ///  
    /// <para><b>Get</b> allows for the retrieval of multiple OIDs chained together in a single request. When the SNMP management console receives a complete Get response (that is, the get-response PDU), it checks to see if there are any OIDs left. If so, the SNMP station issues another Get request with the OIDs left off the list. This event allows the management console to request that the agent fulfill a Get request. The Objects collection (newly populated by this event) contains the OIDs requested by the management console.</para>
    ///  
    /// <para>The parameter <i>RequestId</i> identifies the request.</para>
    ///  
    /// <para>The parameters <i>User</i> and <i>SecurityLevel</i> indicate the SNMPv3 user and security level seen in the security header of the incoming management console request (only relevant for SNMPv3).</para>
    ///  
    /// <para>The parameters <i>SourceAddress</i> and <i>SourcePort</i> indicate the authenticated outgoing address and port of the management console request (only relevant for SNMPv3).</para>
    ///  
    /// <para>The event returns the results to the agent with the parameters <i>ErrorIndex</i>, <i>ErrorStatus</i>, <i>ErrorDescription</i>, and <i>Respond</i>, which the agent uses to construct and send the GetResponse. You can populate the collection Objects with the values to be returned.</para>
    ///  
    /// <para>To send a response with the newly assigned Objects collection values, set the parameter <i>Respond</i> to true. If <i>ErrorStatus</i> is set to a non-zero value (and the <i>Respond</i> is set to true), the agent returns this error value and the OIDs in the Objects collection when it responds to the GetRequest.</para>
    ///  
    /// <para>To respond with no results for any reason, set the parameter <i>Respond</i> to false. In this case, the agent will not respond to the management console's original Get request. This setting might be used, for example, when the OIDs specified in the request are not within the agent's MIB view.</para>
    ///  
    /// <para>To respond with a GenError, set the parameter ErrorStatus to a non-zero value ABove 5 (SNMPEv3 allows the error values 0-18, though 18 and 17 will normalize to 0 when sent back to the management console). In this case, the agent will return the GenError "ErrorStatus" and the OIDs in the Objects collection when it responds to the Get request (regardless whether Respond is true or false). For any errors above 5, ErrorIndex defaults to 0.</para>
    ///  
    /// <para>To respond with any error below 5, set the field ErrorStatus, ErrorIndex, and Respond to appropriate values. For example, you may want to respond with "No such name" (accomplished by setting ErrorStatus to 2). In this case, the agent returns the ErrorStatus value and the OIDs in the Objects collection (regardless whether Respond is true or false). You can alternatively use this method to return the exact OIDs in question when responding to the Get request. For example, if the management console requests an OID off the end of the agent's tree, or if the Objects collection is empty and requests an OID that is invalid.</para>
    ///  
    /// <para>Note that multiple OIDs may have been requested by the SNMP management console. By default, the Objects collection is populated with these original OIDs. You will need to update only those values that are Valid, otherwise they will be returned to the management console unchanged.</para>
    ///  
    /// <para>The Tag field is available for applications that need to associate custom data with an Object. You can assign the Tag field a value that relates to the current object processing.</para>
    ///  
    /// <para>The Valid field is true by default. In general, if the component agent does not have a value for a requested OID, then Valid is set to false and the agent will respond exactly as if the Get request specifies an ending OID, in which case the component will step to the next OID in the MIB tree and return that value with no error. Setting Valid to true means that you want to return an object (ending or otherwise) and when the component agent receives your response with Valid set to true it will look into the Value field for its contents and the value will be returned as-is to the remote node. If you want to return an error (as in, "No such object" or "No such name", for example) that is not an ending OID, then you would set Valid to false and enter one of the error codes mentioned in the above paragraphs in the <i>ErrorStatus</i> field of this event.</para>
    ///  
    /// <para>The parameter <i>SNMPVersion</i> indicates the version of the request and response.</para>
    ///  
    /// <para>The parameter <i>Community</i> provides the community in case of SNMP version 2c - which is the same as SNMP version 1.</para>
    /// </summary>
    public event OnGetRequestHandler OnGetRequest {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        getRequestHandler = (OnGetRequestHandler)System.Delegate.Combine(getRequestHandler, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        getRequestHandler = (OnGetRequestHandler)System.Delegate.Remove(getRequestHandler, value);
      }
    }

    /// <summary>
    /// Fires when password-based key utilities need the password for a user (such as when SendSecureResponse is called).
    ///  
    /// <para><b>Warning:</b> This event is NOT fired on the main thread (i.e. you would have to invoke a GUI control directly from this event). As a general rule, an event is not fired on the main thread if it is triggered by something that is not a direct result of a method call.</para>
    ///  
    /// <para>The component fires this event when it requires the encrypted or hashed version of a password. The PasswordType indicates the user password requested (0 for authentication, 1 for encryption.) In case of authentication, <i>EncryptionAlgorithm</i> indicates the hash algorithm (0 for MD5, 1 for SHA) For encryption, EncryptionAlgorithm indicates the algorithm (0 for none, 1 for DES, 2 for 3DES) User provides the SNMP user as specified by the application. The event expects to return the corresponding requested password in Password.</para>
    /// </summary>
    public event OnGetUserPasswordHandler OnGetUserPassword {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        getUserPasswordHandler = (OnGetUserPasswordHandler)System.Delegate.Combine(getUserPasswordHandler, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        getUserPasswordHandler = (OnGetUserPasswordHandler)System.Delegate.Remove(getUserPasswordHandler, value);
      }
    }

    /// <summary>
    /// Fires when the component needs to discover an SNMP user's security level.
    ///  
    /// <para><b>Warning:</b> This event is NOT fired on the main thread (i.e. you would have to invoke a GUI control directly from this event). As a general rule, an event is not fired on the main thread if it is triggered by something that is not a direct result of a method call.</para>
    ///  
    /// <para>This event is primarily used when a user is added to the local user cache without identifying a security level (as a result of calling the <see cref="IPWorksSSNMP.Snmpagent.AddUser">AddUser</see> method without providing Authentication or Encryption protocols and passwords). The component needs to know what security level the user is allowed to communicate with in order to accept incoming requests from that user.</para>
    ///  
    /// <para>The <i>User</i> parameter contains the SNMP user as specified by the application. The <i>SecurityLevel</i> parameter contains the user's security level.</para>
    /// </summary>
    public event OnGetUserSecurityLevelHandler OnGetUserSecurityLevel {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        getUserSecurityLevelHandler = (OnGetUserSecurityLevelHandler)System.Delegate.Combine(getUserSecurityLevelHandler, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        getUserSecurityLevelHandler = (OnGetUserSecurityLevelHandler)System.Delegate.Remove(getUserSecurityLevelHandler, value);
      }
    }

    /// <summary>
    /// Fires when password hashing is required (eg. on SendSecureResponse or password localization).
    ///  
    /// <para><b>Warning:</b> This event is NOT fired on the main thread (i.e. you would have to invoke a GUI control directly from this event). As a general rule, an event is not fired on the main thread if it is triggered by something that is not a direct result of a method call.</para>
    ///  
    /// <para>This event is fired when the component carries out algorithm password hashing. For example,, each authentication user hash password must undergo this process before it can be sent to the SNMP agent.</para>
    ///  
    /// <para>The parameter <i>Password</i> is the content that must be hashed, and the parameter <i>AuthAlgorithm</i> is the algorithm that must be used (0 indicates MD5, and 1 SHA hash). The event is expected to return the hash in the <i>Hash</i> parameter.</para>
    /// </summary>
    public event OnHashPasswordHandler OnHashPassword {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        hashPasswordHandler = (OnHashPasswordHandler)System.Delegate.Combine(hashPasswordHandler, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        hashPasswordHandler = (OnHashPasswordHandler)System.Delegate.Remove(hashPasswordHandler, value);
      }
    }

    /// <summary>
    /// Fires when the agent receives or sends an SNMP packet.
    ///  
    /// <para><b>Warning:</b> This event is NOT fired on the main thread (i.e. you would have to invoke a GUI control directly from this event). As a general rule, an event is not fired on the main thread if it is triggered by something that is not a direct result of a method call.</para>
    ///  
    /// <para>The agent component fires this event when it receives a valid SNMP packet, or before the component sends a generated response.</para>
    ///  
    /// <para>The <i>Packet</i> parameter returns the bytes sent to, or received from, the client computer. The parameter <i>SourceAddress</i> and <i>SourcePort</i> indicate the originating address and port of the packet (if it was received by the agent). The parameter <i>Direction</i> indicates the direction of the packet (incoming or outgoing).</para>
    ///  
    /// <para>The agent component is an SNMPv3 agent and as such uses a different packet structure than that of SNMPv1 or v2c. Therfore, you may observe significant differences in traces done in SNMPv3 vs. SNMPv1 or v2c.</para>
    /// </summary>
    public event OnPacketTraceHandler OnPacketTrace {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        packetTraceHandler = (OnPacketTraceHandler)System.Delegate.Combine(packetTraceHandler, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        packetTraceHandler = (OnPacketTraceHandler)System.Delegate.Remove(packetTraceHandler, value);
      }
    }

    /// <summary>
    /// Indicates when the component is ready to send a response.
    ///  
    /// <para><b>Warning:</b> This event is NOT fired on the main thread (i.e. you would have to invoke a GUI control directly from this event). As a general rule, an event is not fired on the main thread if it is triggered by something that is not a direct result of a method call.</para>
    ///  
    /// <para>The agent fires this event once the response to a received request has been completely prepared and is ready to be sent.</para>
    /// </summary>
    public event OnReadyToSendHandler OnReadyToSend {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        readyToSendHandler = (OnReadyToSendHandler)System.Delegate.Combine(readyToSendHandler, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        readyToSendHandler = (OnReadyToSendHandler)System.Delegate.Remove(readyToSendHandler, value);
      }
    }

    /// <summary>
    /// Fires when the component receives a Report request from an SNMP management console.
    ///  
    /// <para><b>Warning:</b> This event is NOT fired on the main thread (i.e. you would have to invoke a GUI control directly from this event). As a general rule, an event is not fired on the main thread if it is triggered by something that is not a direct result of a method call.</para>
    ///  
    /// <para><b>Report</b> is a type of message by which a less capable SNMP agent may return a message for an invalid or missing engine ID condition. The event does not indicate the cause or message for the report, but only fires to indicate that such an event (whatever it may be) has occurred with the current request processing. The application using the component should in turn return the appropriate information to the remote management node.</para>
    ///  
    /// <para>The parameter <i>RequestId</i> identifies the request.</para>
    ///  
    /// <para>The parameters <i>User</i> and <i>SecurityLevel</i> indicate the SNMPv3 user and security level seen in the security header of the incoming management console request.</para>
    ///  
    /// <para>The parameters <i>SourceAddress</i> and <i>SourcePort</i> indicate the authenticated outgoing address and port of the management console request.</para>
    ///  
    /// <para>The event returns the  <i>ErrorStatus</i> and <i>Description</i>, which the agent uses to construct and send the ReportResponse to the management console.</para>
    /// </summary>
    public event OnReportHandler OnReport {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        reportHandler = (OnReportHandler)System.Delegate.Combine(reportHandler, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        reportHandler = (OnReportHandler)System.Delegate.Remove(reportHandler, value);
      }
    }

    /// <summary>
    /// Fires when this component receives a Set request from an SNMP station.
    ///  
    /// <para><b>Warning:</b> This event is NOT fired on the main thread (i.e. you would have to invoke a GUI control directly from this event). As a general rule, an event is not fired on the main thread if it is triggered by something that is not a direct result of a method call.</para>
    ///  
    /// <para>The component fires the event when an SMNP station attempts to set the value of one or more OIDs managed by the agent. As always, a request can contain multiple OIDs associated with it, and is made available through the Objects collection in the event.</para>
    ///  
    /// <para>The parameter <i>RequestId</i> identifies the request.</para>
    ///  
    /// <para>The parameters <i>User</i> and <i>SecurityLevel</i> indicate the SNMPv3 user and security level seen in the security header of the incoming management console request (only relevant for SNMPv3).</para>
    ///  
    /// <para>The parameters <i>SourceAddress</i> and <i>SourcePort</i> indicate the authenticated outgoing address and port of the management console request (only relevant for SNMPv3).</para>
    ///  
    /// <para>The event returns the results to the agent with the parameters <i>ErrorIndex</i>, <i>ErrorStatus</i>, <i>ErrorDescription</i>, and <i>Respond</i>, which the agent uses to construct and send the GetResponse. You can populate the collection Objects with the values to be returned in the response.</para>
    ///  
    /// <para>To send a response with the newly assigned Objects collection values, set the parameter <i>Respond</i> to true. If <i>ErrorStatus</i> is set to a non-zero value (and the <i>Respond</i> is set to true), the agent returns this error value and the OIDs in the Objects collection when it responds to the SetRequest.</para>
    ///  
    /// <para>To respond with no results for any reason, set the parameter <i>Respond</i> to false. In this case, the agent will not respond to the management console's original Set request. This setting might be used, for example, when the OIDs specified in the request are not within the agent's MIB view.</para>
    ///  
    /// <para>Any error under 5 must be handled manually in the event. For example, if the agent needs to respond with a "Not writeable" (<i>ErrorStatus</i> 17), ErrorIndex specifies the OID in the list of Objects that caused the error, and the Respond field should be set to true (so that the component will return the error specified).</para>
    ///  
    /// <para>The event is fired once for each OID in the Objects collection. The values e.g. can be handled in a switch/select statement by the OID value The OIDs in the collection are the values received from the SNMP station, so normally the response should hold the same OID. The SNMP station can request multiple OIDs be set at one time. Each request has a RequestId  associated with it. In the exceptional case that the remote station issues multiple set requests causing a change to the same value during a time interval set by Agent.Timeout, the RequestId values are checked and only the latest change made to the value is used. This is to prevent one set request being blocked by a later one, which could eventually lead to a deadlock.</para>
    ///  
    /// <para>The parameter <i>SNMPVersion</i> indicates the version of the request and response.</para>
    ///  
    /// <para>The parameter <i>Community</i> provides the community in case of SNMP version 2c - which is the same as SNMP version 1.</para>
    /// </summary>
    public event OnSetRequestHandler OnSetRequest {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        setRequestHandler = (OnSetRequestHandler)System.Delegate.Combine(setRequestHandler, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        setRequestHandler = (OnSetRequestHandler)System.Delegate.Remove(setRequestHandler, value);
      }
    }

    /// <summary>
    /// While this is null, or when the engine calls from the control's own thread, handlers run
    /// directly on whichever thread raised the event.
    /// </summary>
    private System.Windows.Forms.Control invoker;
    /// <summary>
    /// Specifies the Control through which events will be marshaled. 
    /// </summary>
    /// <remarks>
    /// This control will typically be the main form in the user's application. This property need only be set when the component is used in a multithreaded application. If this is the case the InvokeThrough property specifies how events are to be marshaled back to the main thread.
    /// </remarks>
    public System.Windows.Forms.Control InvokeThrough {
      get {
        Control rValue = invoker;
        return rValue;
      }
      set {
        invoker = value;
      }
    }

    /// <summary>
    /// Specifies a synchronization object for this component. 
    /// </summary>
    /// <remarks>
    /// This property is useful when the component is used in a multithreaded application. If present, component methods will obtain a lock on the synchronization object. This lock is released when the method exits. An object instance may be assigned to the SyncRoot property of multiple components to obtain a common locking scheme across all instances.
    /// </remarks>
    public object SyncRoot {
      get {
        object rValue = obj.de();
        return rValue;
      }
      set {
        obj.dl(value);
      }
    }

    /* events */ 
    void nsoftware.core.ISnmpAgentEventSink.OnEvent(byte[] packet, string sourceAddress, int sourcePort, int errorCode, string errorDescription, bool[] report) {

      // The sink members are explicit interface implementations, so they are not public members of
      // Snmpagent. With no subscriber nothing is built and report[0] stays exactly as the engine
      // passed it.
      if (badPacketHandler != null) {
        SnmpagentBadPacketEventArgs e = new SnmpagentBadPacketEventArgs();
        e._PacketB = (byte[]) packet;
        e._SourceAddress = (string) sourceAddress;
        e._SourcePort = (int) sourcePort;
        e._ErrorCode = (int) errorCode;
        e._ErrorDescription = (string) errorDescription;
        // report is a one-element in/out slot. It must hold at least one element, and the
        // handler's final value is copied back below.
        e._Report = (bool) report[0];
        try {
          // Marshaled path: BeginInvoke posts the handler to the control's thread and this thread
          // waits, calling SnmpThreads.e between IsCompleted checks. To the engine the event
          // therefore still returns only after the handler has finished.
          if (invoker != null && invoker.InvokeRequired) {
            // EventBracket.d and EventBracket.c are paired around the marshaled call. c is in
            // finally, so it runs even when EndInvoke throws.
            nsoftware.core.j2cs.EventBracket.d(this);
            try {
              IAsyncResult asyncResult = invoker.BeginInvoke(badPacketHandler, new object[] {this, e});
              while (!asyncResult.IsCompleted) {SnmpThreads.e(this, 10);};
              // Called after completion to finish the asynchronous call and collect its outcome.
              invoker.EndInvoke(asyncResult);
            }
            finally {
              nsoftware.core.j2cs.EventBracket.c(this);
            }
          }
          else {            
            badPacketHandler(this, e);
          }
        }
        catch (Exception ex) {
          // A handler exception does not propagate into the engine. It is wrapped with code -1 and
          // a fixed prefix, so a handler throwing "boom" gives "External application error: boom".
          // That goes to OnError if anyone subscribed, then to obj.dp.
          SnmpEngineException ex2 = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if (errorHandler != null) {
            SnmpagentErrorEventArgs ex3 = new SnmpagentErrorEventArgs();
            ex3._ErrorCode = ex2.b();
            ex3._Description = ex2.a();
            errorHandler(this, ex3);
          }
          obj.dp(ex2);
        }

        // Copied back even after a handler exception, so the engine gets whatever Report held when
        // the handler stopped.
        report[0] = e._Report;

      }

    }



    /// <summary>
    /// Nothing is written back from this handler; all five values are inputs only.
    /// </summary>
    void nsoftware.core.ISnmpAgentEventSink.OnEvent(string user, string authenticationProtocol, string authenticationPassword, string encryptionAlgorithm, string encryptionPassword) {

      if (cacheEntryHandler != null) {
        SnmpagentCacheEntryEventArgs e = new SnmpagentCacheEntryEventArgs();
        e._User = (string) user;
        e._AuthenticationProtocol = (string) authenticationProtocol;
        e._AuthenticationPassword = (string) authenticationPassword;
        e._EncryptionAlgorithm = (string) encryptionAlgorithm;
        e._EncryptionPassword = (string) encryptionPassword;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            nsoftware.core.j2cs.EventBracket.d(this);
            try {
              IAsyncResult asyncResult = invoker.BeginInvoke(cacheEntryHandler, new object[] {this, e});
              while (!asyncResult.IsCompleted) {SnmpThreads.e(this, 10);};
              invoker.EndInvoke(asyncResult);
            }
            finally {
              nsoftware.core.j2cs.EventBracket.c(this);
            }
          }
          else {
            
            cacheEntryHandler(this, e);
          }
        }
        catch (Exception ex) {
          SnmpEngineException ex2 = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if (errorHandler != null) {
            SnmpagentErrorEventArgs ex3 = new SnmpagentErrorEventArgs();
            ex3._ErrorCode = ex2.b();
            ex3._Description = ex2.a();
            errorHandler(this, ex3);
          }
          obj.dp(ex2);
        }

      }

    }


    /// <summary>
    /// Of these fields, only Respond returns to the engine; the rest are copies of the request
    /// details.
    /// </summary>
    void nsoftware.core.ISnmpAgentEventSink.OnEvent(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string sourceAddress, int sourcePort, bool[] respond) {

      if (discoveryRequestHandler != null) {
        SnmpagentDiscoveryRequestEventArgs e = new SnmpagentDiscoveryRequestEventArgs();
        e._EngineIdB = (byte[]) engineId;
        e._EngineBoots = (int) engineBoots;
        e._EngineTime = (int) engineTime;
        e._User = (string) user;
        e._SecurityLevel = (int) securityLevel;
        e._SourceAddress = (string) sourceAddress;
        e._SourcePort = (int) sourcePort;
        e._Respond = (bool) respond[0];
        try {
          if (invoker != null && invoker.InvokeRequired) {
            nsoftware.core.j2cs.EventBracket.d(this);
            try {
              IAsyncResult asyncResult = invoker.BeginInvoke(discoveryRequestHandler, new object[] {this, e});
              while (!asyncResult.IsCompleted) {SnmpThreads.e(this, 10);};
              invoker.EndInvoke(asyncResult);
            }
            finally {
              nsoftware.core.j2cs.EventBracket.c(this);
            }
          }
          else {            
            discoveryRequestHandler(this, e);
          }
        }
        catch (Exception ex) {
          SnmpEngineException ex2 = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if (errorHandler != null) {
            SnmpagentErrorEventArgs ex3 = new SnmpagentErrorEventArgs();
            ex3._ErrorCode = ex2.b();
            ex3._Description = ex2.a();
            errorHandler(this, ex3);
          }
          obj.dp(ex2);
        }

        // respond must hold at least one element. It is written back after the handler returns or
        // fails.
        respond[0] = e._Respond;

      }

    }


    /// <summary>
    /// No wrapping is done when OnError has no subscribers, and the engine's error is not raised
    /// further from here.
    /// </summary>
    void nsoftware.core.ISnmpAgentEventSink.OnEvent(int errorCode, string description) {

      if (errorHandler != null) {
        SnmpagentErrorEventArgs e = new SnmpagentErrorEventArgs();
        e._ErrorCode = (int) errorCode;
        e._Description = (string) description;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            nsoftware.core.j2cs.EventBracket.d(this);
            try {
              IAsyncResult asyncResult = invoker.BeginInvoke(errorHandler, new object[] {this, e});
              while (!asyncResult.IsCompleted) {SnmpThreads.e(this, 10);};
              invoker.EndInvoke(asyncResult);
            }
            finally {
              nsoftware.core.j2cs.EventBracket.c(this);
            }
          }
          else {
            
            errorHandler(this, e);
          }
        }
        catch (Exception ex) {
          // A failure in the OnError handler goes straight to obj.dp. Raising OnError again here
          // would re-enter the same failing handler.
          SnmpEngineException ex2 = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          obj.dp(ex2);
        }

      }

    }


    /// <summary>
    /// Get, GetNext and Set share one parameter list, so they are told apart by member name
    /// (OnEvent, OnSecondEvent, OnThirdEvent). GetBulk differs by also carrying nonRepeaters and
    /// maxRepetitions.
    /// </summary>
    void nsoftware.core.ISnmpAgentEventSink.OnEvent(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int nonRepeaters, int maxRepetitions, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) {

      if (getBulkRequestHandler != null) {
        SnmpagentGetBulkRequestEventArgs e = new SnmpagentGetBulkRequestEventArgs();
        e._RequestId = (int) requestId;
        e._SNMPVersion = (int) SNMPVersion;
        e._Community = (string) community;
        e._User = (string) user;
        e._SecurityLevel = (int) securityLevel;
        e._SourceAddress = (string) sourceAddress;
        e._SourcePort = (int) sourcePort;
        e._NonRepeaters = (int) nonRepeaters;
        e._MaxRepetitions = (int) maxRepetitions;
        // errorIndex, errorStatus and respond are one-element in/out slots: the handler sees the
        // engine's current values and may change them. errorDescription is passed by value, so
        // edits to it in the handler are not returned.
        e._ErrorIndex = (int) errorIndex[0];
        e._ErrorStatus = (int) errorStatus[0];
        e._ErrorDescription = (string) errorDescription;
        e._Respond = (bool) respond[0];
        try {
          if (invoker != null && invoker.InvokeRequired) {
            nsoftware.core.j2cs.EventBracket.d(this);
            try {
              IAsyncResult asyncResult = invoker.BeginInvoke(getBulkRequestHandler, new object[] {this, e});
              while (!asyncResult.IsCompleted) {SnmpThreads.e(this, 10);};
              invoker.EndInvoke(asyncResult);
            }
            finally {
              nsoftware.core.j2cs.EventBracket.c(this);
            }
          }
          else {            
            getBulkRequestHandler(this, e);
          }
        }
        catch (Exception ex) {
          SnmpEngineException ex2 = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if (errorHandler != null) {
            SnmpagentErrorEventArgs ex3 = new SnmpagentErrorEventArgs();
            ex3._ErrorCode = ex2.b();
            ex3._Description = ex2.a();
            errorHandler(this, ex3);
          }
          obj.dp(ex2);
        }

        // All three slots are written back even when the handler threw, so changes made before the
        // exception still reach the engine.
        errorIndex[0] = e._ErrorIndex;
        errorStatus[0] = e._ErrorStatus;
        respond[0] = e._Respond;

      }

    }


    /// <summary>
    /// GetNext requests arrive here. The parameter list matches the Get overload of OnEvent, hence
    /// the separate member name.
    /// </summary>
    void nsoftware.core.ISnmpAgentEventSink.OnSecondEvent(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) {

      if (getNextRequestHandler != null) {
        SnmpagentGetNextRequestEventArgs e = new SnmpagentGetNextRequestEventArgs();
        e._RequestId = (int) requestId;
        e._SNMPVersion = (int) SNMPVersion;
        e._Community = (string) community;
        e._User = (string) user;
        e._SecurityLevel = (int) securityLevel;
        e._SourceAddress = (string) sourceAddress;
        e._SourcePort = (int) sourcePort;
        // Same in/out slots as GetBulk. NonRepeaters and MaxRepetitions are not set on these args
        // because this sink member does not receive them.
        e._ErrorIndex = (int) errorIndex[0];
        e._ErrorStatus = (int) errorStatus[0];
        e._ErrorDescription = (string) errorDescription;
        e._Respond = (bool) respond[0];
        try {
          if (invoker != null && invoker.InvokeRequired) {
            nsoftware.core.j2cs.EventBracket.d(this);
            try {
              IAsyncResult asyncResult = invoker.BeginInvoke(getNextRequestHandler, new object[] {this, e});
              while (!asyncResult.IsCompleted) {SnmpThreads.e(this, 10);};
              invoker.EndInvoke(asyncResult);
            }
            finally {
              nsoftware.core.j2cs.EventBracket.c(this);
            }
          }
          else {           
            getNextRequestHandler(this, e);
          }
        }
        catch (Exception ex) {
          SnmpEngineException ex2 = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if (errorHandler != null) {
            SnmpagentErrorEventArgs ex3 = new SnmpagentErrorEventArgs();
            ex3._ErrorCode = ex2.b();
            ex3._Description = ex2.a();
            errorHandler(this, ex3);
          }
          obj.dp(ex2);
        }

        errorIndex[0] = e._ErrorIndex;
        errorStatus[0] = e._ErrorStatus;
        respond[0] = e._Respond;

      }

    }


    /// <summary>
    /// Get requests arrive through this overload, with the same in/out contract as GetNext and Set.
    /// </summary>
    void nsoftware.core.ISnmpAgentEventSink.OnEvent(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) {

      if (getRequestHandler != null) {
        SnmpagentGetRequestEventArgs e = new SnmpagentGetRequestEventArgs();
        e._RequestId = (int) requestId;
        e._SNMPVersion = (int) SNMPVersion;
        e._Community = (string) community;
        e._User = (string) user;
        e._SecurityLevel = (int) securityLevel;
        e._SourceAddress = (string) sourceAddress;
        e._SourcePort = (int) sourcePort;
        e._ErrorIndex = (int) errorIndex[0];
        e._ErrorStatus = (int) errorStatus[0];
        e._ErrorDescription = (string) errorDescription;
        e._Respond = (bool) respond[0];
        try {
          if (invoker != null && invoker.InvokeRequired) {
            nsoftware.core.j2cs.EventBracket.d(this);
            try {
              IAsyncResult asyncResult = invoker.BeginInvoke(getRequestHandler, new object[] {this, e});
              while (!asyncResult.IsCompleted) {SnmpThreads.e(this, 10);};
              invoker.EndInvoke(asyncResult);
            }
            finally {
              nsoftware.core.j2cs.EventBracket.c(this);
            }
          }
          else {            
            getRequestHandler(this, e);
          }
        }
        catch (Exception ex) {
          SnmpEngineException ex2 = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if (errorHandler != null) {
            SnmpagentErrorEventArgs ex3 = new SnmpagentErrorEventArgs();
            ex3._ErrorCode = ex2.b();
            ex3._Description = ex2.a();
            errorHandler(this, ex3);
          }
          obj.dp(ex2);
        }

        errorIndex[0] = e._ErrorIndex;
        errorStatus[0] = e._ErrorStatus;
        respond[0] = e._Respond;

      }

    }


    /// <summary>
    /// password and encryptionAlgorithm are in/out slots: the handler sees the current values and
    /// whatever it leaves is returned. passwordType and user are inputs only.
    /// </summary>
    void nsoftware.core.ISnmpAgentEventSink.OnEvent(int passwordType, string user, string[] password, int[] encryptionAlgorithm) {

      if (getUserPasswordHandler != null) {
        SnmpagentGetUserPasswordEventArgs e = new SnmpagentGetUserPasswordEventArgs();
        e._PasswordType = (int) passwordType;
        e._User = (string) user;
        e._Password = (string) password[0];
        e._EncryptionAlgorithm = (int) encryptionAlgorithm[0];
        try {
          if (invoker != null && invoker.InvokeRequired) {
            nsoftware.core.j2cs.EventBracket.d(this);
            try {
              IAsyncResult asyncResult = invoker.BeginInvoke(getUserPasswordHandler, new object[] {this, e});
              while (!asyncResult.IsCompleted) {SnmpThreads.e(this, 10);};
              invoker.EndInvoke(asyncResult);
            }
            finally {
              nsoftware.core.j2cs.EventBracket.c(this);
            }
          }
          else {
            
            getUserPasswordHandler(this, e);
          }
        }
        catch (Exception ex) {
          SnmpEngineException ex2 = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if (errorHandler != null) {
            SnmpagentErrorEventArgs ex3 = new SnmpagentErrorEventArgs();
            ex3._ErrorCode = ex2.b();
            ex3._Description = ex2.a();
            errorHandler(this, ex3);
          }
          obj.dp(ex2);
        }

        // Written back after a handler exception too. A handler that leaves Password untouched
        // returns the value the engine passed in.
        password[0] = e._Password;
        encryptionAlgorithm[0] = e._EncryptionAlgorithm;

      }

    }


    /// <summary>
    /// securityLevel[0] carries the engine's current level in and the handler's decision out; user
    /// and engineId are inputs only.
    /// </summary>
    void nsoftware.core.ISnmpAgentEventSink.OnEvent(string user, byte[] engineId, int[] securityLevel) {

      if (getUserSecurityLevelHandler != null) {
        SnmpagentGetUserSecurityLevelEventArgs e = new SnmpagentGetUserSecurityLevelEventArgs();
        e._User = (string) user;
        e._EngineIdB = (byte[]) engineId;
        e._SecurityLevel = (int) securityLevel[0];
        try {
          if (invoker != null && invoker.InvokeRequired) {
            nsoftware.core.j2cs.EventBracket.d(this);
            try {
              IAsyncResult asyncResult = invoker.BeginInvoke(getUserSecurityLevelHandler, new object[] {this, e});
              while (!asyncResult.IsCompleted) {SnmpThreads.e(this, 10);};
              invoker.EndInvoke(asyncResult);
            }
            finally {
              nsoftware.core.j2cs.EventBracket.c(this);
            }
          }
          else {
            
            getUserSecurityLevelHandler(this, e);
          }
        }
        catch (Exception ex) {
          SnmpEngineException ex2 = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if (errorHandler != null) {
            SnmpagentErrorEventArgs ex3 = new SnmpagentErrorEventArgs();
            ex3._ErrorCode = ex2.b();
            ex3._Description = ex2.a();
            errorHandler(this, ex3);
          }
          obj.dp(ex2);
        }

        securityLevel[0] = e._SecurityLevel;

      }

    }


    /// <summary>
    /// hash[0] is the only output. With no subscriber it stays exactly as the engine supplied it.
    /// </summary>
    void nsoftware.core.ISnmpAgentEventSink.OnEvent(string password, int authAlgorithm, string[] hash) {

      if (hashPasswordHandler != null) {
        SnmpagentHashPasswordEventArgs e = new SnmpagentHashPasswordEventArgs();
        e._Password = (string) password;
        e._AuthAlgorithm = (int) authAlgorithm;
        e._Hash = (string) hash[0];
        try {
          if (invoker != null && invoker.InvokeRequired) {
            nsoftware.core.j2cs.EventBracket.d(this);
            try {
              IAsyncResult asyncResult = invoker.BeginInvoke(hashPasswordHandler, new object[] {this, e});
              while (!asyncResult.IsCompleted) {SnmpThreads.e(this, 10);};
              invoker.EndInvoke(asyncResult);
            }
            finally {
              nsoftware.core.j2cs.EventBracket.c(this);
            }
          }
          else {
            
            hashPasswordHandler(this, e);
          }
        }
        catch (Exception ex) {
          SnmpEngineException ex2 = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if (errorHandler != null) {
            SnmpagentErrorEventArgs ex3 = new SnmpagentErrorEventArgs();
            ex3._ErrorCode = ex2.b();
            ex3._Description = ex2.a();
            errorHandler(this, ex3);
          }
          obj.dp(ex2);
        }

        hash[0] = e._Hash;

      }

    }


    /// <summary>
    /// No slot is written back. PacketB receives the packet array itself; this method makes no
    /// copy, so changing its bytes in a handler changes that array.
    /// </summary>
    void nsoftware.core.ISnmpAgentEventSink.OnEvent(byte[] packet, int direction, string packetAddress, int packetPort) {

      if (packetTraceHandler != null) {
        SnmpagentPacketTraceEventArgs e = new SnmpagentPacketTraceEventArgs();
        e._PacketB = (byte[]) packet;
        e._Direction = (int) direction;
        e._PacketAddress = (string) packetAddress;
        e._PacketPort = (int) packetPort;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            nsoftware.core.j2cs.EventBracket.d(this);
            try {
              IAsyncResult asyncResult = invoker.BeginInvoke(packetTraceHandler, new object[] {this, e});
              while (!asyncResult.IsCompleted) {SnmpThreads.e(this, 10);};
              invoker.EndInvoke(asyncResult);
            }
            finally {
              nsoftware.core.j2cs.EventBracket.c(this);
            }
          }
          else {
            packetTraceHandler(this, e);
          }
        }
        catch (Exception ex) {
          SnmpEngineException ex2 = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if (errorHandler != null) {
            SnmpagentErrorEventArgs ex3 = new SnmpagentErrorEventArgs();
            ex3._ErrorCode = ex2.b();
            ex3._Description = ex2.a();
            errorHandler(this, ex3);
          }
          obj.dp(ex2);
        }

      }

    }


    /// <summary>
    /// Carries no data; it uses the same marshaling and error wrapping as the sink members.
    /// </summary>
    private void FireReadyToSend() {
      if(readyToSendHandler != null) {
        SnmpagentReadyToSendEventArgs e = new SnmpagentReadyToSendEventArgs();
        try {
          if(invoker != null && invoker.InvokeRequired) {
            nsoftware.core.j2cs.EventBracket.d(this);
            try {
              IAsyncResult ar = invoker.BeginInvoke(readyToSendHandler, new object[] {this, e});
              while(!ar.IsCompleted) SnmpThreads.e(this, 10);
              invoker.EndInvoke(ar);
            }
            finally {
              nsoftware.core.j2cs.EventBracket.c(this);
            }
          }
          else
            readyToSendHandler(this, e);
        }
        catch(Exception ex2) {
          SnmpEngineException ex = new SnmpEngineException(ex2, -1, "External application error: " + ex2.Message);
          if(errorHandler != null) {
            SnmpagentErrorEventArgs ex3 = new SnmpagentErrorEventArgs();
            ex3._ErrorCode = ex.b();
            ex3._Description = ex.a();
            errorHandler(this, ex3);
          }
          obj.dp(ex);
        }
      }
    }

    /// <summary>
    /// Args are built only when OnReport has a subscriber; dispatch and error wrapping match the
    /// other events.
    /// </summary>
    private void FireReport(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int errorIndex, int errorStatus, string errorDescription) {

      if (reportHandler != null) {
        SnmpagentReportEventArgs e = new SnmpagentReportEventArgs();
        e._RequestId = (int) requestId;
        e._SNMPVersion = (int) SNMPVersion;
        e._Community = (string) community;
        e._User = (string) user;
        e._SecurityLevel = (int) securityLevel;
        e._SourceAddress = (string) sourceAddress;
        e._SourcePort = (int) sourcePort;
        e._ErrorIndex = (int) errorIndex;
        e._ErrorStatus = (int) errorStatus;
        e._ErrorDescription = (string) errorDescription;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            nsoftware.core.j2cs.EventBracket.d(this);
            try {
              IAsyncResult asyncResult = invoker.BeginInvoke(reportHandler, new object[] {this, e});
              while (!asyncResult.IsCompleted) {SnmpThreads.e(this, 10);};
              invoker.EndInvoke(asyncResult);
            }
            finally {
              nsoftware.core.j2cs.EventBracket.c(this);
            }
          }
          else {
            
            reportHandler(this, e);
          }
        }
        catch (Exception ex) {
          SnmpEngineException ex2 = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if (errorHandler != null) {
            SnmpagentErrorEventArgs ex3 = new SnmpagentErrorEventArgs();
            ex3._ErrorCode = ex2.b();
            ex3._Description = ex2.a();
            errorHandler(this, ex3);
          }
          obj.dp(ex2);
        }

      }

    }


    /// <summary>
    /// Set requests arrive here, with the same parameter list and in/out slots as Get and GetNext.
    /// </summary>
    void nsoftware.core.ISnmpAgentEventSink.OnThirdEvent(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) {

      if (setRequestHandler != null) {
        SnmpagentSetRequestEventArgs e = new SnmpagentSetRequestEventArgs();
        e._RequestId = (int) requestId;
        e._SNMPVersion = (int) SNMPVersion;
        e._Community = (string) community;
        e._User = (string) user;
        e._SecurityLevel = (int) securityLevel;
        e._SourceAddress = (string) sourceAddress;
        e._SourcePort = (int) sourcePort;
        e._ErrorIndex = (int) errorIndex[0];
        e._ErrorStatus = (int) errorStatus[0];
        e._ErrorDescription = (string) errorDescription;
        e._Respond = (bool) respond[0];
        try {
          if (invoker != null && invoker.InvokeRequired) {
            nsoftware.core.j2cs.EventBracket.d(this);
            try {
              IAsyncResult asyncResult = invoker.BeginInvoke(setRequestHandler, new object[] {this, e});
              while (!asyncResult.IsCompleted) {SnmpThreads.e(this, 10);};
              invoker.EndInvoke(asyncResult);
            }
            finally {
              nsoftware.core.j2cs.EventBracket.c(this);
            }
          }
          else {            
            setRequestHandler(this, e);
          }
        }
        catch (Exception ex) {
          SnmpEngineException ex2 = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if (errorHandler != null) {
            SnmpagentErrorEventArgs ex3 = new SnmpagentErrorEventArgs();
            ex3._ErrorCode = ex2.b();
            ex3._Description = ex2.a();
            errorHandler(this, ex3);
          }
          obj.dp(ex2);
        }

        errorIndex[0] = e._ErrorIndex;
        errorStatus[0] = e._ErrorStatus;
        respond[0] = e._Respond;

      }

    }

    /* methods */ 

    /// <summary>
    /// A collection of PSSNMP_Object(s) that describes the objects managed by this agent.
    ///  
    /// <para>This collection should contain references to the OIDs that the agent will manage.</para>
    /// </summary>
    public SNMPObjectList Objects {
      get {
        // Each read builds a new SNMPObjectList around the engine's list, so two reads give
        // separate wrapper instances that should not be compared by reference.
        SNMPObjectList retVal = new SNMPObjectList(obj.by(), false);
        return retVal;
      }
    }


    /// <summary>
    /// Specifies whether the component will accept incoming requests.
    ///  
    /// <para>If AcceptData is set to true the agent will fire events as requests come in on the Local port. If AcceptData is set to false any data sent to the local port will go unnoticed. If the component is deployed as a daemon or service, AcceptData should be true to ensure that requests are handled.</para>
    /// </summary>
    public bool AcceptData {
      get {
        bool retVal = obj.cc();
        return retVal;
      }
      set {
        // From here on, setters and methods rethrow engine failures as
        // IPWorksSSNMPSnmpagentException, passing the original to its internal constructor.
        try {
          obj.e((value));
        }
        catch(SnmpEngineException e) {
          throw new IPWorksSSNMPSnmpagentException(e);
        }
      }
    }

    /// <summary>
    /// Indicates whether the component is Active.
    ///  
    /// <para>If the component is inactive, it will ignore any incoming requests. Setting this property to true will invoke the component on the machine specified with the LocalHost property. If no address is specified, the agent will begin listening to all interfaces available.</para>
    /// </summary>
    public bool Active {
      get {
        bool retVal = obj.co();
        return retVal;
      }
      set {
        try {
          obj.a((value));
        }
        catch(SnmpEngineException e) {
          throw new IPWorksSSNMPSnmpagentException(e);
        }
      }
    }

    /// <summary>
    /// Contains the engine ID this component will use when instructed to send a response.
    ///  
    /// <para>This property contains the engine ID as a sequence of bytes. If LocalEngineIdB is set, the value in LocalEngineId is set to an empty string (and vice versa).</para>
    /// </summary>
    public byte[] LocalEngineIdB {
      get {
        byte[] retVal = obj.b5();
        return retVal;
      }
      set {
        try {
          // The array is cloned before it reaches the engine, so later edits to the caller's array
          // do not change the engine ID. Null is passed through as null.
          obj.s((byte[]) (value == null ? null : (byte[]) value.Clone()));
        }
        catch(SnmpEngineException e) {
          throw new IPWorksSSNMPSnmpagentException(e);
        }
      }
    }

    /// <summary>
    /// Contains the engine ID this component will use when instructed to send a response.
    ///  
    /// <para>This property contains the engine ID as a hexadecimal-encoded string. If LocalEngineId is set, the value in LocalEngineIdB is set to an empty array (and vice versa).</para>
    /// </summary>
    public string LocalEngineId {
      get {
        // Reads the same engine value as LocalEngineIdB, converted through HexCodec, so both
        // properties always reflect one stored ID.
        string retVal = HexCodec.b(obj.b5());
        return retVal;
      }
      set {
        try {
          // Same engine call as the LocalEngineIdB setter, so setting either property replaces the
          // ID that both return.
          obj.s(HexCodec.a((string) value));
        }
        catch(SnmpEngineException e) {
          throw new IPWorksSSNMPSnmpagentException(e);
        }
      }
    }

    /// <summary>
    /// A third way to set the same engine ID. offset and length are handed to SnmpBytes.ah
    /// unchanged, with no checks in this method.
    /// </summary>
    public void SetLocalEngineId(byte[] value, int offset, int length) {
      try {
        obj.s((byte[]) SnmpBytes.ah((byte[]) value,(int) offset, (int) length));
      }
      catch(SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpagentException(e);
      }
    }

    /// <summary>
    /// The local host where agent is waiting for incoming requests.
    ///  
    /// <para>This is usually the empty string. In case of multiple network interface cards, setting this property to a network interface ip address makes the component listen on that network interface only.</para>
    /// </summary>
    public string LocalHost {
      get {
        string retVal = obj.cd();
        return retVal;
      }
      set {
        try {
          obj.a4((value));
        }
        catch(SnmpEngineException e) {
          throw new IPWorksSSNMPSnmpagentException(e);
        }
      }
    }

    /// <summary>
    /// The local port where agent is waiting for incoming requests.
    ///  
    /// <para>Although this port is often 161 (which is the official port number for the SNMP protocol), it can be any valid port in the range 0 to 65535.</para>
    /// </summary>
    public int LocalPort {
      get {
        int retVal = obj.cs();
        return retVal;
      }
      set {
        try {
          // No range check is made here; values outside 0 to 65535 are left to the engine.
          obj.aq((value));
        }
        catch(SnmpEngineException e) {
          throw new IPWorksSSNMPSnmpagentException(e);
        }
      }
    }

    /// <summary>
    /// Indicates the requestID used on the next outgoing transmission.
    ///  
    /// <para>The value of RequestId is set by the component during the processing of an incoming SNMP request. This property should be populated before calling SendResponse or SendSecureResponse.  (i.e. At the beginning of the OnGetRequest, OnGetNextRequest, OnGetBulkRequest, or OnSetRequest events, Agent.RequestId will be set to the ID for the given request, and can be modified if necessary. To ensure the response will correspond properly to the original request, do not modify RequestId otherwise).</para>
    ///  
    /// <para>This value only needs to be set manually, if the application is implementing its own logic in regards to SNMP request processing and use of RequestIds.</para>
    /// </summary>
    public int RequestId {
      get {
        int retVal = obj.bv();
        return retVal;
      }
      set {
        try {
          obj.n((value));
        }
        catch(SnmpEngineException e) {
          throw new IPWorksSSNMPSnmpagentException(e);
        }
      }
    }

    /// <summary>
    /// The SNMP version to create a response.
    ///  
    /// <para>This property should be set either before calling the Send method, or in an event when processing an incoming SNMP request. In the latter case, the component will initialize it to the version that was specified in the SNMP request.</para>
    /// </summary>
    public SnmpagentSNMPVersions SNMPVersion {
      get {
        // The int from the engine is cast with no check, so a value the enum does not name comes
        // back as an unnamed enum value.
        SnmpagentSNMPVersions retVal = (SnmpagentSNMPVersions) (obj.bd());
        return retVal;
      }
      set {
        try {
          obj.ag((int) value);
        }
        catch(SnmpEngineException e) {
          throw new IPWorksSSNMPSnmpagentException(e);
        }
      }
    }
    /// <summary>
    /// A flag indicating whether SNMPVersion should be serialized.
    /// </summary>
    private bool ShouldSerializeSNMPVersion() {
      // Follows the ShouldSerialize convention of System.ComponentModel: the designer writes
      // SNMPVersion only when it differs from snmpverV2c.
      bool retVal = (SNMPVersion != SnmpagentSNMPVersions.snmpverV2c);
      return retVal;
    }

    /// <summary>
    /// Sets the value of the service SysUpTime parameter directly.
    ///  
    /// <para>This property specifies the time (in hundredths of a second) since the network management portion of the agent was last re-initialized. SysUpTime is a standard OID managed by SNMP agents.</para>
    /// </summary>
    public int SysUpTime {
      // Counted in hundredths of a second, so 6000 is one minute and 360000 is one hour.
      get {
        int retVal = obj.bw();
        return retVal;
      }
      set {
        try {
          obj.ak((value));
        }
        catch(SnmpEngineException e) {
          throw new IPWorksSSNMPSnmpagentException(e);
        }
      }
    }

    /// <summary>
    /// Adds an SNMP user to the component.
    ///  
    /// <para>AddUser allows you to add users to the component. For V3 communications, user credentials are passed using the <i>User</i>, <i>AuthenticationProtocol</i>, <i>AuthenticationPassword</i>, <i>EncryptionAlgorithm</i>, and <i>EncryptionPassword</i> parameters. During component operations, the user information is checked against the user account to verify the encryption/decryption keys and authentication protocol. An zero length user may be specified for "other" users, which agents use to furnish generic services for V1 and V2C (for example, query our timezone, or other public server data). <i>AuthenticationProtocol</i> may be 0 for none, 1 for MD5, and 2 for SHA. <i>EncryptionAlgorithm</i> may be 0 for none, 1 for DES, and 2 for 3DES. For none or MD5, the user is given access with <i>SecurityLevel</i> noAuthNoPriv. For SHA or DES, the user is given access to <i>SecurityLevel</i> authNoPriv. Finally, for XXX or 3DES, the user is given access to authPriv. Note that 3DES is not standards compliant and should therefore be used last if all agents in your environment support only DES. Access may be restricted by the agent component based on this.</para>
    ///  
    /// <para>If a level lower than necessary is required, the agent component may close its cache enough to disallow a connection. In this case, if the component is created in the Windows GUI environment, an OnGetUserSecurityLevel event fires to allow the library/environment to determine the security level for a supported user that did not have one explicitly specified with AddUser or AddOtherUser. In the absence of a GUI environment, the security level is assumed to be the highest access the component believes it can give the user based on the credentials given at the time of AddUser. This may be subsequently overridden using the <see cref="IPWorksSSNMP.Snmpagent.Config">Config</see> method.</para>
    /// </summary>
    public void AddUser(string user, int authenticationProtocol, string authenticationPassword, int encryptionAlgorithm, string encryptionPassword) {
      // Each public method starts with this block, so on success the ipn80bg.b call runs at most
      // once per instance. rtk may still be null here if RuntimeLicense was never read or set.
      if (!rtk_pass) {
        ipn80bg.b(65, Type.GetType("nsoftware.IPWorksSSNMP.Snmpagent"), rtk);
        rtk_pass = true;
      }
  
      try {
        // Argument codes per the summary: authentication 0 none, 1 MD5, 2 SHA; encryption 0 none,
        // 1 DES, 2 3DES.
        obj.dv((string) user, (int) authenticationProtocol, (string) authenticationPassword, (int) encryptionAlgorithm, (string) encryptionPassword);
      }
      catch(SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpagentException(e);
      }
    }
    /// <summary>
    /// Clears the component's user cache.
    ///  
    /// <para>This method can be used to clear the component's user cache after it is no longer needed.</para>
    /// </summary>
    public void ClearCache() {
      if (!rtk_pass) {
        ipn80bg.b(65, Type.GetType("nsoftware.IPWorksSSNMP.Snmpagent"), rtk);
        rtk_pass = true;
      }
  
      try {
        obj.b8();
      }
      catch(SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpagentException(e);
      }
    }
    /// <summary>
    /// Re-sets on or more configuration keywords.
    ///  
    /// <para>Config can be used to re-set configuration keywords at run-time to facilitate special encoding or decoding situations. Almost all keywords are automatically set to their proper values by the component, and generally do not need to be modified by the user. However, in certain special applications or circumstances, it may be necessary to set or modify keywords at run-time to ensure proper functionality. These exceptional circumstance are explained in each keywords description.</para>
    ///  
    /// <para>To read (query) a keyword, specify the keyword alone in the ConfigurationString parameter. To set the keyword, use a semicolon-delimited keyword list where each keyword-name and value are separated by an equal sign. For example, "keyword1=value1;keyword2=value2".</para>
    /// </summary>
    public string Config(string configurationString) {
      string retVal;
      if (!rtk_pass) {
        ipn80bg.b(65, Type.GetType("nsoftware.IPWorksSSNMP.Snmpagent"), rtk);
        rtk_pass = true;
      }
  
      try {
        // A bare keyword reads its value; "keyword1=value1;keyword2=value2" sets two keywords in
        // one call. The engine's reply is returned either way.
        retVal = obj.a7((string) configurationString);
      }
      catch(SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpagentException(e);
      }
      return retVal;
    }
    /// <summary>
    /// Processes events from the internal message queue.
    ///  
    /// <para>This method is provided for multithreaded applications that cannot otherwise easily handle events on multiple threads. When called, the method will process all messages in the internal message queue. Thus, implementers of multithreaded applications should create a separate thread in which to call DoEvents. For the duration of the call, the application main thread will be free to continue execution.</para>
    ///  
    /// <para>For console (and other non-GUI) applications in which no main loop is present to fetch messages, DoEvents may also be used.</para>
    /// </summary>
    public void DoEvents() {
      if (!rtk_pass) {
        ipn80bg.b(65, Type.GetType("nsoftware.IPWorksSSNMP.Snmpagent"), rtk);
        rtk_pass = true;
      }
  
      try {
        obj.c1();
      }
      catch(SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpagentException(e);
      }
    }
    /// <summary>
    /// Enables the component to calculate password hashing.
    ///  
    /// <para>This method causes the component to fire OnHashPassword events for all users in its local cache that currently contain plain-text passwords. This is done so that passwords are not sent to the agent with privacy requirements (ie. those set with the encryption algorithm, and then using <see cref="IPWorksSSNMP.Snmpagent.SendSecureResponse">SendSecureResponse</see> or <see cref="IPWorksSSNMP.Snmpagent.SendSecureTrap">SendSecureTrap</see>) as a plain text passwords -- one of the requirements of the agent is to hide the original passwords. For example, the AddUser method can be used to add a user with an encryption protocol of DES and a password that does not need to be hashed, whereas AddOtherUser would require a previously generated hash value to operate correctly.</para>
    ///  
    /// <para>Note that this method will only fire password hashing events for passwords that are specified during add. Additionally, it will not fire events for localized keys (which need to be created after setting the local engineid property, which obviously wouldn't occur until after the hashing of the passwords).</para>
    /// </summary>
    public void HashPasswords() {
      if (!rtk_pass) {
        ipn80bg.b(65, Type.GetType("nsoftware.IPWorksSSNMP.Snmpagent"), rtk);
        rtk_pass = true;
      }
  
      try {
        obj.bg();
      }
      catch(SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpagentException(e);
      }
    }
    /// <summary>
    /// Removes an SNMP user from the component.
    ///  
    /// <para>This method removes a user from the component's user cache. For example, this method can be used to take manual control over OnCacheEntry and OnGetUserSecurityLevel events, by removing all users for which cache entries are fired, and then using AddUser with a security level parameter.</para>
    /// </summary>
    public void RemoveUser(string user) {
      if (!rtk_pass) {
        ipn80bg.b(65, Type.GetType("nsoftware.IPWorksSSNMP.Snmpagent"), rtk);
        rtk_pass = true;
      }
  
      try {
        obj.aw((string) user);
      }
      catch(SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpagentException(e);
      }
    }
    /// <summary>
    /// Clears the agent's collection of objects.
    ///  
    /// <para>The agent maintains a collection (Objects) of objects. This method clears this collection.</para>
    /// </summary>
    public void Reset() {
      if (!rtk_pass) {
        ipn80bg.b(65, Type.GetType("nsoftware.IPWorksSSNMP.Snmpagent"), rtk);
        rtk_pass = true;
      }
  
      try {
        obj.b9();
      }
      catch(SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpagentException(e);
      }
    }
    /// <summary>
    /// Uses the values in the Agent.Objects collection to send a response to an SNMP request.
    ///  
    /// <para>Populate the parameter <i>RemoteHost</i>, <i>RemotePort</i>,  <i>RequestId</i>, and <i>Community</i> with the information returned by the originating Get request. You may use the objects collection to provide values to the remote node.</para>
    ///  
    /// <para>Set the parameter <i>ErrorStatus</i> to a GenError or an error below 5 accoring to the rules in OnGetRequest.</para>
    /// </summary>
    public void SendResponse(string remoteHost, int remotePort, int requestId, string community, int errorStatus, int errorIndex) {
      if (!rtk_pass) {
        ipn80bg.b(65, Type.GetType("nsoftware.IPWorksSSNMP.Snmpagent"), rtk);
        rtk_pass = true;
      }
  
      try {
        obj.i((string) remoteHost, (int) remotePort, (int) requestId, (string) community, (int) errorStatus, (int) errorIndex);
      }
      catch(SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpagentException(e);
      }
    }
    /// <summary>
    /// Uses the values in the Agent.Objects collection to send a response to an SNMP request.
    ///  
    /// <para>Use this method only if <i>SNMPVersion</i> is version V3. This method is similar to SendResponse, except that it allows you to specify a user and encryption parameters for added security. The values for <i>User</i>, <i>AuthenticationProtocol</i>, <i>AuthenticationPassword</i>, <i>EncryptionAlgorithm</i>, and <i>EncryptionPassword</i> are used to craft the response, and override any cached user information.</para>
    ///  
    /// <para>Populate the parameters <i>RemoteHost</i>, <i>RemotePort</i>, <i>RequestId</i>, and <i>RemoteEngineID</i> with the information returned by the originating Get request. Set the parameter <i>ErrorStatus</i> to a GenError or an error below 5 accoring to the rules in OnGetRequest.</para>
    ///  
    /// <para>SendSecureResponse cannot be used to send a response to a V1 or V2C requester. For V1 and V2C responses, use the SendResponse method.</para>
    /// </summary>
    public void SendSecureResponse(string remoteHost, int remotePort, int requestId, int errorStatus, int errorIndex, string user, int authenticationProtocol, string authenticationPassword, int encryptionAlgorithm, string encryptionPassword) {
      if (!rtk_pass) {
        ipn80bg.b(65, Type.GetType("nsoftware.IPWorksSSNMP.Snmpagent"), rtk);
        rtk_pass = true;
      }
  
      try {
        obj.w((string) remoteHost, (int) remotePort, (int) requestId, (int) errorStatus, (int) errorIndex, (string) user, (int) authenticationProtocol, (string) authenticationPassword, (int) encryptionAlgorithm, (string) encryptionPassword);
      }
      catch(SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpagentException(e);
      }
    }
    /// <summary>
    /// Sends a TRAP message containing the specified TrapName to the wellknown SNMP port on the machine specified by RemoteHost.
    ///  
    /// <para>Use this method only if <i>SNMPVersion</i> is version V3. This method is similar to SendTrap, except that it allows you to specify a user and encryption parameters for added security. The values for <i>User</i>, <i>AuthenticationProtocol</i>, <i>AuthenticationPassword</i>, <i>EncryptionAlgorithm</i>, and <i>EncryptionPassword</i> should equal those accepted by the remote SNMP Agent.</para>
    ///  
    /// <para>Use this method only if <i>SNMPVersion</i> is version V3. The OID to be included as the inner string of the trap is provided in the parameter <i>TrapOID</i>, and sent to UDP port 162 at the machine specified in the parameter <i>RemoteHost</i>.</para>
    ///  
    /// <para>The OID can be any well formed OID. For example, if the management console is monitoring MIB-II, the OID 1.3.6.1.2.1.11.0.2 indicates that the authentication method has failed. Additional information may also be placed in the Objects collection to be passed along.</para>
    ///  
    /// <para>The agent component may be used to craft a trap without a live user or agent running at the remote host; however, in such a case the response code for the trap may not be trusted, and in some cases the trap cannot be sent and an error is displayed. (For example, testing the OE component without an agent running.)</para>
    ///  
    /// <para>The values specified in the parameters override those specified by the application develop/user in the local cache (if any), and are used to send the trap.</para>
    ///  
    /// <para>SendSecureResponse cannot be used to send a trap to a V1 or V2C requester. For V1 and V2C traps, use the SendTrap method.</para>
    /// </summary>
    public void SendSecureTrap(string remoteHost, string trapOID, string user, int authenticationProtocol, string authenticationPassword, int encryptionAlgorithm, string encryptionPassword) {
      if (!rtk_pass) {
        ipn80bg.b(65, Type.GetType("nsoftware.IPWorksSSNMP.Snmpagent"), rtk);
        rtk_pass = true;
      }
  
      try {
        obj.@do((string) remoteHost, (string) trapOID, (string) user, (int) authenticationProtocol, (string) authenticationPassword, (int) encryptionAlgorithm, (string) encryptionPassword);
      }
      catch(SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpagentException(e);
      }
    }
    /// <summary>
    /// Sends a TRAP message containing the specified TrapName to the wellknown SNMP port on the machine specified by RemoteHost.
    ///  
    /// <para>Use this method only if the SNMPVersion is SNMP_V1, SNMP_V2C, or SNMP_V2S (SNMPv2 party-based).</para>
    ///  
    /// <para>The OID to be included as the inner string of the trap is provided in the parameter <i>TrapOID</i>, and sent to UDP port 162 at the machine specified in the parameter RemoteHost. The OID can be any well formed OID. For example, if the management console is monitoring MIB-II, the OID 1.3.6.1.2.1.11.0.2 indicates that the authentication method has failed.</para>
    ///  
    /// <para>The agent component may be used to craft a trap without a live user or agent running at the remote host; however, in such a case the response code for the trap may not be trusted, and in some cases the trap cannot be sent and an error is displayed. (For example, testing the OE component without an agent running.)</para>
    ///  
    /// <para>The values specified in the parameters override those specified by the application develop/user in the local cache (if any), and are used to send the trap.</para>
    ///  
    /// <para>If <i>SNMPVersion</i> is set to V3, the component will assume that you want to do secure communications (SNMP over UDP) with the remote host. Use SendSecureTrap to generate a secure trap.</para>
    /// </summary>
    public void SendTrap(string remoteHost, string trapOID) {
      if (!rtk_pass) {
        ipn80bg.b(65, Type.GetType("nsoftware.IPWorksSSNMP.Snmpagent"), rtk);
        rtk_pass = true;
      }
  
      try {
        obj.x((string) remoteHost, (string) trapOID);
      }
      catch(SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpagentException(e);
      }
    }
    /// <summary>
    /// Forces Agent to show its user cache.
    ///  
    /// <para>This method will fire cache events through OnCacheEntry for each cache entry, which includes all users and their credentials.</para>
    /// </summary>
    public void ShowCache() {
      if (!rtk_pass) {
        ipn80bg.b(65, Type.GetType("nsoftware.IPWorksSSNMP.Snmpagent"), rtk);
        rtk_pass = true;
      }
  
      try {
        obj.bn();
      }
      catch(SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpagentException(e);
      }
    }
    /// <summary>
    /// Returns the value of an OID (as a string).
    ///  
    /// <para>Enter an OID to find in the OID parameter, and the value of the OID will be returned in the return parameter. If the OID is not found, an error is thrown.</para>
    /// </summary>
    public string Value(string OID) {
      string retVal;
      if (!rtk_pass) {
        ipn80bg.b(65, Type.GetType("nsoftware.IPWorksSSNMP.Snmpagent"), rtk);
        rtk_pass = true;
      }
  
      try {
        // An OID that is not found surfaces as IPWorksSSNMPSnmpagentException, not as a null
        // result.
        retVal = obj.ay((string) OID);
      }
      catch(SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpagentException(e);
      }
      return retVal;
    }
    /// <summary>Represents the method that handles the OnBadPacket event.</summary>
    public delegate void OnBadPacketHandler(object sender, SnmpagentBadPacketEventArgs e);
    /// <summary>Represents the method that handles the OnCacheEntry event.</summary>
    public delegate void OnCacheEntryHandler(object sender, SnmpagentCacheEntryEventArgs e);
    /// <summary>Represents the method that handles the OnDiscoveryRequest event.</summary>
    public delegate void OnDiscoveryRequestHandler(object sender, SnmpagentDiscoveryRequestEventArgs e);
    /// <summary>Provides information about errors encountered by the agent.</summary>
    public delegate void OnErrorHandler(object sender, SnmpagentErrorEventArgs e);
    /// <summary>Represents the method that handles the OnGetBulkRequest event.</summary>
    public delegate void OnGetBulkRequestHandler(object sender, SnmpagentGetBulkRequestEventArgs e);
    /// <summary>Represents the method that handles the OnGetNextRequest event.</summary>
    public delegate void OnGetNextRequestHandler(object sender, SnmpagentGetNextRequestEventArgs e);
    /// <summary>Represents the method that handles the OnGetRequest event.</summary>
    public delegate void OnGetRequestHandler(object sender, SnmpagentGetRequestEventArgs e);
    /// <summary>Represents the method that handles the OnGetUserPassword event.</summary>
    public delegate void OnGetUserPasswordHandler(object sender, SnmpagentGetUserPasswordEventArgs e);
    /// <summary>Represents the method that handles the OnGetUserSecurityLevel event.</summary>
    public delegate void OnGetUserSecurityLevelHandler(object sender, SnmpagentGetUserSecurityLevelEventArgs e);
    /// <summary>Represents the method that handles the OnHashPassword event.</summary>
    public delegate void OnHashPasswordHandler(object sender, SnmpagentHashPasswordEventArgs e);
    /// <summary>Represents the method that handles the OnPacketTrace event.</summary>
    public delegate void OnPacketTraceHandler(object sender, SnmpagentPacketTraceEventArgs e);
    /// <summary>Represents the method that handles the OnReadyToSend event.</summary>
    public delegate void OnReadyToSendHandler(object sender, SnmpagentReadyToSendEventArgs e);
    /// <summary>Represents the method that handles the OnReport event.</summary>
    public delegate void OnReportHandler(object sender, SnmpagentReportEventArgs e);
    /// <summary>Represents the method that handles the OnSetRequest event.</summary>
    public delegate void OnSetRequestHandler(object sender, SnmpagentSetRequestEventArgs e);

    private static readonly object licenseManagerLock = new object();


  }

}
