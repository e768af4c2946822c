#pragma warning disable 1591

namespace nsoftware.IPWorksZip {
	using System;	
	using System.ComponentModel;
	

///<summary>
///  The Gzip component is used to compress and extract files from .gz archives (Gzip format).
///</summary>
///<remarks>
///  <para>
///   To compress a file using the Gzip component, set the CompressionMethod and the ArchiveFile
///   property, then call the Compress method.
///   </para>
///   <para>
///   To extract a file from an archive set the ArchiveFile property to a valid file reference
///   then call the Extract or ExtractAll method.
///   </para>
///</remarks>
  public class Gzip : System.ComponentModel.Component, nsoftware.core.IPWorksZipOwner, nsoftware.core.IZipEntrySink {

  // 'internal' access to obj allows explicit instantiations of this class to know
  // about who owns them.
  internal nsoftware.core.Gzip obj;
  private string rtk;

	/// <summary>
	/// Passing null means the component is not added to any container.
	/// </summary>
	public Gzip() : this(null) { }
  private bool rtk_pass=false;

  private static readonly object licenseManagerLock = new object();

  
  /// <summary>
  /// Constructs a Gzip, optionally added to the given container.
  ///  </summary>
  public Gzip(System.ComponentModel.IContainer container) {
    // Adding the component to a container means disposing the container also disposes this
    // component.
    if (container != null) {
      container.Add(this);
    }

    // Sets the initial property values, including compression level 4. A ZIPException here is
    // swallowed so that constructing the component does not throw.
    try {
      // The instance is passed twice, as owner and as event sink, because this class implements
      // both interfaces.
      obj = new nsoftware.core.Gzip(this, this);
      obj.setArchiveFile("");
      obj.setCompressionLevel(4);
      obj.setCompressionMethod(0);
      obj.setExtractToPath("");
      obj.setFileCompressedName("");
      obj.setFileDecompressedName("");
    }
    catch (nsoftware.core.ZIPException) {}

    // When the runtime check passes, rtk_pass is set and the public methods skip installing
    // RuntimeLicense.
    if (nsoftware.core.IPWorksZipUtils.CheckIPWorksZipRuntimeS()) rtk_pass = true;
  }


  private void MyDispose() {
    obj.Dispose();
  }




  /// <summary>
  /// Manage the licensing for this class instance.
  ///  </summary>
  public string RuntimeLicense {
    get {
      // A non-empty key that is already set is returned without a lookup.
      if (this.rtk != null && this.rtk.Length > 0) return this.rtk;
      try {
        // Any exception from the lookup is ignored, and the getter then returns "" rather than
        // null.
        int code = 0; rtk = nsoftware.core.LicenseManager.getLicenseKey(32, typeof(Gzip), ref code);
      }
      catch(System.Exception) {
      }
      return (this.rtk == null)? "" : this.rtk;
    }
    set {
      // A null or empty value leaves the current key unchanged.
      if (value != null && value.Length > 0) this.rtk = value;
      // "-" clears the stored key, so the next read performs the lookup again.
      if (value == "-") this.rtk = null;
    }
  }













  #region Dispose

  /// <summary>
  /// The finally block makes sure the base Component disposal runs even if disposing the core
  /// object throws.
  /// </summary>
  protected override void Dispose (bool disposing)
  {
    try {
      MyDispose();
    }
    finally {
      base.Dispose(disposing);
    }
  }
  #endregion Dispose Methods


  #region Properties


  public string About
  {
    get { return "IP*Works! ZIP V8 [Build 3477]"; }
    // Any assigned value is discarded, so About always returns the fixed text.
    set {  }
  }		
  #endregion Properties


 
  #region Events
  ///<summary>Fired when an entry is about to be processed.</summary>
  public event OnBeginFileHandler OnBeginFile;
  ///<summary>Reports the end of processing an entry.</summary>
  public event OnEndFileHandler OnEndFile;
  ///<summary>Reports non-fatal errors.</summary>
  public event OnErrorHandler OnError;
  ///<summary>Notifies that this file is about to overwrite an existing file.</summary>
  public event OnOverwriteHandler OnOverwrite;
  ///<summary>Reports the progress of operations or data transfer.</summary>
  public event OnProgressHandler OnProgress;

  #endregion Events
	
  
  #region INVOKING: invoker control




  private System.Windows.Forms.Control invoker = null;
  /// <summary> Returns no HttpContext. </summary>
  private static object GetHttpContextBase()
  {
    // This always returns null, so GetHttpContext yields null either directly or through its
    // catch.
    object context = null;
    return context;
  }


