using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using PDFSnS.XML;

namespace PDFSnS
{
    public partial class PDFViewer
    {
        /// <summary>
        /// The page panel that the ink is written on, while an ink stamp is drawn; else null.
        /// </summary>
        private PanelEx _inkPage;

        /// <summary>
        /// The strokes written so far, each the points of the mouse on the page panel, and the
        /// stroke that the left button draws now (null when it is up).
        /// </summary>
        private List<List<Point>> _inkStrokes;

        private List<Point> _inkStroke;

        /// <summary>
        /// Lets the user write on the current page with the mouse, stroke by stroke; a right click
        /// ends the ink. The strokes become the image of a custom stamp that is put where they were
        /// written, as a stamp of the Stamp gallery is put (MainForm sets the view to 100 % first, so
        /// a pixel of the image is a point of the page).
        /// </summary>
        public void AddInkStamp()
        {
            if (_pnlPages == null || _inkPage != null)
                return;
            if (ChildForm != null)
                ChildForm.SetHandToolCursor();
            _inkStrokes = new List<List<Point>>();
            _inkPage = _pnlPages[currentPage];
            _inkPage.MouseDown += Ink_MouseDown;
            _inkPage.MouseMove += Ink_MouseMove;
            _inkPage.MouseUp += Ink_MouseUp;
            _inkPage.Paint += Ink_Paint;
            Cursor = Cursors.Cross;
        }

        private void Ink_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            _inkStroke = new List<Point> { e.Location };
            _inkStrokes.Add(_inkStroke);
        }

        private void Ink_MouseMove(object sender, MouseEventArgs e)
        {
            if (_inkStroke == null)
                return;
            _inkStroke.Add(e.Location);
            _inkPage.Invalidate();
        }

        private void Ink_MouseUp(object sender, MouseEventArgs e)
        {
            _inkStroke = null;
            if (e.Button == MouseButtons.Right)
                EndInk();
        }

        private void Ink_Paint(object sender, PaintEventArgs e)
        {
            DrawInk(e.Graphics);
        }

        private void DrawInk(Graphics g)
        {
            using (Pen pen = new Pen(Color.Black, 2))
                foreach (List<Point> stroke in _inkStrokes)
                    if (stroke.Count > 1)
                        g.DrawLines(pen, stroke.ToArray());
        }

        /// <summary>
        /// Stops the ink; when something was written, its strokes are drawn on a transparent image
        /// (a temporary PNG file, as a custom stamp's image is a file) that the document window
        /// puts on the page at the place of the strokes, and adds to the document's annotations.
        /// </summary>
        private void EndInk()
        {
            PanelEx page = _inkPage;
            page.MouseDown -= Ink_MouseDown;
            page.MouseMove -= Ink_MouseMove;
            page.MouseUp -= Ink_MouseUp;
            page.Paint -= Ink_Paint;
            _inkPage = null;
            page.Invalidate();
            SetHandToolCursor();
            Point[] points = _inkStrokes.Where(s => s.Count > 1).SelectMany(s => s).ToArray();
            if (points.Length == 0 || ChildForm == null)
                return;

            Rectangle bounds = Rectangle.FromLTRB(points.Min(p => p.X) - 2, points.Min(p => p.Y) - 2, points.Max(p => p.X) + 3, points.Max(p => p.Y) + 3);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap image = new Bitmap(bounds.Width, bounds.Height))
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.TranslateTransform(-bounds.X, -bounds.Y);
                    DrawInk(g);
                }
                image.Save(file, ImageFormat.Png);
            }
            StampClicked = true;
            ClickedStamp = new Stamp { Name = "Ink", ImageFile = file };
            ChildForm.PnlPDFViewer_PageClicked(page, new MouseEventArgs(MouseButtons.Left, 1, bounds.X, bounds.Y, 0));
        }
    }
}
