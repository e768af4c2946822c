#pragma warning disable 1591

namespace nsoftware.IPWorksZip {
  using System;

	
///<summary>
///  Reports the progress of operations or data transfer.
///</summary>
///<remarks>
///  The Progress event is fired when a block of data is processed.
///</remarks>
public class GzipProgressEventArgs : System.EventArgs {
  internal byte[] _DataB = null;
  ///<summary>
  ///  The data.
  ///</summary>
  public byte[] DataB {
    get { 
      return _DataB; } }

  ///<summary>
  ///  The data.
  ///</summary>
  public string Data {
    get { 
      return nsoftware.core.j2cs.JavaUtils.bytesToString(DataB); } }

  internal string _Filename = null;
  ///<summary>
  ///  The name of the file in the archive.
  ///</summary>
  public string Filename {
    get { 
      return _Filename; } }

  internal long _BytesProcessed = 0;
  ///<summary>
  ///  Bytes Processed in the current batch of Compress or Extract calls.
  ///</summary>
  public long BytesProcessed {
    get { 
      return _BytesProcessed; } }

  internal int _PercentProcessed = 0;
  ///<summary>
  ///  Percent processed in the current batch of Compress or Extract calls.
  ///</summary>
  public int PercentProcessed {
    get { 
      return _PercentProcessed; } }
}
}