  private static object GetHttpContext()
  {
    try {
      return GetHttpContextBase();
    } catch {
      return null;
    }
  }




  /// <summary>
  /// Control through which events are to be invoked.
  /// </summary>
  public System.Windows.Forms.Control InvokeThrough {
    get { return invoker; }
    set { invoker = value; }
  }
  #endregion INVOKING: invoker


  /// <summary> Exposes this object's lock for synchronizing method calls. </summary>
  public object SyncRoot {
    get {
      // The getter returns the core's lock object. The setter does not replace it; it passes the
      // value to addSyncObject.
      return obj.getSyncObject();
    }
    set {
      obj.addSyncObject( value );
    }
  }



	#region GzipEventRaiser implementation

	/// <summary>
	/// Single-element arrays act as by-reference flags shared with the core. The handler's Skip
	/// choice is copied back into skip[0] after the handler runs, even when the handler threw.
	/// </summary>
	void nsoftware.core.IZipEntrySink.Handle(int index, bool[] skip) {
    if (OnBeginFile != null) {
      GzipBeginFileEventArgs e = new GzipBeginFileEventArgs();
      e._Index = index;
      e._Skip = skip[0];
      try {
        if( !(invoker != null && invoker.InvokeRequired) ) OnBeginFile( this, e );
        else {
          // Used only when InvokeThrough needs a marshalled call. EndWait sits in a finally block,
          // so this wait is always closed even if BeginInvoke or EndInvoke throws.
          nsoftware.core.j2cs.ThreadSync.BeginWait(this);
          try {
            IAsyncResult _r = invoker.BeginInvoke(OnBeginFile, new object[]{this, e});
            // Polls every 10 ms until the control's thread has run the handler, so the core thread
            // blocks until the event finishes, just as with a direct call.
            while (!_r.IsCompleted) {
              nsoftware.core.ThreadUtils.Sleep(this, 10);
            }
            // EndInvoke rethrows any exception the handler raised on the control's thread, so the
            // catch below handles it.
            invoker.EndInvoke(_r);
          }
          finally {
            nsoftware.core.j2cs.ThreadSync.EndWait(this);
          }
        }
      }
      catch(Exception _e) {
        // A handler's exception is never rethrown to the core. It becomes a ZIPException with code
        // -1, is reported through OnError if anyone is listening, and is stored with set_Error.
        nsoftware.core.ZIPException ex = new nsoftware.core.ZIPException(_e, -1, "External application error: " + _e.Message);
        if (OnError != null) {
          GzipErrorEventArgs ee = new GzipErrorEventArgs();
          ee._ErrorCode = ex.getCode();
          ee._Description = ex.getMessage();
          OnError(this, ee);
        }
        obj.set_Error(ex);
      }
      // Runs after the try/catch, so the skip flag is returned to the core whether or not the
      // handler succeeded.
      skip[0] = e._Skip;
    }
  }
	void nsoftware.core.IZipEntrySink.Handle(int index) {
    if (OnEndFile != null) {
      GzipEndFileEventArgs e = new GzipEndFileEventArgs();
      e._Index = index;
      try {
        if( !(invoker != null && invoker.InvokeRequired) ) OnEndFile( this, e );
        else {
          nsoftware.core.j2cs.ThreadSync.BeginWait(this);
          try {
            IAsyncResult _r = invoker.BeginInvoke(OnEndFile, new object[]{this, e});
            while (!_r.IsCompleted) {
              nsoftware.core.ThreadUtils.Sleep(this, 10);
            }
            invoker.EndInvoke(_r);
          }
          finally {
            nsoftware.core.j2cs.ThreadSync.EndWait(this);
          }
        }
      }
      catch(Exception _e) {
        nsoftware.core.ZIPException ex = new nsoftware.core.ZIPException(_e, -1, "External application error: " + _e.Message);
        if (OnError != null) {
          GzipErrorEventArgs ee = new GzipErrorEventArgs();
          ee._ErrorCode = ex.getCode();
          ee._Description = ex.getMessage();
          OnError(this, ee);
        }
        obj.set_Error(ex);
      }
    }
  }
	/// <summary>
	/// Raises OnError with the core's ignore flag. A handler may set Ignore, and that value is
	/// written back into ignore[0].
	/// </summary>
	void nsoftware.core.IZipEntrySink.Handle(String description, int errorCode, int index, String filename, bool[] ignore) {
    if (OnError != null) {
      GzipErrorEventArgs e = new GzipErrorEventArgs();
      e._Description = description;
      e._ErrorCode = errorCode;
      e._Index = index;
      e._Filename = filename;
      e._Ignore = ignore[0];
      try {
        if( !(invoker != null && invoker.InvokeRequired) ) OnError( this, e );
        else {
          nsoftware.core.j2cs.ThreadSync.BeginWait(this);
          try {
            IAsyncResult _r = invoker.BeginInvoke(OnError, new object[]{this, e});
            while (!_r.IsCompleted) {
              nsoftware.core.ThreadUtils.Sleep(this, 10);
            }
            invoker.EndInvoke(_r);
          }
          finally {
            nsoftware.core.j2cs.ThreadSync.EndWait(this);
          }
        }
      }
      catch(Exception _e) {
        // A failure inside an OnError handler is not raised through OnError again; it is only
        // recorded on the core.
        nsoftware.core.ZIPException ex = new nsoftware.core.ZIPException(_e, -1, "External application error: " + _e.Message);
        obj.set_Error(ex);
      }
      ignore[0] = e._Ignore;
    }
  }
	void nsoftware.core.IZipEntrySink.Handle(System.String[] filename, bool[] overwrite) {
    if (OnOverwrite != null) {
      GzipOverwriteEventArgs e = new GzipOverwriteEventArgs();
      e._Filename = filename[0];
      e._Overwrite = overwrite[0];
      try {
        if( !(invoker != null && invoker.InvokeRequired) ) OnOverwrite( this, e );
        else {
          nsoftware.core.j2cs.ThreadSync.BeginWait(this);
          try {
            IAsyncResult _r = invoker.BeginInvoke(OnOverwrite, new object[]{this, e});
            while (!_r.IsCompleted) {
              nsoftware.core.ThreadUtils.Sleep(this, 10);
            }
            invoker.EndInvoke(_r);
          }
          finally {
            nsoftware.core.j2cs.ThreadSync.EndWait(this);
          }
        }
      }
      catch(Exception _e) {
        nsoftware.core.ZIPException ex = new nsoftware.core.ZIPException(_e, -1, "External application error: " + _e.Message);
        if (OnError != null) {
          GzipErrorEventArgs ee = new GzipErrorEventArgs();
          ee._ErrorCode = ex.getCode();
          ee._Description = ex.getMessage();
          OnError(this, ee);
        }
        obj.set_Error(ex);
      }
      // The handler may change the target file name as well as the overwrite decision. Both are
      // returned through the single-element arrays.
      filename[0] = e._Filename;
      overwrite[0] = e._Overwrite;
    }
  }
	/// <summary>
	/// The data buffer is passed to the handler as is, and nothing is copied back to the core from
	/// this event.
	/// </summary>
	void nsoftware.core.IZipEntrySink.Handle(byte[] data, String filename, long bytesProcessed, int percentProcessed) {
    if (OnProgress != null) {
      GzipProgressEventArgs e = new GzipProgressEventArgs();
      e._DataB = data;
      e._Filename = filename;
      e._BytesProcessed = bytesProcessed;
      e._PercentProcessed = percentProcessed;
      try {
        if( !(invoker != null && invoker.InvokeRequired) ) OnProgress( this, e );
        else {
          nsoftware.core.j2cs.ThreadSync.BeginWait(this);
          try {
            IAsyncResult _r = invoker.BeginInvoke(OnProgress, new object[]{this, e});
            while (!_r.IsCompleted) {
              nsoftware.core.ThreadUtils.Sleep(this, 10);
            }
            invoker.EndInvoke(_r);
          }
          finally {
            nsoftware.core.j2cs.ThreadSync.EndWait(this);
          }
        }
      }
      catch(Exception _e) {
        nsoftware.core.ZIPException ex = new nsoftware.core.ZIPException(_e, -1, "External application error: " + _e.Message);
        if (OnError != null) {
          GzipErrorEventArgs ee = new GzipErrorEventArgs();
          ee._ErrorCode = ex.getCode();
          ee._Description = ex.getMessage();
          OnError(this, ee);
        }
        obj.set_Error(ex);
      }
    }
  }
  #endregion GzipEventRaiser Members
	
