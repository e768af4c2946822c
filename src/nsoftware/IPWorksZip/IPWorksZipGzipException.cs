using System;


namespace nsoftware.IPWorksZip {
///<summary>
///  Intended to be raised when an error occurs.
///</summary>
///<remarks>
///  This exception is raised when an error occurs.
///   
///   If the exception was caused by an underlying exception (such as a .NET exception) raised within
///   the component, that exception can be accessed from the base Exception.InnerException object.
///</remarks>
public class IPWorksZipGzipException : IPWorksZipException {
  ///<summary>The default constructor.</summary>
  public IPWorksZipGzipException() : base() {}

  ///<summary>Initializes a new instance of the IPWorksZipGzipException class.</summary>
  ///<param name="msg">The error message.</param>
  public IPWorksZipGzipException(string msg) : base(msg) {}

  ///<summary>Initializes a new instance of the IPWorksZipGzipException class.</summary>
  ///<param name="msg">The error message.</param>
  ///<param name="e">A nested exception.</param>
  public IPWorksZipGzipException(string msg, Exception e) : base(msg, e) {}

  internal IPWorksZipGzipException (nsoftware.core.ZIPException e) : base(e) {}  
}
}
