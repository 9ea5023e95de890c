using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Licensing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Text;
using System.Collections;

namespace PDFSnSLib
{
    /// <summary>
    /// PdfDocument
    /// </summary>
    public class PdfDocument
    {
        public const int AllowPrinting = 4 + 2048;
        public const int AllowModifyContents = 8;
        public const int AllowCopy = 16;
        public const int AllowModifyAnnotations = 32;
        public const int AllowFillIn = 256;
        public const int AllowScreenReaders = 512;
        public const int AllowAssembly = 1024;
        public const int AllowDegradedPrinting = 4;

        public enum EncryptType
        {
            NotEncrypted,
            PasswordEncrypted,
            CertificateEncrypted
        }

        public enum CertifyLevel
        {
            NotCertified = 0,
            NoChangesAllowed = PdfSignatureAppearance.CERTIFIED_NO_CHANGES_ALLOWED,
            FormFilling = PdfSignatureAppearance.CERTIFIED_FORM_FILLING,
            FormFillingAndAnnotations = PdfSignatureAppearance.CERTIFIED_FORM_FILLING_AND_ANNOTATIONS
        }

        #region private variables
        /// <summary>
        /// The path to the Pdf document
        /// </summary>
        private string m_strFilename;

        /// <summary>
        /// The current password being used to open the PDF document
        /// </summary>
        private string m_strPassword;

        /// <summary>
        /// The instance of the iTextSharp PdfReader class that holds all the data of the opened file
        /// </summary>
        private PdfReader m_pdfReader;

        /// <summary>
        /// A Dictionary containing the page number and list of form fields on that page
        /// </summary>
        private Dictionary<int, List<Control>> m_dctFormFields;

        /// <summary>
        /// All the annotations present in the PDF document
        /// </summary>
        private List<PdfAnnotation> m_lstAnnotations;

        /// <summary>
        /// Whether the Pdf has its signatures already filled in or not
        /// </summary>
        private bool m_blnHasSignatures;

        /// <summary>
        /// Whether the Pdf has blank signature fields or not
        /// </summary>
        private bool m_blnHasBlankSignatureFields;

        /// <summary>
        /// All the signature fields present in the PDF document
        /// </summary>
        private List<SignatureField> m_lstSignatureFields;

        /// <summary>
        /// The Document Title; if the document has one; sets as null otherwise
        /// </summary>
        private string m_strTitle;

        /// <summary>
        /// The Document Author; if the document has one; sets as null otherwise
        /// </summary>
        private string m_strAuthor;

        /// <summary>
        /// The Document Producer; if the document has one; sets as null otherwise
        /// </summary>
        private string m_strProducer;

        /// <summary>
        /// The Document Creator; if the document has one; sets as null otherwise
        /// </summary>
        private string m_strCreator;

        /// <summary>
        /// The Document Creation Date; if the document has one; sets as null otherwise
        /// </summary>
        private string m_strCreationDate;

        /// <summary>
        /// The Document Modification Date; if the document has one; sets as null otherwise
        /// </summary>
        private string m_strModDate;

        /// <summary>
        /// Certification Level of the Certified PDF
        /// </summary>
        private CertifyLevel m_eCertification;

        /// <summary>
        /// used to set if annotation(s) has been added, deleted or updated
        /// </summary>
        private bool m_blnAnnotationEdited;

        /// <summary>
        /// Gets or sets structure indicating number of fields in the PDF
        /// </summary>
        private FormFieldsCount m_formFieldsCount;

        /// <summary>
        /// Gets or sets boolean that indicates whether the pdf document is edited or not
        /// </summary>
        private bool m_blnIsDocumentEdited;

        /// <summary>
        /// Gets or sets the byte array of the PDF file
        /// </summary>
        private byte[] m_arrbPDFBytes;

        /// <summary>
        /// Gets the boolean value indicating if the PDF is loaded using byte array
        /// </summary>
        private bool m_blnIsByte;
        #endregion
        #region public properties

