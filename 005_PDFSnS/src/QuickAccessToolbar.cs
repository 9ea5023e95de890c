using System.Collections.Generic;

namespace PDFSnS
{
    /// <summary>
    /// The quick access toolbar's items as AppSettings keeps them: one Item per button, by name.
    /// </summary>
    public class QuickAccessToolbar
    {
        private List<Item> _items = new List<Item>();

        public List<Item> Items
        {
            get { return _items; }
            set { _items = value; }
        }
    }
}
