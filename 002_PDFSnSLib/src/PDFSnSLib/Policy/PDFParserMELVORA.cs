using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml.xmp;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;

namespace PDFSnSLib.Policy
{
	///<summary>
	/// Class for parsing PDF document and get PDF and Signature properties.
	/// Its higly affect from PDF parsing API used.
	/// 
	/// MELVORA PDF document parser. This class parse the PDD document and get information from the document
	/// </summary>
	public class PDFParserMELVORA
	{
		// PDF reader object
		private PdfReader m_objPdfReader;
		// AcroFields from PDF reader
		private AcroFields m_objAcroFields;
		// Collection of embedded font used in document
		private Hashtable m_htEmbeddedFonts;
		// Ordered list signature fields which does not have signed signatures
		private EmptySignatureFieldVO[] m_objEmptySignatureFields;
		// Ordered list signature fields which have signed signatures
		private FilledSignatureFieldVO[] m_objFilledSignatureFields;
		//List of file attachments
		private List<FileAttachment> m_listAttachments;
		//updated document
		private byte[] m_byteArrUpdatedDoc;
		//Original document
		private byte[] m_byteArrInputDoc;
		//Document security store
		private PdfDocumentSecurityStore m_objDocSecurityStore;
		//Document time stamp signature list
		private List<SignatureInfo> m_listDocTimeStampsSigInfo;

		/// <summary>
		/// Convert input IO stream into byte array
		/// </summary>
		/// <param name="a_OS">PDF IO stream</param>
		/// <returns>PDF document in byte[]</returns>
		private byte[] ReadStream(System.IO.Stream a_OS)
		{
			int iICount = 0;
			// Rewind first so the whole stream is copied no matter where its position was left.
			a_OS.Seek(0, SeekOrigin.Begin);
			byte[] byteArr = new byte[a_OS.Length];
			if (a_OS.Length >= 20)
			{
				// The first 20 bytes come from one Read call and the rest one byte at a time,
				// continuing from however many bytes Read actually returned.
				iICount = a_OS.Read(byteArr, 0, 20);
				while (iICount < a_OS.Length)
				{
					byteArr[iICount++] = Convert.ToByte(a_OS.ReadByte());
				}
			} else
			{
				// Streams shorter than 20 bytes are read in a single call. The Int16 conversion
				// cannot overflow because the length here is below 20.
				iICount = a_OS.Read(byteArr, 0, (int) Convert.ToInt16(a_OS.Length));
			}
			return byteArr;
		}

		/// <summary>
		/// Convert PDF rectangle into Screen Rectangle
		/// </summary>
		/// <param name="a_objRect">PDF Rectangle object</param>
		/// <param name="a_objPageSize">PDF Page size</param>
		/// <returns>Screen rectangle</returns>
		private System.Drawing.Rectangle PDFRectToScreenRect(iTextSharp.text.Rectangle a_objRect, iTextSharp.text.Rectangle a_objPageSize)
		{
			int iX = (int) a_objRect.Left;
			// PDF y grows upwards from the bottom, while screen y grows downwards from the top.
			// For example, with a page height of 842 and a field top of 800, the screen y is 42.
			int iY = (int) (a_objPageSize.Height - a_objRect.Top);
			// Fractions are truncated by the int casts, so a width of 99.9 becomes 99.
			int iW = (int) a_objRect.Width;
			int iH = (int) a_objRect.Height;
			System.Drawing.Rectangle objScreenRect = new System.Drawing.Rectangle(iX, iY, iW, iH);

			return objScreenRect;

		}

		/// <summary>
		/// Convert Screen Rectangle into PDF Rectangle object
		/// </summary>
		/// <param name="a_objScreenRect">PDF doc present in the device screen</param>
		/// <param name="a_objPageSize">Size of PDF page</param>
		/// <returns>PDF Rectangle</returns>
		private iTextSharp.text.Rectangle ScreenRectToPDFRect(System.Drawing.Rectangle a_objScreenRect, iTextSharp.text.Rectangle a_objPageSize)
		{
			float fL = a_objScreenRect.X;
			float fT = a_objScreenRect.Y;
			float fR = a_objScreenRect.X + a_objScreenRect.Width;
			float fB = a_objScreenRect.Y + a_objScreenRect.Height;

			// This is the inverse of PDFRectToScreenRect, with the page origin added back in. For
			// example, screen (X=100, Y=42, W=200, H=50) on a page with Left 0 and Top 842 gives
			// the PDF rectangle (100, 750, 300, 800).
			iTextSharp.text.Rectangle objPDFRect = new iTextSharp.text.Rectangle(fL + a_objPageSize.Left, a_objPageSize.Top - fB, fR + a_objPageSize.Left, a_objPageSize.Top - fT);
			return objPDFRect;
		}

		/// <summary>
		/// Constructor to initialize PDFParserMELVORA
		/// </summary>
		/// <param name="a_byteArrDoc">PDF document in bytes</param>
		public PDFParserMELVORA(Byte[] a_byteArrDoc)
		{
			//Save original document
			m_byteArrInputDoc = a_byteArrDoc;

			// Initialize PDF reader
			m_objPdfReader = new PdfReader(a_byteArrDoc);

			// Initialize PDF AcroField
			m_objAcroFields = m_objPdfReader.AcroFields;

		}
		
		
		///<summary>
		/// Constructor to initialize PDFParserMELVORA for password-protected PDFs
		///</summary>
		///<param name="a_byteArrDoc">PDF document in bytes</param>
		///<param name="password">User password</param>
		public PDFParserMELVORA(Byte[] a_byteArrDoc, string password) {
			m_byteArrInputDoc = a_byteArrDoc;
			// The password is turned into bytes as ASCII, so any non-ASCII character becomes '?'
			// and will not match a password that contains it.
			m_objPdfReader = new PdfReader(a_byteArrDoc, Encoding.ASCII.GetBytes(password));
			m_objAcroFields = m_objPdfReader.AcroFields;
		}

