using System;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Drawing.Imaging;
using PDFSnSLib;

namespace PDFSnS
{
	/// <summary>
	/// Provides methods to capture and access PDF documents via managed code.
	/// This class is a wrapper class to convert PDF documents into .NET images.
	/// </summary>
	public class PDFRenderer : IDisposable
	{
		/// <summary>
		/// Specifies what to render for optional content, such as
		/// form fields and annotations in a PDF document.
		/// </summary>
		[Flags]
		public enum RendereringFlags
		{
			/// <summary>
			/// Set if annotations are to be rendered.
			/// </summary>
			Annotations = 0x01,
			/// <summary>
			/// Set if using text rendering optimized for LCD display.
			/// </summary>
			LCDOptimizer = 0x02,
			/// <summary>
			/// Set if you don't want to use GDI+ which is faster but may not render properly on some system configurations.
			/// </summary>
			NoGDIPlUS = 0x04,
			/// <summary>
			/// Display debugging info.
			/// </summary>
			DebugInfo = 0x08
		}

		// initializes PDFRenderer
		static PDFRenderer()
		{
			FPDFView.FPDF_UnlockDLL("YOUR_LICENSE_SN", "YOUR_LICENSE_KEY");
			FPDFView.FPDF_InitLibrary(IntPtr.Zero);
		}

		/// <summary>
		/// Method to Initialize the library
		/// </summary>
		public static void Initialize()
		{
			FPDFView.FPDF_InitLibrary(IntPtr.Zero);
		}
	
		/// <summary>
		/// Method to deinitialize the library
		/// </summary>
		public static void Uninitialize()
		{
			FPDFView.FPDF_DestroyLibrary();

		}

		/// <summary>
		/// Creates an instant of PDFRenderer
		/// </summary>
		/// <param name="filename">Fully Qualified file path</param>
		/// <param name="password">Password to access PDF document</param>
		public PDFRenderer(string filename, string password)
		{
			_file_name = filename;
			_password = password;

			pdf_doc = FPDFView.FPDF_LoadDocument(_file_name, _password);
			if (pdf_doc == IntPtr.Zero)
			{
				byte[] buffer = System.IO.File.ReadAllBytes(filename);
				pdf_doc = FPDFView.FPDF_LoadMemDocument(buffer, buffer.Length, password);
			}

			if (pdf_doc == IntPtr.Zero)
			{
				ulong error = FPDFView.FPDF_GetLastError();


				switch ((ushort)error)
				{
					case FPDFView.FPDF_ERR_FORMAT:
						throw new InvalidPdfException(GetErrorMessage(error));

					case FPDFView.FPDF_ERR_PASSWORD:
						throw new InvalidPasswordException(GetErrorMessage(error));

					case FPDFView.FPDF_ERR_SECURITY:
						throw new UnsupportedSecuritySchemeException(GetErrorMessage(error));

					default:
						throw new PDFRenderingException(GetErrorMessage(error));
				}
			}
		}

		/// <summary>
		/// Creates an instant of PDFRenderer
		/// </summary>
		/// <param name="buffer">PDF in byte form</param>
		/// <param name="password">Password to access PDF document</param>
		public PDFRenderer(byte[] buffer, string password)
		{
			_buffer = buffer;
			_password = password;

			pdf_doc = FPDFView.FPDF_LoadMemDocument(_buffer, _buffer.Length, password);

			if (pdf_doc == IntPtr.Zero)
			{
				throw new PDFRenderingException(GetErrorMessage(FPDFView.FPDF_GetLastError()));
			}
		}

		/// <summary>
		/// Total number of pages in the PDF document.
		/// </summary>
		public int PageCount
		{
			get
			{
				if (IsDocumentClosed()) return 0;

				return (int)FPDFView.FPDF_GetPageCount(pdf_doc);
			}
		}

		/// <summary>
		/// Document Permissions
		/// </summary>
		public ulong DocPermissions
		{
			get
			{
				return FPDFView.FPDF_GetDocPermissions(pdf_doc);
			}
		}
		
