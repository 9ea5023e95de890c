/*
 * Builds the appearance graphic objects, ImageObject or INKObject, from an existing graphic
 * object, a type or an XML field. Each overload picks the class by matching a name string and
 * returns null when nothing matches.
 */
using PDFSnS.XML;
using System;

namespace PDFSnS.PreferedSigAppearance
{
    class GraphicObjectFactory
    {
        public static GraphicObject GetObject(GraphicObject graphicObject)
        {
            // Matching uses the runtime type's simple name without its namespace, so an
            // ImageObject from another namespace still maps to this namespace's ImageObject; a
            // null argument throws here.
            Type type = graphicObject.GetType();
            switch (type.Name)
            {
                case "ImageObject":
                    return new PreferedSigAppearance.ImageObject(graphicObject);

                case "INKObject":
                    return new INKObject(graphicObject);
            }

            return null;
        }

        public static GraphicObject GetObject(Type type)
        {
            switch (type.Name)
            {
                case "ImageObject":
                    return new PreferedSigAppearance.ImageObject();

                case "INKObject":
                    return new INKObject();
            }

            return null;
        }

        public static GraphicObject GetObject(Field field)
        {
            // Both logo field names give an image object, and SIGNING_HAND_SIG gives an ink
            // object.
            switch (field.Name)
            {
                case "HANDSIGN_LOGO":
                case "COMPANY_LOGO":
                    return new PreferedSigAppearance.ImageObject(field);

                case "SIGNING_HAND_SIG":
                    return new INKObject(field);
            }

            return null;
        }
    }
}
