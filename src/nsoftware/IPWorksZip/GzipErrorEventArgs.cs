#pragma warning disable 1591

namespace nsoftware.IPWorksZip {
  using System;

	
///<summary>
///  Reports non-fatal errors.
///</summary>
///<remarks>
///  The Error event is fired when an error occurs during the operation of the component.
///   The value passed in the Ignore parameter controls whether the error is fatal.
///</remarks>
public class GzipErrorEventArgs : System.EventArgs {
  internal string _Description = null;
  ///<summary>
  ///  The error description.
  ///</summary>
  public string Description {
    get { 
      return _Description; } }

  internal int _ErrorCode = 0;
  ///<summary>
  ///  The error code.
  ///</summary>
  public int ErrorCode {
    get { 
      return _ErrorCode; } }

  internal int _Index = 0;
  ///<summary>
  ///  Index of the file within which the error occurred.
  ///</summary>
  public int Index {
    get { 
      return _Index; } }

  internal string _Filename = null;
  ///<summary>
  ///  Name of the file within which the error occurred.
  ///</summary>
  public string Filename {
    get { 
      return _Filename; } }

  internal bool _Ignore = false;
  ///<summary>
  ///  Whether to ignore the error (vs. raising an exception).
  ///</summary>
  public bool Ignore {
    get { 
      return _Ignore; } 
    set {
      _Ignore = value; } }
}
}
