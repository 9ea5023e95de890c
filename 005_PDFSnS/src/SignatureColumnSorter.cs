using System;
using System.Collections;
using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// Orders the rows of a document's signature list by the column clicked, as text (the
    /// signing time as a time).
    /// </summary>
    public class SignatureColumnSorter : IComparer
    {
        /// <summary>
        /// The index of the column sorted by; the status column (0) at first.
        /// </summary>
        public int Column { get; set; }

        public SortOrder Order { get; set; }

        public SignatureColumnSorter()
        {
            Order = SortOrder.None;
        }

        public int Compare(object x, object y)
        {
            if (Order == SortOrder.None)
                return 0;
            string textX = Text((ListViewItem)x);
            string textY = Text((ListViewItem)y);
            DateTime timeX, timeY;
            int result = DateTime.TryParse(textX, out timeX) && DateTime.TryParse(textY, out timeY)
                ? DateTime.Compare(timeX, timeY)
                : string.Compare(textX, textY, StringComparison.CurrentCultureIgnoreCase);
            return Order == SortOrder.Descending ? -result : result;
        }

        private string Text(ListViewItem item)
        {
            return Column < item.SubItems.Count ? item.SubItems[Column].Text : string.Empty;
        }
    }
}
