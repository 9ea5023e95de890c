/*
 * Writes Preferences with XmlSerializer to the path in the text box, which Browse can fill from a
 * save dialog. The caller sets Preferences and Loger before Export is clicked. A failure is logged
 * and shown, and the form stays open so that another path can be tried. Success sets DialogResult
 * to OK, which closes the dialog.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using NLog;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// Exports the preferences to a file, in the form the preferences are stored in, so that
    /// ImportSettingForm can read them back.
    /// </summary>
    public class ExportSettingForm : Form
    {
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;

        private System.ComponentModel.IContainer components = null;
        private Label lblFileName;
        private TextBox txtFileName;
        private Button btnBrowse;
        private Button btnExport;
        private Button btnCancel;

        public ExportSettingForm()
        {
            InitializeComponent();
            SetLanguageSpecificData();
        }

        public Logger Loger { get; set; }

        public PDFSnSPreferences Preferences { get; set; }

        private void SetLanguageSpecificData()
        {
            this.Text = PLM["ESF_BTN_EXP_SETING_TXT"];
            lblFileName.Text = PLM["ESF_LBL_FILE_NAME"];
            btnBrowse.Text = PLM["ESF_BTN_BROWSE"];
            btnExport.Text = PLM["ESF_BTN_EXPORT"];
            btnCancel.Text = PLM["CSA_BTN_CANCEL"];
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = PLM["ESF_DLG_FILTER"];
                // The dialog starts at the path already typed, and the text changes only when the
                // dialog is confirmed.
                dialog.FileName = txtFileName.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtFileName.Text = dialog.FileName;
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // FileMode.Create overwrites an existing file of that name; an empty or invalid
                // path throws and lands in the catch below.
                using (FileStream stream = new FileStream(txtFileName.Text, FileMode.Create))
                    new XmlSerializer(typeof(PDFSnSPreferences)).Serialize(stream, Preferences);
                // Set inside the try after serialisation finishes, so a failure keeps the dialog
                // open.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // The log gets the path and the full exception, while the user sees the localised
                // text followed by the exception's message.
                Loger.DebugException("Failed to export the settings to " + txtFileName.Text, ex);
                MessageBox.Show(PLM["ESF_MSG_EXPORT_ERROR"] + ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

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
            this.lblFileName = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(12, 15);
            this.lblFileName.Name = "lblFileName";
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(12, 35);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(360, 20);
            this.txtFileName.TabIndex = 0;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(378, 33);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(297, 70);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 2;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(378, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            // 
            // ExportSettingForm
            // 
            this.AcceptButton = this.btnExport;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(465, 105);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportSettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
