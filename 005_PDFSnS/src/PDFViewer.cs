/*
 * Shows a document as a vertical column of page panels, one per page that PDFRenderer reports, and
 * keeps each page's 100 % rectangle so that sizes and child bounds can be scaled to the current
 * zoom. ShowDocument builds the panels and their link and blank-signature controls. LayoutPages
 * then sizes and centres them, and each panel renders its page lazily on first paint, keeping the
 * image until its size changes. Zooming and resizing lay the pages out again and scroll back to
 * the current page. Scrolling recomputes the current page and raises PageChangedEventHandler.
 * Dragging on a page while InsertSigFieldClicked is set converts the box to 100 % coordinates and
 * hands it to the document window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Size = System.Drawing.Size;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using PDFSnS.XML;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// The page view of a document window: one panel per page, with the document's annotations and
    /// form fields as controls on them; each page panel paints the page as PDFRenderer renders it
    /// at the zoom.
    /// </summary>
    public partial class PDFViewer : Panel
    {
        /// <summary>
        /// Receives a page index counted from 0, as UpdateCurrentPage passes it.
        /// </summary>
        public delegate void PageChanged(int pageNumber);

        /// <summary>
        /// Raised only by UpdateCurrentPage when the page at the top changes. ShowPage sets
        /// currentPage without raising it.
        /// </summary>
        public event PageChanged PageChangedEventHandler;

        /// <summary>
        /// Each page's rectangle at 100 %, by page index.
        /// </summary>
        public RectangleF[] _defaultRectPages;

        /// <summary>
        /// Each page's panel, by page index.
        /// </summary>
        public PanelEx[] _pnlPages;

        public PDFRenderer PDFRenderer { get; set; }

        public PdfDocument PdfDocument { get; set; }

        public FormFieldsManager FormManager { get; set; }

        /// <summary>
        /// The page index from 0. ShowDocument clamps it to the page count.
        /// </summary>
        public int currentPage { get; set; }

        /// <summary>
        /// SetZoom stores the zoom offset times 100 here, so 0.25 gives 25. Layout uses _scale, not
        /// this value.
        /// </summary>
        public float zoomFactor { get; set; }

        public int RotationAngle { get; set; }

        public bool ScrollMouseDown { get; set; }

        public Color FormFieldDefaultBackColor { get; set; }

        public Color FormFieldHighlightColor { get; set; }

        public bool StickyNoteClicked { get; set; }

        public bool StampClicked { get; set; }

        public Stamp ClickedStamp { get; set; }

        public bool FileAttachmentClicked { get; set; }

        /// <summary>
        /// While set, a left press on a page starts drawing a blank signature field. Page_MouseUp
        /// clears it after one box.
        /// </summary>
        public bool InsertSigFieldClicked { get; set; }

        public bool CreateTextFieldClicked { get; set; }

        public bool CreateSigFieldClicked { get; set; }

        public bool CreateCheckBoxClicked { get; set; }

        public bool CreateRadioBoxClicked { get; set; }

        public bool CreateComboBoxClicked { get; set; }

        public bool CreateListBoxClicked { get; set; }

        public bool CreateButtonClicked { get; set; }

        /// <summary>
        /// The scale of the pages: 1 + the zoom that MDIChildForm passes (an offset from 100 %).
        /// </summary>
        private float _scale = 1f;

        /// <summary>
        /// Each page's rendering at its panel's size, made when the panel is first painted.
        /// </summary>
        private Image[] _pageImages;

        /// <summary>
        /// Pixels left above, below and between the page panels and at their sides.
        /// </summary>
        private const int PageGap = 10;

        public PDFViewer()
        {
            AutoScroll = true;
            DoubleBuffered = true;
        }

        private MDIChildForm ChildForm
        {
            // Null when the viewer is not on a form or the form is not an MDIChildForm, so every
            // caller checks for null.
            get { return FindForm() as MDIChildForm; }
        }

        /// <summary>
        /// Makes one panel per page of the renderer's document, laid out at the current zoom, and
        /// shows the current page.
        /// </summary>
        public void ShowDocument()
        {
            if (PDFRenderer == null)
                return;
            SuspendLayout();
            // Removing a panel runs OnControlRemoved, which takes its form fields off before
            // Dispose, so they outlive the panel.
            if (_pnlPages != null)
                foreach (PanelEx old in _pnlPages)
                {
                    Controls.Remove(old);
                    old.Dispose();
                }
            int count = PDFRenderer.PageCount;
            _pnlPages = new PanelEx[count];
            _defaultRectPages = new RectangleF[count];
            // Every entry starts null, so each page is rendered afresh on its first paint.
            _pageImages = new Image[count];
            for (int i = 0; i < count; i++)
            {
                SizeF size = PDFRenderer.GetPageSize(i);
                _defaultRectPages[i] = new RectangleF(0, 0, size.Width, size.Height);
                PanelEx page = new PanelEx();
                // The page index from 0. Handlers cast Tag to int to index _defaultRectPages and
                // _pageImages.
                page.Tag = i;
                page.BackColor = Color.White;
                page.Paint += Page_Paint;
                page.MouseDown += Page_MouseDown;
                page.MouseMove += Page_MouseMove;
                page.MouseUp += Page_MouseUp;
                // Every click is forwarded to the document window with its panel, whichever tool
                // is active.
                page.MouseClick += (sender, e) => { if (ChildForm != null) ChildForm.PnlPDFViewer_PageClicked((PanelEx)sender, e); };
                _pnlPages[i] = page;
                // Adding the panel runs OnControlAdded, which hooks the field handlers and puts
                // the page's form fields on it.
                Controls.Add(page);
            }
            // These run before LayoutPages, so the controls they add get their final bounds from
            // its PlaceAnnotationControls call.
            LoadAnnotations();
            LoadBlankSignatureFields();
            LayoutPages();
            ResumeLayout();
            // For example, page 12 of a 5-page document becomes 4. With no pages it becomes 0, and
            // ShowPage then does nothing.
            if (currentPage >= count)
                currentPage = Math.Max(0, count - 1);
            ShowPage(currentPage);
        }

        /// <summary>
        /// Sizes and places the page panels for the current zoom, one under the other, centred.
        /// </summary>
        private void LayoutPages()
        {
            if (_pnlPages == null)
                return;
            // In an auto-scrolling panel, child locations are relative to the scrolled view.
            // Scrolling to the origin first makes the Bounds set below absolute; callers scroll
            // back afterwards with ShowPage.
            AutoScrollPosition = new Point(0, 0);
            int width = 0;
            Size[] sizes = new Size[_pnlPages.Length];
            for (int i = 0; i < _pnlPages.Length; i++)
            {
                // At 100 % a point of the page is a pixel (the zoom that MDIChildForm.GetZoomFactor
                // picks to fit a page in the screen's width counts so).
                sizes[i] = new Size(Math.Max(1, (int)(_defaultRectPages[i].Width * _scale)), Math.Max(1, (int)(_defaultRectPages[i].Height * _scale)));
                // The widest page sets the scroll width and the centring area.
                width = Math.Max(width, sizes[i].Width);
            }
            int top = PageGap;
            for (int i = 0; i < _pnlPages.Length; i++)
            {
                // A cached rendering made at another size is dropped, so Page_Paint renders the
                // page again at the panel's new size.
                if (_pageImages[i] != null && _pageImages[i].Size != sizes[i])
                {
                    _pageImages[i].Dispose();
                    _pageImages[i] = null;
                }
                // Centres each page in the wider of the view and the widest page plus its margins.
                // With a client width of 800 and a 600 page: (800 − 600) / 2 = 100. With a client
                // width of 500, a 600 page gets 10 and a 400 page gets 110.
                int left = Math.Max(PageGap, (Math.Max(ClientSize.Width, width + 2 * PageGap) - sizes[i].Width) / 2);
                _pnlPages[i].Bounds = new Rectangle(left, top, sizes[i].Width, sizes[i].Height);
                // The panel's size is final here, so its link and blank signature controls can be
                // scaled from it.
                PlaceAnnotationControls(_pnlPages[i]);
                top += sizes[i].Height + PageGap;
            }
            // top already includes the gap after the last page, so the scroll range ends with a
            // margin.
            AutoScrollMinSize = new Size(width + 2 * PageGap, top);
        }

        private void Page_Paint(object sender, PaintEventArgs e)
        {
            PanelEx page = (PanelEx)sender;
            int i = (int)page.Tag;
            // Paints that arrive before ShowDocument or after the renderer is cleared draw
            // nothing.
            if (_pageImages == null || i >= _pageImages.Length || PDFRenderer == null)
                return;
            if (_pageImages[i] == null)
                _pageImages[i] = PDFRenderer.RenderPage(i, page.ClientSize);
            e.Graphics.DrawImage(_pageImages[i], 0, 0, _pageImages[i].Width, _pageImages[i].Height);
        }

        /// <summary>
        /// Scrolls the page with the given index (from 0) to the top of the view.
        /// </summary>
        public void ShowPage(int pageIndex)
        {
            // An index out of range is ignored, and the current page stays as it was.
            if (_pnlPages == null || pageIndex < 0 || pageIndex >= _pnlPages.Length)
                return;
            currentPage = pageIndex;
            // Reading AutoScrollPosition gives negative offsets, while setting it takes positive
            // ones. Top − AutoScrollPosition.Y is therefore the page's absolute top. For example,
            // scrolled 300 down with Top 200: absolute 500, set to 490 so the gap shows above the
            // page. X keeps the horizontal scroll.
            AutoScrollPosition = new Point(-AutoScrollPosition.X, _pnlPages[pageIndex].Top - AutoScrollPosition.Y - PageGap);
        }

        /// <summary>
        /// ZoomIn and ZoomOut do the same thing; the sign of the offset decides the direction.
        /// </summary>
        public void ZoomIn(float zoom)
        {
            SetZoom(zoom);
        }

        public void ZoomOut(float zoom)
        {
            SetZoom(zoom);
        }

        private void SetZoom(float zoom)
        {
            // An offset of 0.5 gives a scale of 1.5. An offset of −0.95 would give 0.05, which is
            // clamped to 0.1.
            _scale = Math.Max(0.1f, 1 + zoom);
            zoomFactor = zoom * 100;
            // Saved because LayoutPages scrolls to the top, and ShowPage needs it to scroll back.
            int page = currentPage;
            LayoutPages();
            ShowPage(page);
            // true repaints the page panels and their child controls as well.
            Invalidate(true);
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            UpdateCurrentPage();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            UpdateCurrentPage();
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            if (_pnlPages != null && PDFRenderer != null)
            {
                int page = currentPage;
                LayoutPages();
                ShowPage(page);
            }
        }

        /// <summary>
        /// Takes the page at the top of the view as the current page and tells the listeners when it
        /// changed.
        /// </summary>
        private void UpdateCurrentPage()
        {
            if (_pnlPages == null)
                return;
            for (int i = 0; i < _pnlPages.Length; i++)
            {
                // The current page is the first whose bottom lies below a third of the view, or
                // else the last page. With a view 600 high the line is at 200: if page 0 ends at
                // 150 and page 1 at 900, page 1 is current.
                if (_pnlPages[i].Bottom > ClientSize.Height / 3 || i == _pnlPages.Length - 1)
                {
                    if (i != currentPage)
                    {
                        currentPage = i;
                        if (PageChangedEventHandler != null)
                            PageChangedEventHandler(i);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Puts the document's link annotations on their pages as LinkControls. The other
        /// annotations and the form fields are drawn by the stamp, comment and form-field
        /// parts of the program.
        /// </summary>
        public void LoadAnnotations()
        {
            // When the document has no annotation list, the existing link controls stay as they
            // are.
            if (_pnlPages == null || PdfDocument == null || PdfDocument.Annotations == null)
                return;
            // The controls are copied to a list first, because removing them while enumerating
            // page.Controls would change the collection.
            foreach (PanelEx page in _pnlPages)
                foreach (LinkControl old in new List<Control>(page.Controls.Cast<Control>()).OfType<LinkControl>())
                {
                    page.Controls.Remove(old);
                    old.Dispose();
                }
            foreach (PdfAnnotation annotation in PdfDocument.Annotations)
            {
                LinkAnnotation link = annotation as LinkAnnotation;
                // PageNo counts from 1. Links that are not links, or that point to a page outside
                // the panels, are skipped.
                if (link == null || link.PageNo < 1 || link.PageNo > _pnlPages.Length)
                    continue;
                LinkControl control = new LinkControl();
                control.Tag = link;
                control.Cursor = Cursors.Hand;
                MDIChildForm child = ChildForm;
                if (child != null)
                    control.MouseClick += child.linkControl_MouseClick;
                _pnlPages[link.PageNo - 1].Controls.Add(control);
            }
            foreach (PanelEx page in _pnlPages)
                PlaceAnnotationControls(page);
        }

        private void PlaceAnnotationControls(PanelEx page)
        {
            foreach (Control control in page.Controls)
            {
                PdfAnnotation annotation = control.Tag as PdfAnnotation;
                if (annotation != null)
                    control.Bounds = GetSizeAccordingToZoomFactor(annotation.Bounds, _defaultRectPages[(int)page.Tag], page);
                BlankSignatureControl blank = control as BlankSignatureControl;
                // Only blank fields loaded from the document are placed from PositionInfo. Drawn
                // fields keep their 100 % bounds in Tag and are placed by FieldPage_Resize.
                if (blank != null && _blankSigControls.Contains(blank))
                    control.Bounds = GetSizeAccordingToZoomFactor(blank.PositionInfo.Rect, _defaultRectPages[(int)page.Tag], page);
            }
        }

        /// <summary>
        /// Shows the annotations anew from the document.
        /// </summary>
        public void UpateAnots()
        {
            LoadAnnotations();
        }

        public void SetHandToolCursor()
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Prints the document's pages through the print dialog, each page fitted to the printable
        /// area.
        /// </summary>
        public void PrintPDFDocument()
        {
            using (PrintDocument document = new PrintDocument())
            using (PrintDialog dialog = new PrintDialog())
            {
                document.DocumentName = PDFRenderer.FileName;
                dialog.Document = document;
                dialog.AllowSomePages = true;
                dialog.PrinterSettings.MinimumPage = 1;
                dialog.PrinterSettings.MaximumPage = PDFRenderer.PageCount;
                dialog.PrinterSettings.FromPage = 1;
                dialog.PrinterSettings.ToPage = PDFRenderer.PageCount;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // The dialog counts pages from 1 and the renderer from 0. From 3 to 5 gives
                // indices 2 to 4, which is three pages.
                int page = dialog.PrinterSettings.PrintRange == PrintRange.SomePages ? dialog.PrinterSettings.FromPage - 1 : 0;
                int last = dialog.PrinterSettings.PrintRange == PrintRange.SomePages ? dialog.PrinterSettings.ToPage - 1 : PDFRenderer.PageCount - 1;
                // Called once per printed sheet. page is captured and advanced by the handler, so
                // each call prints the next page.
                document.PrintPage += delegate(object sender, PrintPageEventArgs e)
                {
                    Rectangle area = e.MarginBounds;
                    SizeF size = PDFRenderer.GetPageSize(page);
                    // The page is scaled uniformly to the margins. Margins of 650×900 and a page
                    // of 612×792 give min(1.062, 1.136) = 1.062, a target of 650×841.
                    float fit = Math.Min(area.Width / size.Width, area.Height / size.Height);
                    Size target = new Size((int)(size.Width * fit), (int)(size.Height * fit));
                    // Rendered at twice the target size and drawn scaled down into the target
                    // rectangle.
                    using (Image image = PDFRenderer.RenderPage(page, new Size(target.Width * 2, target.Height * 2)))
                        e.Graphics.DrawImage(image, new Rectangle(area.Location, target));
                    page++;
                    // Printing stops once the last page of the range has been printed.
                    e.HasMorePages = page <= last;
                };
                document.Print();
            }
        }

        public string GetCurrentPageText()
        {
            // Takes the text of the page at currentPage, an index from 0.
            return PDFRenderer.GetText(currentPage);
        }

        public void HighlightFormFields(bool highlight)
        {
            if (_pnlPages == null)
                return;
            // Only the drawn form-field control types change colour; links and blank signature
            // boxes keep theirs.
            foreach (PanelEx page in _pnlPages)
                foreach (Control control in page.Controls)
                    if (control is TextBoxControl || control is ListBoxControl || control is ComboBoxControl
                        || control is CheckBoxControl || control is RadioButtonControl || control is ButtonControl)
                        control.BackColor = highlight ? FormFieldHighlightColor : FormFieldDefaultBackColor;
        }

        /// <summary>
        /// A signature was verified anew: the pages are drawn again (the signature fields are drawn
        /// with them).
        /// </summary>
        public void SignatureVerified(SignatureFieldProperties signature)
        {
            Invalidate(true);
        }

        public void SignaturesVerified(List<SignatureFieldProperties> signatures)
        {
            Invalidate(true);
        }

        /// <summary>
        /// The size that a rectangle of the page at 100 % has on the page's panel at the current
        /// zoom.
        /// </summary>
        public Rectangle GetSizeAccordingToZoomFactor(RectangleF rect, RectangleF defaultPageRect, PanelEx page)
        {
            // Scale factors from 100 % to the panel. A 612-wide page on a 918-wide panel gives
            // 1.5, so x 100 becomes 150. PDFSnSUtils.GetBoundsAccordingToZoomFactor does the
            // reverse.
            float x = page.Width / defaultPageRect.Width;
            float y = page.Height / defaultPageRect.Height;
            return Rectangle.Round(new RectangleF(rect.X * x, rect.Y * y, rect.Width * x, rect.Height * y));
        }

        public Control GetAnnotationControl(PdfAnnotation annotation)
        {
            if (_pnlPages != null)
                foreach (PanelEx page in _pnlPages)
                    foreach (Control control in page.Controls)
                    {
                        MarkupAnnotationControl markup = control as MarkupAnnotationControl;
                        // A match is by reference, on Tag or on a markup control's Annotation. The
                        // first match across all pages is returned.
                        if (control.Tag == annotation || (markup != null && markup.Annotation == annotation))
                            return control;
                    }
            return null;
        }

        public void RemoveAnnotationControl(Control annotationControl)
        {
            // Controls that are null or on no parent are ignored.
            if (annotationControl != null && annotationControl.Parent != null)
                annotationControl.Parent.Controls.Remove(annotationControl);
        }

        #region Blank signature fields

        /// <summary>
        /// The document's blank signature fields shown on their pages; a click signs one.
        /// </summary>
        private readonly List<BlankSignatureControl> _blankSigControls = new List<BlankSignatureControl>();

        /// <summary>
        /// The box being drawn for a new blank signature field, on its page panel.
        /// </summary>
        private BlankSignatureControl _drawnSigField;

        /// <summary>
        /// The corner where the drag began, in the page panel's coordinates.
        /// </summary>
        private Point _drawStart;

        private void LoadBlankSignatureFields()
        {
            _blankSigControls.Clear();
            if (PdfDocument == null || PdfDocument.SignatureFields == null)
                return;
            foreach (EmptySignatureField field in PdfDocument.SignatureFields.OfType<EmptySignatureField>())
            {
                // The box goes on the field's first listed page, numbered from 1. Pages keeps the
                // whole list.
                int page = field.Position.Pages[0];
                // Fields on a page outside the panels, or with an empty rectangle, get no control.
                if (page < 1 || page > _pnlPages.Length || field.Position.Rect.IsEmpty)
                    continue;
                BlankSignatureControl control = new BlankSignatureControl();
                control.Name = field.Name;
                control.PageNumber = page;
                control.Pages = field.Position.Pages;
                control.PositionInfo = field.Position;
                // A click passes the field's name, its rounded 100 % rectangle and its page number
                // to the document window.
                control.Click += BlankSignatureControl_Click;
                _blankSigControls.Add(control);
                _pnlPages[page - 1].Controls.Add(control);
            }
        }

        private void BlankSignatureControl_Click(object sender, EventArgs e)
        {
            BlankSignatureControl control = (BlankSignatureControl)sender;
            MDIChildForm child = ChildForm;
            if (child != null)
                child.PnlPDFViewer_BlankSigFieldClicked(control.Name, Rectangle.Round(control.PositionInfo.Rect), control.PageNumber);
        }

        private void Page_MouseDown(object sender, MouseEventArgs e)
        {
            // Works only while the insert tool is armed, and only with the left button.
            if (!InsertSigFieldClicked || e.Button != MouseButtons.Left)
                return;
            _drawStart = e.Location;
            _drawnSigField = new BlankSignatureControl();
            // The box starts empty at the press point and is added to the page, so it shows while
            // the mouse drags.
            _drawnSigField.Bounds = new Rectangle(e.Location, Size.Empty);
            ((Control)sender).Controls.Add(_drawnSigField);
        }

        private void Page_MouseMove(object sender, MouseEventArgs e)
        {
            // Normalised so that dragging up or left also works. Dragging from (100,80) to
            // (40,120) gives x 40, y 80, width 60, height 40.
            if (_drawnSigField != null)
                _drawnSigField.Bounds = Rectangle.FromLTRB(Math.Min(_drawStart.X, e.X), Math.Min(_drawStart.Y, e.Y), Math.Max(_drawStart.X, e.X), Math.Max(_drawStart.Y, e.Y));
        }

        /// <summary>
        /// Ends the drawing of a new blank signature field: the add-signature-field dialog names it
        /// and picks its pages, and the document window creates it, at the box's place on the page
        /// at 100 %.
        /// </summary>
        private void Page_MouseUp(object sender, MouseEventArgs e)
        {
            if (_drawnSigField == null)
                return;
            // Applies the release point, in case no move event came after the last motion.
            Page_MouseMove(sender, e);
            PanelEx page = (PanelEx)sender;
            Rectangle drawn = _drawnSigField.Bounds;
            page.Controls.Remove(_drawnSigField);
            _drawnSigField.Dispose();
            _drawnSigField = null;
            // The tool disarms after one box, even when the box is too small or the dialog is
            // cancelled.
            InsertSigFieldClicked = false;
            SetHandToolCursor();
            MDIChildForm child = ChildForm;
            // A box under 5 pixels in either direction counts as a click and is dropped.
            if (child == null || drawn.Width < 5 || drawn.Height < 5)
                return;

            int pageIndex = (int)page.Tag;
            // The inverse of GetSizeAccordingToZoomFactor. A 612-wide page on a 918-wide panel
            // gives 0.667, so a drawn width of 150 becomes 100.
            float x = _defaultRectPages[pageIndex].Width / page.Width;
            float y = _defaultRectPages[pageIndex].Height / page.Height;
            Rectangle bounds = Rectangle.Round(new RectangleF(drawn.X * x, drawn.Y * y, drawn.Width * x, drawn.Height * y));

            // The names on the pages are checked against the new one: every page has its list.
            Dictionary<int, List<Control>> fields = new Dictionary<int, List<Control>>();
            // Every page from 1 to the count gets an entry, empty or not, holding the blank fields
            // already on it.
            for (int i = 1; i <= _pnlPages.Length; i++)
                fields[i] = _blankSigControls.Where(c => c.PageNumber == i).Cast<Control>().ToList();
            PDFSnSAddSignatureFieldfrm dialog = new PDFSnSAddSignatureFieldfrm();
            dialog.PdfPages = _pnlPages.Length;
            // The dialog lists First, Last and All before the pages, so page index i is item i +
            // 3.
            dialog.CurrentPage = pageIndex + 3;
            // The default numbering continues after the document's existing signature fields.
            dialog.SignatureNumber = PdfDocument.SignatureFields.Count + 1;
            dialog.FormFields = fields;
            dialog.FormFieldsManager = FormManager;
            dialog.SignatureAppearances = PDFSnSBizRules.PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SignatureAppearances;
            if (dialog.ShowDialog(child) != DialogResult.OK)
                return;

            PrefferedSigLocInfo preferred = null;
            if (dialog.IsPreffered)
            {
                preferred = dialog.prefferedSigLocInfo;
                // The preferred signature takes the drawn box, in page coordinates at 100 %.
                preferred.preferredSignature.Position = new Position { X = bounds.X, Y = bounds.Y, Width = bounds.Width, Height = bounds.Height };
            }
            // The document window creates the field on the chosen pages, with the name from the
            // dialog and the 100 % bounds.
            child.pnlPDFViewer_BlankSigCreated(dialog.SelectedPageNumber.ToArray(), dialog.SignatureName, bounds, preferred);
        }

        #endregion
    }
}