		/// <summary>
		/// Gets the PDF Bookmarks as an ArrayList.
		/// </summary>
		public ArrayList Bookmarks
		{
			get
			{
				return GetBookmarks();
			}
		}

		/// <summary>
		/// Fully Qulified file path
		/// </summary>
		public string FileName
		{
			get
			{
				return _file_name;
			}
			set
			{
				_file_name = value;
			}
		}

		/// <summary>
		/// Password to access PDF document.
		/// </summary>
		public string Password
		{
			get
			{
				return _password;
			}
			set
			{
				_password = value;
			}
		}

		/// <summary>
		/// Gets or sets flags to render PDF page with
		/// annotations, LCD Optimization or using GDIPlUS rendering
		/// </summary>
		public RendereringFlags RendereringFlag
		{
			get
			{
				return _rendereringFlags;
			}
			set
			{
				_rendereringFlags = value;
			}
		}

		/// <summary>
		/// Returns true if document has been closed.
		/// </summary>
		/// <returns></returns>
		public bool IsDocumentClosed()
		{
			return (pdf_doc == IntPtr.Zero);
		}

		#region Get Bookmarks

		/// <summary>
		/// Extract Bookmarks from the Document
		/// </summary>
		/// <param name="bookmark"></param>
		/// <param name="sb"></param>
		/// <returns></returns>
		private Hashtable ProcessBookmark(IntPtr bookmark, StringBuilder sb)
		{
			FPDFDoc.FPDFBookmark_GetTitle(bookmark, sb, 512);

			Hashtable data = new Hashtable();
			data.Add("Title", sb.ToString());

			// Get the bookmark color
			Color color = ColorTranslator.FromWin32((int)FPDFDoc.FPDFBookmark_GetColorRef(bookmark));
			data.Add("Color", color);

			uint fontStyle = FPDFDoc.FPDFBookmark_GetFontStyle(bookmark);

			switch (fontStyle)
			{
				case 1:
					data.Add("Style", "italic");
					break;

				case 2:
					data.Add("Style", "bold");
					break;

				case 3:
					data.Add("Style", "italic bold");
					break;

				case 0:
					data.Add("Style", "");
					break;
			}

			IntPtr action = FPDFDoc.FPDFBookmark_GetAction(bookmark);

			if (action != IntPtr.Zero)
			{
				uint actionType = FPDFDoc.FPDFAction_GetType(action);

				switch (actionType)
				{
					case FPDFDoc.PDFACTION_GOTO:
						{
							data.Add("Action", "GoTo");
							IntPtr destination = FPDFDoc.FPDFAction_GetDest(pdf_doc, action);
							uint pageNo = FPDFDoc.FPDFDest_GetPageIndex(pdf_doc, destination);
							data.Add("Page", pageNo);
						}

						break;

					case FPDFDoc.PDFACTION_REMOTEGOTO:
						{
							data.Add("Action", "GoToR");

							StringBuilder name = new StringBuilder(512);
							FPDFDoc.FPDFAction_GetFilePath(action, name, 512);
							data.Add("File", name.ToString());

							IntPtr rdoc = FPDFView.FPDF_LoadDocument(name.ToString(), null);
							if (rdoc == IntPtr.Zero)
							{
								// An absent or unreadable file leaves rdoc empty: PDFium then gives no page (-1).
								try
								{
									byte[] buffer = System.IO.File.ReadAllBytes(name.ToString());
									rdoc = FPDFView.FPDF_LoadMemDocument(buffer, buffer.Length, null);
								}
								catch (System.IO.IOException) { }
								catch (UnauthorizedAccessException) { }
							}

							IntPtr destination = FPDFDoc.FPDFAction_GetDest(rdoc, action);
							uint pageNo = FPDFDoc.FPDFDest_GetPageIndex(rdoc, destination);
							data.Add("Page", pageNo);

							FPDFView.FPDF_CloseDocument(rdoc);
						}
				
						break;

					case FPDFDoc.PDFACTION_URI:
						{
							data.Add("Action", "URI");

							StringBuilder uri = new StringBuilder(512);
							FPDFDoc.FPDFAction_GetURIPath(pdf_doc, action, uri, 512);
							data.Add("URI", uri.ToString());
						}
						break;

					case FPDFDoc.PDFACTION_LAUNCH:
						{
							data.Add("Action", "Launch");

							StringBuilder name = new StringBuilder(512);
							FPDFDoc.FPDFAction_GetFilePath(action, name, 512);
							data.Add("File", name.ToString());
						}
						break;
				}
			}
			else
			{
				IntPtr destination = FPDFDoc.FPDFBookmark_GetDest(pdf_doc, bookmark);
				uint pageNo = FPDFDoc.FPDFDest_GetPageIndex(pdf_doc, destination);
				data.Add("Page" , pageNo);
			}

			bookmark = FPDFDoc.FPDFBookmark_GetFirstChild(pdf_doc, bookmark);
			if (bookmark == IntPtr.Zero)
				return data;

			ArrayList kids = new ArrayList();
			while (bookmark != IntPtr.Zero)
			{
				kids.Add(ProcessBookmark(bookmark, sb));
				bookmark = FPDFDoc.FPDFBookmark_GetNextSibling(pdf_doc, bookmark);
			}

			data.Add("Kids", kids);

			return data;
		}

