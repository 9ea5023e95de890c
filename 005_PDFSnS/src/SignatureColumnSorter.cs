using System;
using System.Collections;

namespace PDFSnS
{
    /// <summary>
    /// Orders the rows of a document's signature list by the column clicked. Declared for its
    /// callers; issue 9 completes it.
    /// </summary>
    public class SignatureColumnSorter : IComparer
    {
        public int Compare(object x, object y)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
