using System;
using System.Security.Permissions;
using System.ComponentModel;
using System.Resources;
using nsoftware.core;
using j2cs = nsoftware.core.j2cs;
using nsoftware.IPWorksSSNMP;

namespace nsoftware.IPWorksSSNMP {
  /**
   * <summary>The Snmpmgr component allows applications to communicate with SNMP agents using the SNMP protocol.</summary>
   *
   * <remarks>
   * The component can send requests to SNMP agents and receives their responses, reports and traps through events.
   * </remarks>
   */
  [System.Runtime.InteropServices.ComVisible(true)]
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  [System.Runtime.InteropServices.ProgId("IPWorksSSNMP.Snmpmgr")]
  [System.Runtime.InteropServices.Guid("093448AC-B6D3-484E-8F72-1A8326E26A83")]
  public class Snmpmgr : System.ComponentModel.Component, ISnmpManagerEventSink {

    internal SnmpManagerEngine obj;

    // * Event declarations

    /**
     * <summary>  Fires when a bad SNMP packet is received.</summary>
     */
    public delegate void OnBadPacketHandler
    (object sender, SnmpmgrBadPacketEventArgs e);
    public event OnBadPacketHandler OnBadPacket;




    /**
     * <summary>  Fires when a discovery request is received.</summary>
     */
    public delegate void OnDiscoveryRequestHandler
    (object sender, SnmpmgrDiscoveryRequestEventArgs e);
    public event OnDiscoveryRequestHandler OnDiscoveryRequest;




    /**
     * <summary>  Fires when a discovery response is received.</summary>
     */
    public delegate void OnDiscoveryResponseHandler
    (object sender, SnmpmgrDiscoveryResponseEventArgs e);
    public event OnDiscoveryResponseHandler OnDiscoveryResponse;




    /**
     * <summary>  Fires when an exception occurs in a background thread of the component.</summary>
     */
    public delegate void OnErrorHandler
    (object sender, SnmpmgrErrorEventArgs e);
    public event OnErrorHandler OnError;




    /**
     * <summary>  Fires when a password is hashed.</summary>
     */
    public delegate void OnHashPasswordHandler
    (object sender, SnmpmgrHashPasswordEventArgs e);
    public event OnHashPasswordHandler OnHashPassword;




    /**
     * <summary>  Fires when an inform request is received in a background thread of the component.</summary>
     */
    public delegate void OnInformRequestHandler
    (object sender, SnmpmgrInformRequestEventArgs e);
    public event OnInformRequestHandler OnInformRequest;




    /**
     * <summary>  Shows the contents of SNMP packets.</summary>
     */
    public delegate void OnPacketTraceHandler
    (object sender, SnmpmgrPacketTraceEventArgs e);
    public event OnPacketTraceHandler OnPacketTrace;




    /**
     * <summary>  This event signals that the component is ready to send data.</summary>
     */
    public delegate void OnReadyToSendHandler
    (object sender, SnmpmgrReadyToSendEventArgs e);
    public event OnReadyToSendHandler OnReadyToSend;




    /**
     * <summary>  Fires when a report is received in a background thread of the component.</summary>
     */
    public delegate void OnReportHandler
    (object sender, SnmpmgrReportEventArgs e);
    public event OnReportHandler OnReport;




    /**
     * <summary>  Fires when a response is received in a background thread of the component.</summary>
     */
    public delegate void OnResponseHandler
    (object sender, SnmpmgrResponseEventArgs e);
    public event OnResponseHandler OnResponse;




    /**
     * <summary>  Fires when a trap is received in a background thread of the component.</summary>
     */
    public delegate void OnTrapHandler
    (object sender, SnmpmgrTrapEventArgs e);
    public event OnTrapHandler OnTrap;



    /* ///////////////  Sender ///////////////// */
    private System.Windows.Forms.Control invoker;
    /// <summary>
    /// When set, events raised from another thread run on this control's thread, and the raising
    /// thread waits until they finish. When null, events stay on the raising thread.
    /// </summary>
    public System.Windows.Forms.Control InvokeThrough {
      get {
        return invoker;
      }
      set {
        invoker = value;
      }
    }



    /* ///////////////  SyncRoot ///////////////// */
    public object SyncRoot {
      // Both accessors go straight to the engine; nothing in this class locks on the object.
      get {
        return obj.de();
      }
      set {
        obj.dl(value);
      }
    }

    #region ISnmpManagerEventSink Members