		/// <summary>
		/// Constructor to initialize PDFParserMELVORA
		/// </summary>
		/// <param name="a_is">PDF document in IO stream</param>
		public PDFParserMELVORA(System.IO.Stream a_is)
		{
			//Set input stream as byte array too. Useful when document is saving
			m_byteArrInputDoc = ReadStream(a_is);

			// Initialize PDF reader
			m_objPdfReader = new PdfReader(m_byteArrInputDoc);
            // Initialize PDF AcroField
            m_objAcroFields = m_objPdfReader.AcroFields;
		}

		/// <summary>
		/// Get PDF reader object
		/// </summary>
		/// <returns>PDF reader instance</returns>
		public PdfReader GetReader()
		{
			return m_objPdfReader;
		}

		/// <summary>
		/// Get PDF Certification permission level
		/// </summary>
		/// <returns>Certify level</returns>
		public int GetCertifyPermission()
		{
			return this.m_objPdfReader.GetCertificationLevel();

		}

		/// <summary>
		///function to find the number of pages in a Doc.
		/// </summary>
		/// <returns>int value</returns>
		public int GetNumberOfPages() {
			return m_objPdfReader.NumberOfPages;
		}

		/// <summary>
		///function to find the total number of revisions in a Doc.
		/// </summary>
		/// <returns>int value</returns>
		public int GetTotalRevisions()
		{
			return m_objPdfReader.AcroFields.TotalRevisions;
		}
		

		/// <summary>
		/// Get Page rotation of the page
		/// </summary>
		/// <param name="a_iPageNum">Page number</param>
        /// <returns>int value</returns>
		public int GetPageRotation(int a_iPageNum) {
			return m_objPdfReader.GetPageRotation(a_iPageNum);
		}

		/// <summary>
		/// Return the page size of the given page dictionary
		/// </summary>
		/// <param name="a_objPDFDic">PDF Dictionary containing Page object</param>
		/// <returns>Size of page</returns>
		public iTextSharp.text.Rectangle GetPageSize(PdfDictionary a_objPDFDic)
		{
			iTextSharp.text.Rectangle objRectSize = m_objPdfReader.GetPageSize(a_objPDFDic);
			return objRectSize;
		}

		/// <summary>
		/// Return the page size with rotation of the pdf document in Screen rendering co-ordinates
		/// </summary>
		/// <param name="a_iPageNum">Page number</param>
		/// <returns>Screen co-ordinate size of page</returns>
		public iTextSharp.text.Rectangle GetPageSize(int a_iPageNum)
		{
			iTextSharp.text.Rectangle objRect = m_objPdfReader.GetPageSize(a_iPageNum);
			int iRotate = m_objPdfReader.GetPageRotation(a_iPageNum);
			// Each Rotate swaps width and height, so 90 and 270 swap once in effect and 180 ends
			// up unchanged. A rotation of 0 or a negative value skips the loop. A value that is
			// not a multiple of 90, such as 45, still rotates once.
			while (iRotate > 0)
			{
				objRect = objRect.Rotate();
				iRotate -= 90;
			}
			// Normalize makes left less than right and bottom less than top after rotation.
			objRect.Normalize();
			return objRect;
		}

		/// <summary>
		/// Return the page size with rotation of the pdf document in PDF co-ordinates
		/// </summary>
		/// <param name="a_iPageNum">Page number</param>
		/// <returns>PDF co-ordinate size of page. Note that PDF co-ordinate grows upwards.</returns>
		public iTextSharp.text.Rectangle GetPageSizeWithRotation(int a_iPageNum) {
			return m_objPdfReader.GetPageSizeWithRotation(a_iPageNum);
		}

		/// <summary>
		/// Checks whether PDF document is encrypted or not.
		/// </summary>
		/// <returns><c>true</c>, if PDF document is encrypted, <c>false</c> otherwise.</returns>
		public bool IsPDFDocumentEncrypted() {
			return m_objPdfReader.IsEncrypted();
		}

