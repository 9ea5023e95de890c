using System;
using System.Drawing;

namespace PDFSnS
{
    /// <summary>
    /// The built-in stamps, by name: the image placed on the page, the smaller one of the stamp
    /// menu, and the colours of the annotation. Declared for its callers; issue 10 completes it.
    /// </summary>
    public static class StandardStampFactory
    {
        public static Image GetImage(string stampName)
        {
            throw new NotImplementedException("issue 10");
        }

        public static Image GetMeunImage(string stampName)
        {
            throw new NotImplementedException("issue 10");
        }

        public static Color GetFillColor(string stampName)
        {
            throw new NotImplementedException("issue 10");
        }

        public static Color GetStrokeColor(string stampName)
        {
            throw new NotImplementedException("issue 10");
        }
    }
}
