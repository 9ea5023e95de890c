/*
 * Drives the main window's preference, language, style, history, licence, about and help commands
 * in this process, with modal dialogs answered from Answer whenever it runs. Answer records the
 * string fields of each message box into _messages and clicks OK. It hands any other modal dialog
 * to _answer, which a test sets before the command it calls, or clicks OK when _answer is unset.
 * Each test instance gets its own temporary folder and an emptied user data folder held by
 * _userData. Tests that need the window call Start first, and Started counts the window as up once
 * its history list exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using PDFSnS;
using PDFSnSBizRules;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>
    /// The main program's tools, language, history, licence and help commands, from its window in
    /// this process, on an empty data folder (the user's own is put aside meanwhile).
    /// </summary>
    public class PreferencesTests : MainWindowTest
    {
        /// <summary>
        /// Field initializers run before the base constructor, so the user data folder is set aside
        /// before any of the base's setup runs.
        /// </summary>
        private readonly UserDataFolder _userData = new UserDataFolder();
        // Texts of the message boxes shown, and what answers the other modal dialogs (default: OK).
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// A callback may replace _answer while it runs, so the next dialog met gets a different
        /// answer; the import test relies on this.
        /// </summary>
        private Action<Form> _answer;

        /// <summary>
        /// A new GUID for each instance gives each test its own temporary folder, so files written
        /// by one test never meet another's.
        /// </summary>
        public PreferencesTests() : base(Path.Combine(Path.GetTempPath(), "pss-prefs-" + Guid.NewGuid().ToString("N")), false)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
            // Runs after base.Dispose, so the user data folder is handed back only once the base's
            // teardown has finished.
            _userData.Dispose();
        }

        protected override void Answer(object sender, EventArgs e)
        {
            // ToList takes a snapshot first, because answering a dialog can close it and change
            // Application.OpenForms while the list is being walked; the main window itself is
            // never answered.
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is MainForm)).ToList())
            {
                if (dialog.GetType().Name == "MessageBoxForm")
                {
                    // The message text is read by reflection from every string field of the form
                    // and joined with '|', so asserts can find a language entry anywhere in it.
                    _messages.Add(string.Join("|", dialog.GetType().GetFields(Any).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(dialog))));
                    dialog.DialogResult = DialogResult.OK;
                }
                else if (_answer != null)
                    _answer(dialog);
                else
                    dialog.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>The first-run preferences (loaded once a process, so an earlier test's may be gone).</summary>
        protected override void Prepare()
        {
            // Reloads from the emptied data folder, so each test starts from first-run preferences
            // whatever an earlier test saved.
            PreferencesSingleton.Instance.Load();
        }

        protected override bool Started()
        {
            // The window counts as ready once its history list field, read by name, is set.
            return Field<object>(_window, "_historyItems") != null;
        }

        private static T Control<T>(Form form, string name) where T : System.Windows.Forms.Control
        {
            // Find also searches nested containers; Single throws when the name matches no control
            // or more than one, so a renamed control fails the test at once.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Answers a file dialog (export or import) with the file, and its button.</summary>
        private static void ChooseFile(Form dialog, string file)
        {
            Control<TextBox>(dialog, "txtFileName").Text = file;
            ((Button)dialog.AcceptButton).PerformClick();
        }

        [Fact]
        public void Preferences_ChangedOnEachPage_AreInEffectAfterARestart_AndComeBackFromAnExport()
        {
            Start(false);
            // One callback handles the whole preferences dialog: it unticks verify-on-open,
            // history keeping and the first context menu entry, sets the update link, and then
            // accepts.
            _answer = dialog =>
            {
                Control<CheckBox>(dialog, "chkVerifyOnOpen").Checked = false;
                Control<TextBox>(dialog, "txtUpdateLink").Text = "http://127.0.0.1:1/update";
                Control<CheckBox>(dialog, "chkMaintainActionHistory").Checked = false;
                Control<CheckedListBox>(dialog, "chklstContextMenu").SetItemChecked(0, false);
                ((Button)dialog.AcceptButton).PerformClick();
            };
            Call("btnPreferences_Click");

            // In effect: no history is kept, the context menu lost its first item.
            _window.SaveHistoryItem(new HistoryItem { FileName = "a.pdf" });
            // With history turned off, saving an item writes no history file.
            Assert.False(File.Exists(Path.Combine(_userData.Folder, "History", "History_2007.xml")));
            // Unticking entry 0 removes its Create PDF= line from the saved context menu file.
            Assert.DoesNotContain("Create PDF=", File.ReadAllText(Path.Combine(_userData.Folder, "Configurations", "PSSContextMenu.dat")));
            // Stored: read back as a restarted program reads them.
            PreferencesSingleton.Instance.Load();
            // Preferences is read after Load, so the values checked are the ones re-read from
            // disk, not the ones the dialog left in memory.
            PDFSnS.XML.PDFSnSPreferences stored = PreferencesSingleton.Instance.Preferences;
            Assert.False(stored.SigningSettings.PDFSignatureSettings.VerifySignatureOnPDFOpen);
            Assert.Equal("http://127.0.0.1:1/update", stored.SoftwareUpdateService.Link);
            Assert.False(stored.MiscSettings.MaintainActionHistory);

            string file = Path.Combine(_dir, "settings.xml");
            // The same file answers both the export dialog and the import dialog.
            _answer = dialog => ChooseFile(dialog, file);
            Call("btnExport_Click");
            // The link is changed and saved between export and import, so only the exported value
            // can bring it back.
            stored.SoftwareUpdateService.Link = "changed";
            PreferencesSingleton.Instance.Save();
            Call("btnImport_Click");

            Assert.Equal("http://127.0.0.1:1/update", PreferencesSingleton.Instance.Preferences.SoftwareUpdateService.Link);
            // No message box appeared at any step.
            Assert.Empty(_messages);
        }

        [Fact]
        public void Import_OfAFileThatHoldsNoSettings_IsRefusedWithAMessage()
        {
            // No window is started here; the import form is shown on its own, over the preferences
            // just loaded.
            PreferencesSingleton.Instance.Load();
            // Backslashes in the stored path become forward slashes so the file opens where '/'
            // separates paths; its text is kept to show afterwards that the refused import left it
            // untouched.
            string stored = File.ReadAllText(PreferencesSingleton.PreferencesPath.Replace('\\', '/'));
            string file = Path.Combine(_dir, "other.xml");
            // A well-formed XML file that holds none of the preferences.
            File.WriteAllText(file, "<AppSettings><FirstLaunch>false</FirstLaunch></AppSettings>");
            DialogResult result = DialogResult.None;
            // The first dialog met is the import form itself, so the callback swaps in a Cancel
            // answer and then fills in and accepts the file. The refusal's message box is recorded
            // and OK'd. When Answer meets the still-open import form again, it cancels it, so
            // ShowDialog returns Cancel.
            _answer = dialog =>
            {
                _answer = d => d.DialogResult = DialogResult.Cancel;
                ChooseFile(dialog, file);
            };

            using (ImportSettingForm form = new ImportSettingForm { Loger = NLog.LogManager.GetCurrentClassLogger() })
                result = form.ShowDialog();

            Assert.Equal(DialogResult.Cancel, result);
            Assert.Contains(PSSLanguageManager.Instance["ISF_MSG_INVALID_FILE"], _messages.Single());
            // The preferences file has the same text as before the import.
            Assert.Equal(stored, File.ReadAllText(PreferencesSingleton.PreferencesPath.Replace('\\', '/')));
        }

        [Fact]
        public void FirstStart_AsksTheLanguage_TheLanguageMenuSwitchesTexts_AndTheStyleMenuTheTheme()
        {
            // The language file is written next to the program, in its Languages folder, and
            // removed again in finally.
            string languageFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages", "TestLanguage.lng");
            // It holds a single entry: the text of the Open button.
            File.WriteAllText(languageFile, "MF_RB_BTN_OPEN=Öffnen\n", Encoding.UTF8);
            PSSLanguageManager plm = PSSLanguageManager.Instance;
            try
            {
                // During the first start, the language selection form gets the test language; it
                // and every other dialog are then accepted.
                _answer = dialog =>
                {
                    if (dialog is LanguageSelectionForm)
                        Control<ComboBox>(dialog, "cboLanguages").SelectedItem = "TestLanguage";
                    ((Button)dialog.AcceptButton).PerformClick();
                };
                // This start shows the language selection form handled above, so the window comes
                // up in the test language.
                Start(true);
                ButtonItem open = Field<ButtonItem>(_window, "btnOpen");
                Assert.Equal("Öffnen", open.Text);

                // The English entry is found by its text among the language menu's sub-items;
                // Single fails if it is missing or listed twice.
                ButtonItem english = Field<ButtonItem>(_window, "btnLanguage").SubItems.Cast<BaseItem>().OfType<ButtonItem>().Single(i => i.Text == "English");
                Call("btnLanguageChange_Click", english);
                Assert.Equal("English", plm.CurrentLanguage);
                // Switching back relabels the same button from the English table.
                Assert.Equal(plm["MF_RB_BTN_OPEN"], open.Text);

                Call("StyleChange", Field<ButtonItem>(_window, "buttonStyleOffice2010Black"));
                Assert.Equal(eStyle.Office2010Black, StyleManager.Style);
            }
            finally
            {
                // The language manager is one instance for the whole process, so English is
                // restored for later tests even when an assert fails.
                plm.CurrentLanguage = "English";
                File.Delete(languageFile);
            }
        }

        [Fact]
        public void HistoryViewer_ListsTheOperationsDone()
        {
            Start(false);
            _window.SaveHistoryItem(new HistoryItem { FileName = "first.pdf", Action = HistoryItem.PDFSnSAction.Sign, Status = HistoryItem.PDFSnSActionStatus.Success });
            _window.SaveHistoryItem(new HistoryItem { FileName = "second.pdf", Action = HistoryItem.PDFSnSAction.Seal, Status = HistoryItem.PDFSnSActionStatus.Failure });
            List<string> rows = new List<string>();
            _answer = dialog =>
            {
                // Each row is flattened to its sub-item texts joined by spaces; closing the viewer
                // ends its modal loop.
                foreach (ListViewItem row in Control<ListView>(dialog, "_lstHistory").Items)
                    rows.Add(string.Join(" ", row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)));
                dialog.Close();
            };

            Call("btnHistoryViewer_Click");

            PSSLanguageManager plm = PSSLanguageManager.Instance;
            Assert.Equal(2, rows.Count);
            // The newest item comes first: second.pdf, saved last, is row 0.
            Assert.Contains("second.pdf", rows[0]);
            Assert.Contains(plm["HV_LBL_LST_SEAL"], rows[0]);
            Assert.Contains("first.pdf", rows[1]);
            Assert.Contains(plm["HV_LBL_LST_SUCCESS"], rows[1]);
        }

        [Fact]
        public void Licence_ActivateIsRefusedWithTheProgramsMessage_DeactivateIsOff_AndAboutShowsEvaluation()
        {
            Start(false);
            PSSLanguageManager plm = PSSLanguageManager.Instance;
            _answer = dialog =>
            {
                // A serial that the program refuses, accepted as a user would.
                Control<TextBox>(dialog, "txtLicense").Text = "AAAA-BBBB-CCCC-DDDD";
                ((Button)dialog.AcceptButton).PerformClick();
            };
            Call("btnActivateLicense_Click");
            Assert.Contains(plm["MSG_INVALID_SERIAL_NO"], _messages.Single());
            // After the refusal, deactivation stays disabled.
            Assert.False(Field<ButtonItem>(_window, "btnDeactivateLicense").Enabled);

            string licence = null;
            _answer = dialog =>
            {
                // The label is read before closing, while the About form still exists.
                licence = Field<Label>(dialog, "lblLicenseTo").Text;
                dialog.Close();
            };
            Call("btnAbout_Click");
            Assert.Equal(plm["LBL_DLG_ABOUT_LIC_EVALUATION"], licence);
        }

        [Fact]
        public void Help_OpensTheUserGuideInTheProgram_AndTheWebLinksStartTheBrowser()
        {
            Start(false);
            Call("btnHelp_Click");
            // Help opens the guide inside the program, as the window's only MDI child.
            MDIChildForm guide = _window.MdiChildren.OfType<MDIChildForm>().Single();
            Assert.EndsWith("PDF Sign&Seal User Guide.pdf", guide.PDFRenderer.FileName);
            // The guide loads in the background, so the test waits for its document.
            WaitFor(() => guide.PdfDocument != null);

            // A stand-in browser: the desktop's link opener (xdg-open) on PATH.
            string opened = Path.Combine(_dir, "opened.txt");
            // The script writes its first argument to opened.txt, so the test can read which link
            // was handed to it.
            File.WriteAllText(Path.Combine(_dir, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"" + opened + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(_dir, "xdg-open") + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // ':' separates PATH entries; putting the test folder first makes this script the one
            // that is found.
            Environment.SetEnvironmentVariable("PATH", _dir + ":" + path);
            try
            {
                Call("btnFeedBack_Click");
                // The wait ends once the feedback link from the branding info has been written.
                WaitFor(() => File.Exists(opened) && File.ReadAllText(opened).Trim() == BrandingInfo.Instance.FeedBack);
            }
            finally
            {
                // PATH belongs to the whole process, so it is restored even when the wait fails.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
