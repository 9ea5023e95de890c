/*
 * Drives the comment tools of the running main window by calling its private handlers and control
 * event methods through reflection, then checks the annotations on the document, the controls on
 * the page panels and the groups in the comments tree. Each test opens a new two-page PDF through
 * Open, which waits until both the document and its page panels exist. Every modal dialog met
 * during a call is logged in _dialogs with its string fields, so steps must be queued in the order
 * the dialogs will appear.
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
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Microsoft.Win32;
using PDFSnS;
using PDFSnS.XML;
using PDFSnSBizRules;
using PDFSnSLib;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>
    /// The main program's comment tools: sticky notes, stamps and file attachments put on
    /// a page of an open document, and the comments pane that lists them. The tests run in a
    /// MainForm on an empty data folder, as ViewerTests do; modal dialogs are answered in turn by
    /// the steps queued in _steps (else closed with OK).
    /// </summary>
    public class CommentsTests : MainWindowTest, IClassFixture<UserDataFolder>
    {
        /// <summary>
        /// Consumed one per dialog, first in, first out; a step still queued is used by the next
        /// dialog in the same test, whichever call opens it.
        /// </summary>
        private readonly Queue<Action<Form>> _steps = new Queue<Action<Form>>();

        public CommentsTests() : base("comments-test-files")
        {
        }

        protected override void Prepare()
        {
            base.Prepare();
            // Reloads preferences on top of the base preparation, so stamp lists and other
            // settings start from the data folder rather than from what the singleton last held.
            PreferencesSingleton.Instance.Load();
        }

        /// <summary>Answers the topmost modal dialog with the next queued step, else with OK.</summary>
        protected override void Answer(object sender, EventArgs e)
        {
            // LastOrDefault takes the most recently opened modal form other than the main window,
            // the topmost one when dialogs nest, such as a message shown over the stamp dialog.
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && !(f is MainForm));
            if (dialog == null)
                return;
            // Logs the type name and the values of the dialog's string fields joined by bars, so
            // tests can assert on message text kept in a field, such as the refusal of an empty
            // stamp name.
            _dialogs.Add(dialog.GetType().Name + ":" + string.Join("|", dialog.GetType().GetFields(Any).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(dialog))));
            if (_steps.Count > 0)
                _steps.Dequeue()(dialog);
            else
                dialog.DialogResult = DialogResult.OK;
        }

        private static void Raise(Control control, string method, int x, int y, int clicks = 1, MouseButtons button = MouseButtons.Left)
        {
            // Calls the protected On... method directly with a made-up MouseEventArgs, which runs
            // the control's handlers without a real mouse; the wheel delta is always 0.
            typeof(Control).GetMethod(method, Any).Invoke(control, new object[] { new MouseEventArgs(button, clicks, x, y, 0) });
        }

        /// <summary>Types into the named box of the dialog and clicks the named button.</summary>
        private static Action<Form> Fill(string box, string text, string button)
        {
            return form =>
            {
                // A null box skips the typing, so the same helper can just press a button.
                if (box != null)
                    form.Controls.Find(box, true)[0].Text = text;
                ((Button)form.Controls.Find(button, true)[0]).PerformClick();
            };
        }

        /// <summary>Chooses the file in a Mono open-file dialog as a user would, and opens it.</summary>
        private static Action<Form> ChooseFile(string path)
        {
            return form =>
            {
                // Reaches the file dialog object held in the form's owner field, then sets its
                // private file-name combo box and clicks its private open button, the same
                // controls a user types into and presses.
                FileDialog dialog = Field<FileDialog>(form, "owner");
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dialog)).PerformClick();
            };
        }

        private MDIChildForm Open()
        {
            // Two pages, so tests can place comments on page panel index 1 and expect them listed
            // under Page 2.
            string path = TestPki.MakePdf(_dir, 2);
            typeof(MainForm).GetMethod("_openPDF", Any).Invoke(_window, new object[] { path });
            MDIChildForm child = _window.MdiChildren.OfType<MDIChildForm>().Single();
            // Waits for both the loaded document and the viewer's page panels, since callers index
            // _pnlPages right away.
            WaitFor(() => child.PdfDocument != null && Field<PDFViewer>(child, "pnlPDFViewer")._pnlPages != null);
            return child;
        }

        private static string[] Groups(MDIChildForm child)
        {
            // Flattens the comments tree into one string per group: the group's text, a colon,
            // then its children's texts joined by commas; one note reading Call me on the second
            // page, grouped by page, gives Page 2:Call me.
            return Field<AdvTree>(child, "advtreeComments").Nodes.Select(n => n.Text + ":" + string.Join(",", n.Nodes.Select(c => c.Text))).ToArray();
        }

        [Fact]
        public void StickyNote_AddEditDelete_ListedByDateAuthorPageAndType()
        {
            MDIChildForm child = Open();
            PDFViewer viewer = Field<PDFViewer>(child, "pnlPDFViewer");

            Call(_window, "btnStickyNote_Click");
            // With the sticky-note tool chosen, a click at (40, 60) on the second page panel
            // places the note there.
            Raise(viewer._pnlPages[1], "OnMouseClick", 40, 60);

            MarkupAnnotationControl note = viewer._pnlPages[1].Controls.OfType<MarkupAnnotationControl>().Single();
            Assert.Contains(note.Annotation, child.PdfDocument.Annotations);
            // Once the note is placed, StickyNoteClicked is false again, so a further click would
            // not add a second note.
            Assert.False(viewer.StickyNoteClicked);
            Raise(note, "OnMouseDoubleClick", 5, 5, 2);
            Assert.True(note.PopupNote.Visible, "popup");
            note.PopupNote.Controls.Find("rtxtComments", true)[0].Text = "Call me";
            // Text typed into the popup goes straight into the annotation's Contents, with no save
            // step.
            Assert.Equal("Call me", note.Annotation.Contents);

            // Each grouping item rebuilds the tree: by date the group is today's short date, by
            // author the logged-in user name, by page the one-based page number, by type the
            // annotation type Text.
            Call(child, "tsmiDate_Click");
            Assert.Equal(new[] { DateTime.Now.ToShortDateString() + ":Call me" }, Groups(child));
            Call(child, "tsmiAuthor_Click");
            Assert.Equal(new[] { SystemInformation.UserName + ":Call me" }, Groups(child));
            Call(child, "tsmiPage_Click");
            Assert.Equal(new[] { "Page 2:Call me" }, Groups(child));
            Call(child, "tsmiType_Click");
            Assert.Equal(new[] { "Text:Call me" }, Groups(child));

            // The user opens the Comments tab and picks the note.
            typeof(Bar).GetMethod("CaptionClicked", Any).Invoke(Field<Bar>(child, "barSignatures"), new object[] { 2 });
            AdvTree pane = Field<AdvTree>(child, "advtreeComments");
            // The tree becomes visible only after the bar has switched panes, so the test waits
            // before selecting a node.
            WaitFor(() => pane.Visible);
            pane.SelectedNode = pane.Nodes[0].Nodes[0];
            // Selecting the note node, the first child of the first group, enables Delete.
            Assert.True(Field<ToolStripButton>(child, "tsbtnDelete").Enabled);
            Call(child, "tsbtnDelete_Click");
            // Deleting removes the annotation from the document, its control from the page and its
            // group from the tree, the group having had no other child.
            Assert.Empty(child.PdfDocument.Annotations);
            Assert.Empty(viewer._pnlPages[1].Controls.OfType<MarkupAnnotationControl>());
            Assert.Empty(pane.Nodes);
        }

        [Fact]
        public void Stamps_CustomStampCreatedAndRenamed_StandardAndCustomPlaced()
        {
            string image = Path.Combine(_dir, "seal.png");
            using (Bitmap bitmap = new Bitmap(60, 30))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(Color.Blue);
                bitmap.Save(image);
            }
            // An empty name is refused with a message; then the stamp is made.
            _steps.Enqueue(form => { form.Controls.Find("txtImageFile", true)[0].Text = image; Fill("txtName", " ", "btnOK")(form); });
            // Three dialogs in order: the create dialog given a blank name, the message refusing
            // it, closed with OK, then the still open create dialog, now named Checked.
            _steps.Enqueue(form => form.DialogResult = DialogResult.OK);
            _steps.Enqueue(Fill("txtName", "Checked", "btnOK"));
            Call(_window, "biCreateCustomStamp_Click");
            Assert.Contains(_dialogs, d => d.Contains("Enter a name for the stamp."));
            // In the manage dialog the stamp is renamed from Checked to Seen and the dialog is
            // then cancelled; the reload below shows the rename was saved all the same.
            _steps.Enqueue(form => { Fill("txtName", "Seen", "btnRename")(form); form.DialogResult = DialogResult.Cancel; });
            Call(_window, "biManageStamps_Click");
            // Reading the preferences from disk shows the one custom stamp under its new name,
            // with the image path kept as given.
            PreferencesSingleton.Instance.Load();
            Stamp custom = PreferencesSingleton.Instance.Preferences.AnnotationSettings.StampSettings.Stamps.Single();
            Assert.Equal("Seen", custom.Name);
            Assert.Equal(image, custom.ImageFile);

            MDIChildForm child = Open();
            PDFViewer viewer = Field<PDFViewer>(child, "pnlPDFViewer");
            // Opening the stamp popup fills both galleries; the first item of each is chosen in
            // turn and placed with a click at (100, 100) on the first page.
            Call(_window, "btnStamp_PopupOpen", null, new PopupOpenEventArgs());
            foreach (string gallery in new[] { "galleryContainer1", "galleryContainer2" })
            {
                ButtonItem item = Field<GalleryContainer>(_window, gallery).SubItems.Cast<ButtonItem>().First();
                Call(_window, "bi_StampClick", item);
                Raise(viewer._pnlPages[0], "OnMouseClick", 100, 100);
            }

            StampControl[] stamps = viewer._pnlPages[0].Controls.OfType<StampControl>().ToArray();
            // Sorted so the check does not depend on the order of the page's controls.
            Assert.Equal(new[] { "Approved", "Seen" }, stamps.Select(s => s.Annotation.DefaultStampName).OrderBy(n => n));
            // The standard stamp takes its stroke colour from StandardStampFactory, while the
            // custom one keeps the 60 by 30 pixel size of its image.
            Assert.Equal(StandardStampFactory.GetStrokeColor("Approved"), stamps.Single(s => s.Stamp.Name == "Approved").Annotation.StrokeColor);
            Assert.Equal(new System.Drawing.Size(60, 30), stamps.Single(s => s.Stamp.Name == "Seen").Annotation.CustomStampImage.Size);
            Call(child, "tsmiType_Click");
            // Grouped by type, both stamps fall under Stamp; their two child texts are empty, so
            // the comma between them is all that remains.
            Assert.Equal(new[] { "Stamp:," }, Groups(child));
        }

        [Fact]
        public void FileAttachment_AttachedToAPage_HoldsTheFile()
        {
            MDIChildForm child = Open();
            PDFViewer viewer = Field<PDFViewer>(child, "pnlPDFViewer");
            string attached = Path.Combine(_dir, "notes.txt");
            File.WriteAllText(attached, "attached text");

            Call(_window, "btnAttachFile_Click");
            // The file dialog opens only on the page click, so its answer is queued after the tool
            // is chosen and before the click.
            _steps.Enqueue(ChooseFile(attached));
            Raise(viewer._pnlPages[1], "OnMouseClick", 30, 30);

            MarkupAnnotationControl icon = viewer._pnlPages[1].Controls.OfType<MarkupAnnotationControl>().Single();
            FileAttachmentAnnotation attachment = (FileAttachmentAnnotation)child.PdfDocument.Annotations.Single();
            // The icon on the second page and the document's only annotation are the same object,
            // carrying the file's bare name and its bytes.
            Assert.Same(attachment, icon.Annotation);
            Assert.Equal("notes.txt", attachment.Filename);
            Assert.Equal("attached text", Encoding.UTF8.GetString(attachment.FileBytes));
            Assert.Equal(new[] { "Page 2:notes.txt" }, Groups(child));
        }

        [Fact]
        public void InkStamp_NeedsOffice_TheWrittenStrokeBecomesAStampWhereItWasWritten()
        {
            MDIChildForm child = Open();
            PDFViewer viewer = Field<PDFViewer>(child, "pnlPDFViewer");
            Call(_window, "biAddInkStamp_Click");
            // The first click is refused with a message, and no stamp is placed.
            Assert.Contains(_dialogs, d => d.Contains("Ink stamps need Microsoft Office"));

            // Word registered as its installer does it.
            using (RegistryKey curVer = Registry.ClassesRoot.CreateSubKey(@"Word.Application\CurVer"))
                curVer.SetValue(null, "Word.Application.16");
            // The class key is deleted in finally right after the click, so it exists only while
            // the tool checks for it, even if the click throws.
            try
            {
                Call(_window, "biAddInkStamp_Click");
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree("Word.Application");
            }
            PanelEx page = viewer._pnlPages[0];
            // A stroke from (50, 60) through (90, 70) to (130, 100); after the left release, a
            // right-button release leaves the stroke as a stamp.
            Raise(page, "OnMouseDown", 50, 60);
            Raise(page, "OnMouseMove", 90, 70);
            Raise(page, "OnMouseMove", 130, 100);
            Raise(page, "OnMouseUp", 130, 100);
            Raise(page, "OnMouseUp", 10, 10, 1, MouseButtons.Right);

            StampControl stamp = page.Controls.OfType<StampControl>().Single();
            Assert.Contains(stamp.Annotation, child.PdfDocument.Annotations);
            // The stroke spans x 50 to 130 and y 60 to 100; the stamp's bounds start 2 pixels left
            // of and above it, at (48, 58), and measure 85 by 45.
            Assert.Equal(new RectangleF(48, 58, 85, 45), stamp.Annotation.Bounds);
            // The stamp's image is fully opaque at pixel (2, 2).
            Assert.Equal(255, ((Bitmap)stamp.Annotation.CustomStampImage).GetPixel(2, 2).A);
            Call(child, "tsmiType_Click");
            Assert.Equal(new[] { "Stamp:" }, Groups(child));
            // The ink stamp's image was written to a file, which is removed at the end.
            File.Delete(stamp.Stamp.ImageFile);
        }
    }
}
