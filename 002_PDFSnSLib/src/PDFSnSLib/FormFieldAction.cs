using System.Collections.Generic;
using iTextSharp.text.pdf;

namespace PDFSnSLib
{
    /// <summary>An action of a form field, such as submitting the form to a URL.</summary>
    public class FormFieldAction
    {
        public ActionEvent ActionEvent { get; set; }

        public ActionType ActionType { get; set; }

        public ActionFlags ActionFlags { get; set; }

        public string URI { get; set; }

        /// <summary>The names (PdfString) of the fields that the action takes.</summary>
        public List<PdfObject> Fields { get; set; }
    }
}
