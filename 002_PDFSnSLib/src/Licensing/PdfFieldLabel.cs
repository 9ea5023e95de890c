/*
 * A WinForms label tied to one named PDF form field. The constructor looks up that field's item in
 * the given AcroFields, names the control after the field, keeps the progress text field, and
 * enables transparent back colors.
 */
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using iTextSharp.text.pdf;
namespace Licensing
{
    internal class PdfFieldLabel : System.Windows.Forms.Label
    {
        private string _fieldName;
        private AcroFields _af;
        private AcroFields.Item _item;
        private TextField _progress;
        private string _tollTip;
        public string Tolltip
        {
            get { return _tollTip; }
            set { _tollTip = value; }
        }
        /// <summary>
        /// Leaves every field null, so no form field is bound.
        /// </summary>
        public PdfFieldLabel() { }
        public PdfFieldLabel(string fieldName, TextField progress, AcroFields AF)
        {
            _fieldName = fieldName;
            _af = AF;
            _item = AF.GetFieldItem(fieldName);
            this.Name = fieldName;
            _progress = progress;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
