using System.Xml.Serialization;

namespace PDFSnS
{
    /// <summary>
    /// A quick access toolbar button, by the name of the ribbon button. It is saved as the
    /// element's text (&lt;Item&gt;btnOpen&lt;/Item&gt;), which is how AppSettings reads it back.
    /// </summary>
    public class Item
    {
        private string _name;

        public Item()
        {
        }

        public Item(string name)
        {
            _name = name;
        }

        [XmlText]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
