/*
 * Collects the choices for one signing and writes them into the SigningSettings it was given. Load
 * fills the controls from those settings, from the document's blank signature fields and from the
 * caller-set properties, so those properties must be set before the form is shown. UpdateControls
 * keeps the dependent inputs enabled or disabled as the radio buttons and the certify box change.
 * btnOK_Click validates the choices and writes them back: it saves the preferences, sets OverWrite
 * and NewLocation, and closes with OK. The static helpers take controls as parameters and have no
 * dependence on a form instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using PDFSnS.XML;
using PDFSnSLib;
using Signature = PDFSnS.XML.Signature;
using SignatureAppearance = PDFSnS.XML.SignatureAppearance;

namespace PDFSnS
{
    /// <summary>
    /// The signing dialog: the signer's certificate, reason, location and contact info, an
    /// invisible signature or a visible one (a new field at a fixed position, or an existing blank
    /// field) with its appearance, the certification, and where the signed file goes. It edits the
    /// SigningSettings it is given; the callers reload the preferences when it is cancelled.
    /// </summary>
    public class PDFSnSSigningfrm : Form
    {
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;

        private TableLayoutPanel tblMain;
        private ComboBox cmbCertificate;
        private TextBox txtReason;
        private TextBox txtLocation;
        private TextBox txtContactInfo;
        private FlowLayoutPanel flpFieldType;
        private RadioButton rbInvisible;
        private RadioButton rbNewField;
        private RadioButton rbExistingField;
        private ComboBox cmbPosition;
        private ComboBox cmbExistingField;
        private ComboBox cmbAppearance;
        private CheckBox chkCertify;
        private ComboBox cmbCertifyLevel;
        private FlowLayoutPanel flpOutput;
        private RadioButton rbOverwrite;
        private RadioButton rbNewFile;
        private TextBox txtNewLocation;
        private Button btnBrowse;
        private Button btnOpenPDF;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Settings are stored before the controls are built; nothing reads them until Load.
        /// </summary>
        public PDFSnSSigningfrm(SigningSettings signingSettings)
        {
            SigningSettings = signingSettings;
            InitializeComponent();
        }

        public PDFSnSSigningfrm(SigningSettings signingSettings, bool isSignNSeal)
            : this(signingSettings)
        {
            IsSignNSeal = isSignNSeal;
        }

        public SigningSettings SigningSettings { get; set; }

        /// <summary>
        /// Signing and sealing: the sealing dialog that follows says where the file goes.
        /// </summary>
        public bool IsSignNSeal { get; set; }

        /// <summary>
        /// When true, Load offers no existing fields, because field names belong to a single
        /// document.
        /// </summary>
        public bool SignMultiplePDFs { get; set; }

        /// <summary>
        /// The PDF to sign, for the Open PDF button.
        /// </summary>
        public string FileName { get; set; }

        public bool AllowCertify { get; set; }

        public PdfDocument.CertifyLevel CertifyLevel { get; set; }

        public int PageCount { get; set; }

        /// <summary>
        /// Only the EmptySignatureField entries are listed as fields that can be signed.
        /// </summary>
        public List<SignatureField> sigFields { get; set; }

        /// <summary>
        /// The folder that a new output file is proposed in.
        /// </summary>
        public string DestLocation { get; set; }

        public string SameOutputFileFound { get; set; }

        /// <summary>
        /// Whether the signed document replaces the open one (else it goes to NewLocation).
        /// </summary>
        public bool OverWrite { get; set; }

        /// <summary>
        /// Set by OK: the trimmed path of the new file, or null when the signed document overwrites
        /// the original.
        /// </summary>
        public string NewLocation { get; set; }

        /// <summary>
        /// The button starts hidden (see InitializeComponent), so callers must opt in.
        /// </summary>
        public void ShowOpenPDFButton(bool show)
        {
            btnOpenPDF.Visible = show;
        }

        /// <summary>
        /// A certificate in a list, shown by its holder, issuer and end of validity.
        /// </summary>
        internal class CertificateItem
        {
            public readonly X509Certificate2 Certificate;

            public CertificateItem(X509Certificate2 certificate)
            {
                Certificate = certificate;
            }

            public override string ToString()
            {
                // This text is what the certificate combo box displays; GetNameInfo with false
                // gives the subject's simple name and with true the issuer's, e.g. "holder
                // (issuer, end date)".
                return Certificate.GetNameInfo(X509NameType.SimpleName, false) + " ("
                    + Certificate.GetNameInfo(X509NameType.SimpleName, true) + ", "
                    + Certificate.NotAfter.ToShortDateString() + ")";
            }
        }

        /// <summary>
        /// Lists the current user's certificates that have a private key, the one that the alias
        /// names (by thumbprint or subject) selected.
        /// </summary>
        internal static void LoadSigners(ComboBox combo, DefaultSignerAlias alias)
        {
            // Only the current user's personal store is searched.
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 certificate in store.Certificates)
            {
                if (!certificate.HasPrivateKey)
                    continue;
                int index = combo.Items.Add(new CertificateItem(certificate));
                // Thumbprints are compared ignoring case, subject names exactly; each match
                // overwrites SelectedIndex, so the last match wins, and no match leaves nothing
                // selected, which OK then reports.
                if (alias != null && !string.IsNullOrEmpty(alias.Value)
                    && (string.Compare(alias.Value, certificate.Thumbprint, true) == 0
                        || certificate.GetNameInfo(X509NameType.SimpleName, false) == alias.Value))
                    combo.SelectedIndex = index;
            }
            store.Close();
        }

        /// <summary>
        /// The appearances' names, the default one selected.
        /// </summary>
        internal static void LoadAppearances(ComboBox combo, SignatureAppearances appearances)
        {
            foreach (SignatureAppearance appearance in appearances.Appearances)
            {
                // If several appearances share the default name, the last one stays selected.
                int index = combo.Items.Add(appearance.Name);
                if (appearance.Name == appearances.Default)
                    combo.SelectedIndex = index;
            }
            // Falls back to the first appearance when none is the default; an empty list stays
            // unselected.
            if (combo.SelectedIndex < 0 && combo.Items.Count > 0)
                combo.SelectedIndex = 0;
        }

        /// <summary>
        /// A new file beside the document: "name_signed.pdf" in DestLocation.
        /// </summary>
        internal static string ProposedName(string destLocation, string document, string postfix)
        {
            // Returns an empty string when either input is missing; e.g. folder "out", document
            // "in\a.pdf" and postfix "_signed" give "out\a_signed.pdf".
            if (string.IsNullOrEmpty(destLocation) || string.IsNullOrEmpty(document))
                return string.Empty;
            return Path.Combine(destLocation, Path.GetFileNameWithoutExtension(document) + postfix + ".pdf");
        }

        /// <summary>
        /// Asks for the new output file.
        /// </summary>
        internal static void Browse(TextBox target, string destLocation)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "PDF (*.pdf)|*.pdf";
                dialog.InitialDirectory = destLocation;
                // Only the file name of the current text is proposed; a cancelled dialog leaves
                // the text unchanged.
                dialog.FileName = Path.GetFileName(target.Text);
                if (dialog.ShowDialog() == DialogResult.OK)
                    target.Text = dialog.FileName;
            }
        }

        private void PDFSnSSigningfrm_Load(object sender, EventArgs e)
        {
            // Load needs Signature, its SignatureField and CertifiedSignatures to be present;
            // DefaultAdditionalInfo and CreateNewField may be null and are checked.
            Signature signature = SigningSettings.PDFSignatureSettings.Signature;
            LoadSigners(cmbCertificate, SigningSettings.Signer.DefaultSignerAlias);
            if (signature.DefaultAdditionalInfo != null)
            {
                txtReason.Text = signature.DefaultAdditionalInfo.Reason;
                txtLocation.Text = signature.DefaultAdditionalInfo.Location;
                txtContactInfo.Text = signature.DefaultAdditionalInfo.ContactInfo;
            }

            // The items are enum values, so SelectedItem can be set from an enum, and ToString
            // gives the name that OK writes back.
            foreach (FixedSignatureName name in Enum.GetValues(typeof(FixedSignatureName)))
                cmbPosition.Items.Add(name);
            // The saved position is used only when it names a FixedSignatureName member; the ?? ""
            // keeps a null Default away from IsDefined, and BOTTOM_RIGHT is the fallback.
            cmbPosition.SelectedItem = signature.SignatureField.CreateNewField != null
                && Enum.IsDefined(typeof(FixedSignatureName), signature.SignatureField.CreateNewField.Default ?? "")
                ? Enum.Parse(typeof(FixedSignatureName), signature.SignatureField.CreateNewField.Default)
                : FixedSignatureName.BOTTOM_RIGHT;
            if (sigFields != null && !SignMultiplePDFs)
                foreach (SignatureField field in sigFields)
                    if (field is EmptySignatureField)
                        cmbExistingField.Items.Add(field.Name);
            if (cmbExistingField.Items.Count > 0)
                cmbExistingField.SelectedIndex = 0;
            // With no blank fields the radio is disabled, so a saved ExistingForms choice falls
            // back to a new field below.
            rbExistingField.Enabled = cmbExistingField.Items.Count > 0;
            LoadAppearances(cmbAppearance, SigningSettings.PDFSignatureSettings.SignatureAppearances);

            switch (signature.SignatureField.Type)
            {
                case SignatureFieldType.Invisible:
                    rbInvisible.Checked = true;
                    break;
                case SignatureFieldType.ExistingForms:
                    (rbExistingField.Enabled ? rbExistingField : rbNewField).Checked = true;
                    break;
                default:
                    rbNewField.Checked = true;
                    break;
            }

            cmbCertifyLevel.Items.AddRange(new object[] { PLM["SIGNFRM_CERTIFY_NOCHANGE"], PLM["SIGNFRM_CERTIFY_FORMFILL"], PLM["SIGNFRM_CERTIFY_FORMFILL_ANNOT"] });
            // The index works because the three strings are added in the same order as the Level
            // members.
            cmbCertifyLevel.SelectedIndex = (int)ToLevel(signature.SignatureField.CertifiedSignatures.Allow);
            chkCertify.Enabled = AllowCertify;
            // Certification is offered and pre-checked only when the caller allows it.
            chkCertify.Checked = AllowCertify && signature.SignatureField.CertifiedSignatures.Enabled;

            // The output choice is hidden for sign-and-seal, because the sealing dialog that
            // follows decides where the file goes.
            flpOutput.Visible = !IsSignNSeal;
            // Parsed as FileName ?? (Tag as string), so Tag supplies the document name when
            // FileName is unset.
            txtNewLocation.Text = ProposedName(DestLocation, FileName ?? Tag as string, "_signed");
            rbOverwrite.Checked = true;
            // Called once with null arguments to apply the enable rules to the initial state.
            UpdateControls(null, null);
        }

        /// <summary>
        /// The levels in the order of the certify list.
        /// </summary>
        internal enum Level { NoChange, FormFill, FormFillAnnot }

        internal static Level ToLevel(Allow allow)
        {
            // Any Allow value other than the two listed maps to NoChange.
            return allow == Allow.ONLFORMFILL ? Level.FormFill : allow == Allow.FORMFILL_ANNOT ? Level.FormFillAnnot : Level.NoChange;
        }

        internal static Allow ToAllow(int level)
        {
            // Any other index, including -1 for no selection, maps to NOCHANGE.
            return level == (int)Level.FormFill ? Allow.ONLFORMFILL : level == (int)Level.FormFillAnnot ? Allow.FORMFILL_ANNOT : Allow.NOCHANGE;
        }

        private void UpdateControls(object sender, EventArgs e)
        {
            cmbPosition.Enabled = rbNewField.Checked;
            cmbExistingField.Enabled = rbExistingField.Checked;
            cmbAppearance.Enabled = !rbInvisible.Checked;
            cmbCertifyLevel.Enabled = chkCertify.Checked;
            txtNewLocation.Enabled = btnBrowse.Enabled = rbNewFile.Checked;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            Browse(txtNewLocation, DestLocation);
        }

        private void btnOpenPDF_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(FileName))
                MainForm.VisitLink(FileName);
        }

        /// <summary>
        /// Checks the choices (a certificate, an output file) and writes them into SigningSettings.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            CertificateItem signer = cmbCertificate.SelectedItem as CertificateItem;
            string mistake = null;
            if (signer == null)
                mistake = PLM["SIGNFRM_MSG_NO_CERTIFICATE"];
            else if (!IsSignNSeal && rbNewFile.Checked && string.IsNullOrEmpty(txtNewLocation.Text.Trim()))
                mistake = PLM["SIGNFRM_MSG_NO_OUTPUT_FILE"];
            if (mistake != null)
            {
                MessageBox.Show(mistake, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The signer is always saved by thumbprint, even when it was matched by subject name
            // at load.
            SigningSettings.Signer.DefaultSignerAlias.Type = DefaultSignerAliasType.THUMBPRINT;
            SigningSettings.Signer.DefaultSignerAlias.Value = signer.Certificate.Thumbprint;
            // Only the signer is saved (one-click signing reads it); the other choices serve this signing.
            PDFSnSBizRules.PreferencesSingleton.Instance.Save();
            Signature signature = SigningSettings.PDFSignatureSettings.Signature;
            signature.DefaultAdditionalInfo = new DefaultAdditionalInfo
            {
                Reason = txtReason.Text,
                Location = txtLocation.Text,
                ContactInfo = txtContactInfo.Text
            };
            // The chosen appearance becomes the Default of the settings object's appearance list.
            string appearance = cmbAppearance.SelectedItem as string;
            if (appearance != null)
                SigningSettings.PDFSignatureSettings.SignatureAppearances.Default = appearance;
            if (rbInvisible.Checked)
                signature.SignatureField.Type = SignatureFieldType.Invisible;
            else if (rbExistingField.Checked)
            {
                signature.SignatureField.Type = SignatureFieldType.ExistingForms;
                // Replaces any earlier list with the single chosen field.
                signature.SignatureField.SignExistingFields = new[] { new SignExistingField { Value = (string)cmbExistingField.SelectedItem } };
            }
            else
            {
                signature.SignatureField.Type = SignatureFieldType.NewField;
                // Unlike Load, this branch requires CreateNewField to be present.
                CreateNewField newField = signature.SignatureField.CreateNewField;
                newField.Use = CreateNewFieldUse.Fixed;
                newField.Default = cmbPosition.SelectedItem.ToString();
                // Only the fixed signature whose name text equals the chosen position gets the
                // appearance, and only when one is selected.
                foreach (FixedSignature fixedSignature in newField.FixedSignatures)
                    if (fixedSignature.Name.ToString() == newField.Default && appearance != null)
                        fixedSignature.SignatureAppearanceName = appearance;
            }
            // Enabled reflects AllowCertify, so certification is recorded only when the caller
            // allowed it.
            signature.SignatureField.CertifiedSignatures.Enabled = chkCertify.Enabled && chkCertify.Checked;
            // The level is written even when certification is off.
            signature.SignatureField.CertifiedSignatures.Allow = ToAllow(cmbCertifyLevel.SelectedIndex);

            // Sign-and-seal always reports OverWrite true and NewLocation null, leaving the output
            // to the sealing dialog.
            OverWrite = IsSignNSeal || rbOverwrite.Checked;
            NewLocation = OverWrite ? null : txtNewLocation.Text.Trim();
            // Setting DialogResult closes the modal dialog; the early return above leaves it open
            // for correction.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The layout is a two-column table filled row by row through PDFSnSUtils.AddRow, labels on
        /// the left. The field-type radios and the output radios sit in separate panels, so each
        /// group checks independently. The buttons flow right to left, putting Cancel rightmost.
        /// Load is hooked last.
        /// </summary>
        private void InitializeComponent()
        {
            tblMain = new TableLayoutPanel();
            cmbCertificate = new ComboBox();
            txtReason = new TextBox();
            txtLocation = new TextBox();
            txtContactInfo = new TextBox();
            flpFieldType = new FlowLayoutPanel();
            rbInvisible = new RadioButton();
            rbNewField = new RadioButton();
            rbExistingField = new RadioButton();
            cmbPosition = new ComboBox();
            cmbExistingField = new ComboBox();
            cmbAppearance = new ComboBox();
            chkCertify = new CheckBox();
            cmbCertifyLevel = new ComboBox();
            flpOutput = new FlowLayoutPanel();
            rbOverwrite = new RadioButton();
            rbNewFile = new RadioButton();
            txtNewLocation = new TextBox();
            btnBrowse = new Button();
            btnOpenPDF = new Button();
            btnOK = new Button();
            btnCancel = new Button();

            tblMain.Dock = DockStyle.Fill;
            tblMain.Padding = new Padding(6);
            tblMain.ColumnCount = 2;
            tblMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tblMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            foreach (ComboBox combo in new[] { cmbCertificate, cmbPosition, cmbExistingField, cmbAppearance, cmbCertifyLevel })
            {
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                combo.Dock = DockStyle.Fill;
            }
            foreach (TextBox text in new[] { txtReason, txtLocation, txtContactInfo })
                text.Dock = DockStyle.Fill;

            rbInvisible.Text = PLM["SIGNFRM_RB_INVISIBLE"];
            rbNewField.Text = PLM["SIGNFRM_RB_NEW_FIELD"];
            rbExistingField.Text = PLM["SIGNFRM_RB_EXISTING_FIELD"];
            flpFieldType.AutoSize = true;
            flpFieldType.Dock = DockStyle.Fill;
            flpFieldType.Controls.AddRange(new Control[] { rbInvisible, rbNewField, rbExistingField });
            foreach (RadioButton radio in new[] { rbInvisible, rbNewField, rbExistingField, rbOverwrite, rbNewFile })
            {
                radio.AutoSize = true;
                radio.CheckedChanged += UpdateControls;
            }
            chkCertify.Text = PLM["SIGNFRM_CHK_CERTIFY"];
            chkCertify.AutoSize = true;
            chkCertify.CheckedChanged += UpdateControls;

            rbOverwrite.Text = PLM["SIGNFRM_RB_OVERWRITE"];
            rbNewFile.Text = PLM["SIGNFRM_RB_NEW_FILE"];
            txtNewLocation.Width = 300;
            btnBrowse.Text = "...";
            btnBrowse.Width = 30;
            btnBrowse.Click += btnBrowse_Click;
            flpOutput.AutoSize = true;
            flpOutput.Dock = DockStyle.Fill;
            flpOutput.Controls.AddRange(new Control[] { rbOverwrite, rbNewFile, txtNewLocation, btnBrowse });

            btnOpenPDF.Text = PLM["SIGNFRM_BTN_OPEN_PDF"];
            btnOpenPDF.AutoSize = true;
            btnOpenPDF.Visible = false;
            btnOpenPDF.Click += btnOpenPDF_Click;
            btnOK.Text = PLM["CSA_BTN_OK"];
            btnOK.Click += btnOK_Click;
            btnCancel.Text = PLM["SIGNING_BTN_CANCEL"];
            btnCancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel flpButtons = new FlowLayoutPanel();
            flpButtons.AutoSize = true;
            flpButtons.Dock = DockStyle.Fill;
            flpButtons.FlowDirection = FlowDirection.RightToLeft;
            flpButtons.Controls.AddRange(new Control[] { btnCancel, btnOK, btnOpenPDF });

            PDFSnSUtils.AddRow(tblMain, PLM["SIGNFRM_LBL_CERTIFICATE"], cmbCertificate);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNING_REASON"], txtReason);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNING_LOCATION"], txtLocation);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNING_CONTACT_INFO"], txtContactInfo);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNFRM_LBL_SIGNATURE"], flpFieldType);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNFRM_LBL_POSITION"], cmbPosition);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNFRM_LBL_EXISTING_FIELD"], cmbExistingField);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNING_OUTER_APPEARANCE"], cmbAppearance);
            PDFSnSUtils.AddRow(tblMain, null, chkCertify);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNFRM_LBL_CERTIFY_LEVEL"], cmbCertifyLevel);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNFRM_LBL_OUTPUT"], flpOutput);
            PDFSnSUtils.AddRow(tblMain, null, flpButtons);

            Text = PLM["SIGNFRM_TITLE"];
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(620, 420);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(tblMain);
            Load += PDFSnSSigningfrm_Load;
        }
    }
}