	#region Properties


  ///<summary>The GZIP archive.</summary>
  ///<remarks>
  ///  This is the archive for single file Gzip compression.
  ///</remarks>
  public string ArchiveFile {
    get {
      string archiveFile = obj.getArchiveFile();
      return archiveFile; }
    set {
      try {
        obj.setArchiveFile( value );
      }
      catch (nsoftware.core.ZIPException ex) {
        // Only ZIPException is translated into IPWorksZipGzipException; any other exception from
        // the core passes through unchanged.
        throw new IPWorksZipGzipException(ex);
      } } }

  ///<summary>
  ///  The compression level.
  ///</summary>
  ///<remarks>
  ///  The default compression level is 4.
  ///</remarks>
  public int CompressionLevel {
    get {
      int compressionLevel = obj.getCompressionLevel();
      return compressionLevel; }
    set {
      try {
        obj.setCompressionLevel( value );
      }
      catch (nsoftware.core.ZIPException ex) {
        throw new IPWorksZipGzipException(ex);
      } } }

  ///<summary>
  ///  The methods of compression allowed to be used.
  ///</summary>
  public GzipCompressionMethods CompressionMethod {
    get {
      // The core's integer is cast directly to the enum, and this getter does not check it against
      // the defined members.
      GzipCompressionMethods compressionMethod = (GzipCompressionMethods) obj.getCompressionMethod();
      return compressionMethod; }
    set {
      try {
        obj.setCompressionMethod( (int) value );
      }
      catch (nsoftware.core.ZIPException ex) {
        throw new IPWorksZipGzipException(ex);
      } } }
  /// <summary>
  /// The designer writes CompressionMethod only when it differs from cmDeflate.
  /// </summary>
  private bool ShouldSerializeCompressionMethod() { return CompressionMethod != GzipCompressionMethods.cmDeflate; }


