using System.Windows.Forms;
using iTextSharp.text.pdf;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PDFSnSLib
{
	public class RadioButtonAdapter : RadioButton
	{        
        private string RADIO_NAME;
		private AcroFields m_AcroFields;
		private AcroFields.Item m_AcroFieldsItem;
		private RadioCheckField m_RadioCheckField;

		private int pageNumber;
		private string tooltip;
		private string exportValue;
		private bool required;
		private bool byDefaultCheck;
		private bool readonlyRadio;
		private string groupName;
        
        public string GroupName
        {
            get{ return groupName; }
            set{ groupName = value; }
        }

		public bool ReadOnly
		{
			get{ return readonlyRadio; }
			set{ readonlyRadio = value; }
		}

		public bool ByDefaultCheck
		{
			get{ return byDefaultCheck; }
			set { byDefaultCheck = value; }
		}

		public bool Required
		{
			get{ return required; }
			set{ required = value; }
		}

		public string ExportValue
		{
			get{ return exportValue; }
			set{ exportValue = value; }
		}

		public string Tooltip
		{
			get { return tooltip; }
			set { tooltip = value; }
		}

		public int PageNumber
		{
			get { return pageNumber; }
			set{ pageNumber = value; }
		}

        /// <summary>
        /// Creates an RadioButtonAdapter
        /// </summary>
		public RadioButtonAdapter() : base()
		{
			SetStyles();
		}

		private void SetStyles()
		{
            // UserPaint and AllPaintingInWmPaint route all drawing through OnPaint. ResizeRedraw
            // is off, so a resize alone does not force a repaint. UpdateStyles applies the styles
            // to an existing handle.
            this.SetStyle(ControlStyles.ContainerControl | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.ResizeRedraw, false);
			this.UpdateStyles();
		}

		/// <summary>
		/// Creates an RadioButtonAdapter
		/// </summary>
        public RadioButtonAdapter(string radioName, RadioCheckField radioCheckField, AcroFields AcroFields)
            : base()
        {
			SetStyles();
            this.RADIO_NAME = radioName;
            this.m_AcroFields = AcroFields;
            // AcroFields must not be null, because GetFieldItem is called on it here.
            this.m_AcroFieldsItem = AcroFields.GetFieldItem(radioName);
            this.Name = radioName;
            this.m_RadioCheckField = radioCheckField;
			this.Cursor = Cursors.Hand;
			this.BackColor = Color.White;
        }

        /// <summary>
        /// Overriden the OnNotifyMessage to supress background erasing of the control that creates flicker 
        /// when radiobutton in checked
        /// </summary>
		protected override void OnNotifyMessage(Message m)
		{
			// 0x0014 is the Windows erase-background message; every other message goes to the base
			// handler.
			const int WmEraseBackground = 0x0014;
			switch(m.Msg)			
			{
				case WmEraseBackground:
					//do nothing, supress background erasing
					break;
				default:
					base.OnNotifyMessage (m);
					break;
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;
			DrawRadio(g);
		}

        /// <summary>
        /// Draws radio button and checks its state
        /// </summary>
        /// <param name="g">Graphics to draw on</param>
		private void DrawRadio(Graphics g)
		{
			// Clears to white whatever BackColor is. Rings are inset by one pixel so the 2-pixel
			// pen is not cut at the edges; a 16-by-16 control gets a 13-by-13 ring at (1,1).
			g.Clear(Color.White);
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			if (this.Checked)
			{
				g.DrawEllipse(new Pen(Brushes.Black, 2.0F), 1, 1, this.Width - 3, this.Height - 3);
				g.FillEllipse(new SolidBrush(this.BackColor), 1, 1, this.Width - 4, this.Height - 4);
				// The dot covers the middle half. On 16 by 16 it starts at (4,4) and is 8 by 8; on
				// 15 by 15 integer division gives (7,7) and a size of 8.
				g.FillEllipse(new SolidBrush(Color.Black), this.Width/4, this.Height/4, this.Width - this.Width/2 , this.Height - this.Height/2);
			}
			else
			{
				g.DrawEllipse(new Pen(Brushes.Black, 2.0F), 1, 1, this.Width - 3, this.Height - 3);
                g.FillEllipse(new SolidBrush(this.BackColor), 1, 1, this.Width - 4, this.Height - 4);
			}
		}

        /// <summary>
        /// Calculates the regio for the radio button in the control
        /// </summary>
        private Rectangle GetRadioRegion()
        {
            // if Height is bigger then width, thats the case with acrorbat 4
            // calculate the region by assuming that the width is the diameter 
            // of circles
            if (this.Height > this.Width)
            {
                // Taller than wide gives a square of side Width, centred vertically. For 20 wide
                // and 30 high the Y offset is 5. Because it is based on Location, the result is in
                // parent coordinates.
                Point p = this.Location;
                return new Rectangle(p.X, this.Location.Y + (this.Height - this.Width) / 2, this.Width, this.Width);
            }

            // normal acrorbat control, width presents the diameter of the circle :)
            if (this.Width > this.Height)
            {
                // Wider than tall gives a square of side Height, centred horizontally; 30 wide and
                // 20 high gives an X offset of 5.
                Point p1 = this.Location;
                int p1X = p1.X;
                return new Rectangle(p1X + (this.Width - this.Height) / 2, this.Location.Y, this.Height, this.Height);
            }

            // Square controls use Bounds as they are.
            return this.Bounds;
        }
	}
}
