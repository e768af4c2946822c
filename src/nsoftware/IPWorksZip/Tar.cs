/*
 * Defines event-argument classes and an exception type, and a Tar component that wraps one
 * TarEngine instance and forwards its property reads, property writes and method calls to it.
 * Property setters and public methods catch ZipEngineException and rethrow it as
 * IPWorksZipTarException. The engine reports back through the IZipEntrySink Handle overloads. Each
 * overload builds an argument object, raises the matching event (through the InvokeThrough control
 * when one is set and needs it) and copies the handler's decisions back into one-element arrays
 * the engine supplied. Exceptions thrown by handlers are wrapped, reported through the Error event
 * where possible, and passed to the engine's m method.
 */
using System;
using System.IO;
using System.Web;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;

using nsoftware.core;
using nsoftware.IPWorksZip;

namespace nsoftware.IPWorksZip {
// ZipBeginFileEventArgs carries the information for the BeginFile event.
public class ZipBeginFileEventArgs : EventArgs {
  public ZipBeginFileEventArgs() {}
  /// <summary>
  /// The fields are internal, so code in the same assembly fills them in before raising the event;
  /// handlers see read-only properties except the ones with setters.
  /// </summary>
  internal int _Index = 0;
  
  public int Index {
    get {
      int retVal = _Index;
      return retVal;
    }
  }
  

  internal bool _Skip = false;
  
  /// <summary>
  /// Skip is the only writable member here, so a handler can send a decision back to whatever code
  /// raised the event and then reads _Skip.
  /// </summary>
  public bool Skip {
    get {
      bool retVal = _Skip;
      return retVal;
    }
    set {
      _Skip = value;
    }
  }
  
}


// ZipEndFileEventArgs carries the information for the EndFile event.
public class ZipEndFileEventArgs : EventArgs {
  public ZipEndFileEventArgs() {}
  internal int _Index = 0;
  
  public int Index {
    get {
      int retVal = _Index;
      return retVal;
    }
  }
  

}


// ZipErrorEventArgs carries the information for the Error event.
public class ZipErrorEventArgs : EventArgs {
  public ZipErrorEventArgs() {}
  /// <summary>
  /// Description, ErrorCode, Index and Filename are read-only to handlers; only Ignore below can be
  /// changed by them.
  /// </summary>
  internal String _Description = null;
  
  public String Description {
    get {
      String retVal = _Description;
      return retVal;
    }
  }
  

  internal int _ErrorCode = 0;
  
  public int ErrorCode {
    get {
      int retVal = _ErrorCode;
      return retVal;
    }
  }
  

  internal int _Index = 0;
  
  public int Index {
    get {
      int retVal = _Index;
      return retVal;
    }
  }
  

  internal String _Filename = null;
  
  public String Filename {
    get {
      String retVal = _Filename;
      return retVal;
    }
  }
  
  internal bool _Ignore = false;
  
  /// <summary>
  /// Writable so a handler can hand a choice back, in the same way as Skip on the BeginFile
  /// arguments.
  /// </summary>
  public bool Ignore {
    get {
      bool retVal = _Ignore;
      return retVal;
    }
    set {
      _Ignore = value;
    }
  }
  
}


// ZipOverwriteEventArgs carries the information for the Overwrite event.
public class ZipOverwriteEventArgs : EventArgs {
  public ZipOverwriteEventArgs() {}
  /// <summary>
  /// Both Filename and Overwrite are settable, so a handler can change the target name as well as
  /// decide whether an existing file is replaced.
  /// </summary>
  internal String _Filename = null;
  
  public String Filename {
    get {
      String retVal = _Filename;
      return retVal;
    }
    set {
      _Filename = value;
    }
  }
  
  internal bool _Overwrite = false;
  
  public bool Overwrite {
    get {
      bool retVal = _Overwrite;
      return retVal;
    }
    set {
      _Overwrite = value;
    }
  }
  
}


// ZipPasswordEventArgs carries the information for the Password event.
public class ZipPasswordEventArgs : EventArgs {
  public ZipPasswordEventArgs() {}
  internal int _Index = 0;
  
  public int Index {
    get {
      int retVal = _Index;
      return retVal;
    }
  }
  
  internal String _Password = null;
  
