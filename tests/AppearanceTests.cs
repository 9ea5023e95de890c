/*
 * Drives the main window's appearance and blank-field features by calling its private handlers
 * through reflection. Modal dialogs are answered by Answer: a test puts what a user does in a
 * given dialog type into _user, and any other modal form is cancelled. The first test builds an
 * appearance in the editor, reloads the saved preferences and checks that ConvertUtils.ToPolicy
 * turns it into the reason text and image that signing draws. The second unhooks the document
 * window's worker so that operations are only recorded, then draws, saves and reapplies a blank
 * field. The third checks that bad names keep dialogs open and that Cancel undoes a removal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using iTextSharp.text.pdf;
using PDFSnS.PreferedSigAppearance;
using PDFSnS.XML;
using PDFSnSBizRules;
using PDFSnSLib;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>
    /// The main program's signature appearances and blank signature fields,
    /// in a running window on an empty data folder; its modal dialogs are answered from
    /// Application.Idle as a user would.
    /// </summary>
    public class AppearanceTests : MainWindowTest, IClassFixture<UserDataFolder>
    {
        /// <summary>
        /// Each modal form is handled once: HashSet.Add returns false for a form already seen, so
        /// later idle passes don't run the action again while the same dialog stays open.
        /// </summary>
        private readonly HashSet<Form> _answered = new HashSet<Form>();
        /// <summary>What the user does in a dialog of the type; the others are cancelled.</summary>
        private readonly Dictionary<Type, Action<Form>> _user = new Dictionary<Type, Action<Form>>();

        public AppearanceTests() : base("appearance-test-files")
        {
        }

        protected override void Prepare()
        {
            // Overwrites the data folder's preferences with the copy beside the test binary and
            // reloads the singleton, so every test starts from the same saved appearances; the
            // third test relies on it holding exactly one appearance, named Default.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PSSPreferences.xml"), Path.Combine(_data, "Configurations", "PSSPreferences.xml"), true);
            PreferencesSingleton.Instance.Load();
        }

        protected override void Answer(object sender, EventArgs e)
        {
            // ToList takes a snapshot because answering a dialog can close it and change OpenForms
            // during the loop; recorded names let tests assert which dialogs appeared, such as
            // ApplyDigitalSignatureForm.
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is MainForm) && _answered.Add(f)).ToList())
            {
                _dialogs.Add(dialog.GetType().Name);
                Action<Form> user;
                // Setting DialogResult on a modal form ends its ShowDialog; a registered action
                // must end the dialog itself, for example by clicking OK, or the dialog stays
                // open.
                if (_user.TryGetValue(dialog.GetType(), out user))
                    user(dialog);
                else
                    dialog.DialogResult = DialogResult.Cancel;
            }
        }

        private static object Call(object o, string method, params object[] args)
        {
            // Any method that throws comes back wrapped in TargetInvocationException, which the
            // second test relies on when it reads InnerException; a missing name makes GetMethod
            // return null and the call fail with NullReferenceException.
            return o.GetType().GetMethod(method, Any).Invoke(o, args);
        }

        [Fact]
        public void NewAppearance_WithReasonAndImage_IsWhatTheSigningPolicyDraws()
        {
            // A blank 40×20 PNG whose size is checked again on the policy's image object.
            string png = Path.Combine(_dir, "logo.png");
            using (Bitmap logo = new Bitmap(40, 20))
                logo.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            // The action takes ApperanceObjects[0] to be the reason object that the Reason button
            // has just added, and sets its text before saving with OK.
            _user[typeof(AppearanceEditorForm)] = editor =>
            {
                Field<TextBox>(editor, "txtName").Text = "Mine";
                Call(editor, "btnReason_Click", null, EventArgs.Empty);
                ((ReasonObject)((AppearanceEditorForm)editor).SignatureAppearance.ApperanceObjects[0]).Value = "Approved by the test";
                Call(editor, "AddImage", png);
                Field<Button>(editor, "btnOk").PerformClick();
            };

            // Runs the Add Appearance handler, which shows the editor modally; Answer runs the
            // action above from the idle loop, so this call returns only after OK.
            Call(_window, "btnAddAppearance_Click", null, EventArgs.Empty);

            // Saved, and named by the new-field setting as signing reads it.
            PreferencesSingleton.Instance.Load();
            // Read back from disk, so the checks see what was saved and not the editor's objects
            // in memory.
            PDFSnSPreferences preferences = PreferencesSingleton.Instance.Preferences;
            Assert.Contains(preferences.SigningSettings.PDFSignatureSettings.SignatureAppearances.Appearances, a => a.Name == "Mine");
            // Forces TestPki's static constructor to run before its signer name is used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TestPki).TypeHandle);
            preferences.SigningSettings.Signer.DefaultSignerAlias.Value = TestPki.SignerName;
            // Every fixed position of the new-field setting is pointed at "Mine", so whichever one
            // becomes Signatures[0] carries this appearance.
            foreach (FixedSignature position in preferences.SigningSettings.PDFSignatureSettings.Signature.SignatureField.CreateNewField.FixedSignatures)
                position.SignatureAppearanceName = "Mine";
            PDFSnSPolicy policy = ConvertUtils.ToPolicy(preferences, Operation.Sign, false);

            List<SignatureAppearanceObject> objects = policy.Signing.Signatures[0].Appearance.Objects;
            // Single requires exactly one reason text and one image; none or several throws.
            Assert.Equal("Approved by the test", objects.OfType<PDFSnSLib.Policy.SigningReasonTextObject>().Single().Text);
            Assert.Equal(new System.Drawing.Size(40, 20), objects.OfType<PDFSnSLib.ImageObject>().Single().Image.Size);

            // A text field of a name that signing doesn't draw is left out, and settings without a
            // verification section give a policy without verification.
            PDFSnS.XML.SignatureAppearance mine = preferences.SigningSettings.PDFSignatureSettings.SignatureAppearances.Appearances.Single(a => a.Name == "Mine");
            // The extra field copies the reason field's position, border and font so that only its
            // name differs; the object count stays at 2 (reason and image), which shows that
            // "Other" is dropped.
            PDFSnS.XML.Field reason = mine.Fields.First(f => f.Type == FieldType.TEXT);
            mine.Fields = mine.Fields.Concat(new[] { new PDFSnS.XML.Field { Type = FieldType.TEXT, Name = "Other", Visible = true, Value = "x", Position = reason.Position, BorderPosition = reason.BorderPosition, Font = reason.Font } }).ToArray();
            preferences.SigningSettings.PDFSignatureSettings.SigVerification = null;
            policy = ConvertUtils.ToPolicy(preferences, Operation.Sign, false);
            Assert.Equal(2, policy.Signing.Signatures[0].Appearance.Objects.Count);
            Assert.Null(policy.Signing.Verification);
        }

        [Fact]
        public void BlankField_DrawnAndSavedThenApplied_AndAClickOnAnExistingOneSignsIt()
        {
            MDIChildForm child = Open(MakePdfWithBlankField());
            // The operations worker (the signing path) only records what it is asked to do.
            BackgroundWorker worker = Field<BackgroundWorker>(child, "PSSOperationsWorker");
            // CreateDelegate rebuilds delegates equal to the form's own handlers (same target and
            // method), so -= removes them; afterwards DoWork only records its argument and no
            // completion handler runs.
            worker.DoWork -= (DoWorkEventHandler)Delegate.CreateDelegate(typeof(DoWorkEventHandler), child, typeof(MDIChildForm).GetMethod("PSSOperationsWorker_DoWork", Any));
            worker.RunWorkerCompleted -= (RunWorkerCompletedEventHandler)Delegate.CreateDelegate(typeof(RunWorkerCompletedEventHandler), child, typeof(MDIChildForm).GetMethod("PSSOperationsWorker_RunWorkerCompleted", Any));
            List<object> asked = new List<object>();
            // The lock is needed because DoWork runs on a pool thread while the test thread reads
            // the count.
            worker.DoWork += (s, e) => { lock (asked) asked.Add(e.Argument); };
            _user[typeof(PDFSnSAddSignatureFieldfrm)] = dialog =>
            {
                // Ticking the save option stores the drawn field as a preferred location, which
                // the saved-field menu offers later.
                Field<CheckBox>(dialog, "chkSavePrfSigLoc").Checked = true;
                Field<Button>(dialog, "btnOk").PerformClick();
            };

            // Draw a box on page 2 with the Manual Draw Field button's tool.
            Call(_window, "InsertSignatureField", null, EventArgs.Empty);
            PDFViewer viewer = Field<PDFViewer>(child, "pnlPDFViewer");
            // scale is panel pixels per page unit on page 2, so the drag maps back to about
            // (100,200)-(250,260); with a scale of 1.5 it goes from pixel (150,300) to (375,390).
            // The int casts round, hence the ranges 98–102 for X and 148–152 for the width of 150.
            float scale = viewer._pnlPages[1].Width / viewer._defaultRectPages[1].Width;
            Call(viewer, "Page_MouseDown", viewer._pnlPages[1], new MouseEventArgs(MouseButtons.Left, 1, (int)(100 * scale), (int)(200 * scale), 0));
            Call(viewer, "Page_MouseUp", viewer._pnlPages[1], new MouseEventArgs(MouseButtons.Left, 1, (int)(250 * scale), (int)(260 * scale), 0));
            // The drag shows the add-field dialog, which the action answers, and then starts the
            // worker; WaitFor pumps until DoWork has recorded it.
            WaitFor(() => asked.Count == 1);
            EmptySignatureField drawn = Fields(asked[0]).Single();
            Assert.Equal("CreateEmptySigField", asked[0].GetType().GetProperty("Operation").GetValue(asked[0]).ToString());
            Assert.Equal("Signature - 2", drawn.Name);
            Assert.Equal(new[] { 2 }, drawn.Position.Pages);
            Assert.InRange(drawn.Position.Rect.X, 98, 102);
            Assert.InRange(drawn.Position.Rect.Width, 148, 152);

            // The saved location is offered under Add Signature Field, and applying it makes the same field.
            WaitFor(() => !worker.IsBusy);
            _window.LoadSignatureFields();
            // Exactly one submenu item is expected to carry a PreferredSignature tag, namely the
            // location saved by the dialog.
            ButtonItem saved = Field<ButtonItem>(_window, "btnApplySavedBlankField").SubItems.Cast<ButtonItem>().Single(b => b.Tag is PreferredSignature);
            Call(_window, "btnApplySavedBlankField_Click", saved, EventArgs.Empty);
            WaitFor(() => asked.Count == 2);
            Assert.Equal(new[] { 2 }, Fields(asked[1]).Single().Position.Pages);
            Assert.Equal(drawn.Position.Rect, Fields(asked[1]).Single().Position.Rect);

            // The document's own blank field shows on page 1; a click on it starts its signing: the
            // signing dialog, or, before the signing path's version check is written, that check.
            BlankSignatureControl existing = viewer._pnlPages[0].Controls.OfType<BlankSignatureControl>().Single();
            Assert.Equal("Existing", existing.Name);
            // Call wraps the handler's exception, so its InnerException stack trace must pass
            // through the viewer's blank-field click handler.
            Exception thrown = Record.Exception(() => Call(existing, "OnClick", EventArgs.Empty));
            if (thrown == null)
                Assert.Contains("ApplyDigitalSignatureForm", _dialogs);
            else
                Assert.Contains("PnlPDFViewer_BlankSigFieldClicked", thrown.InnerException.StackTrace);
        }

        [Fact]
        public void Mistakes_EmptyOrTakenNames_KeepTheDialogsOpen_AndCancelKeepsTheAppearances()
        {
            // Each name, whitespace or one already taken by the page 1 control, must leave
            // DialogResult at None and put an error on the name box.
            PDFSnSAddSignatureFieldfrm field = new PDFSnSAddSignatureFieldfrm { PdfPages = 1, CurrentPage = 3 };
            field.FormFields = new Dictionary<int, List<Control>> { { 1, new List<Control> { new BlankSignatureControl { Name = "Existing" } } } };
            field.Show();
            foreach (string name in new[] { " ", "Existing" })
            {
                field.SignatureName = name;
                Field<Button>(field, "btnOk").PerformClick();
                Assert.Equal(DialogResult.None, field.DialogResult);
                Assert.NotEmpty(Field<ErrorProvider>(field, "errSignatureFieldName").GetError(Field<TextBox>(field, "txtSignatureFieldName")));
            }
            field.Dispose();

            // Shown as the program shows it, OK without a name starts no closing and marks the name.
            AppearanceEditorForm editor = new AppearanceEditorForm();
            bool closing = false, stayed = false;
            editor.FormClosing += delegate { closing = true; };
            _user[typeof(AppearanceEditorForm)] = dialog =>
            {
                Field<Button>(dialog, "btnOk").PerformClick();
                // stayed is true only if OK raised no FormClosing and set an error on the name;
                // the Cancel that follows ends ShowDialog.
                stayed = !closing && Field<ErrorProvider>(dialog, "errName").GetError(Field<TextBox>(dialog, "txtName")) != "";
                dialog.DialogResult = DialogResult.Cancel;
            };
            editor.ShowDialog(_window);
            Assert.True(stayed);

            // Removing the default appearance, then cancelling, leaves the list as it was.
            SignatureAppearances appearances = PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SignatureAppearances;
            // The manager edits this same SignatureAppearances object, so the removal shows at
            // once; closing with Cancel must restore both the list and the Default name.
            PDFSnSSignatureAppearancefrm manager = new PDFSnSSignatureAppearancefrm { signatureAppearances = appearances };
            manager.Show();
            Call(manager, "btnRemove_Click", null, EventArgs.Empty);
            Assert.Empty(appearances.Appearances);
            manager.DialogResult = DialogResult.Cancel;
            manager.Close();
            Assert.Equal("Default", appearances.Appearances.Single().Name);
            Assert.Equal("Default", appearances.Default);
        }

        /// <summary>The blank fields that an operation of the document window creates.</summary>
        private static List<EmptySignatureField> Fields(object operation)
        {
            // The operation's type is reached only through reflection; the cast throws if the
            // property holds some other type.
            return (List<EmptySignatureField>)operation.GetType().GetProperty("EmptySignatureFields").GetValue(operation);
        }

        /// <summary>Opens the file as the Open button does once its dialog has chosen it.</summary>
        private MDIChildForm Open(string path)
        {
            Call(_window, "_openPDF", path);
            // Single expects exactly one document window open; WaitFor then pumps until the
            // document has loaded and the viewer has built the page panels that callers use.
            MDIChildForm child = _window.MdiChildren.OfType<MDIChildForm>().Single();
            WaitFor(() => child.PdfDocument != null && Field<PDFViewer>(child, "pnlPDFViewer")._pnlPages != null);
            return child;
        }

        /// <summary>A PDF of two A4 pages with a blank signature field "Existing" on page 1.</summary>
        private string MakePdfWithBlankField()
        {
            string plain = TestPki.MakePdf(_dir, 2);
            string path = Path.Combine(_dir, "blank-field.pdf");
            PdfReader reader = new PdfReader(plain);
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                PdfStamper stamper = new PdfStamper(reader, stream);
                PdfFormField field = PdfFormField.CreateSignature(stamper.Writer);
                // A 150×50 widget in PDF points, with its lower left corner at (100,600) on page
                // 1.
                field.SetWidget(new iTextSharp.text.Rectangle(100, 600, 250, 650), null);
                field.FieldName = "Existing";
                field.Flags = iTextSharp.text.pdf.PdfAnnotation.FLAGS_PRINT;
                stamper.AddAnnotation(field, 1);
                // Closing the stamper writes the file; the reader is closed only after that, since
                // the stamper still reads from it.
                stamper.Close();
            }
            reader.Close();
            return path;
        }
    }
}
