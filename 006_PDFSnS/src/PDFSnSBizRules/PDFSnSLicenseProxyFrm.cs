/*
 * Edits the proxy part of the connection settings. Load reloads the preferences, fills in missing
 * proxy objects and copies their values into the controls. EnableControls keeps dependent controls
 * enabled only when they apply, and Save copies every control back and saves the preferences.
 * Cancel closes through its DialogResult without copying anything back.
 */
using System;
using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnSBizRules
{
    /// <summary>
    /// Edits the proxy of the connection settings in the preferences and saves them; the license
    /// manager reads them again before its next connection.
    /// </summary>
    public class PDFSnSLicenseProxyFrm : System.Windows.Forms.Form
    {
        PDFSnS.PSSLanguageManager PLM = PDFSnS.PSSLanguageManager.Instance;
        /// <summary>
        /// This is taken from the singleton's preferences in Load; Save writes the control values
        /// into it before saving the singleton.
        /// </summary>
        ConnectionSettings _connection_settings;

        private System.Windows.Forms.CheckBox chkUseProxy;
        private System.Windows.Forms.RadioButton rdoSystemProxy;
        private System.Windows.Forms.RadioButton rdoCustomProxy;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.NumericUpDown numPort;
        private System.Windows.Forms.CheckBox chkByPass;
        private System.Windows.Forms.CheckBox chkAuthentication;
        private System.Windows.Forms.Label lblUserId;
        private System.Windows.Forms.TextBox txtUserId;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;

        public PDFSnSLicenseProxyFrm()
        {
            InitializeComponent();
        }

        private void PDFSnSLicenseProxyFrm_Load(object sender, EventArgs e)
        {
            this.Text = PLM["LBL_PSSLICENSEPROXY_TITLE"];
            chkUseProxy.Text = PLM["LBL_PSSLICENSEPROXY_USE_PROXY"];
            rdoSystemProxy.Text = PLM["LBL_PSSLICENSEPROXY_SYSTEM"];
            rdoCustomProxy.Text = PLM["LBL_PSSLICENSEPROXY_CUSTOM"];
            lblAddress.Text = PLM["LBL_PSSLICENSEPROXY_ADDRESS"];
            lblPort.Text = PLM["LBL_PSSLICENSEPROXY_PORT"];
            chkByPass.Text = PLM["LBL_PSSLICENSEPROXY_BYPASS"];
            chkAuthentication.Text = PLM["LBL_PSSLICENSEPROXY_AUTHENTICATION"];
            lblUserId.Text = PLM["LBL_PSSLICENSEPROXY_USER"];
            lblPassword.Text = PLM["LBL_PSSLICENSEPROXY_PASSWORD"];
            btnSave.Text = PLM["MF_RB_BTN_SAVE"];
            btnCancel.Text = PLM["BTN_CANCEL"];

            // The preferences are reloaded each time the form opens, so it starts from freshly
            // loaded settings.
            PreferencesSingleton.Instance.Load();
            _connection_settings = PreferencesSingleton.Instance.Preferences.ConnectionSettings;
            // Missing proxy, custom and authentication objects are created so the copies below and
            // in Save need no null checks; they are written only if Save runs.
            if (_connection_settings.Proxy == null)
                _connection_settings.Proxy = new Proxy();
            if (_connection_settings.Proxy.CustomSettings == null)
                _connection_settings.Proxy.CustomSettings = new CustomSettings();
            if (_connection_settings.Proxy.CustomSettings.Authentication == null)
                _connection_settings.Proxy.CustomSettings.Authentication = new Authentication();

            CustomSettings custom = _connection_settings.Proxy.CustomSettings;
            chkUseProxy.Checked = _connection_settings.UseProxy;
            rdoSystemProxy.Checked = _connection_settings.Proxy.Type == ProxyType.IE;
            // Any type other than IE shows as the custom choice, and saving stores CUSTOM for it.
            rdoCustomProxy.Checked = !rdoSystemProxy.Checked;
            txtAddress.Text = custom.Address;
            // NumericUpDown.Value throws outside Minimum..Maximum, so the stored port is clamped
            // first; with the designer's range of 0 to 65535, 70000 shows as 65535 and -1 as 0.
            numPort.Value = Math.Max(numPort.Minimum, Math.Min(numPort.Maximum, custom.Port));
            chkByPass.Checked = custom.ByPassProxy;
            chkAuthentication.Checked = custom.Authentication.Enabled;
            txtUserId.Text = custom.Authentication.UserId;
            txtPassword.Text = custom.Authentication.Password;
            // This sets the initial enabled states; the same handler is wired to the proxy check
            // box, both radio buttons and the authentication check box.
            EnableControls(null, null);
        }

        private void EnableControls(object sender, EventArgs e)
        {
            // With the proxy off, everything below is disabled; with the system proxy, only the
            // two radio buttons stay enabled. The user name and password also need the
            // authentication box checked.
            rdoSystemProxy.Enabled = rdoCustomProxy.Enabled = chkUseProxy.Checked;
            bool custom = chkUseProxy.Checked && rdoCustomProxy.Checked;
            txtAddress.Enabled = numPort.Enabled = chkByPass.Enabled = chkAuthentication.Enabled = custom;
            txtUserId.Enabled = txtPassword.Enabled = custom && chkAuthentication.Checked;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            CustomSettings custom = _connection_settings.Proxy.CustomSettings;
            _connection_settings.UseProxy = chkUseProxy.Checked;
            _connection_settings.Proxy.Type = rdoSystemProxy.Checked ? ProxyType.IE : ProxyType.CUSTOM;
            // Disabled fields are still copied, so custom values survive while the system proxy or
            // no proxy is chosen.
            custom.Address = txtAddress.Text;
            custom.Port = (int)numPort.Value;
            custom.ByPassProxy = chkByPass.Checked;
            custom.Authentication.Enabled = chkAuthentication.Checked;
            custom.Authentication.UserId = txtUserId.Text;
            custom.Authentication.Password = txtPassword.Text;
            try
            {
                // On failure the message is shown and the dialog stays open for another try.
                PreferencesSingleton.Instance.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // This is set here because the Save button has no DialogResult.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.chkUseProxy = new System.Windows.Forms.CheckBox();
            this.rdoSystemProxy = new System.Windows.Forms.RadioButton();
            this.rdoCustomProxy = new System.Windows.Forms.RadioButton();
            this.lblAddress = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.chkByPass = new System.Windows.Forms.CheckBox();
            this.chkAuthentication = new System.Windows.Forms.CheckBox();
            this.lblUserId = new System.Windows.Forms.Label();
            this.txtUserId = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            this.SuspendLayout();
            // 
            // chkUseProxy
            // 
            this.chkUseProxy.Location = new System.Drawing.Point(12, 12);
            this.chkUseProxy.Name = "chkUseProxy";
            this.chkUseProxy.Size = new System.Drawing.Size(336, 20);
            this.chkUseProxy.TabIndex = 0;
            this.chkUseProxy.Text = "Connect through a proxy server";
            this.chkUseProxy.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // rdoSystemProxy
            // 
            this.rdoSystemProxy.Location = new System.Drawing.Point(30, 38);
            this.rdoSystemProxy.Name = "rdoSystemProxy";
            this.rdoSystemProxy.Size = new System.Drawing.Size(318, 20);
            this.rdoSystemProxy.TabIndex = 1;
            this.rdoSystemProxy.Text = "Use the system proxy settings";
            this.rdoSystemProxy.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // rdoCustomProxy
            // 
            this.rdoCustomProxy.Location = new System.Drawing.Point(30, 62);
            this.rdoCustomProxy.Name = "rdoCustomProxy";
            this.rdoCustomProxy.Size = new System.Drawing.Size(318, 20);
            this.rdoCustomProxy.TabIndex = 2;
            this.rdoCustomProxy.Text = "Use this proxy server:";
            this.rdoCustomProxy.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // lblAddress
            // 
            this.lblAddress.Location = new System.Drawing.Point(48, 91);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(80, 13);
            this.lblAddress.TabIndex = 3;
            this.lblAddress.Text = "Address:";
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(134, 88);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(214, 20);
            this.txtAddress.TabIndex = 4;
            // 
            // lblPort
            // 
            this.lblPort.Location = new System.Drawing.Point(48, 117);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(80, 13);
            this.lblPort.TabIndex = 5;
            this.lblPort.Text = "Port:";
            // 
            // numPort
            // 
            this.numPort.Location = new System.Drawing.Point(134, 114);
            this.numPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(80, 20);
            this.numPort.TabIndex = 6;
            // 
            // chkByPass
            // 
            this.chkByPass.Location = new System.Drawing.Point(48, 140);
            this.chkByPass.Name = "chkByPass";
            this.chkByPass.Size = new System.Drawing.Size(300, 20);
            this.chkByPass.TabIndex = 7;
            this.chkByPass.Text = "Bypass the proxy for local addresses";
            // 
            // chkAuthentication
            // 
            this.chkAuthentication.Location = new System.Drawing.Point(48, 164);
            this.chkAuthentication.Name = "chkAuthentication";
            this.chkAuthentication.Size = new System.Drawing.Size(300, 20);
            this.chkAuthentication.TabIndex = 8;
            this.chkAuthentication.Text = "The proxy requires a user name and password";
            this.chkAuthentication.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // lblUserId
            // 
            this.lblUserId.Location = new System.Drawing.Point(66, 193);
            this.lblUserId.Name = "lblUserId";
            this.lblUserId.Size = new System.Drawing.Size(62, 13);
            this.lblUserId.TabIndex = 9;
            this.lblUserId.Text = "User name:";
            // 
            // txtUserId
            // 
            this.txtUserId.Location = new System.Drawing.Point(134, 190);
            this.txtUserId.Name = "txtUserId";
            this.txtUserId.Size = new System.Drawing.Size(214, 20);
            this.txtUserId.TabIndex = 10;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(66, 219);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(62, 13);
            this.lblPassword.TabIndex = 11;
            this.lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(134, 216);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(214, 20);
            this.txtPassword.TabIndex = 12;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(192, 250);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 13;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(273, 250);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // PDFSnSLicenseProxyFrm
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 285);
            this.Controls.Add(this.chkUseProxy);
            this.Controls.Add(this.rdoSystemProxy);
            this.Controls.Add(this.rdoCustomProxy);
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.numPort);
            this.Controls.Add(this.chkByPass);
            this.Controls.Add(this.chkAuthentication);
            this.Controls.Add(this.lblUserId);
            this.Controls.Add(this.txtUserId);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PDFSnSLicenseProxyFrm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Proxy Settings";
            this.Load += new System.EventHandler(this.PDFSnSLicenseProxyFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
