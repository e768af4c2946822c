/*
 * Pairs an English string from the constructor with its translations; static arrays are shared.
 */
namespace Minenor.Languages
{
	public class dicoline
	{
		public string english;
		public string[] translations;
		public dicoline(string _english)
		{
			english = _english;
		}
		
		public static string[] LANGArray;
		public static string[] LANGUAGEArray;
	}
}
