/*
 * A Windows Forms control that paints a stamp image on a PDF page panel and keeps a
 * MarkupAnnotation's bounds in step with the control. One constructor builds a new "Stamp"
 * annotation from a Stamp and page number, and the other wraps an annotation that already exists.
 * OnCreateControl then creates the popup note, picks the image, sizes the control and records its
 * first bounds. Later moves and resizes convert the control's bounds to page coordinates through
 * PDFSnSUtils.GetBoundsAccordingToZoomFactor, using the page rectangle that panel.Tag indexes.
 * Annotations flagged Existing skip all image, painting and bounds work.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using PDFSnSLib;
using PDFSnS.XML;
using DevComponents.DotNetBar;
using Size = System.Drawing.Size;

namespace PDFSnS
{
    public class StampControl : MarkupAnnotationControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Image painted by OnPaint; it is assigned only in OnCreateControl, and only for
        /// annotations that are not Existing.
        /// </summary>
        private Image img;
        private PDFSnSLib.MarkupAnnotation _annotation;
        private Stamp stamp;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // StampControl
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Size = new System.Drawing.Size(0, 0);
            this.ResumeLayout(false);
        }
        #endregion
        #region Instance Methods

        /// <summary>
        /// Gets or sets the Stamp for the StampControl.
        /// </summary>
        public Stamp Stamp
        {
            get { return stamp; }
            set { stamp = value; }
        }

        /// <summary>
        /// Gets or sets the Markup Annotation for the StampControl.
        /// </summary>
        public override PDFSnSLib.MarkupAnnotation Annotation
        {
            get { return this._annotation; }
            set { this._annotation = value; }
        }

        /// <summary>
        /// Creates a new StampControl.
        /// </summary>
        public StampControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Subject and DefaultStampName both take the stamp's name, and Author and ModificationDate
        /// record the current user and time.
        /// </summary>
        public StampControl(Stamp stamp, int pageNo)
            : this()
        {
            this.stamp = stamp;
            this._annotation = new PDFSnSLib.MarkupAnnotation("Stamp");
            this._annotation.Subject = stamp.Name;
            this._annotation.DefaultStampName = stamp.Name;
            this._annotation.Author = SystemInformation.UserName;
            this._annotation.ModificationDate = DateTime.Now;
            this._annotation.Contents = string.Empty;
            _annotation.PageNo = pageNo;
        }
        
        /// <summary>
        /// Creates a new StampControl from an annotation
        /// 
        /// </summary>
        /// <param name="annotation">PDFSnSLib.MarkupAnnotation</param>
        public StampControl(PDFSnSLib.MarkupAnnotation annotation)
            : this()
        {
            // The stamp field stays unset on this path, so OnCreateControl reaches stamp only when
            // the annotation is not Existing.
            this._annotation = annotation;
        }

        protected override void OnCreateControl()
        {
            // The popup note is created here, once the control is being created, rather than in
            // the constructors.
            base.OnCreateControl();
            DoubleBuffered = true;
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // The popup shares this annotation and the stamp's parent, so the note sits on the
            // same page panel as the stamp.
            PopupNote = new PopupNoteControl(this, _annotation);
            PopupNote.Parent = this.Parent;
            // An Existing annotation gets no image, cursor, size or bounds; the method stops after
            // the popup is set up.
            if (_annotation.Existing)
            {
                return;
            }
            // An empty ImageFile selects a built-in stamp whose fill colour, stroke colour and
            // image are looked up by the stamp's name; otherwise the image is read from the file.
            if (string.IsNullOrEmpty(stamp.ImageFile))
            {
                _annotation.FillColor = StandardStampFactory.GetFillColor(stamp.Name);
                _annotation.StrokeColor = StandardStampFactory.GetStrokeColor(stamp.Name);
                this.img = StandardStampFactory.GetImage(stamp.Name);
            }
            else
            {
                FileStream fs = new FileStream(stamp.ImageFile, FileMode.Open, FileAccess.Read);
                using (Image source = Image.FromStream(fs))
                {
                    // Copying into a new Bitmap separates the pixels from the stream-backed
                    // source, so the image stays usable after the source and stream are closed;
                    // the same bitmap serves as both the painted image and the annotation's custom
                    // image.
                    img = this._annotation.CustomStampImage = new Bitmap(source);
                }
                fs.Close();
            }
            // The cursor is loaded from a resource named "arrow.cur" stored next to this type.
            this.Cursor = new Cursor(GetType(), "arrow.cur");
            // A size given before creation is kept; only the designer's 0×0 size is replaced, so a
            // 120×40 image yields a 120×40 control.
            if (this.Size.IsEmpty)
            {
                this.Size = new Size(img.Width, img.Height);
            }

            // The popup is placed just below the stamp: a stamp at (50, 80) that is 40 high puts
            // the note at (50, 120).
            PopupNote.Location = new Point(this.Location.X, this.Location.Y + this.Size.Height);
             this._annotation.BackColor = PopupNote.BackColor;
             // Control coordinates are stored first and converted to page coordinates when the
             // control already sits on a page panel; otherwise the location and size handlers
             // convert them once it does.
             this._annotation.Bounds = this.Bounds;
             PanelEx pagePanel = this.Parent as PanelEx;
             // panel.Tag, cast to int, is the page index into the viewer's _defaultRectPages.
             if (pagePanel != null && pagePanel.Parent is PDFViewer)
             {
                 this._annotation.Bounds = PDFSnSUtils.GetBoundsAccordingToZoomFactor(this.Bounds, ((PDFViewer)pagePanel.Parent)._defaultRectPages[(int)pagePanel.Tag], pagePanel);
             }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Existing annotations draw nothing here, leaving only the transparent background.
            if (_annotation.Existing)
            {
                return;
            }
            // The image is stretched to the control's current width and height, so resizing scales
            // it.
            e.Graphics.DrawImage(this.img, 0, 0, this.Width, this.Height);
        }

        /// <summary>
        /// Overrides the OnLocationChanged event 
        /// this event is raised whenever the location of the StampControl changes
        /// 
        /// Then the location of the annotation bounds is updated according to the panel zoom
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            if (_annotation != null)
            {
                if (_annotation.Existing)
                {
                    return;
                }
                PanelEx panel = this.Parent as PanelEx;
                if (panel == null)
                {
                    return;
                }
                PDFViewer viewer = panel.Parent as PDFViewer;
                if (viewer == null)
                {
                    return;
                }
                // Only the origin is taken from the converted rectangle; the annotation keeps its
                // size, so moving a stamp never changes its recorded size.
                Rectangle rect = PDFSnSUtils.GetBoundsAccordingToZoomFactor(this.Bounds, viewer._defaultRectPages[(int) panel.Tag], panel);
                _annotation.Bounds = new RectangleF(rect.Location, _annotation.Bounds.Size);
            }
        }
        /// <summary>
        /// Overrides the OnSizeChanged event 
        /// this event is raised whenever the size of the StampControl changes
        /// 
        /// Then the annotation bounds are updated according to the panel zoom
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_annotation != null)
            {
                if (_annotation.Existing)
                {
                    return;
                }
                PanelEx panel = this.Parent as PanelEx;
                if (panel == null)
                {
                    return;
                }
                PDFViewer viewer = panel.Parent as PDFViewer;
                if (viewer == null)
                {
                    return;
                }
                // A resize replaces the whole annotation rectangle, including its origin.
                _annotation.Bounds = PDFSnSUtils.GetBoundsAccordingToZoomFactor(this.Bounds, viewer._defaultRectPages[(int) panel.Tag], panel);
            }
           
            // The repaint runs even when the bounds update was skipped, so the stretched image
            // always matches the new size.
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // Only a left-button double-click opens the note.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // The popup is placed again on each open because the stamp may have moved since it was
            // created.
            PopupNote.Location = new Point(this.Location.X, this.Location.Y + this.Size.Height);
            PopupNote.Show();
            PopupNote.BringToFront();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // The parent can change before OnCreateControl has created the popup, for example when
            // the control is first added to a panel.
            if (PopupNote == null)
            {
                return;
            }
            // The note follows the stamp to its new parent panel.
            PopupNote.Parent = this.Parent;
        }

        #endregion

        /// <summary>
        /// Reading returns the annotation's bounds; any assignment recomputes the origin from the
        /// control's current bounds through SetAnnotationBounds.
        /// </summary>
        public RectangleF AnotBounds
        {
            get { return _annotation.Bounds; }
            set { SetAnnotationBounds(); }
        }

        /// <summary>
        /// calculates the bounds according to th panel Zoom an its default rect
        /// </summary>
        private void SetAnnotationBounds()
        {
            // The same guards as in OnLocationChanged apply, and only the origin is updated while
            // the stored size is kept.
            if (_annotation != null)
            {
                if (_annotation.Existing)
                {
                    return;
                }
                PanelEx panel = this.Parent as PanelEx;
                if (panel == null)
                {
                    return;
                }
                PDFViewer viewer = panel.Parent as PDFViewer;
                if (viewer == null)
                {
                    return;
                }
                Rectangle rect = PDFSnSUtils.GetBoundsAccordingToZoomFactor(this.Bounds, viewer._defaultRectPages[(int)panel.Tag], panel);
                _annotation.Bounds = new RectangleF(rect.Location, _annotation.Bounds.Size);
            }
           
        }
    }
}
