/*
 * Defines the exception type and event argument classes for tar operations, matching the Jar
 * versions field for field. Each args class exposes read-only properties over internal fields,
 * which code in this assembly fills before raising an event. Skip, Ignore, and both Overwrite
 * fields are writable, so a handler can set them and the raiser can read its answer back. The
 * exception's internal constructor turns an engine failure into this public type.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Web;
using System.Windows.Forms;
namespace nsoftware.IPWorksZip{
	public class IPWorksZipTarException : IPWorksZipException
	{
	  public IPWorksZipTarException() : base()
	  { }

	  public IPWorksZipTarException(String msg) : base(msg)
	  { }

	  public IPWorksZipTarException(String msg, Exception e) : base(msg, e)
	  { }

	  internal IPWorksZipTarException(nsoftware.core.ZipEngineException e) : base(e)
	  { }
	}
	/// <summary>
	/// Index identifies the entry; Skip is the only field a handler can change.
	/// </summary>
	public class TarBeginFileEventArgs : System.EventArgs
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

		public TarBeginFileEventArgs() : base()
		{}
	}

	public class TarEndFileEventArgs : System.EventArgs
	{

		public int Index {
			get {
				int retVal = _Index;
				return retVal;
			}
		}
		internal int _Index = 0;


		public TarEndFileEventArgs() : base()
		{}
	}

	/// <summary>
	/// Description, ErrorCode, Index and Filename are set by the raiser; a handler answers only
	/// through Ignore.
	/// </summary>
	public class TarErrorEventArgs : System.EventArgs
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


		public TarErrorEventArgs() : base()
		{}
	}

	/// <summary>
	/// Both properties are settable, so a handler can change the proposed name as well as the
	/// overwrite decision.
	/// </summary>
	public class TarOverwriteEventArgs : System.EventArgs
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


		public TarOverwriteEventArgs() : base()
		{}
	}

	public class TarProgressEventArgs : System.EventArgs
	{

		public byte[] DataB {
			get {
				byte[] retVal = _DataB;
				return retVal;
			}
		}
		internal byte[] _DataB = null;

		/// <summary>
		/// Built from DataB through the same byte-to-string conversion as the Jar version,
		/// producing a new string on every read.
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


		public TarProgressEventArgs() : base()
		{}
	}

}
