using System;
using PDFSnS.XML;

namespace PDFSnS.PreferedSigAppearance
{
    /// <summary>
    /// Maps a text field of a saved appearance to the text object that shows it. Declared for its
    /// callers; issue 9 completes it.
    /// </summary>
    class TextObjectFactory
    {
        public static ApperanceObject GetObject(Field field)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
