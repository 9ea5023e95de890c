/*
 * Shows one contact text in the signature appearance editor and saves it as a "CONTACTINFO" field.
 * The raw contact text is kept in Value, apart from what the label shows, which gets a localized
 * caption in front when labels are on.
 */
namespace PDFSnS.PreferedSigAppearance
{
    using System.ComponentModel;
    using PDFSnS.XML;

    /// <summary>
    /// A text object that will show the company's contact information
    /// </summary>
    public class ContactInfoObject : TextObject
    {
        [Browsable(false)]
        public override string Text
        {
            // Rebuilds the label from Value on every read: with ShowLables on, Value "abc" and no
            // localized caption, the control shows "Contact Info: abc".
            get
            {
                if (ShowLables)
                    Control.Text = ToXMLLabelValue() + ": " + this.Value;
                else
                    Control.Text = this.Value;
                return Control.Text;
            }
            set
            {
                // Writes straight to the control and leaves Value untouched, so this setter does
                // not change the saved value.
                if (ShowLables)
                    Control.Text = ToXMLLabelValue() + ": " + value;
                else
                    Control.Text = value;
            }

        }

        public override string ToString()
        {
            return ToXMLLabelValue();
        }

        public override string ToXMLName()
        {
            return "CONTACTINFO";
        }

        public override string ToXMLLabelValue()
        {
            if (!string.IsNullOrEmpty(PLM["SIGNING_CONTACT_INFO"]))
                return PLM["SIGNING_CONTACT_INFO"];
            return "Contact Info";
        }

        /// <summary>
        /// Used to make a copy of a ContactInfoObject
        /// </summary>
        /// <param name="contactInfoObject"></param>
        public ContactInfoObject(TextObject contactInfoObject) : base(contactInfoObject)
        {
            Value = contactInfoObject.Value;
            // Rebuilds the display from the copied Value, so the caption prefix follows this
            // object's ShowLables.
            Text = contactInfoObject.Value;
        }

        public ContactInfoObject()
        {
            // Default contact text for a new field.
            Value = "+44 20 7946 0000";
            Text = Value;
            Control.Invalidate();
        }

        public ContactInfoObject(Field field):base(field)
        {

        }

        public override Field GetXMLEncoded()
        {
            Field field = base.GetXMLEncoded();
            field.Name = this.ToXMLName();
            field.LabelValue = ToXMLLabelValue();
            // Saves the raw Value rather than the displayed text, so the caption prefix is not
            // part of the stored value.
            field.Value = Value;
            return field;
        }
    }
}
