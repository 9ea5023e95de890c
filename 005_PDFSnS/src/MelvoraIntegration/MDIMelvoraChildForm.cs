using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Com.Dallanix.ADSS.Client.API.GoSign.Protocol;
using PDFSnS.MelvoraIntegration.MelvoraTransactions;

namespace PDFSnS.MelvoraIntegration
{
    /// <summary>
    /// The window of a document shared through the collaboration server: it saves, saves as and
    /// rotates through the server, and reports back to the browser window it came from. The
    /// document is kept in a file of its own in the temp folder (one per version); each exchange
    /// with the server runs as a GoSign transaction on the browser's session:
    /// - Save: the blank fields and their signers go back as "update" when the collaboration info
    ///   changed; the document goes back as "upload" when it holds signatures it was downloaded
    ///   without (signed here), else as "modify" when it changed.
    /// - A click on a blank field that the user may sign (the document's signing order) signs it
    ///   on the server ("signing"); any other field is signed here as in a plain document.
    /// - Verify asks the server ("verify").
    /// A reply's document reopens through the browser window, with the collaboration info kept.
    /// </summary>
    public class MDIMelvoraChildForm : MDIChildForm
    {
        private static NLog.Logger _melvoraLogger = NLog.LogManager.GetLogger("MelvoraBrowserForm");
        private readonly SettingsToRestore _restoreVals;
        private byte[] _synchronisedBytes;
        private int _synchronisedSignatures;
        private bool _reopening;
        private string _currentFile;

        public MDIMelvoraChildForm(byte[] pdfBytes, MelvoraDocumentInformation docInfo, SettingsToRestore restoreVals)
            : base(WriteVersion(pdfBytes, docInfo.DocumentID))
        {
            MelvoraDocInfo = docInfo;
            _restoreVals = restoreVals ?? new SettingsToRestore();
            if (_restoreVals.MelvoraCollaboratorInfoMgr == null)
                _restoreVals.MelvoraCollaboratorInfoMgr = new MelvoraCollaborationInfoManager(docInfo.ContactInfo, docInfo.UserEmail);
            _synchronisedBytes = pdfBytes;
            _synchronisedSignatures = CountSignatures(pdfBytes);
            _currentFile = PDFRenderer.FileName;
            Text = docInfo.DocumentID + ".pdf";
            FormClosed += new FormClosedEventHandler(MDIMelvoraChildForm_FormClosed);
        }

        /// <summary>The tab is named after the shared document, not after its file in the temp folder.</summary>
        protected override void MDIChildForm_Load(object sender, EventArgs e)
        {
            base.MDIChildForm_Load(sender, e);
            Text = MelvoraDocInfo.DocumentID + ".pdf";
        }

        public MelvoraBrowserForm MelvoraBrowserRef { get; set; }

        public MelvoraDocumentInformation MelvoraDocInfo { get; set; }

        /// <summary>The document's signers and blank fields.</summary>
        public MelvoraCollaborationInfoManager CollaborationInfoManager
        {
            get { return _restoreVals.MelvoraCollaboratorInfoMgr; }
        }

        /// <summary>Why the last exchange with the server failed; null after a success.</summary>
        public string LastError { get; private set; }

        /// <summary>
        /// The document as this window holds it now: its file, or, without a browser window to
        /// reopen through, the last version that the server sent.
        /// </summary>
        public byte[] CurrentPdfBytes
        {
            get { return File.ReadAllBytes(_currentFile); }
        }