        /// <summary>
        /// Gets or sets the byte array of the PDF file
        /// </summary>
        public byte[] MelvoraPDFBytes
        {
            get
            {
                return this.m_arrbPDFBytes;
            }
            set
            {
                this.m_arrbPDFBytes = value;
            }
        }


        /// <summary>
        /// Gets or sets structure indicating number of fields in the PDF
        /// </summary>
        public FormFieldsCount PDFFormFieldsCount
        {
            get
            {
                return this.m_formFieldsCount;
            }
            set
            {
                this.m_formFieldsCount = value;
            }
        }
        /// <summary>
        /// Gets or sets boolean that indicates whether the pdf document is edited or not
        /// </summary>
        public bool IsDocumentEdited
        {
            get
            {
                return this.m_blnIsDocumentEdited;
            }
            set
            {
                this.m_blnIsDocumentEdited = value;
            }
        }

        /// <summary>
        /// Gets or sets whether annotation(s) have been edited
        /// </summary>
        public bool AnnotationEdited
        {
            get { return this.m_blnAnnotationEdited; }
            set { this.m_blnAnnotationEdited = value; }
        }

        /// <summary>
        /// Gets whether this document is 128 bit encrypted
        /// </summary>
        public bool Is128Bit
        {
            get
            {
                return m_pdfReader.Is128Key();
            }
        }

        /// <summary>
        /// Gets whether this document is 128 bit Certificate encrypted
        /// </summary>
        public bool Is128Bit_Cert
        {
            get
            {
                return m_pdfReader.Is128KeyCert();
            }
        }

        /// <summary>
        /// Converts a 'PDF' Rectangle into a Windows 'Screen' Rectangle
        /// </summary>
        /// <param name="aPDFField">The PDF Rectangle</param>
        /// <param name="pPageBounds">The bounds of the page the PDF rectangle is on</param>
        /// <returns>Windows Screen Rectangle</returns>
        public static RectangleF PDFRectToScreenRect(iTextSharp.text.Rectangle aPDFField, iTextSharp.text.Rectangle pPageBounds)
        {
            //The y-axis position on the Pdf is measured from the bottom of the page
            //We have to calculate it properly using the bottom bounds as 0 on the Pdf
            return new RectangleF(aPDFField.Left, pPageBounds.Height - aPDFField.Top, aPDFField.Width, aPDFField.Height);
        }

        /// <summary>
        /// Gets the number of pages in the Pdf file
        /// </summary>
        public int NumberOfPages
        {
            get
            {
                return m_pdfReader.NumberOfPages;
            }
        }

        /// <summary>
        /// Gets the type of the encryption
        /// </summary>
        public EncryptType EncryptionType
        {
            get
            {
                if (m_pdfReader.IsCertEncrypted())
                    return EncryptType.CertificateEncrypted;

                if (m_pdfReader.IsEncrypted())
                    return EncryptType.PasswordEncrypted;

                return EncryptType.NotEncrypted;
            }
        }

        /// <summary>
        /// Gets whether or not the document has any signatures
        /// </summary>
        public bool HasSignatures
        {
            get
            {
                return this.m_blnHasSignatures;
            }
        }

        /// <summary>
        /// Gets the Certification Level of a Certified Pdf
        /// </summary>
        public CertifyLevel CertificationLevel
        {
            get
            {
                return m_eCertification;
            }
        }

        /// <summary>
        /// Gets the dictionary corresponding to all form fields in the document
        /// </summary>
        public Dictionary<int, List<Control>> FormFields
        {
            get
            {
                return this.m_dctFormFields;
            }
            set
            {
                this.m_dctFormFields = value;
            }
        }

        /// <summary>
        /// Gets the current password for the opened PDF document
        /// </summary>
        public string Password
        {
            get
            {
                return this.m_strPassword;
            }
            set
            {
                this.m_strPassword = value;
            }
        }

