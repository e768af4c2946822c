/*
 * Wraps a ZipstreamEngine as a component that compresses and decompresses byte arrays and streams.
 * Properties and methods forward to the engine in obj and rethrow ZipEngineException as
 * IPWorksZipZipstreamException. The constructor creates the engine with this instance, sets
 * starting values and may set rtk_pass. The methods make the one-time ipz80a3.b call guarded by
 * that flag, and Dispose releases the engine before the base cleanup.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using nsoftware.core;


namespace nsoftware.IPWorksZip
{
	/// <summary>
	/// Exception type for this component. The internal constructor wraps a ZipEngineException and
	/// is used by every forwarding member below.
	/// </summary>
	public class IPWorksZipZipstreamException : IPWorksZipException
	{
		public IPWorksZipZipstreamException()
		{
		}

		public IPWorksZipZipstreamException(string msg) : base(msg)
		{
		}

		public IPWorksZipZipstreamException(string msg, System.Exception e) : base(msg, e)
		{
		}

		internal IPWorksZipZipstreamException(ZipEngineException e) : base(e)
		{
		}
	}

	public class Zipstream : System.ComponentModel.Component, IZipstreamOwner
	{
   	#region public Properties
  
	/// <summary>
	/// Getters read from the engine. Setters convert a ZipEngineException into
	/// IPWorksZipZipstreamException, as the next two properties do.
	/// </summary>
	public bool CloseBaseStream { get {return obj.bh(); } set { try { obj.b(value); } catch(ZipEngineException e) { throw new IPWorksZipZipstreamException(e); } } }
	public int CompressionLevel { get {return obj.bb(); } set { try { obj.w(value); } catch(ZipEngineException e) { throw new IPWorksZipZipstreamException(e); } } }
	public ZipstreamStreamFormats StreamFormat { get {return (ZipstreamStreamFormats)obj.be(); } set { try { obj.x((int)value); } catch(ZipEngineException e) { throw new IPWorksZipZipstreamException(e); } } }
	/// <summary>
	/// Designer serialization hook: written out only when the format differs from sfDeflate.
	/// </summary>
	private bool ShouldSerializeStreamFormat() { return StreamFormat != ZipstreamStreamFormats.sfDeflate; }
	#endregion

  #region public Methods
  public byte[] CompressData(byte[] data)  {
	// Same guard as in Zip, but passing 38 and this type to ipz80a3.b. The flag is set only after
	// that call returns, so a throw leaves the next call to retry.
	if (!rtk_pass) {ipz80a3.b(38, typeof(Zipstream), rtk); rtk_pass = true;}try { return obj.cq(data); } catch (ZipEngineException e) { throw new IPWorksZipZipstreamException(e); } }
  
  public string Config(string configurationString)  {
	
	if (!rtk_pass) {ipz80a3.b(38, typeof(Zipstream), rtk); rtk_pass = true;}try { return obj.a1(configurationString); } catch (ZipEngineException e) { throw new IPWorksZipZipstreamException(e); } }
  
  public byte[] DecompressData(byte[] data)  {
	// Returns the engine's result array directly.
	if (!rtk_pass) {ipz80a3.b(38, typeof(Zipstream), rtk); rtk_pass = true;}try { return obj.cp(data); } catch (ZipEngineException e) { throw new IPWorksZipZipstreamException(e); } }
  
  public Stream GetCompressionStream(Stream baseStream)  {
	// Unlike Zip's stream setters, baseStream reaches the engine as a .NET Stream without a
	// StreamConverter step, and the engine's Stream is returned.
	if (!rtk_pass) {ipz80a3.b(38, typeof(Zipstream), rtk); rtk_pass = true;}try { return obj.cn(baseStream); } catch (ZipEngineException e) { throw new IPWorksZipZipstreamException(e); } }
  
  public Stream GetDecompressionStream(Stream baseStream)  {
	if (!rtk_pass) {ipz80a3.b(38, typeof(Zipstream), rtk); rtk_pass = true;}try { return obj.co(baseStream); } catch (ZipEngineException e) { throw new IPWorksZipZipstreamException(e); } }
  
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
		/// Set by the constructor when ipz80o.bb() returns true, or after the first guarded method
		/// call.
		/// </summary>
		private bool rtk_pass = false;

		public Zipstream() : this(null)
		{
		}

		public Zipstream(System.ComponentModel.IContainer container)
		{
			if (container != null)
			{
				container.Add(this);
			}
			try
			{
				// The starting values go through the setters' engine calls: CloseBaseStream true,
				// CompressionLevel 4 and StreamFormat 0.
				obj = new ZipstreamEngine(this, this);
					
					obj.b(true);
				obj.w(4);
				obj.x(0);
				
			}
			catch (ZipEngineException ex)
			{
			}
			//================================BEGIN RUNTIME LICENSE CHECK=====================================
			if (ipz80o.bb())
			{
				// Setting the flag here means the public methods never make the ipz80a3.b call.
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

  
		private string rtk;
		public string RuntimeLicense
		{
			get
			{
				// A stored non-empty value is returned as is. Otherwise ipz80a3.v is asked with 38
				// and this type, any exception is swallowed, and null becomes the empty string.
				if (this.rtk != null && this.rtk.Length > 0 )
				{
					return this.rtk;
				}
				else
				{
					try {
						int chi_ = 0;
						
							this.rtk = ipz80a3.v(38, typeof(Zipstream), ref chi_);
					} catch(System.Exception) {
					}
					return (this.rtk == null) ? "" : this.rtk;
				}
			}
			set
			{
				// Null or empty values are ignored. The value "-" is stored and then cleared to
				// null, so the next read asks ipz80a3.v again.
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
	      get { return "IP*Works! ZIP V8 [Build 3477]"; }
	      set { }
	   	}
	 

		#endregion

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
		

	/// <summary>
	/// Created in the constructor with this instance and released in MyDispose.
	/// </summary>
	internal ZipstreamEngine obj;

	}
}