		private ArrayList GetBookmarks()
		{
			IntPtr bookmark = FPDFDoc.FPDFBookmark_GetFirstChild(pdf_doc, IntPtr.Zero);
			if (bookmark == IntPtr.Zero)
				return null;

			ArrayList lst = new ArrayList();
			StringBuilder sb = new StringBuilder(512);
			
			do
			{
				lst.Add(ProcessBookmark(bookmark, sb));
				bookmark = FPDFDoc.FPDFBookmark_GetNextSibling(pdf_doc, bookmark);
			} while (bookmark != IntPtr.Zero);

			return lst;
		}

		#endregion

		#region Page Related Methods

		/// <summary>
		/// Gets page dimension.
		/// </summary>
		/// <param name="pageNo"></param>
		/// <returns></returns>
		public SizeF GetPageSize(int pageNo)
		{
			double width;
			double height;
			int result = FPDFView.FPDF_GetPageSizeByIndex(pdf_doc, pageNo, out width, out height);
			if (result == 0)
				return SizeF.Empty;

			return new SizeF((float)width, (float)height);
		}

		/// <summary>
		/// Gets page thumbnail
		/// </summary>
		/// <param name="pageNo"></param>
		/// <returns></returns>
		public Image GetPageThumbnail(int pageNo)
		{
			IntPtr pdf_page = FPDFView.FPDF_LoadPage(pdf_doc, pageNo);
			if (pdf_page == IntPtr.Zero)
				return null;

			IntPtr bmp = FPDFView.FPDF_GetPageThumbnail(pdf_page);
			if (bmp == IntPtr.Zero)
			{
				FPDFView.FPDF_ClosePage(pdf_page);
				return null;
			}

			Image img = Image.FromHbitmap(bmp);

			FPDFView.FPDF_ClosePage(pdf_page);
			return img;
		}

		#region Rendering

		#region Render to Graphics

		/// <summary>
		/// Renders the full page to the given Graphics object
		/// starting at position (0,0).
		/// </summary>
		/// <param name="ControlGraphics"></param>
		/// <param name="pageNo"></param>
		public void RenderPage(Graphics ControlGraphics, int pageNo)
		{
			IntPtr pdfPage = _Load_Page(pageNo);
			try
			{
				int width = (int)FPDFView.FPDF_GetPageWidth(pdfPage);
				int height = (int)FPDFView.FPDF_GetPageHeight(pdfPage);
				_Render_Page(ControlGraphics, pdfPage, 0, 0, width, height);
			}
			catch (PDFRenderingException ex)
			{
				throw ex;
			}
			finally
			{
				FPDFView.FPDF_ClosePage(pdfPage);
			}
		}

