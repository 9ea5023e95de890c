using System;
using PDFSnS.XML;

namespace PDFSnS.PreferedSigAppearance
{
    /// <summary>
    /// Maps a text field of a saved appearance to the text object that shows it, by the name that
    /// the object's ToXMLName wrote.
    /// </summary>
    class TextObjectFactory
    {
        public static ApperanceObject GetObject(Field field)
        {
            switch (field.Name)
            {
                case "SIGN_REASON":
                    return new ReasonObject(field);

                case "SIGN_DATE":
                    return new DateObject(field);

                case "CONTACTINFO":
                    return new ContactInfoObject(field);
            }

            return new TextObject(field);
        }
    }
}
