#pragma warning disable 1591

namespace nsoftware.IPWorksZip {
  using System;

	
///<summary>
///  Fired when an entry is about to be processed.
///</summary>
public class GzipBeginFileEventArgs : System.EventArgs {
  internal int _Index = 0;
  ///<summary>
  ///  The index of the entry in the archive.
  ///</summary>
  public int Index {
    get { 
      return _Index; } }

  internal bool _Skip = false;
  ///<summary>
  ///  Set to true to skip processing on this entry.
  ///</summary>
  public bool Skip {
    get { 
      return _Skip; } 
    set {
      _Skip = value; } }
}
}
