#pragma warning disable 1591

namespace nsoftware.IPWorksZip {
  using System;

///<summary>
///  Notifies that this file is about to overwrite an existing file.
///</summary>
///<remarks>
///  In the case that the file specified by the Filename parameter is not the correct file the Filename parameter can be changed.
///</remarks>
public class GzipOverwriteEventArgs : System.EventArgs {
  internal string _Filename = null;
  ///<summary>
  ///  The name of the file.
  ///</summary>
  public string Filename {
    get { 
      return _Filename; } 
    set {
      _Filename = value; } }

  internal bool _Overwrite = false;
  ///<summary>
  ///  Whether to overwrite the file.
  ///</summary>
  public bool Overwrite {
    get { 
      return _Overwrite; } 
    set {
      _Overwrite = value; } }
}
}
