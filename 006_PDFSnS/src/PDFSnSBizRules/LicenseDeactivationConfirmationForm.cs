/*
 * Confirms a license deactivation: the OK and Cancel buttons carry DialogResult values, so the
 * dialog closes itself and the caller reads the choice from ShowDialog.
 */
using System;
using System.Windows.Forms;

namespace PDFSnSBizRules
{
    /// <summary>
    /// Asks whether the license of this computer is to be deactivated: DialogResult.OK goes on,
    /// Cancel stops.
    /// </summary>
    public class LicenseDeactivationConfirmationForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The shared language manager instance, looked up by string key.
        /// </summary>
        PDFSnS.PSSLanguageManager PLM = PDFSnS.PSSLanguageManager.Instance;

        private System.Windows.Forms.Label lblConfirmation;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public LicenseDeactivationConfirmationForm()
        {
            InitializeComponent();
        }

        private void LicenseDeactivationConfirmationForm_Load(object sender, EventArgs e)
        {
            // This runs on Load, after InitializeComponent, so these language strings replace the
            // designer's English defaults.
            this.Text = PLM["PSS_LDP_MAIN_TITLE"];
            lblConfirmation.Text = PLM["MF_RB_BTN_DEACTIVATE_LICENSE_TT_BODY"];
            btnOK.Text = PLM["MF_RB_BTN_DEACTIVATE_LICENSE"];
            btnCancel.Text = PLM["BTN_CANCEL"];
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblConfirmation = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblConfirmation
            // 
            this.lblConfirmation.Location = new System.Drawing.Point(12, 12);
            this.lblConfirmation.Name = "lblConfirmation";
            this.lblConfirmation.Size = new System.Drawing.Size(336, 40);
            this.lblConfirmation.TabIndex = 0;
            this.lblConfirmation.Text = "Deactivate the license on this computer.";
            // 
            // btnOK
            // 
            this.btnOK.AutoSize = true;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(142, 62);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(125, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "Deactivate License";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(273, 62);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // LicenseDeactivationConfirmationForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 97);
            this.Controls.Add(this.lblConfirmation);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseDeactivationConfirmationForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "License Deactivation";
            this.Load += new System.EventHandler(this.LicenseDeactivationConfirmationForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
