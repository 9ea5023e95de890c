/*
 * Holds the document rights for one recipient. Every flag starts false and PrintingResolution
 * starts at its enum's zero value. CertificateBasedSealer.Seal turns each true flag into one iText
 * permission bit, so a recipient gets only the rights set to true here.
 */
namespace PDFSnSLib
{
    public class Permissions
    {

        private bool m_AllowPrinting;
        private bool m_AllowContentModification;
        private bool m_AllowDocumentAssembly;
        private bool m_AllowCopyAndExtraction;
        private bool m_AllowFormFilling;
        private bool m_AllowCommenting;
        private bool m_EnableTextAccess;
        private Resolution m_Resolution;

        public bool AllowPrinting
        {
            get { return m_AllowPrinting; }
            set { m_AllowPrinting = value; }
        }

        public bool AllowContentModification
        {
            get { return m_AllowContentModification; }
            set { m_AllowContentModification = value; }
        }

        public bool AllowDocumentAssembly
        {
            get { return m_AllowDocumentAssembly; }
            set { m_AllowDocumentAssembly = value; }
        }

        public bool AllowCopyAndExtraction
        {
            get { return m_AllowCopyAndExtraction; }
            set { m_AllowCopyAndExtraction = value; }
        }

        public bool AllowFormFilling
        {
            get { return m_AllowFormFilling; }
            set { m_AllowFormFilling = value; }
        }

        public bool AllowCommenting
        {
            get { return m_AllowCommenting; }
            set { m_AllowCommenting = value; }
        }

        public bool EnableTextAccess
        {
            get { return m_EnableTextAccess; }
            set { m_EnableTextAccess = value; }
        }

        /// <summary>
        /// Ignored unless AllowPrinting is true; in Seal, Resolution.High maps to full printing and
        /// every other value maps to degraded printing.
        /// </summary>
        public Resolution PrintingResolution
        {
            get { return m_Resolution; }
            set { m_Resolution = value; }
        }

        /// <summary>
        /// A new instance grants nothing, whereas passing null instead of an instance makes Seal
        /// grant every right.
        /// </summary>
        public Permissions()
        {

        }

    }
}