        /// <summary>
        /// Gets the file path of the PDF document
        /// </summary>
        public string Filename
        {
            get
            {
                return this.m_strFilename;
            }
            set
            {
                this.m_strFilename = value;
            }
        }

        /// <summary>
        /// Gets the permssions on the opened PDF document
        /// </summary>
        public int Permissions
        {
            get
            {
                return m_pdfReader.Permissions;
            }
        }

        /// <summary>
        /// gets a list of all currently added signature fields
        /// </summary>
        public List<SignatureField> SignatureFields
        {
            get { return m_lstSignatureFields; }
        }

        /// <summary>
        /// Gets the PDF version
        /// </summary>
        public int PDFVersion
        {
            get
            {
                return int.Parse(m_pdfReader.PdfVersion.ToString());
            }
        }

        /// <summary>
        /// Gets the Document Title; if the document has one; returns null otherwise
        /// </summary>
        public string Title
        {
            get
            {
                return m_strTitle;
            }
            set
            {
                m_strTitle = value;
            }
        }

        /// <summary>
        /// Gets the Document Author; if the document has one; returns null otherwise
        /// </summary>
        public string Author
        {
            get
            {
                return m_strAuthor;
            }
            set
            {
                m_strAuthor = value;
            }
        }

        /// <summary>
        /// Gets the Document Producer; if the document has one; returns null otherwise
        /// </summary>
        public string Producer
        {
            get
            {
                return m_strProducer;
            }
            set
            {
                m_strProducer = value;
            }
        }

        /// <summary>
        /// Gets the Document Creator; if the document has one; returns null otherwise
        /// </summary>
        public string Creator
        {
            get
            {
                return m_strCreator;
            }
            set
            {
                m_strCreator = value;
            }
        }

        /// <summary>
        /// Gets the Document Creation Date; if the document has one; returns null otherwise
        /// </summary>
        public string CreationDate
        {
            get
            {
                return m_strCreationDate;
            }
            set
            {
                m_strCreationDate = value;
            }
        }

        /// <summary>
        /// Gets the Document Modification Date; if the document has one; returns null otherwise
        /// </summary>
        public string ModificationDate
        {
            get
            {
                return m_strModDate;
            }
            set
            {
                m_strModDate = value;
            }
        }

        /// <summary>
        /// Gets whether the Pdf has blank signature fields or not
        /// </summary>
        public bool HasBlankSignatureFields
        {
            get
            {
                return this.m_blnHasBlankSignatureFields;
            }
            set
            {
                this.m_blnHasBlankSignatureFields = value;
            }
        }