		/// <summary>
		/// Determines whether PDF page is landscape or not
		/// </summary>
		/// <param name="a_iPageNo">Page no</param>
		/// <returns><c>true</c> if this instance is page landscape the specified pageNo; otherwise, <c>false</c>.</returns>
		public bool IsPageLandscape(int a_iPageNo) {
			//Get rotation degree
			int iRotationDeg = m_objPdfReader.GetPageRotation(a_iPageNo);
			// Only the /Rotate value is consulted. A page whose box is wider than it is tall, with
			// rotation 0, returns false.
			if (iRotationDeg == 90 || iRotationDeg == 270) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Determines whether page no exist or not
		/// </summary>
		/// <returns><c>true</c> if this instance is page exist the specified page number; otherwise, <c>false</c>.</returns>
		/// <param name="a_iPageNumber">Page number which you need to check</param>
		public bool IsPageExist(int a_iPageNumber) {
			//Response
			bool bIsPageExist = true;

			//Total page count
			int iTotalPage = this.GetNumberOfPages();
			// Only the upper bound is tested, so 0 or a negative page number returns true.
			if (a_iPageNumber > iTotalPage) {
				bIsPageExist = false;
			}
			return bIsPageExist;
		}

		///<summary>
		/// Return a set of Signature dictionary objects with each objects contains related properties
		/// ordered by signing order in document revision history based on validity date of Signatures.
		/// For every AcroField, it returns a EmptySignatureFieldVO object. This object contains page number,
		/// Field name and X, Y, Width, Height co-ordinates to draw the form field in the screen.
		///</summary>
		///<returns>Unsigned signature field names list</returns>
		///<nolink />
		public EmptySignatureFieldVO[] GetEmptySignatureFields() {

			// The result is cached. The first call builds the array and later calls return the
			// same instance, even if the reader's fields change.
			if (m_objEmptySignatureFields == null) {
				//Acro field object contains information about signed and unsigned signatures
				AcroFields objAcroFields = m_objPdfReader.AcroFields;

				//Get unsigned signature names. If document is not a Signed PDF, name list will be empty
				ArrayList arrListBlankSignatureNames = objAcroFields.GetBlankSignatureNames();
				// A document with no blank signature fields yields an empty array, not null.
				m_objEmptySignatureFields = new EmptySignatureFieldVO[arrListBlankSignatureNames.Count];

				for (int i = 0; i < arrListBlankSignatureNames.Count; i++) {
					m_objEmptySignatureFields[i] = new EmptySignatureFieldVO();
					//Add field name
					m_objEmptySignatureFields[i].SetName(arrListBlankSignatureNames[i].ToString());
					//Below API return is a array of 5 objects.
					//First object is page no
					//Second object is top left x
					//Third object is top left y
					//Fourth object is right bottom x
					//Fifth object is right bottom y
					float[] fArrPosArray = objAcroFields.GetFieldPositions(arrListBlankSignatureNames[i].ToString());
					// Only the first five values are used, so a field with several widgets is
					// reported at the position of its first widget only.
					iTextSharp.text.Rectangle objFieldRect = new iTextSharp.text.Rectangle(fArrPosArray[1], fArrPosArray[2], fArrPosArray[3], fArrPosArray[4]);
					// The crop box is preferred because it is the visible area. The page size is
					// used when no crop box is defined.
					iTextSharp.text.Rectangle objPageSize = m_objPdfReader.GetBoxSize((int) fArrPosArray[0], "crop");
					if (objPageSize == null) {
						objPageSize = m_objPdfReader.GetPageSize((int) fArrPosArray[0]);
					}
					// The page box is rotated the same way as in GetPageSize(int), so screen
					// coordinates match the rotated view of the page.
					int iRotate = m_objPdfReader.GetPageRotation((int) fArrPosArray[0]);
					while (iRotate > 0) {
						objPageSize = objPageSize.Rotate();
						iRotate -= 90;
					}
					objPageSize.Normalize();
					// The field rectangle itself is not rotated. Only the page height used for the
					// y flip reflects rotation.
					System.Drawing.Rectangle objScreenRect = PDFRectToScreenRect(objFieldRect, objPageSize);
					m_objEmptySignatureFields[i].SetPageNo((int) fArrPosArray[0]);
					m_objEmptySignatureFields[i].SetX(objScreenRect.X);
					m_objEmptySignatureFields[i].SetY(objScreenRect.Y);
					m_objEmptySignatureFields[i].SetWidth(objScreenRect.Width);
					m_objEmptySignatureFields[i].SetHeight(objScreenRect.Height);
				}
			}
			return m_objEmptySignatureFields;
		}

		/// <summary>
		/// Return a set of Signature dictionary objects with each objects contains related properties
		/// ordered by signing order in document revision history based on validity date of Signatures.
		/// For every AcroFrom field, it returns FilledSignatureFieldVO object. This object contains information signature.
		/// page number, Field name and X, Y, Width, Height co-ordinates to draw the form field in the screen
		/// </summary>
		/// <returns>Signature[] - This array will contain named signature fields, ordered with signing order in PDF document</returns>
		public FilledSignatureFieldVO[] GetFilledSignatureFields() {
			//Get signature field names from document in order of signature history.
			if (m_objFilledSignatureFields == null) {
				// The result is cached the same way as the empty fields, and every signed field is
				// processed on the first call only.
				AcroFields objAcroFields = m_objPdfReader.AcroFields;

				//Field names ordered by XFDF format. So here revision history is shown in signed order.
				ArrayList arrListSignatureNames = objAcroFields.GetSignatureNames();
				m_objFilledSignatureFields = new FilledSignatureFieldVO[arrListSignatureNames.Count];
				for (int i = 0; i < arrListSignatureNames.Count; i++) {
					String strSigName = (string) arrListSignatureNames[i];

					//Get rectangle values of signature field
					//Below API return is a array of 5 objects.
					//First object is page no
					//Second object is top left x
					//Third object is top left y
					//Fourth object is right bottom x
					//Fifth object is right bottom y
					float[] fArrPosArray = objAcroFields.GetFieldPositions(strSigName);

					//Get package signature object from field name
					PdfPKCS7 objPKCS7 = objAcroFields.VerifySignature(strSigName);

					//Get signatures dictionary
					PdfDictionary objPDFDictionary = objAcroFields.GetSignatureDictionary(strSigName);

					//Get Certificate
					X509Certificate objCertificate = null;
					try {
						// A signature without certificates makes this throw. The exception is
						// swallowed so the field is still listed, only without signer or
						// certificate data.
						objCertificate = objPKCS7.Certificates[0];
					} catch (System.Exception) {
					}

					//Initialize signature VO
					m_objFilledSignatureFields[i] = new FilledSignatureFieldVO();
					//Check for Adobe document time stamp signature
					PdfObject objType = objPDFDictionary.Get(PdfName.TYPE);
					// The name is compared in its string form, which includes the leading slash.
					if (objType != null && objType.ToString().Equals("/DocTimeStamp")) {
						m_objFilledSignatureFields[i].SetDocumentTimeStamp(true);
					}

					//Check whether signature covers whole document
					m_objFilledSignatureFields[i].SetSignatureCoversWholeDocument(objAcroFields.SignatureCoversWholeDocument(strSigName));

					//Set field name
					m_objFilledSignatureFields[i].SetName(strSigName);
					//Check whether this is empty signature field or not
					if (fArrPosArray != null && fArrPosArray.Length > 0) {
						m_objFilledSignatureFields[i].SetPageNo((int) fArrPosArray[0]);

						iTextSharp.text.Rectangle objFieldRect = new iTextSharp.text.Rectangle(fArrPosArray[1], fArrPosArray[2], fArrPosArray[3], fArrPosArray[4]);
						iTextSharp.text.Rectangle objPageSize = m_objPdfReader.GetBoxSize((int) fArrPosArray[0], "crop");
						if (objPageSize == null) {
							objPageSize = m_objPdfReader.GetPageSize((int) fArrPosArray[0]);
						}
						int iRotate = m_objPdfReader.GetPageRotation((int) fArrPosArray[0]);
						while (iRotate > 0) {
							objPageSize = objPageSize.Rotate();
							iRotate -= 90;
						}
						objFieldRect.Normalize();
						System.Drawing.Rectangle objScreenRect = PDFRectToScreenRect(objFieldRect, objPageSize);
						m_objFilledSignatureFields[i].SetPageNo((int) fArrPosArray[0]);
						m_objFilledSignatureFields[i].SetX(objScreenRect.X);
						m_objFilledSignatureFields[i].SetY(objScreenRect.Y);
						m_objFilledSignatureFields[i].SetWidth(objScreenRect.Width);
						m_objFilledSignatureFields[i].SetHeight(objScreenRect.Height);
					}
					
					//Check if we received a certificate from the PKCS7 object
					if (null != objCertificate)
					{
						//Get signer name
						m_objFilledSignatureFields[i].SetSigner((objCertificate.SubjectDN).ToString());
						m_objFilledSignatureFields[i].SetSigningCertificate(objCertificate);
						m_objFilledSignatureFields[i].SetCertificateChain(objPKCS7.Certificates);
					}
					m_objFilledSignatureFields[i].SetDictionary(objPDFDictionary);
					//Get signature filter and sub filter
					m_objFilledSignatureFields[i].SetFilter((objPDFDictionary.Get(PdfName.FILTER)).ToString());
					string strSubFilter = (objPDFDictionary.Get(PdfName.SUBFILTER)).ToString();
					// This strips the leading slash from the PDF name. For example,
					// "/adbe.pkcs7.detached" becomes "adbe.pkcs7.detached".
					m_objFilledSignatureFields[i].SetSubFilter(strSubFilter.Substring(1, strSubFilter.Length - 1));

					m_objFilledSignatureFields[i].SetSigningReason(objPKCS7.Reason);
					m_objFilledSignatureFields[i].SetSigningLocation(objPKCS7.Location);

					m_objFilledSignatureFields[i].SetContactInfo(this.GetContactInformation(objPDFDictionary));
					
					//set signing time
					m_objFilledSignatureFields[i].SetSigningTime(objPKCS7.SignDate);

					//Set revision no
					int iRevisionNo = objAcroFields.GetRevision(strSigName);
					// Revision numbers count document revisions from 1, and a signature's revision
					// is the one that ends with it.
					m_objFilledSignatureFields[i].SetRevisionNo(iRevisionNo);

					//Get the revision covered by this signature
					Stream objStream = objAcroFields.ExtractRevision(strSigName);
					// This stream holds the bytes of the document up to and including this
					// signature's revision.
					m_objFilledSignatureFields[i].SetRevision(objStream);

					//Get signature value
					m_objFilledSignatureFields[i].SetSignature(objPDFDictionary.Get(PdfName.CONTENTS).GetBytes());

					//Hash algorithms
					m_objFilledSignatureFields[i].SetSignatureAlogrithm(objPKCS7.GetDigestAlgorithm());
					// The digest and hash algorithm names come from the PKCS#7 object, not from
					// the signature dictionary.
					m_objFilledSignatureFields[i].SetHashAlgorithm(objPKCS7.GetHashAlgorithm());

					//Get signer name
					m_objFilledSignatureFields[i].SetSignerName(objPKCS7.SignName);

					//Get certification level
					m_objFilledSignatureFields[i].SetCertificationLevel(GetCertificationLevel(objPDFDictionary));
				}

			}

			return m_objFilledSignatureFields;
		}

		/// <summary>
		/// Gets the certification level.
		/// </summary>
		/// <returns>The certification level.</returns>
		/// <param name="a_objPdfDictionary">A object pdf dictionary.</param>
		private int GetCertificationLevel(PdfDictionary a_objPdfDictionary) {
			//Read and check reference
			PdfArray objPDFReference = (PdfArray)PdfReader.GetPdfObject(a_objPdfDictionary.Get(PdfName.REFERENCE));
			// The certification level is read from the first /Reference entry's /TransformParams
			// /P. When any part of that chain is missing, the result is 0, as for an approval
			// signature.
			if (objPDFReference != null && objPDFReference.Size > 0) {
				//Dictionary to indicate certify or approval
				PdfDictionary objRefDictionary = (PdfDictionary)PdfReader.GetPdfObject((PdfObject)objPDFReference.ArrayList[0]);
				if (objRefDictionary != null) {
					PdfDictionary objRefParm = (PdfDictionary)PdfReader.GetPdfObject(objRefDictionary.Get(PdfName.TRANSFORMPARAMS));
					if (objRefParm != null) {

						PdfNumber objAccessNumber = (PdfNumber)PdfReader.GetPdfObject(objRefParm.Get(PdfName.P));
						if (objAccessNumber != null) {
							//Return Access permission
							return objAccessNumber.IntValue;
						}
					}
				}
			}
			// A return of 0 means no DocMDP permission was found.
			return 0;
		}

		/// <summary>
		/// Gets the contact information.
		/// </summary>
		/// <returns>The contact information.</returns>
		/// <param name="a_objPdfDictionary">A object pdf dictionary.</param>
		private string GetContactInformation(PdfDictionary a_objPdfDictionary) {
			//Read and check reference
			PdfObject objPDFObject = (PdfObject)a_objPdfDictionary.Get(PdfName.CONTACTINFO);
			if (objPDFObject == null) {
				// A missing /ContactInfo yields an empty string, never null.
				return "";
			}
			string strContactInfo =  objPDFObject.ToString();
			return strContactInfo;
		}

		/// <summary>
		/// Check whether string has unicode characters
		/// 
		/// Encode given string to UTF-8. If given string is equal to UTF-8 string 
		/// then we know that it is not a unicode.
		/// If string lenth is not same both then we know that it is a unicode string
		/// </summary>
		/// <param name="a_strUniCode">String which want to check for unicode characters</param>
		/// <returns>Return true if string contains unicode characters otherwise false</returns>
		public bool IsUnicodeEncoding(string a_strUniCode) {
			try {
				//Get original string length
				int iCharLen = a_strUniCode.Length;
				//Get UTF-8 converted string length
				int iGetByte = System.Text.Encoding.UTF8.GetBytes(a_strUniCode).Length;
				// The UTF-8 byte count equals the character count only when every character is
				// ASCII. For example, "é" is 1 character but 2 bytes, so it returns true. A null
				// string throws inside the try and returns false.
				if (iCharLen == iGetByte) {
					return false;
				}
				return true;
			} catch (System.Exception) {
				return false;
			}
		}

		/// <summary>
		/// Gets the document time stamps.
		/// </summary>
		/// <returns>The document time stamps.</returns>
		public List<SignatureInfo> GetDocumentTimeStamps() {
			// The result is cached after the first call.
			if (m_listDocTimeStampsSigInfo == null) {

				//Initialize parameters
				m_listDocTimeStampsSigInfo = new List<SignatureInfo>();

				//Acro field object contains information about signed and unsigned signatures
				AcroFields objAcroFields = m_objPdfReader.AcroFields;

				//Field names ordered by XFDF format. So here revision history is shown in signed order.
				ArrayList arrListSignatureNames = objAcroFields.GetSignatureNames();
				SignatureInfo objSignatureInfo = null;
				for (int i = 0; i < arrListSignatureNames.Count; i++) {
					//Initialize object
					objSignatureInfo = new SignatureInfo();
					String strSigName = (string) arrListSignatureNames[i];

					//Get PDF signature dictionary
					PdfDictionary objPdfDictionary = objAcroFields.GetSignatureDictionary(strSigName);

					//Check for Adobe document time stamp signature
					PdfObject objType = objPdfDictionary.Get(PdfName.TYPE);
					// Only document time stamp signatures are collected, and ordinary signatures
					// are skipped.
					if (objType != null && objType.ToString().Equals("/DocTimeStamp")) {
						objSignatureInfo.SetFieldName(strSigName);
						objSignatureInfo.SetPKCS7(objPdfDictionary.Get(PdfName.CONTENTS).GetBytes());

						//Read PKCS7 object to get signed time/DTS token
						CmsSignedData objSignedData = new CmsSignedData(objSignatureInfo.GetPKCS7());
						TimeStampToken objToken = new TimeStampToken(objSignedData);
						objSignatureInfo.SetSigningTime(objToken.TimeStampInfo.GenTime);

						//Add to response list
						m_listDocTimeStampsSigInfo.Add(objSignatureInfo);
					}
				}

				//Sort 
				if (m_listDocTimeStampsSigInfo != null && m_listDocTimeStampsSigInfo.Count > 0) {
					// The order comes from SignatureInfo's own comparison.
					m_listDocTimeStampsSigInfo.Sort();
				}
			}
			return m_listDocTimeStampsSigInfo;
		}


		/// <summary>
		/// Gets the latest document time stamp.
		/// </summary>
		/// <returns>The latest document time stamp.</returns>
		public byte[] GetLatestDocumentTimeStamp() {
			byte[] byteArrPKCS7 = null;
			List<SignatureInfo> listSigInfo = this.GetDocumentTimeStamps();
			if (listSigInfo != null && listSigInfo.Count > 0) {
				// This takes element 0 of the sorted list. It returns null when the document has
				// no document time stamps.
				SignatureInfo objSigInfo = listSigInfo[0];
				byteArrPKCS7 = objSigInfo.GetPKCS7();
			}
			return byteArrPKCS7;
		}
		
		/// <summary>
		/// Gets the embeded fonts names
		/// </summary>
		/// <returns>The embeded fonts.</returns>
		public Hashtable GetEmbeddedFonts() {
			//Initialize hashtable
			m_htEmbeddedFonts = new Hashtable();
			try {
				// Field appearance fonts are added first, so when a key also appears among page
				// fonts the field's name is kept. Keys are PDF object numbers, values are font
				// names.
				GetFieldsFonts(ref m_htEmbeddedFonts);
				Hashtable htDocEmbeddedFonts = GetDocumentFonts(this.GetReader());
				//Merge two hashtable without getting any duplication
				foreach (DictionaryEntry objDicEntry in htDocEmbeddedFonts) {
					//Check and add if it is not available
					if (!m_htEmbeddedFonts.Contains(objDicEntry.Key)) {
						m_htEmbeddedFonts.Add(objDicEntry.Key, objDicEntry.Value);
					}
				}
				return m_htEmbeddedFonts;
			} catch {
				// Any failure discards everything gathered so far, and the caller gets null.
				this.m_htEmbeddedFonts = null;
				return null;
			}
			
		}


		/// <summary>
		/// Gets the fields fonts.
		/// </summary>
		/// <param name="embededFonts">Embeded fonts.</param>
		private void GetFieldsFonts(ref System.Collections.Hashtable embededFonts) {
			//Check whether reader object is not null
			if (this.m_objAcroFields == null) {
				return;
			}
			//Get acro fields which is a flat structure of all the AcroForm.Fields objects present in the document.
			AcroFields objAcroField = this.m_objAcroFields;

			//Iterate and get over all fields
			foreach (DictionaryEntry objDicryEntry in objAcroField.Fields) {
				try {
					//Get entry value as AcroFields.Item object. This object contains widgets objects.
					AcroFields.Item objAcroFieldItem = (AcroFields.Item) objDicryEntry.Value;
					//Check whether object is null
					if (objAcroFieldItem == null) {
						continue;
					}
					//Get the dictionary representing the widget.
					//Shwo all widget objects available in given acro field
					for (int i = 0; i < objAcroFieldItem.Size; i++) {
						//Get single widget object
						PdfDictionary objSingleWidget = objAcroFieldItem.GetMerged(i);

						if (objSingleWidget != null) {
							//Get AP item from widget dictionary.  AP items contains one or more dictionaries containing the 
							//appearance state for the particular annotation.
							PdfDictionary objDictionaryAP = (PdfDictionary) objSingleWidget.GetAsDict(PdfName.AP);
							if (objDictionaryAP != null) {
								//Check whether N item is not null. N name present in AP is normal appearance state.
								PdfIndirectReference objPDFIndRef = objDictionaryAP.GetAsIndirectObject(PdfName.N);
								if (objPDFIndRef != null) {
									PdfDictionary objPDFDicRef = (PdfDictionary) PdfReader.GetPdfObject(objPDFIndRef);
									//Check whether N item is not null.
									if (objPDFDicRef != null) {
										//Get resource dictionary for a page
										PdfDictionary objResourcesDictionary = (PdfDictionary) objPDFDicRef.GetAsDict(PdfName.RESOURCES);
										if (objResourcesDictionary != null) {
											//Check for font resource 
											PdfDictionary objFonts = (PdfDictionary) objResourcesDictionary.GetAsDict(PdfName.FONT);
											if (objFonts == null) {
												//Get XObject object. If the object is there then this means that signature field is hidden or displaying signature logo. In this case just check for embedded fonts on here.
												PdfDictionary objResourcesXObjectDictionary = (PdfDictionary) objResourcesDictionary.GetAsDict(PdfName.XOBJECT);
												if (objResourcesXObjectDictionary != null) {
													GetSigFieldFonts(objResourcesXObjectDictionary, ref embededFonts);
												}
											} else {//This field has displayable/visible appearance
												//Read font objects
												foreach (DictionaryEntry objFontEntry in objFonts) {
													//Check whether it is PDFDictionary entry or not
													PRIndirectReference objPDFIndRefFont = (PRIndirectReference) objFontEntry.Value;
													if (objPDFIndRefFont != null) {
														PdfDictionary objPDFDictionaryFont = (PdfDictionary) PdfReader.GetPdfObject(objPDFIndRefFont);
														if (objPDFDictionaryFont != null) {
															PdfDictionary objPDFFontDescriptorDic = (PdfDictionary) PdfReader.GetPdfObjectRelease(objPDFDictionaryFont.Get(PdfName.FONTDESCRIPTOR));
															if (objPDFFontDescriptorDic != null) {
																// A font counts as embedded only when its descriptor
																// has one of the three font file streams.
																if (objPDFFontDescriptorDic.Get(PdfName.FONTFILE) != null || objPDFFontDescriptorDic.Get(PdfName.FONTFILE2) != null || objPDFFontDescriptorDic.Get(PdfName.FONTFILE3) != null) {
																//Create font
																	BaseFont objBaseFont = BaseFont.CreateFont(objPDFIndRefFont);
																	if (objBaseFont != null && embededFonts.Contains(objPDFIndRefFont.Number) == false) {
																		//Get font name
																		String[] strArrName = objBaseFont.PostscriptFontName.Split('+');
																		if (strArrName.Length > 1) {
																			embededFonts.Add(objPDFIndRefFont.Number, strArrName[1]);
																		} else {
																			embededFonts.Add(objPDFIndRefFont.Number, strArrName[0]);
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				} catch (Exception) {
					continue;
				}
			}
		}

		/// <summary>
		/// Gets all the document fonts.
		/// </summary>
		/// <returns>The document fonts.</returns>
		/// <param name="reader">Reader.</param>
		private Hashtable GetDocumentFonts(PdfReader reader) {
			IntHashtable hits = new IntHashtable();

			Hashtable fonts = new Hashtable();
			int pageCount = reader.NumberOfPages;
			for (int page = 1; page <= pageCount; page++) {
				// Recursion starts at level 1 for each page.
				RecourseFonts(reader.GetPageN(page), hits, fonts, 1);
			}
			return fonts;
		}

		/// <summary>
		/// Gets the signature field embeded fonts.
		/// </summary>
		/// <param name="xObject">X object.</param>
		/// <param name="embededFonts">Embeded fonts.</param>
		private void GetSigFieldFonts(PdfDictionary xObject, ref System.Collections.Hashtable embededFonts) {
			try {
				// This follows the layered signature appearance path FRM, then N2. Any missing
				// link throws a null reference, which the catch turns into adding nothing.
				PdfIndirectReference objRef = xObject.GetAsIndirectObject(PdfName.FRM);
				PdfDictionary objPDFDictRef = (PdfDictionary) PdfReader.GetPdfObject(objRef);
				PdfDictionary objResourcesDictionary = objPDFDictRef.GetAsDict(PdfName.RESOURCES);
				PdfDictionary objXObjectDictionary = objResourcesDictionary.GetAsDict(PdfName.XOBJECT);

				//Check whether N2 object stream is null or not. If null then this is recurse scenario
				PdfIndirectReference objRefN2 = objXObjectDictionary.GetAsIndirectObject(PdfName.N2);
				PdfDictionary objPDFDictRefN2 = (PdfDictionary) PdfReader.GetPdfObject(objRefN2);
				PdfDictionary objResourcesDictionaryN2 = objPDFDictRefN2.GetAsDict(PdfName.RESOURCES);
				PdfDictionary objFontsDictionary = objResourcesDictionaryN2.GetAsDict(PdfName.FONT);
				if (objFontsDictionary != null) {
					ReadFontDictionary(objFontsDictionary, ref embededFonts);
					return;
				} else {

                    if (objResourcesDictionaryN2.Contains(PdfName.XOBJECT))
                    {
                        //Check for one more form XObject in N2 stream
                        PdfDictionary objXObjectDictionaryN2 = objResourcesDictionaryN2.GetAsDict(PdfName.XOBJECT);
                        // Only an inner form named Xf1 is searched one level deeper, and other
                        // names are ignored.
                        if (objXObjectDictionaryN2.Contains(new PdfName("Xf1")))
                        {
                            PdfIndirectReference objRefNNX1 = objXObjectDictionaryN2.GetAsIndirectObject(new PdfName("Xf1"));
                            PdfDictionary objDicNNX1 = (PdfDictionary)PdfReader.GetPdfObject(objRefNNX1);
                            PdfDictionary objDicNNX1Resources = objDicNNX1.GetAsDict(PdfName.RESOURCES);
                            PdfDictionary objFontsDictionaryNNX1 = objDicNNX1Resources.GetAsDict(PdfName.FONT);
                            if (objFontsDictionaryNNX1 != null)
                            {
                                ReadFontDictionary(objFontsDictionaryNNX1, ref embededFonts);
                                return;
                            }
                        }
                    }
				}
			} catch {
				return;
			}
		}

		/// <summary>
		/// Reads the font dictionary.
		/// </summary>
		/// <param name="fontDictionary">Font dictionary.</param>
		/// <param name="embededFonts">Embeded fonts.</param>
		private void ReadFontDictionary(PdfDictionary fontDictionary, ref System.Collections.Hashtable embededFonts) {
			foreach (Object objFont in fontDictionary.Keys) {
				string strFontName = objFont.ToString();
				// The key's string form starts with '/', which is removed so the name can be
				// rebuilt for the lookup.
				PdfObject objPDFFontName = fontDictionary.Get(new PdfName(strFontName.Remove(0, 1)));
				//Check whether PDF name is a indirect reference
				if (objPDFFontName is PRIndirectReference) {
					PdfDictionary objPDFDictFont = (PdfDictionary) PdfReader.GetPdfObject(objPDFFontName);
					PdfObject objPDFFont = objPDFDictFont.Get(PdfName.TYPE);
					// Entries whose /Type is not /Font are ignored.
					if (objPDFFont.Equals(PdfName.FONT)) {
						PdfDictionary objPDFFontDescriptorDic = (PdfDictionary) PdfReader.GetPdfObjectRelease(objPDFDictFont.Get(PdfName.FONTDESCRIPTOR));
						//Check whether null
						if (objPDFFontDescriptorDic == null) {
							//Need to get on descendent fonts array to get font file here
							PdfArray objDescendentFonts = (PdfArray) PdfReader.GetPdfObjectRelease(objPDFDictFont.Get(PdfName.DESCENDANTFONTS));
							//Descendent font arrays contains dictionaries. Return object type in that array is a indirect reference
							if (objDescendentFonts != null) {
								for (int iDescCount = 0; iDescCount < objDescendentFonts.ArrayList.Count; iDescCount++) {
									PdfObject objPDFObject = objDescendentFonts[iDescCount];
									//Check whether object is a indirect reference
									if (objPDFObject is PRIndirectReference) {
										PdfDictionary objDescDictionaryIndRef = (PdfDictionary) PdfReader.GetPdfObject(objPDFObject);
										if (objDescDictionaryIndRef != null) {
											PdfDictionary objPDFDescFontDescriptorDic = (PdfDictionary) PdfReader.GetPdfObjectRelease(objDescDictionaryIndRef.Get(PdfName.FONTDESCRIPTOR));
											if (objPDFDescFontDescriptorDic != null) {
												if (objPDFDescFontDescriptorDic.Get(PdfName.FONTFILE) != null || objPDFDescFontDescriptorDic.Get(PdfName.FONTFILE2) != null || objPDFDescFontDescriptorDic.Get(PdfName.FONTFILE3) != null) {
													//Create font
													BaseFont objBaseFont = BaseFont.CreateFont((PRIndirectReference) objPDFFontName);
													if (objBaseFont != null && embededFonts.Contains(((PRIndirectReference) objPDFFontName).Number) == false) {
														//Get font name
														String[] strArrName = objBaseFont.PostscriptFontName.Split('+');
														if (strArrName.Length > 1) {
															embededFonts.Add(((PRIndirectReference) objPDFFontName).Number, strArrName[1]);
														} else {
															embededFonts.Add(((PRIndirectReference) objPDFFontName).Number, strArrName[0]);
														}
													}
												}
											}
										}
									}
								}
							}
						} else {
							if (objPDFFontDescriptorDic.Get(PdfName.FONTFILE) != null || objPDFFontDescriptorDic.Get(PdfName.FONTFILE2) != null || objPDFFontDescriptorDic.Get(PdfName.FONTFILE3) != null) {
								//Create font
								BaseFont objBaseFont = BaseFont.CreateFont((PRIndirectReference) objPDFFontName);
								if (objBaseFont != null && embededFonts.Contains(((PRIndirectReference) objPDFFontName).Number) == false) {
									//Get font name
									String[] strArrName = objBaseFont.PostscriptFontName.Split('+');
									if (strArrName.Length > 1) {
										embededFonts.Add(((PRIndirectReference) objPDFFontName).Number, strArrName[1]);
									} else {
										embededFonts.Add(((PRIndirectReference) objPDFFontName).Number, strArrName[0]);
									}
								}
							}
						}
					}
				}
			}
		}
		/**
        * Extracts the fonts used in the document.
        * @param page
        * @param hits
        * @param fonts
        */
		private static void RecourseFonts(PdfDictionary page, IntHashtable hits, Hashtable fonts, int level) {
			level++;
			// Form XObjects can reference each other or themselves, so recursion stops past 50
			// levels.
			if (level > 50) // in case we have an endless loop
				return;
			if (page == null)
				return;
			PdfDictionary resources = page.GetAsDict(PdfName.RESOURCES);
			if (resources == null)
				return;

			PdfDictionary fontsDictionary = resources.GetAsDict(PdfName.FONT);
			if (fontsDictionary != null) {
				PdfObject objPDFFontName = null;
				// Only indirect font entries are examined, because the object number serves as the
				// key.
				foreach (PdfName fontName in fontsDictionary.Keys) {
					objPDFFontName = fontsDictionary.Get(fontName);
					if (objPDFFontName != null && objPDFFontName.IsIndirect()) {
						int hit = ((PRIndirectReference) objPDFFontName).Number;
						if (hits.ContainsKey(hit))
							continue;
						AddFont((PRIndirectReference) objPDFFontName, hits, fonts);
					}
				}
			}

			PdfDictionary xobjects = resources.GetAsDict(PdfName.XOBJECT);
			if (xobjects != null) {
				foreach (PdfName xobjectName in xobjects.Keys) {
					// Nested form XObjects are walked with the same level counter, so depth is
					// limited per chain.
					RecourseFonts(xobjects.GetAsDict(xobjectName), hits, fonts, level);
				}
			}
		}
		/**
        * Extracts info about a font.
        * @param fontRef
        * @param hits
        * @param fonts
        */
		private static void AddFont(PRIndirectReference fontRef, IntHashtable hits, Hashtable fonts) {
			PdfObject obj = PdfReader.GetPdfObject(fontRef);
			// Skip invalid dictionary members
			if (obj == null || !obj.IsDictionary()) {
				return;
			}


			PdfDictionary fontDict = (PdfDictionary) obj;
			PdfName subType = fontDict.GetAsName(PdfName.SUBTYPE);
			// Only Type1 and TrueType fonts are reported. Type0 and Type3 fonts found on pages are
			// skipped here.
			if (!(PdfName.TYPE1.Equals(subType) || PdfName.TRUETYPE.Equals(subType))) {
				return;
			}
			PdfDictionary fontDescriptor = (PdfDictionary) fontDict.GetAsDict(PdfName.FONTDESCRIPTOR);
			if (fontDescriptor == null) {
				return;
			}
			if (fontDescriptor.Get(PdfName.FONTFILE) == null && fontDescriptor.Get(PdfName.FONTFILE2) == null && fontDescriptor.Get(PdfName.FONTFILE3) == null) {
				return;
			}

			//Get base font object
			BaseFont objBaseFont = BaseFont.CreateFont(fontRef);
			if (objBaseFont == null) {
				return;
			}
			// The first name stored for an object number wins.
			if (!fonts.Contains(fontRef.Number)) {
				//Get font name
				String[] strArrName = objBaseFont.PostscriptFontName.Split('+');
				if (strArrName.Length > 1) {
					fonts.Add(fontRef.Number, strArrName[1]);
				} else {
					fonts.Add(fontRef.Number, strArrName[0]);
				}
			}
		}

		/// <summary>
		/// This method checks whether document is collection document one or not
		/// </summary>
		/// <returns><c>true</c> if this instance is collection; otherwise, <c>false</c>.</returns>
		public bool IsCollection() {
			try {
				//Get files attached to the document
				List<FileAttachment> listAtt = GetAttachments();
				// This returns true only when at least one embedded file parsed as a PDF. Any
				// exception returns false.
				if (listAtt != null && listAtt.Count > 0 ) {
					return true;
				} else {
					return false;
				}
			} catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// Gets the attachments.
		/// </summary>
		/// <returns>The attachments.</returns>
		public List<FileAttachment> GetAttachments() {
			// The list is cached only when the document has /EmbeddedFiles. Otherwise it stays
			// null and the work, including rebuilding the updated document, repeats on each call.
			if (m_listAttachments == null) {
				try {
					// A separate reader over the original bytes is used so that removing
					// attachments does not change m_objPdfReader.
					PdfReader reader = new PdfReader(m_byteArrInputDoc);

					PdfDictionary catalog = reader.Catalog;

					PdfDictionary names = catalog.GetAsDict(PdfName.NAMES);
					if (names != null) {
						PdfDictionary embeddedFiles = names.GetAsDict(PdfName.EMBEDDEDFILES);
						if (embeddedFiles != null) {
							//Initialize as list object
							m_listAttachments = new List<FileAttachment>();

							Hashtable embeddedFileNames = PdfNameTree.ReadTree(embeddedFiles);

							foreach (String filename in embeddedFileNames.Keys) {
						        FileAttachment objFileAtt = null;
						    	// Only file specifications stored as indirect references are
						    	// handled. Direct ones are left in the document.
						    	if (embeddedFileNames[filename] is PRIndirectReference)
                                {
						        	objFileAtt = new FileAttachment(FileAttachment.ATTACHMENT_TYPE_DOCUMENT);
						        	PRIndirectReference refi = (PRIndirectReference)embeddedFileNames[filename];
					        		PdfDictionary filespec = (PdfDictionary) PdfReader.GetPdfObject(refi);
							        PdfDictionary refs = (PdfDictionary) PdfReader.GetPdfObject(filespec.Get(PdfName.EF));
						        	PdfString name = (PdfString)PdfReader.GetPdfObject(filespec.Get(PdfName.F));
						        	// The attachment name is taken from /F, not /UF.
						        	objFileAtt.SetName(name.ToUnicodeString());
						        	PRStream stream = (PRStream)PdfReader.GetPdfObject(refs.Get(PdfName.F));
						        	if (stream != null) {
                                    byte[] barrFileContent = PdfReader.GetStreamBytes(stream);
                                    PdfReader objAttachmentReader = null;
                                    try {
                                        //Attachment must be a readable PDF document
                                        objAttachmentReader = new PdfReader(barrFileContent);
                                        objFileAtt.SetData(barrFileContent);
                                        m_listAttachments.Add(objFileAtt);
                                        //Remove attachment from the document
                                        PdfReader.KillDirect(refi);
                                    } catch (Exception) {
                                        //Not a readable PDF document, so it is not listed
                                    } finally {
                                        if (objAttachmentReader != null) {
                                            objAttachmentReader.Close();
                                        }
                                    }
                                }
						    	}
					    	}
                        }
                    }
                    //Need to create updated document for attachment removal
                    MemoryStream objMemoryStream = new MemoryStream();
                    // Stamping the reader writes out the document with the removed objects gone.
                    // This happens even when nothing was removed.
                    PdfStamper objPdfStamper = new PdfStamper(reader, objMemoryStream);
                    //Close file
                    objPdfStamper.Close();
                    m_byteArrUpdatedDoc = objMemoryStream.ToArray();
                } catch (Exception objException) {
                    Console.WriteLine(objException.StackTrace);
                    // The failure is written to the console and then passed to the caller, with
                    // nothing cached.
                    throw objException;
                }
            }
			return m_listAttachments;
		}

		/// <summary>
		/// Gets the updated document.
		/// </summary>
		/// <returns>The updated document.</returns>
		public byte[] GetUpdatedDocument() {
			// This is null until GetAttachments has completed at least once.
			return m_byteArrUpdatedDoc;
		}

		/// <summary>
		/// Gets the pdfx conformance.
		/// </summary>
		/// <returns>The pdfx conformance.</returns>
		public string GetPdfXConformance() {
			StringBuilder strBuilder = new StringBuilder();
			try {
				//Get XML information stream
				PdfDictionary objCatalog = m_objPdfReader.Catalog;
				PdfObject objMetaData = PdfReader.GetPdfObject(objCatalog.Get(PdfName.METADATA));
				byte[] objXMLMetaStream = null;
				if (objMetaData != null && objMetaData.IsStream()) {
					// The raw bytes are used without decoding.
					objXMLMetaStream = PdfReader.GetStreamBytesRaw((PRStream) objMetaData);
					XmpReader objXMLReader = new XmpReader(objXMLMetaStream);
					// The PDF/A part and conformance values are concatenated. For example, part
					// "1" and conformance "B" give "1B".
					strBuilder.Append(objXMLReader.GetValue("http://www.aiim.org/pdfa/ns/id/", "part"));
					strBuilder.Append(objXMLReader.GetValue("http://www.aiim.org/pdfa/ns/id/", "conformance"));
				}

			} catch (Exception) {

			}
			// An empty string means there is no metadata stream, the values are missing, or
			// reading failed.
			return strBuilder.ToString();
		}


	}
}