		/// <summary>
		/// Renders the full page to the given Graphics object
		/// starting at the specified position.
		/// </summary>
		/// <param name="ControlGraphics"></param>
		/// <param name="pageNo"></param>
		/// <param name="location"></param>
		public void RenderPage(Graphics ControlGraphics, int pageNo, Point location)
		{
			IntPtr pdfPage = _Load_Page(pageNo);
			try
			{
				int width = (int)FPDFView.FPDF_GetPageWidth(pdfPage);
				int height = (int)FPDFView.FPDF_GetPageHeight(pdfPage);
				_Render_Page(ControlGraphics, pdfPage, location.X, location.Y, width, height);
			}
			catch (PDFRenderingException ex)
			{
				throw ex;
			}
			finally
			{
				FPDFView.FPDF_ClosePage(pdfPage);
			}
		}

		/// <summary>
		/// Renders the page to the given Graphics object
		/// starting at position (0,0) and using the specified Size to fit.
		/// </summary>
		/// <param name="ControlGraphics"></param>
		/// <param name="pageNo"></param>
		/// <param name="size"></param>
		public void RenderPage(Graphics ControlGraphics, int pageNo, Size size)
		{
			IntPtr pdfPage = _Load_Page(pageNo);	
			try
			{
				_Render_Page(ControlGraphics, pdfPage, 0, 0, size.Width, size.Height);
			}
			catch (PDFRenderingException ex)
			{
				throw ex;
			}
			finally
			{
				FPDFView.FPDF_ClosePage(pdfPage);
			}
		}

		/// <summary>
		/// Renders the page to the given Graphics object
		/// starting at the specified position and using the specified Size to fit.
		/// </summary>
		/// <param name="ControlGraphics"></param>
		/// <param name="pageNo"></param>
		/// <param name="location"></param>
		/// <param name="size"></param>
		public void RenderPage(Graphics ControlGraphics, int pageNo, Point location, Size size)
		{
			IntPtr pdfPage = _Load_Page(pageNo);	
			try
			{
				_Render_Page(ControlGraphics, pdfPage, location.X, location.Y, size.Width, size.Height);
			}
			catch (PDFRenderingException ex)
			{
				throw ex;
			}
			finally
			{
				FPDFView.FPDF_ClosePage(pdfPage);
			}
		}

		/// <summary>
		/// Renders the page to the given Graphics object
		/// starting at the specified position and using the specified size to fit.
		/// </summary>
		/// <param name="ControlGraphics"></param>
		/// <param name="pageNo"></param>
		/// <param name="bounds"></param>
		public void RenderPage(Graphics ControlGraphics, int pageNo, Rectangle bounds)
		{
			IntPtr pdfPage = _Load_Page(pageNo);
			try
			{
				_Render_Page(ControlGraphics, pdfPage, bounds.Left, bounds.Top, bounds.Width, bounds.Height);
			}
			catch (PDFRenderingException ex)
			{
				throw ex;
			}
			finally
			{
				FPDFView.FPDF_ClosePage(pdfPage);
			}
		}

		#endregion

		#region Render to Bitmap

		/// <summary>
		/// Renders the full page to a Bitmap.
		/// </summary>
		/// <param name="pageNo"></param>
		/// <returns></returns>
		public Image RenderPage(int pageNo)
		{
			IntPtr pdfPage = _Load_Page(pageNo);
			Image img = null;

			try
			{
				int width = (int)FPDFView.FPDF_GetPageWidth(pdfPage);
				int height = (int)FPDFView.FPDF_GetPageHeight(pdfPage);

				img = _Render_Page_Bitmap(pdfPage, width, height);
			}
			catch (PDFRenderingException ex)
			{
				throw ex;
			}
			finally
			{
				FPDFView.FPDF_ClosePage(pdfPage);
			}
			return img;

		}

