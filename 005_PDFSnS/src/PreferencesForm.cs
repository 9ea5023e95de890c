/*
 * A modal preferences dialog that copies values out of a PDFSnSPreferences object into its
 * controls when it loads and copies them back only when OK is clicked. Cancel writes nothing, so
 * the object keeps its old values. Signing and connection values map one-to-one onto check boxes,
 * a number box and text boxes. The advanced values pass through AdvanceSettingsControl, whose
 * properties depend on the order in which they are set and read.
 */
using System;
using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// The preferences dialog. It edits the given preferences in place, a page for signing, one
    /// for the connections (update service and collaboration server) and the advanced settings
    /// (AdvanceSettingsControl); OK writes the pages back into them, and the caller saves them.
    /// </summary>
    public class PreferencesForm : Form
    {
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;

        private System.ComponentModel.IContainer components = null;
        private TabControl tabPreferences;
        private TabPage tabSigning;
        private TabPage tabConnection;
        private TabPage tabAdvanced;
        private CheckBox chkVerifyOnOpen;
        private CheckBox chkFileSignSealDialogDefault;
        private Label lblTimeout;
        private NumericUpDown numTimeout;
        private Label lblUpdateLink;
        private TextBox txtUpdateLink;
        private Label lblCollaborationUrl;
        private TextBox txtCollaborationUrl;
        private AdvanceSettingsControl advanceSettings;
        private Button btnOk;
        private Button btnCancel;

        public PreferencesForm()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because it sets the Text of controls that
            // InitializeComponent creates.
            SetLanguageSpecificData();
        }

        /// <summary>
        /// This must be set before the form is shown, because the Load handler dereferences it
        /// without a null check.
        /// </summary>
        public PDFSnSPreferences Preferences { get; set; }

        private void SetLanguageSpecificData()
        {
            this.Text = PLM["MF_RB_BTN_PREFERENCES"];
            tabSigning.Text = PLM["PREF_TAB_SIGNING"];
            chkVerifyOnOpen.Text = PLM["PREF_SIG_CHK_VERIFY_ON_OPEN"];
            chkFileSignSealDialogDefault.Text = PLM["PREF_SIG_CHK_FILE_SIGN_DIALOG_DEFAULT"];
            tabConnection.Text = PLM["PREF_TAB_CONNECTION"];
            lblTimeout.Text = PLM["PREF_CON_LBL_TIMEOUT"];
            lblUpdateLink.Text = PLM["PREF_CON_LBL_UPDATE_LINK"];
            lblCollaborationUrl.Text = PLM["PREF_CON_LBL_COLLABORATION_URL"];
            tabAdvanced.Text = PLM["PREF_TAB_ADVANCED"];
            btnOk.Text = PLM["CSA_BTN_OK"];
            btnCancel.Text = PLM["CSA_BTN_CANCEL"];
        }

        private void PreferencesForm_Load(object sender, EventArgs e)
        {
            PDFSignatureSettings signatureSettings = Preferences.SigningSettings.PDFSignatureSettings;
            chkVerifyOnOpen.Checked = signatureSettings.VerifySignatureOnPDFOpen;
            chkFileSignSealDialogDefault.Checked = Preferences.IsFileSignSealDialogDefault;

            // NumericUpDown throws ArgumentOutOfRangeException for a value outside 0..127, so a
            // stored negative timeout fails the load.
            numTimeout.Value = Preferences.ConnectionSettings.Timeout;
            txtUpdateLink.Text = Preferences.SoftwareUpdateService.Link;
            txtCollaborationUrl.Text = Preferences.Collaboration.MelvoRaUrls.BaseUrl;

            // DeleteOrignalFile goes first: assigning MiscSettings copies it into its check box.
            advanceSettings.DeleteOrignalFile = signatureSettings.DeleteOriginalFile;
            advanceSettings.MiscSettings = Preferences.MiscSettings;
            advanceSettings.ContextMenuSettings = Preferences.ContextMenuSettings;
        }

        /// <summary>
        /// btnOk's DialogResult is OK, so the form closes after this handler returns and the caller
        /// sees OK.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            PDFSignatureSettings signatureSettings = Preferences.SigningSettings.PDFSignatureSettings;
            signatureSettings.VerifySignatureOnPDFOpen = chkVerifyOnOpen.Checked;
            Preferences.IsFileSignSealDialogDefault = chkFileSignSealDialogDefault.Checked;

            // The cast fits because numTimeout's Maximum is 127, which is sbyte's maximum; raising
            // that Maximum would let a value like 200 throw OverflowException here.
            Preferences.ConnectionSettings.Timeout = (sbyte)numTimeout.Value;
            Preferences.SoftwareUpdateService.Link = txtUpdateLink.Text;
            Preferences.Collaboration.MelvoRaUrls.BaseUrl = txtCollaborationUrl.Text;

            // MiscSettings is read first: it refreshes DeleteOrignalFile from its check box.
            Preferences.MiscSettings = advanceSettings.MiscSettings;
            signatureSettings.DeleteOriginalFile = advanceSettings.DeleteOrignalFile;
            // Reading it also rewrites the context-menu file for the shell extensions.
            Preferences.ContextMenuSettings = advanceSettings.ContextMenuSettings;
        }

        /// <summary>
        /// components is only disposed when disposing is true; the controls are released through
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.tabPreferences = new System.Windows.Forms.TabControl();
            this.tabSigning = new System.Windows.Forms.TabPage();
            this.chkVerifyOnOpen = new System.Windows.Forms.CheckBox();
            this.chkFileSignSealDialogDefault = new System.Windows.Forms.CheckBox();
            this.tabConnection = new System.Windows.Forms.TabPage();
            this.lblTimeout = new System.Windows.Forms.Label();
            this.numTimeout = new System.Windows.Forms.NumericUpDown();
            this.lblUpdateLink = new System.Windows.Forms.Label();
            this.txtUpdateLink = new System.Windows.Forms.TextBox();
            this.lblCollaborationUrl = new System.Windows.Forms.Label();
            this.txtCollaborationUrl = new System.Windows.Forms.TextBox();
            this.tabAdvanced = new System.Windows.Forms.TabPage();
            this.advanceSettings = new PDFSnS.AdvanceSettingsControl();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabPreferences.SuspendLayout();
            this.tabSigning.SuspendLayout();
            this.tabConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).BeginInit();
            this.tabAdvanced.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPreferences
            // 
            this.tabPreferences.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabPreferences.Controls.Add(this.tabSigning);
            this.tabPreferences.Controls.Add(this.tabConnection);
            this.tabPreferences.Controls.Add(this.tabAdvanced);
            this.tabPreferences.Location = new System.Drawing.Point(6, 6);
            this.tabPreferences.Name = "tabPreferences";
            this.tabPreferences.SelectedIndex = 0;
            this.tabPreferences.Size = new System.Drawing.Size(704, 470);
            this.tabPreferences.TabIndex = 0;
            // 
            // tabSigning
            // 
            this.tabSigning.Controls.Add(this.chkVerifyOnOpen);
            this.tabSigning.Controls.Add(this.chkFileSignSealDialogDefault);
            this.tabSigning.Name = "tabSigning";
            this.tabSigning.Padding = new System.Windows.Forms.Padding(3);
            this.tabSigning.TabIndex = 0;
            // 
            // chkVerifyOnOpen
            // 
            this.chkVerifyOnOpen.AutoSize = true;
            this.chkVerifyOnOpen.Location = new System.Drawing.Point(20, 20);
            this.chkVerifyOnOpen.Name = "chkVerifyOnOpen";
            this.chkVerifyOnOpen.TabIndex = 0;
            // 
            // chkFileSignSealDialogDefault
            // 
            this.chkFileSignSealDialogDefault.AutoSize = true;
            this.chkFileSignSealDialogDefault.Location = new System.Drawing.Point(20, 50);
            this.chkFileSignSealDialogDefault.Name = "chkFileSignSealDialogDefault";
            this.chkFileSignSealDialogDefault.TabIndex = 1;
            // 
            // tabConnection
            // 
            this.tabConnection.Controls.Add(this.lblTimeout);
            this.tabConnection.Controls.Add(this.numTimeout);
            this.tabConnection.Controls.Add(this.lblUpdateLink);
            this.tabConnection.Controls.Add(this.txtUpdateLink);
            this.tabConnection.Controls.Add(this.lblCollaborationUrl);
            this.tabConnection.Controls.Add(this.txtCollaborationUrl);
            this.tabConnection.Name = "tabConnection";
            this.tabConnection.Padding = new System.Windows.Forms.Padding(3);
            this.tabConnection.TabIndex = 1;
            // 
            // lblTimeout
            // 
            this.lblTimeout.AutoSize = true;
            this.lblTimeout.Location = new System.Drawing.Point(20, 22);
            this.lblTimeout.Name = "lblTimeout";
            // 
            // numTimeout
            // 
            this.numTimeout.Location = new System.Drawing.Point(300, 20);
            this.numTimeout.Maximum = new decimal(new int[] { 127, 0, 0, 0 });
            this.numTimeout.Name = "numTimeout";
            this.numTimeout.Size = new System.Drawing.Size(60, 20);
            this.numTimeout.TabIndex = 0;
            // 
            // lblUpdateLink
            // 
            this.lblUpdateLink.AutoSize = true;
            this.lblUpdateLink.Location = new System.Drawing.Point(20, 60);
            this.lblUpdateLink.Name = "lblUpdateLink";
            // 
            // txtUpdateLink
            // 
            this.txtUpdateLink.Location = new System.Drawing.Point(20, 80);
            this.txtUpdateLink.Name = "txtUpdateLink";
            this.txtUpdateLink.Size = new System.Drawing.Size(640, 20);
            this.txtUpdateLink.TabIndex = 1;
            // 
            // lblCollaborationUrl
            // 
            this.lblCollaborationUrl.AutoSize = true;
            this.lblCollaborationUrl.Location = new System.Drawing.Point(20, 120);
            this.lblCollaborationUrl.Name = "lblCollaborationUrl";
            // 
            // txtCollaborationUrl
            // 
            this.txtCollaborationUrl.Location = new System.Drawing.Point(20, 140);
            this.txtCollaborationUrl.Name = "txtCollaborationUrl";
            this.txtCollaborationUrl.Size = new System.Drawing.Size(640, 20);
            this.txtCollaborationUrl.TabIndex = 2;
            // 
            // tabAdvanced
            // 
            this.tabAdvanced.Controls.Add(this.advanceSettings);
            this.tabAdvanced.Name = "tabAdvanced";
            this.tabAdvanced.TabIndex = 2;
            // 
            // advanceSettings
            // 
            this.advanceSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advanceSettings.Name = "advanceSettings";
            this.advanceSettings.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(554, 484);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(635, 484);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            // 
            // PreferencesForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(716, 513);
            this.Controls.Add(this.tabPreferences);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreferencesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.PreferencesForm_Load);
            this.tabPreferences.ResumeLayout(false);
            this.tabSigning.ResumeLayout(false);
            this.tabSigning.PerformLayout();
            this.tabConnection.ResumeLayout(false);
            this.tabConnection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).EndInit();
            this.tabAdvanced.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