  /// <summary>
  /// Settable so the handler can supply a value for the code that raised the event to read back.
  /// </summary>
  public String Password {
    get {
      String retVal = _Password;
      return retVal;
    }
    set {
      _Password = value;
    }
  }
  
}


// ZipProgressEventArgs carries the information for the Progress event.
public class ZipProgressEventArgs : EventArgs {
  public ZipProgressEventArgs() {}
  internal byte[] _DataB = null;
  
  public byte[] DataB {
    get {
      byte[] retVal = _DataB;
      return retVal;
    }
  }
  
  /// <summary>
  /// Recomputed from DataB through JavaUtils.bytesToString on every read; no string is cached.
  /// </summary>
  public String Data {
    get {
      String retVal = nsoftware.core.j2cs.JavaUtils.bytesToString(DataB);
      return retVal;
    }
  }
  

  internal String _Filename = null;
  
  public String Filename {
    get {
      String retVal = _Filename;
      return retVal;
    }
  }
  

  internal long _BytesProcessed = 0;
  
  public long BytesProcessed {
    get {
      long retVal = _BytesProcessed;
      return retVal;
    }
  }
  

  internal int _PercentProcessed = 0;
  
  public int PercentProcessed {
    get {
      int retVal = _PercentProcessed;
      return retVal;
    }
  }
  
}

// IPWorksZipZipException represents a Zip component error.
public class IPWorksZipZipException : IPWorksZipException {
  public IPWorksZipZipException() : base() {}

  public IPWorksZipZipException(String msg) : base(msg) {}
  
  public IPWorksZipZipException(String msg, Exception e) : base(msg, e) {}

  /// <summary>
  /// Internal, so only code in this assembly can build this exception directly from an engine
  /// exception.
  /// </summary>
  internal IPWorksZipZipException(ZipEngineException e) : base(e) {
  }
}

    /// <summary>
    /// Passed to TarEngine as both its ITarOwner and its IZipEntrySink, so the engine calls back
    /// into the Handle overloads below while it works.
    /// </summary>
    public class Tar : Component, ITarOwner, IZipEntrySink {
    
  /// <summary>
  /// Assigned inside the constructor's try block; it stays null if the TarEngine constructor throws
  /// a ZipEngineException, because that exception is swallowed.
  /// </summary>
  internal TarEngine obj;
    private static Object GetHttpContextBase()
    {
      Object ctx = null;
      return ctx;
    }
    /// <summary>
    /// As written, the base method always yields null, and any exception it might raise is caught
    /// and also turned into null.
    /// </summary>
    private static Object GetHttpContext()
    {
      try
      {
        return GetHttpContextBase();
      }
      catch 
      {
        return null;
      }
    }


  // Tar Component Constructors
  public Tar() : this(null) {}

  /// <summary>
  /// rtk caches the RuntimeLicense string; rtk_pass records whether the one-time ipz80a3.b call
  /// made by the public methods has already run.
  /// </summary>
  private String rtk = null;
  private bool rtk_pass = false;
  
  /// <summary>
  /// Adding the component to a supplied container lets that container dispose it. The defaults
  /// applied next go through the same engine calls that the property setters use: ArchiveFile "",
  /// ExcludedFiles "", ExtractToPath "", OverwriteFiles true, RecurseSubdirectories true and
  /// UseGzipCompression false.
  /// </summary>
  public Tar( IContainer container) {

    if (container != null) {
      container.Add(this);
    }

    try {
      obj = new TarEngine(this, this);
      obj.ba("");
      obj.ap("");
      obj.aq("");
      obj.f(true);
      obj.e(true);
      obj.c(false);
    } catch (ZipEngineException) {
      
    }

    // When ipz80o.bb() returns true, rtk_pass is set now, so no public method ever makes the
    // ipz80a3.b call.
    if (ipz80o.bb()) {
      rtk_pass = true;
    } else {
    }

  }  // end constructor

  private void MyDispose() {
    obj.Dispose();
  }

  /// <summary>
  /// The getter returns a cached non-empty rtk. Otherwise it calls ipz80a3.v, swallows any
  /// exception and returns "" instead of null. The setter ignores null and "". For "-", it first
  /// stores "-" and then clears rtk to null, so the next get computes the value again.
  /// </summary>
  public String RuntimeLicense {
    get {
      if (rtk != null && rtk.Length > 0)
        return rtk;
      try {
        int ndx = 0;
        rtk = ipz80a3.v(34, typeof(Tar), ref ndx);
      } catch (Exception)
      {
      }
      return rtk == null ? "" : rtk;
    }
    set {
      if (value != null && value.Length > 0)
        rtk = value;
      if ("-".Equals(value))
        rtk = null;
    }
  }

