/*
 * Collects a stamp's name and image path. Each change to the path text, whether typed or set by
 * Browse, reloads the preview. Whether the preview holds an image is what OK checks to accept the
 * file. OK then sets Stamp and DialogResult, which closes the dialog, while Cancel leaves Stamp
 * unchanged. The form owns the preview bitmap and disposes it on each reload and in Dispose.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// Makes a custom stamp from an image: a name and an image file, shown in a preview. OK refuses
    /// an empty name and a file that is no image; otherwise Stamp holds the new stamp.
    /// </summary>
    public class CreateStampForm : Form
    {
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblName;
        private TextBox txtName;
        private Label lblImage;
        private TextBox txtImageFile;
        private Button btnBrowse;
        private PictureBox picPreview;
        private FlowLayoutPanel pnlButtons;
        private Button btnOK;
        private Button btnCancel;

        public Stamp Stamp { get; set; }

        public CreateStampForm()
        {
            InitializeComponent();
            SetLanguageSpecificData();
        }

        private void SetLanguageSpecificData()
        {
            this.Text = PLM["MF_RB_BTN_CREATE_NEW_STAMP"];
            lblName.Text = PLM["FRM_CREATE_STAMP_LBL_NAME"];
            lblImage.Text = PLM["FRM_CREATE_STAMP_LBL_IMAGE"];
            btnBrowse.Text = PLM["FRM_CREATE_STAMP_BTN_BROWSE"];
            btnOK.Text = PLM["CSA_BTN_OK"];
            btnCancel.Text = PLM["CSA_BTN_CANCEL"];
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // Description and pattern pairs separated by bars: the image types, then every
                // file, so a non-image can be picked and is caught by the preview check.
                dialog.Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif|*.*|*.*";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // Setting the text raises TextChanged, which loads the preview; cancelling the
                // dialog leaves the path as it was.
                txtImageFile.Text = dialog.FileName;
            }
        }

        private void txtImageFile_TextChanged(object sender, EventArgs e)
        {
            // The previous bitmap is disposed before it is replaced, so typing a path character by
            // character does not pile up undisposed images.
            if (picPreview.Image != null)
                picPreview.Image.Dispose();
            picPreview.Image = LoadImage(txtImageFile.Text);
        }

        private static Image LoadImage(string file)
        {
            try
            {
                // The image is copied into a new Bitmap before the stream closes, because an image
                // read from a stream needs that stream for as long as it lives; the copy also
                // leaves the file unlocked.
                using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                    return new Bitmap(Image.FromStream(stream));
            }
            catch (Exception)
            {
                // Any failure, such as an empty or missing path, a locked file or data that is no
                // image, gives null, and OK then reports that there is no image.
                return null;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtName.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, PLM["FRM_CREATE_STAMP_ERR_NO_NAME"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (picPreview.Image == null)
            {
                MessageBox.Show(this, PLM["FRM_CREATE_STAMP_ERR_NO_IMAGE"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The stamp keeps the path as typed rather than the loaded bitmap, and the name
            // trimmed just as it was checked, so " A " becomes "A".
            Stamp = new Stamp();
            Stamp.Name = txtName.Text.Trim();
            Stamp.ImageFile = txtImageFile.Text;
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The preview bitmap is not among components, so it needs its own disposal here.
            if (disposing && picPreview.Image != null)
            {
                picPreview.Image.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblImage = new System.Windows.Forms.Label();
            this.txtImageFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.picPreview = new System.Windows.Forms.PictureBox();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.Controls.Add(this.lblName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblImage, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtImageFile, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnBrowse, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.picPreview, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.pnlButtons, 0, 3);
            this.tableLayoutPanel1.SetColumnSpan(this.pnlButtons, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblName
            // 
            this.lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblName.AutoSize = true;
            this.lblName.Name = "lblName";
            // 
            // txtName
            // 
            this.txtName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtName.Name = "txtName";
            this.txtName.TabIndex = 1;
            // 
            // lblImage
            // 
            this.lblImage.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblImage.AutoSize = true;
            this.lblImage.Name = "lblImage";
            // 
            // txtImageFile
            // 
            this.txtImageFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtImageFile.Name = "txtImageFile";
            this.txtImageFile.TabIndex = 2;
            this.txtImageFile.TextChanged += new System.EventHandler(this.txtImageFile_TextChanged);
            // 
            // btnBrowse
            // 
            this.btnBrowse.AutoSize = true;
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // picPreview
            // 
            this.picPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picPreview.Name = "picPreview";
            this.picPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // pnlButtons
            // 
            this.pnlButtons.AutoSize = true;
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Name = "pnlButtons";
            // 
            // btnOK
            // 
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            // 
            // CreateStampForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 230);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateStampForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
