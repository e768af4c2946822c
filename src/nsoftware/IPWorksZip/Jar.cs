/*
 * Wraps an archive engine in a designer-friendly component that holds jar settings, runs
 * operations, and raises .NET events for the engine's callbacks. The constructor creates the
 * engine with this Jar as both owner and entry sink, then applies default settings. Each property
 * get or set is forwarded to the engine. Each public method forwards one operation and rethrows
 * engine failures as IPWorksZipJarException. While an operation runs, the engine calls back
 * through the explicit IZipEntrySink.Handle overloads, which raise the matching events, on the
 * InvokeThrough control's thread if one is set, and copy any handler answers back through
 * one-element arrays.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Web;
using System.Windows.Forms;
namespace nsoftware.IPWorksZip{
	public class IPWorksZipJarException : IPWorksZipException
	{
	  public IPWorksZipJarException() : base()
	  { }

	  public IPWorksZipJarException(String msg) : base(msg)
	  { }

	  public IPWorksZipJarException(String msg, Exception e) : base(msg, e)
	  { }

	  /// <summary>
	  /// Lets assembly code rethrow an engine failure as the public exception type, keeping its
	  /// details through the base constructor.
	  /// </summary>
	  internal IPWorksZipJarException(nsoftware.core.ZipEngineException e) : base(e)
	  { }
	}
	/// <summary>
	/// Raised before an entry is handled; Skip starts with the engine's value and whatever the
	/// handler leaves in it is handed back to the engine.
	/// </summary>
	public class JarBeginFileEventArgs : System.EventArgs
	{

		public int Index {
			get {
				int retVal = _Index;
				return retVal;
			}
		}
		internal int _Index = 0;

		public bool Skip {
			get {
				bool retVal = _Skip;
				return retVal;
			}
			set {
				_Skip = value;
			}
		}
		internal bool _Skip = false;

		public JarBeginFileEventArgs() : base()
		{}
	}

	public class JarEndFileEventArgs : System.EventArgs
	{

		public int Index {
			get {
				int retVal = _Index;
				return retVal;
			}
		}
		internal int _Index = 0;


		public JarEndFileEventArgs() : base()
		{}
	}

	/// <summary>
	/// Only Ignore is writable; a handler sets it to send its answer back to the engine, and the
	/// other fields are filled by assembly code before the event fires.
	/// </summary>
	public class JarErrorEventArgs : System.EventArgs
	{

		public string Description {
			get {
				string retVal = _Description;
				return retVal;
			}
		}
		internal string _Description = null;

		public int ErrorCode {
			get {
				int retVal = _ErrorCode;
				return retVal;
			}
		}
		internal int _ErrorCode = 0;

		public int Index {
			get {
				int retVal = _Index;
				return retVal;
			}
		}
		internal int _Index = 0;

		public string Filename {
			get {
				string retVal = _Filename;
				return retVal;
			}
		}
		internal string _Filename = null;

		public bool Ignore {
			get {
				bool retVal = _Ignore;
				return retVal;
			}
			set {
				_Ignore = value;
			}
		}
		internal bool _Ignore = false;


		public JarErrorEventArgs() : base()
		{}
	}

	/// <summary>
	/// Both fields are writable: the engine's proposed name and overwrite flag arrive here, and the
	/// handler's final values are copied back after the event returns.
	/// </summary>
	public class JarOverwriteEventArgs : System.EventArgs
	{

		public string Filename {
			get {
				string retVal = _Filename;
				return retVal;
			}
			set {
				_Filename = value;
			}
		}
		internal string _Filename = null;

		public bool Overwrite {
			get {
				bool retVal = _Overwrite;
				return retVal;
			}
			set {
				_Overwrite = value;
			}
		}
		internal bool _Overwrite = false;


		public JarOverwriteEventArgs() : base()
		{}
	}

	/// <summary>
	/// Carries a progress callback; the byte array is the engine's own buffer, so DataB exposes
	/// that same array.
	/// </summary>
	public class JarProgressEventArgs : System.EventArgs
	{

		public byte[] DataB {
			get {
				byte[] retVal = _DataB;
				return retVal;
			}
		}
		internal byte[] _DataB = null;

		/// <summary>
		/// Converted from DataB on every read, so repeated reads build new strings; a handler
		/// needing raw bytes should use DataB.
		/// </summary>
		public string Data {
			get {
				string retVal = nsoftware.core.j2cs.JavaUtils.bytesToString(DataB);
				return retVal;
			}
		}

		public string Filename {
			get {
				string retVal = _Filename;
				return retVal;
			}
		}
		internal string _Filename = null;

		public long BytesProcessed {
			get {
				long retVal = _BytesProcessed;
				return retVal;
			}
		}
		internal long _BytesProcessed = 0;

		public int PercentProcessed {
			get {
				int retVal = _PercentProcessed;
				return retVal;
			}
		}
		internal int _PercentProcessed = 0;


		public JarProgressEventArgs() : base()
		{}
	}



	public class Jar : System.ComponentModel.Component, nsoftware.core.IJarOwner, nsoftware.core.IZipEntrySink
	{
		/// <summary>
		/// Every property and method delegates to this engine; it stays null only if the engine
		/// constructor itself throws.
		/// </summary>
		internal nsoftware.core.JarEngine obj;
		private string rtk;
		private static readonly object licenseManagerLock = new object();

		private static Object GetHttpContextBase() {
			{
				System.Object context;
				return context = null;
			}
		}

		private static Object GetHttpContext() {
			try {
				return GetHttpContextBase();
			} catch {
				return null;
			}
		}
		public Jar()
			: this(null)
		{}
		/// <summary>
		/// Once true, public methods skip their one-time call that passes rtk; it is set either in
		/// the constructor or after the first such call returns.
		/// </summary>
		private bool rtk_pass = false;

		public Jar(System.ComponentModel.IContainer container)
		{
			if (container != null) {
				container.Add(this);
			}

			// A ZipEngineException here is swallowed, so construction always succeeds; settings
			// applied before a failing call stay in place.
			try {
				// The Jar is passed twice: once as owner and once as the sink that receives the
				// Handle callbacks below.
				obj = new nsoftware.core.JarEngine(this, this);
				// These defaults map through the property setters: ArchiveFile, ExcludedFiles,
				// ExtractToPath and ManifestFile empty, CompressionLevel 4, OverwriteFiles and
				// RecurseSubdirectories true.
				obj.ba("");
				obj.aa(4);
				obj.ap("");
				obj.aq("");
				obj.af("");
				obj.f(true);
				obj.e(true);
			}
			catch (nsoftware.core.ZipEngineException) {
				//do nothing
			}

			if (nsoftware.core.ipz80o.bb()) {
				rtk_pass = true;
			}
		}

		private void MyDispose(){
			obj.Dispose();
		}

		/// <summary>
		/// Setting null or empty is ignored. Setting "-" first stores "-" because its length is 1,
		/// then the next check clears it to null.
		/// </summary>
		public string RuntimeLicense   
		{    
			set 
			{		
				if (value != null && value.Length > 0)
					rtk = value;
				if (value == "-")
					rtk = null;
			}

			// A non-empty stored value is returned as is. Otherwise a lookup result is cached in
			// rtk, any exception is swallowed, and null becomes "", so callers never see null.
			get
			{
				if (rtk != null && rtk.Length > 0)
					return rtk;

				try {
					int ret_code = 0;
					rtk = nsoftware.core.ipz80a3.v(33, typeof(Jar), ref ret_code);
				}
				catch (Exception) { }

				return (rtk == null) ? "" : rtk;
			}
		}


		/// <summary>
		/// The base Dispose runs in finally, so it still runs if disposing the engine throws; the
		/// engine is disposed whatever the disposing flag is.
		/// </summary>
		protected override void Dispose(bool disposing) {
			try {
				this.MyDispose();
			} finally {
				base.Dispose(disposing);
			}
		}


		public String About {
			get {
				String retVal = "IP*Works! ZIP V8 [Build 3477]";
				return retVal;
			}

			set {
			}
		}

		// Events
		public delegate void OnBeginFileHandler (object sender, JarBeginFileEventArgs e);
		public event OnBeginFileHandler OnBeginFile;

		public delegate void OnEndFileHandler (object sender, JarEndFileEventArgs e);
		public event OnEndFileHandler OnEndFile;

		public delegate void OnErrorHandler (object sender, JarErrorEventArgs e);
		public event OnErrorHandler OnError;

		public delegate void OnOverwriteHandler (object sender, JarOverwriteEventArgs e);
		public event OnOverwriteHandler OnOverwrite;

		public delegate void OnProgressHandler (object sender, JarProgressEventArgs e);
		public event OnProgressHandler OnProgress;

		/// <summary>
		/// When set and InvokeRequired is true on it, the event handlers below are run on this
		/// control's thread instead of the engine's calling thread.
		/// </summary>
		private System.Windows.Forms.Control invoker;

		public System.Windows.Forms.Control InvokeThrough {
			get {
				System.Windows.Forms.Control retVal = invoker;
				return retVal;
			}
			set {
				invoker = value;
			}
		}

		/// <summary>
		/// Both directions go straight to the engine; nothing is stored on the Jar itself.
		/// </summary>
		public object SyncRoot {
			get {
				object retVal = obj.cg();
				return retVal;
			}
			set {
				obj.a8(value);
			}
		}

		/// <summary>
		/// Called by the engine before each entry; skip is a one-element array used as an in-out
		/// flag. With no subscriber, the array is left untouched, so the engine keeps its own
		/// value.
		/// </summary>
		void nsoftware.core.IZipEntrySink.Handle(int index, bool[] skip) {
			if (OnBeginFile != null) {
				JarBeginFileEventArgs e = new JarBeginFileEventArgs();
					e._Index = index;
					e._Skip = skip[0];
				try {
					// BeginInvoke queues the handler on the control's thread, and this thread
					// polls every 10 ms until it finishes. EndInvoke then rethrows any handler
					// exception into the catch below. EndWait sits in finally so it is paired with
					// BeginWait even on failure.
					if (invoker != null && invoker.InvokeRequired) {
						nsoftware.core.j2cs.ThreadSync.BeginWait(this);
						try {
							IAsyncResult ar = invoker.BeginInvoke(OnBeginFile, new Object[]{this, e});
							while (!ar.IsCompleted) nsoftware.core.ThreadUtils.Sleep(this, 10);
							invoker.EndInvoke(ar);
						} finally {
							nsoftware.core.j2cs.ThreadSync.EndWait(this);
						}
					}
					else OnBeginFile(this, e);
				}
				catch (Exception ee) {
					// A handler exception is wrapped with code -1 and an "External application
					// error" prefix. OnError is raised directly on this thread, not marshaled, and
					// then the wrapped exception is passed to the engine.
					nsoftware.core.ZipEngineException me = new nsoftware.core.ZipEngineException(ee, -1, "External application error: " + ee.Message);
					if (OnError != null) {
						JarErrorEventArgs eee = new JarErrorEventArgs();
						eee._ErrorCode = me.b();
						eee._Description = me.a();
						OnError(this, eee);
					}
					obj.m(me);
				}
				// This runs after the catch too, so a handler that throws still returns whatever
				// Skip held at that moment.
				skip[0] = e._Skip;
			}
		}

		/// <summary>
		/// Called by the engine after an entry; it has no output, so nothing is copied back.
		/// </summary>
		void nsoftware.core.IZipEntrySink.Handle(int index) {
			if (OnEndFile != null) {
				JarEndFileEventArgs e = new JarEndFileEventArgs();
					e._Index = index;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						nsoftware.core.j2cs.ThreadSync.BeginWait(this);
						try {
							IAsyncResult ar = invoker.BeginInvoke(OnEndFile, new Object[]{this, e});
							while (!ar.IsCompleted) nsoftware.core.ThreadUtils.Sleep(this, 10);
							invoker.EndInvoke(ar);
						} finally {
							nsoftware.core.j2cs.ThreadSync.EndWait(this);
						}
					}
					else OnEndFile(this, e);
				}
				catch (Exception ee) {
					nsoftware.core.ZipEngineException me = new nsoftware.core.ZipEngineException(ee, -1, "External application error: " + ee.Message);
					if (OnError != null) {
						JarErrorEventArgs eee = new JarErrorEventArgs();
						eee._ErrorCode = me.b();
						eee._Description = me.a();
						OnError(this, eee);
					}
					obj.m(me);
				}
			}
		}

		/// <summary>
		/// Called by the engine for an entry-level error; ignore[0] carries the engine's default in
		/// and the handler's choice out.
		/// </summary>
		void nsoftware.core.IZipEntrySink.Handle(string description, int errorCode, int index, string filename, bool[] ignore) {
			if (OnError != null) {
				JarErrorEventArgs e = new JarErrorEventArgs();
					e._Description = description;
					e._ErrorCode = errorCode;
					e._Index = index;
					e._Filename = filename;
					e._Ignore = ignore[0];
				try {
					if (invoker != null && invoker.InvokeRequired) {
						nsoftware.core.j2cs.ThreadSync.BeginWait(this);
						try {
							IAsyncResult ar = invoker.BeginInvoke(OnError, new Object[]{this, e});
							while (!ar.IsCompleted) nsoftware.core.ThreadUtils.Sleep(this, 10);
							invoker.EndInvoke(ar);
						} finally {
							nsoftware.core.j2cs.ThreadSync.EndWait(this);
						}
					}
					else OnError(this, e);
				}
				catch (Exception ee) {
					// Here OnError is not raised again for a throwing OnError handler, which
					// avoids re-entering the same handler; the failure only goes to the engine.
					nsoftware.core.ZipEngineException me = new nsoftware.core.ZipEngineException(ee, -1, "External application error: " + ee.Message);
					obj.m(me);
				}
				ignore[0] = e._Ignore;
			}
		}

		/// <summary>
		/// Both filename and overwrite are one-element arrays, so the handler may replace the
		/// target name as well as the overwrite decision.
		/// </summary>
		void nsoftware.core.IZipEntrySink.Handle(string[] filename, bool[] overwrite) {
			if (OnOverwrite != null) {
				JarOverwriteEventArgs e = new JarOverwriteEventArgs();
					e._Filename = filename[0];
					e._Overwrite = overwrite[0];
				try {
					if (invoker != null && invoker.InvokeRequired) {
						nsoftware.core.j2cs.ThreadSync.BeginWait(this);
						try {
							IAsyncResult ar = invoker.BeginInvoke(OnOverwrite, new Object[]{this, e});
							while (!ar.IsCompleted) nsoftware.core.ThreadUtils.Sleep(this, 10);
							invoker.EndInvoke(ar);
						} finally {
							nsoftware.core.j2cs.ThreadSync.EndWait(this);
						}
					}
					else OnOverwrite(this, e);
				}
				catch (Exception ee) {
					nsoftware.core.ZipEngineException me = new nsoftware.core.ZipEngineException(ee, -1, "External application error: " + ee.Message);
					if (OnError != null) {
						JarErrorEventArgs eee = new JarErrorEventArgs();
						eee._ErrorCode = me.b();
						eee._Description = me.a();
						OnError(this, eee);
					}
					obj.m(me);
				}
				// Written back even when the handler threw; with no subscriber, both arrays keep
				// the engine's values.
				filename[0] = e._Filename;
				overwrite[0] = e._Overwrite;
			}
		}

		/// <summary>
		/// The progress data array is handed to the handler without copying; only marshaling and
		/// error wrapping are added.
		/// </summary>
		void nsoftware.core.IZipEntrySink.Handle(byte[] data, string filename, long bytesProcessed, int percentProcessed) {
			if (OnProgress != null) {
				JarProgressEventArgs e = new JarProgressEventArgs();
					e._DataB = data;
					e._Filename = filename;
					e._BytesProcessed = bytesProcessed;
					e._PercentProcessed = percentProcessed;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						nsoftware.core.j2cs.ThreadSync.BeginWait(this);
						try {
							IAsyncResult ar = invoker.BeginInvoke(OnProgress, new Object[]{this, e});
							while (!ar.IsCompleted) nsoftware.core.ThreadUtils.Sleep(this, 10);
							invoker.EndInvoke(ar);
						} finally {
							nsoftware.core.j2cs.ThreadSync.EndWait(this);
						}
					}
					else OnProgress(this, e);
				}
				catch (Exception ee) {
					nsoftware.core.ZipEngineException me = new nsoftware.core.ZipEngineException(ee, -1, "External application error: " + ee.Message);
					if (OnError != null) {
						JarErrorEventArgs eee = new JarErrorEventArgs();
						eee._ErrorCode = me.b();
						eee._Description = me.a();
						OnError(this, eee);
					}
					obj.m(me);
				}
			}
		}


		// Local Properties
	  
		public JARFileList Files {
			// A new list wrapper around the engine's collection is built on every read.
			get {
				JARFileList retVal = new JARFileList(obj.bp(), false);
				return retVal;
			}
		}


		public string ArchiveFile {
			get {
				String retVal = obj.b6();
				return retVal;
			}
			// Like every setter below, an engine rejection surfaces as IPWorksZipJarException with
			// the engine exception's details.
			set {
				try {
					obj.ba(value);
				}
				catch (nsoftware.core.ZipEngineException e) {
					throw new IPWorksZipJarException(e);
				}
			}
		}

		public int CompressionLevel {
			get {
				// Starts at 4 from the constructor defaults; range checks, if any, happen in the
				// engine and surface through the setter's exception.
				int retVal = obj.b4();
				return retVal;
			}
			set {
				try {
					obj.aa(value);
				}
				catch (nsoftware.core.ZipEngineException e) {
					throw new IPWorksZipJarException(e);
				}
			}
		}

		public string ExcludedFiles {
			get {
				String retVal = obj.b1();
				return retVal;
			}
			set {
				try {
					obj.ap(value);
				}
				catch (nsoftware.core.ZipEngineException e) {
					throw new IPWorksZipJarException(e);
				}
			}
		}

		public string ExtractToPath {
			get {
				String retVal = obj.bz();
				return retVal;
			}
			set {
				try {
					obj.aq(value);
				}
				catch (nsoftware.core.ZipEngineException e) {
					throw new IPWorksZipJarException(e);
				}
			}
		}

		public string ManifestFile {
			get {
				String retVal = obj.bh();
				return retVal;
			}
			set {
				try {
					obj.af(value);
				}
				catch (nsoftware.core.ZipEngineException e) {
					throw new IPWorksZipJarException(e);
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
				catch (nsoftware.core.ZipEngineException e) {
					throw new IPWorksZipJarException(e);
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
				catch (nsoftware.core.ZipEngineException e) {
					throw new IPWorksZipJarException(e);
				}
			}
		}



	  
		/// <summary>
		/// Every public method below follows the same pattern: the one-time rtk call if rtk_pass is
		/// false, then one engine call with engine errors rethrown as IPWorksZipJarException.
		/// </summary>
		public void Abort() {
			if (!rtk_pass) {
				// If this call throws, rtk_pass stays false, so the call is tried again on the
				// next public method.
				nsoftware.core.ipz80a3.b(33, typeof(Jar), rtk);
				rtk_pass = true;
			}
			try {
				obj.x();
			}
			catch (nsoftware.core.ZipEngineException e) {
				throw new IPWorksZipJarException(e);
			}
		}

		public void AppendFiles() {
			if (!rtk_pass) {
				nsoftware.core.ipz80a3.b(33, typeof(Jar), rtk);
				rtk_pass = true;
			}
			try {
				obj.bt();
			}
			catch (nsoftware.core.ZipEngineException e) {
				throw new IPWorksZipJarException(e);
			}
		}

		public void Compress() {
			if (!rtk_pass) {
				nsoftware.core.ipz80a3.b(33, typeof(Jar), rtk);
				rtk_pass = true;
			}
			try {
				obj.bc();
			}
			catch (nsoftware.core.ZipEngineException e) {
				throw new IPWorksZipJarException(e);
			}
		}

	  
		/// <summary>
		/// Returns whatever string the engine produces for the given configuration string.
		/// </summary>
		public string Config(string configurationString) {
			if (!rtk_pass) {
				nsoftware.core.ipz80a3.b(33, typeof(Jar), rtk);
				rtk_pass = true;
			}
			string sRet;
			try {
				sRet = obj.a1(configurationString);
			}
			catch (nsoftware.core.ZipEngineException e) {
				throw new IPWorksZipJarException(e);
			}
			return sRet;
		}

		public void Delete(string filenames) {
			if (!rtk_pass) {
				nsoftware.core.ipz80a3.b(33, typeof(Jar), rtk);
				rtk_pass = true;
			}
			try {
				obj.ag(filenames);
			}
			catch (nsoftware.core.ZipEngineException e) {
				throw new IPWorksZipJarException(e);
			}
		}

		public void Extract(string filenames) {
			if (!rtk_pass) {
				nsoftware.core.ipz80a3.b(33, typeof(Jar), rtk);
				rtk_pass = true;
			}
			try {
				obj.am(filenames);
			}
			catch (nsoftware.core.ZipEngineException e) {
				throw new IPWorksZipJarException(e);
			}
		}

		public void ExtractAll() {
			if (!rtk_pass) {
				nsoftware.core.ipz80a3.b(33, typeof(Jar), rtk);
				rtk_pass = true;
			}
			try {
				obj.bx();
			}
			catch (nsoftware.core.ZipEngineException e) {
				throw new IPWorksZipJarException(e);
			}
		}

		public void IncludeFiles(string filenames) {
			if (!rtk_pass) {
				nsoftware.core.ipz80a3.b(33, typeof(Jar), rtk);
				rtk_pass = true;
			}
			try {
				obj.ao(filenames);
			}
			catch (nsoftware.core.ZipEngineException e) {
				throw new IPWorksZipJarException(e);
			}
		}

		public void Reset() {
			if (!rtk_pass) {
				nsoftware.core.ipz80a3.b(33, typeof(Jar), rtk);
				rtk_pass = true;
			}
			try {
				obj.bj();
			}
			catch (nsoftware.core.ZipEngineException e) {
				throw new IPWorksZipJarException(e);
			}
		}

		public void Scan() {
			if (!rtk_pass) {
				nsoftware.core.ipz80a3.b(33, typeof(Jar), rtk);
				rtk_pass = true;
			}
			try {
				obj.bd();
			}
			catch (nsoftware.core.ZipEngineException e) {
				throw new IPWorksZipJarException(e);
			}
		}

		/// <summary>
		/// The .NET stream is converted to the engine's stream type before it is handed over;
		/// SetArchiveOutputStream does the same for output.
		/// </summary>
		public void SetArchiveInputStream(System.IO.Stream archiveStream) {
			if (!rtk_pass) {
				nsoftware.core.ipz80a3.b(33, typeof(Jar), rtk);
				rtk_pass = true;
			}
			try {
				obj.a5(nsoftware.core.j2cs.StreamConverter.System2JavaStream(archiveStream));
			}
			catch (nsoftware.core.ZipEngineException e) {
				throw new IPWorksZipJarException(e);
			}
		}

		public void SetArchiveOutputStream(System.IO.Stream archiveStream) {
			if (!rtk_pass) {
				nsoftware.core.ipz80a3.b(33, typeof(Jar), rtk);
				rtk_pass = true;
			}
			try {
				obj.a4(nsoftware.core.j2cs.StreamConverter.System2JavaStream(archiveStream));
			}
			catch (nsoftware.core.ZipEngineException e) {
				throw new IPWorksZipJarException(e);
			}
		}

	}
}
