/*
 * Wraps a ZipFileEngine as a component that can be placed in a container. Most properties and
 * methods forward to the engine held in obj and rethrow any ZipEngineException as
 * IPWorksZipZipException. The engine calls back through the IZipEntrySink and
 * IZipExtendedEntrySink implementations at the bottom. Each callback becomes one of six events,
 * run on a control's thread when InvokeThrough needs it. Handler changes are copied back into
 * one-element arrays that the engine reads after the call. The operation methods make a one-time
 * ipz80a3.b call guarded by rtk_pass before forwarding, unless the constructor has already set
 * that flag.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using nsoftware.core;
using j2cs = nsoftware.core.j2cs;


namespace nsoftware.IPWorksZip
{
	/// <summary>
	/// Implementing both sink interfaces lets the constructor hand this instance to ZipFileEngine.
	/// The engine then reaches the event-raising Handle methods below through it.
	/// </summary>
	public class Zip : System.ComponentModel.Component, IZipEntrySink, IZipExtendedEntrySink
	{
   	#region public Event Types
  public delegate void OnBeginFileHandler(object sender, ZipBeginFileEventArgs e);
  public delegate void OnEndFileHandler(object sender, ZipEndFileEventArgs e);
  public delegate void OnErrorHandler(object sender, ZipErrorEventArgs e);
  public delegate void OnOverwriteHandler(object sender, ZipOverwriteEventArgs e);
  public delegate void OnPasswordHandler(object sender, ZipPasswordEventArgs e);
  public delegate void OnProgressHandler(object sender, ZipProgressEventArgs e);
  #endregion

	#region public Properties
  
  /// <summary>
  /// A new ZIPFileList is built on every read, so two reads give two distinct wrapper objects.
  /// </summary>
  public ZIPFileList Files { get { return new ZIPFileList(obj.bp(), false); } }
  
  /// <summary>
  /// Getters read straight from the engine. Setters pass the value on and convert a
  /// ZipEngineException into IPWorksZipZipException. The properties down to ZipComment follow the
  /// same pattern.
  /// </summary>
  public string ArchiveFile { get {return obj.b6(); } set { try { obj.ba(value); } catch(ZipEngineException e) { throw new IPWorksZipZipException(e); } } }
  public int CompressionLevel { get {return obj.b4(); } set { try { obj.aa(value); } catch(ZipEngineException e) { throw new IPWorksZipZipException(e); } } }
  /// <summary>
  /// The engine stores this as an int, and the cast back does not check that the int names a
  /// ZipEncryptionAlgorithms member.
  /// </summary>
  public ZipEncryptionAlgorithms EncryptionAlgorithm { get {return (ZipEncryptionAlgorithms)obj.bl(); } set { try { obj.w((int)value); } catch(ZipEngineException e) { throw new IPWorksZipZipException(e); } } }
  /// <summary>
  /// Designer serialization hook: the property is written out only when it differs from eaDefault.
  /// </summary>
  private bool ShouldSerializeEncryptionAlgorithm() { return EncryptionAlgorithm != ZipEncryptionAlgorithms.eaDefault; }
  public string ExcludedFiles { get {return obj.b1(); } set { try { obj.ap(value); } catch(ZipEngineException e) { throw new IPWorksZipZipException(e); } } }
  public string ExtractToPath { get {return obj.bz(); } set { try { obj.aq(value); } catch(ZipEngineException e) { throw new IPWorksZipZipException(e); } } }
  public bool OverwriteFiles { get {return obj.b2(); } set { try { obj.f(value); } catch(ZipEngineException e) { throw new IPWorksZipZipException(e); } } }
  public string Password { get {return obj.bq(); } set { try { obj.aj(value); } catch(ZipEngineException e) { throw new IPWorksZipZipException(e); } } }
  public bool RecurseSubdirectories { get {return obj.b0(); } set { try { obj.e(value); } catch(ZipEngineException e) { throw new IPWorksZipZipException(e); } } }
  public string ZipComment { get {return obj.bn(); } set { try { obj.ai(value); } catch(ZipEngineException e) { throw new IPWorksZipZipException(e); } } }
  /// <summary>
  /// The setter hands the engine a clone, so later edits to the caller's array do not reach it. A
  /// null value is passed on as null.
  /// </summary>
  public byte[] ZipDataB { get {byte[] retVal = new byte[0]; return retVal; } set { try { obj.cp((value != null) ? (byte[])value.Clone() : null); } catch(ZipEngineException e) { throw new IPWorksZipZipException(e); } } }
  /// <summary>
  /// The string is turned into bytes by JavaUtils.stringToBytes and then goes to the same engine
  /// call the ZipDataB setter uses.
  /// </summary>
  public string ZipData { get {string retVal = ""; return retVal;} set { try { obj.cp(j2cs.JavaUtils.stringToBytes(value)); } catch(ZipEngineException e) {throw new IPWorksZipZipException(e); } } }
  /// <summary>
  /// The result of ZipBytes.e over value, offset and length goes to the same engine call as ZipData
  /// and ZipDataB, with the same exception conversion.
  /// </summary>
  public void  SetZipData(byte[] value, int offset, int length) { try { obj.cp(ZipBytes.e(value, offset, length)); } catch(ZipEngineException e) { throw new IPWorksZipZipException(e); } }
  #endregion

  #region public Methods
  public void Abort()  {
	// The flag is set only after ipz80a3.b returns, so if that call throws, rtk_pass stays false
	// and the next method call tries again. The methods through Update repeat this guard.
	if (!rtk_pass) {ipz80a3.b(31, typeof(Zip), rtk); rtk_pass = true;}try { obj.x(); } catch (ZipEngineException e) { throw new IPWorksZipZipException(e); } }
  
  public void AppendFiles()  {
	if (!rtk_pass) {ipz80a3.b(31, typeof(Zip), rtk); rtk_pass = true;}try { obj.bt(); } catch (ZipEngineException e) { throw new IPWorksZipZipException(e); } }
  
  public void Compress()  {
	if (!rtk_pass) {ipz80a3.b(31, typeof(Zip), rtk); rtk_pass = true;}try { obj.bc(); } catch (ZipEngineException e) { throw new IPWorksZipZipException(e); } }
  
  public string Config(string configurationString)  {
	
	// Returns whatever string the engine gives back for the configuration string.
	if (!rtk_pass) {ipz80a3.b(31, typeof(Zip), rtk); rtk_pass = true;}try { return obj.a1(configurationString); } catch (ZipEngineException e) { throw new IPWorksZipZipException(e); } }
  
  public void Delete(string filenames)  {
	if (!rtk_pass) {ipz80a3.b(31, typeof(Zip), rtk); rtk_pass = true;}try { obj.ag(filenames); } catch (ZipEngineException e) { throw new IPWorksZipZipException(e); } }
  
  public void Extract(string filenames)  {
	if (!rtk_pass) {ipz80a3.b(31, typeof(Zip), rtk); rtk_pass = true;}try { obj.am(filenames); } catch (ZipEngineException e) { throw new IPWorksZipZipException(e); } }
  
  public void ExtractAll()  {
	if (!rtk_pass) {ipz80a3.b(31, typeof(Zip), rtk); rtk_pass = true;}try { obj.bx(); } catch (ZipEngineException e) { throw new IPWorksZipZipException(e); } }
  
  public void IncludeFiles(string filenames)  {
	if (!rtk_pass) {ipz80a3.b(31, typeof(Zip), rtk); rtk_pass = true;}try { obj.ao(filenames); } catch (ZipEngineException e) { throw new IPWorksZipZipException(e); } }
  
  public void Reset()  {
	if (!rtk_pass) {ipz80a3.b(31, typeof(Zip), rtk); rtk_pass = true;}try { obj.bj(); } catch (ZipEngineException e) { throw new IPWorksZipZipException(e); } }
  
  public void Scan()  {
	if (!rtk_pass) {ipz80a3.b(31, typeof(Zip), rtk); rtk_pass = true;}try { obj.bd(); } catch (ZipEngineException e) { throw new IPWorksZipZipException(e); } }
  
  public void SetArchiveInputStream(Stream archiveStream)  {
	// The .NET stream is adapted by StreamConverter.System2JavaStream before it reaches the
	// engine. SetArchiveOutputStream does the same.
	if (!rtk_pass) {ipz80a3.b(31, typeof(Zip), rtk); rtk_pass = true;}try { obj.a5(j2cs.StreamConverter.System2JavaStream(archiveStream)); } catch (ZipEngineException e) { throw new IPWorksZipZipException(e); } }
  
  public void SetArchiveOutputStream(Stream archiveStream)  {
	if (!rtk_pass) {ipz80a3.b(31, typeof(Zip), rtk); rtk_pass = true;}try { obj.a4(j2cs.StreamConverter.System2JavaStream(archiveStream)); } catch (ZipEngineException e) { throw new IPWorksZipZipException(e); } }
  
  public void Update(string filenames)  {
	if (!rtk_pass) {ipz80a3.b(31, typeof(Zip), rtk); rtk_pass = true;}try { obj.ah(filenames); } catch (ZipEngineException e) { throw new IPWorksZipZipException(e); } }
  
  #endregion
#pragma warning restore 1591

		#region IDisposable
		private static readonly object licenseManagerLock = new object();      

		private static object GetHttpContextBase()
		{
			object context = null;
			
			return (context);
		}

		private static object GetHttpContext()
		{
			try { return GetHttpContextBase(); }
			catch { return null; }
		}

		/// <summary>
		/// Set either by the constructor, when ipz80o.bb() returns true, or by the first guarded
		/// method call. Once it is true, the methods skip ipz80a3.b.
		/// </summary>
		private bool rtk_pass = false;

		/// <summary>
		/// Chains to the container constructor with null, so the component is not registered
		/// anywhere.
		/// </summary>
		public Zip() : this(null)
		{
		}

		public Zip(System.ComponentModel.IContainer container)
		{
			// A container that holds this component disposes it along with its other components.
			if (container != null)
			{
				container.Add(this);
			}
			try
			{
				// The starting values go to the same engine calls the property setters use.
				// ArchiveFile, ExcludedFiles, ExtractToPath, Password and ZipComment start empty.
				// CompressionLevel starts at 4 and EncryptionAlgorithm at 0. OverwriteFiles and
				// RecurseSubdirectories start true.
				obj = new ZipFileEngine(this, this);
					
					obj.ba("");
				obj.aa(4);
				obj.w(0);
				obj.ap("");
				obj.aq("");
				obj.f(true);
				obj.aj("");
				obj.e(true);
				obj.ai("");
				
			}
			catch (ZipEngineException ex)
			{
			}
			//================================BEGIN RUNTIME LICENSE CHECK=====================================
			if (ipz80o.bb())
			{
				// With the flag set here, the public methods never make the ipz80a3.b call.
				// Otherwise that call waits for the first guarded method.
				rtk_pass = true;
			}
			else
			{
				return;
				
			}
			//================================END RUNTIME LICENSE CHECK=====================================
		}
	
		// Clean up any resources being used.
		
		private void MyDispose()
		{
			// Releases the engine. Dispose calls this before the base class cleanup.
			this.obj.Dispose();
		}

  
		/// <summary>
		/// Backing store for RuntimeLicense. A null or empty value makes the getter ask ipz80a3.v
		/// again.
		/// </summary>
		private string rtk;
		public string RuntimeLicense
		{
			get
			{
				// A stored non-empty value is returned as is. Otherwise ipz80a3.v is asked, any
				// exception it throws is swallowed, and a null result is returned as the empty
				// string.
				if (this.rtk != null && this.rtk.Length > 0 )
				{
					return this.rtk;
				}
				else
				{
					try {
						int chi_ = 0;
						
							this.rtk = ipz80a3.v(31, typeof(Zip), ref chi_);
					} catch(System.Exception) {
					}
					return (this.rtk == null) ? "" : this.rtk;
				}
			}
			set
			{
				// Null or empty values are ignored and the stored value is kept. The value "-" has
				// length 1, so it is first stored and then cleared to null at the next check,
				// which makes the next read ask ipz80a3.v again.
				if (value != null  && value.Length > 0 )
				{
					this.rtk = value;
				}
				if (value == "-")
				{
					this.rtk = null;
				}
			}
		}
	


		protected override void Dispose(bool disposing) 
		{
            // The finally block makes sure base.Dispose runs even when disposing the engine
            // throws.
            try {
			    MyDispose();
                }
            finally {
                base.Dispose(disposing);
                }
		}
		#endregion

		#region Properties

	   	public string About
	   	{
	      // Fixed text; the setter ignores its value.
	      get { return "IP*Works! ZIP V8 [Build 3477]"; }
	      set { }
	   	}
	 

		#endregion

		#region Event members

		#region event BeginFile
		
		/// <summary>
		/// Backing delegate for OnBeginFile, raised by Handle(int, bool[]). The other fields pair
		/// the same way: ecl with OnEndFile, ecm with OnError, ecn with OnOverwrite, eco with
		/// OnPassword and ecp with OnProgress.
		/// </summary>
		private OnBeginFileHandler eck;
		public event OnBeginFileHandler OnBeginFile
		{
			// Synchronized locks on this instance, so concurrent subscribers cannot lose each
			// other's handlers. Every add and remove accessor of these events carries the same
			// attribute.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				eck += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				eck -= value;
			}
		}
		#endregion

		#region event EndFile
		
		private OnEndFileHandler ecl;
		public event OnEndFileHandler OnEndFile
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ecl += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ecl -= value;
			}
		}
		#endregion

		#region event Error
		
		private OnErrorHandler ecm;
		public event OnErrorHandler OnError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ecm += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ecm -= value;
			}
		}
		#endregion

		#region event Overwrite
		
		private OnOverwriteHandler ecn;
		public event OnOverwriteHandler OnOverwrite
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ecn += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ecn -= value;
			}
		}
		#endregion

		#region event Password
		
		private OnPasswordHandler eco;
		public event OnPasswordHandler OnPassword
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				eco += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				eco -= value;
			}
		}
		#endregion

		#region event Progress
		
		private OnProgressHandler ecp;
		public event OnProgressHandler OnProgress
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ecp += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ecp -= value;
			}
		}
		#endregion

		/// <summary>
		/// When this is set and InvokeRequired is true, each Handle method runs its handler through
		/// the control. When it is null, handlers run on the thread the engine calls from.
		/// </summary>
		private Control invoker;
		public Control InvokeThrough
		{
			get { return this.invoker; }
			set { this.invoker = value; }
		}


		public object SyncRoot
		{
			// SyncRoot is kept by the engine, not by this class.
			get { return obj.cg();}
			set { obj.a8(value); }
		}
		
		#endregion

	#region IZipEntrySink implementation
//Events

void IZipEntrySink.Handle(int index, bool[] skip) { 
	// Raises OnBeginFile. The engine passes skip as a one-element array so that the handler's
	// e._Skip can be written back into it. With no handler attached, skip[0] keeps the engine's
	// value.
	if (eck!=null) {
		ZipBeginFileEventArgs e = new ZipBeginFileEventArgs();
		
			e._Index = index;
			e._Skip = skip[0];
		
		try {
			// The handler is queued on the control with BeginInvoke, and this thread polls every
			// 10 ms until it completes, so the engine does not go on before the handler ends.
			// EndInvoke rethrows any handler exception into the catch below. The other Handle
			// methods repeat this block.
			if ((invoker != null) && (invoker.InvokeRequired)) {
				j2cs.ThreadSync.BeginWait(this);
				IAsyncResult result;
				try {
					result = invoker.BeginInvoke(eck, new object[] { this, e });
					while (result.IsCompleted == false) ThreadUtils.Sleep(this, 10);
					invoker.EndInvoke(result);
				} finally {
					j2cs.ThreadSync.EndWait(this);
				}
			} else 
				eck(this, e);
		} catch(Exception _ex) { 
			// A handler exception is wrapped with code -1 and an "External application error"
			// prefix. OnError handlers, if any, get the code and description from ex.b() and
			// ex.a(). The wrapper is then handed to the engine through obj.m.
			ZipEngineException ex = new ZipEngineException(_ex, -1, "External application error: " + _ex.Message);
			if (ecm!=null) {
				ZipErrorEventArgs errArgs = new ZipErrorEventArgs();
				errArgs._ErrorCode = ex.b();
				errArgs._Description = ex.a();
				ecm(this, errArgs);
				}
			obj.m(ex);
		}
		// Written back even after a handler exception, using whatever the handler had set before
		// it threw.
		skip[0] = e._Skip;
		}
}

void IZipEntrySink.Handle(int index) { 
	// Raises OnEndFile with only the index. Nothing is written back to the engine.
	if (ecl!=null) {
		ZipEndFileEventArgs e = new ZipEndFileEventArgs();
		
			e._Index = index;
		
		try {
			if ((invoker != null) && (invoker.InvokeRequired)) {
				j2cs.ThreadSync.BeginWait(this);
				IAsyncResult result;
				try {
					result = invoker.BeginInvoke(ecl, new object[] { this, e });
					while (result.IsCompleted == false) ThreadUtils.Sleep(this, 10);
					invoker.EndInvoke(result);
				} finally {
					j2cs.ThreadSync.EndWait(this);
				}
			} else 
				ecl(this, e);
		} catch(Exception _ex) { 
			ZipEngineException ex = new ZipEngineException(_ex, -1, "External application error: " + _ex.Message);
			if (ecm!=null) {
				ZipErrorEventArgs errArgs = new ZipErrorEventArgs();
				errArgs._ErrorCode = ex.b();
				errArgs._Description = ex.a();
				ecm(this, errArgs);
				}
			obj.m(ex);
		}
		}
}

void IZipEntrySink.Handle(string description, int errorCode, int index, string filename, bool[] ignore) { 
	// Raises OnError and copies ignore[0] in and back out. A failure in this handler goes straight
	// to obj.m and is not reported to OnError again, so the failing handler is not called a second
	// time.
	if (ecm!=null) {
		ZipErrorEventArgs e = new ZipErrorEventArgs();
		
			e._Description = description;
			e._ErrorCode = errorCode;
			e._Index = index;
			e._Filename = filename;
			e._Ignore = ignore[0];
		
		try {
			if ((invoker != null) && (invoker.InvokeRequired)) {
				j2cs.ThreadSync.BeginWait(this);
				IAsyncResult result;
				try {
					result = invoker.BeginInvoke(ecm, new object[] { this, e });
					while (result.IsCompleted == false) ThreadUtils.Sleep(this, 10);
					invoker.EndInvoke(result);
				} finally {
					j2cs.ThreadSync.EndWait(this);
				}
			} else 
				ecm(this, e);
		} catch(Exception _ex) { 
			ZipEngineException ex = new ZipEngineException(_ex, -1, "External application error: " + _ex.Message);
			obj.m(ex);
		}
		// Lets an OnError handler change whether the engine ignores the error.
		ignore[0] = e._Ignore;
		}
}

void IZipEntrySink.Handle(string[] filename, bool[] overwrite) { 
	// Raises OnOverwrite. Both filename and overwrite are one-element arrays, so the handler can
	// rename the target as well as decide whether to replace it.
	if (ecn!=null) {
		ZipOverwriteEventArgs e = new ZipOverwriteEventArgs();
		
			e._Filename = filename[0];
			e._Overwrite = overwrite[0];
		
		try {
			if ((invoker != null) && (invoker.InvokeRequired)) {
				j2cs.ThreadSync.BeginWait(this);
				IAsyncResult result;
				try {
					result = invoker.BeginInvoke(ecn, new object[] { this, e });
					while (result.IsCompleted == false) ThreadUtils.Sleep(this, 10);
					invoker.EndInvoke(result);
				} finally {
					j2cs.ThreadSync.EndWait(this);
				}
			} else 
				ecn(this, e);
		} catch(Exception _ex) { 
			ZipEngineException ex = new ZipEngineException(_ex, -1, "External application error: " + _ex.Message);
			if (ecm!=null) {
				ZipErrorEventArgs errArgs = new ZipErrorEventArgs();
				errArgs._ErrorCode = ex.b();
				errArgs._Description = ex.a();
				ecm(this, errArgs);
				}
			obj.m(ex);
		}
		// Both values are copied back, even after a handler exception.
		filename[0] = e._Filename;
		overwrite[0] = e._Overwrite;
		}
}

void IZipExtendedEntrySink.Handle(int index, string[] password) { 
	// Raises OnPassword from the extended sink. A password the handler puts in e._Password is
	// returned to the engine through password[0].
	if (eco!=null) {
		ZipPasswordEventArgs e = new ZipPasswordEventArgs();
		
			e._Index = index;
			e._Password = password[0];
		
		try {
			if ((invoker != null) && (invoker.InvokeRequired)) {
				j2cs.ThreadSync.BeginWait(this);
				IAsyncResult result;
				try {
					result = invoker.BeginInvoke(eco, new object[] { this, e });
					while (result.IsCompleted == false) ThreadUtils.Sleep(this, 10);
					invoker.EndInvoke(result);
				} finally {
					j2cs.ThreadSync.EndWait(this);
				}
			} else 
				eco(this, e);
		} catch(Exception _ex) { 
			ZipEngineException ex = new ZipEngineException(_ex, -1, "External application error: " + _ex.Message);
			if (ecm!=null) {
				ZipErrorEventArgs errArgs = new ZipErrorEventArgs();
				errArgs._ErrorCode = ex.b();
				errArgs._Description = ex.a();
				ecm(this, errArgs);
				}
			obj.m(ex);
		}
		password[0] = e._Password;
		}
}

void IZipEntrySink.Handle(byte[] data, string filename, long bytesProcessed, int percentProcessed) { 
	// Raises OnProgress. The data array is stored in the args by reference, and nothing is written
	// back to the engine.
	if (ecp!=null) {
		ZipProgressEventArgs e = new ZipProgressEventArgs();
		
			e._DataB = data;
			e._Filename = filename;
			e._BytesProcessed = bytesProcessed;
			e._PercentProcessed = percentProcessed;
		
		try {
			if ((invoker != null) && (invoker.InvokeRequired)) {
				j2cs.ThreadSync.BeginWait(this);
				IAsyncResult result;
				try {
					result = invoker.BeginInvoke(ecp, new object[] { this, e });
					while (result.IsCompleted == false) ThreadUtils.Sleep(this, 10);
					invoker.EndInvoke(result);
				} finally {
					j2cs.ThreadSync.EndWait(this);
				}
			} else 
				ecp(this, e);
		} catch(Exception _ex) { 
			ZipEngineException ex = new ZipEngineException(_ex, -1, "External application error: " + _ex.Message);
			if (ecm!=null) {
				ZipErrorEventArgs errArgs = new ZipErrorEventArgs();
				errArgs._ErrorCode = ex.b();
				errArgs._Description = ex.a();
				ecm(this, errArgs);
				}
			obj.m(ex);
		}
		}
}

/// <summary>
/// Created in the constructor, used by the forwarding members and event handlers, and disposed in
/// MyDispose.
/// </summary>
internal ZipFileEngine obj;

#endregion
	}
}
