/*
 * Encrypts an existing PDF with certificate-based security for a list of recipients and returns
 * the result as bytes. Seal reads the source with iTextSharp and stamps it into a memory buffer.
 * It converts each recipient's .NET certificate to a BouncyCastle one and turns that recipient's
 * Permissions into an iText permission bit mask. It then passes the certificate array and the mask
 * array, which share the same order, to SetEncryption. The algorithm and recipients come from the
 * constructor and can be replaced through the properties before Seal is called.
 */
using System.IO;
using Org.BouncyCastle.X509;
using iTextSharp.text.pdf;



namespace PDFSnSLib
{
    public class CertificateBasedSealer : Sealer
    {
        private Recipient[] m_Recipients;

        public Recipient[] Recipients
        {
            get { return m_Recipients; }
            set { m_Recipients = value; }

        }

        public override EncryptionAlgorithm EncryptionAlgorithm
        {
            get { return encAlgorithm; }
            set { encAlgorithm = value; }
        }

        public CertificateBasedSealer(EncryptionAlgorithm encrypolicyAlg, Recipient[] recipients)
        {
            encAlgorithm = encrypolicyAlg;
            m_Recipients = recipients;
        }

        /// <summary>
        /// beforSegDoc goes to the PdfReader string constructor, which opens it as a file name or
        /// location, not as PDF content.
        /// </summary>
        public override byte[] Seal(string beforSegDoc)
        {
            PdfReader reader = new PdfReader(beforSegDoc);

            using (MemoryStream afterSegDoc = new MemoryStream())
            {
                
                PdfStamper stamper = new PdfStamper(reader, afterSegDoc);

              

                int cryptAlg = 0;

                // AES_128 selects iText's 128-bit AES; every other value, including any added
                // later, gets 128-bit standard encryption.
                switch(encAlgorithm)
                {
                    case EncryptionAlgorithm.AES_128:
                        cryptAlg = PdfWriter.ENCRYPTION_AES_128;
                        break;

                    default:
                        cryptAlg = PdfWriter.STANDARD_ENCRYPTION_128;
                        break;
                }


                //ADD RECIPIENTS

                X509Certificate[] recipientCerts = new X509Certificate[m_Recipients.Length];
                int[] permission = new int[m_Recipients.Length];
                // Mask for a recipient whose Permissions is null: every right the loop below can
                // grant, with full-resolution printing.
                int allowedPermission = PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_MODIFY_CONTENTS | PdfWriter.ALLOW_COPY
                    | PdfWriter.ALLOW_MODIFY_ANNOTATIONS | PdfWriter.ALLOW_FILL_IN | PdfWriter.ALLOW_SCREENREADERS
                    | PdfWriter.ALLOW_ASSEMBLY;

                X509CertificateParser x509Parser = new X509CertificateParser();
                
                
                for (int i = 0; i < m_Recipients.Length; i++)
                {
                    // Re-parses the raw DER bytes because SetEncryption takes BouncyCastle
                    // certificates; index i keeps each certificate paired with its mask.
                    recipientCerts[i] = x509Parser.ReadCertificate(m_Recipients[i].Certificate.RawData);

                    Permissions perm = m_Recipients[i].Permissions;

                    if (perm != null)
                    {
                        //PERMISSION ON PRINTING
                        if (perm.AllowPrinting)
                        {
                            // Example: AllowPrinting true with a non-High resolution,
                            // AllowCopyAndExtraction true and every other flag false gives
                            // ALLOW_DEGRADED_PRINTING | ALLOW_COPY; with AllowPrinting false no
                            // printing bit is set at all.
                            switch (perm.PrintingResolution)
                            {
                                case Resolution.High:
                                    permission[i] |= PdfWriter.ALLOW_PRINTING;
                                    break;

                                default:
                                    permission[i] |= PdfWriter.ALLOW_DEGRADED_PRINTING;
                                    break;
                            }
                        }

                        permission[i] |= perm.AllowContentModification ? PdfWriter.ALLOW_MODIFY_CONTENTS : 0;
                        permission[i] |= perm.AllowCopyAndExtraction ? PdfWriter.ALLOW_COPY : 0;
                        permission[i] |= perm.AllowCommenting ? PdfWriter.ALLOW_MODIFY_ANNOTATIONS : 0;
                        permission[i] |= perm.AllowFormFilling ? PdfWriter.ALLOW_FILL_IN : 0;
                        permission[i] |= perm.AllowDocumentAssembly ? PdfWriter.ALLOW_ASSEMBLY : 0;
                        permission[i] |= perm.EnableTextAccess ? PdfWriter.ALLOW_SCREENREADERS : 0;
                    }
                    else
                        permission[i] = allowedPermission;

                }

                stamper.SetEncryption(recipientCerts, permission, cryptAlg);

                // Close writes the encrypted document into the stream, so ToArray has to come
                // after it or the buffer would be incomplete.
                stamper.Close();
                return afterSegDoc.ToArray();
            }
        }


    }
}
