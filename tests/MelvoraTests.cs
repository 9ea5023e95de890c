/*
 * Drives the collaboration features against a local server object that each constructor starts.
 * The constructor writes the server's URL into the saved preferences as BaseUrl, adds one
 * document, 1001, and creates a browser form for logging in. Open logs in, downloads that document
 * with the browser's session cookie and wraps it in a collaboration child window. The tests then
 * save, sign, verify or add blank fields through that window and check what the server object
 * holds. Modal dialogs are answered from Application.Idle by whatever delegate a test puts in
 * _answer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using NLog;
using PDFSnS.MelvoraIntegration;
using PDFSnS.MelvoraIntegration.MelvoraTransactions;
using PDFSnSBizRules;
using PDFSnSLib;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>
    /// The Collaborate tab's jobs against the stand-in collaboration server (stubs/MelvoraServer),
    /// which the tests start on a free port and name in the preferences' BaseUrl. Under Mono the
    /// browser form logs in through its own panel (no browser engine).
    /// </summary>
    public class MelvoraTests : IDisposable, IClassFixture<UserDataFolder>
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "melvora-" + Guid.NewGuid().ToString("N"));
        private readonly MelvoraServer.MelvoraServer _server = new MelvoraServer.MelvoraServer(TestPki.SignerName);
        private readonly MelvoraBrowserForm _browser;
        /// <summary>
        /// Set by a test to handle each modal dialog; while it is null, dialogs are left open.
        /// </summary>
        private Action<Form> _answer;

        public MelvoraTests()
        {
            Directory.CreateDirectory(_folder);
            string data = PDFUtils.PDFSnSAppDataPath.Replace('\\', '/').TrimEnd('/');
            string preferences = Path.Combine(data, "Configurations", "PSSPreferences.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(preferences));
            // The preferences file is copied only when absent, so one left by an earlier run is
            // reused and its BaseUrl is overwritten by Server below.
            if (!File.Exists(preferences))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PSSPreferences.xml"), preferences);
            // Load must come before Server, which changes the loaded preferences and saves them.
            PreferencesSingleton.Instance.Load();
            Server(_server.Start().Url);
            _server.AddDocument("1001", "contract.pdf", File.ReadAllBytes(TestPki.MakePdf(_folder)));
            TestPki.Licensed();
            _browser = new MelvoraBrowserForm();
            // Application.Idle also fires while a modal dialog runs its own message loop, so
            // dialogs opened by the code under test still get answered.
            Application.Idle += Answer;
        }

        public void Dispose()
        {
            Application.Idle -= Answer;
            _browser.Dispose();
            _server.Dispose();
            Directory.Delete(_folder, true);
        }

        private static void Server(string url)
        {
            PreferencesSingleton.Instance.Preferences.Collaboration.MelvoRaUrls.BaseUrl = url;
            PreferencesSingleton.Instance.Save();
        }

        private void Answer(object sender, EventArgs e)
        {
            // ToList takes a snapshot, because answering a dialog can close it and change
            // OpenForms during the enumeration.
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                if (_answer != null)
                    _answer(dialog);
        }

        private static T Field<T>(object o, string name)
        {
            // Reflection reaches a form's private controls by field name. A misspelt name makes
            // GetField return null, and the call then fails with a NullReferenceException.
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        /// <summary>Logged in as alice, document 1001 downloaded and opened in a (not shown) collaboration window.</summary>
        private MDIMelvoraChildForm Open()
        {
            // The browser's Message is the failure text, so a refused login shows the server's
            // reason.
            Assert.True(_browser.Login("alice@example.test", "alice"), _browser.Message);
            DownloadDocumentTransaction download = new DownloadDocumentTransaction(LogManager.GetLogger("test"), "1001") { SessionCookie = _browser.SessionCookie };
            download.SendReceive(false);
            Assert.True(download.ResultMajor, download.ResultMessage);
            // MelvoraBrowserRef ties the window to this logged-in browser, and the window is never
            // shown.
            return new MDIMelvoraChildForm(download.PDFBytes, download.DocumentInfo, null) { MelvoraBrowserRef = _browser };
        }

        private static int Signatures(byte[] pdf)
        {
            // GetSignatureNames lists only the signature fields that are signed, so blank fields
            // don't count.
            return new PdfReader(pdf).AcroFields.GetSignatureNames().Count;
        }

        /// <summary>The document signed here, as the Sign button would, without its dialog.</summary>
        private byte[] SignedHere(byte[] pdf)
        {
            // PDFSnSManager.Sign works on paths, so the bytes pass through two files that each
            // call overwrites.
            string input = Path.Combine(_folder, "in.pdf"), output = Path.Combine(_folder, "out.pdf");
            File.WriteAllBytes(input, pdf);
            PDFSnSPolicy policy = new PDFSnSPolicy { Logger = LogManager.GetLogger("test"), VerificationID = "YOUR_VERIFICATION_ID", ConformanceCheckInfo = new PDFSnSLib.Policy.PDFConformanceCheckInfo() };
            policy.Signing = new SigningInfo { Signer = new WindowsSigner(TestPki.SignerName), Signatures = new List<SignatureField> { new FilledSignatureField() } };
            policy.Signing.Verification = new VerificationInfo(RevocationProvider.PSS, SignatureVerificationTime.CurrentTime);
            PDFSnSManager.Sign(input, output, policy);
            return File.ReadAllBytes(output);
        }

        [Fact]
        public void Login_TakesTheSessionAndTheWorkflowAndListsTheInbox()
        {
            // The wrong password must fail with a message naming the cause before the right one
            // succeeds. Success also sets the static WorkflowId and the inbox's document IDs.
            Assert.False(_browser.Login("alice@example.test", "wrong"));
            Assert.Contains("wrong password", _browser.Message);

            Assert.True(_browser.Login("alice@example.test", "alice"), _browser.Message);
            Assert.False(string.IsNullOrEmpty(_browser.SessionCookie));
            Assert.Equal("wf-1", DownloadWorkflowTransaction.WorkflowId);
            Assert.Equal(new[] { "1001" }, _browser.InboxDocumentIds);
        }

        [Fact]
        public void OpenFromInbox_ShowsTheDocumentInACollaborationTab()
        {
            _answer = dialog => dialog.DialogResult = DialogResult.OK;
            File.WriteAllText(PDFUtils.PDFSnSAppDataPath.Replace('\\', '/') + "Configurations/AppSettings.xml",
                "<AppSettings><ShowAddTestCert>false</ShowAddTestCert><FirstLaunch>false</FirstLaunch></AppSettings>");
            // The program's logging set-up, which the browser form's constructor replaced (the window's start needs its file target).
            LogManager.Configuration = new NLog.Config.XmlLoggingConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NLog.config"));
            MainForm window = new MainForm(new StringBuilder()) { PdfFiles = new string[0] };
            try
            {
                window.Show();
                // This waits up to 1200 × 50 ms, about a minute, pumping messages until the
                // window's private _progressBar is set, which is taken as its start being done.
                for (int i = 0; i < 1200 && Field<object>(window, "_progressBar") == null; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                _browser.MdiParent = window;
                _browser.Show();
                Assert.True(_browser.Login("alice@example.test", "alice"), _browser.Message);
                _browser.OpenInboxDocument("1001");
                MDIMelvoraChildForm child = null;
                // The opening goes through the message loop, so MdiChildren is polled until a
                // collaboration window exists with its PDF loaded. SingleOrDefault throws if two
                // appear.
                for (int i = 0; i < 1200 && (child == null || child.PdfDocument == null); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                    child = window.MdiChildren.OfType<MDIMelvoraChildForm>().SingleOrDefault();
                }
                Assert.NotNull(child);
                Assert.Equal("1001", child.MelvoraDocInfo.DocumentID);
                Assert.Equal("alice@example.test", child.MelvoraDocInfo.UserEmail);
                Assert.Same(_browser, child.MelvoraBrowserRef);
                Assert.Equal(1, child.PDFRenderer.PageCount);
            }
            finally
            {
                // Closing in finally keeps a failed assertion from leaving the window open for
                // later tests.
                window.Close();
            }
        }

        [Fact]
        public void Save_UploadsTheDocumentSignedHere()
        {
            MDIMelvoraChildForm child = Open();
            // The signed bytes replace the file the renderer shows, which is what SaveToServer
            // uploads. The server must then hold exactly those bytes, and the child one signature.
            byte[] signed = SignedHere(child.CurrentPdfBytes);
            File.WriteAllBytes(child.PDFRenderer.FileName, signed);

            Assert.True(child.SaveToServer(), child.LastError);
            Assert.Equal(signed, _server.Documents["1001"].Bytes);
            Assert.Equal(1, Signatures(child.CurrentPdfBytes));
        }

        [Fact]
        public void BlankFields_ForAContactAndAGroup_GoToTheServerWithTheirSigners()
        {
            MDIMelvoraChildForm child = Open();
            List<string> names = new List<string>();
            // The two dialogs are told apart by the field-name box. For Sig1 the listed contacts
            // are recorded and the first is ticked. For Sig2 the groups tab is opened and the
            // first group is ticked and selected.
            _answer = dialog =>
            {
                if (!(dialog is MelvoraBlankFieldCreationForm))
                    return;
                if (Field<TextBox>(dialog, "txtFieldName").Text == "Sig1")
                {
                    names.AddRange(Field<ListView>(dialog, "lstvIndividuals").Items.Cast<ListViewItem>().Select(item => item.Text));
                    Field<ListView>(dialog, "lstvIndividuals").Items[0].Checked = true;
                }
                else
                {
                    TabControl tabs = Field<TabControl>(dialog, "tabMain");
                    tabs.SelectedIndex = 1;
                    DevComponents.AdvTree.AdvTree groups = Field<DevComponents.AdvTree.AdvTree>(dialog, "atvGroups");
                    groups.Nodes[0].Checked = true;
                    groups.SelectedNode = groups.Nodes[0];
                }
                Field<Button>(dialog, "btnOK").PerformClick();
            };
            Assert.Equal("Sig1", child.AskBlankFieldSigners("Sig1", new Rectangle(50, 50, 200, 80), 1));
            Assert.Equal("Sig2", child.AskBlankFieldSigners("Sig2", new Rectangle(50, 200, 200, 80), 1));
            // One listed contact's name has non-ASCII letters, so this checks that such text
            // arrives from the server intact.
            Assert.Contains("Carol Ødegård", names);

            Assert.True(child.SaveToServer(), child.LastError);
            Assert.False(child.CollaborationInfoManager.CollaborationInfoModified());
            // Each field goes to the server with its signers in field order: a contact given by
            // e-mail address, a group by name.
            Assert.Equal(new[] { "Sig1:bob@example.test", "Sig2:Approvers" }, _server.Documents["1001"].Fields.Select(f => f.GetName() + ":" +
                string.Join(",", f.GetSignedBy().Cast<object>().Select(s => s is Com.Dallanix.ADSS.Client.API.GoSign.Protocol.Contact
                    ? ((Com.Dallanix.ADSS.Client.API.GoSign.Protocol.Contact)s).GetEmailAddress() : ((Com.Dallanix.ADSS.Client.API.GoSign.Protocol.Group)s).GetName()))));
        }

        [Fact]
        public void BlankField_ForAGroupTickedWithoutSelectingItsRow_IsTakenAndNotOneTheUserMaySign()
        {
            MDIMelvoraChildForm child = Open();
            // Unlike the test above, the group is ticked but its row is not selected. If OK does
            // not close the dialog with OK, the dialog is cancelled so the test can continue.
            _answer = dialog =>
            {
                if (!(dialog is MelvoraBlankFieldCreationForm))
                    return;
                if (Field<TextBox>(dialog, "txtFieldName").Text == "Sig1")
                    Field<ListView>(dialog, "lstvIndividuals").Items[0].Checked = true;
                else
                {
                    Field<TabControl>(dialog, "tabMain").SelectedIndex = 1;
                    Field<DevComponents.AdvTree.AdvTree>(dialog, "atvGroups").Nodes[0].Checked = true;
                }
                Field<Button>(dialog, "btnOK").PerformClick();
                if (dialog.DialogResult != DialogResult.OK)
                    dialog.DialogResult = DialogResult.Cancel;
            };
            Assert.Equal("Sig1", child.AskBlankFieldSigners("Sig1", new Rectangle(50, 50, 200, 80), 1));
            Assert.Equal("Sig2", child.AskBlankFieldSigners("Sig2", new Rectangle(50, 200, 200, 80), 1));

            // Sig2 is still created, but for the logged-in user it gives MappingNotPresent rather
            // than a right to sign.
            Assert.Equal(MelvoraCollaborationInfoManager.CanSignFieldEnum.MappingNotPresent,
                child.CollaborationInfoManager.CanSignField("Sig2", child.MelvoraDocInfo.UserEmail));
        }

        [Fact]
        public void Save_SendsTheChangedDocumentBack()
        {
            MDIMelvoraChildForm child = Open();
            string changed = Path.Combine(_folder, "changed.pdf");
            // A stroked rectangle on page 1 makes the bytes differ from the download, and the
            // using block closes the file before it is read back.
            using (FileStream stream = new FileStream(changed, FileMode.Create))
            {
                PdfStamper stamper = new PdfStamper(new PdfReader(child.CurrentPdfBytes), stream);
                stamper.GetOverContent(1).Rectangle(10, 10, 50, 50);
                stamper.GetOverContent(1).Stroke();
                stamper.Close();
            }
            File.WriteAllBytes(child.PDFRenderer.FileName, File.ReadAllBytes(changed));
            Assert.True(child.SaveToServer(), child.LastError);
            Assert.Equal(File.ReadAllBytes(changed), _server.Documents["1001"].Bytes);
        }

        [Fact]
        public void ServerSigning_SignsOnTheServerAndShowsTheSignedDocument()
        {
            MDIMelvoraChildForm child = Open();
            // Signing on the server must leave one signature in the server's copy, and the child
            // must then show exactly those bytes.
            Assert.True(child.ServerSignMelvoraPDF(), child.LastError);
            Assert.Equal(1, Signatures(_server.Documents["1001"].Bytes));
            Assert.Equal(_server.Documents["1001"].Bytes, child.CurrentPdfBytes);
        }

        [Fact]
        public void Verify_AsksTheServerAboutEachSignature()
        {
            // The server's copy is signed before Open, so the download carries one signature. Its
            // verdict reads as the signature's name, a colon and the result.
            _server.Documents["1001"].Bytes = SignedHere(_server.Documents["1001"].Bytes);
            MDIMelvoraChildForm child = Open();
            List<string> verdicts = child.VerifyMelvoraSignatures();
            Assert.True(verdicts != null, child.LastError);
            Assert.Equal(new[] { new PdfReader(child.CurrentPdfBytes).AcroFields.GetSignatureNames()[0] + ": Valid" }, verdicts);
        }

        [Fact]
        public void Logout_EndsTheSession()
        {
            Assert.True(_browser.Login("alice@example.test", "alice"), _browser.Message);
            string session = _browser.SessionCookie;
            // After Logout the old cookie is reused directly in a download, which the server must
            // refuse as not logged in.
            _browser.Logout();
            Assert.Null(_browser.SessionCookie);

            DownloadDocumentTransaction download = new DownloadDocumentTransaction(LogManager.GetLogger("test"), "1001") { SessionCookie = session };
            download.SendReceive(false);
            Assert.False(download.ResultMajor);
            Assert.Contains("Not logged in", download.ResultMessage);
        }

        [Fact]
        public void ServerNotAnswering_GivesTheProgramsMessage()
        {
            MDIMelvoraChildForm child = Open();
            // With the server disposed, neither call gets an answer. Both must report the language
            // manager's MELVORA_MSG_NO_ANSWER text, with the login message starting with it.
            _server.Dispose();

            Assert.False(child.ServerSignMelvoraPDF());
            Assert.Equal(PSSLanguageManager.Instance["MELVORA_MSG_NO_ANSWER"], child.LastError);
            Assert.False(_browser.Login("alice@example.test", "alice"));
            Assert.StartsWith(PSSLanguageManager.Instance["MELVORA_MSG_NO_ANSWER"], _browser.Message);
        }
    }
}
