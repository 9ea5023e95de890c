/*
 * Built around a SigningSettings, the dialog fills its controls on Load from the settings: the
 * signer alias, the appearances, the default additional info and the certification. On OK it
 * writes the choices back into those same objects, so nothing in the settings changes until then.
 * PDFSnSSigningfrm helpers load the lists, map certification levels to and from combo indexes,
 * propose a "_signed" output name and browse for a file. UpdateControls enables the certify level
 * and the new-file controls only while their check box or radio button is on.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// The dialog that signs a blank signature field that the user clicked: the certificate, the
    /// appearance, reason, location and contact info, the certification, and where the signed
    /// file goes. It writes the signer, the additional info and the certification into the
    /// SigningSettings it is given; the caller takes the field and SigAppearance.
    /// </summary>
    public class ApplyDigitalSignatureForm : Form
    {
        /// <summary>
        /// Shared with the caller, which sees the choices because OK changes these objects in
        /// place.
        /// </summary>
        private SigningSettings _signingSettings;
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;

        private TableLayoutPanel tblMain;
        private ComboBox cmbCertificate;
        private ComboBox cmbAppearance;
        private TextBox txtReason;
        private TextBox txtLocation;
        private TextBox txtContactInfo;
        private CheckBox chkCertify;
        private ComboBox cmbCertifyLevel;
        private FlowLayoutPanel flpOutput;
        private RadioButton rbOverwrite;
        private RadioButton rbNewFile;
        private TextBox txtNewLocation;
        private Button btnBrowse;
        private Button btnOK;
        private Button btnCancel;

        public ApplyDigitalSignatureForm(SigningSettings signingSettings)
        {
            _signingSettings = signingSettings;
            InitializeComponent();
        }

        /// <summary>
        /// The field's bounds on the page.
        /// </summary>
        public Rectangle ToBeSignedFieldBounds { get; set; }

        /// <summary>
        /// The file being signed; when it is empty no output name is proposed and browsing has no
        /// starting folder.
        /// </summary>
        public string PDFPath { get; set; }

        /// <summary>
        /// Set before showing; when false the certify box stays disabled and unchecked.
        /// </summary>
        public bool AllowCertify { get; set; }

        /// <summary>
        /// The name of the signature appearance chosen.
        /// </summary>
        public string SigAppearance { get; set; }

        public bool OverWrite { get; set; }

        public string NewLocation { get; set; }

        private void ApplyDigitalSignatureForm_Load(object sender, EventArgs e)
        {
            Signature signature = _signingSettings.PDFSignatureSettings.Signature;
            PDFSnSSigningfrm.LoadSigners(cmbCertificate, _signingSettings.Signer.DefaultSignerAlias);
            PDFSnSSigningfrm.LoadAppearances(cmbAppearance, _signingSettings.PDFSignatureSettings.SignatureAppearances);
            if (signature.DefaultAdditionalInfo != null)
            {
                txtReason.Text = signature.DefaultAdditionalInfo.Reason;
                txtLocation.Text = signature.DefaultAdditionalInfo.Location;
                txtContactInfo.Text = signature.DefaultAdditionalInfo.ContactInfo;
            }
            cmbCertifyLevel.Items.AddRange(new object[] { PLM["SIGNFRM_CERTIFY_NOCHANGE"], PLM["SIGNFRM_CERTIFY_FORMFILL"], PLM["SIGNFRM_CERTIFY_FORMFILL_ANNOT"] });
            // ToLevel's value is used directly as the combo index, so the three items must stay in
            // that order; ToAllow maps the index back on OK.
            cmbCertifyLevel.SelectedIndex = (int)PDFSnSSigningfrm.ToLevel(signature.SignatureField.CertifiedSignatures.Allow);
            chkCertify.Enabled = AllowCertify;
            // Certify starts checked only when it is both allowed here and enabled in the
            // settings.
            chkCertify.Checked = AllowCertify && signature.SignatureField.CertifiedSignatures.Enabled;
            txtNewLocation.Text = string.IsNullOrEmpty(PDFPath) ? string.Empty
                : PDFSnSSigningfrm.ProposedName(Path.GetDirectoryName(PDFPath), PDFPath, "_signed");
            // Overwrite is the default output choice.
            rbOverwrite.Checked = true;
            // Run once by hand because chkCertify's value may not change here, so its
            // CheckedChanged handler may not have fired.
            UpdateControls(null, null);
        }

        private void UpdateControls(object sender, EventArgs e)
        {
            cmbCertifyLevel.Enabled = chkCertify.Checked;
            txtNewLocation.Enabled = btnBrowse.Enabled = rbNewFile.Checked;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            PDFSnSSigningfrm.Browse(txtNewLocation, string.IsNullOrEmpty(PDFPath) ? null : Path.GetDirectoryName(PDFPath));
        }

        /// <summary>
        /// Checks the choices (a certificate, an output file) and writes them into the settings.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            PDFSnSSigningfrm.CertificateItem signer = cmbCertificate.SelectedItem as PDFSnSSigningfrm.CertificateItem;
            // The certificate is checked first, so with none chosen only that message shows; a
            // blank path counts as a mistake only when a new file is chosen.
            string mistake = signer == null ? PLM["SIGNFRM_MSG_NO_CERTIFICATE"]
                : rbNewFile.Checked && txtNewLocation.Text.Trim().Length == 0 ? PLM["SIGNFRM_MSG_NO_OUTPUT_FILE"] : null;
            if (mistake != null)
            {
                MessageBox.Show(mistake, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The chosen certificate is remembered by thumbprint as the default signer.
            _signingSettings.Signer.DefaultSignerAlias.Type = DefaultSignerAliasType.THUMBPRINT;
            _signingSettings.Signer.DefaultSignerAlias.Value = signer.Certificate.Thumbprint;
            Signature signature = _signingSettings.PDFSignatureSettings.Signature;
            // A new object replaces the old one, so empty boxes store empty strings rather than
            // keeping earlier values.
            signature.DefaultAdditionalInfo = new DefaultAdditionalInfo
            {
                Reason = txtReason.Text,
                Location = txtLocation.Text,
                ContactInfo = txtContactInfo.Text
            };
            // Enabled is tested too, so certification is stored as on only when the dialog allowed
            // it.
            signature.SignatureField.CertifiedSignatures.Enabled = chkCertify.Enabled && chkCertify.Checked;
            // The level is stored even when certification is off, which keeps the user's choice.
            signature.SignatureField.CertifiedSignatures.Allow = PDFSnSSigningfrm.ToAllow(cmbCertifyLevel.SelectedIndex);
            // Null when no appearance is selected.
            SigAppearance = cmbAppearance.SelectedItem as string;
            OverWrite = rbOverwrite.Checked;
            // Null when overwriting; otherwise the trimmed path.
            NewLocation = OverWrite ? null : txtNewLocation.Text.Trim();
            // Only this path returns OK; after an error message the dialog stays open.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            tblMain = new TableLayoutPanel();
            cmbCertificate = new ComboBox();
            cmbAppearance = new ComboBox();
            txtReason = new TextBox();
            txtLocation = new TextBox();
            txtContactInfo = new TextBox();
            chkCertify = new CheckBox();
            cmbCertifyLevel = new ComboBox();
            flpOutput = new FlowLayoutPanel();
            rbOverwrite = new RadioButton();
            rbNewFile = new RadioButton();
            txtNewLocation = new TextBox();
            btnBrowse = new Button();
            btnOK = new Button();
            btnCancel = new Button();

            tblMain.Dock = DockStyle.Fill;
            tblMain.Padding = new Padding(6);
            tblMain.ColumnCount = 2;
            tblMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tblMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            foreach (ComboBox combo in new[] { cmbCertificate, cmbAppearance, cmbCertifyLevel })
            {
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                combo.Dock = DockStyle.Fill;
            }
            foreach (TextBox text in new[] { txtReason, txtLocation, txtContactInfo })
                text.Dock = DockStyle.Fill;
            chkCertify.Text = PLM["SIGNFRM_CHK_CERTIFY"];
            chkCertify.AutoSize = true;
            chkCertify.CheckedChanged += UpdateControls;
            rbOverwrite.Text = PLM["SIGNFRM_RB_OVERWRITE"];
            rbNewFile.Text = PLM["SIGNFRM_RB_NEW_FILE"];
            foreach (RadioButton radio in new[] { rbOverwrite, rbNewFile })
            {
                radio.AutoSize = true;
                radio.CheckedChanged += UpdateControls;
            }
            txtNewLocation.Width = 300;
            btnBrowse.Text = "...";
            btnBrowse.Width = 30;
            btnBrowse.Click += btnBrowse_Click;
            flpOutput.AutoSize = true;
            flpOutput.Dock = DockStyle.Fill;
            flpOutput.Controls.AddRange(new Control[] { rbOverwrite, rbNewFile, txtNewLocation, btnBrowse });
            btnOK.Text = PLM["CSA_BTN_OK"];
            btnOK.Click += btnOK_Click;
            btnCancel.Text = PLM["SIGNING_BTN_CANCEL"];
            btnCancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel flpButtons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };
            flpButtons.Controls.AddRange(new Control[] { btnCancel, btnOK });

            PDFSnSUtils.AddRow(tblMain, PLM["SIGNFRM_LBL_CERTIFICATE"], cmbCertificate);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNING_OUTER_APPEARANCE"], cmbAppearance);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNING_REASON"], txtReason);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNING_LOCATION"], txtLocation);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNING_CONTACT_INFO"], txtContactInfo);
            PDFSnSUtils.AddRow(tblMain, null, chkCertify);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNFRM_LBL_CERTIFY_LEVEL"], cmbCertifyLevel);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNFRM_LBL_OUTPUT"], flpOutput);
            PDFSnSUtils.AddRow(tblMain, null, flpButtons);

            Text = PLM["SIGNFRM_TITLE"];
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(620, 300);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(tblMain);
            Load += ApplyDigitalSignatureForm_Load;
        }
    }
}
