namespace PDFSnS.MelvoraIntegration
{
    /// <summary>
    /// What the collaboration server says about a shared document: its id, its state for this
    /// user and the user's e-mail. Declared for its callers; issue 14 completes it.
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
    }
}
