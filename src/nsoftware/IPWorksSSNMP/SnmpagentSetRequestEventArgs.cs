/*
 * Holds the details of an incoming set request for an event handler, and the reply values that
 * handler chooses. The backing fields are internal, so code in this assembly can fill and read
 * them, while a handler reads the request values only through getters.
 */
using System;

namespace nsoftware.IPWorksSSNMP{
  public class SnmpagentSetRequestEventArgs : EventArgs{

    
    //Data Received
    internal int _RequestId; 
    public int RequestId 
    {
      get {
          return _RequestId;
      }
    }
    
    internal int _SNMPVersion; 
    public int SNMPVersion 
    {
      get {
          return _SNMPVersion;
      }
    }
    
    internal string _Community; 
    public string Community 
    {
      get {
          return _Community;
      }
    }
    
    internal string _User; 
    public string User 
    {
      get {
          return _User;
      }
    }
    
    internal int _SecurityLevel; 
    public int SecurityLevel 
    {
      get {
          return _SecurityLevel;
      }
    }
    
    internal string _SourceAddress; 
    public string SourceAddress 
    {
      get {
          return _SourceAddress;
      }
    }
    
    internal int _SourcePort; 
    public int SourcePort 
    {
      get {
          return _SourcePort;
      }
    }
    
    //Data Sent
    internal int _ErrorIndex; 
    /// <summary>
    /// ErrorIndex, ErrorStatus and Respond have public setters, so a handler can write them. The
    /// values stay in internal fields that code in this assembly can read.
    /// </summary>
    public int ErrorIndex 
    {
      set {
          _ErrorIndex = value;
      }
      get {
          return _ErrorIndex;
      }
    }
    
    internal int _ErrorStatus; 
    public int ErrorStatus 
    {
      set {
          _ErrorStatus = value;
      }
      get {
          return _ErrorStatus;
      }
    }
    
    internal string _ErrorDescription; 
    /// <summary>
    /// ErrorDescription sits among the sent values but has no public setter, so a handler can only
    /// read it.
    /// </summary>
    public string ErrorDescription 
    {
      get {
          return _ErrorDescription;
      }
    }
    
    internal bool _Respond; 
    public bool Respond 
    {
      set {
          _Respond = value;
      }
      get {
          return _Respond;
      }
    }
    
  }
}
