/*
 * Draws a signature control that, for a blank signature, paints a red frame, the signature name
 * across the top edge and the owner text centred. One constructor builds the adapter from an
 * existing one: it reuses that adapter's name, field and form, and copies its image, colour,
 * cursor, sizing, position and tag.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using iTextSharp.text.pdf;

namespace PDFSnSLib
{
	public class MelvoraSignatureAdapter : SignatureAdapter
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Owner text shown in the middle of a blank signature. Only the constructors that take an
		/// owner set it; without it, a blank signature shows just the frame.
		/// </summary>
		protected string underlineText;

        /// <summary>
        /// Disposes the components container
        /// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit dispose; the base call then disposes the
			// control itself.
			if(disposing)
				if(components != null)
				    components.Dispose();
			
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

        /// <summary>
        /// Creates an MelvoraSignatureAdapter
        /// </summary>
		public MelvoraSignatureAdapter() : base()
		{			
		}

        /// <summary>
        /// Creates an MelvoraSignatureAdapter
        /// </summary>
        public MelvoraSignatureAdapter(string signatureName, SignatureField signatureField, AcroFields formFields, string owner)
			: base(signatureName, signatureField, formFields)
		{
			this.underlineText = owner;
		}

		/// <summary>
		/// Builds an MelvoraSignatureAdapter from an SignatureAdapter (base) object
		/// </summary>
        public MelvoraSignatureAdapter(SignatureAdapter baseAdapter, string Owner):base(baseAdapter.Name, baseAdapter.SignatureField, baseAdapter.Form)
        {
            this.underlineText = Owner;

            this.StatusImage = baseAdapter.StatusImage;
            this.BackColor = baseAdapter.BackColor;
            this.Cursor = baseAdapter.Cursor;
            this.AutoSize = baseAdapter.AutoSize;
            this.Location = baseAdapter.Location;
            this.Size = baseAdapter.Size;
            this.Tag = baseAdapter.Tag;
        }

        /// <summary>
        /// Draws a red frame for a blank signature together with its name and owner
        /// </summary>
        /// <param name="e">Paint event data</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The status image is drawn first so the frame and texts paint over it.
			if (StatusImage != null)
				e.Graphics.DrawImage(StatusImage, 0, 0);

			if (IsBlank())
			{
				// Despite its name, this holds the full default font height. Half of it becomes
				// the frame's top offset, so the top edge runs through the middle of the name
				// text.
				float halfPenWidth = Control.DefaultFont.GetHeight();
				Pen redPen = new Pen(Color.Red, 2.0f);
				float length = halfPenWidth / 2.0f;
                // For example, with a 14-pixel font height the frame starts at y=7 and is Height-7
                // tall, so its bottom edge lands at Height.
                e.Graphics.DrawRectangle(redPen, 0.0f, length, this.Width, this.Height - length);

				if (!string.IsNullOrEmpty(underlineText))
				{
					SolidBrush brush = new SolidBrush(Color.Red);
					StringFormat format = new StringFormat();
					format.LineAlignment = StringAlignment.Near;
					format.Alignment = StringAlignment.Near;
					SizeF size = e.Graphics.MeasureString(SignatureName, Control.DefaultFont, this.Width, format);
	                // Centres the measured name box horizontally at the top. The white fill below
	                // blanks out the frame line behind the name.
	                RectangleF rec = new RectangleF(new PointF((this.Width - (size.Width)) / 2, (float)0), size);
	                e.Graphics.FillRectangle(new SolidBrush(Color.White), rec);
	                e.Graphics.DrawString(SignatureName + ";", Control.DefaultFont, brush, rec, format);

					RectangleF rec2 = new RectangleF(0, 0, this.Width, this.Height);
					// The same format object is reused, switched to centre both ways, so the owner
					// text sits in the middle of the whole control.
					format.LineAlignment = StringAlignment.Center;
					format.Alignment = StringAlignment.Center;
					e.Graphics.DrawString(underlineText, Control.DefaultFont, brush, rec2, format);
				}
			}
		}
	}
}
