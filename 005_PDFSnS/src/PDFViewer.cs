using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using PDFSnS.XML;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// The page view of a document window: one panel per page, with the document's annotations and
    /// form fields as controls on them. Declared for its callers; issue 8 (viewing PDFs)
    /// completes it.
    /// </summary>
    public class PDFViewer : Panel
    {
        public delegate void PageChanged(int pageNumber);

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

        public int currentPage { get; set; }

        public float zoomFactor { get; set; }

        public int RotationAngle { get; set; }

        public bool ScrollMouseDown { get; set; }

        public Color FormFieldDefaultBackColor { get; set; }

        public Color FormFieldHighlightColor { get; set; }

        public bool StickyNoteClicked { get; set; }

        public bool StampClicked { get; set; }

        public Stamp ClickedStamp { get; set; }

        public bool FileAttachmentClicked { get; set; }

        public bool InsertSigFieldClicked { get; set; }

        public bool CreateTextFieldClicked { get; set; }

        public bool CreateSigFieldClicked { get; set; }

        public bool CreateCheckBoxClicked { get; set; }

        public bool CreateRadioBoxClicked { get; set; }

        public bool CreateComboBoxClicked { get; set; }

        public bool CreateListBoxClicked { get; set; }

        public bool CreateButtonClicked { get; set; }

        public void ShowDocument()
        {
            throw new NotImplementedException("issue 8");
        }

        public void ShowPage(int pageIndex)
        {
            throw new NotImplementedException("issue 8");
        }

        public void ZoomIn(float zoom)
        {
            throw new NotImplementedException("issue 8");
        }

        public void ZoomOut(float zoom)
        {
            throw new NotImplementedException("issue 8");
        }

        public void LoadAnnotations()
        {
            throw new NotImplementedException("issue 8");
        }

        public void UpateAnots()
        {
            throw new NotImplementedException("issue 8");
        }

        public void SetHandToolCursor()
        {
            throw new NotImplementedException("issue 8");
        }

        public void PrintPDFDocument()
        {
            throw new NotImplementedException("issue 8");
        }

        public string GetCurrentPageText()
        {
            throw new NotImplementedException("issue 8");
        }

        public void HighlightFormFields(bool highlight)
        {
            throw new NotImplementedException("issue 8");
        }

        public void SignatureVerified(SignatureFieldProperties signature)
        {
            throw new NotImplementedException("issue 8");
        }

        public void SignaturesVerified(List<SignatureFieldProperties> signatures)
        {
            throw new NotImplementedException("issue 8");
        }

        /// <summary>
        /// The size that a rectangle of the page at 100 % has on the page's panel at the current
        /// zoom.
        /// </summary>
        public Rectangle GetSizeAccordingToZoomFactor(RectangleF rect, RectangleF defaultPageRect, PanelEx page)
        {
            throw new NotImplementedException("issue 8");
        }

        public Control GetAnnotationControl(PdfAnnotation annotation)
        {
            throw new NotImplementedException("issue 8");
        }

        public void RemoveAnnotationControl(Control annotationControl)
        {
            throw new NotImplementedException("issue 8");
        }

        public void AddInkStamp()
        {
            throw new NotImplementedException("issue 8");
        }
    }
}
