/*
 * Asks for a serial number. OK and Cancel close the dialog through their DialogResult values, and
 * the caller reads the typed text through License.
 */
using System;
using System.Windows.Forms;

namespace PDFSnSBizRules
{
    /// <summary>
    /// Asks for the serial number to activate the product with. It closes with DialogResult.OK
    /// and the number in License, or with Cancel.
    /// </summary>
    public class PDFSnSLicenseActivationFrm : System.Windows.Forms.Form
    {
        public string License
        {
            // The text is returned as typed, with no trimming or checks.
            get { return txtLicense.Text; }
        }

        /// <summary>
        /// This is protected, like the label and the OK button, so the deactivation dialog can
        /// change their texts.
        /// </summary>
        protected PDFSnS.PSSLanguageManager PLM = PDFSnS.PSSLanguageManager.Instance;

        protected System.Windows.Forms.Label lblLicense;
        private System.Windows.Forms.TextBox txtLicense;
        protected System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public PDFSnSLicenseActivationFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// It is virtual so the deactivation dialog can call it and then replace the title, label
        /// and button texts.
        /// </summary>
        protected virtual void PDFSnSLicenseActivationFrm_Load(object sender, EventArgs e)
        {
            this.Text = PLM["MF_RB_BTN_REGISTER"];
            lblLicense.Text = PLM["MF_RB_BTN_REGISTER_TT_BODY"];
            btnOK.Text = PLM["BTN_PSSLICENSEMA_ACTIVATION_PRODUCT"];
            btnCancel.Text = PLM["BTN_CANCEL"];
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblLicense = new System.Windows.Forms.Label();
            this.txtLicense = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblLicense
            // 
            this.lblLicense.Location = new System.Drawing.Point(12, 12);
            this.lblLicense.Name = "lblLicense";
            this.lblLicense.Size = new System.Drawing.Size(336, 30);
            this.lblLicense.TabIndex = 0;
            this.lblLicense.Text = "Serial Number:";
            // 
            // txtLicense
            // 
            this.txtLicense.Location = new System.Drawing.Point(12, 45);
            this.txtLicense.Name = "txtLicense";
            this.txtLicense.Size = new System.Drawing.Size(336, 20);
            this.txtLicense.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.AutoSize = true;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(142, 78);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(125, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(273, 78);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // PDFSnSLicenseActivationFrm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 113);
            this.Controls.Add(this.lblLicense);
            this.Controls.Add(this.txtLicense);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PDFSnSLicenseActivationFrm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Activate License";
            this.Load += new System.EventHandler(this.PDFSnSLicenseActivationFrm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