  ///<summary>
  ///  The output path for extract operations.
  ///</summary>
  ///<remarks>
  ///  This property specifies the filesystem path where a file will be extracted.
  ///</remarks>
  public string ExtractToPath {
    get {
      string extractToPath = obj.getExtractToPath();
      return extractToPath; }
    set {
      try {
        obj.setExtractToPath( value );
      }
      catch (nsoftware.core.ZIPException ex) {
        throw new IPWorksZipGzipException(ex);
      } } }

  ///<summary>
  ///  The date and time of compression of this file in the archive.
  ///</summary>
  public long FileCompressedDate {
    get {
      long fileCompressedDate = obj.getFileCompressedDate();
      return fileCompressedDate; } }

  ///<summary>
  ///  The compressed name within the archive.
  ///</summary>
  public string FileCompressedName {
    get {
      string fileCompressedName = obj.getFileCompressedName();
      return fileCompressedName; }
    set {
      try {
        obj.setFileCompressedName( value );
      }
      catch (nsoftware.core.ZIPException ex) {
        throw new IPWorksZipGzipException(ex);
      } } }

  ///<summary>
  ///  The decompressed name within the archive.
  ///</summary>
  public string FileDecompressedName {
    get {
      string fileDecompressedName = obj.getFileDecompressedName();
      return fileDecompressedName; }
    set {
      try {
        obj.setFileDecompressedName( value );
      }
      catch (nsoftware.core.ZIPException ex) {
        throw new IPWorksZipGzipException(ex);
      } } }

  ///<summary>
  ///  Indicates whether there are more entries to process in the current archive.
  ///</summary>
  public bool HasMoreData {
    get {
      bool hasMoreData = obj.getHasMoreData();
      return hasMoreData; } }
  #endregion Properties
	

  #region Methods
  ///<summary>Interrupts the current compress or extract method.</summary>
  public void Abort() {
    // On the first method call, before any core work, whatever RuntimeLicense holds is handed to
    // the license manager; this may be null. rtk_pass then makes every later call skip this step.
    // Every public method repeats this guard.
    if (!rtk_pass) {nsoftware.core.LicenseManager.setLicenseKey(32, typeof(Gzip), rtk);rtk_pass=true;}
    try {
      obj.abort();
    }
    catch (nsoftware.core.ZIPException ex) {
      throw new IPWorksZipGzipException(ex);
    }
  }

  ///<summary>Appends data to an existing archive.</summary>
  public void Append() {
    if (!rtk_pass) {nsoftware.core.LicenseManager.setLicenseKey(32, typeof(Gzip), rtk);rtk_pass=true;}
    try {
      obj.append();
    }
    catch (nsoftware.core.ZIPException ex) {
      throw new IPWorksZipGzipException(ex);
    }
  }

  ///<summary>Compresses the specified file.</summary>
  public void Compress() {
    if (!rtk_pass) {nsoftware.core.LicenseManager.setLicenseKey(32, typeof(Gzip), rtk);rtk_pass=true;}
    try {
      obj.compress();
    }
    catch (nsoftware.core.ZIPException ex) {
      throw new IPWorksZipGzipException(ex);
    }
  }