		/// <summary>
		/// Renders a Bitmap of the specified size.
		/// </summary>
		/// <param name="pageNo"></param>
		/// <param name="size"></param>
		/// <returns></returns>
		public Image RenderPage(int pageNo, Size size)
		{
			IntPtr pdfPage = _Load_Page(pageNo);
			Image img = null;

			try
			{
				img =  _Render_Page_Bitmap(pdfPage, size.Width, size.Height);
			}
			catch (PDFRenderingException ex)
			{
				throw ex;
			}
			finally
			{
				FPDFView.FPDF_ClosePage(pdfPage);
			}
			return img;
		}

		#endregion

		#endregion

		#endregion

		#region Text Extract
		/// <summary>
		/// Returns text for the given page
		/// </summary>
		/// <param name="pageNo"></param>
		/// <returns></returns>
		public string GetText(int pageNo)
		{
			IntPtr pdfPage = _Load_Page(pageNo);

			try
			{
				byte[] buf = new byte[(FPDFText.FPDFText_CountChars(pdfPage) + 1) * 2];

				FPDFText.FPDFText_GetText(pdfPage, 0, buf.Length / 2 - 1, buf);

				return System.Text.Encoding.Unicode.GetString(buf).TrimEnd('\0');         
			}
			catch (PDFRenderingException ex)
			{
				throw ex;
			}
			finally
			{
				FPDFView.FPDF_ClosePage(pdfPage);
			}
		}

		#endregion

		/// <summary>
		/// Loads a page for a given page no.
		/// </summary>
		/// <param name="pageNo">Page No to be loaded</param>
		/// <returns>The page</returns>
		private IntPtr _Load_Page(int pageNo)
		{
			IntPtr pdfPage = FPDFView.FPDF_LoadPage(pdf_doc, pageNo);
			
			if (pdfPage == IntPtr.Zero)
			{
				if (pdf_doc != IntPtr.Zero &&
					_buffer != null && _buffer.Length > 0)
				{
					FPDFView.FPDF_CloseDocument(pdf_doc);
					pdf_doc = IntPtr.Zero;
					pdf_doc = FPDFView.FPDF_LoadMemDocument(_buffer, _buffer.Length, _password);

					pdfPage = FPDFView.FPDF_LoadPage(pdf_doc, pageNo);
				}
				else if (_file_name != null && _file_name.Length > 0)
				{
					FPDFView.FPDF_CloseDocument(pdf_doc);
					pdf_doc = IntPtr.Zero;
					pdf_doc = FPDFView.FPDF_LoadDocument(_file_name, _password);
					if (pdf_doc == IntPtr.Zero)
					{
						byte[] buffer = System.IO.File.ReadAllBytes(_file_name);
						pdf_doc = FPDFView.FPDF_LoadMemDocument(buffer, buffer.Length, null);
					}

					pdfPage = FPDFView.FPDF_LoadPage(pdf_doc, pageNo);
				}
				
				// The document is reloaded once; a page that still can't be loaded is an error.
				if (pdfPage == IntPtr.Zero)
					throw new PDFRenderingException(GetErrorMessage(FPDFView.FPDF_GetLastError()));
			}

			return pdfPage;
		}

		/// <summary>
		/// Renders a page.
		/// </summary>
		/// <param name="ControlGraphics">Target DC</param>
		/// <param name="pdf_page">Internal PDF Page</param>
		/// <param name="startX">Point X for where to start printing</param>
		/// <param name="startY">Point Y for where to start printing</param>
		/// <param name="width">Page Width</param>
		/// <param name="height">Page Height</param>
		private void _Render_Page(Graphics ControlGraphics,
			IntPtr pdf_page, 
			int startX,
			int startY,
			int width,
			int height)
		{
			try
			{
				// Fill background with white
				SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(255, 255, 255, 255));
				ControlGraphics.FillRectangle(brush, startX, startY, width, height);

				IntPtr context = ControlGraphics.GetHdc();

				FPDFView.FPDF_RenderPage(context,
							pdf_page, 
							startX, 
							startY,
							width,
							height,
							0,
							(int)_rendereringFlags);

				ControlGraphics.ReleaseHdc(context);
			}
			catch (Exception e)
			{
				throw new PDFRenderingException("Unable to render", e);
			}
		}