  /// <summary>
  /// The finally block ensures base.Dispose runs even if disposing the engine throws.
  /// </summary>
  protected override void Dispose(bool disposing) {
    try {
      MyDispose();
    }
    finally {
      base.Dispose(disposing);
    }
  }

  static readonly Object licenseManagerLock =
    new Object();

  // Tar Component About spoofing function
  public string About {
    get {
      string retVal = "IP*Works! ZIP V8 [Build 3477]";
      return retVal;
    }

    // Assignments are accepted and discarded; the getter always returns the fixed string.
    set {
      // implement to prevent the About property from being optimized
    }
  }

  // Tar Component Events
  // Delegate type for BeginFile event handler.
  public delegate void OnBeginFileHandler(object sender, TarBeginFileEventArgs e);
  
  /// <summary>
  /// Synchronized accessors lock on this instance while handlers are added or removed. The Handle
  /// methods read the handler fields without taking that lock.
  /// </summary>
  public event OnBeginFileHandler OnBeginFile {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add {
      beginFileHandler += value; 
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove {
      beginFileHandler -= value; 
    }
  }  
  
  // Delegate type for EndFile event handler.
  public delegate void OnEndFileHandler(object sender, TarEndFileEventArgs e);
  
  public event OnEndFileHandler OnEndFile {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add {
      endFileHandler += value; 
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove {
      endFileHandler -= value; 
    }
  }  
  
  // Delegate type for Error event handler.
  public delegate void OnErrorHandler(object sender, TarErrorEventArgs e);
  
  public event OnErrorHandler OnError {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add {
      errorHandler += value; 
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove {
      errorHandler -= value; 
    }
  }  
  
  // Delegate type for Overwrite event handler.
  public delegate void OnOverwriteHandler(object sender, TarOverwriteEventArgs e);
  
  public event OnOverwriteHandler OnOverwrite {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add {
      overwriteHandler += value; 
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove {
      overwriteHandler -= value; 
    }
  }  
  
  // Delegate type for Progress event handler.
  public delegate void OnProgressHandler(object sender, TarProgressEventArgs e);
  
  public event OnProgressHandler OnProgress {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add {
      progressHandler += value; 
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove {
      progressHandler -= value; 
    }
  }  
  
  // Tar Component Event invocation methods 

  // Tar Component Event Handler Properties
  private OnBeginFileHandler beginFileHandler;
  private OnEndFileHandler endFileHandler;
  private OnErrorHandler errorHandler;
  private OnOverwriteHandler overwriteHandler;
  private OnProgressHandler progressHandler;

  /// <summary>
  /// When set and InvokeRequired is true, every event is raised through this control's BeginInvoke
  /// instead of on the engine's calling thread.
  /// </summary>
  private Control invoker;
  public Control InvokeThrough {
    get { return invoker; }
    set { invoker = value; }
  }

  /// <summary>
  /// Both directions pass straight through to the engine's cg and a8 methods; nothing is stored on
  /// the component.
  /// </summary>
  public Object SyncRoot {
    get {
      Object tmpObj = obj.cg();
      return tmpObj;
    }
  
    set {
      // implement this property to avoid optimization
      obj.a8(value);
    }
  }

  /// <summary>
  /// BeginFile bridge. skip is a one-element array that carries a value in both directions: its
  /// current value seeds e.Skip, and the handler's choice is written back at the end. With no
  /// handler attached, skip[0] is left untouched.
  /// </summary>
  void IZipEntrySink.Handle(int index, bool[] skip) {
    if (beginFileHandler != null) {
      TarBeginFileEventArgs e = new TarBeginFileEventArgs();
      e._Index = index;
      e._Skip = skip[0];

      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult ar;
          // ThreadSync.BeginWait/EndWait bracket the cross-thread call. The loop polls every 10 ms
          // until the control's thread has run the handler, and EndInvoke then rethrows any
          // handler exception into the catch below.
          nsoftware.core.j2cs.ThreadSync.BeginWait(this);
          try {
            ar = invoker.BeginInvoke(beginFileHandler, new Object[]{this, e});
            while (!ar.IsCompleted) { ThreadUtils.Sleep(this, 10); }
            invoker.EndInvoke(ar);
          }
          finally { nsoftware.core.j2cs.ThreadSync.EndWait(this); }
        } else {
          beginFileHandler(this, e);
        }
      }
      catch (Exception ex) {
        // Handler failures become code -1 with a prefixed message. For example, a handler that
        // throws "disk full" produces "External application error: disk full". The Error event is
        // raised directly on this thread with Index 0 and Filename null, and then the engine
        // receives the exception through m.
        ZipEngineException exc = new ZipEngineException(ex, -1, "External application error: " + ex.Message);
        if (errorHandler != null) {
          TarErrorEventArgs errArgs = new TarErrorEventArgs();
          errArgs._ErrorCode = exc.b();
          errArgs._Description = exc.a();
          errorHandler(this, errArgs);
        }
        obj.m(exc);
      }
      // Written back even when the handler threw, so any Skip value set before the throw still
      // reaches the engine.
      skip[0] = e._Skip;
    }
  }

  /// <summary>
  /// EndFile bridge: same marshalling and error path as BeginFile, but nothing flows back to the
  /// engine.
  /// </summary>
  void IZipEntrySink.Handle(int index) {
    if (endFileHandler != null) {
      TarEndFileEventArgs e = new TarEndFileEventArgs();
      e._Index = index;

      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult ar;
          nsoftware.core.j2cs.ThreadSync.BeginWait(this);
          try {
            ar = invoker.BeginInvoke(endFileHandler, new Object[]{this, e});
            while (!ar.IsCompleted) { ThreadUtils.Sleep(this, 10); }
            invoker.EndInvoke(ar);
          }
          finally { nsoftware.core.j2cs.ThreadSync.EndWait(this); }
        } else {
          endFileHandler(this, e);
        }
      }
      catch (Exception ex) {
        ZipEngineException exc = new ZipEngineException(ex, -1, "External application error: " + ex.Message);
        if (errorHandler != null) {
          TarErrorEventArgs errArgs = new TarErrorEventArgs();
          errArgs._ErrorCode = exc.b();
          errArgs._Description = exc.a();
          errorHandler(this, errArgs);
        }
        obj.m(exc);
      }
    }
  }

  /// <summary>
  /// Error bridge. A failure inside the error handler is not reported through the Error event
  /// again; it goes only to the engine's m method. ignore[0] receives the handler's Ignore value
  /// afterwards, or the original value if no handler is attached.
  /// </summary>
  void IZipEntrySink.Handle(String description, int errorCode, int index, String filename, bool[] ignore) {
    if (errorHandler != null) {
      TarErrorEventArgs e = new TarErrorEventArgs();
      e._Description = description;
      e._ErrorCode = errorCode;
      e._Index = index;
      e._Filename = filename;
      e._Ignore = ignore[0];

      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult ar;
          nsoftware.core.j2cs.ThreadSync.BeginWait(this);
          try {
            ar = invoker.BeginInvoke(errorHandler, new Object[]{this, e});
            while (!ar.IsCompleted) { ThreadUtils.Sleep(this, 10); }
            invoker.EndInvoke(ar);
          }
          finally { nsoftware.core.j2cs.ThreadSync.EndWait(this); }
        } else {
          errorHandler(this, e);
        }
      }
      catch (Exception ex) {
        ZipEngineException exc = new ZipEngineException(ex, -1, "External application error: " + ex.Message);
        obj.m(exc);
      }
      ignore[0] = e._Ignore;
    }
  }

