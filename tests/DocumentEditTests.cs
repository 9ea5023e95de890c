/*
 * Drives the document tools of the running main window by calling its private handlers, dragging
 * on page panels and answering dialogs, then checks the results in the saved PDF through
 * iTextSharp or in the window's controls. Answer handles every visible modal dialog other than the
 * main window and the progress form: it logs each in _dialogs and gives it the action registered
 * in _answers for its type, used once, or else OK. Open and Child wait until the active document
 * tab shows the given file, which is how tests know that a save, a rotation or a new document has
 * finished.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using iTextSharp.text.pdf;
using PDFSnSBizRules;
using PDFSnSLib;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>
    /// The main program's document tools: form fields, watermark, rotation, new document from a
    /// template and document properties, each through the running window as a user drives it.
    /// </summary>
    public class DocumentEditTests : MainWindowTest, IClassFixture<UserDataFolder>
    {
        /// <summary>What a test does with the next dialog of a type; without one, OK.</summary>
        private readonly Dictionary<Type, Action<Form>> _answers = new Dictionary<Type, Action<Form>>();

        public DocumentEditTests() : base("edit-files")
        {
        }

        protected override void Answer(object sender, EventArgs e)
        {
            // ToList takes a snapshot, since answering a dialog can close forms and change
            // OpenForms while it is being walked; progress forms and hidden forms are left alone.
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is MainForm) && !(f is ShowProgressBarForm) && f.Visible).ToList())
            {
                // The log entry joins the type name, the caption, the texts of the dialog's direct
                // child controls and its string fields' values, so tests can match on a type
                // prefix or on message text.
                _dialogs.Add(dialog.GetType().Name + ":" + dialog.Text + ":" + string.Join("|", dialog.Controls.Cast<Control>().Select(c => c.Text)) + string.Join("|", dialog.GetType().GetFields(Any).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(dialog))));
                Action<Form> answer;
                if (_answers.TryGetValue(dialog.GetType(), out answer))
                {
                    // Removed before it runs, so each registered answer serves one dialog and a
                    // later dialog of the same type gets OK.
                    _answers.Remove(dialog.GetType());
                    answer(dialog);
                }
                else
                    dialog.DialogResult = DialogResult.OK;
            }
        }

        private static void Click(Form dialog, string button)
        {
            Field<Button>(dialog, button).PerformClick();
        }

        /// <summary>The active document once its tab shows it, loaded from the given file.</summary>
        private MDIChildForm Child(string path)
        {
            // Waits until the active tab is a document whose loaded file is path, for example the
            // file reloaded after a save, a rotation or a new document.
            WaitFor(() => _window.ActiveMdiChild is MDIChildForm && ((MDIChildForm)_window.ActiveMdiChild).PdfDocument != null
                && ((MDIChildForm)_window.ActiveMdiChild).PdfDocument.Filename == path);
            return (MDIChildForm)_window.ActiveMdiChild;
        }

        private MDIChildForm Open(string path)
        {
            typeof(MainForm).GetMethod("_openPDF", Any).Invoke(_window, new object[] { path });
            return Child(path);
        }

        /// <summary>Drags on the page as the mouse does, from one point to another.</summary>
        private static void Drag(Control page, int x1, int y1, int x2, int y2)
        {
            // Only a press and a release are raised, with no moves between them.
            typeof(Control).GetMethod("OnMouseDown", Any).Invoke(page, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0) });
            typeof(Control).GetMethod("OnMouseUp", Any).Invoke(page, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0) });
        }

        [Fact]
        public void FormFields_DrawEachType_FillSaveAndSubmitToAUrl()
        {
            // A form with a text field and a button that submits it to the test's listener.
            string path = TestPki.MakePdf(_dir);
            HttpListener listener = new HttpListener();
            // The prefix ends with a slash, as HttpListener requires of every prefix.
            string url = "http://127.0.0.1:" + FreePort() + "/submit/";
            listener.Prefixes.Add(url);
            listener.Start();
            TextBoxAdapter text = new TextBoxAdapter { PageNumber = 1, Name = "name", Bounds = new Rectangle(50, 100, 120, 20), Font = new Font("Helvetica", 10) };
            // Fields are written into the file before it is opened: a text field called name, and
            // a button whose action submits the name field as XFDF to the listener.
            PDFFormFieldsManager.AddTextFields(path, null, new List<TextBoxAdapter> { text }, false);
            ButtonAdapter send = new ButtonAdapter { PageNumber = 1, Name = "send", Text = "Send", Bounds = new Rectangle(50, 140, 80, 20), Font = new Font("Helvetica", 10) };
            send.Actions = new List<FormFieldAction> { new FormFieldAction { URI = url, ActionFlags = ActionFlags.SUBMIT_XFDF, Fields = new List<PdfObject> { new PdfString("name") } } };
            PDFFormFieldsManager.AddButtonFields(path, null, new List<ButtonAdapter> { send }, false);

            MDIChildForm child = Open(path);
            Control page = Field<PDFViewer>(child, "pnlPDFViewer")._pnlPages[0];
            page.Controls.OfType<TextBoxAdapter>().Single(c => c.Name == "name").Text = "Ann";
            string[] tools = { "btnAddTxtField_Click", "btnCheckBox_Click", "btnRadiobox_Click", "btnComboBox_Click", "btnListBox_Click", "btnButton_Click", "btnSigField_Click" };
            // Each of the seven tools draws one field in its own band 60 pixels further down: tool
            // i spans y from 30 + 60i to 70 + 60i, so the last, i = 6, runs from 390 to 430, at x
            // 200 to 330, clear of the two fields at x 50.
            for (int i = 0; i < tools.Length; i++)
            {
                Call(tools[i]);
                Drag(page, 200, 30 + 60 * i, 330, 70 + 60 * i);
            }
            // Seven drawn fields plus the two written beforehand make 9.
            Assert.Equal(9, Field<PDFViewer>(child, "pnlPDFViewer").FormManager.FieldNames.Count);

            // Puts the shared licence state into the licensed case before saving.
            TestPki.Licensed();
            Call("btnSave_Click");
            child = Child(path);
            AcroFields fields = new PdfReader(path).AcroFields;
            // Drawn fields get their type's name with a counter, and the signature field is
            // Signature 1; an ordinal sort puts the upper-case names before name and send.
            Assert.Equal(new[] { "Button1", "Button_Radio1", "CheckBox1", "ComboBox1", "ListBox1", "Signature 1", "TextBox1", "name", "send" },
                fields.Fields.Keys.OrderBy(k => k, StringComparer.Ordinal));
            // The text typed into the page control is saved as the field's value.
            Assert.Equal("Ann", fields.GetField("name"));

            string body = null;
            // The callback stores the body, read as ISO-8859-1, and closes the response; WaitFor
            // holds the test until it has run.
            listener.BeginGetContext(received =>
            {
                HttpListenerContext context = listener.EndGetContext(received);
                body = new StreamReader(context.Request.InputStream, Encoding.GetEncoding("ISO-8859-1")).ReadToEnd();
                context.Response.Close();
            }, null);
            Field<PDFViewer>(child, "pnlPDFViewer")._pnlPages[0].Controls.OfType<ButtonAdapter>().Single(c => c.Name == "send").PerformClick();
            WaitFor(() => body != null);
            listener.Stop();
            Assert.Contains("Ann", body);
            // The only dialog allowed in the whole test is the signature field's naming dialog,
            // answered with OK.
            Assert.True(_dialogs.All(d => d.StartsWith("PDFSnSAddSignatureFieldfrm")), string.Join("\n", _dialogs));
        }

        [Fact]
        public void Mistake_SignatureFieldNamedAsAnExistingField_IsRefused()
        {
            MDIChildForm child = Open(TestPki.MakePdf(_dir));
            Control page = Field<PDFViewer>(child, "pnlPDFViewer")._pnlPages[0];
            Call("btnAddTxtField_Click");
            Drag(page, 20, 20, 150, 40);
            string error = null;
            // The answer gives the new signature field the name TextBox1, already held by the
            // drawn text box, clicks OK and records either closed, if the form began to close, or
            // the error shown beside the name box; then it cancels.
            _answers[typeof(PDFSnSAddSignatureFieldfrm)] = dialog =>
            {
                ((PDFSnSAddSignatureFieldfrm)dialog).SignatureName = "TextBox1";
                bool closing = false;
                dialog.FormClosing += delegate { closing = true; };
                Click(dialog, "btnOk");
                error = closing ? "closed" : Field<ErrorProvider>(dialog, "errSignatureFieldName").GetError(Field<TextBox>(dialog, "txtSignatureFieldName"));
                dialog.DialogResult = DialogResult.Cancel;
            };

            Call("btnSigField_Click");
            Drag(page, 20, 60, 150, 120);

            // The error must be the language manager's message for an existing name, and the
            // cancel leaves only the text box.
            Assert.Equal(PSSLanguageManager.Instance["ASF_ERROR_LBL_SIG_NAME_EXSISTS"], error);
            Assert.Equal(new[] { "TextBox1" }, Field<PDFViewer>(child, "pnlPDFViewer").FormManager.FieldNames.Keys);
        }

        [Fact]
        public void Watermark_TextOnTheChosenPages_WithAPreview()
        {
            string path = TestPki.MakePdf(_dir, 3);
            Open(path);
            bool preview = false;
            // Records whether the preview shows an image when the dialog opens, chooses pages
            // starting from 2, then clicks OK; pages 2 and 3 both get the text.
            _answers[typeof(WatermarkFrom)] = dialog =>
            {
                preview = Field<PictureBox>(dialog, "pbPreview").Image != null;
                Field<RadioButton>(dialog, "rbPages").Checked = true;
                Field<NumericUpDown>(dialog, "numFromPage").Value = 2;
                Click(dialog, "btnOk");
            };

            Call("btnWatermark_Click");

            Assert.True(preview);
            PdfReader reader = new PdfReader(path);
            // Checks each page's content for the text-show operator applied to the string
            // CONFIDENTIAL: absent on page 1, present on pages 2 and 3.
            Assert.Equal(new[] { false, true, true }, new[] { 1, 2, 3 }.Select(p => Encoding.ASCII.GetString(reader.GetPageContent(p)).Contains("(CONFIDENTIAL)Tj")));
            // Exactly one dialog, the watermark form itself, may appear.
            Assert.True(_dialogs.Count == 1, string.Join("\n", _dialogs));
        }

        [Fact]
        public void Watermark_AnImage_IsDrawnFromTheChosenFile()
        {
            string path = TestPki.MakePdf(_dir, 1);
            string image = Path.Combine(_dir, "mark.png");
            using (Bitmap bitmap = new Bitmap(20, 20))
                bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            Open(path);
            _answers[typeof(WatermarkFrom)] = dialog =>
            {
                // As the Browse button's file dialog leaves it.
                Field<TextBox>(dialog, "txtImage").Text = image;
                // Sets the private image field as the Browse button leaves it, since no file
                // dialog is driven here.
                typeof(WatermarkFrom).GetField("_image", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, Image.FromFile(image));
                Field<RadioButton>(dialog, "rbImage").Checked = true;
                Click(dialog, "btnOk");
            };

            Call("btnWatermark_Click");

            Assert.True(_dialogs.Count == 1, string.Join("\n", _dialogs));
            // Do is the PDF operator that paints an XObject, so finding it in page 1's content
            // shows the image was drawn.
            Assert.Contains("Do", Encoding.ASCII.GetString(new PdfReader(path).GetPageContent(1)));
        }

        [Fact]
        public void Rotate_RightThenLeft_TurnsThePages()
        {
            string path = TestPki.MakePdf(_dir, 2);
            Open(path);

            Call("btnRotateRight_Click");
            // Child waits for the document to reload from the saved file before its rotation is
            // read; right then left takes page 2 from 90 back to 0 degrees.
            Child(path);
            Assert.Equal(90, new PdfReader(path).GetPageRotation(2));

            Call("btnRotateLeft_Click");
            Child(path);
            Assert.Equal(0, new PdfReader(path).GetPageRotation(2));
        }

        [Fact]
        public void Ribbon_EveryItemOfEveryTab_ScrollsIntoViewInA1280PxWindow()
        {
            _window.Size = new Size(1280, 900);
            Func<Control, IEnumerable<Control>> all = null;
            // A recursive lambda, declared as null first so it can refer to itself, that yields
            // every descendant control, each before its own children.
            all = c => c.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(all(child)));
            foreach (RibbonTabItem tab in Field<RibbonControl>(_window, "ribbonMain").Items.OfType<RibbonTabItem>().Where(t => t.Visible))
            {
                tab.Select();
                // DoEvents lets the selected tab lay out its panel before positions are measured.
                Application.DoEvents();
                foreach (RibbonBar bar in tab.Panel.Controls.OfType<RibbonBar>().Where(b => b.Visible))
                {
                    tab.Panel.ScrollControlIntoView(bar);
                    foreach (Control view in all(bar).Where(c => c.Tag is BaseItem && c.Visible))
                    {
                        // Each item's centre is mapped from its own coordinates to the panel's
                        // through screen coordinates; once its bar is scrolled into view, that
                        // point must lie inside the panel and hit the bar rather than another
                        // control.
                        Point centre = tab.Panel.PointToClient(view.PointToScreen(new Point(view.Width / 2, view.Height / 2)));
                        Assert.True(tab.Panel.ClientRectangle.Contains(centre) && tab.Panel.GetChildAtPoint(centre) == bar, tab.Text + ": " + view.Text);
                    }
                }
            }
        }

        [Fact]
        public void New_FromATemplate_OpensACopyOfIt()
        {
            _answers[typeof(TemplateSelectionForm)] = dialog =>
            {
                // Blank Letter must be among the listed templates; its copy opens from the temp
                // folder under the template's name.
                Field<ListBox>(dialog, "lstTemplates").SelectedItem = "Blank Letter";
                Click(dialog, "btnOk");
            };

            Call("btnNew_Click");

            MDIChildForm child = Child(Path.GetTempPath() + "Blank Letter.pdf");
            // The opened page is 792 points high, and the data folder must also hold the A4
            // template.
            Assert.Equal(792, (int)child.PDFRenderer.GetPageSize(0).Height);
            Assert.True(File.Exists(Path.Combine(_data, "Template", "Blank A4.pdf")));
            child.Close();
        }

        [Fact]
        public void DocumentProperties_CtrlD_ShowsTheDocumentsProperties()
        {
            string path = TestPki.MakePdf(_dir, 3);
            Open(path);
            string[] properties = null;
            _answers[typeof(DocumentPropertiesForm)] = dialog =>
            {
                properties = Field<ListView>(dialog, "lstProperties").Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToArray();
                dialog.DialogResult = DialogResult.OK;
            };

            // Calls the window's key handler with Ctrl+D; the answer copies each row of the
            // properties list as name=value before closing with OK.
            Call("MainForm_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.D));

            Assert.Contains("File=" + Path.GetFileName(path), properties);
            Assert.Contains("Pages=3", properties);
            Assert.Contains("Security=No security", properties);
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the system pick a free port, which is read back and released
            // when the probe stops.
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