  /// <summary>
  /// Manage the configuration for this class instance.
  ///  </summary>
  public string Config(string configurationString) {
    if (!rtk_pass) {nsoftware.core.LicenseManager.setLicenseKey(32, typeof(Gzip), rtk);rtk_pass=true;}
    string retVal;
    try {
      retVal = obj.config(configurationString);
    }
    catch (nsoftware.core.ZIPException ex) {
      throw new IPWorksZipGzipException(ex);
    }
    return retVal;
  }

  ///<summary>Extracts the next file or data from the archive.</summary>
  public void Extract() {
    if (!rtk_pass) {nsoftware.core.LicenseManager.setLicenseKey(32, typeof(Gzip), rtk);rtk_pass=true;}
    try {
      obj.extract();
    }
    catch (nsoftware.core.ZIPException ex) {
      throw new IPWorksZipGzipException(ex);
    }
  }

  ///<summary>Extracts all files from the Gzip archive.</summary>
  ///<remarks>
  ///  Files will be extracted to the path specified by ExtractToPath.
  ///</remarks>
  public void ExtractAll() {
    if (!rtk_pass) {nsoftware.core.LicenseManager.setLicenseKey(32, typeof(Gzip), rtk);rtk_pass=true;}
    try {
      obj.extractAll();
    }
    catch (nsoftware.core.ZIPException ex) {
      throw new IPWorksZipGzipException(ex);
    }
  }

  ///<summary>Scans the next entry in the GZIP archive.</summary>
  public void Scan() {
    if (!rtk_pass) {nsoftware.core.LicenseManager.setLicenseKey(32, typeof(Gzip), rtk);rtk_pass=true;}
    try {
      obj.scan();
    }
    catch (nsoftware.core.ZIPException ex) {
      throw new IPWorksZipGzipException(ex);
    }
  }

  ///<summary>Provides the input stream for the archive.</summary>
  public void SetArchiveInputStream(System.IO.Stream archiveStream) {
    if (!rtk_pass) {nsoftware.core.LicenseManager.setLicenseKey(32, typeof(Gzip), rtk);rtk_pass=true;}
    try {
      // The .NET stream is converted through StreamConverter into the stream type the core
      // expects. The two other stream setters work the same way.
      obj.setArchiveInputStream( nsoftware.core.j2cs.StreamConverter.System2JavaStream(archiveStream) );
    }
    catch (nsoftware.core.ZIPException ex) {
      throw new IPWorksZipGzipException(ex);
    }
  }

  ///<summary>Provides a stream for the output archive file.</summary>
  public void SetArchiveOutputStream(System.IO.Stream archiveStream) {
    if (!rtk_pass) {nsoftware.core.LicenseManager.setLicenseKey(32, typeof(Gzip), rtk);rtk_pass=true;}
    try {
      obj.setArchiveOutputStream( nsoftware.core.j2cs.StreamConverter.System2JavaStream(archiveStream) );
    }
    catch (nsoftware.core.ZIPException ex) {
      throw new IPWorksZipGzipException(ex);
    }
  }

  ///<summary>Provides the input stream for the file to compress.</summary>
  public void SetFileInputStream(System.IO.Stream archiveStream) {
    if (!rtk_pass) {nsoftware.core.LicenseManager.setLicenseKey(32, typeof(Gzip), rtk);rtk_pass=true;}
    try {
      obj.setFileInputStream( nsoftware.core.j2cs.StreamConverter.System2JavaStream(archiveStream) );
    }
    catch (nsoftware.core.ZIPException ex) {
      throw new IPWorksZipGzipException(ex);
    }
  }
  #endregion


#region Event Handler declarations

  ///<summary>Represents the method that will handle the OnBeginFile event.</summary>
  public delegate void OnBeginFileHandler (object sender, GzipBeginFileEventArgs e);

  ///<summary>Represents the method that will handle the OnEndFile event.</summary>
  public delegate void OnEndFileHandler (object sender, GzipEndFileEventArgs e);

  ///<summary>Represents the method that will handle the OnError event.</summary>
  public delegate void OnErrorHandler (object sender, GzipErrorEventArgs e);

  ///<summary>Represents the method that will handle the OnOverwrite event.</summary>
  public delegate void OnOverwriteHandler (object sender, GzipOverwriteEventArgs e);

  ///<summary>Represents the method that will handle the OnProgress event.</summary>
  public delegate void OnProgressHandler (object sender, GzipProgressEventArgs e);
#endregion // Event Handler declarations
}
}
