/*
 * Reads a PDF signature dictionary on demand, looking each key up again on every access, so
 * nothing is cached. Text entries go through Text, which gives null for a missing key. Date turns
 * /M into a PdfDate, and Contents returns the raw bytes of /Contents. GetCertificationLevel
 * searches /Reference for a DocMDP transform.
 */
using iTextSharp.text.pdf;

namespace PDFSnSLib
{
    /// <summary>Reads the entries of a signature dictionary of a signed document.</summary>
    public class SignatureDictionary
    {
        private readonly PdfDictionary dictionary;

        public SignatureDictionary(PdfDictionary dictionary)
        {
            this.dictionary = dictionary;
        }

        public string Name { get { return Text(PdfName.Name); } }

        public PdfDate Date
        {
            get
            {
                PdfString date = dictionary.GetAsString(PdfName.M);
                // Decodes to a DateTime and wraps it again, so callers get a PdfDate; a missing /M
                // gives null.
                return date == null ? null : new PdfDate(PdfDate.Decode(date.ToString()));
            }
        }

        public string Reason { get { return Text(PdfName.Reason); } }

        public string Location { get { return Text(PdfName.Location); } }

        public string Contact { get { return Text(PdfName.Contactinfo); } }

        public byte[] Contents
        {
            get
            {
                PdfString contents = dictionary.GetAsString(PdfName.Contents);
                // The original bytes are kept rather than a decoded string, because /Contents
                // holds the binary signature value.
                return contents == null ? null : contents.GetOriginalBytes();
            }
        }

        /// <summary>The DocMDP permission (P) of a certification signature; 0 when the signature certifies nothing.</summary>
        public int GetCertificationLevel()
        {
            PdfArray references = dictionary.GetAsArray(PdfName.Reference);
            if (references == null)
                return 0;
            foreach (PdfObject item in references.ArrayList)
            {
                // References may be indirect, so each is resolved first; an entry that is not a
                // dictionary would fail the cast.
                PdfDictionary reference = (PdfDictionary)PdfReader.GetPdfObject(item);
                if (reference == null || !PdfName.Docmdp.Equals(reference.Get(PdfName.Transformmethod)))
                    continue;
                PdfDictionary parameters = reference.GetAsDict(PdfName.Transformparams);
                PdfNumber p = parameters == null ? null : parameters.GetAsNumber(PdfName.P);
                // The first DocMDP reference decides the result. When P is missing the PDF default
                // of 2 is returned, so /TransformParams << >> gives 2.
                return p == null ? 2 : p.IntValue;
            }
            return 0;
        }

        private string Text(PdfName key)
        {
            PdfString value = dictionary.GetAsString(key);
            return value == null ? null : value.ToUnicodeString();
        }
    }
}
