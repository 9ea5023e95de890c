/*
 * Tests how PDFFormFieldsManager adds, reads, saves and submits AcroForm fields with iTextSharp,
 * using Windows Forms adapter controls to describe the fields. FormPdf builds the shared fixture:
 * a one-page PDF gets one field of each kind. It adds the first three by path, then loads the
 * bytes and adds the last three through an array passed by ref, writing it back at the end. The
 * tests then either check the result with PdfReader (types, values, widgets, actions, fonts) or
 * load the fields back into controls, then save or submit them. Every test works in its own
 * temporary folder, which Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using NLog;
using PDFSnSLib;
using Xunit;

namespace PDFSnS.Tests
{
    public class FormFieldsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "pdfsns-" + Guid.NewGuid().ToString("N"));

        public FormFieldsTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Gives a control the name that becomes its field name, a fixed 120 by 20 box at (x, y)
        /// and a font. It returns the same control, typed as the caller's adapter, so it can wrap
        /// an initializer inline.
        /// </summary>
        private static T At<T>(T control, string name, int x, int y) where T : Control
        {
            control.Name = name;
            control.Bounds = new System.Drawing.Rectangle(x, y, 120, 20);
            control.Font = new Font("Helvetica", 10);
            return control;
        }

        /// <summary>A PDF with one field of each type, added as the program adds them.</summary>
        private string FormPdf(string url)
        {
            string path = TestPki.MakePdf(_folder);
            TextBoxAdapter text = At(new TextBoxAdapter { PageNumber = 1, Text = "Ann" }, "name", 50, 100);
            // The program registers the system's fonts; a field asked to embed its font carries it.
            iTextSharp.text.FontFactory.Register("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf");
            // This replaces the Helvetica font that At set, so the embedding checked later
            // concerns the registered family.
            text.Font = new Font("DejaVu Sans", 10);
            CheckBoxAdapter check = At(new CheckBoxAdapter { PageNumber = 1, Checked = true }, "agree", 50, 130);
            RadioButtonAdapter radioA = At(new RadioButtonAdapter { GroupName = "choice", PageNumber = 1, Checked = true }, "a", 50, 160);
            RadioButtonAdapter radioB = At(new RadioButtonAdapter { GroupName = "choice", PageNumber = 1 }, "b", 200, 160);
            ComboBoxAdapter combo = At(new ComboBoxAdapter { PageNumber = 1 }, "color", 50, 190);
            combo.Items.AddRange(new object[] { "Red", "Green" });
            combo.SelectedItem = "Green";
            ListBoxAdapter list = At(new ListBoxAdapter { PageNumber = 1 }, "size", 50, 220);
            list.Items.AddRange(new object[] { "S", "M" });
            ButtonAdapter button = At(new ButtonAdapter { PageNumber = 1, Text = "Send" }, "send", 50, 260);
            // The submit action lists only "name", as a PdfString, and the submit test later finds
            // just that field in the posted FDF.
            button.Actions = new List<FormFieldAction> { new FormFieldAction { URI = url, ActionFlags = ActionFlags.SUBMIT_XFDF, Fields = new List<PdfObject> { new PdfString("name") } } };

            // Only the text field is added with the last argument true, and that field's
            // appearance is where the first test finds an embedded font file.
            PDFFormFieldsManager.AddTextFields(path, null, new List<TextBoxAdapter> { text }, true);
            PDFFormFieldsManager.AddCheckBoxFields(path, null, new List<CheckBoxAdapter> { check }, false);
            PDFFormFieldsManager.AddRadioButtonFields(path, null, new List<RadioButtonAdapter> { radioA, radioB }, false);
            // From here each call rewrites the array through ref, and the file on disk lacks the
            // combo, list and button fields until this array is written back below.
            byte[] bytes = File.ReadAllBytes(path);
            PDFFormFieldsManager.AddComboBoxFields(ref bytes, null, new List<ComboBoxAdapter> { combo }, false);
            PDFFormFieldsManager.AddListBoxFields(ref bytes, null, new List<ListBoxAdapter> { list }, false);
            PDFFormFieldsManager.AddButtonFields(ref bytes, null, new List<ButtonAdapter> { button }, false);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        [Fact]
        public void AddFields_PutsEachFieldTypeWithItsValue()
        {
            PdfReader reader = new PdfReader(FormPdf("http://127.0.0.1/submit"));
            AcroFields fields = reader.AcroFields;

            // Each entry is a field's name, its AcroFields field-type constant (4 text, 2 check
            // box, 3 radio, 6 combo, 5 list, 1 push button) and its value, in the order the fields
            // were added. The radio group appears once, under its group name.
            Assert.Equal(new[] { "name 4 Ann", "agree 2 On", "choice 3 ", "color 6 Green", "size 5 S", "send 1 " },
                fields.Fields.Keys.Select(name => name + " " + fields.GetFieldType(name) + " " + fields.GetField(name)));
            // Both radio buttons are widgets of the single "choice" field, not two fields.
            Assert.Equal(2, fields.GetFieldItem("choice").Widgets.Count);
            Assert.Equal(new[] { "S", "M" }, fields.GetListOptionExport("size"));
            // In the button's action dictionary, the F entry is a file specification whose own F
            // holds the submit URL, and Fields holds the listed names.
            PdfDictionary action = fields.GetFieldItem("send").GetMerged(0).GetAsDict(PdfName.A);
            Assert.Equal("http://127.0.0.1/submit", action.GetAsDict(PdfName.F).GetAsString(PdfName.F).ToString());
            Assert.Equal("name", action.GetAsArray(PdfName.Fields).GetAsString(0).ToString());
            // This walks the text widget's normal appearance stream to its font resources. Single
            // requires exactly one font there, and a FontFile2 entry in its descriptor means a
            // TrueType program is embedded.
            PdfDictionary font = fields.GetFieldItem("name").GetWidget(0).GetAsDict(PdfName.Ap).GetAsStream(PdfName.N).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Font);
            PdfDictionary descriptor = font.GetAsDict(font.Keys.Single()).GetAsDict(PdfName.Fontdescriptor);
            Assert.Equal("/DejaVuSans", descriptor.GetAsName(PdfName.Fontname).ToString());
            Assert.True(descriptor.Contains(PdfName.Fontfile2));
        }

        [Fact]
        public void LoadAndGetFormFields_GiveEachFieldWithItsValue()
        {
            PdfReader reader = new PdfReader(FormPdf("http://127.0.0.1/submit"));

            // LoadFormFields groups the controls by page number. Page 1 holds them in the order
            // they were added, with the radio group as one container whose child controls are the
            // buttons.
            List<Control> controls = PDFFormFieldsManager.LoadFormFields(reader)[1];
            Assert.Equal("Ann", Assert.IsType<TextBoxAdapter>(controls[0]).Text);
            Assert.True(Assert.IsType<CheckBoxAdapter>(controls[1]).Checked);
            Assert.Equal(new[] { true, false }, controls[2].Controls.Cast<RadioButtonAdapter>().Select(radio => radio.Checked));
            Assert.Equal("Green", Assert.IsType<ComboBoxAdapter>(controls[3]).Text);
            Assert.Equal(new object[] { "S", "M" }, Assert.IsType<ListBoxAdapter>(controls[4]).Items.Cast<object>());
            Assert.Equal("http://127.0.0.1/submit", Assert.IsType<ButtonAdapter>(controls[5]).Actions.Single().URI);
            // The text box comes back at the (50, 100) it was given when its field was added.
            Assert.Equal(new System.Drawing.Point(50, 100), controls[0].Location);

            // GetFormFields gives one entry per radio button, valued true or false, and has no
            // entry for the push button.
            Assert.Equal(new[] { "TextBox name Ann", "CheckBox agree On", "RadioBox choice true", "RadioBox choice false", "ComboBox color Green", "ListBox size S" },
                PDFFormFieldsManager.GetFormFields(reader).Select(field => field.Type + " " + field.Name + " " + field.Value));
        }

        [Fact]
        public void GetFormFields_ReadOnlyRadioGroup_GivesEachButtonReadOnly()
        {
            string path = TestPki.MakePdf(_folder);
            // Only the first button is marked read-only, yet both entries must read true: the
            // group is one field, so its flag is expected to show on each button.
            RadioButtonAdapter radioA = At(new RadioButtonAdapter { GroupName = "choice", PageNumber = 1, ReadOnly = true }, "a", 50, 160);
            RadioButtonAdapter radioB = At(new RadioButtonAdapter { GroupName = "choice", PageNumber = 1 }, "b", 200, 160);
            PDFFormFieldsManager.AddRadioButtonFields(path, null, new List<RadioButtonAdapter> { radioA, radioB }, false);

            Assert.Equal(new[] { true, true }, PDFFormFieldsManager.GetFormFields(new PdfReader(path)).Select(field => field.ReadOnly));
        }

        [Fact]
        public void AddRadioButtonFields_WritesEachButtonsOwnState_AndAButtonWithoutAGroupStandsAlone()
        {
            string path = TestPki.MakePdf(_folder);
            // There are three cases: a group with one checked button, a group with none checked,
            // and two buttons without a GroupName. The expected list names the ungrouped ones by
            // their own control names and keeps each one's state.
            List<RadioButtonAdapter> radios = new List<RadioButtonAdapter>
            {
                At(new RadioButtonAdapter { GroupName = "choice", PageNumber = 1 }, "a", 50, 100),
                At(new RadioButtonAdapter { GroupName = "choice", PageNumber = 1, Checked = true }, "b", 200, 100),
                At(new RadioButtonAdapter { GroupName = "none", PageNumber = 1 }, "c", 50, 130),
                At(new RadioButtonAdapter { GroupName = "none", PageNumber = 1 }, "d", 200, 130),
                At(new RadioButtonAdapter { PageNumber = 1, Checked = true }, "e", 50, 160),
                At(new RadioButtonAdapter { PageNumber = 1 }, "f", 200, 160),
            };
            PDFFormFieldsManager.AddRadioButtonFields(path, null, radios, false);

            Assert.Equal(new[] { "choice false", "choice true", "none false", "none false", "e true", "f false" },
                PDFFormFieldsManager.GetFormFields(new PdfReader(path)).Select(field => field.Name + " " + field.Value));
        }

        [Fact]
        public void AddButtonFields_SubmitWithoutAFieldList_SubmitsEveryField()
        {
            byte[] bytes = File.ReadAllBytes(TestPki.MakePdf(_folder));
            ButtonAdapter button = At(new ButtonAdapter { PageNumber = 1, Text = "Send" }, "send", 50, 260);
            // Unlike FormPdf, this action lists no fields, so the dictionary must have no Fields
            // entry at all; in a PDF submit action, a missing Fields entry means every field is
            // sent.
            button.Actions = new List<FormFieldAction> { new FormFieldAction { URI = "http://127.0.0.1/submit", ActionFlags = ActionFlags.SUBMIT_XFDF } };
            PDFFormFieldsManager.AddButtonFields(ref bytes, null, new List<ButtonAdapter> { button }, false);

            PdfDictionary action = new PdfReader(bytes).AcroFields.GetFieldItem("send").GetMerged(0).GetAsDict(PdfName.A);
            Assert.Equal("http://127.0.0.1/submit", action.GetAsDict(PdfName.F).GetAsString(PdfName.F).ToString());
            Assert.Null(action.Get(PdfName.Fields));
        }

        [Fact]
        public void AddFields_ToAFileWithAWrongPassword_FailAndLeaveTheFile()
        {
            string path = Path.Combine(_folder, "locked.pdf");
            PdfStamper stamper = new PdfStamper(new PdfReader(TestPki.MakePdf(_folder)), new FileStream(path, FileMode.Create));
            // The copy gets user and owner passwords and allows only printing, so opening it for
            // changes needs the right password.
            stamper.SetEncryption(true, "user", "owner", PdfWriter.AllowPrinting);
            stamper.Close();
            // These are the bytes before any call, so the comparison after the loop proves that no
            // failed add touched the file.
            byte[] before = File.ReadAllBytes(path);
            PasswordCredentials wrong = new PasswordCredentials("wrong");
            ComboBoxAdapter combo = At(new ComboBoxAdapter { PageNumber = 1 }, "color", 50, 190);
            combo.Items.Add("Red");
            ListBoxAdapter list = At(new ListBoxAdapter { PageNumber = 1 }, "size", 50, 220);
            list.Items.Add("S");

            // Each of the six path-based add methods is given the wrong password and must throw
            // BadPasswordException.
            foreach (Action add in new Action[]
            {
                () => PDFFormFieldsManager.AddTextFields(path, wrong, new List<TextBoxAdapter> { At(new TextBoxAdapter { PageNumber = 1 }, "name", 50, 100) }, false),
                () => PDFFormFieldsManager.AddButtonFields(path, wrong, new List<ButtonAdapter> { At(new ButtonAdapter { PageNumber = 1 }, "send", 50, 260) }, false),
                () => PDFFormFieldsManager.AddCheckBoxFields(path, wrong, new List<CheckBoxAdapter> { At(new CheckBoxAdapter { PageNumber = 1 }, "agree", 50, 130) }, false),
                () => PDFFormFieldsManager.AddRadioButtonFields(path, wrong, new List<RadioButtonAdapter> { At(new RadioButtonAdapter { GroupName = "choice", PageNumber = 1 }, "a", 50, 160) }, false),
                () => PDFFormFieldsManager.AddComboBoxFields(path, wrong, new List<ComboBoxAdapter> { combo }, false),
                () => PDFFormFieldsManager.AddListBoxFields(path, wrong, new List<ListBoxAdapter> { list }, false),
            })
                Assert.Throws<BadPasswordException>(add);
            Assert.Equal(before, File.ReadAllBytes(path));
        }

        [Fact]
        public void SaveFormFields_WritesTheValuesOfTheControls()
        {
            string path = FormPdf("http://127.0.0.1/submit");
            Dictionary<int, List<Control>> loaded = PDFFormFieldsManager.LoadFormFields(new PdfReader(path));
            // One value is changed per field type: new text, the box unchecked, the second radio
            // button checked, and new selections in the combo and list boxes.
            loaded[1][0].Text = "Bob";
            ((CheckBox)loaded[1][1]).Checked = false;
            ((RadioButton)loaded[1][2].Controls[1]).Checked = true;
            ((ComboBox)loaded[1][3]).SelectedItem = "Red";
            ((ListBox)loaded[1][4]).SelectedItem = "M";

            // SaveFormFields writes into a stamper that the caller owns, and only closing it
            // afterwards writes the changed PDF into the memory stream.
            MemoryStream saved = new MemoryStream();
            PdfStamper stamper = new PdfStamper(new PdfReader(path), saved);
            PDFFormFieldsManager.SaveFormFields(stamper, loaded);
            stamper.Close();

            AcroFields fields = new PdfReader(saved.ToArray()).AcroFields;
            // The unchecked box reads "Off", and the radio group reads "1" once its second button
            // is checked.
            Assert.Equal(new[] { "Bob", "Off", "1", "Red", "M" }, new[] { "name", "agree", "choice", "color", "size" }.Select(fields.GetField));
        }

        [Fact]
        public void SubmitForm_PostsTheActionsFieldsAsFdfAndTheWholePdf()
        {
            // Binding to port 0 lets the system choose a free port, which is read and released so
            // that HttpListener can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            // HttpListener requires its prefixes to end with a slash, hence "/submit/".
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/submit/";
            probe.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            List<string> bodies = new List<string>();
            // The thread answers exactly two requests, one per action, and records each method and
            // body. bodies is read only after Join, once the thread has finished writing it.
            Thread server = new Thread(() =>
            {
                for (int request = 0; request < 2; request++)
                {
                    HttpListenerContext context = listener.GetContext();
                    // The body is read with the same encoding that the last assertion uses to turn
                    // the PDF file into text, so both sides map bytes to characters the same way.
                    bodies.Add(context.Request.HttpMethod + " " + new StreamReader(context.Request.InputStream, Encoding.GetEncoding(28591)).ReadToEnd());
                    context.Response.Close();
                }
            });
            server.Start();

            string path = FormPdf(url);
            ButtonAdapter button = (ButtonAdapter)PDFFormFieldsManager.LoadFormFields(new PdfReader(path))[1][5];
            PDFSnSPolicy policy = new PDFSnSPolicy { Logger = LogManager.GetLogger("test"), Connection = new ConnectionInfo() };
            // The button's loaded submit action comes first and a whole-PDF action to the same URL
            // second, so the first body should hold the FDF and the second the PDF.
            policy.FieldActions = new List<FormFieldAction>(button.Actions) { new FormFieldAction { URI = url, ActionFlags = ActionFlags.SUBMIT_PDF } };
            PDFFormFieldsManager.SubmitForm(path, policy);

            // Join waits at most ten seconds, and false means fewer than two requests arrived.
            Assert.True(server.Join(10000));
            listener.Stop();
            Assert.StartsWith("POST ", bodies[0]);
            // The FDF holds only "name" and its value, because the action lists just that field.
            Assert.Contains("<</FDF<</Fields[<</T(name)/V(Ann)>>]>>>>", bodies[0]);
            Assert.Contains(Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(path)), bodies[1]);
        }

        [Fact]
        public void AddFields_NoFields_LeavesTheDocumentAsItIs()
        {
            byte[] bytes = File.ReadAllBytes(TestPki.MakePdf(_folder));
            // This keeps the reference, not a copy. Assert.Same then checks that, with an empty
            // list, the method leaves the ref variable on the very same array.
            byte[] before = bytes;

            PDFFormFieldsManager.AddTextFields(ref bytes, null, new List<TextBoxAdapter>(), false);

            Assert.Same(before, bytes);
        }
    }
}
