/*
 * Collects a watermark's settings for a document whose PdfRenderer and zero-based CurrentPage the
 * caller must set before showing the form, since the Load handler reads both. Every settings
 * change goes through UpdateControls, which enables the matching controls and invalidates the
 * preview. The preview's Paint handler then draws the watermark at _markLocation, which MarkBounds
 * centres on first use and the mouse handlers move. All sizes are in preview pixels through
 * _scale, and btnOk_Click copies the choices, with the preview's own size as reference, into
 * WaternarkSetting for the caller to read after an OK result.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using PDFSnS.Watermark;
using PDFSnS.XML;
using Font = System.Drawing.Font;
using Position = PDFSnS.XML.Position;
using Size = System.Drawing.Size;

namespace PDFSnS
{
    /// <summary>
    /// The watermark dialog: text or image, its opacity, above or below the page's content and on
    /// which pages, with a preview of the current page where the watermark is dragged into place.
    /// </summary>
    public class WatermarkFrom : Form
    {
        public PDFRenderer PdfRenderer { get; set; }

        public PDFSnSPreferences Preferences { get; set; }

        /// <summary>
        /// Zero-based: Load shows it plus one as the first page number and passes it unchanged to
        /// the renderer.
        /// </summary>
        public int CurrentPage { get; set; }

        /// <summary>
        /// Stays null until OK is clicked; each click builds a new object.
        /// </summary>
        public WatermarkSetting WaternarkSetting { get; set; }

        private PSSLanguageManager _language_mgr = PSSLanguageManager.Instance;
        private RadioButton rbText;
        private TextBox txtText;
        private Button btnFont;
        private Button btnColor;
        private RadioButton rbImage;
        private TextBox txtImage;
        private Button btnBrowse;
        private Label lblOpacity;
        private ComboBox cmbOpacity;
        private Label lblLocation;
        private ComboBox cmbLocation;
        private Panel pnlPages;
        private RadioButton rbAllPages;
        private RadioButton rbPages;
        private NumericUpDown numFromPage;
        private Label lblToPage;
        private NumericUpDown numToPage;
        private WatermarkPreviewControl pbPreview;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// Replaced by the FontDialog choice; its point size is scaled to pixels only for drawing
        /// the preview.
        /// </summary>
        private Font _font = new Font("Helvetica", 36);
        private Color _color = Color.Red;
        private Image _image;
        /// <summary>
        /// The watermark's top left corner in the preview.
        /// </summary>
        private Point _markLocation = new Point(-1, -1);
        /// <summary>
        /// Offset from the watermark's corner to the mouse at MouseDown, so a drag moves the mark
        /// without snapping its corner to the cursor.
        /// </summary>
        private Point _dragStart;
        private bool _dragging;
        /// <summary>
        /// Preview pixels per point of the page.
        /// </summary>
        private float _scale = 1f;

        public WatermarkFrom()
        {
            InitializeComponent();
            SetLanguageSpecificData();
        }

        /// <summary>
        /// Only one radio button of each pair has a CheckedChanged handler: checking its partner
        /// unchecks it, which raises the event, so UpdateControls runs either way. The preview's
        /// size is set in the Load handler, not here.
        /// </summary>
        private void InitializeComponent()
        {
            rbText = new RadioButton();
            txtText = new TextBox();
            btnFont = new Button();
            btnColor = new Button();
            rbImage = new RadioButton();
            txtImage = new TextBox();
            btnBrowse = new Button();
            lblOpacity = new Label();
            cmbOpacity = new ComboBox();
            lblLocation = new Label();
            cmbLocation = new ComboBox();
            pnlPages = new Panel();
            rbAllPages = new RadioButton();
            rbPages = new RadioButton();
            numFromPage = new NumericUpDown();
            lblToPage = new Label();
            numToPage = new NumericUpDown();
            pbPreview = new WatermarkPreviewControl();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();

            rbText.Bounds = new Rectangle(12, 12, 300, 20);
            rbText.Checked = true;
            rbText.CheckedChanged += Setting_Changed;
            txtText.Bounds = new Rectangle(30, 36, 282, 20);
            txtText.TextChanged += Setting_Changed;
            btnFont.Bounds = new Rectangle(30, 62, 100, 25);
            btnFont.Click += btnFont_Click;
            btnColor.Bounds = new Rectangle(136, 62, 100, 25);
            btnColor.Click += btnColor_Click;
            rbImage.Bounds = new Rectangle(12, 100, 300, 20);
            txtImage.Bounds = new Rectangle(30, 124, 246, 20);
            txtImage.ReadOnly = true;
            btnBrowse.Bounds = new Rectangle(282, 122, 30, 24);
            btnBrowse.Text = "...";
            btnBrowse.Click += btnBrowse_Click;
            lblOpacity.Bounds = new Rectangle(12, 166, 110, 20);
            cmbOpacity.Bounds = new Rectangle(130, 162, 182, 21);
            cmbOpacity.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbOpacity.Items.AddRange(new object[] { "25%", "50%", "75%", "100%" });
            cmbOpacity.SelectedIndex = 1;
            cmbOpacity.SelectedIndexChanged += Setting_Changed;
            lblLocation.Bounds = new Rectangle(12, 198, 110, 20);
            cmbLocation.Bounds = new Rectangle(130, 194, 182, 21);
            cmbLocation.DropDownStyle = ComboBoxStyle.DropDownList;
            // The page choices are a radio group of their own.
            pnlPages.Bounds = new Rectangle(12, 230, 300, 60);
            pnlPages.Controls.AddRange(new Control[] { rbAllPages, rbPages, numFromPage, lblToPage, numToPage });
            rbAllPages.Bounds = new Rectangle(0, 6, 300, 20);
            rbAllPages.Checked = true;
            rbPages.Bounds = new Rectangle(0, 32, 110, 20);
            rbPages.CheckedChanged += Setting_Changed;
            numFromPage.Bounds = new Rectangle(118, 32, 60, 20);
            numFromPage.Minimum = 1;
            lblToPage.Bounds = new Rectangle(184, 34, 50, 20);
            numToPage.Bounds = new Rectangle(240, 32, 60, 20);
            numToPage.Minimum = 1;
            pbPreview.Location = new Point(330, 12);
            pbPreview.BorderStyle = BorderStyle.FixedSingle;
            pbPreview.Paint += pbPreview_Paint;
            pbPreview.MouseDown += pbPreview_MouseDown;
            pbPreview.MouseMove += pbPreview_MouseMove;
            pbPreview.MouseUp += pbPreview_MouseUp;
            btnOk.Bounds = new Rectangle(462, 384, 75, 25);
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Click += btnOk_Click;
            btnCancel.Bounds = new Rectangle(543, 384, 75, 25);
            btnCancel.DialogResult = DialogResult.Cancel;

            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(630, 421);
            Controls.AddRange(new Control[] { rbText, txtText, btnFont, btnColor, rbImage, txtImage, btnBrowse, lblOpacity, cmbOpacity,
                lblLocation, cmbLocation, pnlPages, pbPreview, btnOk, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += WatermarkFrom_Load;
            ResumeLayout(false);
        }

        private void SetLanguageSpecificData()
        {
            Text = _language_mgr["AWM_TITLE"];
            rbText.Text = _language_mgr["AWM_RB_TEXT"];
            txtText.Text = _language_mgr["AWM_DEFAULT_TEXT"];
            btnFont.Text = _language_mgr["AWM_BTN_FONT"];
            btnColor.Text = _language_mgr["AWM_BTN_COLOR"];
            rbImage.Text = _language_mgr["AWM_RB_IMAGE"];
            lblOpacity.Text = _language_mgr["AWM_LBL_OPACITY"];
            lblLocation.Text = _language_mgr["AWM_LBL_LOCATION"];
            // Index 0 is Above and 1 is Below, and btnOk_Click maps the indices back, so these two
            // items must keep this order.
            cmbLocation.Items.AddRange(new object[] { _language_mgr["AWM_LOCATION_ABOVE"], _language_mgr["AWM_LOCATION_BELOW"] });
            cmbLocation.SelectedIndex = 0;
            rbAllPages.Text = _language_mgr["AWM_RB_ALL_PAGES"];
            rbPages.Text = _language_mgr["AWM_RB_PAGES"];
            lblToPage.Text = _language_mgr["AWM_LBL_TO"];
            btnOk.Text = _language_mgr["CSA_BTN_OK"];
            btnCancel.Text = _language_mgr["CSA_BTN_CANCEL"];
        }

        /// <summary>
        /// Renders the current page into the preview, fitted in the space right of the settings,
        /// and takes the page range from the document.
        /// </summary>
        private void WatermarkFrom_Load(object sender, EventArgs e)
        {
            // Maximum must be set before Value, because NumericUpDown rejects a Value above
            // Maximum, which defaults to 100.
            numFromPage.Maximum = numToPage.Maximum = PdfRenderer.PageCount;
            numFromPage.Value = CurrentPage + 1;
            numToPage.Value = PdfRenderer.PageCount;
            SizeF page = PdfRenderer.GetPageSize(CurrentPage);
            Rectangle area = new Rectangle(330, 12, 288, 360);
            // The page is fitted by the tighter ratio; an A4 page of 595×842 points gives 288/595
            // ≈ 0.484 and 360/842 ≈ 0.428, so _scale is about 0.428 and the preview about 254×360.
            _scale = Math.Min(area.Width / page.Width, area.Height / page.Height);
            pbPreview.MaxSize = new Rectangle(0, 0, (int)(page.Width * _scale), (int)(page.Height * _scale));
            pbPreview.Size = pbPreview.MaxSize.Size;
            pbPreview.Image = PdfRenderer.RenderPage(CurrentPage, pbPreview.Size);
            UpdateControls();
        }

        private void Setting_Changed(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            txtText.Enabled = btnFont.Enabled = btnColor.Enabled = rbText.Checked;
            txtImage.Enabled = btnBrowse.Enabled = rbImage.Checked;
            numFromPage.Enabled = numToPage.Enabled = rbPages.Checked;
            // OK needs non-empty text in text mode, or a loaded image in image mode.
            btnOk.Enabled = rbText.Checked ? txtText.Text.Length > 0 : _image != null;
            pbPreview.Invalidate();
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            using (FontDialog dialog = new FontDialog())
            {
                dialog.Font = _font;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    _font = dialog.Font;
            }
            // Runs even after a cancelled dialog; it also repaints the preview with the chosen
            // font.
            UpdateControls();
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = _color;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    _color = dialog.Color;
            }
            UpdateControls();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = _language_mgr["AWM_IMAGE_FILTER"] + "|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                txtImage.Text = dialog.FileName;
                // txtImage holds the path written into the setting; _image serves only the
                // preview, the mark's size and enabling OK.
                _image = Image.FromFile(dialog.FileName);
            }
            UpdateControls();
        }

        /// <summary>
        /// The watermark's size in the preview: the text in its font, or the image at a point a
        /// pixel, both at the preview's scale.
        /// </summary>
        private SizeF MarkSize(Graphics g)
        {
            if (rbText.Checked)
            {
                // Points times _scale gives preview pixels, e.g. 36 pt × 0.428 ≈ 15.4 px; Math.Max
                // keeps the size at least one pixel.
                using (Font font = new Font(_font.FontFamily, Math.Max(1f, _font.SizeInPoints * _scale), _font.Style, GraphicsUnit.Pixel))
                    return g.MeasureString(txtText.Text, font);
            }
            if (_image == null)
                return SizeF.Empty;
            // A 200×100 pixel image at scale 0.428 measures about 85.6×42.8 preview pixels.
            return new SizeF(_image.Width * _scale, _image.Height * _scale);
        }

        /// <summary>
        /// Once the first call stores the centred corner, later changes of text, font or image keep
        /// that corner rather than the centre.
        /// </summary>
        private RectangleF MarkBounds(Graphics g)
        {
            SizeF size = MarkSize(g);
            // Centred on the page until it is dragged.
            if (_markLocation.X < 0)
                _markLocation = new Point((int)(pbPreview.Width - size.Width) / 2, (int)(pbPreview.Height - size.Height) / 2);
            return new RectangleF(_markLocation, size);
        }

        private void pbPreview_Paint(object sender, PaintEventArgs e)
        {
            RectangleF bounds = MarkBounds(e.Graphics);
            // Integer arithmetic maps indices 0 to 3 onto alpha 63, 127, 191 and 255; for 50% that
            // is 255 × 2 / 4 = 127.
            int alpha = 255 * (cmbOpacity.SelectedIndex + 1) / 4;
            if (rbText.Checked)
            {
                using (Font font = new Font(_font.FontFamily, Math.Max(1f, _font.SizeInPoints * _scale), _font.Style, GraphicsUnit.Pixel))
                using (Brush brush = new SolidBrush(Color.FromArgb(alpha, _color)))
                    e.Graphics.DrawString(txtText.Text, font, brush, bounds.Location);
            }
            else if (_image != null)
            {
                ColorMatrix matrix = new ColorMatrix();
                // Matrix33 scales each pixel's alpha, so the image keeps its own transparency
                // multiplied by the chosen opacity.
                matrix.Matrix33 = alpha / 255f;
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    attributes.SetColorMatrix(matrix);
                    // The whole source image is stretched into the rounded bounds.
                    e.Graphics.DrawImage(_image, Rectangle.Round(bounds), 0, 0, _image.Width, _image.Height, GraphicsUnit.Pixel, attributes);
                }
            }
        }

        private void pbPreview_MouseDown(object sender, MouseEventArgs e)
        {
            _dragging = true;
            // A press anywhere in the preview starts a drag, not only on the mark.
            _dragStart = new Point(e.X - _markLocation.X, e.Y - _markLocation.Y);
        }

        private void pbPreview_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_dragging)
                return;
            _markLocation = new Point(e.X - _dragStart.X, e.Y - _dragStart.Y);
            pbPreview.Invalidate();
        }

        private void pbPreview_MouseUp(object sender, MouseEventArgs e)
        {
            _dragging = false;
        }

        /// <summary>
        /// Puts the choices into WaternarkSetting: the watermark's bounds in the preview, and the
        /// preview's own bounds, from which the library places it on each page.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            RectangleF bounds;
            // Text size comes from MeasureString, so a Graphics is needed; if the preview was
            // never painted, MarkBounds sets the centred position here.
            using (Graphics g = pbPreview.CreateGraphics())
                bounds = MarkBounds(g);

            WatermarkSetting setting = new WatermarkSetting();
            setting.Content = new WatermarkContent();
            setting.Content.UseText = rbText.Checked;
            setting.Content.Text = txtText.Text;
            setting.Content.ImageName = txtImage.Text;
            setting.Content.Font = new PDFSnS.XML.Font();
            setting.Content.Font.Name = _font.Name;
            // Size is the font's size in points, unscaled, while both bounds below are in preview
            // pixels.
            setting.Content.Font.Size = _font.SizeInPoints;
            setting.Content.Font.Style = _font.Style;
            setting.Content.Font.Colour = new Colour();
            setting.Content.Font.Colour.R = _color.R;
            setting.Content.Font.Colour.G = _color.G;
            setting.Content.Font.Colour.B = _color.B;
            setting.Appearance = new WatermarkAppearance();
            // 1 to 4 quarters of full opacity.
            setting.Appearance.Opacity = cmbOpacity.SelectedIndex + 1;
            setting.Appearance.Location = cmbLocation.SelectedIndex == 0 ? WatermarkLocation.Above : WatermarkLocation.Below;
            setting.PageRange = new WatermarkPageRange();
            setting.PageRange.AllPages = rbAllPages.Checked;
            // With all pages chosen the range is still filled, as 1 to PageCount, so it is
            // complete either way.
            setting.PageRange.FromPage = rbAllPages.Checked ? 1 : (int)numFromPage.Value;
            setting.PageRange.ToPage = rbAllPages.Checked ? PdfRenderer.PageCount : (int)numToPage.Value;
            setting.WatermarkBounds = ToPosition(bounds);
            // The preview is the page at _scale, e.g. 254×360 for the A4 page above, so the mark's
            // bounds relative to this rectangle match its place relative to the page.
            setting.WatermarkContainerBounds = ToPosition(new RectangleF(0, 0, pbPreview.Width, pbPreview.Height));
            WaternarkSetting = setting;
        }

        private static Position ToPosition(RectangleF rect)
        {
            Position position = new Position();
            position.X = (decimal)rect.X;
            position.Y = (decimal)rect.Y;
            position.Width = (decimal)rect.Width;
            position.Height = (decimal)rect.Height;
            return position;
        }
    }
}
