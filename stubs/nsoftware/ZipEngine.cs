// Stands in for the IP*Works ZIP engines, written from the wrappers' calls (not from the vendor's code):
// what the engines of Zip, Jar, Tar and Gzip share. The formats themselves are SharpZipLib's.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;

namespace nsoftware.core
{
	/// <summary>
	/// The component's event sink (BeginFile, EndFile, Error, Overwrite, Progress), its lock, Abort, and the errors:
	/// an operation runs under the lock; an error ends it as an ZipEngineException (a ZIPException) that the wrapper turns into
	/// its IPWorksZip...Exception; an exception thrown by an event handler (handed back by the wrapper) ends it too.
	/// </summary>
	internal abstract class ZipEngine
	{
		/// <summary>Error codes: a file or stream failed, the data is not what the format wants, Abort was called, a setting is unknown.</summary>
		internal const int ErrFile = 1, ErrData = 2, ErrAborted = 3, ErrSetting = 4;
		static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		static readonly ConditionalWeakTable<object, ZipEngine> byOwner = new ConditionalWeakTable<object, ZipEngine>();

		protected readonly IZipEntrySink sink;
		protected object sync = new object();
		ZIPException raised;
		volatile bool aborted;
		bool released;

		protected ZipEngine(object owner, object sink)
		{
			this.sink = (IZipEntrySink)sink;
			byOwner.Add(owner, this);
		}

		internal static ZipEngine Of(object owner)
		{
			ZipEngine engine;
			return byOwner.TryGetValue(owner, out engine) ? engine : null;
		}

		internal static string NoConfig(string setting) { throw new ZipEngineException(null, ErrSetting, "Unknown configuration setting: " + setting); }

		protected void Abort() { aborted = true; }
		protected void Raise(ZIPException e) { raised = e; }

		internal void BeginWait()
		{
			if (Monitor.IsEntered(sync)) { released = true; Monitor.Exit(sync); }
		}

		internal void EndWait()
		{
			if (released) { released = false; Monitor.Enter(sync); }
		}

		/// <summary>Runs one method of the component; any failure comes out as a ZIPException.</summary>
		protected void Run(Action operation)
		{
			lock (sync)
			{
				aborted = false;
				raised = null;
				try { operation(); }
				catch (ZIPException) { throw; }
				catch (Exception ex) { throw new ZipEngineException(ex, Code(ex), ex.Message); }
			}
		}

		static int Code(Exception ex) { return ex is IOException || ex is UnauthorizedAccessException ? ErrFile : ErrData; }

		void Check()
		{
			if (aborted) throw new ZipEngineException(null, ErrAborted, "Aborted.");
			ZIPException e = raised;
			raised = null;
			if (e != null) throw e;
		}

		/// <summary>One entry: BeginFile (which may skip it), the work, EndFile; a failure of the work goes to the Error event,
		/// whose handler may ignore it and go on with the next entry.</summary>
		protected void Entry(int index, string name, Action work)
		{
			bool[] skip = new bool[1];
			sink.Handle(index, skip);
			Check();
			if (skip[0]) return;
			try { work(); }
			catch (ZIPException) { throw; }
			catch (Exception ex)
			{
				bool[] ignore = new bool[1];
				sink.Handle(ex.Message, Code(ex), index, name, ignore);
				Check();
				if (!ignore[0]) throw new ZipEngineException(ex, Code(ex), ex.Message);
			}
			sink.Handle(index);
			Check();
		}

		/// <summary>The file to write for an extracted entry, or null when it exists and is not to be overwritten
		/// (the Overwrite event may change both the name and the choice).</summary>
		protected string Overwrite(string path, bool overwrite)
		{
			if (!File.Exists(path)) return path;
			string[] name = { path };
			bool[] yes = { overwrite };
			sink.Handle(name, yes);
			Check();
			return yes[0] ? name[0] : null;
		}

		/// <summary>Copies an entry's data, with a Progress event per block.</summary>
		protected void Copy(Stream from, Stream to, string name, long total)
		{
			byte[] buffer = new byte[65536];
			long done = 0;
			int n;
			while ((n = from.Read(buffer, 0, buffer.Length)) > 0)
			{
				to.Write(buffer, 0, n);
				done += n;
				sink.Handle(ZipBytes.e(buffer, 0, n), name, done, total > 0 ? (int)(done * 100 / total) : 100);
				Check();
			}
		}

		/// <summary>Creates an extracted file (and its folders).</summary>
		protected static Stream Create(string path)
		{
			string folder = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
			return File.Create(path);
		}

		/// <summary>Where an entry is extracted: its name (with '/' folders) under the extract path.</summary>
		protected static string Target(string folder, string name) { return Path.Combine(folder, name.Replace('/', Path.DirectorySeparatorChar)); }

		internal static long Millis(DateTime time) { return (long)(time.ToUniversalTime() - epoch).TotalMilliseconds; }
		internal static DateTime Time(long millis) { return epoch.AddMilliseconds(millis).ToLocalTime(); }

		/// <summary>Whether a name matches one of the masks (separated by '|', wildcards * and ?), by its full name or its file name.</summary>
		internal static bool Matches(string masks, string name)
		{
			string file = name.TrimEnd('/').Substring(name.TrimEnd('/').LastIndexOf('/') + 1);
			foreach (string mask in Masks(masks))
			{
				Regex re = new Regex("^" + Regex.Escape(mask).Replace("\\*", ".*").Replace("\\?", ".") + "/?$", RegexOptions.IgnoreCase);
				if (re.IsMatch(name) || re.IsMatch(file)) return true;
			}
			return false;
		}

		internal static string[] Masks(string masks) { return (masks ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries); }
	}
}
