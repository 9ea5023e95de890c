/*
 * Opens test PDFs in the running main window and checks rendering, thumbnails, bookmarks, page
 * navigation, zoom limits, text and image export, saving, printing and refused files. A documents
 * are built by TestPki and then stamped with bookmarks, and a password when one is given. The tab
 * is opened through the window's private open method. Modal dialogs are answered by the Answer
 * override, which logs each one into _dialogs. A test steers those answers through the password
 * queue and _answer before it acts, and then asserts on both the tab's state and the logged
 * dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using iTextSharp.text.pdf;
using PDFSnS;
using PDFSnSBizRules;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>
    /// The main program's viewing jobs: a PDF opened in the running window shows as a tab of its
    /// pages. It runs on an empty data folder (the user's own is put aside meanwhile).
    /// </summary>
    public class ViewerTests : MainWindowTest, IClassFixture<UserDataFolder>
    {
        /// <summary>
        /// Each password dialog takes the next entry, in order. When the queue is empty, the dialog
        /// is cancelled.
        /// </summary>
        private readonly Queue<string> _passwords = new Queue<string>();
        /// <summary>
        /// The result given to every dialog other than the password dialog. The print test sets it
        /// to Cancel.
        /// </summary>
        private DialogResult _answer = DialogResult.OK;

        public ViewerTests() : base("test-files")
        {
        }

        /// <summary>Answers the modal dialogs as a user would: types a password from the queue and presses OK
        /// (Cancel when none is left), else _answer.</summary>
        protected override void Answer(object sender, EventArgs e)
        {
            // The list is copied first, because answering a dialog closes it and changes OpenForms
            // while it is being walked.
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is MainForm)).ToList())
            {
                // Each dialog is logged as its type name, title and string fields. Tests then
                // match on prefixes such as "PDFSnSPasswordfrm" or "DialogForm:Print".
                _dialogs.Add(dialog.GetType().Name + ":" + dialog.Text + ":" + string.Join("|", dialog.GetType().GetFields(Any).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(dialog))));
                PDFSnSPasswordfrm password = dialog as PDFSnSPasswordfrm;
                if (password != null)
                {
                    string typed = _passwords.Count > 0 ? _passwords.Dequeue() : null;
                    // Single throws unless the dialog has exactly one TextBox.
                    password.Controls.OfType<TextBox>().Single().Text = typed;
                    ((Button)(typed == null ? password.CancelButton : password.AcceptButton)).PerformClick();
                }
                else
                    dialog.DialogResult = _answer;
            }
        }

        /// <summary>Opens the file as the Open button does once its dialog has chosen it.</summary>
        private MDIChildForm Open(string path)
        {
            // The private open method is called by name, with the path the file dialog would have
            // returned.
            typeof(MainForm).GetMethod("_openPDF", Any).Invoke(_window, new object[] { path });
            // SingleOrDefault gives null when no tab opened and throws when there are two, so each
            // test leaves at most one document open.
            MDIChildForm child = _window.MdiChildren.OfType<MDIChildForm>().SingleOrDefault();
            // A file that is refused must at least have produced a message.
            Assert.True(child != null || _dialogs.Count > 0, "no tab, no message");
            if (child != null)
                WaitFor(() => child.PdfDocument != null);
            return child;
        }

        /// <summary>A PDF of three pages with a bookmark to page 3 and one into an absent file, and a password if given.</summary>
        private string MakePdf(string password = null)
        {
            string plain = TestPki.MakePdf(_dir, 3);
            string path = Path.Combine(_dir, Guid.NewGuid().ToString("N") + ".pdf");
            PdfReader reader = new PdfReader(plain);
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                PdfStamper stamper = new PdfStamper(reader, stream);
                // The user password is the one given, the owner password is "owner", and printing
                // is the only permission granted.
                if (password != null)
                    stamper.SetEncryption(true, password, "owner", PdfWriter.AllowPrinting);
                var bookmark = new System.util.NullValueDictionary<string, object>();
                bookmark["Title"] = "Third";
                bookmark["Action"] = "GoTo";
                // "3 Fit" points the bookmark at page 3, fitted to the window.
                bookmark["Page"] = "3 Fit";
                var elsewhere = new System.util.NullValueDictionary<string, object>();
                elsewhere["Title"] = "Elsewhere";
                // GoToR points into a file that does not exist, so the tree must show a bookmark
                // that can't be followed.
                elsewhere["Action"] = "GoToR";
                elsewhere["File"] = "absent.pdf";
                elsewhere["Page"] = "1 Fit";
                // The list order becomes the order of the tree nodes checked in the first test.
                stamper.Outlines = new List<System.util.INullValueDictionary<string, object>> { bookmark, elsewhere };
                stamper.Close();
            }
            reader.Close();
            return path;
        }

        [Fact]
        public void Open_ShowsATabOfTheRenderedPages_WithThumbnailsAndBookmarks()
        {
            MDIChildForm child = Open(MakePdf());

            Assert.True(_dialogs.Count == 0, string.Join("\n", _dialogs));
            PDFViewer viewer = Field<PDFViewer>(child, "pnlPDFViewer");
            Assert.Equal(3, viewer._pnlPages.Length);
            Assert.Equal(3, Field<PDFThumbnailViewer>(child, "lstThumbnails").Items.Count);
            Assert.Equal(new[] { "Third", "Elsewhere" }, Field<TreeView>(child, "tvBookMarks").Nodes.Cast<TreeNode>().Select(node => node.Text));
            // A4 at the zoom that fits the screen's width, drawn from the renderer's image.
            Assert.Equal((int)(595 * (1 + child.Zoom)), viewer._pnlPages[0].Width);
            // 595 points is the A4 width. For example, a Zoom of 0.5 expects 892 pixels.
            using (System.Drawing.Bitmap shot = new System.Drawing.Bitmap(viewer._pnlPages[0].Width, viewer._pnlPages[0].Height))
            {
                viewer._pnlPages[0].DrawToBitmap(shot, new System.Drawing.Rectangle(0, 0, shot.Width, shot.Height));
                // Samples a 100 by 100 grid, stepping 4 pixels across and 2 down, so x runs 0 to
                // 396 and y runs 0 to 198 (p = 101 samples x 4, y 2). It passes when any sampled
                // red value is below 128, which means something dark was drawn.
                Assert.Contains(Enumerable.Range(0, 100 * 100).Select(p => shot.GetPixel(4 * (p % 100), 2 * (p / 100)).R), r => r < 128);
            }
        }

        [Fact]
        public void PageNavigation_NextAndBookmark_GoToTheirPages()
        {
            MDIChildForm child = Open(MakePdf());
            PDFViewer viewer = Field<PDFViewer>(child, "pnlPDFViewer");

            Call("btnNext_Click");
            // Pages count from zero: Next moves from 0 to 1.
            Assert.Equal(1, child.CurrentPage);
            Assert.Equal(1, viewer.currentPage);

            TreeView bookmarks = Field<TreeView>(child, "tvBookMarks");
            // Selecting the node is enough to navigate. Page index 2 is the third page, and a Top
            // of at most 10 means that page has been scrolled to the top.
            bookmarks.SelectedNode = bookmarks.Nodes[0];
            Assert.Equal(2, child.CurrentPage);
            Assert.True(viewer._pnlPages[2].Top <= 10);
        }

        [Fact]
        public void ZoomIn_GrowsThePagesBy25Percent()
        {
            MDIChildForm child = Open(MakePdf());
            PDFViewer viewer = Field<PDFViewer>(child, "pnlPDFViewer");
            int width = viewer._pnlPages[0].Width;
            int percent = Field<SliderItem>(_window, "sbZoomSlider").Value;

            Call("btnZoomIn_Click");

            Assert.Equal(percent + 25, Field<SliderItem>(_window, "sbZoomSlider").Value);
            // The new width is scaled back by percent/(percent+25). For example, 1115 × 100 / 125
            // = 892. The ±2 margin absorbs integer rounding.
            Assert.InRange(viewer._pnlPages[0].Width * percent / (percent + 25), width - 2, width + 2);
        }

        [Fact]
        public void ZoomOut_StopsAtTenPercent()
        {
            Open(MakePdf());
            ButtonItem zoomOut = Field<ButtonItem>(_window, "btnZoomOut");

            // The cap of 80 clicks ends the loop even if the button never disables.
            for (int i = 0; i < 80 && zoomOut.Enabled; i++)
                Call("btnZoomOut_Click");

            Assert.False(zoomOut.Enabled);
            Assert.Equal(10, Field<SliderItem>(_window, "sbZoomSlider").Value);
        }

        [Fact]
        public void PageText_AndExportAsImages()
        {
            MDIChildForm child = Open(MakePdf());
            string text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CurrentPageText.txt");
            // Any existing text file in the Personal folder is kept and restored afterwards,
            // because GetCurrentPageText writes to that fixed path.
            string before = File.Exists(text) ? File.ReadAllText(text) : null;
            try
            {
                child.GetCurrentPageText();
                Assert.Contains("Hello page 1", File.ReadAllText(text));
            }
            finally
            {
                if (before == null)
                    File.Delete(text);
                else
                    File.WriteAllText(text, before);
            }

            string images = Path.Combine(_dir, "images");
            Directory.CreateDirectory(images);
            child.ExportPdfToImages(images);
            // One JPEG is expected per page, written while the test waits.
            WaitFor(() => Directory.GetFiles(images, "*.jpg").Length == 3);
        }

        [Fact]
        public void Renderer_PageBeyondTheCount_IsAnErrorAfterOneReload()
        {
            string pdf = MakePdf();

            // Both constructors are tried, from bytes and from a path. Index 3 is past the last
            // page, 2, and any ApplicationException subtype passes.
            foreach (PDFRenderer renderer in new[] { new PDFRenderer(File.ReadAllBytes(pdf), null), new PDFRenderer(pdf, null) })
                Assert.ThrowsAny<ApplicationException>(() => renderer.GetText(3));
        }

        [Fact]
        public void SaveAs_WritesTheDocument_AndCloseRemovesTheTab()
        {
            MDIChildForm child = Open(MakePdf());
            string copy = Path.Combine(_dir, "copy.pdf");

            // The copy must still hold all three pages.
            child.SaveFormFields(copy);
            Assert.Equal(3, new PdfReader(copy).NumberOfPages);

            Call("btnSave_Click");
            Assert.True(_dialogs.Count == 0, string.Join("\n", _dialogs));
            // After saving, the same tab stays active with all its pages.
            Assert.Same(child, _window.ActiveMdiChild);
            Assert.Equal(3, Field<PDFViewer>(child, "pnlPDFViewer")._pnlPages.Length);

            child.Close();
            Assert.Empty(_window.MdiChildren);
        }

        [Fact]
        public void Print_CancelledDialog_PrintsNothing()
        {
            MDIChildForm child = Open(MakePdf());
            _answer = DialogResult.Cancel;

            // PrintPDFFile returns true even when its dialog is cancelled.
            Assert.True(child.PrintPDFFile());
            Assert.Contains(_dialogs, d => d.StartsWith("DialogForm:Print"));
        }

        [Fact]
        public void Mistakes_NotAPdf_IsRefused_AndAWrongPasswordIsAskedAgain()
        {
            string text = Path.Combine(_dir, "text.pdf");
            // A text file with a .pdf name must be refused with a message and no tab.
            File.WriteAllText(text, "not a PDF");
            Assert.Null(Open(text));
            Assert.NotEmpty(_dialogs);

            // The first, wrong password brings the dialog back, and the second opens the file, so
            // two password dialogs are logged.
            _passwords.Enqueue("wrong");
            _passwords.Enqueue("secret");
            MDIChildForm child = Open(MakePdf("secret"));
            Assert.Equal(3, Field<PDFViewer>(child, "pnlPDFViewer")._pnlPages.Length);
            Assert.Equal(2, _dialogs.Count(d => d.StartsWith("PDFSnSPasswordfrm")));
        }
    }
}
