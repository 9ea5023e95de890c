namespace PSSUpgradeDownloader
{
    partial class PSSUpgradeDownloadedForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PSSUpgradeDownloadedForm));
            this.btnInstallNow = new System.Windows.Forms.Button();
            this.lblDownloadCompleted = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnInstallNow
            // 
            this.btnInstallNow.AutoSize = true;
            this.btnInstallNow.Location = new System.Drawing.Point(212, 101);
            this.btnInstallNow.Name = "btnInstallNow";
            this.btnInstallNow.Size = new System.Drawing.Size(91, 23);
            this.btnInstallNow.TabIndex = 8;
            this.btnInstallNow.Text = "Install now";
            this.btnInstallNow.UseVisualStyleBackColor = true;
            this.btnInstallNow.Click += new System.EventHandler(this.btnInstallNow_Click);
            // 
            // lblDownloadCompleted
            // 
            this.lblDownloadCompleted.Location = new System.Drawing.Point(9, 6);
            this.lblDownloadCompleted.Name = "lblDownloadCompleted";
            this.lblDownloadCompleted.Size = new System.Drawing.Size(394, 30);
            this.lblDownloadCompleted.TabIndex = 5;
            this.lblDownloadCompleted.Text = "Downloading completed. Please close PDF Sign&Seal and click on ‘Install now’ button to proceed.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::PSSUpgradeDownloader.Properties.Resources.pss_logo_tick;
            this.pictureBox1.Location = new System.Drawing.Point(177, 43);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(58, 50);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.Location = new System.Drawing.Point(309, 101);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PSSUpgradeDownloadedForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 136);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnInstallNow);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblDownloadCompleted);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "PSSUpgradeDownloadedForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDF Sign&Seal - Downloading completed";
            this.Load += new System.EventHandler(this.PSSUpgradeDownloadedForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PSSUpgradeDownloadedForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnInstallNow;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblDownloadCompleted;
        private System.Windows.Forms.Button btnCancel;
    }
}
