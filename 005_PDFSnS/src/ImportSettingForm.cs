/*
 * The Browse button fills the path box through a file dialog, and Import first deserializes that
 * path as PDFSnSPreferences before anything is written. Only a file that deserializes is copied
 * over PreferencesSingleton.PreferencesPath; the singleton then reloads it and the dialog closes
 * with OK. Each failure is logged through Loger and shown in a message box, and the dialog stays
 * open for another path. Both failure paths call Loger, so it has to be set before Import is
 * clicked.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using NLog;
using PDFSnS.XML;
using PDFSnSBizRules;

namespace PDFSnS
{
    /// <summary>
    /// Imports preferences from an exported file: a file that holds no preferences is refused
    /// with a message; one that does replaces the stored preferences, which are loaded again.
    /// </summary>
    public class ImportSettingForm : Form
    {
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;

        private System.ComponentModel.IContainer components = null;
        private Label lblFileName;
        private TextBox txtFileName;
        private Button btnBrowse;
        private Button btnImport;
        private Button btnCancel;

        public ImportSettingForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes into the controls that call
            // creates.
            SetLanguageSpecificData();
        }

        public Logger Loger { get; set; }

        private void SetLanguageSpecificData()
        {
            this.Text = PLM["ISF_BTN_IMPRT"];
            lblFileName.Text = PLM["ISF_LBL_FILE_NAME"];
            btnBrowse.Text = PLM["ISF_BTN_BROWSE"];
            btnImport.Text = PLM["ISF_BTN_IMPORT"];
            btnCancel.Text = PLM["CSA_BTN_CANCEL"];
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = PLM["ISF_DLG_FILTER"];
                // The dialog opens on whatever path the box already holds, whether typed or picked
                // earlier.
                dialog.FileName = txtFileName.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtFileName.Text = dialog.FileName;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            // An empty or missing path makes File.OpenRead throw, so it lands in this catch and is
            // reported as not a settings file.
            try
            {
                // Read first, so that a file which holds no preferences leaves the stored ones as they are.
                using (FileStream stream = File.OpenRead(txtFileName.Text))
                    new XmlSerializer(typeof(PDFSnSPreferences)).Deserialize(stream);
            }
            catch (Exception ex)
            {
                Loger.DebugException("Not a settings file: " + txtFileName.Text, ex);
                MessageBox.Show(PLM["ISF_MSG_INVALID_FILE"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // The file's bytes replace the stored preferences as they are, overwriting any
                // existing file; if the copy throws, Load is skipped.
                File.Copy(txtFileName.Text, PreferencesSingleton.PreferencesPath, true);
                PreferencesSingleton.Instance.Load();
                // Setting DialogResult closes the modal dialog, so the caller sees OK only after
                // both the copy and the reload succeeded.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Loger.DebugException("Failed to import the settings from " + txtFileName.Text, ex);
                MessageBox.Show(PLM["ISF_MSG_IMPORT_ERROR"] + ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
            this.btnImport = new System.Windows.Forms.Button();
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
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(297, 70);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 23);
            this.btnImport.TabIndex = 2;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(378, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            // 
            // ImportSettingForm
            // 
            this.AcceptButton = this.btnImport;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(465, 105);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportSettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