		/// <summary>
		/// Renders a page.
		/// </summary>
		/// <param name="pdf_page">Internal PDF Page</param>
		/// <returns>Image</returns>
		private Image _Render_Page_Bitmap(IntPtr pdf_page, int width, int height)
		{
			IntPtr bitmap = new IntPtr(0);
			Bitmap retBitmap = null;
			try
			{
				// Create a native bitmap to render.
				bitmap = FPDFView.FPDFBitmap_Create(width, height, 1);
				// Fill the background with white.
				FPDFView.FPDFBitmap_FillRect(bitmap, 0, 0, width, height, 255, 255, 255, 255);
				FPDFView.FPDF_RenderPageBitmap(bitmap, pdf_page, 0, 0, width, height, 0, 1);
				// Get the first scan-line address. The next scan-lines are in sequence.
				IntPtr buffer = FPDFView.FPDFBitmap_GetBuffer(bitmap);

				using (Bitmap bmp = new Bitmap(width, height, (width * 32 + 31) / 32 * 4, PixelFormat.Format32bppPArgb, buffer))
					retBitmap = new Bitmap(bmp);
			}
			catch (Exception ex)
			{
				throw new PDFRenderingException(ex.Message, ex);
			}
			finally
			{
				// Delete the bitmap.
				FPDFView.FPDFBitmap_Destroy(bitmap);
			}

			return retBitmap;
		}

		private string GetErrorMessage(ulong ul)
		{
			ushort error = (ushort)ul;

			switch (error)
			{
				case FPDFView.FPDF_ERR_FILE:
					return "file not found or could not be opened";

				case FPDFView.FPDF_ERR_FORMAT:
					return "file not in PDF format or corrupted";

				case FPDFView.FPDF_ERR_PASSWORD:
					return "password required or incorrect password";

				case FPDFView.FPDF_ERR_SECURITY:
					return "unsupported security scheme";

				case FPDFView.FPDF_ERR_PAGE:
					return "page not found or content error";

				default:
					return "unknown error, Error code: " + ul;
			}
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~PDFRenderer()
		{
			Dispose(false);
		}

		/// <summary>
		/// Disposes internal handles.
		/// </summary>
		/// <param name="disposing">If Yes then close document and release data</param>
		protected void Dispose(bool disposing)
		{
			if (pdf_doc != IntPtr.Zero)
			{
				FPDFView.FPDF_CloseDocument(pdf_doc);
				pdf_doc = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Destroys the document and disposes all associated memory.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Converts the page size to Screen DPI
		/// </summary>
		/// <param name="page_width"></param>
		/// <param name="page_height"></param>
		/// <returns></returns>
		public static SizeF GetSize_ScreenDPI(double page_width, double page_height)
		{
			IntPtr dc = FPDFView.GetDC(IntPtr.Zero);
			try
			{
				int Xdpi = FPDFView.GetDeviceCaps(dc, (int)FPDFView.DeviceCap.LOGPIXELSX);
				int Ydpi = FPDFView.GetDeviceCaps(dc, (int)FPDFView.DeviceCap.LOGPIXELSY);

				return new SizeF((int)page_width / 72f * Xdpi, (float)page_height / 72f * Ydpi);
			}
			finally
			{
				FPDFView.ReleaseDC(IntPtr.Zero, dc);
			}
		}

		private IntPtr pdf_doc;

		private string _file_name;
		private string _password;

		private RendereringFlags _rendereringFlags;

		private byte[] _buffer;
	}
}
