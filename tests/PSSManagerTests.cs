using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EXControls;
using PDFSnS.XML;
using PDFSnSBizRules;
using PSSManager.Model;
using PSSManager.View;
using Xunit;

namespace PDFSnS.Tests
{
    public class PSSManagerTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "pssm-" + Guid.NewGuid().ToString("N"));
        private ConverterSettingsFile _settings = new ConverterSettingsFile("PostProcessorPSS", "1");
        private readonly HashSet<Form> _closed = new HashSet<Form>();

        public PSSManagerTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            _settings.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>Starts the manager on two new PDFs listed in a FileStore.dat, on its own UI thread.</summary>
        private Thread Start(string code, out string[] pdfs)
        {
            pdfs = new[] { TestPki.MakePdf(_folder), TestPki.MakePdf(_folder) };
            string store = Path.Combine(_folder, "FileStore.dat");
            File.WriteAllLines(store, new[] { "2", pdfs[0], pdfs[1] });
            return Run(store, code);
        }

        /// <summary>
        /// Runs the manager's Main on its own UI thread. Each run is a process of its own in use: here
        /// each gets a fresh single-instance mutex, so that one run's leaves none behind for the next.
        /// </summary>
        private static Thread Run(params string[] args)
        {
            Thread run = new Thread(() =>
            {
                typeof(EXListView).Assembly.GetType("OblaFen.Program").GetField("mutex", BindingFlags.Static | BindingFlags.NonPublic)
                    .SetValue(null, new Mutex(true, Guid.NewGuid().ToString()));
                typeof(EXListView).Assembly.EntryPoint.Invoke(null, new object[] { args });
            });
            run.SetApartmentState(ApartmentState.STA);
            run.IsBackground = true;
            run.Start();
            return run;
        }

        private static T WaitFor<T>(Func<T> find) where T : class
        {
            for (int i = 0; i < 600; i++)
            {
                T found = find();
                if (found != null) return found;
                Thread.Sleep(100);
            }
            throw new TimeoutException(string.Join(", ", Forms().Select(f => f.GetType().FullName)));
        }

        /// <summary>The open forms: a copy that met a change by the manager's threads is taken again.</summary>
        private static List<Form> Forms()
        {
            while (true)
                try { return Application.OpenForms.Cast<Form>().ToList(); }
                catch (InvalidOperationException) { }
        }

        private static Form OpenForm(string typeName)
        {
            return WaitFor(() => Forms().FirstOrDefault(f => f.GetType().Name == typeName && f.IsHandleCreated));
        }

        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Reads and closes the message boxes that are open, each once; their texts, each followed by '|'. The
        /// close is posted to the box's thread, not waited for: a box that has just closed may still be listed
        /// while its thread goes on.
        /// </summary>
        private string CloseMessages()
        {
            string text = "";
            foreach (Form message in Forms().Where(f => f.GetType().Name == "MessageBoxForm").ToList().Where(_closed.Add))
            {
                text += (string)message.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(message) + "|";
                message.BeginInvoke((MethodInvoker)message.Close);
            }
            return text;
        }

        /// <summary>
        /// Sign, seal, and sign and seal, each on two PDFs, with the saved preferences (instant
        /// operation). The desktop licence check in front of them (PSSOperation.execute calls
        /// LicenseManagerWrapper.ValidateLicense on every run, which asks the protector anew) keeps no
        /// state that would let a later run pass, so the test begins behind it: it runs the steps that
        /// execute takes once the check has passed (a full licence: not trial, not expired), on the
        /// program's progress window (which hides itself while signing or sealing).
        /// </summary>
        [Fact]
        public void BehindTheLicenceCheck_SignSealAndSignAndSeal_EachPdfIsDone()
        {
            TestPki.Licensed();
            PDFSnSPreferences preferences = PreferencesSingleton.Instance.Preferences;
            preferences.MiscSettings.InstantOperation = true;
            preferences.MiscSettings.MaintainActionHistory = false;
            preferences.FileSettings.PostFix = new PostFix { Enabled = true, Value = "-done" };
            preferences.SigningSettings.Signer.DefaultSignerAlias.Value = new PDFSnSLib.WindowsSigner(TestPki.SignerName).SignerCert.Thumbprint;
            preferences.SealingSettings.PasswordBased.OpenPassword = new OpenPassword { Enabled = true, Value = "open" };
            string outbox = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Outlook", "Outbox");
            Directory.CreateDirectory(outbox);
            string[] before = Directory.GetDirectories(outbox);
            try
            {
                foreach (string code in new[] { "2", "4", "6", "18" })
                {
                    string[] pdfs = { TestPki.MakePdf(_folder), TestPki.MakePdf(_folder) };
                    DocumentStore store = new DocumentStore(pdfs.ToList());
                    Form view = null;
                    Thread ui = new Thread(() => { view = new PSSManagerMainFormView(store); Application.Run(view); });
                    ui.SetApartmentState(ApartmentState.STA);
                    ui.IsBackground = true;
                    ui.Start();
                    WaitFor(() => view != null && view.IsHandleCreated ? view : null);

                    Type type = typeof(EXListView).Assembly.GetType("PSSManager.Model.PSSOperation");
                    object operation = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                        new object[] { store, null, view, new PSSManagerSDK.PSSOperationCodes(code, false) }, null);
                    Func<string, object, object> step = (name, item) => type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(operation, new[] { item });
                    type.GetField("_multiplePdfs", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(operation, true);
                    Exception failed = null;
                    Thread run = new Thread(() =>
                    {
                        bool initialized = false;
                        try
                        {
                            foreach (DocumentItem item in store)
                            {
                                initialized = initialized || (bool)step("_initializePSSForOperations", item);
                                step("manageProcess", item);
                            }
                        }
                        catch (Exception ex)
                        {
                            failed = ex;
                        }
                    });
                    run.IsBackground = true;
                    run.Start();
                    string messages = "";
                    WaitFor(() => { messages += CloseMessages(); return run.Join(100) ? "done" : null; });
                    Assert.Equal("", messages);
                    Assert.Null(failed);

                    // The window hides itself while signing or sealing; the items it lists are done.
                    Assert.False((bool)view.Invoke((Func<bool>)(() => view.Visible)));
                    Assert.All(store.Cast<DocumentItem>(), item => Assert.Equal(DocumentStates.Success, item.State));
                    view.Invoke((MethodInvoker)view.Close);
                    Assert.True(ui.Join(10000));
                    foreach (string pdf in pdfs)
                    {
                        string output = Path.ChangeExtension(pdf, null) + "-done.pdf";
                        PDFSnSLib.PdfDocument done = new PDFSnSLib.PdfDocument(output, "open");
                        Assert.Equal(code != "4", done.HasSignatures);
                        Assert.Equal(code != "2" && code != "18", done.EncryptionType != PDFSnSLib.PdfDocument.EncryptType.NotEncrypted);
                    }
                    // Signed, then mailed: each mail carries the signed output.
                    if (code == "18")
                        Assert.Equal(pdfs.Select(p => "Attachment: " + Path.GetFileNameWithoutExtension(p) + "-done.pdf").OrderBy(x => x),
                            Directory.GetDirectories(outbox).Except(before).Select(m => File.ReadAllLines(Path.Combine(m, "message.txt"))[2]).OrderBy(x => x));
                }
            }
            finally
            {
                PreferencesSingleton.Instance.Load();
                foreach (string m in Directory.GetDirectories(outbox).Except(before)) Directory.Delete(m, true);
            }
        }

        [Fact]
        public void Main_AddBlankField_AddsItToEachPdfListsThemAsDoneAndDoneCloses()
        {
            TestPki.Licensed();
            string[] pdfs;
            Thread run = Start("32", out pdfs);

            Form input = OpenForm("EmptySignatureFieldInputForm");
            input.Invoke((MethodInvoker)(() => ((Button)input.AcceptButton).PerformClick()));

            Form view = OpenForm("PSSManagerMainFormView");
            EXListView list = Field<EXListView>(view, "exListView1");
            WaitFor(() => (string)view.Invoke((Func<string>)(() =>
                list.Items.Count == 2 && list.Items.Cast<ListViewItem>().All(i => i.SubItems[1].Text == "Success") ? "done" : null)));
            Assert.Equal(new[] { Path.GetFileName(pdfs[0]), Path.GetFileName(pdfs[1]) },
                (string[])view.Invoke((Func<string[]>)(() => list.Items.Cast<ListViewItem>().Select(i => i.SubItems[3].Text).ToArray())));

            Button done = Field<Button>(view, "btnDone");
            WaitFor(() => (string)view.Invoke((Func<string>)(() => done.Enabled ? "enabled" : null)));
            view.Invoke((MethodInvoker)(() => done.PerformClick()));
            Assert.True(run.Join(10000));
            foreach (string pdf in pdfs)
                Assert.Equal("Signature - 1", PDFUtils.EnumerateSignatureFields(pdf).Single().Name);
        }

        /// <summary>As in a fresh process, neither the manager nor the library holds a logger when the run starts.</summary>
        [Fact]
        public void Main_AddBlankField_FirstLibraryCall_StopsWithTheLibrarysLicenceMessage()
        {
            TestPki.Licensed(false);
            foreach (Type type in new[] { typeof(EXListView).Assembly.GetType("PSSManager.Controller.OperationsController"), typeof(PDFSnSLib.PDFSnSManager) })
                type.GetField("_logger", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            string[] pdfs;
            Thread run = Start("32", out pdfs);
            Form input = OpenForm("EmptySignatureFieldInputForm");
            input.Invoke((MethodInvoker)(() => ((Button)input.AcceptButton).PerformClick()));

            Form view = OpenForm("PSSManagerMainFormView");
            Button done = Field<Button>(view, "btnDone");
            WaitFor(() => (string)view.Invoke((Func<string>)(() => done.Enabled ? "enabled" : null)));
            Assert.Equal("Invalid License FilePath", (string)view.Invoke((Func<string>)(() => Field<EXListView>(view, "exListView1").Items[0].SubItems[4].Text)));
            view.Invoke((MethodInvoker)(() => done.PerformClick()));
            Assert.True(run.Join(10000));
            Assert.Empty(PDFUtils.EnumerateSignatureFields(pdfs[0]));
        }
    
        [Fact]
        public void Main_Sign_StopsAtTheLicenceCheckWithTheProgramsMessage_AndAMissingFileStoreDoesNothing()
        {
            Assert.True(Run(Path.Combine(_folder, "none.dat"), "2").Join(10000));
            Assert.DoesNotContain(Forms(), f => f.GetType().Name == "PSSManagerMainFormView");

            string[] pdfs;
            Thread run = Start("2", out pdfs);
            Form view = OpenForm("PSSManagerMainFormView");
            Button done = Field<Button>(view, "btnDone");
            string text = "";
            WaitFor(() =>
            {
                // The messages on the way are read and closed, until the run lets Done be pressed.
                text += CloseMessages();
                return (string)view.Invoke((Func<string>)(() => done.Enabled ? "enabled" : null));
            });
            view.Invoke((MethodInvoker)(() => done.PerformClick()));
            Assert.True(run.Join(10000));
            Assert.Contains("License validation failed.", text);
            foreach (string pdf in pdfs)
                Assert.Empty(PDFUtils.EnumerateSignatureFields(pdf));
        }
    
        /// <summary>
        /// Convert a Word file, then sign it. Under Mono the run stops at the check for the PDF
        /// printer (a Windows printer driver, not among Mono's printers): what follows needs Windows
        /// (README); the stand-in printing, 004 and the pipe are tested in ColorpilotHandlerTests.
        /// </summary>
        [Fact]
        public void Main_ConvertThenSign_UnderMonoStopsAtThePrinterCheck()
        {
            _settings.Dispose();
            _settings = new ConverterSettingsFile("PostProcessorPSS", "1", "PrinterName", "PDF Sign&Seal Make");
            string doc = Path.Combine(_folder, "Letter.docx");
            File.WriteAllText(doc, "Dear reader");
            string store = Path.Combine(_folder, "FileStore.dat");
            File.WriteAllLines(store, new[] { "1", doc });
            Thread run = Run(store, "2");

            string text = "";
            WaitFor(() => { text += CloseMessages(); return run.Join(100) ? "ended" : null; });
            Assert.StartsWith("Printer not installed. Please make sure the printer is installed, then try again.|", text);
            Assert.False(File.Exists(Path.ChangeExtension(doc, "pdf")));
        }

        /// <summary>
        /// File sign and encrypt (128) of two files of any kind: FileSigningForm holds them and seals
        /// them into one file beside the first, which its signer decrypts and verifies. (The run first
        /// tries to convert them and, under Mono, says that the PDF printer is missing.)
        /// </summary>
        [Fact]
        public void Main_FileSignAndEncrypt_FileSigningFormSealsTheFiles()
        {
            TestPki.Licensed();
            string[] files = { Path.Combine(_folder, "notes.txt"), Path.Combine(_folder, "data.xml") };
            File.WriteAllText(files[0], "plain notes");
            File.WriteAllText(files[1], "<data/>");
            string store = Path.Combine(_folder, "FileStore.dat");
            File.WriteAllLines(store, new[] { "2", files[0], files[1] });
            // Kept by an earlier signing; the recipients are left to the dialog.
            PreferencesSingleton.Instance.Preferences.SigningSettings.Signer.DefaultSignerAlias.Value = TestPki.SignerName;
            Thread run = Run(store, "128");

            Form form = WaitFor(() => { CloseMessages(); return Forms().FirstOrDefault(f => f is FileSigningForm && f.IsHandleCreated); });
            ComboBox signer = Field<ComboBox>(form, "cboSigner");
            // The form lists the files and the signers at its Load, which may come after its handle.
            WaitFor(() => (string)form.Invoke((Func<string>)(() => signer.Items.Contains(TestPki.SignerName) ? "listed" : null)));
            form.Invoke((MethodInvoker)(() => signer.SelectedIndex = signer.Items.IndexOf(TestPki.SignerName)));
            Assert.Equal(files, (string[])form.Invoke((Func<string[]>)(() => Field<ListBox>(form, "lstFiles").Items.Cast<string>().ToArray())));
            form.BeginInvoke((MethodInvoker)(() => Field<Button>(form, "btnSign").PerformClick()));
            string text = "";
            Form view = WaitFor(() =>
            {
                text += CloseMessages();
                return Forms().Any(f => f is FileSigningForm) ? null : OpenForm("PSSManagerMainFormView");
            });
            Button done = Field<Button>(view, "btnDone");
            WaitFor(() => (string)view.Invoke((Func<string>)(() => done.Enabled ? "enabled" : null)));
            view.Invoke((MethodInvoker)(() => done.PerformClick()));
            Assert.True(run.Join(10000));

            string sealedFile = Path.Combine(_folder, "notes.zip.sec");
            Assert.Contains(sealedFile + "|", text);
            PDFSnSLib.PDFSnSPolicy policy = new PDFSnSLib.PDFSnSPolicy { Logger = NLog.LogManager.GetLogger("test") };
            PDFSnSLib.SignatureFieldProperties signature = PDFSnSLib.FileSnSManager.Verify(PDFSnSLib.FileSnSManager.Decrypt(File.ReadAllBytes(sealedFile)), policy);
            Assert.Equal(TestPki.SignerName, signature.Signer.Name);
            using (MemoryStream zip = new MemoryStream(signature.Document.Revision))
                Assert.Equal(new[] { "notes.txt", "data.xml" }, PDFSnSBizRules.FileSignSeal.ZipManager.GetZipEntries(zip).Select(f => f.Name));
        }

        [Fact]
        public void Main_ThirdPartyPostProcessor_IsStartedOnEachPdf()
        {
            string app = Path.Combine(_folder, "app", "Record.exe");
            ConverterSettingsFile.CompileRecorder(app);
            _settings.Dispose();
            _settings = new ConverterSettingsFile("PostProcessorPSS", "0", "3rdPartyApplication", app, "3rdPartyAppCmdlineArgs", "/print %PDF%");
            string[] pdfs;
            Thread run = Start("2", out pdfs);

            Form view = OpenForm("PSSManagerMainFormView");
            Button done = Field<Button>(view, "btnDone");
            WaitFor(() => (string)view.Invoke((Func<string>)(() => done.Enabled && view.Text == "Finished" ? "finished" : null)));
            view.Invoke((MethodInvoker)(() => done.PerformClick()));
            Assert.True(run.Join(10000));
            WaitFor(() => Directory.GetFiles(Path.GetDirectoryName(app), "*.args").Length == 2 ? "both" : null);
            Thread.Sleep(200);
            Assert.Equal(pdfs.Select(p => "/print|" + p).OrderBy(x => x),
                Directory.GetFiles(Path.GetDirectoryName(app), "*.args").Select(f => string.Join("|", File.ReadAllLines(f))).OrderBy(x => x));
        }
    
        [Fact]
        public void Main_Email_PutsEachPdfIntoAMailOfItsOwn()
        {
            string outbox = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Outlook", "Outbox");
            Directory.CreateDirectory(outbox);
            string[] before = Directory.GetDirectories(outbox);
            string[] pdfs;
            Thread run = Start("16", out pdfs);

            Form view = OpenForm("PSSManagerMainFormView");
            Button done = Field<Button>(view, "btnDone");
            WaitFor(() =>
            {
                CloseMessages();
                return (string)view.Invoke((Func<string>)(() => done.Enabled ? "enabled" : null));
            });
            view.Invoke((MethodInvoker)(() => done.PerformClick()));
            Assert.True(run.Join(10000));
            string[] mails = Directory.GetDirectories(outbox).Except(before).ToArray();
            try
            {
                Assert.Equal(pdfs.Select(p => "Subject: " + Path.GetFileName(p)).OrderBy(x => x),
                    mails.Select(m => File.ReadAllLines(Path.Combine(m, "message.txt"))[1]).OrderBy(x => x));
            }
            finally
            {
                foreach (string m in mails) Directory.Delete(m, true);
            }
        }
    }
}
