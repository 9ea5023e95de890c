/*
 * A WinForms Label bound to one named field of a PDF form. The constructor stores the field name,
 * the form, that field's item looked up on the form and a text field, and uses the field name as
 * the control's Name. The tooltip is a plain stored string.
 */
using System.Windows.Forms;
using iTextSharp.text.pdf;

namespace PDFSnSLib
{
    class LabelAdapter : Label
    {
        private string _name;
        private AcroFields _form;
        private AcroFields.Item _item;
        private TextField _txt_field;

        private string _tolltip;
        public string Tolltip
        {
            get { return _tolltip; }
            set { _tolltip = value; }
        }

        public LabelAdapter()
        {
        }

        public LabelAdapter(string name, TextField txtField, AcroFields form)
        {
            _name = name;
            _form = form;
            _item = form.GetFieldItem(name);
            this.Name = name;
            _txt_field = txtField;

            // This style must be on before a transparent BackColor is assigned, because WinForms
            // rejects Color.Transparent on controls that lack it.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
