namespace PDFSnS.MelvoraIntegration
{
    /// <summary>
    /// What the collaboration server says about a shared document: its id, its state for this
    /// user and the user's e-mail, and the document's signers (the contacts, groups and blank fields
    /// that MelvoraCollaborationInfoManager reads).
    /// </summary>
    public class MelvoraDocumentInformation
    {
        /// <summary>
        /// The states of a shared document for the user who opens it.
        /// </summary>
        public enum DocumentType
        {
            Draft,
            IHaveApproved,
            Completed,
            WaitingExternalApproval,
            WaitingMyApproval
        }

        public string DocumentID { get; set; }

        public DocumentType DocumentStatus { get; set; }

        public string UserEmail { get; set; }

        /// <summary>The signers' XML in base64, as MelvoraCollaborationInfoManager takes it; may be null.</summary>
        public string ContactInfo { get; set; }

        /// <summary>
        /// Reads the server's DocumentInfo part:
        /// &lt;DocumentInfo Id=".." Status="Draft|..." UserEmail=".."&gt;&lt;ContactInfo&gt;base64&lt;/ContactInfo&gt;&lt;/DocumentInfo&gt;.
        /// An unknown status reads as Draft.
        /// </summary>
        public static MelvoraDocumentInformation Parse(byte[] xml)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(new System.IO.MemoryStream(xml));
            System.Xml.XmlElement root = doc.DocumentElement;
            MelvoraDocumentInformation info = new MelvoraDocumentInformation();
            info.DocumentID = root.GetAttribute("Id");
            info.UserEmail = root.GetAttribute("UserEmail");
            DocumentType status;
            info.DocumentStatus = System.Enum.TryParse(root.GetAttribute("Status"), out status) ? status : DocumentType.Draft;
            System.Xml.XmlNode contactInfo = root.SelectSingleNode("ContactInfo");
            info.ContactInfo = contactInfo == null ? null : contactInfo.InnerText;
            return info;
        }
    }
}
