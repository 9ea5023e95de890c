using System;
using System.Runtime.InteropServices;
using System.Text;

namespace PDFSnS
{
    /// <summary>
    /// The PDF engine's bookmark, action and destination calls, bound to PDFium. The strings
    /// that the old engine wrote into a StringBuilder are read from PDFium's byte buffers.
    /// </summary>
    public static class FPDFDoc
    {
        // FPDFAction_GetType values (the same numbers in PDFium).
        public const uint PDFACTION_UNSUPPORTED = 0;
        public const uint PDFACTION_GOTO = 1;
        public const uint PDFACTION_REMOTEGOTO = 2;
        public const uint PDFACTION_URI = 3;
        public const uint PDFACTION_LAUNCH = 4;

        [DllImport("pdfium")]
        public static extern IntPtr FPDFBookmark_GetFirstChild(IntPtr document, IntPtr bookmark);

        [DllImport("pdfium")]
        public static extern IntPtr FPDFBookmark_GetNextSibling(IntPtr document, IntPtr bookmark);

        /// <summary>
        /// Writes the title (at most buflen - 1 characters) into buffer; PDFium gives UTF-16LE.
        /// </summary>
        public static void FPDFBookmark_GetTitle(IntPtr bookmark, StringBuilder buffer, int buflen)
        {
            Fill(buffer, buflen, Encoding.Unicode, (b, n) => FPDFBookmark_GetTitle(bookmark, b, n));
        }

        [DllImport("pdfium")]
        private static extern ulong FPDFBookmark_GetTitle(IntPtr bookmark, byte[] buffer, ulong buflen);

        /// <summary>
        /// The outline item's /C colour as a COLORREF (0x00BBGGRR); black when it has none.
        /// </summary>
        public static uint FPDFBookmark_GetColorRef(IntPtr bookmark)
        {
            float r, g, b;
            if (FPDFBookmark_GetColor(bookmark, out r, out g, out b) == 0)
                return 0;
            return (uint)Math.Round(r * 255) | (uint)Math.Round(g * 255) << 8 | (uint)Math.Round(b * 255) << 16;
        }

        [DllImport("pdfium")]
        private static extern int FPDFBookmark_GetColor(IntPtr bookmark, out float r, out float g, out float b);

        /// <summary>
        /// The outline item's /F flags: 1 italic, 2 bold.
        /// </summary>
        public static uint FPDFBookmark_GetFontStyle(IntPtr bookmark)
        {
            return (uint)FPDFBookmark_GetStyle(bookmark);
        }

        [DllImport("pdfium")]
        private static extern int FPDFBookmark_GetStyle(IntPtr bookmark);

        [DllImport("pdfium")]
        public static extern IntPtr FPDFBookmark_GetAction(IntPtr bookmark);

        [DllImport("pdfium")]
        public static extern IntPtr FPDFBookmark_GetDest(IntPtr document, IntPtr bookmark);

        public static uint FPDFAction_GetType(IntPtr action)
        {
            return (uint)FPDFAction_GetType_(action);
        }

        [DllImport("pdfium", EntryPoint = "FPDFAction_GetType")]
        private static extern ulong FPDFAction_GetType_(IntPtr action);

        [DllImport("pdfium")]
        public static extern IntPtr FPDFAction_GetDest(IntPtr document, IntPtr action);

        /// <summary>
        /// PDFium's FPDFDest_GetDestPageIndex (-1 when there is no page).
        /// </summary>
        public static uint FPDFDest_GetPageIndex(IntPtr document, IntPtr dest)
        {
            return (uint)FPDFDest_GetDestPageIndex(document, dest);
        }

        [DllImport("pdfium")]
        private static extern int FPDFDest_GetDestPageIndex(IntPtr document, IntPtr dest);

        /// <summary>
        /// The file of a launch or remote go-to action; PDFium gives UTF-8.
        /// </summary>
        public static void FPDFAction_GetFilePath(IntPtr action, StringBuilder buffer, int buflen)
        {
            Fill(buffer, buflen, Encoding.UTF8, (b, n) => FPDFAction_GetFilePath(action, b, n));
        }

        [DllImport("pdfium")]
        private static extern ulong FPDFAction_GetFilePath(IntPtr action, byte[] buffer, ulong buflen);

        /// <summary>
        /// The URI of a URI action; PDFium gives 7-bit ASCII.
        /// </summary>
        public static void FPDFAction_GetURIPath(IntPtr document, IntPtr action, StringBuilder buffer, int buflen)
        {
            Fill(buffer, buflen, Encoding.ASCII, (b, n) => FPDFAction_GetURIPath(document, action, b, n));
        }

        [DllImport("pdfium")]
        private static extern ulong FPDFAction_GetURIPath(IntPtr document, IntPtr action, byte[] buffer, ulong buflen);

        // PDFium's string calls return the length they need (terminator included) and fill the
        // buffer only when it is large enough: ask, then read.
        private static void Fill(StringBuilder buffer, int buflen, Encoding encoding, Func<byte[], ulong, ulong> read)
        {
            byte[] bytes = new byte[read(null, 0)];
            read(bytes, (ulong)bytes.Length);
            string text = encoding.GetString(bytes).TrimEnd('\0');
            buffer.Length = 0;
            buffer.Append(text, 0, Math.Min(text.Length, Math.Max(0, buflen - 1)));
        }
    }
}