        /// <summary>
        /// Gets a list of all the annotations present in the PDF file
        /// </summary>
        public List<PdfAnnotation> Annotations
        {
            get
            {
                return this.m_lstAnnotations;
            }
            set
            {
                this.m_lstAnnotations = value;
            }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Returns a PDF's page bounds in screen units
        /// </summary>
        /// <param name="pPageCount">The page to return the bounds of</param>
        /// <returns></returns>
        public RectangleF GetPageBounds(int pPageCount)
        {
            iTextSharp.text.Rectangle l_PDFBounds = m_pdfReader.GetPageSize(pPageCount);
            int l_intRotation = m_pdfReader.GetPageRotation(pPageCount);

            //Rotate if needed
            while (l_intRotation > 0)
            {
                l_PDFBounds = l_PDFBounds.Rotate();
                l_intRotation -= 90;
            }

            //Normalize so Lower-Left corner is always at 0
            l_PDFBounds.Normalize();

            //Convert to Screen Units and return
            RectangleF l_ReturnBounds = PDFRectToScreenRect(l_PDFBounds, l_PDFBounds);
            m_pdfReader.Close();
            return l_ReturnBounds;
        }

        /// <summary>
        /// Registers the fonts used in the Pdf documents
        /// </summary>
        static PdfDocument()
        {
            FontFactory.RegisterDirectory(System.Environment.GetEnvironmentVariable(MyCrypto.Decrypt64("0K9L9HsauVY=", MyCrypto.PTResourcesToken)) + MyCrypto.Decrypt64("O+y9YYkCOW1yXfExjUaQdQ==", MyCrypto.PTResourcesToken));
        }

        /// <summary>
        /// Initializes a new PdfDocument instance from the bytes of a PDF file
        /// </summary>
        /// <param name="pFile"></param>
        /// <returns></returns>
        public PdfDocument(ref byte[] pFile)
        {
            //Attempt to open the file
            try
            {
                m_pdfReader = new PdfReader(pFile);
                m_blnIsByte = true;
                this.m_arrbPDFBytes = pFile;
            }
            catch (FormatException ex)
            {
                throw new PasswordRequiredException(ex.Message);
            }
            catch (System.IO.IOException ex)
            {
                if (ex.Message == "Bad user password")
                    throw new InvalidPasswordException();
                if (ex.Message == "Bad user password" || ex.Message == "Bad owner password" || ex.Message == "Bad certificate and key.")
                    throw new PrivateKeyNotFoundException();

                throw new InvalidPdfException();
            }

            //Load the form fields
            m_dctFormFields = PDFFormFieldsManager.LoadFormFields(m_pdfReader, out m_formFieldsCount);
            //Get the Annotations
            this.m_lstAnnotations = AnnotationMapper.ReadAnnotations(m_pdfReader);

            //Load the signatures
            IList<string> aBlankSignatures = m_pdfReader.AcroFields.GetBlankSignatureNames();
            m_blnHasBlankSignatureFields = (aBlankSignatures.Count != 0);

            IList<string> aSignatures = m_pdfReader.AcroFields.GetSignatureNames();
            m_blnHasSignatures = (aSignatures.Count != 0);

            m_lstSignatureFields = new List<SignatureField>();
            foreach (string aField in aBlankSignatures)
                m_lstSignatureFields.Add(CreateSignatureField(aField, true));


            m_eCertification = CertifyLevel.NotCertified;
            foreach (string aField in aSignatures)
            {
                m_lstSignatureFields.Add(CreateSignatureField(aField, false));
                //if we haven't found a certification yet, keep looking
                if (m_eCertification == CertifyLevel.NotCertified)
                {
                    SignatureDictionary aSigDic = new SignatureDictionary(m_pdfReader.AcroFields.GetSignatureDictionary(aField));
                    m_eCertification = (CertifyLevel)aSigDic.GetCertificationLevel();
                }
            }

            if (m_eCertification == CertifyLevel.NotCertified)
                m_eCertification = (CertifyLevel)m_pdfReader.GetCertificationLevel();

            GetTitleAuthorAndOtherInfo();

            //Close the reader
            m_pdfReader.Close();
        }

        /// <summary>
        /// Initializes a new PdfDocument instance
        /// </summary>
        /// <param name="pFile"></param>
        /// <returns></returns>
        public PdfDocument(string pFile, string pPassword)
        {
            //Attempt to open the file
            try
            {
                m_pdfReader = (string.IsNullOrEmpty(pPassword)
                                  ? new PdfReader(new RandomAccessFileOrArray(pFile), null)
                                  : new PdfReader(new RandomAccessFileOrArray(pFile),
                                             System.Text.Encoding.ASCII.GetBytes(pPassword)));

                this.Password = pPassword;
            }
            catch (FormatException ex)
            {
                throw new PasswordRequiredException(ex.Message);
            }
            catch (System.IO.IOException ex)
            {
                if (ex.Message == "Bad user password")
                {
                    if (pPassword == null)
                        throw new PasswordRequiredException();
                    else
                        throw new InvalidPasswordException();
                }
                if (ex.Message == "Bad user password" || ex.Message == "Bad owner password" || ex.Message == "Bad certificate and key.")
                    throw new PrivateKeyNotFoundException();

                throw new InvalidPdfException();
            }

            //Keep track of the Filename
            this.Filename = pFile;

            //Load the form fields
            m_dctFormFields = PDFFormFieldsManager.LoadFormFields(m_pdfReader, out m_formFieldsCount);
            //Get the Annotations
            this.m_lstAnnotations = AnnotationMapper.ReadAnnotations(m_pdfReader);

            //Load the signatures
            IList<string> aBlankSignatures = m_pdfReader.AcroFields.GetBlankSignatureNames();
            m_blnHasBlankSignatureFields = (aBlankSignatures.Count != 0);

            IList<string> aSignatures = m_pdfReader.AcroFields.GetSignatureNames();
            m_blnHasSignatures = (aSignatures.Count != 0);

            m_lstSignatureFields = new List<SignatureField>();
            foreach (string aField in aBlankSignatures)
                m_lstSignatureFields.Add(CreateSignatureField(aField, true));


            m_eCertification = CertifyLevel.NotCertified;
            foreach (string aField in aSignatures)
            {
                m_lstSignatureFields.Add(CreateSignatureField(aField, false));
                //if we haven't found a certification yet, keep looking
                if (m_eCertification == CertifyLevel.NotCertified)
                {
                    SignatureDictionary aSigDic = new SignatureDictionary(m_pdfReader.AcroFields.GetSignatureDictionary(aField));
                    m_eCertification = (CertifyLevel)aSigDic.GetCertificationLevel();
                }
            }

            if (m_eCertification == CertifyLevel.NotCertified)
                m_eCertification = (CertifyLevel)m_pdfReader.GetCertificationLevel();

            GetTitleAuthorAndOtherInfo();

            //Close the reader
            m_pdfReader.Close();
        }

        /// <summary>
        /// Reads the document information (title, author, producer, creator and dates)
        /// </summary>
        private void GetTitleAuthorAndOtherInfo()
        {
            m_strTitle = (string)m_pdfReader.Info[PdfName.DecodeName(PdfName.Title.ToString())];
            m_strAuthor = (string)m_pdfReader.Info[PdfName.DecodeName(PdfName.Author.ToString())];
            m_strProducer = (string)m_pdfReader.Info[PdfName.DecodeName(PdfName.Producer.ToString())];
            m_strCreator = (string)m_pdfReader.Info[PdfName.DecodeName(PdfName.Creator.ToString())];
            string s = (string)m_pdfReader.Info[PdfName.DecodeName(PdfName.Creationdate.ToString())];
            if (s != null)
            {
                try
                {
                    m_strCreationDate = PdfDate.Decode(s).ToString();
                }
                catch (System.Exception)
                {
                    m_strCreationDate = null;
                }
            }
            else
                m_strCreationDate = null;

            s = (string)m_pdfReader.Info[PdfName.DecodeName(PdfName.Moddate.ToString())];
            if (s != null)
            {
                try
                {
                    m_strModDate = PdfDate.Decode(s).ToString();
                }
                catch (System.Exception)
                {
                    m_strModDate = null;
                }
            }
            else
                m_strModDate = null;
        }

        //CreateSignatureField: takes in the name of the field, and a bool of whether it's filled in
        //Creates a SignatureField object from the data present in the field
        private SignatureField CreateSignatureField(string pName, bool pBlank)
        {
            AcroFields pAcroFields = m_pdfReader.AcroFields;
            SignatureField aField;
            if (pBlank)
                aField = new EmptySignatureField();
            else
                aField = new FilledSignatureField();

            aField.Name = pName;
            float[] aFieldPositions = pAcroFields.GetFieldPositions(pName);

            SignaturePosition aPos = new SignaturePosition();
            aPos.Position = SignaturePosition.DefaultSignaturePosition.Custom;
            aPos.Page = SignaturePosition.PageType.Any;
            if (aFieldPositions.Length <= 0)
                return null;
            else
            {
                aPos.Pages = new int[1] { (int)aFieldPositions[0] };
            }
            if (aFieldPositions[1] == 0 && aFieldPositions[2] == 0 && aFieldPositions[3] == 0 && aFieldPositions[4] == 0)
            {
                //this is a blank page
                aPos.Rect = new RectangleF(0, 0, 0, 0);
            }
            else
            {

                iTextSharp.text.Rectangle aPDFPos = new iTextSharp.text.Rectangle(
                    aFieldPositions[1],
                    aFieldPositions[2],
                    aFieldPositions[3],
                    aFieldPositions[4]);

                iTextSharp.text.Rectangle aBounds = m_pdfReader.GetBoxSize((int)aFieldPositions[0], "media");
                if (aBounds == null)
                    aBounds = m_pdfReader.GetPageSize((int)aFieldPositions[0]);


                int aRotation = m_pdfReader.GetPageRotation((int)aFieldPositions[0]);

                //Rotate it if needed
                while (aRotation > 0)
                {
                    aPDFPos = aPDFPos.Rotate();
                    aRotation -= 90;
                }

                aPDFPos.Normalize();
                aPos.Rect = PDFRectToScreenRect(aPDFPos, aBounds);
            }
            aField.Position = aPos;



            if (!pBlank)
            {
                FilledSignatureField aField2 = aField as FilledSignatureField;
                SignatureDictionary aSig = new SignatureDictionary(pAcroFields.GetSignatureDictionary(pName));
                aField2.SignedBy = aSig.Name;
                PdfDate aSigDate = aSig.Date;
                if (aSigDate != null)
                    aField2.Time = PdfDate.Decode(aSig.Date.ToString());
                else
                    aField2.Time = DateTime.MinValue;

                aField2.Reason = aSig.Reason;
                aField2.Location = aSig.Location;
                aField2.ContactInfo = aSig.Contact;
            }

            return aField;
        }


        /// <summary>
        /// Removes an annotation from the PDF document
        /// </summary>
        /// <param name="pAnnotation">The target annotation to remove</param>
        public void RemoveAnnotation(PdfAnnotation pAnnotation)
        {
            PdfReader aReader = null;
            switch (EncryptionType)
            {
                case PdfDocument.EncryptType.CertificateEncrypted:
                    aReader = m_blnIsByte ? new PdfReader(this.m_arrbPDFBytes) : new PdfReader(m_strFilename);
                    break;

                case PdfDocument.EncryptType.PasswordEncrypted:
                    aReader = m_blnIsByte ? new PdfReader(new RandomAccessFileOrArray(this.m_arrbPDFBytes), System.Text.Encoding.ASCII.GetBytes(m_strPassword)) : new PdfReader(new RandomAccessFileOrArray(m_strFilename), System.Text.Encoding.ASCII.GetBytes(m_strPassword));
                    break;

                default:
                    aReader = m_blnIsByte ? new PdfReader(new RandomAccessFileOrArray(this.m_arrbPDFBytes), null) : new PdfReader(new RandomAccessFileOrArray(m_strFilename), null);
                    break;
            }

            if (aReader == null)
                return;

            AnnotationMapper.RemoveAnnotation(aReader, pAnnotation);
            aReader.RemoveUnusedObjects();

            Stream aStrm = new MemoryStream();
            try
            {
                PdfStamper aStamper = new PdfStamper(aReader, aStrm, '\0');
                aStamper.Close();

                // Update the stored PDF so the updated document is used next time
                if (m_blnIsByte)
                {
                    this.m_arrbPDFBytes = ((MemoryStream)aStrm).ToArray();
                }
                else
                {
                    System.IO.File.WriteAllBytes(this.m_strFilename, ((MemoryStream)aStrm).ToArray());
                }
            }
            finally
            {
                if (aStrm != null)
                    aStrm.Dispose();
            }
        }

        //Save -----------------------------------------------------
        /// <summary>
        /// Saves any changes to the filesystem.
        /// </summary>
        public void Save(string pOutFile)
        {
            PdfReader aReader;
            switch (EncryptionType)
            {
                case PdfDocument.EncryptType.PasswordEncrypted:
                    aReader = m_blnIsByte ? new PdfReader(this.m_arrbPDFBytes, System.Text.Encoding.ASCII.GetBytes(this.m_strPassword)) : new PdfReader(new RandomAccessFileOrArray(m_strFilename), System.Text.Encoding.ASCII.GetBytes(this.m_strPassword));
                    break;

                default:
                    aReader = m_blnIsByte ? new PdfReader(this.m_arrbPDFBytes) : new PdfReader(m_strFilename);
                    break;
            }

            if (AnnotationEdited)
            {
                Stream aStrmAnn = new MemoryStream();
                try
                {
                    AnnotationMapper.UpdateExistingAnnotations(aReader, m_lstAnnotations);
                    PdfStamper aAnnStamper = new PdfStamper(aReader, aStrmAnn, '\0');
                    aAnnStamper.Close();
                    AnnotationEdited = false;
                    switch (EncryptionType)
                    {
                        case PdfDocument.EncryptType.PasswordEncrypted:
                            aReader = new PdfReader(((MemoryStream)aStrmAnn).ToArray(), System.Text.Encoding.ASCII.GetBytes(this.m_strPassword));
                            break;
                        default:
                            aReader = new PdfReader(((MemoryStream)aStrmAnn).ToArray());
                            break;
                    }
                }
                finally
                {
                    if (aStrmAnn != null)
                        ((IDisposable)aStrmAnn).Dispose();
                }
            }

            Stream aStrm = new MemoryStream();
            try
            {
                IsDocumentEdited = false;
                PdfStamper aStamper = new PdfStamper(aReader, aStrm, '\0', true);

                AnnotationMapper.WriteAnnotations(aReader, aStamper, m_lstAnnotations);

                PDFFormFieldsManager.SaveFormFields(aStamper, this.m_dctFormFields);

                aStamper.RotateContents = false;
                aStamper.Close();
                // Update the stored PDF so the updated document is used next time
                if (m_blnIsByte)
                {
                    this.m_arrbPDFBytes = ((MemoryStream)aStrm).ToArray();
                }
                else
                {
                    System.IO.File.WriteAllBytes(pOutFile, ((MemoryStream)aStrm).ToArray());
                }
            }
            finally
            {
                if (aStrm != null)
                    ((IDisposable)aStrm).Dispose();
            }

            aReader.Close();
        }

        public void Save()
        {
            if (m_blnIsByte == true)
                return;

            Save(m_strFilename);
        }

        /// <summary>
        /// Given the name of a signature, retreives the bytes of the PKCS7 contents of the field
        /// </summary>
        /// <returns>Byte of Content</returns>
        public byte[] GetCms(string pSigName)
        {
            AcroFields pAcroFields = m_pdfReader.AcroFields;
            SignatureDictionary aSig = new SignatureDictionary(pAcroFields.GetSignatureDictionary(pSigName));
            return aSig.Contents;
        }

        /// <summary>
        /// Gets the original PDF from the signed PDF, given the name of the signature
        /// </summary>
        /// <returns>MemoryStream of original PDF</returns>
        public MemoryStream GetSignedPdfContent(string pSigName)
        {
            AcroFields pAcroFields = m_pdfReader.AcroFields;
            Stream aRevision = pAcroFields.ExtractRevision(pSigName);
            PdfReader aOrigReader = new PdfReader(aRevision);
            PdfDictionary aSigDicitionary = pAcroFields.GetSignatureDictionary(pSigName);
            PdfArray aByteRange = (PdfArray)PdfReader.GetPdfObject(aSigDicitionary.Get(PdfName.Byterange));

            RandomAccessFileOrArray aOrigFile = aOrigReader.SafeFile;

            MemoryStream aRet = new MemoryStream();

            aOrigFile.ReOpen();
            byte[] aBuf = new byte[8192];
            IList<PdfObject> aRange = aByteRange.ArrayList;
            int aIdx = 0;
            while (aIdx < aRange.Count)
            {
                int aStart = ((PdfNumber)aRange[aIdx]).IntValue;
                int aLength = ((PdfNumber)aRange[++aIdx]).IntValue;

                aOrigFile.Seek(aStart);
                while (aLength > 0)
                {
                    int aRead = aOrigFile.Read(aBuf, 0, Math.Min(aLength, aBuf.Length));
                    if (aRead <= 0)
                        break;

                    aLength -= aRead;

                    aRet.Write(aBuf, 0, aRead);
                }
                aIdx++;
            }
            pAcroFields = null;
            aRevision.Close();
            aSigDicitionary = null;
            aByteRange = null;
            aOrigFile.Close();
            aOrigReader.Close();
            aRet.Flush();
            return aRet;
        }

        /// <summary>
        /// Retreives a list of all the fonts in the document
        /// </summary>
        /// <returns>List of FontProperties that contains a font data of each font used</returns>
        public List<FontProperties> GetDocumentFonts()
        {
            List<FontProperties> m_lstFontProps = new List<FontProperties>();
            List<object[]> aFontList = BaseFont.GetDocumentFonts(m_pdfReader);
            foreach (object[] l_objArr in aFontList)
            {
                FontProperties aProperties = new FontProperties();
                PdfDictionary l_pdfDict = (PdfDictionary)PdfReader.GetPdfObject((PrIndirectReference)l_objArr[1]);

                PdfName l_pdfSubType = (PdfName)PdfReader.GetPdfObject(l_pdfDict.Get(PdfName.Subtype));
                PdfName l_pdfBaseFont = (PdfName)PdfReader.GetPdfObject(l_pdfDict.Get(PdfName.Basefont));

                PdfObject l_pdfEnc = PdfReader.GetPdfObject(l_pdfDict.Get(PdfName.Encoding));
                if (l_pdfEnc == null)
                    aProperties.Encoding = "";
                else
                {
                    PdfDictionary l_pdfEncDict = l_pdfEnc as PdfDictionary;
                    aProperties.Encoding = (l_pdfEncDict != null) ? string.Empty : PdfName.DecodeName(l_pdfEnc.ToString());
                }

                aProperties.FontName = PdfName.DecodeName(l_pdfBaseFont.ToString());
                if (aProperties.FontName.Contains("+"))
                    aProperties.FontName = aProperties.FontName.Split('+')[1];
                aProperties.FontType = PdfName.DecodeName(l_pdfSubType.ToString());

                m_lstFontProps.Add(aProperties);
            }
            m_lstFontProps.Reverse();
            return m_lstFontProps;
        }

        /// <summary>
        /// Get a list of all form fields in the document
        /// </summary>
        public void GetFieldsList()
        {
            PDFFormFieldsManager.GetAllFormFields(m_pdfReader);
        }

        /// <summary>
        /// This function is used to get a PdfAnnotation for the given reference
        /// </summary>
        /// <param name="pAnnot"></param>
        /// <returns></returns>
        public PdfAnnotation GetUpdatedAnnotation(PdfAnnotation pAnnot)
        {
            string l_strNM = String.Empty, l_strNMPassed = String.Empty;
            foreach (PdfAnnotation l_pdfAnnot in this.m_lstAnnotations)
            {
                l_strNM = String.Empty;
                l_strNMPassed = String.Empty;
                object l_objNM = ((PdfDictionary)l_pdfAnnot.wrappedAnnotation).Get(PdfName.Nm);
                object l_objNMPassed = ((PdfDictionary)pAnnot.wrappedAnnotation).Get(PdfName.Nm);
                if (l_objNM != null)
                    l_strNM = l_objNM.ToString();
                if (l_objNMPassed != null)
                    l_strNMPassed = l_objNMPassed.ToString();
                if (l_strNM == l_strNMPassed)
                    return l_pdfAnnot;
            }
            return null;
        }


        #endregion
    }
}
