/*
 * Shows the signing date in a chosen format and stores only the name of that format, so the date
 * itself is rebuilt from the current clock whenever Text is read or written. Setting DateType
 * reformats the label. GetXMLEncoded writes the enum name, and the Field constructor turns it back
 * into a DateType with FromXMLLabelValue. Value here is the label's own text, not a separate
 * stored string.
 */
namespace PDFSnS.PreferedSigAppearance
{
    using System;
    using PDFSnS.XML;
    using PDFSnSBizRules;
    using System.ComponentModel;

    /// <summary>
    /// A text object that is styled to show signing date.
    /// </summary>
    public class DateObject : TextObject 
    {
        private DateType _dateType;
        /// <summary>
        /// Sets the output type to the wanted date format.
        /// </summary>
        public DateType DateType
        {
            get { return _dateType; }
            set
            {
                _dateType = value;
                // Runs the Text setter below, which ignores its argument and formats DateTime.Now
                // with the new type.
                Text = PDFUtils.GetTypeDate(_dateType.ToString(), DateTime.Now);
                Control.Invalidate();
            }
        }
        [Browsable(false)]
        public override string Value
        {
            get
            {
                return Control.Text;
            }
            set
            {
                // Value and the displayed text share the control's Text, so Value includes any
                // caption prefix.
                Control.Text = value; 
            }
        }
        [Browsable(false)]
        public override string Text
        {
            get
            {
                // Each read formats the current time again and writes the result back into the
                // control, so two reads a minute apart can return different strings.
                if (ShowLables)
                    Control.Text = ToXMLLabelValue() + ": " + PDFUtils.GetTypeDate(DateType.ToString(), DateTime.Now);
                else
                    Control.Text =  PDFUtils.GetTypeDate(DateType.ToString(), DateTime.Now);

                return Control.Text;
            }
            // The assigned value is ignored and only DateType and ShowLables decide what is shown,
            // so Text = "Date" in the default constructor just refreshes the display.
            set
            {
                if (ShowLables)
                    Control.Text = ToXMLLabelValue() + ": " + PDFUtils.GetTypeDate(DateType.ToString(), DateTime.Now);
                else
                    Control.Text = PDFUtils.GetTypeDate(DateType.ToString(), DateTime.Now);
            }

        }

        private static DateType FromXMLLabelValue(string xmlLabelValue)
        {
            // Matches the exact enum member names that GetXMLEncoded writes; null, empty or any
            // other string falls back to DATE_TIME_YYYY_MM_DD.
            switch (xmlLabelValue)
            {
                case "DATE_TIME_ZONE_EU":
                    return DateType.DATE_TIME_ZONE_EU;
                case "DATE_TIME_ZONE_US":
                    return DateType.DATE_TIME_ZONE_US;
                case "FULL_DAY_DATE_TIME_ZONE":
                    return DateType.FULL_DAY_DATE_TIME_ZONE;
                case "DATE_TIME_EU":
                    return DateType.DATE_TIME_EU;
                case "DATE_TIME_US":
                    return DateType.DATE_TIME_US;
                case "DATE_EU":
                    return DateType.DATE_EU;
                case "DATE_US":
                    return DateType.DATE_US;
                case "REGIONAL_SETTINGS_LONG":
                    return DateType.REGIONAL_SETTINGS_LONG;
                case "REGIONAL_SETTINGS_SHORT":
                    return DateType.REGIONAL_SETTINGS_SHORT;
                case "DATE_TIME_YYYY_MM_DD":
                    return DateType.DATE_TIME_YYYY_MM_DD;
            }
            return DateType.DATE_TIME_YYYY_MM_DD;
        }


        /// <summary>
        /// Used to clone a date object
        /// </summary>
        /// <param name="dateObject"></param>
        public DateObject(TextObject dateObject) : base(dateObject)
        {
            // A plain TextObject source has no DateType, so in that case this object keeps the
            // default value of its type field.
            DateObject source = dateObject as DateObject;
            if (source != null)
                DateType = source.DateType;
        }

        public DateObject(Field field)
            : base(field)
        {
            // The base constructor already set Text before the type was known; assigning DateType
            // here reformats the label with the stored type.
            DateType = FromXMLLabelValue(field.Value);
            Control.Invalidate();
        }

        public DateObject()
        {
            DateType = DateType.DATE_TIME_YYYY_MM_DD;
            Text = "Date";
            Control.Invalidate();
        }

        public override string ToXMLName()
        {
            return "SIGN_DATE";
        }

        public override string ToXMLLabelValue()
        {
            if (!string.IsNullOrEmpty(PLM["SIGNING_SIGN_DATE"]))
                return PLM["SIGNING_SIGN_DATE"];
            return "Signing Date";
        }

        public override string ToString()
        {
            return ToXMLLabelValue();
        }

        public override XML.Field GetXMLEncoded()
        {
            Field field = base.GetXMLEncoded();
            field.Name = this.ToXMLName();
            field.LabelValue = this.ToXMLLabelValue();
            // Stores an enum name such as "DATE_EU" rather than a rendered date, and
            // FromXMLLabelValue reads it back.
            field.Value = DateType.ToString();
            return field;
        }
    }
}
