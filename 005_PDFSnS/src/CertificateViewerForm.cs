/*
 * Builds the trust viewer from properties that the caller sets before showing the form. Load turns
 * TrustStatus, the clock source, the validation time and each chain status other than NoError into
 * the top label. It then fills the list with the chain and selects the last entry. That selection
 * raises SelectedIndexChanged, which writes the chosen certificate's fields into the text box,
 * takes the policy result at the same list index and adds each revocation entry whose name matches
 * the certificate's subject. A null chain, status array, policy array or revocation dictionary is
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using PDFSnSLib;
using TrustStatus = PDFSnSLib.TrustStatus;

namespace PDFSnS
{
    /// <summary>
    /// Shows a certificate chain with its trust, policy and revocation results: the chain from
    /// the root down on the left, the details of the certificate selected on the right.
    /// </summary>
    public class CertificateViewerForm : Form
    {
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;

        private ListBox lstChain;
        private TextBox txtDetails;
        private Label lblTrust;
        private Button btnClose;

        public CertificateViewerForm()
        {
            InitializeComponent();
        }

        public TrustStatus TrustStatus { get; set; }

        /// <summary>
        /// The chain from the root down to the certificate.
        /// </summary>
        public List<X509Certificate2> CertChain { get; set; }

        public X509ChainStatus[] ChainStatus { get; set; }

        /// <summary>
        /// The policy checks' results, in the chain's order.
        /// </summary>
        public PolicyCheckingResult[] PolicyCheckingResults { get; set; }

        /// <summary>
        /// The time at which the chain was validated.
        /// </summary>
        public DateTime DateTime { get; set; }

        public SignatureClock DateTimeFrom { get; set; }

        public RevocationDetailSource RevocationDetailFrom { get; set; }

        public Dictionary<X500DN, RevocationDetail> RevDetails { get; set; }

        private void CertificateViewerForm_Load(object sender, EventArgs e)
        {
            // Any status other than Trusted, not only an explicit failure, gives the not-trusted
            // text.
            StringBuilder trust = new StringBuilder(PLM[TrustStatus == TrustStatus.Trusted ? "CVF_LBL_TRUSTED" : "CVF_LBL_NOT_TRUSTED"]);
            // Only TSAClock reads as the timestamp's time; every other clock source reads as
            // signing time.
            trust.Append(" " + PLM[DateTimeFrom == SignatureClock.TSAClock ? "CVF_LBL_AT_TIMESTAMP" : "CVF_LBL_AT_SIGNING_TIME"] + " " + DateTime);
            if (ChainStatus != null)
                foreach (X509ChainStatus status in ChainStatus)
                    if (status.Status != X509ChainStatusFlags.NoError)
                        trust.Append(Environment.NewLine + status.StatusInformation);
            lblTrust.Text = trust.ToString();
            if (CertChain != null)
                foreach (X509Certificate2 certificate in CertChain)
                    lstChain.Items.Add(new PDFSnSSigningfrm.CertificateItem(certificate));
            // Selecting the last item, the certificate itself given the root-down order, raises
            // SelectedIndexChanged, so the details appear without a click; an empty chain leaves
            // nothing selected and the box empty.
            if (lstChain.Items.Count > 0)
                lstChain.SelectedIndex = lstChain.Items.Count - 1;
        }

        /// <summary>
        /// The selected certificate's fields, its policy check and its revocation status.
        /// </summary>
        private void lstChain_SelectedIndexChanged(object sender, EventArgs e)
        {
            PDFSnSSigningfrm.CertificateItem item = lstChain.SelectedItem as PDFSnSSigningfrm.CertificateItem;
            // Null when nothing is selected, so the box keeps its previous text.
            if (item == null)
                return;
            X509Certificate2 certificate = item.Certificate;
            StringBuilder details = new StringBuilder();
            details.AppendLine(PLM["CVF_LBL_SUBJECT"] + ": " + certificate.Subject);
            details.AppendLine(PLM["CVF_LBL_ISSUER"] + ": " + certificate.Issuer);
            details.AppendLine(PLM["CVF_LBL_SERIAL"] + ": " + certificate.SerialNumber);
            details.AppendLine(PLM["CVF_LBL_VALID_FROM"] + ": " + certificate.NotBefore);
            details.AppendLine(PLM["CVF_LBL_VALID_TO"] + ": " + certificate.NotAfter);
            details.AppendLine(PLM["CVF_LBL_THUMBPRINT"] + ": " + certificate.Thumbprint);
            int index = lstChain.SelectedIndex;
            // Policy results are matched by list position, so they must follow CertChain's order;
            // a shorter array just drops the line for later entries, e.g. three certificates and
            // two results show no policy for the third.
            if (PolicyCheckingResults != null && index < PolicyCheckingResults.Length)
                details.AppendLine(PLM["CVF_LBL_POLICY"] + ": " + PolicyCheckingResults[index]);
            // The dictionary is searched entry by entry, comparing each key by Equals with a new
            // X500DN of the subject; every match adds a line, and all of them name the same source
            // in parentheses.
            if (RevDetails != null)
                foreach (KeyValuePair<X500DN, RevocationDetail> revocation in RevDetails)
                    if (revocation.Key.Equals(new X500DN(certificate.SubjectName)))
                        details.AppendLine(PLM["CVF_LBL_REVOCATION"] + " (" + RevocationDetailFrom + "): " + revocation.Value.RevStatus
                            + (string.IsNullOrEmpty(revocation.Value.ErrorMessage) ? string.Empty : " " + revocation.Value.ErrorMessage));
            txtDetails.Text = details.ToString();
        }

        /// <summary>
        /// The details box, which fills, is added first so that it gets only the space left by the
        /// docked label, list and button; the close button's Cancel result, also used as
        /// CancelButton, closes the form on a click or Esc.
        /// </summary>
        private void InitializeComponent()
        {
            lstChain = new ListBox();
            txtDetails = new TextBox();
            lblTrust = new Label();
            btnClose = new Button();

            lblTrust.Dock = DockStyle.Top;
            lblTrust.Height = 40;
            lblTrust.Padding = new Padding(6);
            lstChain.Dock = DockStyle.Left;
            lstChain.Width = 200;
            lstChain.SelectedIndexChanged += lstChain_SelectedIndexChanged;
            txtDetails.Dock = DockStyle.Fill;
            txtDetails.Multiline = true;
            txtDetails.ReadOnly = true;
            txtDetails.ScrollBars = ScrollBars.Vertical;
            btnClose.Text = PLM["BTN_CLOSE"];
            btnClose.Dock = DockStyle.Bottom;
            btnClose.DialogResult = DialogResult.Cancel;

            Text = PLM["CVF_TITLE"];
            CancelButton = btnClose;
            ClientSize = new System.Drawing.Size(600, 320);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(txtDetails);
            Controls.Add(lstChain);
            Controls.Add(lblTrust);
            Controls.Add(btnClose);
            Load += CertificateViewerForm_Load;
        }
    }
}
