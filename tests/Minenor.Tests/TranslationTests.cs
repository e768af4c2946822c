using System.IO;
using System.Text;
using Minenor.Languages;
using Xunit;

namespace Minenor.Tests
{
	public class TranslationTests
	{
		[Fact]
		public void LoadDicoReadsTheUserCsvAndTranslatesForItsLang()
		{
			TestFolder.Enter();
			string dir = MinenorStaticVars.FlashPath + "\\user\\translation";
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "fr.csv"), "#LANGUAGE;Francais\n#LANG;FR\nVolt;Volt FR\nAmpere;\n", Encoding.UTF8);

			CStr.CreateEmptyDico();
			CStr.LoadDico();

			Assert.Equal("Volt FR", CStr.Translate("Volt", "FR"));
			Assert.Equal("Ampere", CStr.Translate("Ampere", "FR"));   // empty translation keeps the English text
			Assert.Equal("Volt", CStr.Translate("Volt", "EN"));
			Assert.Equal("Volt", CStr.Translate("Volt", "DE"));      // unknown language
		}
	}
}
