using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace PDFSnS
{
    /// <summary>
    /// The PDF engine's library, document, page and rendering calls, bound to PDFium
    /// (libpdfium.so beside the program). Where PDFium's form differs from the one the
    /// program calls, a thin method here adapts it. PDFium's "unsigned long" is 64-bit
    /// on Linux (LP64), hence ulong.
    /// </summary>
    public static class FPDFView
    {
        // FPDF_GetLastError codes (the same numbers in PDFium).
        public const ushort FPDF_ERR_SUCCESS = 0;
        public const ushort FPDF_ERR_UNKNOWN = 1;
        public const ushort FPDF_ERR_FILE = 2;
        public const ushort FPDF_ERR_FORMAT = 3;
        public const ushort FPDF_ERR_PASSWORD = 4;
        public const ushort FPDF_ERR_SECURITY = 5;
        public const ushort FPDF_ERR_PAGE = 6;

        public enum DeviceCap
        {
            LOGPIXELSX = 88,
            LOGPIXELSY = 90
        }

        /// <summary>
        /// The old engine's licence unlock. PDFium has no licence, so this does nothing.
        /// </summary>
        public static void FPDF_UnlockDLL(string sn, string key)
        {
        }

        public static void FPDF_InitLibrary(IntPtr hInstance)
        {
            Marshal.WriteInt32(_formInfo, 1);
            FPDF_InitLibrary();
        }

        [DllImport("pdfium")]
        private static extern void FPDF_InitLibrary();

        [DllImport("pdfium")]
        public static extern void FPDF_DestroyLibrary();

        [DllImport("pdfium")]
        public static extern IntPtr FPDF_LoadDocument(string file_path, string password);

        /// <summary>
        /// PDFium reads the buffer for as long as the document is open, so it stays pinned
        /// until FPDF_CloseDocument.
        /// </summary>
        public static IntPtr FPDF_LoadMemDocument(byte[] data_buf, int size, string password)
        {
            GCHandle pin = GCHandle.Alloc(data_buf, GCHandleType.Pinned);
            IntPtr document = FPDF_LoadMemDocument(pin.AddrOfPinnedObject(), size, password);
            if (document == IntPtr.Zero)
                pin.Free();
            else
                lock (_pinned) _pinned[document] = pin;
            return document;
        }

        [DllImport("pdfium")]
        private static extern IntPtr FPDF_LoadMemDocument(IntPtr data_buf, int size, string password);

        public static void FPDF_CloseDocument(IntPtr document)
        {
            IntPtr form;
            lock (_pinned)
                if (_forms.TryGetValue(document, out form) && _forms.Remove(document))
                    FPDFDOC_ExitFormFillEnvironment(form);
            FPDF_CloseDocument_(document);
            GCHandle pin;
            lock (_pinned)
            {
                if (!_pinned.TryGetValue(document, out pin))
                    return;
                _pinned.Remove(document);
            }
            pin.Free();
        }

        [DllImport("pdfium", EntryPoint = "FPDF_CloseDocument")]
        private static extern void FPDF_CloseDocument_(IntPtr document);

        [DllImport("pdfium")]
        public static extern ulong FPDF_GetLastError();

        [DllImport("pdfium")]
        public static extern int FPDF_GetPageCount(IntPtr document);

        [DllImport("pdfium")]
        public static extern ulong FPDF_GetDocPermissions(IntPtr document);

        [DllImport("pdfium")]
        public static extern int FPDF_GetPageSizeByIndex(IntPtr document, int page_index, out double width, out double height);

        /// <summary>
        /// Keeps the page's document, whose form layer draws the page's signature fields.
        /// </summary>
        public static IntPtr FPDF_LoadPage(IntPtr document, int page_index)
        {
            IntPtr page = FPDF_LoadPage_(document, page_index);
            lock (_pinned) _pages[page] = document;
            return page;
        }

        [DllImport("pdfium", EntryPoint = "FPDF_LoadPage")]
        private static extern IntPtr FPDF_LoadPage_(IntPtr document, int page_index);

        [DllImport("pdfium")]
        public static extern void FPDF_ClosePage(IntPtr page);

        [DllImport("pdfium")]
        public static extern double FPDF_GetPageWidth(IntPtr page);

        [DllImport("pdfium")]
        public static extern double FPDF_GetPageHeight(IntPtr page);

        /// <summary>
        /// Renders the page into a bitmap whose longer side is 128 pixels and returns it as an
        /// HBITMAP (for Image.FromHbitmap). PDFium only reads thumbnails embedded in the file.
        /// </summary>
        public static IntPtr FPDF_GetPageThumbnail(IntPtr page)
        {
            double width = FPDF_GetPageWidth(page), height = FPDF_GetPageHeight(page);
            double scale = 128 / Math.Max(width, height);
            using (Bitmap bmp = RenderToBitmap(page, Math.Max(1, (int)(width * scale)), Math.Max(1, (int)(height * scale)), 0, 0, 0xFFFFFFFF))
                return bmp.GetHbitmap();
        }

        /// <summary>
        /// PDFium renders to a device context on Windows only: the page is rendered into a
        /// transparent PDFium bitmap and drawn on a Graphics made from the hdc.
        /// </summary>
        public static void FPDF_RenderPage(IntPtr hdc, IntPtr page, int start_x, int start_y, int size_x, int size_y, int rotate, int flags)
        {
            using (Bitmap bmp = RenderToBitmap(page, size_x, size_y, rotate, flags, 0))
            using (Graphics graphics = Graphics.FromHdc(hdc))
                graphics.DrawImage(bmp, new Rectangle(start_x, start_y, size_x, size_y));
        }

        private static Bitmap RenderToBitmap(IntPtr page, int width, int height, int rotate, int flags, uint background)
        {
            IntPtr bitmap = FPDFBitmap_Create(width, height, 1);
            try
            {
                FPDFBitmap_FillRect(bitmap, 0, 0, width, height, background);
                FPDF_RenderPageBitmap(bitmap, page, 0, 0, width, height, rotate, flags);
                using (Bitmap view = new Bitmap(width, height, FPDFBitmap_GetStride(bitmap), PixelFormat.Format32bppArgb, FPDFBitmap_GetBuffer(bitmap)))
                    return new Bitmap(view);
            }
            finally
            {
                FPDFBitmap_Destroy(bitmap);
            }
        }

        [DllImport("pdfium")]
        public static extern IntPtr FPDFBitmap_Create(int width, int height, int alpha);

        /// <summary>
        /// The old engine's form with separate colour parts; PDFium takes one 0xAARRGGBB value.
        /// </summary>
        public static void FPDFBitmap_FillRect(IntPtr bitmap, int left, int top, int width, int height, int red, int green, int blue, int alpha)
        {
            FPDFBitmap_FillRect(bitmap, left, top, width, height, (uint)((alpha << 24) | (red << 16) | (green << 8) | blue));
        }

        [DllImport("pdfium")]
        private static extern int FPDFBitmap_FillRect(IntPtr bitmap, int left, int top, int width, int height, uint color);

        /// <summary>
        /// PDFium leaves widget annotations to its form layer: with the annotations flag (1) that
        /// layer draws the page's signature fields too. The other fields are hidden from it, as the
        /// program shows them with its own controls.
        /// </summary>
        public static void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page, int start_x, int start_y, int size_x, int size_y, int rotate, int flags)
        {
            FPDF_RenderPageBitmap_(bitmap, page, start_x, start_y, size_x, size_y, rotate, flags);
            if ((flags & 1) == 0)
                return;
            IntPtr form;
            lock (_pinned)
                if (!_forms.TryGetValue(_pages[page], out form))
                    _forms[_pages[page]] = form = FPDFDOC_InitFormFillEnvironment(_pages[page], _formInfo);
            for (int i = 0; i < FPDFPage_GetAnnotCount(page); i++)
            {
                IntPtr annot = FPDFPage_GetAnnot(page, i);
                int type = FPDFAnnot_GetFormFieldType(form, annot);
                if (type > 0 && type != FPDF_FORMFIELD_SIGNATURE)
                    FPDFAnnot_SetFlags(annot, FPDFAnnot_GetFlags(annot) | FPDF_ANNOT_FLAG_HIDDEN);
                FPDFPage_CloseAnnot(annot);
            }
            FPDF_FFLDraw(form, bitmap, page, start_x, start_y, size_x, size_y, rotate, flags);
        }

        [DllImport("pdfium", EntryPoint = "FPDF_RenderPageBitmap")]
        private static extern void FPDF_RenderPageBitmap_(IntPtr bitmap, IntPtr page, int start_x, int start_y, int size_x, int size_y, int rotate, int flags);

        private const int FPDF_FORMFIELD_SIGNATURE = 7;
        private const int FPDF_ANNOT_FLAG_HIDDEN = 2;

        [DllImport("pdfium")]
        private static extern IntPtr FPDFDOC_InitFormFillEnvironment(IntPtr document, IntPtr formInfo);

        [DllImport("pdfium")]
        private static extern void FPDFDOC_ExitFormFillEnvironment(IntPtr form);

        [DllImport("pdfium")]
        private static extern void FPDF_FFLDraw(IntPtr form, IntPtr bitmap, IntPtr page, int start_x, int start_y, int size_x, int size_y, int rotate, int flags);

        [DllImport("pdfium")]
        private static extern int FPDFPage_GetAnnotCount(IntPtr page);

        [DllImport("pdfium")]
        private static extern IntPtr FPDFPage_GetAnnot(IntPtr page, int index);

        [DllImport("pdfium")]
        private static extern void FPDFPage_CloseAnnot(IntPtr annot);

        [DllImport("pdfium")]
        private static extern int FPDFAnnot_GetFormFieldType(IntPtr form, IntPtr annot);

        [DllImport("pdfium")]
        private static extern int FPDFAnnot_GetFlags(IntPtr annot);

        [DllImport("pdfium")]
        private static extern int FPDFAnnot_SetFlags(IntPtr annot, int flags);

        [DllImport("pdfium")]
        public static extern IntPtr FPDFBitmap_GetBuffer(IntPtr bitmap);

        [DllImport("pdfium")]
        private static extern int FPDFBitmap_GetStride(IntPtr bitmap);

        [DllImport("pdfium")]
        public static extern void FPDFBitmap_Destroy(IntPtr bitmap);

        // user32/gdi32 on Windows; here a Graphics of the window (the screen for IntPtr.Zero)
        // stands for the device context and gives its DPI.
        public static IntPtr GetDC(IntPtr hWnd)
        {
            return GCHandle.ToIntPtr(GCHandle.Alloc(Graphics.FromHwnd(hWnd)));
        }

        public static int GetDeviceCaps(IntPtr hdc, int nIndex)
        {
            Graphics graphics = (Graphics)GCHandle.FromIntPtr(hdc).Target;
            return (int)(nIndex == (int)DeviceCap.LOGPIXELSX ? graphics.DpiX : graphics.DpiY);
        }

        public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
        {
            GCHandle handle = GCHandle.FromIntPtr(hDC);
            ((Graphics)handle.Target).Dispose();
            handle.Free();
            return 1;
        }

        private static readonly Dictionary<IntPtr, GCHandle> _pinned = new Dictionary<IntPtr, GCHandle>();
        private static readonly Dictionary<IntPtr, IntPtr> _pages = new Dictionary<IntPtr, IntPtr>(), _forms = new Dictionary<IntPtr, IntPtr>();
        // An FPDF_FORMFILLINFO without callbacks (zeros, more than its size; FPDF_InitLibrary sets
        // its version, 1). PDFium reads it for as long as a form is open.
        private static readonly IntPtr _formInfo = GCHandle.Alloc(new long[32], GCHandleType.Pinned).AddrOfPinnedObject();
    }
}
