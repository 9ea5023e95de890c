/*
 * Chooses the appearance object for a field by its type: image fields go to GraphicObjectFactory
 * and text fields to TextObjectFactory, and any other type yields null.
 */
using System;
using PDFSnS.XML;

namespace PDFSnS.PreferedSigAppearance
{
    class ApperanceObjectFactory
    {
        public static ApperanceObject GetObject(Field field)
        {
            ApperanceObject appObj = null;
            switch( field.Type )
            {
                 case FieldType.IMAGE:
                    appObj = GraphicObjectFactory.GetObject(field);
                    break;
                case FieldType.TEXT:
                    appObj = TextObjectFactory.GetObject(field);
                    break;
            }

            return appObj;
        }
    }
}
