/*
 * Checks that PSSLanguageManager starts in English with texts from the shipped file. It then
 * switches to a .lng file written into the Languages folder beside the test binaries and returns
 * to English afterwards.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace PDFSnS.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void Texts_ComeFromTheShippedEnglishFile_AndFollowALanguageSwitch()
        {
            PSSLanguageManager plm = PSSLanguageManager.Instance;
            Assert.Equal("English", plm.CurrentLanguage);
            Assert.Equal("Close", plm["BTN_CLOSE"]);

            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages", "TestLanguage.lng");
            // The file holds KEY=text lines and is written as UTF-8 so the ß is kept.
            File.WriteAllText(file, "BTN_CLOSE=Schließen\n", Encoding.UTF8);
            try
            {
                Assert.Contains("TestLanguage", plm.Languages);
                plm.CurrentLanguage = "TestLanguage";
                Assert.Equal("Schließen", plm["BTN_CLOSE"]);
                // A key the file lacks reads as the key, never null.
                Assert.Equal("BTN_CANCEL", plm["BTN_CANCEL"]);
            }
            finally
            {
                // Instance is shared by the whole process, so English is restored even when an
                // assertion fails and later tests still see it.
                plm.CurrentLanguage = "English";
                File.Delete(file);
            }
            Assert.Equal("Close", plm["BTN_CLOSE"]);
        }
    }
}