    void ISnmpManagerEventSink.OnEvent(byte[] packet, string sourceAddress, int sourcePort, int errorCode, string errorDescription, bool[] report) {
      SnmpmgrBadPacketEventArgs e = new SnmpmgrBadPacketEventArgs();
      e._PacketB = packet;
      e._SourceAddress = sourceAddress;
      e._SourcePort = sourcePort;
      e._ErrorCode = errorCode;
      e._ErrorDescription = errorDescription;
      // Report is seeded from report[0], so a handler that leaves it alone passes the engine's own
      // value straight back.
      e._Report = report[0];
      if ((OnBadPacket != null))
      {
        try {
          // With no InvokeThrough control, or when already on that control's thread, handlers run
          // directly on the thread raising the event.
          if ((((invoker != null) && invoker.InvokeRequired))) {
            // EventBracket.d and EventBracket.c are paired around the marshalled call. c sits in
            // finally so it still runs when BeginInvoke or EndInvoke throws.
            j2cs.EventBracket.d(this);
            try
            {
            System.Windows.Forms.Control __dINVK = invoker;
            OnBadPacketHandler __dINV = new OnBadPacketHandler(OnBadPacket);
            System.IAsyncResult ar = __dINVK.BeginInvoke(__dINV, new object[2]{
this, e});
            // The background thread stays in this loop until the control's thread has run the
            // handler. Without the wait, the write-back of report[0] below would read e before the
            // handler had a chance to change it.
            while (!ar.IsCompleted)
            {
              SnmpThreads.e(this, 10);
            }
            __dINVK.EndInvoke(ar);
            }
            finally
            {
            j2cs.EventBracket.c(this);
            }

          }else {
            OnBadPacket(this, e);
          }

      }catch (Exception ex) {
          // A throwing handler is not passed on as is. It is wrapped with code -1 and the message
          // gets an "External application error: " prefix, so "bad cast" becomes "External
          // application error: bad cast".
          SnmpEngineException eex = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if ((OnError != null)) {
            SnmpmgrErrorEventArgs err = new SnmpmgrErrorEventArgs();
            err._ErrorCode = eex.b();
            err._Description = eex.a();
            // OnError is raised here on the current thread, not marshalled through InvokeThrough.
            // An exception thrown from it leaves this catch block before obj.dp is reached.
            OnError(this, err);
          }

          // Handed to obj.dp whether or not an OnError handler is attached.
          obj.dp(eex);
        }
      }
      // The single-element array is how the handler's choice gets back to the engine. The value is
      // copied back after dispatch in every case: with no handler attached (the incoming value
      // returns unchanged) and after a handler threw.
      report[0] = e._Report;
    }


    void ISnmpManagerEventSink.OnEvent(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string sourceAddress, int sourcePort, bool[] respond) {
      SnmpmgrDiscoveryRequestEventArgs e = new SnmpmgrDiscoveryRequestEventArgs();
      e._EngineIdB = engineId;
      e._EngineBoots = engineBoots;
      e._EngineTime = engineTime;
      e._User = user;
      e._SecurityLevel = securityLevel;
      e._SourceAddress = sourceAddress;
      e._SourcePort = sourcePort;
      // Respond is seeded from respond[0], and whatever a handler leaves in it is written back
      // after dispatch, even when no handler is attached.
      e._Respond = respond[0];
      if ((OnDiscoveryRequest != null))
      {
        try {
          if ((((invoker != null) && invoker.InvokeRequired))) {
            j2cs.EventBracket.d(this);
            try
            {
            System.Windows.Forms.Control __dINVK = invoker;
            OnDiscoveryRequestHandler __dINV = new OnDiscoveryRequestHandler(OnDiscoveryRequest);
            System.IAsyncResult ar = __dINVK.BeginInvoke(__dINV, new object[2]{
this, e});
            while (!ar.IsCompleted)
            {
              SnmpThreads.e(this, 10);
            }
            __dINVK.EndInvoke(ar);
            }
            finally
            {
            j2cs.EventBracket.c(this);
            }

          }else {
            OnDiscoveryRequest(this, e);
          }

      }catch (Exception ex) {
          SnmpEngineException eex = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if ((OnError != null)) {
            SnmpmgrErrorEventArgs err = new SnmpmgrErrorEventArgs();
            err._ErrorCode = eex.b();
            err._Description = eex.a();
            OnError(this, err);
          }

          obj.dp(eex);
        }
      }
      respond[0] = e._Respond;
    }


    /// <summary>
    /// Unlike the discovery request overload, nothing is written back to the engine from this
    /// event.
    /// </summary>
    void ISnmpManagerEventSink.OnEvent(byte[] engineId, int engineBoots, int engineTime, string user, int securityLevel, string sourceAddress, int sourcePort) {
      SnmpmgrDiscoveryResponseEventArgs e = new SnmpmgrDiscoveryResponseEventArgs();
      e._EngineIdB = engineId;
      e._EngineBoots = engineBoots;
      e._EngineTime = engineTime;
      e._User = user;
      e._SecurityLevel = securityLevel;
      e._SourceAddress = sourceAddress;
      e._SourcePort = sourcePort;
      if ((OnDiscoveryResponse != null))
      {
        try {
          if ((((invoker != null) && invoker.InvokeRequired))) {
            j2cs.EventBracket.d(this);
            try
            {
            System.IAsyncResult ar = invoker.BeginInvoke(OnDiscoveryResponse, new object[2]{
this, e});
            while (!ar.IsCompleted)
            {
              SnmpThreads.e(this, 10);
            }
            invoker.EndInvoke(ar);
            }
            finally
            {
            j2cs.EventBracket.c(this);
            }

          }else {
            OnDiscoveryResponse(this, e);
          }

      }catch (Exception ex) {
          SnmpEngineException eex = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if ((OnError != null)) {
            SnmpmgrErrorEventArgs err = new SnmpmgrErrorEventArgs();
            err._ErrorCode = eex.b();
            err._Description = eex.a();
            OnError(this, err);
          }

          obj.dp(eex);
        }
      }
    }