        public void SaveMelvoraPDF()
        {
            if (!SaveToServer())
                MessageBox.Show(LastError, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Sends what changed (see the class); false with LastError when the server refused or didn't answer.</summary>
        public bool SaveToServer()
        {
            LastError = null;
            MelvoraCollaborationInfoManager info = CollaborationInfoManager;
            if (info.CollaborationInfoModified())
            {
                UpdateDocumentTransaction update = new UpdateDocumentTransaction(_melvoraLogger, MelvoraDocInfo.DocumentID, info.getBlankFieldsForMelvoraUpdate(), DownloadWorkflowTransaction.WorkflowId);
                update.SessionCookie = SessionCookie;
                if (!Run(update))
                    return false;
                info.UpdateCollabInfoAfterMelvoRaUpdate();
            }

            byte[] current = CurrentPdfBytes;
            if (_synchronisedBytes != null && current.SequenceEqual(_synchronisedBytes))
                return true;
            byte[] reply;
            if (CountSignatures(current) > _synchronisedSignatures)
            {
                UploadDocumentTransaction upload = new UploadDocumentTransaction(_melvoraLogger, MelvoraDocInfo.DocumentID, current, DownloadWorkflowTransaction.WorkflowId);
                upload.SessionCookie = SessionCookie;
                if (!Run(upload))
                    return false;
                reply = upload.ResponsePdfBytes;
            }
            else
            {
                ModifyDocumentTransaction modify = new ModifyDocumentTransaction(_melvoraLogger, MelvoraDocInfo.DocumentID, current, DownloadWorkflowTransaction.WorkflowId);
                modify.SessionCookie = SessionCookie;
                if (!Run(modify))
                    return false;
                reply = modify.ResponsePdfBytes;
            }
            _restoreVals.NonBlankFieldModifications = false;
            _restoreVals.AnnotationEdited = false;
            Reopen(reply ?? current);
            return true;
        }

        /// <summary>Saves a copy of the document as it is now to a file of the user's choice.</summary>
        public void SaveAsMelvoraPDF()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "PDF (*.pdf)|*.pdf";
            dialog.FileName = Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
                File.WriteAllBytes(dialog.FileName, CurrentPdfBytes);
        }

        /// <summary>Rotates the pages here (the program's rotation); Save sends the result.</summary>
        public void RotateMelvoraPdf(int angle)
        {
            RotatePDF(angle);
            _restoreVals.NonBlankFieldModifications = true;
        }

        /// <summary>Signs the document on the server; false with LastError when that failed.</summary>
        public bool ServerSignMelvoraPDF()
        {
            LastError = null;
            ServerSigningTransaction signing = new ServerSigningTransaction(_melvoraLogger, MelvoraDocInfo.DocumentID, new SigningParameters(), DownloadWorkflowTransaction.WorkflowId);
            signing.SessionCookie = SessionCookie;
            if (!Run(signing) || signing.SignedPdfBytes == null)
            {
                LastError = LastError ?? PSSLanguageManager.Instance["MELVORA_MSG_NO_ANSWER"];
                return false;
            }
            Reopen(signing.SignedPdfBytes);
            return true;
        }

        /// <summary>The server's verdict on each signature, as "id: status"; null with LastError when that failed.</summary>
        public List<string> VerifyMelvoraSignatures()
        {
            LastError = null;
            VerifySignaturesTransaction verify = new VerifySignaturesTransaction(_melvoraLogger, MelvoraDocInfo.DocumentID, new List<Signature> { new Signature() }, DownloadWorkflowTransaction.WorkflowId);
            verify.SessionCookie = SessionCookie;
            if (!Run(verify) || verify.SigVerifyInfoList == null)
            {
                LastError = LastError ?? PSSLanguageManager.Instance["MELVORA_MSG_NO_ANSWER"];
                return null;
            }
            List<string> lines = new List<string>();
            foreach (SignatureVerifyInfo info in verify.SigVerifyInfoList)
                lines.Add(info.GetId() + ": " + info.GetAssertionStatus());
            return lines;
        }

        /// <summary>Signatures of a shared document are verified by the server.</summary>
        public override void VerifySignatures()
        {
            List<string> lines = VerifyMelvoraSignatures();
            MessageBox.Show(lines == null ? LastError : string.Join(Environment.NewLine, lines.ToArray()), PDFSnSUtils.ApplicationName,
                MessageBoxButtons.OK, lines == null ? MessageBoxIcon.Error : MessageBoxIcon.Information);
        }

        /// <summary>
        /// A new blank field: the user picks its signers (contacts or a group) first, then the
        /// field is drawn into the document as in a plain one.
        /// </summary>
        internal override void pnlPDFViewer_BlankSigCreated(int[] PageNumbers, string SignatureName, Rectangle BlankSigBounds, PrefferedSigLocInfo prefferedSigLocInfo)
        {
            string name = AskBlankFieldSigners(SignatureName, BlankSigBounds, PageNumbers.Length > 0 ? PageNumbers[0] : 1);
            if (name != null)
                base.pnlPDFViewer_BlankSigCreated(PageNumbers, name, BlankSigBounds, prefferedSigLocInfo);
        }

        /// <summary>
        /// Shows MelvoraBlankFieldCreationForm for a new field and records its signers in the
        /// collaboration info; the field's name, or null when cancelled.
        /// </summary>
        public string AskBlankFieldSigners(string suggestedName, Rectangle bounds, int page)
        {
            MelvoraCollaborationInfoManager info = CollaborationInfoManager;
            MelvoraBlankFieldCreationForm form = new MelvoraBlankFieldCreationForm(suggestedName ?? "", info,
                name => info.GetBlankField(name) != null);
            if (form.ShowDialog(this) != DialogResult.OK)
                return null;
            info.AddNewBlankField(new MelvoraBlankFieldInfo(form.FieldName, -1, true, bounds, page), form.SelectedContacts);
            return form.FieldName;
        }

        /// <summary>A blank field that the user may sign now is signed on the server.</summary>
        internal override void PnlPDFViewer_BlankSigFieldClicked(string BlankSigFieldName, Rectangle sigBounds, int PageNumber)
        {
            if (!string.IsNullOrEmpty(MelvoraDocInfo.UserEmail)
                && CollaborationInfoManager.CanSignField(BlankSigFieldName, MelvoraDocInfo.UserEmail) == MelvoraCollaborationInfoManager.CanSignFieldEnum.CanSign)
            {
                if (!ServerSignMelvoraPDF())
                    MessageBox.Show(LastError, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            base.PnlPDFViewer_BlankSigFieldClicked(BlankSigFieldName, sigBounds, PageNumber);
        }

        private string SessionCookie
        {
            get { return MelvoraBrowserRef == null ? null : MelvoraBrowserRef.SessionCookie; }
        }

        // Runs a transaction on this thread; a refusal keeps the server's message, no answer the program's own.
        private bool Run(MelvoraTransaction transaction)
        {
            try
            {
                transaction.SendReceive(false);
            }
            catch (Exception ex)
            {
                _melvoraLogger.Debug("Transaction failed: " + ex.Message);
            }
            if (transaction.ResultMajor)
                return true;
            LastError = string.IsNullOrEmpty(transaction.ResultMessage) ? PSSLanguageManager.Instance["MELVORA_MSG_NO_ANSWER"] : transaction.ResultMessage;
            return false;
        }

        // The reply's document replaces this window: the browser opens it anew with the same collaboration info.
        private void Reopen(byte[] pdfBytes)
        {
            _synchronisedBytes = pdfBytes;
            _synchronisedSignatures = CountSignatures(pdfBytes);
            if (MelvoraBrowserRef == null || MdiParent == null)
            {
                _currentFile = WriteVersion(pdfBytes, MelvoraDocInfo.DocumentID);
                return;
            }
            MelvoraBrowserForm browser = MelvoraBrowserRef;
            _reopening = true;
            Close();
            browser.OnMDIMelvoraChildClose(pdfBytes, MelvoraDocInfo, _restoreVals);
        }

        private void MDIMelvoraChildForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!_reopening && MelvoraBrowserRef != null && !MelvoraBrowserRef.IsDisposed)
                MelvoraBrowserRef.OnMDIMelvoraChildClose(null, MelvoraDocInfo, _restoreVals);
        }

        private static int _version;

        // Each version of a document gets a file of its own: the renderer of the previous one keeps it open.
        private static string WriteVersion(byte[] pdfBytes, string docId)
        {
            string folder = Path.Combine(Path.GetTempPath(), "Melvora");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, docId + "_" + System.Threading.Interlocked.Increment(ref _version) + ".pdf");
            File.WriteAllBytes(path, pdfBytes);
            return path;
        }

        private static int CountSignatures(byte[] pdfBytes)
        {
            try
            {
                return new iTextSharp.text.pdf.PdfReader(pdfBytes).AcroFields.GetSignatureNames().Count;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
