/*
 * Shows a fixed dialog where the user activates a license by hand in two stages. The first stage
 * uses the release-copy-protection code and the second uses the product-activation code. Before
 * the form is shown, the caller must set the license manager and both authorization codes through
 * write-only properties. On load, the two authorization codes are copied into read-only boxes for
 * the user to pass on. The activate button sends the activation code the user typed for each stage
 * to the license manager in order, and HandleReturnCode turns each numeric result into continue,
 * stop or an exception that the click handler shows to the user.
 */
namespace PDFSnSLib
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// A modal-style form: closing it after both stages succeed sets DialogResult to OK, so a
    /// caller can check that value to learn whether activation finished.
    /// </summary>
    internal class PSSManualActivationFrm : Form
    {
        /// <summary>
        /// Filled only through the FVAuthorizationCode setter, and read once in the Load handler.
        /// </summary>
        private string _FVAuthorizationCode;
        /// <summary>
        /// Must be set before the button is clicked. If it is null, the click handler's first call
        /// throws a NullReferenceException, which is caught and shown like any other failure.
        /// </summary>
        private PDFSnSLicenseManager _LicenseManager;
        private string _RCPAuthorizationCode;
        private Button btnActivateProduct;
        private System.ComponentModel.IContainer components;
        private GroupBox grpProductAvtivation;
        private GroupBox grpReleaseCopyProtection;
        private Label lblFVActivationCode;
        private Label lblFVAuthorizationID;
        private Label lblNoteAuthorizationID;
        private Label lblRCPActivationCode;
        private Label lblRCPAuthorizationID;
        private TextBox txtFVActivationCode;
        private TextBox txtFVAuthorizationCode;
        private TextBox txtRCPActivationCode;
        private TextBox txtRCPAuthorizationCode;

        /// <summary>
        /// Builds only the controls. The license manager and codes come later through the setters,
        /// and Load then copies those codes into the text boxes.
        /// </summary>
        internal PSSManualActivationFrm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs the release-copy-protection activation first and the product activation second. The
        /// second stage is tried only after HandleReturnCode returns true for the first.
        /// </summary>
        private void btnActivateProduct_Click(object sender, EventArgs e)
        {
            // Records whether the first stage has passed, so the catch block can move focus to the
            // box whose code failed.
            bool flag = false;
            try
            {
                // A false result here (a deactivation notice, or upgrade not needed) ends the
                // click quietly: the form stays open and no focus change happens.
                if (this.HandleReturnCode(this._LicenseManager.ActivateLicenseUsingAuthorizationID(this.txtRCPActivationCode.Text)))
                {
                    flag = true;
                    if (this.HandleReturnCode(this._LicenseManager.ActivateLicenseUsingAuthorizationID(this.txtFVActivationCode.Text)))
                    {
                        // Only reached when both stages return true. The user will already have
                        // seen two activated messages, one from each HandleReturnCode call.
                        base.DialogResult = DialogResult.OK;
                        base.Close();
                    }
                }
            }
            catch (Exception exception)
            {
                // Every failure thrown by HandleReturnCode ends up here, as does any exception
                // from the license manager. Its message text is shown as it stands.
                MessageBox.Show(exception.Message, "License", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // If flag is true, the first stage passed and the product-activation code was the
                // one that failed. Selecting that box's text lets the user retype it at once.
                if (flag)
                {
                    this.txtFVActivationCode.Focus();
                    this.txtFVActivationCode.SelectAll();
                }
                else
                {
                    this.txtRCPActivationCode.Focus();
                    this.txtRCPActivationCode.SelectAll();
                }
            }
        }

        /// <summary>
        /// Releases the component container, if one was created, before the base Form cleans up its
        /// own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Maps a license-manager result to true (go on), false (stop without error) or an
        /// exception whose message names the failure. The int is cast to the enum without a check,
        /// so undefined values do not throw here; they fall through to the final throw.
        /// </summary>
        private bool HandleReturnCode(int return_code)
        {
            switch (((SSCProt.RETURNCODES)return_code))
            {
                // This is the only branch that tells the user about success. Every other true
                // branch continues silently.
                case SSCProt.RETURNCODES.OK:
                    MessageBox.Show("MSG_PSSLICENSEMA_PRODUCT_ACTIVATED", "License", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return true;

                // These statuses, like the other plain returns of true further down, count as
                // acceptable for activation and need no message.
                case SSCProt.RETURNCODES.EXPIRE_DATE_NOT_SET:
                case SSCProt.RETURNCODES.EXPIRE_DATE_NOT_REACHED:
                case SSCProt.RETURNCODES.EXPIRE_DATE_REACHED_IN_WARN_PERIOD:
                case SSCProt.RETURNCODES.EXPIRE_DATE_REACHED_IN_GRACE_PERIOD:
                case SSCProt.RETURNCODES.TRIAL_NOT_EXPIRED:
                case SSCProt.RETURNCODES.USAGE_LIMIT_NOT_REACHED:
                case SSCProt.RETURNCODES.USAGE_LIMIT_REACHED_IN_WARN_PERIOD:
                    return true;

                case SSCProt.RETURNCODES.INSTALL_DATE_NOT_FOUND:
                    throw new Exception("MSG_INSTALL_DATE_INVALID");

                case SSCProt.RETURNCODES.MLF_NOT_FOUND:
                    // Many cases share this message with the raw numeric code appended, so the
                    // user can report the exact value.
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.NO_SIGNING_CERT:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.PROMOTED_VERSION_COPY:
                    return true;

                case SSCProt.RETURNCODES.MLF_DIR_NOT_FOUND:
                    throw new Exception("MSG_MISSING_MAIN_LF");

                case SSCProt.RETURNCODES.BAD_MSF:
                    throw new Exception("MSG_SYSTEM_NOT_AUTHORIZED");

                case SSCProt.RETURNCODES.NO_PROD_CODE_GIVEN:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.EXCESSIVE_LICENSE_CHANGE:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.TURN_BACK_CLOCK_DETECTED:
                    throw new Exception("MSG_FALSE_CLOCK_TURNED_BACK");

                // This branch shows an information box with three message parts separated by blank
                // lines. It then returns false, so the click handler stops without moving to the
                // next stage.
                case SSCProt.RETURNCODES.PACKAGE_RELEASE_COPY_PROTECTION_REMOVAL:
                {
                    string text = "LDA_MSG_LICENSE_DEACTIVATED_PART_I\r\n\r\nLDA_MSG_LICENSE_DEACTIVATED_PART_II\r\n\r\nLDA_MSG_LICENSE_DEACTIVATED_PART_III";
                    MessageBox.Show(text, "License", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                case SSCProt.RETURNCODES.FALSE_HARWARE_FAILURE_TYPE_A:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.FALSE_HARWARE_FAILURE_TYPE_B:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.FALSE_HARWARE_FAILURE_TYPE_C:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.HARDWARE_CHANGED:
                    throw new Exception("MSG_SYSTEM_NOT_AUTHORIZED");

                case SSCProt.RETURNCODES.ACT_CHANGE_REQUIRED:
                    throw new Exception("MSG_LICENSE_NEEDS_RECOVERY");

                case SSCProt.RETURNCODES.GLOBAL_LICENSE_DISALLOWED:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.GLOBAL_FILE_RENAMED:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.NEW_ACTIVATION_REQUIRED:
                    return true;

                case SSCProt.RETURNCODES.ACT_NEW_ACTIVATION_REQUIRED:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.ACT_UPGRADE_AVAILABLE:
                    return true;

                case SSCProt.RETURNCODES.PATH_LICENSE_ERRORING:
                    throw new Exception("MSG_MLF_ACCESS_DENIED");

                case SSCProt.RETURNCODES.PATH_LF_READ_ONLY:
                    throw new Exception("MSG_MLF_READONLY");

                case SSCProt.RETURNCODES.SERIALNUMBER_REMOVED:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.INVALID_FINGERPRINT:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.INVALID_AUTHORIZATION_ID_REGISTER_CODE:
                    throw new Exception("MSG_PSSLICENSEMA_INVALID_ACTIVATION_CODE");

                case SSCProt.RETURNCODES.AUTHORIZATION_ID_REGISTER_CODE_NOT_FOUND:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.RESERVATION_TOKEN_PROD_CODE_MISMATCH:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.REGISTRATION_KEY_PROD_CODE_MISMATCH:
                    throw new Exception("MSG_PSSLICENSEMA_INVALID_ACTIVATION_CODE");

                case SSCProt.RETURNCODES.MISMATCH_OF_HOSTNAME_WHILE_VALIDATING_AUTHORIZATION_ID:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.HARDWARE_CHANGED_WARNINGCOUNT_REACHED:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.FREE_SERVICE_NOT_ACCESSIBLE:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.INVALID_PRODUCT_FOR_FREE_LICENSING_SERVICE:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.NO_LICENSE_IF_COPY_PROTECTED:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.NO_SERIAL_NO:
                    throw new Exception("MSG_NO_SERIAL_NUMBER_PROVIDED");

                case SSCProt.RETURNCODES.SERIAL_NO_LENGTH:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.SERIAL_NO_RANGE:
                    throw new Exception("MSG_INVALID_SERIAL_NO");

                case SSCProt.RETURNCODES.NO_UNLOCK_CODE:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.UNLOCK_CODE_MISMATCH:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.CANT_OPEN_LICENSE_FILE:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.DISALLOW_ACTIVATION_AFTER_EXPIREDATE:
                    return true;

                case SSCProt.RETURNCODES.REGISTRY_ERROR:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.NO_REG_URL:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.NO_CS_URL:
                    throw new Exception("MSG_NO_CS_URL");

                // Returns false without a message, so the form simply stays open.
                case SSCProt.RETURNCODES.UPGRADE_NOT_NEEDED:
                    return false;

                case SSCProt.RETURNCODES.MLF_CORRUPT:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.ACTIVATION_ATTEMPT_NOT_SENT:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.GENERAL_ACTIVATION_ERROR:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());

                case SSCProt.RETURNCODES.UNKNOWN_ACTIVATION_STATUS_FLAG_EXISTS:
                    throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());
            }
            // Any value the switch does not match ends here. For example, an unlisted code of 999
            // produces a message ending in "999".
            throw new Exception("MSG_UNKNOWN_ERRORMSG_VENDOR_ERROR_CODE" + return_code.ToString());
        }

        /// <summary>
        /// Builds two group boxes, each with a read-only authorization-code box and an editable
        /// activation-code box, plus a note and the activate button. It also wires the Click, Load
        /// and KeyPress handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PSSManualActivationFrm));
            this.grpReleaseCopyProtection = new GroupBox();
            this.txtRCPAuthorizationCode = new TextBox();
            this.txtRCPActivationCode = new TextBox();
            this.lblRCPActivationCode = new Label();
            this.lblRCPAuthorizationID = new Label();
            this.btnActivateProduct = new Button();
            this.lblNoteAuthorizationID = new Label();
            this.grpProductAvtivation = new GroupBox();
            this.txtFVAuthorizationCode = new TextBox();
            this.txtFVActivationCode = new TextBox();
            this.lblFVActivationCode = new Label();
            this.lblFVAuthorizationID = new Label();
            this.grpReleaseCopyProtection.SuspendLayout();
            this.grpProductAvtivation.SuspendLayout();
            base.SuspendLayout();
            this.grpReleaseCopyProtection.Controls.Add(this.txtRCPAuthorizationCode);
            this.grpReleaseCopyProtection.Controls.Add(this.txtRCPActivationCode);
            this.grpReleaseCopyProtection.Controls.Add(this.lblRCPActivationCode);
            this.grpReleaseCopyProtection.Controls.Add(this.lblRCPAuthorizationID);
            this.grpReleaseCopyProtection.Location = new System.Drawing.Point(12, 12);
            this.grpReleaseCopyProtection.Name = "grpReleaseCopyProtection";
            this.grpReleaseCopyProtection.Size = new System.Drawing.Size(0x179, 0x56);
            this.grpReleaseCopyProtection.TabIndex = 0;
            this.grpReleaseCopyProtection.TabStop = false;
            this.grpReleaseCopyProtection.Text = "Release Copy Protection";
            this.txtRCPAuthorizationCode.Location = new System.Drawing.Point(150, 0x13);
            this.txtRCPAuthorizationCode.Name = "txtRCPAuthorizationCode";
            this.txtRCPAuthorizationCode.ReadOnly = true;
            this.txtRCPAuthorizationCode.Size = new System.Drawing.Size(0xba, 20);
            this.txtRCPAuthorizationCode.TabIndex = 2;
            this.txtRCPActivationCode.Location = new System.Drawing.Point(150, 0x36);
            this.txtRCPActivationCode.Name = "txtRCPActivationCode";
            this.txtRCPActivationCode.Size = new System.Drawing.Size(0xba, 20);
            this.txtRCPActivationCode.TabIndex = 2;
            this.lblRCPActivationCode.AutoSize = true;
            this.lblRCPActivationCode.Location = new System.Drawing.Point(0x24, 0x39);
            this.lblRCPActivationCode.Name = "lblRCPActivationCode";
            this.lblRCPActivationCode.Size = new System.Drawing.Size(0x55, 13);
            this.lblRCPActivationCode.TabIndex = 1;
            this.lblRCPActivationCode.Text = "Activation Code:";
            this.lblRCPAuthorizationID.AutoSize = true;
            this.lblRCPAuthorizationID.Location = new System.Drawing.Point(0x24, 0x16);
            this.lblRCPAuthorizationID.Name = "lblRCPAuthorizationID";
            this.lblRCPAuthorizationID.Size = new System.Drawing.Size(0x63, 13);
            this.lblRCPAuthorizationID.TabIndex = 0;
            this.lblRCPAuthorizationID.Text = "Authorization Code:";
            this.btnActivateProduct.Location = new System.Drawing.Point(0x110, 0xd4);
            this.btnActivateProduct.Name = "btnActivateProduct";
            this.btnActivateProduct.Size = new System.Drawing.Size(120, 0x17);
            this.btnActivateProduct.TabIndex = 5;
            this.btnActivateProduct.Text = "Activate Product";
            this.btnActivateProduct.UseVisualStyleBackColor = true;
            this.btnActivateProduct.Click += new EventHandler(this.btnActivateProduct_Click);
            this.lblNoteAuthorizationID.AutoSize = true;
            this.lblNoteAuthorizationID.Location = new System.Drawing.Point(12, 0xc4);
            this.lblNoteAuthorizationID.Name = "lblNoteAuthorizationID";
            this.lblNoteAuthorizationID.Size = new System.Drawing.Size(362, 13);
            this.lblNoteAuthorizationID.TabIndex = 4;
            this.lblNoteAuthorizationID.Text = "Note: Please provide the above Authorization Codes to the product vendor.";
            this.grpProductAvtivation.Controls.Add(this.txtFVAuthorizationCode);
            this.grpProductAvtivation.Controls.Add(this.txtFVActivationCode);
            this.grpProductAvtivation.Controls.Add(this.lblFVActivationCode);
            this.grpProductAvtivation.Controls.Add(this.lblFVAuthorizationID);
            this.grpProductAvtivation.Location = new System.Drawing.Point(15, 0x68);
            this.grpProductAvtivation.Name = "grpProductAvtivation";
            this.grpProductAvtivation.Size = new System.Drawing.Size(0x179, 0x56);
            this.grpProductAvtivation.TabIndex = 6;
            this.grpProductAvtivation.TabStop = false;
            this.grpProductAvtivation.Text = "Product Activation";
            this.txtFVAuthorizationCode.Location = new System.Drawing.Point(0x93, 0x13);
            this.txtFVAuthorizationCode.Name = "txtFVAuthorizationCode";
            this.txtFVAuthorizationCode.ReadOnly = true;
            this.txtFVAuthorizationCode.Size = new System.Drawing.Size(0xba, 20);
            this.txtFVAuthorizationCode.TabIndex = 2;
            this.txtFVActivationCode.Location = new System.Drawing.Point(0x93, 0x36);
            this.txtFVActivationCode.Name = "txtFVActivationCode";
            this.txtFVActivationCode.Size = new System.Drawing.Size(0xba, 20);
            this.txtFVActivationCode.TabIndex = 2;
            this.lblFVActivationCode.AutoSize = true;
            this.lblFVActivationCode.Location = new System.Drawing.Point(0x24, 0x39);
            this.lblFVActivationCode.Name = "lblFVActivationCode";
            this.lblFVActivationCode.Size = new System.Drawing.Size(0x55, 13);
            this.lblFVActivationCode.TabIndex = 1;
            this.lblFVActivationCode.Text = "Activation Code:";
            this.lblFVAuthorizationID.AutoSize = true;
            this.lblFVAuthorizationID.Location = new System.Drawing.Point(0x24, 0x16);
            this.lblFVAuthorizationID.Name = "lblFVAuthorizationID";
            this.lblFVAuthorizationID.Size = new System.Drawing.Size(0x63, 13);
            this.lblFVAuthorizationID.TabIndex = 0;
            this.lblFVAuthorizationID.Text = "Authorization Code:";
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(0x194, 0xf7);
            base.Controls.Add(this.btnActivateProduct);
            base.Controls.Add(this.lblNoteAuthorizationID);
            base.Controls.Add(this.grpProductAvtivation);
            base.Controls.Add(this.grpReleaseCopyProtection);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            base.KeyPreview = true;
            base.MaximizeBox = false;
            base.Name = "PSSManualActivationFrm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PDFSDK Manual Activation";
            base.Load += new EventHandler(this.PSSManualActivationFrm_Load);
            base.KeyPress += new KeyPressEventHandler(this.PSSManualActivationFrm_KeyPress);
            this.grpReleaseCopyProtection.ResumeLayout(false);
            this.grpReleaseCopyProtection.PerformLayout();
            this.grpProductAvtivation.ResumeLayout(false);
            this.grpProductAvtivation.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Write-only. The value is shown only if it is set before the form loads, because Load
        /// copies it once.
        /// </summary>
        internal string FVAuthorizationCode
        {
            set
            {
                this._FVAuthorizationCode = value;
            }
        }

        /// <summary>
        /// Write-only, and it has to be set before the user clicks Activate.
        /// </summary>
        internal PDFSnSLicenseManager LicenseManager
        {
            set
            {
                this._LicenseManager = value;
            }
        }

        internal string RCPAuthorizationCode
        {
            set
            {
                this._RCPAuthorizationCode = value;
            }
        }

        /// <summary>
        /// Because KeyPreview is true, this handler sees key presses even while a text box has
        /// focus.
        /// </summary>
        private void PSSManualActivationFrm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 27 is Escape, so pressing it closes the form without setting DialogResult
            // to OK.
            if (e.KeyChar == '\x001b')
            {
                base.Close();
            }
        }

        /// <summary>
        /// Copies the stored authorization codes into the read-only boxes, then replaces every
        /// caption set while building the controls with the label strings below.
        /// </summary>
        private void PSSManualActivationFrm_Load(object sender, EventArgs e)
        {
            // If a setter was not called, the field is still null and the box shows empty text.
            this.txtRCPAuthorizationCode.Text = this._RCPAuthorizationCode;
            this.txtFVAuthorizationCode.Text = this._FVAuthorizationCode;
            this.Text = "LBL_PSSLICENSEMA_MANUAL_ACTIVATION";
            this.grpReleaseCopyProtection.Text = "LBL_PSSLICENSEMA_AD_RCP";
            this.lblRCPAuthorizationID.Text = "LBL_PSSLICENSEMA_AUTHORIZATION_ID";
            this.lblRCPActivationCode.Text = "LBL_PSSLICENSEMA_ACTIVATION_CODE";
            this.grpProductAvtivation.Text = "LBL_PSSLICENSEMA_AD_APFV";
            this.lblFVAuthorizationID.Text = "LBL_PSSLICENSEMA_AUTHORIZATION_ID";
            this.lblFVActivationCode.Text = "LBL_PSSLICENSEMA_ACTIVATION_CODE";
            this.lblNoteAuthorizationID.Text = "LBL_PSSLICENSEMA_NOTE_STEP1 www.vendor.example";
            this.btnActivateProduct.Text = "BTN_PSSLICENSEMA_ACTIVATION_PRODUCT";
        }
    }
}