    /// <summary>
    /// This is the only overload whose catch block does not raise OnError, so a failing error
    /// handler is never re-entered with its own failure. Its exception goes only to obj.dp.
    /// </summary>
    void ISnmpManagerEventSink.OnEvent(int errorCode, string description) {
      SnmpmgrErrorEventArgs e = new SnmpmgrErrorEventArgs();
      e._ErrorCode = errorCode;
      e._Description = description;
      if ((OnError != null))
      {
        try {
          if ((((invoker != null) && invoker.InvokeRequired))) {
            j2cs.EventBracket.d(this);
            try
            {
            System.IAsyncResult ar = invoker.BeginInvoke(OnError, new object[2]{
this, e});
            while (!ar.IsCompleted)
            {
              SnmpThreads.e(this, 10);
            }
            invoker.EndInvoke(ar);
            }
            finally
            {
            j2cs.EventBracket.c(this);
            }

          }else {
            OnError(this, e);
          }

      }catch (Exception ex) {
          SnmpEngineException eex = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          obj.dp(eex);
        }
      }
    }


    void ISnmpManagerEventSink.OnEvent(string password, int authAlgorithm, string[] hash) {
      SnmpmgrHashPasswordEventArgs e = new SnmpmgrHashPasswordEventArgs();
      e._Password = password;
      e._AuthAlgorithm = authAlgorithm;
      // Hash is seeded from hash[0], and whatever value a handler leaves in it replaces hash[0]
      // afterwards. With no handler, the incoming value stays.
      e._Hash = hash[0];
      if ((OnHashPassword != null))
      {
        try {
          if ((((invoker != null) && invoker.InvokeRequired))) {
            j2cs.EventBracket.d(this);
            try
            {
            System.IAsyncResult ar = invoker.BeginInvoke(OnHashPassword, new object[2]{
this, e});
            while (!ar.IsCompleted)
            {
              SnmpThreads.e(this, 10);
            }
            invoker.EndInvoke(ar);
            }
            finally
            {
            j2cs.EventBracket.c(this);
            }

          }else {
            OnHashPassword(this, e);
          }

      }catch (Exception ex) {
          SnmpEngineException eex = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if ((OnError != null)) {
            SnmpmgrErrorEventArgs err = new SnmpmgrErrorEventArgs();
            err._ErrorCode = eex.b();
            err._Description = eex.a();
            OnError(this, err);
          }

          obj.dp(eex);
        }
      }
      hash[0] = e._Hash;
    }


    void ISnmpManagerEventSink.OnEvent(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int[] errorIndex, int[] errorStatus, string errorDescription, bool[] respond) {
      SnmpmgrInformRequestEventArgs e = new SnmpmgrInformRequestEventArgs();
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
      // ErrorIndex, ErrorStatus and Respond start from the engine's values so a handler only has
      // to change the ones it cares about.
      e._Respond = respond[0];
      if ((OnInformRequest != null))
      {
        try {
          if ((((invoker != null) && invoker.InvokeRequired))) {
            j2cs.EventBracket.d(this);
            try
            {
            System.Windows.Forms.Control __dINVK = invoker;
            OnInformRequestHandler __dINV = new OnInformRequestHandler(OnInformRequest);
            System.IAsyncResult ar = __dINVK.BeginInvoke(__dINV, new object[2]{
this, e});
            while (!ar.IsCompleted)
            {
              SnmpThreads.e(this, 10);
            }
            __dINVK.EndInvoke(ar);
            }
            finally
            {
            j2cs.EventBracket.c(this);
            }

          }else {
            OnInformRequest(this, e);
          }

      }catch (Exception ex) {
          SnmpEngineException eex = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if ((OnError != null)) {
            SnmpmgrErrorEventArgs err = new SnmpmgrErrorEventArgs();
            err._ErrorCode = eex.b();
            err._Description = eex.a();
            OnError(this, err);
          }

          obj.dp(eex);
        }
      }
      // All three values are written back even when no OnInformRequest handler is attached, in
      // which case each one keeps its incoming value.
      errorIndex[0] = e._ErrorIndex;
      errorStatus[0] = e._ErrorStatus;
      respond[0] = e._Respond;
    }


    /// <summary>
    /// A failing trace handler is reported through OnError and obj.dp in the same way as any other
    /// event handler.
    /// </summary>
    void ISnmpManagerEventSink.OnEvent(byte[] packet, int direction, string packetAddress, int packetPort) {
      SnmpmgrPacketTraceEventArgs e = new SnmpmgrPacketTraceEventArgs();
      e._PacketB = packet;
      e._Direction = direction;
      e._PacketAddress = packetAddress;
      e._PacketPort = packetPort;
      if ((OnPacketTrace != null))
      {
        try {
          if ((((invoker != null) && invoker.InvokeRequired))) {
            j2cs.EventBracket.d(this);
            try
            {
            System.IAsyncResult ar = invoker.BeginInvoke(OnPacketTrace, new object[2]{
this, e});
            while (!ar.IsCompleted)
            {
              SnmpThreads.e(this, 10);
            }
            invoker.EndInvoke(ar);
            }
            finally
            {
            j2cs.EventBracket.c(this);
            }

          }else {
            OnPacketTrace(this, e);
          }

      }catch (Exception ex) {
          SnmpEngineException eex = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if ((OnError != null)) {
            SnmpmgrErrorEventArgs err = new SnmpmgrErrorEventArgs();
            err._ErrorCode = eex.b();
            err._Description = eex.a();
            OnError(this, err);
          }

          obj.dp(eex);
        }
      }
    }


