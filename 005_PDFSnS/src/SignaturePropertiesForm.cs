/*
 * Shows one signature field's validation results in a tabbed dialog, with Summary, Document,
 * Signer, Date/Time and Legal tabs. The constructor puts localized text on the fixed controls. The
 * Load handler then fills each tab from the SignatureFieldProperties held in _signature. Summary
 * is filled last because it copies images and texts from controls the other tabs have just set.
 * Two buttons open a CertificateViewerForm, one for the signer's chain and one for the timestamp
 * authority's chain. Validate Signature closes the dialog with DialogResult.Retry.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using PDFSnSLib;

using PDFSnS.XML;
using TrustStatus = PDFSnSLib.TrustStatus;

#endregion

namespace PDFSnS
{
    public partial class SignaturePropertiesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Must be set through the second constructor or the Signature property before the form
        /// loads, because the Load handler and both certificate handlers read it without a null
        /// check.
        /// </summary>
        SignatureFieldProperties _signature;
        /// <summary>
        /// Read only when the signer's certificate is shown, so it must be assigned before either
        /// Show Certificate button on the Summary or Signer tab is clicked.
        /// </summary>
        PDFSnSPreferences _preferences;

        public SignatureFieldProperties Signature
        {
            get { return _signature; }
            set { _signature = value; }
        }

        public PDFSnSPreferences Preferences
        {
            get { return _preferences; }
            set { _preferences = value; }
        }

        /// <summary>
        /// Shared language manager; every user-visible string comes from its indexer by resource
        /// key.
        /// </summary>
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;

        #region Construction & Destruction

        public SignaturePropertiesForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs in the constructor, before Load can remove the Legal page, so the fixed indexes
            // 0 to 4 used inside still match the five designer pages.
            SetLanguageSpecificText();
        }

        public SignaturePropertiesForm(SignatureFieldProperties signature)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _signature = signature;
            SetLanguageSpecificText();
        }

        #endregion

        #region Event Handlers

        private void SignaturePropertiesForm_Load(object sender, System.EventArgs e)
        {
            // Order matters: InitializeSummaryTab reads pictures, labels and the date text set by
            // the Document, Signer and Date/Time steps, and may overwrite the Document tab's
            // status.
            InitializeDocumentTab();
            InitializeSignerTab();
            InitializeDateTimeTab();
            InitializeLegalTab();
            InitializeSummaryTab();

            // A null or empty legal text removes the Legal page entirely instead of leaving it
            // blank.
            if (string.IsNullOrEmpty(_signature.LegalText))
                tabSignatureProperties.TabPages.Remove(tabpageLegal);
        }

        private void SetLanguageSpecificText()
        {
            this.Text = PLM["TTL_SIGNATURE_PROPERTIES"];

            // Tabs
            tabSignatureProperties.TabPages[0].Text = PLM["FRM_SIG_PROP_TAB_SUMMARY"];
            // Indexes follow the order the designer adds pages: Summary, Document, Signer,
            // Date/Time, Legal.
            tabSignatureProperties.TabPages[1].Text = PLM["FRM_SIG_PROP_TAB_DOCUMENT"];
            tabSignatureProperties.TabPages[2].Text = PLM["FRM_SIG_PROP_TAB_SIGNER"];
            tabSignatureProperties.TabPages[3].Text = PLM["FRM_SIG_PROP_TAB_DATETIME"];
            tabSignatureProperties.TabPages[4].Text = PLM["FRM_SIG_PROP_TAB_LEGAL"];

            // Tab: Summary
            lblSignedBy.Text = PLM["FRM_SIG_PROP_LBL_SIGNED_BY"];
            lblReason.Text = PLM["FRM_SIG_PROP_LBL_REASON"];
            lblDate.Text = PLM["FRM_SIG_PROP_LBL_DATE"];
            lblLocation.Text = PLM["FRM_SIG_PROP_LBL_LOCATION"];
            grpboxSummary.Text = PLM["FRM_SIG_PROP_GRP_VALIDITY_SUMMARY"];
            btnShowCertificate.Text = PLM["FRM_SIG_PROP_BTN_SHOW_CERTIFICATE"];

            // Tab: Documents
            grpBoxDocVersioning.Text = PLM["FRM_SIG_PROP_GRP_DOC_VERSIONING"];

            // Tab: Signer
            lblSigner.Text = PLM["FRM_SIG_PROP_LBL_SIGNED_BY"];
            // Signer tab reuses the same "signed by" key as the summary label.
            lblViewSignerCertificate.Text = PLM["FRM_SIG_PROP_LBL_SHOW_CERT_FOR_INFO_VALIDITY"];
            gbValidityDetails.Text = PLM["FRM_SIG_PROP_GRP_VALIDITY_DETAILS"];
            btnShowSignerCert.Text = PLM["FRM_SIG_PROP_BTN_SHOW_CERTIFICATE"];
            lblSignerContactInfo.Text = PLM["FRM_SIG_PROP_LBL_SIGNER_CONTACT_INFO"];

            // Tab: Date/Time
            lblDateTime_Date.Text = PLM["FRM_SIG_PROP_LBL_DATE"];
            gbTimestamp.Text = PLM["FRM_SIG_PROP_GRP_TIMESTAMP"];
            btnShowTSACert.Text = PLM["FRM_SIG_PROP_BTN_SHOW_CERTIFICATE"];
            lblViewTSAuthorityCertificate.Text = PLM["FRM_SIG_PROP_LBL_TS_DETAILS"];
            lblTSA.Text = PLM["FRM_SIG_PROP_LBL_TS_AUTHORITY"];

            // Tab: Legal
            lblLegalNotice.Text = PLM["FRM_SIG_PROP_LBL_LEGAL_NOTICE"];

            // Controls
            btnValidateSignature.Text = PLM["FRM_SIG_PROP_BTN_VALIDATE_SIGNATURE"];
            // Close button text reuses a key from another dialog.
            btnClose.Text = PLM["BTN_DLG_HISTORY_CLOSE"];
        }

        #region Tab Initializations

        /// <summary>
        /// Initializes the Document Tab
        /// </summary>
        private void InitializeDocumentTab()
        {
            // Both flags of this object decide which of the four cases below is shown, and the
            // Summary tab later reads the same flags again.
            DocumentProperties document = _signature.Document;

            lblDocumentVerStatic.Text = PLM["FRM_SIG_PROP_TAB_DOCUMENT_LBL_DOCUMENT_VERSION"];
            // Builds e.g. "<revision text> 2 <of text> 3" for RevisionNo 2 and TotalRevisions 3,
            // each part joined with a single space.
            lblDocumentRevision.Text = PLM["FRM_SIG_PROP_TAB_DOCUMENT_LBL_DOCUMENT_REVISION"] + " " +
                document.RevisionNo.ToString() + " " + PLM["PSM_NUM_OF_NUM"] + " " + document.TotalRevisions.ToString();

            // Both picture boxes always receive the same image here; only the two label texts can
            // differ, as in the subsequent-changes case.
            if (!document.DocumentModified)
            {
                if (!document.RevisionModified)
                {
                    // Nothing changed at all: tick on both the document and the revision.
                    pbDocumentRevision.Image = pbDocumentStatus.Image = PDFSnS.Properties.Resources.small_tick_16x16;
                    lblDocumentStatus.Text = PLM["FRM_SIG_PROP_TAB_DOC_LBL_DOC_STATUS_VALID"];
                    lblRevisionStatus.Text = PLM["FRM_SIG_PROP_TAB_DOC_LBL_REV_STATUS_VALID"];
                }
                else
                {
                    // Signed revision altered while the document flag is clear: shown the same as
                    // a fully altered document.
                    pbDocumentRevision.Image = pbDocumentStatus.Image = PDFSnS.Properties.Resources.cross_16x16;
                    lblDocumentStatus.Text = PLM["FRM_SIG_PROP_TAB_DOC_LBL_DOC_STATUS_ALTERED"];
                    lblRevisionStatus.Text = PLM["FRM_SIG_PROP_TAB_DOC_LBL_REV_STATUS_ALTERED"];
                }

            }
            else
            {
                if (!document.RevisionModified)
                {
                    // Signed revision intact but later changes exist: warning tick on both boxes,
                    // the document label says subsequent changes while the revision label still
                    // reports valid.
                    pbDocumentRevision.Image = pbDocumentStatus.Image = PDFSnS.Properties.Resources.tick_excalmation_16x16;
                    lblDocumentStatus.Text = PLM["FRM_SIG_PROP_TAB_DOC_LBL_REVISION_STATUS_SUBSEQUENT_CHANGES"];
                    lblRevisionStatus.Text = PLM["FRM_SIG_PROP_TAB_DOC_LBL_REV_STATUS_VALID"];
                }
                else
                {
                    // Signed revision altered: a cross no matter what else changed.
                    pbDocumentRevision.Image = pbDocumentStatus.Image = PDFSnS.Properties.Resources.cross_16x16;
                    lblDocumentStatus.Text = PLM["FRM_SIG_PROP_TAB_DOC_LBL_DOC_STATUS_ALTERED"];
                    lblRevisionStatus.Text = PLM["FRM_SIG_PROP_TAB_DOC_LBL_REV_STATUS_ALTERED"];
                }
            }

        }

        /// <summary>
        /// Turns one policy-check result into localized text; Successful and any value not listed
        /// give an empty string, which leaves the trust label blank.
        /// </summary>
        private string GetPolicyCheckingResultText(PolicyCheckingResult policyCheckingResult)
        {
            switch (policyCheckingResult)
            {
                case PolicyCheckingResult.SignerNotEndEntity:
                    return PLM["CV_EXTENSION_CHECKING_RULE_SIGNER_NOT_IN_ENDENTITY"];
                case PolicyCheckingResult.NonRepudiationUsageNotInEndEntity:
                    return PLM["CV_EXTENSION_CHECKING_RULE_NON_REPUDATION_NOT_IN_ENDENTITY"];
                case PolicyCheckingResult.DigitalSignatureUsageNotInEndEntity:
                    return PLM["CV_EXTENSION_CHECKING_RULE_DIGITALSIGNATURE_NOT_IN_END_ENTITY"];
                case PolicyCheckingResult.KeyCertSignUsageNotInCA:
                    return PLM["CV_EXTENSION_CHECKING_RULE_KEY_CERT_USAGE_NOT_IN_CA"];
                case PolicyCheckingResult.CertificatePolicyNotAcceptable:
                    return PLM["CV_EXTENSION_CHECKING_CERTIFICATE_POLICY_NOT_ACCEPTABLE"];
                case PolicyCheckingResult.UnknownCriticalExtension:
                    return PLM["CV_EXTENSION_CHECKING_RULE_UNKNOWN_CRITICAL_EXTENSION"];
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Initializes the Signer Tab
        /// </summary>
        private void InitializeSignerTab()
        {
            // Each branch below sets the trust, revocation and identity rows together, and the
            // Summary tab copies the identity row.
            SignerProperties signer = _signature.Signer;

            // The same name is also copied into the summary's "signed by" box.
            txtSigner.Text = signer.Name;

            // Any status other than Trusted, including unknown values, takes the else branch with
            // question marks.
            if (signer.TrustStatus == TrustStatus.Trusted)
            {
                pbSignerTrustStatus.Image = PDFSnS.Properties.Resources.small_tick_16x16;
                lblSignerTrustStatus.Text = PLM["FRM_SIG_PROP_TAB_SIGNER_LBL_SIGNER_TRUST_STATUS_SUCCESSFUL"];

                // A null dictionary is treated as revocation checking switched off. This is
                // distinct from checking that ran and returned Unknown.
                Dictionary<X500DN, RevocationDetail> revocationDetails = signer.RevocationDetails;

                if (revocationDetails == null)
                {
                    pbSignerRevocationStatus.Image = PDFSnS.Properties.Resources.question_mark_16x16;
                    lblSignerRevocationStatus.Text = PLM["FRM_SIG_PROP_TAB_SIGNER_LBL_SIGNER_REV_STATUS_DISABLED"];
                    // Identity keeps a tick even without revocation data, but with the "unknown"
                    // text.
                    pbSignerIdentity.Image = PDFSnS.Properties.Resources.small_tick_16x16;
                    lblSignerIdentity.Text = PLM["FRM_SIG_PROP_TAB_SIGNER_LBL_SIGNER_IDENTITY_UNKNOWN"];
                }
                else
                {
                    // A ChainRevocationStatus outside these three cases leaves the designer's
                    // default images and texts in place.
                    switch (signer.ChainRevocationStatus)
                    {
                        case RevocationStatus.Good:
                            pbSignerRevocationStatus.Image = PDFSnS.Properties.Resources.small_tick_16x16;
                            lblSignerRevocationStatus.Text = PLM["FRM_SIG_PROP_TAB_SIGNER_LBL_SIGNER_REV_STATUS_VALID"];
                            pbSignerIdentity.Image = PDFSnS.Properties.Resources.small_tick_16x16;
                            lblSignerIdentity.Text = PLM["FRM_SIG_PROP_TAB_SIGNER_LBL_SIGNER_IDENTITY_GOOD_TRUSTED"];
                            break;
                        case RevocationStatus.Revoked:
                            pbSignerRevocationStatus.Image = PDFSnS.Properties.Resources.cross_16x16;
                            lblSignerRevocationStatus.Text = PLM["FRM_SIG_PROP_TAB_SIGNER_LBL_SIGNER_REV_STATUS_REVOKED"];
                            pbSignerIdentity.Image = PDFSnS.Properties.Resources.cross_16x16;
                            lblSignerIdentity.Text = PLM["FRM_SIG_PROP_TAB_SIGNER_LBL_SIGNER_IDENTITY_REVOKED"];
                            break;
                        case RevocationStatus.Unknown:
                            pbSignerRevocationStatus.Image = PDFSnS.Properties.Resources.question_mark_16x16;
                            lblSignerRevocationStatus.Text = PLM["FRM_SIG_PROP_TAB_SIGNER_LBL_SIGNER_REV_STATUS_UNKNOWN"];
                            pbSignerIdentity.Image = PDFSnS.Properties.Resources.question_mark_16x16;
                            lblSignerIdentity.Text = PLM["FRM_SIG_PROP_TAB_SIGNER_LBL_SIGNER_IDENTITY_UNKNOWN_NOT_TRUSTED"];
                            break;
                    }
                }

            } else
            {
                pbSignerTrustStatus.Image = PDFSnS.Properties.Resources.question_mark_16x16;

                // A chain status array takes precedence over policy results; only its first
                // entry's text is shown, so it must hold at least one element.
                if (signer.ChainStatus != null)
                {
                    lblSignerTrustStatus.Text = signer.ChainStatus[0].StatusInformation;
                } else
                {
                    // Starts as Successful so that a null or all-successful result list yields the
                    // empty text from GetPolicyCheckingResultText.
                    PolicyCheckingResult policyCheckingResult = PolicyCheckingResult.Successful;

                    if (signer.PolicyCheckingResults != null)
                    foreach (PolicyCheckingResult result in signer.PolicyCheckingResults)
                    {
                        // The last non-successful result in enumeration order wins; for
                        // [Successful, SignerNotEndEntity, UnknownCriticalExtension] the label
                        // shows the unknown-critical-extension text.
                        if (result != PolicyCheckingResult.Successful)
                            policyCheckingResult = result;
                    }

                    lblSignerTrustStatus.Text = GetPolicyCheckingResultText(policyCheckingResult);
                }

                // An untrusted chain always reports no revocation check, whatever revocation data
                // exists.
                pbSignerRevocationStatus.Image = PDFSnS.Properties.Resources.question_mark_16x16;
                lblSignerRevocationStatus.Text = PLM["FRM_SIG_PROP_TAB_SIGNER_LBL_SIGNER_REV_STATUS_NO_REVOCATION"];

                pbSignerIdentity.Image = PDFSnS.Properties.Resources.question_mark_16x16;
                lblSignerIdentity.Text = PLM["FRM_SIG_PROP_TAB_SIGNER_LBL_SIGNER_IDENTITY_UNKNOWN_PCERT_NOTTRUSTED"];

            }

            
            // Set for every trust outcome, after the branches.
            txtContactInfo.Text = signer.ContactInfo;
        }

        /// <summary>
        /// Initializes the Date/Time Tab
        /// </summary>
        private void InitializeDateTimeTab()
        {
            // Defaults below assume the signer's own clock; only a TSA clock changes them.
            DateTimeProperties date = _signature.DateTime;

            pbDateTime.Image = PDFSnS.Properties.Resources.note;
            lblDateTime.Text = PLM["FRM_SIG_PROP_TAB_DT_LBL_DATE_TIME_SIGNER_COMPUTER"];
            // This text is later copied to the summary's date box, so whatever this method leaves
            // here is what the summary shows.
            txtDateTime.Text = PDFSnSUtils.FromDateToString(date.DateTime);

            // For any clock source other than TSAClock the timestamp group stays hidden, which
            // also keeps btnShowTSACert out of reach.
            if (date.DateTimeFrom == SignatureClock.TSAClock)
            {

                // An untrusted timestamp, or a TSA chain whose revocation status is anything but
                // Good, hides the date. The not-available text then also reaches the
                // summary's date box.
                if (date.TimestampStatus == TrustStatus.NotTrusted || date.TSAChainRevocationStatus != RevocationStatus.Good)
                {
                    pbDateTime.Image = PDFSnS.Properties.Resources.note;
                    lblDateTime.Text = PLM["FRM_SIG_PROP_TAB_DT_LBL_DATE_TIME_TS_NOT_VERIFIED"];
                    txtDateTime.Text = PLM["FRM_SIG_PROP_TAB_DT_TXT_DATE_TIME_NOT_AVAILABLE"];
                    gbTimestamp.Visible = true;

                    // Shows the simple name of the chain's first certificate, so a TSA clock
                    // implies a chain with at least one entry.
                    txtTSA.Text = date.TSACertificateChain[0].GetNameInfo(X509NameType.SimpleName, false);
                }
                else  // trusted timestamp
                {

                    // Any TimestampStatus other than NotTrusted with a Good TSA revocation status
                    // lands here; the signed date from above stays visible.
                    pbDateTime.Image = PDFSnS.Properties.Resources.sign_TimeStamp2;
                    lblDateTime.Text = PLM["FRM_SIG_PROP_TAB_DT_LBL_DATE_TIME_SIG_TS_BY_TS_AUTH"];
                    gbTimestamp.Visible = true;

                    txtTSA.Text = date.TSACertificateChain[0].GetNameInfo(X509NameType.SimpleName, false);
                }

            }
        }

        /// <summary>
        /// Initializes the Legal Tab
        /// </summary>
        private void InitializeLegalTab()
        {
            // May be null or empty; the Load handler then removes this page.
            lblLegalNotice.Text = _signature.LegalText;
        }

        /// <summary>
        /// Must run after the other tab initializers: it copies their results and, for invalid
        /// certifications, overwrites the Document tab's status.
        /// </summary>
        private void InitializeSummaryTab()
        {
            switch (_signature.Status)
            {
                case SignatureStatus.Certified:
                    // Certified gets its own icon and text; the document modification flags are
                    // not consulted.
                    pbValiditySignature.Image = PDFSnS.Properties.Resources.ribbon_32x32;
                    lblValiditySignature.Text = PLM["FRM_SIG_PROP_SIGNATURE_CERTIFYING_VALID"];
                    break;
                case SignatureStatus.Valid:

                    // Declared here but in scope for the whole switch block, which is why the
                    // Invalid case below assigns it without declaring it.
                    DocumentProperties document = _signature.Document;

                    // Same label text in both branches; only the icon signals later changes to an
                    // intact signed revision.
                    if (document.DocumentModified && !document.RevisionModified)
                    {
                        pbValiditySignature.Image = PDFSnS.Properties.Resources.tick_excalmation_32x32;
                        lblValiditySignature.Text = PLM["FRM_SIG_PROP_SIGNATURE_VALIDITY_VALID"];
                    } else
                    {
                        pbValiditySignature.Image = PDFSnS.Properties.Resources.big_tick_32x32;
                        lblValiditySignature.Text = PLM["FRM_SIG_PROP_SIGNATURE_VALIDITY_VALID"];
                    }

                    break;
                case SignatureStatus.Revoked:
                    pbValiditySignature.Image = PDFSnS.Properties.Resources.cross_32x32;
                    lblValiditySignature.Text = PLM["FRM_SIG_PROP_SIGNATURE_VALIDITY_REVOKED"];
                    break;
                case SignatureStatus.Invalid:

                    document = _signature.Document;

                    // A no-changes certification with more than one revision counts as a broken
                    // certification, e.g. CertifyLevel NoChangesAllowed with TotalRevisions 2.
                    if (document.CertifyLevel == CertifyLevel.NoChangesAllowed && document.TotalRevisions > 1)
                    {
                        pbValiditySignature.Image = PDFSnS.Properties.Resources.cross_32x32;
                        lblValiditySignature.Text = PLM["FRM_SIG_PROP_SIGNATURE_CERTIFYING_INVALID"];
                        // Replaces what InitializeDocumentTab set on the Document tab; the copy
                        // into the summary below then picks up this cross and text.
                        pbDocumentStatus.Image = PDFSnS.Properties.Resources.cross_16x16;
                        lblDocumentStatus.Text = PLM["FRM_SIG_PROP_TAB_DOC_LBL_DOC_STATUS_CERTIFICATIO_ALTERED"];
                    }
                    else
                    {
                        pbValiditySignature.Image = PDFSnS.Properties.Resources.cross_32x32;
                        lblValiditySignature.Text = PLM["FRM_SIG_PROP_SIGNATURE_VALIDITY_INVALID"];
                    }

                    break;
                // Unlisted statuses fall through to the same question-mark display as Unknown.
                case SignatureStatus.Unknown:
                default:
                    pbValiditySignature.Image = PDFSnS.Properties.Resources.question_mark_32x32;
                    lblValiditySignature.Text = PLM["FRM_SIG_PROP_SIGNATURE_VALIDITY_UNKNOWN"];
                    break;
            }

            txtSignedBySummary.Text = _signature.Signer.Name;
            txtReasonSummary.Text = _signature.Reason;
            // Copies the displayed text, not the date value, so it may be the not-available text.
            txtDateSummary.Text = txtDateTime.Text;
            txtLocationSummary.Text = _signature.Location;

            // Summary rows mirror the Document, Signer and Date/Time tabs exactly; changing those
            // tabs' logic changes the summary too.
            pbValiditySummaryDocument.Image = pbDocumentStatus.Image;
            lblValiditySummaryDocument.Text = lblDocumentStatus.Text;

            pbValiditySummarySigner.Image = pbSignerIdentity.Image;
            lblValiditySummarySigner.Text = lblSignerIdentity.Text;

            pbValiditySummaryDateTime.Image = pbDateTime.Image;
            lblValiditySummaryDateTime.Text = lblDateTime.Text;

            if (!_signature.Invisible)
            {
                // The page number is appended straight after the localized prefix with no
                // separator.
                lblPageNumber.Text =
                    PLM["FRM_SIG_PROP_LBL_PAGE_NUMBER"] + _signature.PageNo;
                pictureBox12.Visible = true;
            }
            else
            {
                // Invisible signatures have no page, so both the text and its info icon are
                // hidden.
                lblPageNumber.Text = string.Empty;
                pictureBox12.Visible = false;
            }
        }

        #endregion

        /// <summary>
        /// Handles both the Summary and the Signer tab's Show Certificate buttons, which the
        /// designer wires to this same method.
        /// </summary>
        private void btnShowCertificate_Click(object sender, System.EventArgs e)
        {
            CertificateViewerForm dlg = new CertificateViewerForm();

            SignerProperties signer = _signature.Signer;

            dlg.TrustStatus = signer.TrustStatus;

            // Copies the chain into a list so its order can be reversed without touching the
            // signer's collection.
            List<X509Certificate2> certsToShow = new List<X509Certificate2>(signer.CertificateChain.Count);

            foreach (X509Certificate2 cert in signer.CertificateChain)
            {
                certsToShow.Add(cert);
            }

            // The viewer receives the chain in the opposite order from
            // SignerProperties.CertificateChain.
            certsToShow.Reverse();
            dlg.CertChain = certsToShow;

            dlg.ChainStatus = signer.ChainStatus;

            if (signer.PolicyCheckingResults != null)
            {
                List<PolicyCheckingResult> policyCheckingResults = new List<PolicyCheckingResult>(signer.PolicyCheckingResults.Count);

                foreach (PolicyCheckingResult policyCheckingResult in signer.PolicyCheckingResults)
                {
                    policyCheckingResults.Add(policyCheckingResult);
                }

                // Reversed the same way as the certificate list.
                policyCheckingResults.Reverse();
                dlg.PolicyCheckingResults = policyCheckingResults.ToArray();
            }

            dlg.DateTime = signer.ValidationTime;

            DateTimeProperties date = _signature.DateTime;

            // True only for the preference to verify at the timestamp time, with signing time as
            // the fallback.
            bool verifySigAtFromTimeStamp = _preferences.SigningSettings.PDFSignatureSettings.SigVerification.VerifySigAt == SigVerificationVerifySigAt.timestamp_ts___or___signing_time__sigtime__if_timestamp_could_not_be_verified;

            // The timestamp's clock source is passed only when the timestamp is trusted and that
            // preference is on; in every other case the viewer is told the signer's clock.
            dlg.DateTimeFrom = date.TimestampStatus == TrustStatus.Trusted && verifySigAtFromTimeStamp ? date.DateTimeFrom : SignatureClock.SignerClock;

            dlg.RevocationDetailFrom = signer.RevocationDetailFrom;
            dlg.RevDetails = signer.RevocationDetails;

            dlg.ShowDialog();
        }

        private void btnVerifySignature_Click(object sender, System.EventArgs e)
        {
            // Setting a DialogResult other than None on a modally shown form closes it, so
            // ShowDialog returns Retry to its caller.
            DialogResult = DialogResult.Retry;
        }

        private void btnViewSignedVersion_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Reachable only when gbTimestamp was made visible, which requires a TSA clock and
        /// therefore a TSA certificate chain.
        /// </summary>
        private void btnShowTSACert_Click(object sender, System.EventArgs e)
        {
            CertificateViewerForm dlg = new CertificateViewerForm();

            DateTimeProperties date = _signature.DateTime;

            dlg.TrustStatus = date.TimestampStatus;

            List<X509Certificate2> certsToShow = new List<X509Certificate2>(date.TSACertificateChain.Count);

            foreach (X509Certificate2 cert in date.TSACertificateChain)
            {
                certsToShow.Add(cert);
            }

            // Reversed like the signer chain so the viewer gets both chains in the same order.
            certsToShow.Reverse();
            dlg.CertChain = certsToShow;

            dlg.ChainStatus = date.TSAChainStatus;

            // Always the signer clock for the TSA chain, with the time from the timestamp's own
            // validation time.
            dlg.DateTimeFrom = SignatureClock.SignerClock;
            dlg.DateTime = date.ValidationTime;

            dlg.RevocationDetailFrom = date.TSARevocationDetailFrom;
            dlg.RevDetails = date.TSARevocationDetails;

            dlg.ShowDialog();
        }

        private void SignaturePropertiesForm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // KeyPreview is on in the designer, so Escape reaches this handler even while a child
            // control has focus.
            if (e.KeyChar == (int)Keys.Escape)
                Close();
        }

        #endregion
    }
}
