/*
 * Exercises the business-rules library against real files: preferences and the AscConverter
 * settings are saved and loaded again, history items round-trip through an XML file, and zip
 * archives are created and extracted. Each test instance works in its own temporary folder, made
 * in the constructor and deleted with all its contents in Dispose. Tests that must use a fixed
 * per-user file go through WithoutFile, which moves any existing file aside for the test and puts
 * it back afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PDFSnSBizRules;
using PDFSnSBizRules.FileSignSeal;
using Xunit;

namespace PDFSnS.Tests
{
    public class BizRulesTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID in N form (32 hex digits, no dashes) keeps apart the folders of different
        /// test instances, since xUnit makes a new instance for each test.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "bizrules-" + Guid.NewGuid().ToString("N"));

        public BizRulesTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>Runs the test on a first run, and puts back the user's own file afterwards.</summary>
        private static void WithoutFile(string path, Action test)
        {
            string backup = path + ".test-backup";
            if (File.Exists(path))
                File.Move(path, backup);
            try
            {
                test();
            }
            finally
            {
                // The finally block deletes whatever the test left at path, then restores the
                // backup only if one was made, so a user who had no file ends with none, even when
                // the test fails.
                File.Delete(path);
                if (File.Exists(backup))
                    File.Move(backup, path);
            }
        }

        [Fact]
        public void Preferences_FirstRunCreatesTheDefaults_AndASavedChangeIsLoadedAgain()
        {
            WithoutFile(PreferencesSingleton.PreferencesPath, () =>
            {
                // With no file on disk, Load writes the defaults out, so the file exists
                // afterwards and InstantOperation starts as false.
                PreferencesSingleton.Instance.Load();
                Assert.True(File.Exists(PreferencesSingleton.PreferencesPath));
                Assert.False(PreferencesSingleton.Instance.Preferences.MiscSettings.InstantOperation);

                PreferencesSingleton.Instance.Preferences.MiscSettings.InstantOperation = true;
                PreferencesSingleton.Instance.Save();
                PreferencesSingleton.Instance.Load();

                Assert.True(PreferencesSingleton.Instance.Preferences.MiscSettings.InstantOperation);
            });
            // Loads again outside WithoutFile, so the singleton holds the user's restored
            // preferences rather than the ones this test saved.
            PreferencesSingleton.Instance.Load();
        }

        [Fact]
        public void History_ItemsSavedAreReadBack()
        {
            string path = Path.Combine(_folder, "History", "History_2007.xml");
            // Neither the History subfolder nor the file exists yet; Load returns an empty list
            // for it, and the save must then create the folder for the item to be read back.
            Assert.Empty(History.Load(path));

            History.SaveHistoryItems(new List<HistoryItem> { new HistoryItem { FileName = "a.pdf", Action = HistoryItem.PDFSnSAction.SignAndSeal, Status = HistoryItem.PDFSnSActionStatus.Failure } }, path);

            HistoryItem item = Assert.Single(History.Load(path));
            Assert.Equal("a.pdf", item.FileName);
            Assert.Equal(HistoryItem.PDFSnSAction.SignAndSeal, item.Action);
            Assert.Equal(HistoryItem.PDFSnSActionStatus.Failure, item.Status);
        }

        [Fact]
        public void AscConverterSettings_AChangedValueSurvivesSaveAndReload()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\AscConverter\\AscConverter.xml";
            // The folder is created first so that File.WriteAllText can seed the settings file.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AscConverter"));
            WithoutFile(path, () =>
            {
                // Seeds the file with SignPDF set to 0, which GetBooleanValue reads as false.
                File.WriteAllText(path, "<Options><entry key=\"SignPDF\">0</entry></Options>");
                AscConverterSettings settings = AscConverterSettings.Instance;
                settings.ReloadSettings();
                Assert.False(settings.GetBooleanValue("SignPDF"));

                // The value is set to 1 and saved, then set to 0 in memory only; reading back 1
                // after ReloadSettings shows the reload takes the value from disk, not the one in
                // memory.
                settings["SignPDF"] = "1";
                settings.SaveSettings();
                settings["SignPDF"] = "0";
                settings.ReloadSettings();

                Assert.True(settings.GetBooleanValue("SignPDF"));
            });
        }

        [Fact]
        public void Zip_CreatedFilesAreExtracted_AndAnEntryOutsideTheFolderStopsExtraction()
        {
            string file = Path.Combine(_folder, "note.txt");
            File.WriteAllText(file, "hello");
            string zip = Path.Combine(_folder, "files.zip");
            // The file is stored under its bare name, since extracting into out yields
            // out/note.txt.
            Assert.True(ZipManager.CreateZip(new List<string> { file }, zip));

            using (FileStream stream = File.OpenRead(zip))
                Assert.True(ZipManager.ExtractZip(stream, Path.Combine(_folder, "out")));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(_folder, "out", "note.txt")));

            string evil = Path.Combine(_folder, "evil.zip");
            using (Ionic.Zip.ZipFile archive = new Ionic.Zip.ZipFile())
            {
                // Extracted as written, ../escaped.txt would land in _folder itself, beside out2;
                // ExtractZip returns false instead, and no such file appears.
                archive.AddEntry("../escaped.txt", "x");
                archive.Save(evil);
            }
            using (FileStream stream = File.OpenRead(evil))
                Assert.False(ZipManager.ExtractZip(stream, Path.Combine(_folder, "out2")));
            Assert.False(File.Exists(Path.Combine(_folder, "escaped.txt")));
        }
    }
}