    private void FireReadyToSend() {
      SnmpmgrReadyToSendEventArgs e = new SnmpmgrReadyToSendEventArgs();
      if ((OnReadyToSend != null))
      {
        try {
          if ((((invoker != null) && invoker.InvokeRequired))) {
            j2cs.EventBracket.d(this);
            try
            {
            System.IAsyncResult ar = invoker.BeginInvoke(OnReadyToSend, new object[2]{
this, e});
            while (!ar.IsCompleted)
            {
              SnmpThreads.e(this, 10);
            }
            invoker.EndInvoke(ar);
            }
            finally
            {
            j2cs.EventBracket.c(this);
            }

          }else {
            OnReadyToSend(this, e);
          }

      }catch (Exception ex) {
          SnmpEngineException eex = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if ((OnError != null)) {
            SnmpmgrErrorEventArgs err = new SnmpmgrErrorEventArgs();
            err._ErrorCode = eex.b();
            err._Description = eex.a();
            OnError(this, err);
          }

          obj.dp(eex);
        }
      }
    }


    private void FireReport(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int errorIndex, int errorStatus, string errorDescription) {
      SnmpmgrReportEventArgs e = new SnmpmgrReportEventArgs();
      e._RequestId = requestId;
      e._SNMPVersion = SNMPVersion;
      e._Community = community;
      e._User = user;
      e._SecurityLevel = securityLevel;
      e._SourceAddress = sourceAddress;
      e._SourcePort = sourcePort;
      e._ErrorIndex = errorIndex;
      e._ErrorStatus = errorStatus;
      e._ErrorDescription = errorDescription;
      if ((OnReport != null))
      {
        try {
          if ((((invoker != null) && invoker.InvokeRequired))) {
            j2cs.EventBracket.d(this);
            try
            {
            System.IAsyncResult ar = invoker.BeginInvoke(OnReport, new object[2]{
this, e});
            while (!ar.IsCompleted)
            {
              SnmpThreads.e(this, 10);
            }
            invoker.EndInvoke(ar);
            }
            finally
            {
            j2cs.EventBracket.c(this);
            }

          }else {
            OnReport(this, e);
          }

      }catch (Exception ex) {
          SnmpEngineException eex = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if ((OnError != null)) {
            SnmpmgrErrorEventArgs err = new SnmpmgrErrorEventArgs();
            err._ErrorCode = eex.b();
            err._Description = eex.a();
            OnError(this, err);
          }

          obj.dp(eex);
        }
      }
    }


    void ISnmpManagerEventSink.OnEvent(int requestId, int SNMPVersion, string community, string user, int securityLevel, string sourceAddress, int sourcePort, int errorIndex, int errorStatus, string errorDescription) {
      SnmpmgrResponseEventArgs e = new SnmpmgrResponseEventArgs();
      e._RequestId = requestId;
      e._SNMPVersion = SNMPVersion;
      e._Community = community;
      e._User = user;
      e._SecurityLevel = securityLevel;
      e._SourceAddress = sourceAddress;
      e._SourcePort = sourcePort;
      e._ErrorIndex = errorIndex;
      e._ErrorStatus = errorStatus;
      e._ErrorDescription = errorDescription;
      if ((OnResponse != null))
      {
        try {
          if ((((invoker != null) && invoker.InvokeRequired))) {
            j2cs.EventBracket.d(this);
            try
            {
            System.IAsyncResult ar = invoker.BeginInvoke(OnResponse, new object[2]{
this, e});
            while (!ar.IsCompleted)
            {
              SnmpThreads.e(this, 10);
            }
            invoker.EndInvoke(ar);
            }
            finally
            {
            j2cs.EventBracket.c(this);
            }

          }else {
            OnResponse(this, e);
          }

      }catch (Exception ex) {
          SnmpEngineException eex = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if ((OnError != null)) {
            SnmpmgrErrorEventArgs err = new SnmpmgrErrorEventArgs();
            err._ErrorCode = eex.b();
            err._Description = eex.a();
            OnError(this, err);
          }

          obj.dp(eex);
        }
      }
    }


    void ISnmpManagerEventSink.OnEvent(int requestId, int SNMPVersion, string community, string user, int securityLevel, string trapOID, int timeStamp, string sourceAddress, int sourcePort) {
      SnmpmgrTrapEventArgs e = new SnmpmgrTrapEventArgs();
      e._RequestId = requestId;
      e._SNMPVersion = SNMPVersion;
      e._Community = community;
      e._User = user;
      e._SecurityLevel = securityLevel;
      e._TrapOID = trapOID;
      e._TimeStamp = timeStamp;
      e._SourceAddress = sourceAddress;
      e._SourcePort = sourcePort;
      if ((OnTrap != null))
      {
        try {
          if ((((invoker != null) && invoker.InvokeRequired))) {
            j2cs.EventBracket.d(this);
            try
            {
            System.IAsyncResult ar = invoker.BeginInvoke(OnTrap, new object[2]{
this, e});
            while (!ar.IsCompleted)
            {
              SnmpThreads.e(this, 10);
            }
            invoker.EndInvoke(ar);
            }
            finally
            {
            j2cs.EventBracket.c(this);
            }

          }else {
            OnTrap(this, e);
          }

      }catch (Exception ex) {
          SnmpEngineException eex = new SnmpEngineException(ex, -1, "External application error: " + ex.Message);
          if ((OnError != null)) {
            SnmpmgrErrorEventArgs err = new SnmpmgrErrorEventArgs();
            err._ErrorCode = eex.b();
            err._Description = eex.a();
            OnError(this, err);
          }

          obj.dp(eex);
        }
      }
    }


