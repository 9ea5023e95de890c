/*
 * Drives the main window's sign, seal, sign-and-seal, one-click sign, verify and notary commands
 * on a document opened through the window; TestPki.Licensed is called in Prepare and undone with
 * false in Dispose. Answer records each visible modal dialog once in _dialogs, except the main
 * window and the progress bar, OKs message boxes, and fills every other dialog with the next
 * callback from _fills, cancelling it when the queue is empty. A test therefore enqueues its fills
 * in the order its dialogs will appear, calls the command, and then checks the output file, the
 * reopened document and _dialogs. The user data folder is a class fixture, shared by all tests in
 * the class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using iTextSharp.text.pdf;
using PDFSnS;
using PDFSnSBizRules;
using PDFSnSLib;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>
    /// The main program's signing, sealing and verifying jobs, as its ribbon runs them on the open
    /// document, behind the library's licence check. The dialogs are filled in as a user would.
    /// </summary>
    public class SigningWindowTests : MainWindowTest, IClassFixture<UserDataFolder>
    {
        /// <summary>How each kind of dialog is filled in, in turn; a dialog without one is cancelled.</summary>
        private readonly Queue<Action<Form>> _fills = new Queue<Action<Form>>();
        /// <summary>The dialogs answered while they show.</summary>
        private readonly HashSet<Form> _answered = new HashSet<Form>();

        public SigningWindowTests() : base("test-files")
        {
        }

        protected override void Prepare()
        {
            TestPki.Licensed();
            // The preferences file next to the tests overwrites any in the data folder, so each
            // test begins with the same settings.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PSSPreferences.xml"), Path.Combine(_data, "Configurations", "PSSPreferences.xml"), true);
            PreferencesSingleton.Instance.Load();
            // Verified without revocation servers, a good signature reads as valid.
            PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SigVerification.CertRevCheck = false;
            // The change is written back to the preferences file as well as kept in memory.
            PreferencesSingleton.Instance.Save();
        }

        public override void Dispose()
        {
            base.Dispose();
            // Licensed(false) reverses the Licensed() call in Prepare, once the base teardown is
            // done.
            TestPki.Licensed(false);
        }

        protected override void Answer(object sender, EventArgs e)
        {
            // Forms that are hidden, the main window and the progress bar are neither recorded nor
            // cancelled.
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is MainForm) && !(f is ShowProgressBarForm)).ToList())
            {
                // Add returns false for a dialog already answered, so a dialog that stays open
                // between calls is handled only once.
                if (!_answered.Add(dialog))
                    continue;
                // Forget clears the mark when the dialog hides, so a dialog shown again is
                // answered again.
                dialog.VisibleChanged += Forget;
                // Each record is the form's type name, a colon, and then its string fields joined
                // with '|'; tests split on ':' to get the sequence of dialog types.
                _dialogs.Add(dialog.GetType().Name + ":" + string.Join("|", dialog.GetType().GetFields(Any).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(dialog))));
                // A message box is always OK'd; any other dialog is cancelled when no fill is left
                // for it.
                if (dialog.GetType().Name == "MessageBoxForm" || _fills.Count == 0)
                    dialog.DialogResult = dialog.GetType().Name == "MessageBoxForm" ? DialogResult.OK : DialogResult.Cancel;
                else
                {
                    try
                    {
                        _fills.Dequeue()(dialog);
                    }
                    catch (Exception ex)
                    {
                        // A failing fill is recorded instead of thrown, so it appears in the
                        // _dialogs text that the asserts print.
                        _dialogs.Add("failed: " + ex);
                    }
                }
            }
        }

        /// <summary>A dialog that closes is answered again when it shows again (the properties dialog after Retry).</summary>
        private void Forget(object sender, EventArgs e)
        {
            Form dialog = (Form)sender;
            if (!dialog.Visible)
            {
                // Unsubscribing here keeps to one handler for each time the dialog is shown.
                dialog.VisibleChanged -= Forget;
                _answered.Remove(dialog);
            }
        }

        private static void Click(Form dialog, string button)
        {
            // The handler is looked up by name with the Any flags and called with a null sender.
            dialog.GetType().GetMethod(button + "_Click", Any).Invoke(dialog, new object[] { null, EventArgs.Empty });
        }

        /// <summary>Clicks OK; a dialog that refuses its input is then cancelled, as the user would.</summary>
        private static void Ok(Form dialog)
        {
            Click(dialog, "btnOK");
            // A dialog whose DialogResult is still None after OK refused its input; cancelling it
            // ends its modal loop so the command can return.
            if (dialog.DialogResult == DialogResult.None)
                dialog.DialogResult = DialogResult.Cancel;
        }

        private MDIChildForm Open(string path)
        {
            // The window's private open method is called directly, with no file dialog; Single
            // then requires this to be the only child, so a test that opens a second file must
            // close the first.
            typeof(MainForm).GetMethod("_openPDF", Any).Invoke(_window, new object[] { path });
            MDIChildForm child = _window.MdiChildren.OfType<MDIChildForm>().Single();
            // Loading runs in a background worker, so the wait covers both the document and the
            // worker being done.
            WaitFor(() => child.PdfDocument != null && !Field<System.ComponentModel.BackgroundWorker>(child, "pdfLoadWorker").IsBusy);
            return child;
        }

        /// <summary>The signing dialog with the test signer, a reason and an invisible signature (to a new file unless null).</summary>
        private Action<Form> Signing(string newFile, string signer = TestPki.SignerName)
        {
            return dialog =>
            {
                ComboBox certificates = Field<ComboBox>(dialog, "cmbCertificate");
                // Picks the list entry whose text starts with the signer name followed by " ("; a
                // null signer matches nothing, so no certificate is selected.
                certificates.SelectedItem = certificates.Items.Cast<object>().FirstOrDefault(c => signer != null && c.ToString().StartsWith(signer + " ("));
                Field<TextBox>(dialog, "txtReason").Text = "Approved";
                Field<RadioButton>(dialog, "rbInvisible").Checked = true;
                // A null newFile signs over the open file; otherwise the output goes to newFile.
                Field<RadioButton>(dialog, newFile == null ? "rbOverwrite" : "rbNewFile").Checked = true;
                Field<TextBox>(dialog, "txtNewLocation").Text = newFile;
                Ok(dialog);
            };
        }

        /// <summary>The sealing dialog with an open password typed twice, to a new file.</summary>
        private Action<Form> Sealing(string newFile, string password, string confirm)
        {
            return dialog =>
            {
                Field<RadioButton>(dialog, "rbPassword").Checked = true;
                Field<CheckBox>(dialog, "chkOpenPassword").Checked = true;
                Field<TextBox>(dialog, "txtOpenPassword").Text = password;
                Field<TextBox>(dialog, "txtConfirmOpenPassword").Text = confirm;
                Field<RadioButton>(dialog, "rbNewFile").Checked = true;
                Field<TextBox>(dialog, "txtNewLocation").Text = newFile;
                Ok(dialog);
            };
        }

        [Fact]
        public void Sign_ThroughTheDialog_ReopensTheSignedFile_ListsItsSignature_AndRecordsIt()
        {
            MDIChildForm child = Open(TestPki.MakePdf(_dir));
            string signed = Path.Combine(_dir, "signed.pdf");
            _fills.Enqueue(Signing(signed));

            Call("btnSign_Click");

            // Only the signing dialog was shown, with no message box; if not, the assert message
            // lists every dialog.
            Assert.True(_dialogs.Count == 1, string.Join("\n", _dialogs));
            AcroFields fields = new PdfReader(signed).AcroFields;
            Assert.Equal("Approved", fields.VerifySignature(fields.GetSignatureNames().Single()).Reason);
            // The window reopens the document from the signed file.
            Assert.Equal(signed, child.PdfDocument.Filename);
            ListViewItem row = Field<ListView>(child, "lstSignatures").Items.Cast<ListViewItem>().Single();
            // The signatures list shows one row: the status text, then the signer.
            Assert.Equal(new[] { "Valid", TestPki.SignerName }, new[] { row.Text, row.SubItems[1].Text });
            // The last history entry records the signing.
            HistoryItem history = History.Load(PDFUtils.PDFSnSAppDataPath + @"History\History_2007.xml").Last();
            Assert.Equal(new object[] { HistoryItem.PDFSnSAction.Sign, HistoryItem.PDFSnSActionStatus.Success, TestPki.SignerName },
                new object[] { history.Action, history.Status, history.SignerName });
        }

        [Fact]
        public void Seal_WithAPassword_ReopensTheSealedFile_AndSignAndSeal_SignsItToo()
        {
            MDIChildForm child = Open(TestPki.MakePdf(_dir));
            string sealedFile = Path.Combine(_dir, "sealed.pdf");
            _fills.Enqueue(Sealing(sealedFile, "secret", "secret"));

            Call("btnSeal_Click");

            // The reader refuses the file without the password; the password's ASCII bytes open
            // its single page.
            Assert.Throws<BadPasswordException>(() => new PdfReader(sealedFile));
            Assert.Equal(1, new PdfReader(sealedFile, Encoding.ASCII.GetBytes("secret")).NumberOfPages);
            // The window reloads the sealed file in the background, so its name and encryption
            // type are awaited.
            WaitFor(() => child.PdfDocument.Filename == sealedFile && child.PdfDocument.EncryptionType == PDFSnSLib.PdfDocument.EncryptType.PasswordEncrypted);

            // The first document is closed so that Open finds the new one as the only child.
            child.Close();
            Open(TestPki.MakePdf(_dir));
            string both = Path.Combine(_dir, "both.pdf");
            // Sign-and-seal shows the signing dialog first, overwriting in place, and then the
            // sealing dialog, which writes both.pdf.
            _fills.Enqueue(Signing(null));
            _fills.Enqueue(Sealing(both, "secret", "secret"));
            Call("btnSignSeal_Click");
            Assert.Single(new PdfReader(both, Encoding.ASCII.GetBytes("secret")).AcroFields.GetSignatureNames());
        }

        [Fact]
        public void Seal_ForARecipient_WhoseKeyIsNotHere_ClosesTheDocument()
        {
            const string recipient = "PDFSnS Test Recipient";
            // Removes any recipient certificate left from an earlier run, so that First below
            // picks this run's certificate.
            TestPki.Remove(StoreName.My, recipient);
            var key = TestPki.NewKey();
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            // Only the encoded certificate is stored, with no private key, so this machine cannot
            // open files sealed for the recipient.
            store.Add(new X509Certificate2(TestPki.Issue("CN=" + recipient, key.Public, "CN=" + recipient, key.Private, false).GetEncoded()));
            store.Close();
            try
            {
                Open(TestPki.MakePdf(_dir));
                string sealedFile = Path.Combine(_dir, "sealed.pdf");
                _fills.Enqueue(dialog =>
                {
                    Field<RadioButton>(dialog, "rbCertificate").Checked = true;
                    ComboBox certificates = Field<ComboBox>(dialog, "cmbCertificates");
                    certificates.SelectedItem = certificates.Items.Cast<object>().First(c => c.ToString().StartsWith(recipient + " ("));
                    // The chosen certificate is added to the recipients before the output is set
                    // to a new file.
                    Click(dialog, "btnAddRecipient");
                    Field<RadioButton>(dialog, "rbNewFile").Checked = true;
                    Field<TextBox>(dialog, "txtNewLocation").Text = sealedFile;
                    Ok(dialog);
                });

                Call("btnSeal_Click");

                // The written file names the public-key security handler, so it was sealed for a
                // certificate and not with a password.
                Assert.Contains("/Adobe.PubSec", Encoding.ASCII.GetString(File.ReadAllBytes(sealedFile)));
                // With no key to reopen the file, the window closes the document and is left with
                // no children.
                WaitFor(() => _window.MdiChildren.Length == 0);
            }
            finally
            {
                // The store belongs to the current user and outlives the test, so the certificate
                // is removed even when an assert fails.
                TestPki.Remove(StoreName.My, recipient);
            }
        }

        [Fact]
        public void OneClickSign_AfterTheDialogsSigner_SignsTheReloadedFileWithADatedVisibleField()
        {
            MDIChildForm child = Open(TestPki.MakePdf(_dir));
            string signed = Path.Combine(_dir, "signed.pdf");
            _fills.Enqueue(Signing(signed));
            Call("btnSign_Click");

            // One-click signing receives the first saved signature appearance as the button's tag
            // and uses the signer chosen in the dialog above.
            Call("btnClickOnce_Click", new ButtonItem { Tag = PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SignatureAppearances.Appearances[0] });

            // Still one dialog: the one-click signing showed none of its own.
            Assert.True(_dialogs.Count == 1, string.Join("\n", _dialogs));
            PdfReader reader = new PdfReader(signed);
            // GetFieldPositions gives the page, then left, bottom, right and top; index 3 minus
            // index 1 is the width, which must exceed 100.
            float[] position = reader.AcroFields.GetFieldPositions(reader.AcroFields.GetSignatureNames().Last());
            Assert.True(position[3] - position[1] > 100, string.Join(",", position));
            // Every stream object is decoded as ASCII and joined, so the signing date is found
            // whichever stream holds the appearance text.
            string streams = string.Concat(Enumerable.Range(1, reader.XrefSize - 1).Select(reader.GetPdfObject).OfType<PrStream>().Select(s => Encoding.ASCII.GetString(PdfReader.GetStreamBytes(s))));
            Assert.Contains("Signing Date: " + DateTime.Now.ToString("yyyy-MM-dd"), streams);
            // The signatures list is refreshed after the reload and must reach two rows.
            WaitFor(() => Field<ListView>(child, "lstSignatures").Items.Count == 2);
            // The page shows the signature's appearance: a pixel in its rectangle is not white.
            using (System.Drawing.Bitmap page = (System.Drawing.Bitmap)child.PDFRenderer.RenderPage(0))
                Assert.Contains(Enumerable.Range((int)position[1], (int)(position[3] - position[1])),
                    x => Enumerable.Range(page.Height - (int)position[4], (int)(position[4] - position[2])).Any(y => page.GetPixel(x, y).ToArgb() != -1));
        }

        [Fact]
        public void Verify_ListsTheStatus_PropertiesShowTheCertificate_AndRetryVerifiesAgain()
        {
            string signed = Path.Combine(_dir, "signed.pdf");
            // This file is signed directly through the library, so the window first sees it
            // already signed.
            PDFSnSPolicy policy = new PDFSnSPolicy { VerificationID = PDFSnSUtils.PSSVerificationID, Signing = new SigningInfo(), Logger = NLog.LogManager.GetLogger("test") };
            policy.ConformanceCheckInfo = new PDFSnSLib.Policy.PDFConformanceCheckInfo();
            policy.Signing.Signer = new WindowsSigner(TestPki.SignerName);
            policy.Signing.Signatures = new List<SignatureField> { new FilledSignatureField { Reason = "Checked" } };
            PDFSnSManager.Sign(TestPki.MakePdf(_dir), signed, policy);
            MDIChildForm child = Open(signed);
            ListView list = Field<ListView>(child, "lstSignatures");

            // Clearing the list shows that the verify command fills it again.
            list.Items.Clear();
            Call("btnVerifySig_Click");
            WaitFor(() => list.Items.Count == 1);
            Assert.Equal("Valid", list.Items[0].Text);

            string summary = null;
            _fills.Enqueue(dialog =>
            {
                // The control names from the three summary panels, each ordered left to right, are
                // joined to check their layout.
                summary = string.Join(" ", new[] { "tableLayoutPanel5", "tableLayoutPanel6", "tableLayoutPanel7" }.SelectMany(p => Field<TableLayoutPanel>(dialog, p).Controls.Cast<Control>().OrderBy(c => c.Left)).Select(c => c.Name));
                // Enqueued from inside the first fill, so it is next in line when
                // btnShowCertificate opens the certificate viewer.
                _fills.Enqueue(viewer =>
                {
                    Assert.Contains(TestPki.SignerName, Field<ListBox>(viewer, "lstChain").Items.Cast<object>().Last().ToString());
                    viewer.DialogResult = DialogResult.Cancel;
                });
                Click(dialog, "btnShowCertificate");
                // Validate is clicked once the viewer is closed, as a user would.
                dialog.BeginInvoke(new Action(() => Click(dialog, "btnVerifySignature")));
            });
            // Opens the properties dialog for the first signature, by the row's Name; the fills
            // run inside its modal loop.
            child.ShowSignaturePropertiesDialog(list.Items[0].Name);

            // The properties dialog shows again after Retry, and with the queue empty it is
            // cancelled, which ends the run.
            Assert.Equal(new[] { "SignaturePropertiesForm", "CertificateViewerForm", "SignaturePropertiesForm" }, _dialogs.Select(d => d.Split(':')[0]));
            // Each summary label stands before its value.
            Assert.Equal("lblSignedBy txtSignedBySummary btnShowCertificate lblReason txtReasonSummary lblDate txtDateSummary lblLocation txtLocationSummary", summary);
        }

        [Fact]
        public void NotaryService_PostsTheSignedDocumentToTheVerifyPage_AndShowsTheServersReport()
        {
            // A stand-in browser: the desktop's opener (xdg-open) on PATH, which keeps the page it is given.
            string opened = Path.Combine(_dir, "opened.html");
            // The script copies the file it is handed into opened.html, so the page sent to the
            // browser can be read back.
            File.WriteAllText(Path.Combine(_dir, "xdg-open"), "#!/bin/sh\ncat \"$1\" > \"" + opened + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(_dir, "xdg-open") + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", _dir + ":" + path);
            // A local server, given the signer's name, which becomes the notary's base address
            // below.
            MelvoraServer.MelvoraServer server = new MelvoraServer.MelvoraServer(TestPki.SignerName).Start();
            try
            {
                Open(TestPki.MakePdf(_dir));
                string signed = Path.Combine(_dir, "signed.pdf");
                _fills.Enqueue(Signing(signed));
                Call("btnSign_Click");
                // The base address points at the local server and is saved for the command to
                // read.
                PreferencesSingleton.Instance.Preferences.Collaboration.MelvoRaUrls.BaseUrl = server.Url;
                PreferencesSingleton.Instance.Save();

                Call("btnNotaryService_Click");
                // The page is complete once it ends with </html>.
                WaitFor(() => File.Exists(opened) && File.ReadAllText(opened).EndsWith("</html>"));
                // The report gives the posted file's size in bytes and its signature count,
                // showing the whole signed file was posted.
                Assert.Contains(new FileInfo(signed).Length + " bytes: 1 signatures.", File.ReadAllText(opened));
                Assert.Contains("<td>" + TestPki.SignerName + "</td><td>Valid</td>", File.ReadAllText(opened));

                // With the server stopped, the second request gets no answer and the window shows
                // its no-answer message.
                server.Dispose();
                Call("btnNotaryService_Click");
                Assert.Contains(PSSLanguageManager.Instance["MELVORA_MSG_NO_ANSWER"], _dialogs.Last());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                // Disposed again in finally, so the server stops even when an assert fails before
                // the first Dispose.
                server.Dispose();
            }
        }

        [Fact]
        public void Mistakes_NoCertificateChosen_AndPasswordsThatDontMatch_AreRefused()
        {
            string input = TestPki.MakePdf(_dir);
            Open(input);
            // A null signer leaves no certificate selected; Ok then cancels the dialog after the
            // refusal.
            _fills.Enqueue(Signing(Path.Combine(_dir, "signed.pdf"), null));
            Call("btnSign_Click");
            // The confirmation differs from the password by one letter.
            _fills.Enqueue(Sealing(Path.Combine(_dir, "sealed.pdf"), "secret", "secrets"));
            Call("btnSeal_Click");

            // Each refused dialog is followed by its own message box, in order.
            Assert.Equal(new[] { "PDFSnSSigningfrm", "MessageBoxForm", "PDFSnSSealingfrm", "MessageBoxForm" }, _dialogs.Select(d => d.Split(':')[0]));
            Assert.Contains(PSSLanguageManager.Instance["SIGNFRM_MSG_NO_CERTIFICATE"], _dialogs[1]);
            Assert.Contains(PSSLanguageManager.Instance["SEALFRM_MSG_PASSWORDS_DONT_MATCH"], _dialogs[3]);
            // Neither refused job wrote a file; only the input remains in the folder.
            Assert.Empty(Directory.GetFiles(_dir).Where(f => f != input));
        }
    }
}
