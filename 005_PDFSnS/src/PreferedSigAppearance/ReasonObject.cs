/*
 * Models the signing reason in a signature appearance. The raw reason is kept in Value and shown
 * on the control, with an optional localized label in front of it. It is encoded as an XML field
 * named SIGN_REASON.
 */
using PDFSnS.XML;
using System.ComponentModel;
namespace PDFSnS.PreferedSigAppearance
{
    public class ReasonObject : TextObject
    {
        [Browsable(false)]
        public override string Text
        {
            get
            {
                // The control text is rebuilt from Value on every read, so with ShowLables on, a
                // label of "Reason" and a Value of "Approved", this returns "Reason: Approved".
                if (ShowLables)
                {
                    base.Control.Text = ToXMLLabelValue() + ": " + base.Value;
                }
                else
                {
                    base.Control.Text = base.Value;
                }
                return base.Control.Text;
            }
            // The setter writes only the control text and leaves Value untouched, so the next read
            // replaces it with text built from Value.
            set
            {
                if (ShowLables)
                {
                    base.Control.Text = ToXMLLabelValue() + ": " + value;
                }
                else
                {
                    base.Control.Text = value;
                }
            }
        }

        public override string ToString()
        {
            return ToXMLLabelValue();
        }

        public override string ToXMLName()
        {
            return "SIGN_REASON";
        }

        public override string ToXMLLabelValue()
        {
            // Falls back to the English word when the language manager returns null or empty text
            // for SIGNING_REASON.
            if (!string.IsNullOrEmpty(PLM["SIGNING_REASON"]))
            {
                return PLM["SIGNING_REASON"];
            }
            return "Reason";
        }

        public ReasonObject(TextObject reasonObject)
            : base(reasonObject)
        {
            Value = reasonObject.Value;
            Text = reasonObject.Value;
        }

        public ReasonObject()
        {
            Value = "I am approving this document";
            Text = Value;
            // Invalidate asks the control to repaint with the default reason text.
            base.Control.Invalidate();
        }

        public ReasonObject(Field field)
            : base(field)
        {
            Text = field.Value;
        }

        public override Field GetXMLEncoded()
        {
            Field xMLEncoded = base.GetXMLEncoded();
            xMLEncoded.Name = ToXMLName();
            xMLEncoded.LabelValue = ToXMLLabelValue();
            xMLEncoded.Value = base.Value;
            return xMLEncoded;
        }
    }
   
}