    #endregion

    // * Construction/Destruction

    #pragma warning disable 1591
    private bool rtk_pass = false;
    #pragma warning restore 1591

    public Snmpmgr() : this(null) {
    }

    /// <summary>
    /// Added to the container first, so a designer-hosted instance is disposed together with its
    /// container.
    /// </summary>
    public Snmpmgr(System.ComponentModel.IContainer container) {
      
      if ((container != null))
        container.Add(this);
      try {
        obj = new SnmpManagerEngine(this, this);
        // These defaults go through the same engine calls that the property setters use. Community
        // starts as "public", LocalPort as 0, RemotePort as 161, RemoteEngineBoots and
        // RemoteEngineTime as 0, Timeout as 60, StoreWalkObjects as true, WalkLimit as 0, and
        // SNMPVersion from the value 2. If any call throws SnmpEngineException, the remaining ones
        // are skipped and the constructor still returns.
        obj.t("");
        obj.a0("public");
        obj.u("");
        obj.s(new byte[0]);
        obj.aq(0);
        obj.ac(0);
        obj.r(new byte[0]);
        obj.ad(0);
        obj.h("");
        obj.ae(161);
        obj.ag(2);
        obj.b(true);
        obj.ar(60);
        obj.a2("");
        obj.ab(0);
        
      }catch (SnmpEngineException e){
      }
      // When ipn80ap.a9() returns true, the per-call ipn80bg.b check in the public methods is
      // skipped for the whole life of this instance.
      if ((ipn80ap.a9())) {
        rtk_pass = true;
      }

    }

    private void MyDispose() {
      obj.Dispose();
    }

    private static readonly object licenseManagerLock = new object();
    private static object GetHttpContextBase() {
      object hccType = null;
      return hccType;
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We want to fail silently here")]
    private static object GetHttpContext() {
      try
      {
        return GetHttpContextBase();
      }
      catch(Exception)
      {
        return null;
      }
    }

    private string rtk;
    /**
     * <summary>The runtime license.</summary>
     *
     * <remarks>
     * This property governs access to the component at runtime. <p> Licensed users may set this property in the   <b> software </b>   that uses this component to enable their license.
     * </remarks>
     */
    public string RuntimeLicense {
      get {
        // A cached non-empty value is returned as is; the lookup below runs only while rtk is null
        // or empty.
        if ((rtk != null) && rtk.Length > 0) return rtk;
        try {
          int t1 = 0;
          // Any exception from the lookup is swallowed, and the getter then returns "" rather than
          // null. t1 is not used afterwards.
          rtk = ipn80bg.v(64, typeof(Snmpmgr), ref t1);
        }
        catch (Exception ) {}
        return rtk != null ? rtk : "";
      }
      set {
        // Null and empty values are ignored rather than clearing the license. "-" is the only way
        // to clear it, and the next get then looks the value up again.
        if ((value != null) && value.Length > 0) rtk = value;
        if ((value == "-")) rtk = null;
      }
    }

    protected override void Dispose(bool disposing) {
      try {
        // base.Dispose still runs when disposing the engine throws. The engine is disposed
        // whatever the disposing flag says.
        MyDispose();
      }
      finally {
        base.Dispose(disposing);
      }
    }

    public string About {
      get { return "IP*Works! S/SNMP V8 [Build 3477]"; }
      // Assignments are accepted and ignored, so the text never changes.
      set { ; }
    }

