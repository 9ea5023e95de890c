using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// A blank signature field drawn on a page panel: a dashed box, the field's name in it.
    /// </summary>
    public class BlankSignatureControl : Control
    {
        public BlankSignatureControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            BackColor = Color.FromArgb(60, Color.LightSkyBlue);
            Cursor = Cursors.Hand;
        }

        public int PageNumber { get; set; }

        /// <summary>
        /// The pages that the field goes on, numbered from 1.
        /// </summary>
        public int[] Pages { get; set; }

        public SignaturePosition PositionInfo { get; set; }

        public bool IsPreffered { get; set; }

        public PrefferedSigLocInfo PrefferedSignatureInfo { get; set; }

        /// <summary>
        /// The choice of pages made in the dialog that added the field.
        /// </summary>
        public int PageOptionsIndex { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(Color.SteelBlue) { DashStyle = DashStyle.Dash })
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            TextRenderer.DrawText(e.Graphics, Name, Font, ClientRectangle, Color.SteelBlue, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
