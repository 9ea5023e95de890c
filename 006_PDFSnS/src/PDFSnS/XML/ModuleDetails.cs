/*
 * Holds a module path and a description as two plain strings. With no attributes on the
 * properties, XmlSerializer writes them as child elements, and a Keystore carries one of these
 * through its ModuleDetails property.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace PDFSnS.XML
{
    public class ModuleDetails
    {
        private string modulePathField;

        private string descriptionField;

        /// <remarks/>
        public string ModulePath
        {
            get
            {
                return modulePathField;
            }
            set
            {
                // Stores the value as given, with no check on format or existence, so null stays
                // null.
                modulePathField = value;
            }
        }

        public string Description
        {
            get
            {
                return descriptionField;
            }
            set
            {
                descriptionField = value;
            }
        }
    }
}
