using System;
using System.IO;

namespace Minenor.Tests
{
	/// <summary>
	/// The program reads and writes its files under relative Windows-style names ("\FlashDisk\user\translation"...):
	/// every test runs in one scratch working folder so that these files never land in the repository.
	/// </summary>
	public static class TestFolder
	{
		static readonly object gate = new object();
		static string folder;

		public static string Enter()
		{
			lock (gate)
			{
				if (folder == null)
				{
					folder = Path.Combine(Path.GetTempPath(), "minenor-tests-" + Guid.NewGuid().ToString("N"));
					Directory.CreateDirectory(folder);
					Environment.CurrentDirectory = folder;
				}
				return folder;
			}
		}
	}
}
