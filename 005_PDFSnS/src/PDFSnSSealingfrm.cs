/*
 * A sealing dialog that copies a SealingSettings object into its controls on Load and keeps the
 * controls' enabled states in step with the chosen mechanism and output. On OK it checks the
 * choices and writes them back into the same object. Password mode fills PasswordBased;
 * certificate mode fills CertificateBased with certificates picked from the current user's store.
 * The caller sets sealingSettings, DestLocation and Tag before showing the form, and reads
 * OverWrite and NewLocation after it returns OK.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// The sealing dialog: password encryption (an open password and a permissions password, each
    /// typed twice) or certificate encryption for recipients, the permissions, the algorithm, and
    /// where the sealed file goes. It edits the SealingSettings it is given.
    /// </summary>
    public class PDFSnSSealingfrm : Form
    {
        /// <summary>
        /// The name of the recipient list that the dialog keeps.
        /// </summary>
        private const string RecipientListName = "Recipients";

        private PSSLanguageManager PLM = PSSLanguageManager.Instance;

        private TableLayoutPanel tblMain;
        private FlowLayoutPanel flpMechanism;
        private RadioButton rbPassword;
        private RadioButton rbCertificate;
        private CheckBox chkOpenPassword;
        private TextBox txtOpenPassword;
        private TextBox txtConfirmOpenPassword;
        private CheckBox chkPermissionPassword;
        private TextBox txtPermissionPassword;
        private TextBox txtConfirmPermissionPassword;
        private ComboBox cmbCertificates;
        private Button btnAddRecipient;
        private Button btnRemoveRecipient;
        private ListBox lstRecipients;
        private CheckedListBox clbPermissions;
        private ComboBox cmbAlgorithm;
        private FlowLayoutPanel flpOutput;
        private RadioButton rbOverwrite;
        private RadioButton rbNewFile;
        private TextBox txtNewLocation;
        private Button btnBrowse;
        private Button btnOK;
        private Button btnCancel;

        public PDFSnSSealingfrm()
        {
            InitializeComponent();
        }

        public PDFSnSSealingfrm(bool sealMultiplePDFs)
            : this()
        {
            SealMultiplePDFs = sealMultiplePDFs;
        }

        public bool SealMultiplePDFs { get; set; }

        /// <summary>
        /// This must be set, with its PasswordBased, CertificateBased, OpenPassword and Permissions
        /// parts, before the form loads, because Load reads them directly.
        /// </summary>
        public SealingSettings sealingSettings { get; set; }

        /// <summary>
        /// The folder that a new output file is proposed in.
        /// </summary>
        public string DestLocation { get; set; }

        public string SameOutputFileFound { get; set; }

        /// <summary>
        /// Whether the sealed document replaces the open one (else it goes to NewLocation).
        /// </summary>
        public bool OverWrite { get; set; }

        public string NewLocation { get; set; }

        /// <summary>
        /// Offers the choice of a new output file; without it the document is overwritten.
        /// </summary>
        public void ShowSaveAsButton(bool show)
        {
            // Mistake and btnOK_Click read this panel's visibility, so hiding it skips the
            // output-file check and forces OverWrite to true.
            flpOutput.Visible = show;
        }

        private void PDFSnSSealingfrm_Load(object sender, EventArgs e)
        {
            PasswordBased password = sealingSettings.PasswordBased;
            chkOpenPassword.Checked = password.OpenPassword.Enabled;
            // The confirm box gets the same text, so an unchanged stored password passes the match
            // check on OK.
            txtOpenPassword.Text = txtConfirmOpenPassword.Text = password.OpenPassword.Value;
            chkPermissionPassword.Checked = password.Permissions.Enabled;
            txtPermissionPassword.Text = txtConfirmPermissionPassword.Text = password.Permissions.PermissionPassword;
            Permission permission = password.Permissions.Permission ?? new Permission();
            // This array's order must match the item order of clbPermissions and the indexes used
            // in btnOK_Click: printing, commenting, modify, copying, assembly, form filling, text.
            // A missing AllowPrinting counts as not allowed.
            bool[] allowed = { permission.AllowPrinting != null && permission.AllowPrinting.Enabled, permission.AllowCommenting,
                               permission.AllowModify, permission.AllowCopying, permission.AllowAssembly,
                               permission.AllowFormFilling, permission.EnableText };
            for (int i = 0; i < allowed.Length; i++)
                clbPermissions.SetItemChecked(i, allowed[i]);

            // Each certificate in the current user's personal store, opened read-only, becomes a
            // choice; the first one is selected when there is any.
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 certificate in store.Certificates)
                cmbCertificates.Items.Add(new PDFSnSSigningfrm.CertificateItem(certificate));
            store.Close();
            if (cmbCertificates.Items.Count > 0)
                cmbCertificates.SelectedIndex = 0;
            // Only lists named Recipients are read. Each value is the base64 of a certificate's
            // raw data, the same form that btnOK_Click writes.
            if (sealingSettings.CertificateBased.RecipientList != null && sealingSettings.CertificateBased.RecipientList.List != null)
                foreach (List list in sealingSettings.CertificateBased.RecipientList.List)
                    if (list.Name == RecipientListName && list.Recipient != null)
                        foreach (Recipient recipient in list.Recipient)
                            lstRecipients.Items.Add(new PDFSnSSigningfrm.CertificateItem(new X509Certificate2(Convert.FromBase64String(recipient.RecipientValue))));

            // The algorithm comes from the stored mechanism's section. A value that is not exactly
            // "AES" or "RC4", null included, leaves no selection, so the next check picks index 0,
            // which is AES.
            cmbAlgorithm.SelectedItem = sealingSettings.Mechanism == SealingSettingsMechanism.CERTIFICATE_BASED
                ? sealingSettings.CertificateBased.Algorithm : password.Algorithm;
            if (cmbAlgorithm.SelectedIndex < 0)
                cmbAlgorithm.SelectedIndex = 0;
            (sealingSettings.Mechanism == SealingSettingsMechanism.CERTIFICATE_BASED ? rbCertificate : rbPassword).Checked = true;
            // The proposed output name is built from DestLocation, the caller's Tag string and the
            // suffix _sealed.
            txtNewLocation.Text = PDFSnSSigningfrm.ProposedName(DestLocation, Tag as string, "_sealed");
            // Each load starts on overwrite, whatever was chosen before.
            rbOverwrite.Checked = true;
            // UpdateControls is called directly because CheckedChanged fires only when a value
            // changes, and check boxes left unchecked raise nothing.
            UpdateControls(null, null);
        }

        private void UpdateControls(object sender, EventArgs e)
        {
            // The password boxes are enabled only in password mode and only with their own check
            // box ticked. The permissions list is enabled in certificate mode, or in password mode
            // once a permission password is ticked. The recipient controls are enabled only in
            // certificate mode, and the output path only for a new file.
            chkOpenPassword.Enabled = chkPermissionPassword.Enabled = rbPassword.Checked;
            txtOpenPassword.Enabled = txtConfirmOpenPassword.Enabled = rbPassword.Checked && chkOpenPassword.Checked;
            txtPermissionPassword.Enabled = txtConfirmPermissionPassword.Enabled = rbPassword.Checked && chkPermissionPassword.Checked;
            clbPermissions.Enabled = rbCertificate.Checked || chkPermissionPassword.Checked;
            cmbCertificates.Enabled = btnAddRecipient.Enabled = btnRemoveRecipient.Enabled = lstRecipients.Enabled = rbCertificate.Checked;
            txtNewLocation.Enabled = btnBrowse.Enabled = rbNewFile.Checked;
        }

        private void btnAddRecipient_Click(object sender, EventArgs e)
        {
            PDFSnSSigningfrm.CertificateItem item = cmbCertificates.SelectedItem as PDFSnSSigningfrm.CertificateItem;
            if (item == null)
                return;
            // Recipients are compared by thumbprint, so adding the same certificate twice leaves
            // only one entry.
            foreach (PDFSnSSigningfrm.CertificateItem recipient in lstRecipients.Items)
                if (recipient.Certificate.Thumbprint == item.Certificate.Thumbprint)
                    return;
            lstRecipients.Items.Add(item);
        }

        private void btnRemoveRecipient_Click(object sender, EventArgs e)
        {
            if (lstRecipients.SelectedIndex >= 0)
                lstRecipients.Items.RemoveAt(lstRecipients.SelectedIndex);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            PDFSnSSigningfrm.Browse(txtNewLocation, DestLocation);
        }

        /// <summary>
        /// The first mistake in the choices, or null: a password left empty or typed differently
        /// twice, no recipient, no output file.
        /// </summary>
        private string Mistake()
        {
            if (rbPassword.Checked)
            {
                // Empty passwords are reported before mismatches. For example, with the open
                // password ticked, an empty box and a confirm of "x" give the empty-password
                // message. Unticked passwords are not checked at all.
                if ((chkOpenPassword.Checked && txtOpenPassword.Text.Length == 0)
                    || (chkPermissionPassword.Checked && txtPermissionPassword.Text.Length == 0))
                    return PLM["SEALFRM_MSG_EMPTY_PASSWORD"];
                if ((chkOpenPassword.Checked && txtOpenPassword.Text != txtConfirmOpenPassword.Text)
                    || (chkPermissionPassword.Checked && txtPermissionPassword.Text != txtConfirmPermissionPassword.Text))
                    return PLM["SEALFRM_MSG_PASSWORDS_DONT_MATCH"];
            }
            else if (lstRecipients.Items.Count == 0)
                return PLM["SEALFRM_MSG_NO_RECIPIENT"];
            // The output path counts only when the panel is shown and a new file is chosen; a path
            // of spaces counts as empty.
            if (flpOutput.Visible && rbNewFile.Checked && txtNewLocation.Text.Trim().Length == 0)
                return PLM["SIGNFRM_MSG_NO_OUTPUT_FILE"];
            return null;
        }

        /// <summary>
        /// Checks the choices and writes them into sealingSettings.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // On a mistake the dialog stays open and sealingSettings is left as it was, because
            // btnOK has no DialogResult of its own.
            string mistake = Mistake();
            if (mistake != null)
            {
                MessageBox.Show(mistake, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // One Permission built from the list serves both mechanisms, and printing is always
            // saved with HighResolution set.
            Permission permission = new Permission
            {
                AllowPrinting = new AllowPrinting { Enabled = clbPermissions.GetItemChecked(0), HighResolution = true },
                AllowCommenting = clbPermissions.GetItemChecked(1),
                AllowModify = clbPermissions.GetItemChecked(2),
                AllowCopying = clbPermissions.GetItemChecked(3),
                AllowAssembly = clbPermissions.GetItemChecked(4),
                AllowFormFilling = clbPermissions.GetItemChecked(5),
                EnableText = clbPermissions.GetItemChecked(6)
            };
            // Load always leaves an item selected, so this value is "AES" or "RC4".
            string algorithm = (string)cmbAlgorithm.SelectedItem;
            // Only the chosen mechanism's section is written, and the other keeps its earlier
            // values. An unticked password is stored as null with Enabled false.
            if (rbPassword.Checked)
            {
                sealingSettings.Mechanism = SealingSettingsMechanism.PASSWORD_BASED;
                PasswordBased password = sealingSettings.PasswordBased;
                password.Algorithm = algorithm;
                password.OpenPassword.Enabled = chkOpenPassword.Checked;
                password.OpenPassword.Value = chkOpenPassword.Checked ? txtOpenPassword.Text : null;
                password.Permissions.Enabled = chkPermissionPassword.Checked;
                password.Permissions.PermissionPassword = chkPermissionPassword.Checked ? txtPermissionPassword.Text : null;
                password.Permissions.Permission = permission;
            }
            else
            {
                sealingSettings.Mechanism = SealingSettingsMechanism.CERTIFICATE_BASED;
                // Each recipient gets its certificate's raw data in base64 and the same
                // Permission. The new single list named Recipients replaces any earlier lists.
                List<Recipient> recipients = new List<Recipient>();
                foreach (PDFSnSSigningfrm.CertificateItem item in lstRecipients.Items)
                    recipients.Add(new Recipient { RecipientValue = Convert.ToBase64String(item.Certificate.RawData), Permission = permission });
                sealingSettings.CertificateBased.Algorithm = algorithm;
                sealingSettings.CertificateBased.RecipientLists = RecipientListName;
                sealingSettings.CertificateBased.RecipientList = new RecipientList
                {
                    List = new[] { new List { Name = RecipientListName, Recipient = recipients.ToArray() } }
                };
            }

            // A hidden output panel means overwrite, and NewLocation is null whenever the document
            // is overwritten.
            OverWrite = !flpOutput.Visible || rbOverwrite.Checked;
            NewLocation = OverWrite ? null : txtNewLocation.Text.Trim();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Builds the controls in code. Each AddRow call adds the next row, so the call order sets
        /// the top-to-bottom layout. Radio buttons group by container, so the pair in flpMechanism
        /// and the pair in flpOutput each exclude only their own partner. Every radio button and
        /// check box calls UpdateControls when it changes.
        /// </summary>
        private void InitializeComponent()
        {
            tblMain = new TableLayoutPanel();
            flpMechanism = new FlowLayoutPanel();
            rbPassword = new RadioButton();
            rbCertificate = new RadioButton();
            chkOpenPassword = new CheckBox();
            txtOpenPassword = new TextBox();
            txtConfirmOpenPassword = new TextBox();
            chkPermissionPassword = new CheckBox();
            txtPermissionPassword = new TextBox();
            txtConfirmPermissionPassword = new TextBox();
            cmbCertificates = new ComboBox();
            btnAddRecipient = new Button();
            btnRemoveRecipient = new Button();
            lstRecipients = new ListBox();
            clbPermissions = new CheckedListBox();
            cmbAlgorithm = new ComboBox();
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

            rbPassword.Text = PLM["SEALFRM_RB_PASSWORD"];
            rbCertificate.Text = PLM["SEALFRM_RB_CERTIFICATE"];
            flpMechanism.AutoSize = true;
            flpMechanism.Dock = DockStyle.Fill;
            flpMechanism.Controls.AddRange(new Control[] { rbPassword, rbCertificate });
            foreach (RadioButton radio in new[] { rbPassword, rbCertificate, rbOverwrite, rbNewFile })
            {
                radio.AutoSize = true;
                radio.CheckedChanged += UpdateControls;
            }
            chkOpenPassword.Text = PLM["SEALFRM_CHK_OPEN_PASSWORD"];
            chkPermissionPassword.Text = PLM["SEALFRM_CHK_PERMISSION_PASSWORD"];
            foreach (CheckBox check in new[] { chkOpenPassword, chkPermissionPassword })
            {
                check.AutoSize = true;
                check.CheckedChanged += UpdateControls;
            }
            foreach (TextBox text in new[] { txtOpenPassword, txtConfirmOpenPassword, txtPermissionPassword, txtConfirmPermissionPassword })
            {
                text.UseSystemPasswordChar = true;
                text.Dock = DockStyle.Fill;
            }
            cmbCertificates.DropDownStyle = cmbAlgorithm.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCertificates.Dock = DockStyle.Fill;
            cmbAlgorithm.Items.AddRange(new object[] { "AES", "RC4" });
            btnAddRecipient.Text = PLM["SEALFRM_BTN_ADD_RECIPIENT"];
            btnAddRecipient.AutoSize = true;
            btnAddRecipient.Click += btnAddRecipient_Click;
            btnRemoveRecipient.Text = PLM["SEALFRM_BTN_REMOVE_RECIPIENT"];
            btnRemoveRecipient.AutoSize = true;
            btnRemoveRecipient.Click += btnRemoveRecipient_Click;
            FlowLayoutPanel flpRecipientButtons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            flpRecipientButtons.Controls.AddRange(new Control[] { btnAddRecipient, btnRemoveRecipient });
            lstRecipients.Dock = DockStyle.Fill;
            lstRecipients.Height = 60;
            clbPermissions.Dock = DockStyle.Fill;
            clbPermissions.CheckOnClick = true;
            clbPermissions.Height = 110;
            clbPermissions.Items.AddRange(new object[] { PLM["SEALFRM_PERM_PRINTING"], PLM["SEALFRM_PERM_COMMENTING"], PLM["SEALFRM_PERM_MODIFY"],
                PLM["SEALFRM_PERM_COPYING"], PLM["SEALFRM_PERM_ASSEMBLY"], PLM["SEALFRM_PERM_FORM_FILLING"], PLM["SEALFRM_PERM_TEXT_ACCESS"] });

            rbOverwrite.Text = PLM["SIGNFRM_RB_OVERWRITE"];
            rbNewFile.Text = PLM["SIGNFRM_RB_NEW_FILE"];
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

            PDFSnSUtils.AddRow(tblMain, PLM["SEALFRM_LBL_MECHANISM"], flpMechanism);
            PDFSnSUtils.AddRow(tblMain, null, chkOpenPassword);
            PDFSnSUtils.AddRow(tblMain, PLM["SEALFRM_LBL_PASSWORD"], txtOpenPassword);
            PDFSnSUtils.AddRow(tblMain, PLM["SEALFRM_LBL_CONFIRM_PASSWORD"], txtConfirmOpenPassword);
            PDFSnSUtils.AddRow(tblMain, null, chkPermissionPassword);
            PDFSnSUtils.AddRow(tblMain, PLM["SEALFRM_LBL_PASSWORD"], txtPermissionPassword);
            PDFSnSUtils.AddRow(tblMain, PLM["SEALFRM_LBL_CONFIRM_PASSWORD"], txtConfirmPermissionPassword);
            PDFSnSUtils.AddRow(tblMain, PLM["SEALFRM_LBL_CERTIFICATE"], cmbCertificates);
            PDFSnSUtils.AddRow(tblMain, null, flpRecipientButtons);
            PDFSnSUtils.AddRow(tblMain, PLM["SEALFRM_LBL_RECIPIENTS"], lstRecipients);
            PDFSnSUtils.AddRow(tblMain, PLM["SEALFRM_LBL_PERMISSIONS"], clbPermissions);
            PDFSnSUtils.AddRow(tblMain, PLM["SEALFRM_LBL_ALGORITHM"], cmbAlgorithm);
            PDFSnSUtils.AddRow(tblMain, PLM["SIGNFRM_LBL_OUTPUT"], flpOutput);
            PDFSnSUtils.AddRow(tblMain, null, flpButtons);

            Text = PLM["SEALFRM_TITLE"];
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(620, 560);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(tblMain);
            Load += PDFSnSSealingfrm_Load;
        }
    }
}
