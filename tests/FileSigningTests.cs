using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PDFSnSBizRules;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>
    /// The main program's file commands, from its running window: sign and seal a file and open the
    /// sealed file, convert a file through the batch manager, e-mail the open PDF. It runs on an empty
    /// data folder (the user's own is put aside meanwhile).
    /// </summary>
    public class FileSigningTests : MainWindowTest, IClassFixture<UserDataFolder>
    {
        private readonly HashSet<Form> _answered = new HashSet<Form>();
        /// <summary>The file that a file dialog picks.</summary>
        private string _pick;

        public FileSigningTests() : base(Path.Combine(Path.GetTempPath(), "pss-files-" + Guid.NewGuid().ToString("N")))
        {
        }

        protected override void Prepare()
        {
            base.Prepare();
            TestPki.Licensed();
        }

        /// <summary>Answers the dialogs as a user would; notes what they showed: their type, then their string fields, labels and list items.</summary>
        protected override void Answer(object sender, EventArgs e)
        {
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is MainForm) && _answered.Add(f)).ToList())
            {
                _dialogs.Add(dialog.GetType().Name + ":" + string.Join("|", dialog.GetType().GetFields(Any).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(dialog))
                    .Concat(dialog.Controls.OfType<Label>().Select(l => l.Text))
                    .Concat(All(dialog).OfType<ListView>().SelectMany(l => l.Items.Cast<ListViewItem>()).Select(i => string.Join(",", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))))));
                // Mono's file dialog is a form whose owner is the FileDialog: the name is typed in and Open clicked.
                FileDialog files = dialog.GetType().GetField("owner", Any)?.GetValue(dialog) as FileDialog;
                if (files != null)
                {
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(files)).Text = _pick;
                    typeof(FileDialog).GetMethod("OnClickOpenSaveButton", Any).Invoke(files, new object[] { null, EventArgs.Empty });
                }
                else if (dialog is FileSigningForm)
                {
                    ComboBox signer = Field<ComboBox>(dialog, "cboSigner");
                    signer.SelectedIndex = signer.Items.IndexOf(TestPki.SignerName);
                    Field<Button>(dialog, "btnSign").PerformClick();
                    // A refused Sign leaves the dialog open: it is ended, so that the test fails instead of waiting.
                    if (dialog.DialogResult != DialogResult.OK)
                        dialog.DialogResult = DialogResult.Cancel;
                }
                else if (dialog is BatchPDFConverterForm)
                    Field<Button>(dialog, "btnConvert").PerformClick();
                else
                    dialog.DialogResult = DialogResult.OK;
            }
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void SignAndSealAFile_ThenOpenIt_ShowsItsSignatureAndDecryptedFile()
        {
            string file = Path.Combine(_dir, "data.txt");
            File.WriteAllText(file, "a plain file to sign");
            // Kept by an earlier signing: the dialog comes with it selected and leaves the recipients to the dialog's rule.
            PreferencesSingleton.Instance.Preferences.SigningSettings.Signer.DefaultSignerAlias.Value = TestPki.SignerName;
            using (FileSigningForm form = new FileSigningForm(NLog.LogManager.GetLogger("test")) { Files = new[] { file }, SignOperation = SigningOption.SignAndEncrypt })
                Assert.Equal(DialogResult.OK, form.ShowDialog());
            Assert.DoesNotContain("a plain file", File.ReadAllText(file + ".sec"));

            _pick = file + ".sec";
            Call("btnOpenFileSign_Click");

            string detail = _dialogs.Last();
            Assert.StartsWith("SignedFileDetailForm:", detail);
            Assert.Contains("Signed by: " + TestPki.SignerName, detail);
            Assert.Contains("Signature: Valid", detail);
            Assert.Contains("data.txt,TXT File,20", detail);
        }

        [Fact]
        public void ConvertAFile_WritesTheFileStoreAndStartsTheManagerWithTheOperationCode()
        {
            // A file type that can be printed, and a stand-in manager where the program looks for it: it writes down its arguments.
            string type = "pss-test-" + Guid.NewGuid().ToString("N");
            using (RegistryKey ext = Registry.ClassesRoot.CreateSubKey("." + type))
                ext.SetValue("", type);
            Registry.ClassesRoot.CreateSubKey(type + @"\shell\printto").Close();
            string bin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bin");
            ConverterSettingsFile.CompileRecorder(Path.Combine(bin, "PDFSnSManager.exe"));
            _pick = Path.Combine(_dir, "letter." + type);
            File.WriteAllText(_pick, "a letter");
            using (new ConverterSettingsFile("SignPDF", "1", "SealPDF", "1"))
            try
            {
                Call("btnConvertSingleFile_Click");

                for (int i = 0; i < 600 && Directory.GetFiles(bin, "*.args").Length == 0; i++)
                    Thread.Sleep(100);
                Thread.Sleep(200);
                Assert.Equal(new[] { "FALSE", "3", "TRUE", "other" }, File.ReadAllLines(Directory.GetFiles(bin, "*.args").Single()));
                Assert.Equal(new[] { "1", _pick }, File.ReadAllLines(PDFUtils.PDFSnSAppDataPath + @"Temp\FileStore.dat"));
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree("." + type);
                Registry.ClassesRoot.DeleteSubKeyTree(type);
                Directory.Delete(bin, true);
            }
        }

        [Fact]
        public void EmailTheOpenPdf_OutlookGetsAMailWithThePdfAttached()
        {
            string outbox = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Outlook", "Outbox");
            Directory.CreateDirectory(outbox);
            string[] before = Directory.GetDirectories(outbox);
            string pdf = TestPki.MakePdf(_dir);
            typeof(MainForm).GetMethod("_openPDF", Any).Invoke(_window, new object[] { pdf });
            WaitFor(() => _window.ActiveMdiChild is MDIChildForm);

            Call("btnEmail_Click");

            string mail = Directory.GetDirectories(outbox).Except(before).Single();
            try
            {
                Assert.Contains("Attachment: " + Path.GetFileName(pdf), File.ReadAllLines(Path.Combine(mail, "message.txt")));
                Assert.Equal(File.ReadAllBytes(pdf), File.ReadAllBytes(Path.Combine(mail, Path.GetFileName(pdf))));
            }
            finally
            {
                Directory.Delete(mail, true);
            }
        }
    }
}