    public SNMPObjectList Objects {
      // Each read constructs a new SNMPObjectList, so two reads never return the same instance.
      get {  return new SNMPObjectList(obj.by(), false); }
    }
    /**
     * <summary> Whether the component is ready to accept data. </summary>
     *
     * <remarks>
     * AcceptData can also be reset by the Interrupt method.
     * </remarks>
     */
    public bool AcceptData {
      get { 
        return obj.cc();
      }
      set {
        try {
          // Engine failures reach callers only as IPWorksSSNMPSnmpmgrException wrapping the
          // original; every setter and method in this class follows the same rule.
          obj.e(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /**
     * <summary> Whether the component is active. </summary>
     */
    public bool Active {
      get { 
        return obj.co();
      }
      set {
        try {
          obj.a(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /**
     * <summary>Password to use for authentication.</summary>
     *
     * <remarks>
     * This property holds a password which, when authenticated successfully, authorizes a user to be part of a particular view, and to issue certain requests.
     * </remarks>
     */
    public string AuthenticationPassword {
      get { return obj.b4(); }
      set {
        try {
          obj.t(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }

    /**
     * <summary>Authentication protocol to use when performing authentication.</summary>
     *
     * <remarks>
     * This property can be set to indicate which authentication protocol to use when performing authentication.
     * </remarks>
     */
    public SnmpmgrAuthenticationProtocols AuthenticationProtocol {
      get { return (SnmpmgrAuthenticationProtocols) obj.bq(); }
      set {
        try {
          obj.ai((int)value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /// <summary>
    /// Designer serialization convention: the property is written to generated code only when it
    /// differs from authpHMACMD596.
    /// </summary>
    private bool ShouldSerializeAuthenticationProtocol() {
      return AuthenticationProtocol != SnmpmgrAuthenticationProtocols.authpHMACMD596;
    }
    /**
     * <summary>A shared password used by SNMP agents to authenticate data.</summary>
     *
     * <remarks>
     * This property contains a password used to authenticate data. It is often shared between SNMP agents. It is occasionally a requirement that this password be different under varying circumstances. For this reason this property exists apart from AuthenticationPassword.
     * </remarks>
     */
    public string Community {
      get { return obj.bl(); }
      set {
        try {
          obj.a0(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }

    /**
     * <summary>Encryption algorithm to use when encrypting PDUs.</summary>
     *
     * <remarks>
     * This property can be set to indicate which algorithm to use when encrypting data sent.
     * </remarks>
     */
    public SnmpmgrEncryptionAlgorithms EncryptionAlgorithm {
      get { return (SnmpmgrEncryptionAlgorithms) obj.bj(); }
      set {
        try {
          obj.ah((int)value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /// <summary>
    /// The property is written to generated designer code only when it differs from encraDES.
    /// </summary>
    private bool ShouldSerializeEncryptionAlgorithm() {
      return EncryptionAlgorithm != SnmpmgrEncryptionAlgorithms.encraDES;
    }
    /**
     * <summary>Password used when encrypting PDUs.</summary>
     */
    public string EncryptionPassword {
      get { return obj.be(); }
      set {
        try {
          obj.u(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /**
     * <summary>Human-readable description of the error received by the SNMP manager in some cases.</summary>
     *
     * <remarks>
     * This property holds a human-readable description of the error received.
     *
     * After a response is received by the SNMP manager agent, this property may be examined to see if an error resulted.
     * </remarks>
     */
    public string ErrorDescription {
      get { return obj.b3(); }
    }

    /**
     * <summary>Error index received by the SNMP manager in some cases.</summary>
     *
     * <remarks>
     * After a response is received by the SNMP manager agent, this property may be examined to see if an error resulted. If an error did occur, this property can be examined to see which variable in the list was the source of the problem.
     * </remarks>
     */
    public int ErrorIndex {
      get { return obj.bs(); }
    }

    /**
     * <summary>Error status received by the SNMP manager in some cases.</summary>
     *
     * <remarks>
     * After a response is received by the SNMP manager agent, this property may be examined to see if an error resulted. The ErrorStatus property can be examined to determine what the error was.
     * </remarks>
     */
    public int ErrorStatus {
      get { return obj.bm(); }
    }

    /**
     * <summary>Snmp EngineId self-identified by this SNMP manager (localID).</summary>
     */
    public byte[] LocalEngineIdB {
      get { return obj.b5(); }
      set {
        try {
          // Cloned so that later changes to the caller's array do not reach the engine. A null
          // value is passed on as null.
          obj.s(value != null ? (byte[])value.Clone() : null);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /// <summary>Snmp EngineId self-identified by this SNMP manager (localID).</summary>
    public string LocalEngineId {
      // Hex text form of the same engine value as LocalEngineIdB. Setting this, LocalEngineIdB or
      // SetLocalEngineId replaces the value seen by all three.
      get { return j2cs.HexCodec.b(obj.b5()); }
      set {
        try {
          obj.s(j2cs.HexCodec.a(value));
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /// <summary>Snmp EngineId self-identified by this SNMP manager (localID).</summary>
    public void SetLocalEngineId(byte[] value, int offset, int length) {
    try {
        obj.s(SnmpBytes.ah(value, offset, length));
      }catch (SnmpEngineException e){
        throw new IPWorksSSNMPSnmpmgrException(e);
      }
    }

    /**
     * <summary>Local host name.</summary>
     *
     * <remarks>
     * On multi-homed systems the component can be forced to bind to a specific IP interface by setting LocalHost to one of the system's IP addresses.
     * </remarks>
     */
    public string LocalHost {
      get { 
        return obj.cd();
      }
      set {
        try {
          obj.a4(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /**
     * <summary>Port to bind to on the SNMP manager.</summary>
     *
     * <remarks>
     * This property should indicate the port to which the component should bind locally.
     * </remarks>
     */
    public int LocalPort {
      get { 
        return obj.cs();
      }
      set {
        try {
          obj.aq(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /**
     * <summary>Number of times the authoritative engine's boots counter has been set.</summary>
     */
    public int RemoteEngineBoots {
      get { return obj.a9(); }
      set {
        try {
          obj.ac(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /**
     * <summary>Snmp EngineId used for Snmp v3 communication.</summary>
     *
     * <remarks>
     * This property contains the remote EngineId. It is used if the protocol is set to Snmp v3.
     * </remarks>
     */
    public byte[] RemoteEngineIdB {
      get { return obj.bx(); }
      set {
        try {
          // Cloned so that later changes to the caller's array do not reach the engine. A null
          // value is passed on as null.
          obj.r(value != null ? (byte[])value.Clone() : null);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /// <summary>Snmp EngineId used for Snmp v3 communication.</summary>
    public string RemoteEngineId {
      // Hex text form of the same engine value as RemoteEngineIdB. Setting this, RemoteEngineIdB
      // or SetRemoteEngineId replaces the value seen by all three.
      get { return j2cs.HexCodec.b(obj.bx()); }
      set {
        try {
          obj.r(j2cs.HexCodec.a(value));
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /// <summary>Snmp EngineId used for Snmp v3 communication.</summary>
    public void SetRemoteEngineId(byte[] value, int offset, int length) {
    try {
        obj.r(SnmpBytes.ah(value, offset, length));
      }catch (SnmpEngineException e){
        throw new IPWorksSSNMPSnmpmgrException(e);
      }
    }
    /**
     * <summary>Number of seconds since the authoritative engine's boots counter was last incremented.</summary>
     */
    public int RemoteEngineTime {
      get { return obj.bc(); }
      set {
        try {
          obj.ad(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /**
     * <summary>Host name of the target agent.</summary>
     *
     * <remarks>
     * This property contains the host name or IP address of the target agent to which requests are to be sent.
     * </remarks>
     */
    public string RemoteHost {
      get { return obj.cv(); }
      set {
        try {
          obj.h(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /**
     * <summary>Port to send packets to on the target SNMP agent device.</summary>
     *
     * <remarks>
     * This property contains the port to which requests are to be sent to the agent device.
     * </remarks>
     */
    public int RemotePort {
      get { return obj.cr(); }
      set {
        try {
          obj.ae(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /**
     * <summary>Identifier of requests and responses.</summary>
     *
     * <remarks>
     * It is used to pair responses to their requests.
     * </remarks>
     */
    public int RequestId {
      get { return obj.bv(); }
      set {
        try {
          obj.n(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /**
     * <summary>Type of SNMP packet specification being used.</summary>
     *
     * <remarks>
     * This property contains the version of the SNMP framework that is being used to send SNMP requests. Snmp v1, Snmp v2c, and Snmp v3 are the possible protocols.
     * </remarks>
     */
    public SnmpmgrSNMPVersions SNMPVersion {
      get { return (SnmpmgrSNMPVersions) obj.bd(); }
      set {
        try {
          // The constructor passes 2 through the same engine call.
          obj.ag((int)value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /// <summary>
    /// The property is written to generated designer code only when it differs from snmpverV2c.
    /// </summary>
    private bool ShouldSerializeSNMPVersion() {
      return SNMPVersion != SnmpmgrSNMPVersions.snmpverV2c;
    }
    /**
     * <summary>Whether to store walk objects as the component receives them.</summary>
     *
     * <remarks>
     * This property describes whether objects should be stored as they are received. If so, they are available by accessing the Objects property.
     * </remarks>
     */
    public bool StoreWalkObjects {
      get { return obj.ba(); }
      set {
        try {
          // Starts as true from the constructor, so walk results are stored in Objects unless this
          // is turned off.
          obj.b(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /**
     * <summary>A timeout for the component.</summary>
     *
     * <remarks>
     * If the Timeout property is set to a non-zero value, the component will wait for up to the Timeout period for certain methods to complete, otherwise it will throw an exception.
     *
     * If Timeout is set to 0, the component will not timeout.
     * </remarks>
     */
    public int Timeout {
      get { 
        return obj.c5();
      }
      set {
        try {
          // Starts at 60 from the constructor. As the remarks state, 0 removes the limit.
          obj.ar(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /**
     * <summary>The name of the SNMP user.</summary>
     *
     * <remarks>
     * The user sending the message (e.g. "SnmpAdmin").
     * </remarks>
     */
    public string User {
      get { return obj.b6(); }
      set {
        try {
          obj.a2(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }
    /**
     * <summary>Maximum number of objects to retrieve.</summary>
     *
     * <remarks>
     * In order to prevent Walk from continuing indefinitely, the WalkLimit property may be set.
     * </remarks>
     */
    public int WalkLimit {
      get { return obj.bb(); }
      set {
        try {
          // Starts at 0 from the constructor.
          obj.ab(value);
        }catch (SnmpEngineException e){
          throw new IPWorksSSNMPSnmpmgrException(e);
        }
      }
    }

    /**
     * <summary>Sets or retrieves configuration settings.</summary>
     *
     * <remarks>
     * Configuration strings are formatted as
     *
     *    PROPERTY[ IDX]=VALUE
     *
     * where PROPERTY is the name of the configuration setting, IDX is an optional numeric value to specify an item in a collection (omitted for single values), and VALUE is the value that will be set.
     * </remarks>
     *
     *@param configurationString The configuration string to set, or the configuration string whose value to retrieve.
     */
    public string Config(string configurationString) {
      string retVal;
      // Runs ipn80bg.b at most once per instance, passing the rtk field as it stands at the first
      // method call. That field is null unless RuntimeLicense has been set or read, and later
      // changes to it are never passed on. If the call throws, the flag stays false and the next
      // method retries. Property accessors never run this check.
      if (!rtk_pass) {
        ipn80bg.b(64, typeof(Snmpmgr), rtk);
        rtk_pass = true;
      }
      try {
        retVal = obj.a7(configurationString);
      }catch (SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpmgrException(e);
      }
      return retVal;
    }

    /**
     * <summary>Discovers the SNMP agent EngineId.</summary>
     *
     * <remarks>
     * In order to perform Snmp v3 communication, the EngineId of the target agent is required. You can use the Discover method to obtain this Id from the target agent (by setting the RemoteHost and RemotePort properties), then use the returned Id (via the RemoteEngineId property) for sending requests.
     * </remarks>
     */
    public void Discover() {
      if (!rtk_pass) {
        ipn80bg.b(64, typeof(Snmpmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.b7();
      }catch (SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpmgrException(e);
      }
    }

    /**
     * <summary>Processes pending data and events of the component.</summary>
     */
    public void DoEvents() {
      if (!rtk_pass) {
        ipn80bg.b(64, typeof(Snmpmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.c1();
      }catch (SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpmgrException(e);
      }
    }

    /**
     * <summary>Computes the password hashes.</summary>
     *
     * <remarks>
     * The OnHashPassword event fires for the hashed passwords.
     * </remarks>
     */
    public void HashPasswords() {
      if (!rtk_pass) {
        ipn80bg.b(64, typeof(Snmpmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.bg();
      }catch (SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpmgrException(e);
      }
    }

    /**
     * <summary>Stops the component from reading new data.</summary>
     *
     * <remarks>
     * If called, Interrupt will set the AcceptData property to False and prevent the component from asynchronously reading new data from the connection.
     * </remarks>
     */
    public void Interrupt() {
      if (!rtk_pass) {
        ipn80bg.b(64, typeof(Snmpmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.br();
      }catch (SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpmgrException(e);
      }
    }

    /**
     * <summary>Resets the component to its initial state.</summary>
     */
    public void Reset() {
      if (!rtk_pass) {
        ipn80bg.b(64, typeof(Snmpmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.b9();
      }catch (SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpmgrException(e);
      }
    }

    /**
     * <summary>Used to send a get bulk request for a table.</summary>
     *
     * <remarks>
     * This method is used to implement the GetBulk request defined in SnmpV2. The response fires OnResponse.
     * </remarks>
     *
     *@param nonRepeaters The number of objects that are not repeated.
     *@param maxRepetitions The maximum number of repetitions for the remaining objects.
     */
    public void SendGetBulkRequest(int nonRepeaters, int maxRepetitions) {
      if (!rtk_pass) {
        ipn80bg.b(64, typeof(Snmpmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.j(nonRepeaters, maxRepetitions);
      }catch (SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpmgrException(e);
      }
    }

    /**
     * <summary>Used to get the next variable in the object tree from an SNMP Agent.</summary>
     *
     * <remarks>
     * The OnResponse event fires when the response arrives.
     * </remarks>
     */
    public void SendGetNextRequest() {
      if (!rtk_pass) {
        ipn80bg.b(64, typeof(Snmpmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.bf();
      }catch (SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpmgrException(e);
      }
    }

    /**
     * <summary>Sends a get request to an SNMP agent.</summary>
     *
     * <remarks>
     * Before calling SendGetRequest, set the RemoteHost, Community, and RequestId properties. The OnResponse event fires when the response arrives.
     * </remarks>
     */
    public void SendGetRequest() {
      if (!rtk_pass) {
        ipn80bg.b(64, typeof(Snmpmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.bp();
      }catch (SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpmgrException(e);
      }
    }

    /**
     * <summary>Sends an inform request.</summary>
     *
     * <remarks>
     * The SNMP manager sends an SNMP inform request to the SNMP agent. The OnResponse event fires when the response arrives.
     * </remarks>
     */
    public void SendInformRequest() {
      if (!rtk_pass) {
        ipn80bg.b(64, typeof(Snmpmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.bo();
      }catch (SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpmgrException(e);
      }
    }

    /**
     * <summary>Used to send a set request to the agent with whom you are connected.</summary>
     *
     * <remarks>
     * The objects to update are taken from the Objects collection. The response from the remote agent fires OnResponse.
     * </remarks>
     */
    public void SendSetRequest() {
      if (!rtk_pass) {
        ipn80bg.b(64, typeof(Snmpmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.b2();
      }catch (SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpmgrException(e);
      }
    }

    /**
     * <summary>Used to get the value of an object in the object tree.</summary>
     *
     * <remarks>
     * This method is used to return the value of a provided OID as a string value.
     * </remarks>
     *
     *@param OID The OID to fetch.
     */
    public string Value(string OID) {
      string retVal;
      if (!rtk_pass) {
        ipn80bg.b(64, typeof(Snmpmgr), rtk);
        rtk_pass = true;
      }
      try {
        retVal = obj.ay(OID);
      }catch (SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpmgrException(e);
      }
      return retVal;
    }

    /**
     * <summary>Gets information from an SNMP Agent.</summary>
     *
     * <remarks>
     * This method walks the subtree under the tableOid specified. Objects returned can be found in the Objects property.
     * </remarks>
     *
     *@param tableOid The OID of the table to walk.
     */
    public void Walk(string tableOid) {
      if (!rtk_pass) {
        ipn80bg.b(64, typeof(Snmpmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.aw(tableOid);
      }catch (SnmpEngineException e) {
        throw new IPWorksSSNMPSnmpmgrException(e);
      }
    }




  }
}
