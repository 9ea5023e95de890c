using System;
using System.Runtime.InteropServices;

namespace PDFSnS
{
    /// <summary>
    /// The PDF engine's text calls, bound to PDFium. They take a loaded page, as the old engine
    /// did; PDFium reads text from a text page, which each call loads and closes.
    /// </summary>
    public static class FPDFText
    {
        /// <summary>
        /// Number of characters on the page.
        /// </summary>
        public static int FPDFText_CountChars(IntPtr page)
        {
            IntPtr text_page = FPDFText_LoadPage(page);
            try
            {
                return FPDFText_CountChars_(text_page);
            }
            finally
            {
                FPDFText_ClosePage(text_page);
            }
        }

        /// <summary>
        /// Writes up to count characters from start_index into result as UTF-16LE with a
        /// terminating zero, as far as result holds them; returns the number of characters
        /// written, the terminator included (0 when none).
        /// </summary>
        public static int FPDFText_GetText(IntPtr page, int start_index, int count, byte[] result)
        {
            IntPtr text_page = FPDFText_LoadPage(page);
            try
            {
                count = Math.Min(count, Math.Min(FPDFText_CountChars_(text_page) - start_index, result.Length / 2 - 1));
                return count > 0 ? FPDFText_GetText_(text_page, start_index, count, result) : 0;
            }
            finally
            {
                FPDFText_ClosePage(text_page);
            }
        }

        [DllImport("pdfium")]
        private static extern IntPtr FPDFText_LoadPage(IntPtr page);

        [DllImport("pdfium")]
        private static extern void FPDFText_ClosePage(IntPtr text_page);

        [DllImport("pdfium", EntryPoint = "FPDFText_CountChars")]
        private static extern int FPDFText_CountChars_(IntPtr text_page);

        [DllImport("pdfium", EntryPoint = "FPDFText_GetText")]
        private static extern int FPDFText_GetText_(IntPtr text_page, int start_index, int count, byte[] result);
    }
}
