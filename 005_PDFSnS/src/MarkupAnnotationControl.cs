using System.Drawing;
using System.Windows.Forms;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// Base of the controls that show a markup annotation (a stamp, a note) on a page panel, with
    /// the popup note that opens under it. Used as it is, it shows a note or a file attachment as
    /// its icon, and a double click opens its popup note.
    /// </summary>
    public class MarkupAnnotationControl : UserControl
    {
        public virtual MarkupAnnotation Annotation { get; set; }

        public PopupNoteControl PopupNote { get; set; }

        public MarkupAnnotationControl()
        {
        }

        public MarkupAnnotationControl(MarkupAnnotation annotation, Image icon)
        {
            Annotation = annotation;
            Tag = annotation;
            BackColor = Color.Transparent;
            BackgroundImage = icon;
            BackgroundImageLayout = ImageLayout.Stretch;
            Cursor = Cursors.Hand;
            PopupNote = new PopupNoteControl(this, annotation);
        }

        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            // The note shares the icon's page, so both use the same coordinates.
            if (PopupNote != null && PopupNote.Parent != Parent)
                PopupNote.Parent = Parent;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button != MouseButtons.Left || PopupNote == null)
                return;
            PopupNote.Location = new Point(Location.X, Location.Y + Size.Height);
            PopupNote.Show();
            PopupNote.BringToFront();
        }
    }
}
