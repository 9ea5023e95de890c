/*
 * Paints a form checkbox itself instead of using the system look. OnPaint hands its Graphics to
 * DrawCheckBox, which clears to white and draws a black border when a group with a non-null border
 * color is present. It then fills with BackColor and, only when Checked, draws a Wingdings 'ü'
 * glyph as the mark. The three-argument constructor looks up the AcroFields item for the name and
 * keeps the group. The parameterless one leaves these null, so no border is drawn.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using iTextSharp.text.pdf;
using System.Drawing.Drawing2D;

namespace PDFSnSLib
{
	public class CheckBoxAdapter : CheckBox
	{
		private string name;
		private AcroFields fields;
		private AcroFields.Item item;
		private RadioCheckField group;
		private System.Windows.Forms.VisualStyles.VisualStyleElement style;
		private string tooltip;
		private int pages;
		private string exportValue;
		private bool required;
		private bool checkByDefault;
		private bool readOnly;

		public bool ReadOnly { get { return readOnly; } set { readOnly = value; } }

		public bool ByDefaultCheck { get { return checkByDefault; } set { checkByDefault = value; } }

		public bool Required { get { return required; } set { required = value; } }

		public string ExportValue { get { return exportValue; } set { exportValue = value; } }

		public int PageNumber { get { return pages; } set { pages = value; } }

		public string Tooltip { get { return tooltip; } set { tooltip = value; } }

		// Methods
		public CheckBoxAdapter(string name, RadioCheckField group, AcroFields fields)
		{
			this.name = name;
			this.fields = fields;
			item = fields.GetFieldItem(name);
			this.Name = name;
			this.group = group;
			style = System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.CheckedNormal;
			this.Cursor = Cursors.Hand;
			this.BackColor = Color.White;
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		public CheckBoxAdapter() { }

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			DrawCheckBox(graphics);
		}

		private void DrawCheckBox(System.Drawing.Graphics g)
		{
			g.Clear(Color.White);
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			bool isChecked = this.Checked;
			if (isChecked)
			{
				if (group != null && group.BorderColor != null)
					g.DrawRectangle(new System.Drawing.Pen(Brushes.Black, 2f), 0, 0, Width - 1, Height);
				g.FillRectangle(new SolidBrush(BackColor), 0, 0, Width - 1, Height - 1);
				// The glyph needs at least 5 by 9 pixels. Its font size is half the smaller side,
				// never below 2 here, and its origin is a fifth of the width and a ninth of the
				// height, by integer division: a 20 by 30 box gets size 10 at (4, 3).
				if (Width >= 5 && Height >= 9)
				{
					g.DrawString('ü'.ToString(), new System.Drawing.Font("Wingdings", Height > Width ? Width / 2 : Height / 2,
						FontStyle.Bold),
						Brushes.Black,
						new PointF(Width / 5, Height / 9));
				}
			}
			else
			{
				if (group != null && group.BorderColor != null)
					g.DrawRectangle(new System.Drawing.Pen(Brushes.Black, 2f), 0, 0, Width - 1, Height);
				g.FillRectangle(new SolidBrush(BackColor), 0, 0, Width - 1, Height - 1);
			}
		}
	}
}
