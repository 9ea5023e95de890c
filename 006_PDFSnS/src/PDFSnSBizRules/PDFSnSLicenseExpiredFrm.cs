/*
 * Reports an expired license and lets the user register through the license manager given in
 * LicenseManager, which must be set before Activate is clicked. Only Cancel carries a
 * DialogResult; Activate closes the dialog itself when registration succeeds.
 */
using System;
using System.Windows.Forms;

namespace PDFSnSBizRules
{
    /// <summary>
    /// Tells that the license has expired and offers to activate it with a serial number. It
    /// closes with DialogResult.OK once the license manager has registered the product, or with
    /// Cancel.
    /// </summary>
    public class PDFSnSLicenseExpiredFrm : System.Windows.Forms.Form
    {
        public PDFSnSLicenseManager LicenseManager { set { _LicenseManager = value; } }

        PDFSnSLicenseManager _LicenseManager;
        PDFSnS.PSSLanguageManager PLM = PDFSnS.PSSLanguageManager.Instance;

        private System.Windows.Forms.Label lblExpired;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.Button btnCancel;

        public PDFSnSLicenseExpiredFrm()
        {
            InitializeComponent();
        }

        private void PDFSnSLicenseExpiredFrm_Load(object sender, EventArgs e)
        {
            this.Text = PLM["MSG_TITLE"];
            lblExpired.Text = PLM["POM_MSG_ERROR_TRIAL_LICENSE_EXPIRED"];
            btnActivate.Text = PLM["MF_RB_BTN_REGISTER"];
            btnCancel.Text = PLM["BTN_CANCEL"];
        }

        /// <summary>
        /// The dialog hides while the product is registered and comes back when that fails.
        /// </summary>
        private void btnActivate_Click(object sender, EventArgs e)
        {
            // The dialog is hidden while RegisterProduct runs and shown again at the end when it
            // returns false or throws, so the user can retry or cancel.
            this.Visible = false;
            try
            {
                if (_LicenseManager.RegisterProduct())
                {
                    // This is set here because the Activate button has no DialogResult of its own.
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                    return;
                }
            }
            catch (Exception ex)
            {
                // An exception is shown as an error; a false return shows nothing and only reopens
                // the dialog.
                MessageBox.Show(ex.Message, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.Visible = true;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblExpired = new System.Windows.Forms.Label();
            this.btnActivate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblExpired
            // 
            this.lblExpired.Location = new System.Drawing.Point(12, 12);
            this.lblExpired.Name = "lblExpired";
            this.lblExpired.Size = new System.Drawing.Size(336, 40);
            this.lblExpired.TabIndex = 0;
            this.lblExpired.Text = "The trial license has expired.";
            // 
            // btnActivate
            // 
            this.btnActivate.AutoSize = true;
            this.btnActivate.Location = new System.Drawing.Point(142, 62);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(125, 23);
            this.btnActivate.TabIndex = 1;
            this.btnActivate.Text = "Activate License";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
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
            // PDFSnSLicenseExpiredFrm
            // 
            this.AcceptButton = this.btnActivate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 97);
            this.Controls.Add(this.lblExpired);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PDFSnSLicenseExpiredFrm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDF Sign&Seal";
            this.Load += new System.EventHandler(this.PDFSnSLicenseExpiredFrm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