  /// <summary>
  /// Overwrite bridge: both array slots are written back, so a handler can rename the output file
  /// through filename[0] as well as choose whether to overwrite.
  /// </summary>
  void IZipEntrySink.Handle(String[] filename, bool[] overwrite) {
    if (overwriteHandler != null) {
      TarOverwriteEventArgs e = new TarOverwriteEventArgs();
      e._Filename = filename[0];
      e._Overwrite = overwrite[0];

      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult ar;
          nsoftware.core.j2cs.ThreadSync.BeginWait(this);
          try {
            ar = invoker.BeginInvoke(overwriteHandler, new Object[]{this, e});
            while (!ar.IsCompleted) { ThreadUtils.Sleep(this, 10); }
            invoker.EndInvoke(ar);
          }
          finally { nsoftware.core.j2cs.ThreadSync.EndWait(this); }
        } else {
          overwriteHandler(this, e);
        }
      }
      catch (Exception ex) {
        ZipEngineException exc = new ZipEngineException(ex, -1, "External application error: " + ex.Message);
        if (errorHandler != null) {
          TarErrorEventArgs errArgs = new TarErrorEventArgs();
          errArgs._ErrorCode = exc.b();
          errArgs._Description = exc.a();
          errorHandler(this, errArgs);
        }
        obj.m(exc);
      }
      filename[0] = e._Filename;
      overwrite[0] = e._Overwrite;
    }
  }

  /// <summary>
  /// Progress bridge. The arguments hold the same data array reference the engine passed in, and
  /// nothing is written back after the handler returns.
  /// </summary>
  void IZipEntrySink.Handle(byte[] data, String filename, long bytesProcessed, int percentProcessed) {
    if (progressHandler != null) {
      TarProgressEventArgs e = new TarProgressEventArgs();
      e._DataB = data;
      e._Filename = filename;
      e._BytesProcessed = bytesProcessed;
      e._PercentProcessed = percentProcessed;

      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult ar;
          nsoftware.core.j2cs.ThreadSync.BeginWait(this);
          try {
            ar = invoker.BeginInvoke(progressHandler, new Object[]{this, e});
            while (!ar.IsCompleted) { ThreadUtils.Sleep(this, 10); }
            invoker.EndInvoke(ar);
          }
          finally { nsoftware.core.j2cs.ThreadSync.EndWait(this); }
        } else {
          progressHandler(this, e);
        }
      }
      catch (Exception ex) {
        ZipEngineException exc = new ZipEngineException(ex, -1, "External application error: " + ex.Message);
        if (errorHandler != null) {
          TarErrorEventArgs errArgs = new TarErrorEventArgs();
          errArgs._ErrorCode = exc.b();
          errArgs._Description = exc.a();
          errorHandler(this, errArgs);
        }
        obj.m(exc);
      }
    }
  }


  // Tar Component Properties
  public TARFileList Files {
    get {
      // A new TARFileList is built around obj.bo() on every read.
      TARFileList retVal = new TARFileList(obj.bo(), false);
      return retVal;
    }
  }
  
  /// <summary>
  /// The string and bool properties follow one pattern: the getter reads from the engine, and the
  /// setter forwards the value and converts only ZipEngineException to IPWorksZipTarException, so
  /// other exception types pass through unchanged.
  /// </summary>
  public String ArchiveFile {
    get {
      String retVal = obj.b6();
      return retVal;
    }
    
    set {
      try {
        obj.ba(value);
      }
      catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
      }
    }
  }

  public String ExcludedFiles {
    get {
      String retVal = obj.b1();
      return retVal;
    }
    
    set {
      try {
        obj.ap(value);
      }
      catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
      }
    }
  }

  public String ExtractToPath {
    get {
      String retVal = obj.bz();
      return retVal;
    }
    
    set {
      try {
        obj.aq(value);
      }
      catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
      }
    }
  }

  public bool OverwriteFiles {
    get {
      bool retVal = obj.b2();
      return retVal;
    }
    
    set {
      try {
        obj.f(value);
      }
      catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
      }
    }
  }

  public bool RecurseSubdirectories {
    get {
      bool retVal = obj.b0();
      return retVal;
    }
    
    set {
      try {
        obj.e(value);
      }
      catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
      }
    }
  }

  public bool UseGzipCompression {
    get {
      bool retVal = obj.bm();
      return retVal;
    }
    
    set {
      try {
        obj.c(value);
      }
      catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
      }
    }
  }
  // Tar Component Methods
  // Call this method to force Tar to stop its current operation.
  public void Abort()  {
    // Every public method starts with this line. The ipz80a3.b call runs outside the try block, so
    // any exception it throws is not wrapped, and rtk_pass is set only if that call returns
    // normally.
    if (!rtk_pass) { ipz80a3.b(34, typeof(Tar), rtk); rtk_pass = true; }
    try {
      obj.x();
    }
    catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
    }
  } // end Abort 

  // Adds files to the archive identified by ArchiveFile.  Append takes two parameters: the path to
  // the file to add and the name you want that file to be stored under in the archive.
  public void Append(String decompressedName, String compressedName)  {
    if (!rtk_pass) { ipz80a3.b(34, typeof(Tar), rtk); rtk_pass = true; }
    try {
      // Both names go to the engine unchanged; no path checks are done at this level.
      obj.cx(decompressedName, compressedName);
    }
    catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
    }
  } // end Append 

  // Compress the files specified through the IncludeFiles method into the Tar (or Tar.gz when using
  // Gzip compression) archive.
  public void Compress()  {
    if (!rtk_pass) { ipz80a3.b(34, typeof(Tar), rtk); rtk_pass = true; }
    try {
      obj.bc();
    }
    catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
    }
  } // end Compress 

  // This method is used to set, reset, or retrieve various configuration settings.
  public String Config(String configurationString)  {
    // Returns exactly what the engine's a1 returns for the given string.
    String retVal;

    if (!rtk_pass) { ipz80a3.b(34, typeof(Tar), rtk); rtk_pass = true; }
    try {
      retVal = obj.a1(configurationString);
    }
    catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
    }
    return retVal;
  } // end Config 

  // Deletes files, specified by file masks, from the archive identified by ArchiveFile.
  public void Delete(String filenames)  {
    if (!rtk_pass) { ipz80a3.b(34, typeof(Tar), rtk); rtk_pass = true; }
    try {
      // The mask string is handed to the engine as-is; any splitting or matching of masks happens
      // there.
      obj.ag(filenames);
    }
    catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
    }
  } // end Delete 

  // Extracts the files matching the supplied masks from the loaded archive (ArchiveFile).
  public void Extract(String filenames)  {
    if (!rtk_pass) { ipz80a3.b(34, typeof(Tar), rtk); rtk_pass = true; }
    try {
      obj.am(filenames);
    }
    catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
    }
  } // end Extract 

  // Extracts all files from the archive loaded through the ArchiveFile property.
  public void ExtractAll()  {
    if (!rtk_pass) { ipz80a3.b(34, typeof(Tar), rtk); rtk_pass = true; }
    try {
      obj.bx();
    }
    catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
    }
  } // end ExtractAll 

  // This method is used to specify the list of files that should be included in the archive.
  public void IncludeFiles(String filenames)  {
    if (!rtk_pass) { ipz80a3.b(34, typeof(Tar), rtk); rtk_pass = true; }
    try {
      // The string is passed as-is to the engine's ao method, which Compress's comment says
      // supplies the file list Compress uses.
      obj.ao(filenames);
    }
    catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
    }
  } // end IncludeFiles 

  // This method resets the Tar Component class to default values.
  public void Reset()  {
    if (!rtk_pass) { ipz80a3.b(34, typeof(Tar), rtk); rtk_pass = true; }
    try {
      obj.bj();
    }
    catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
    }
  } // end Reset 

  // This method scans the archive identified by ArchiveFile and loads the Files collection with the files
  // currently in the archive.
  public void Scan()  {
    if (!rtk_pass) { ipz80a3.b(34, typeof(Tar), rtk); rtk_pass = true; }
    try {
      obj.bd();
    }
    catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
    }
  } // end Scan 

  // This method specifies a <code>Stream</code> instance for archive input.
  public void SetArchiveInputStream(System.IO.Stream archiveStream)  {
    if (!rtk_pass) { ipz80a3.b(34, typeof(Tar), rtk); rtk_pass = true; }
    try {
      // The System.IO.Stream is converted with StreamConverter.System2JavaStream before the engine
      // receives it; the output-stream method below does the same through a4.
      obj.a5(nsoftware.core.j2cs.StreamConverter.System2JavaStream(archiveStream));
    }
    catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
    }
  } // end SetArchiveInputStream 

  // This method specifies a <code>Stream</code> instance for archive output.
  public void SetArchiveOutputStream(System.IO.Stream archiveStream)  {
    if (!rtk_pass) { ipz80a3.b(34, typeof(Tar), rtk); rtk_pass = true; }
    try {
      obj.a4(nsoftware.core.j2cs.StreamConverter.System2JavaStream(archiveStream));
    }
    catch (ZipEngineException e) {
        throw new IPWorksZipTarException(e);
    }
  } // end SetArchiveOutputStream 

  
  } // end Tar
}
