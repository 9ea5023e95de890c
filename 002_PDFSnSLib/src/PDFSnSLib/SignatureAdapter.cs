using System.Windows.Forms;
using System.Drawing;
using iTextSharp.text.pdf;
using PDFSnSLib.Properties;

namespace PDFSnSLib
{
	/// <summary>
	/// Label laid over a PDF signature field. It draws the status image and, for blank fields, a
	/// black border and the blank-signature image.
	/// </summary>
	public class SignatureAdapter : Label
	{
		/// <summary>
		/// Signature name in the PDF
		/// </summary>
		protected string signatureName;

		/// <summary>
		/// Document previewer main data object
		/// </summary>
		protected AcroFields acroFields;

		/// <summary>
		/// Signature item in the AcroForm
		/// </summary>
		protected AcroFields.Item fieldItem;

		/// <summary>
		/// Signature object
		/// </summary>
		protected SignatureField signatureField;

		/// <summary>
		/// Image representing the signature status
		/// </summary>
		protected Image statusImage;

		/// <summary>
		/// Tooltip text to show for signature
		/// </summary>
		protected string tooltip;

		/// <summary>
		/// Number of page signature is located on
		/// </summary>
		protected int pageNumber;
		/// <summary>
		/// Set only in the three-argument constructor; it stays null after the parameterless one.
		/// </summary>
		protected readonly Pen borderPen;
		/// <summary>
		/// Gets the PDF AcroFields object associatd with this adapter
		/// </summary>
		public AcroFields Form
		{
			get { return acroFields; }
		}

		/// <summary>
		/// Gets and sets the number of page the signature is located on.
		/// </summary>
		public int PageNumber
		{
			get { return pageNumber; }
			set { pageNumber = value; }
		}

		/// <summary>
		/// Gets and sets the tool tip text for this signature.
		/// </summary>
		public string Tolltip
		{
			get { return tooltip; }
			set { tooltip = value; }
		}

		/// <summary>
		/// Gets and sets the image which represents signature status.
		/// </summary>
		public Image StatusImage
		{
			get { return statusImage; }
			set { statusImage = value; }
		}

        /// <summary>
        /// Gets and sets the value of signatures name
        /// </summary>
		public string SignatureName
		{
			get { return signatureName; }
			set { signatureName = value; }
		}

        /// <summary>
        /// Gets and sets the signature object associated with this adapter.
        /// </summary>
		public SignatureField SignatureField
		{
			get { return signatureField; }
			set { signatureField = value; }
		}

		/// <summary>
		/// Creates an SignatureAdapter
		/// </summary>
		public SignatureAdapter()
		{			
		}

        /// <summary>
        /// Creates an SignatureAdapter
        /// </summary>
		public SignatureAdapter(string signatureName, SignatureField signatureField, AcroFields formFields)
			: base()
		{
			this.Name = signatureName;
			this.SignatureName = signatureName;			
			acroFields = formFields;
			// formFields must not be null. Name and SignatureName both take the field name, so the
			// control can be found by it.
			fieldItem = formFields.GetFieldItem(signatureName);
			this.SignatureName = signatureName;						
			this.signatureField = signatureField;
			borderPen = new Pen(Color.Black, 2.0F);
		}

		/// <summary>
		/// Chacks if its blank signature
		/// </summary>
		/// <returns>true, if it is</returns>
        public bool IsBlank()
        {
            // Blank means the field is an EmptySignatureField or a subclass of it; a null field
            // counts as not blank.
            return this.signatureField is EmptySignatureField;
        }

		protected override void OnPaint(PaintEventArgs e)
		{
			// The status image is drawn at its own size from the top-left and is not scaled to the
			// control.
			if (statusImage != null)
				e.Graphics.DrawImage(StatusImage, 0, 0);

			if (IsBlank())
			{
				// The border is drawn first, so the blank image covers the top-left part of it.
				e.Graphics.DrawRectangle(borderPen, 0, 0, this.Width, this.Height);
				e.Graphics.DrawImage(Resources.BlankSigField, 0, 0);
			}
		}
	}
}
