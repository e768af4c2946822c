#pragma warning disable 1591

namespace nsoftware.IPWorksZip {
  using System;

	
///<summary>
///  Reports the end of processing an entry.
///</summary>
public class GzipEndFileEventArgs : System.EventArgs {
  internal int _Index = 0;
  ///<summary>
  ///  The index of the entry in the archive.
  ///</summary>
  public int Index {
    get { 
      return _Index; } }
}
}
