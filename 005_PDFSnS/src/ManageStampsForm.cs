/*
 * Edits a caller-supplied list of Stamp objects in place, and the list box mirrors that list item
 * for item, so one selected index addresses both. Assigning Stamps refills the box and selects the
 * first entry. Each selection change refreshes the name box, the Rename and Remove buttons and the
 * preview. New, Rename and Remove change the list first, then bring the box back in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// Lists the custom stamps, to add, rename and remove them; the chosen one shows in a preview.
    /// Stamps is the list edited in place.
    /// </summary>
    public class ManageStampsForm : Form
    {
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;
        private List<Stamp> _stamps = new List<Stamp>();

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private ListBox lstStamps;
        private PictureBox picPreview;
        private TextBox txtName;
        private FlowLayoutPanel pnlButtons;
        private Button btnNew;
        private Button btnRename;
        private Button btnRemove;
        private Button btnClose;

        public List<Stamp> Stamps
        {
            get { return _stamps; }
            set
            {
                // Null becomes an empty list, so later Count and indexing calls need no null
                // check.
                _stamps = value ?? new List<Stamp>();
                FillList();
            }
        }

        public ManageStampsForm()
        {
            InitializeComponent();
            SetLanguageSpecificData();
        }

        private void SetLanguageSpecificData()
        {
            this.Text = PLM["MF_RB_BTN_MANAGE_STAMPS"];
            btnNew.Text = PLM["AWM_BTN_NEW"];
            btnRename.Text = PLM["FRM_MANAGE_STAMPS_BTN_RENAME"];
            btnRemove.Text = PLM["MF_QAT_DLG_BTN_REMOVE"];
            btnClose.Text = PLM["BTN_CLOSE"];
        }

        private void FillList()
        {
            lstStamps.Items.Clear();
            foreach (Stamp stamp in _stamps)
                lstStamps.Items.Add(stamp.Name);
            // An empty list raises no SelectedIndexChanged, so the handler is called directly to
            // blank the name and preview and disable Rename and Remove.
            if (lstStamps.Items.Count > 0)
                lstStamps.SelectedIndex = 0;
            else
                lstStamps_SelectedIndexChanged(lstStamps, EventArgs.Empty);
        }

        private Stamp SelectedStamp
        {
            // This holds only while the list box items and _stamps keep the same order, which
            // FillList and the in-place rename preserve.
            get { return lstStamps.SelectedIndex < 0 ? null : _stamps[lstStamps.SelectedIndex]; }
        }

        private void lstStamps_SelectedIndexChanged(object sender, EventArgs e)
        {
            Stamp stamp = SelectedStamp;
            txtName.Text = stamp == null ? string.Empty : stamp.Name;
            btnRename.Enabled = btnRemove.Enabled = stamp != null;
            // The previous bitmap is disposed before it is replaced, so each selection change
            // doesn't leave a GDI+ image behind.
            if (picPreview.Image != null)
                picPreview.Image.Dispose();
            picPreview.Image = null;
            // The Bitmap copy lets the preview outlive the file stream, which closes at the end of
            // the using block.
            if (stamp != null && File.Exists(stamp.ImageFile))
                using (FileStream stream = new FileStream(stamp.ImageFile, FileMode.Open, FileAccess.Read))
                    picPreview.Image = new Bitmap(Image.FromStream(stream));
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            using (CreateStampForm dialog = new CreateStampForm())
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                _stamps.Add(dialog.Stamp);
            }
            FillList();
            // FillList has just selected the first entry, so the newly added stamp at the end is
            // selected here instead.
            lstStamps.SelectedIndex = _stamps.Count - 1;
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            Stamp stamp = SelectedStamp;
            if (stamp == null)
                return;
            if (txtName.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, PLM["FRM_CREATE_STAMP_ERR_NO_NAME"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            stamp.Name = txtName.Text.Trim();
            // Only the changed item's text is replaced, so the list isn't refilled and the current
            // selection stays where it is.
            lstStamps.Items[lstStamps.SelectedIndex] = stamp.Name;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            int index = lstStamps.SelectedIndex;
            if (index < 0)
                return;
            _stamps.RemoveAt(index);
            FillList();
            // For example, removing index 2 of 3 stamps leaves 2, so Math.Min(2, 1) selects the
            // new last entry; removing index 0 keeps index 0 selected.
            if (_stamps.Count > 0)
                lstStamps.SelectedIndex = Math.Min(index, _stamps.Count - 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The preview bitmap is created by this form rather than the designer, so the form
            // disposes it itself.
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
            this.lstStamps = new System.Windows.Forms.ListBox();
            this.picPreview = new System.Windows.Forms.PictureBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnRename = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel1.Controls.Add(this.lstStamps, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.picPreview, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlButtons, 0, 2);
            this.tableLayoutPanel1.SetRowSpan(this.lstStamps, 2);
            this.tableLayoutPanel1.SetColumnSpan(this.pnlButtons, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lstStamps
            // 
            this.lstStamps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstStamps.Name = "lstStamps";
            this.lstStamps.TabIndex = 0;
            this.lstStamps.SelectedIndexChanged += new System.EventHandler(this.lstStamps_SelectedIndexChanged);
            // 
            // picPreview
            // 
            this.picPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picPreview.Name = "picPreview";
            this.picPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // txtName
            // 
            this.txtName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtName.Name = "txtName";
            this.txtName.TabIndex = 1;
            // 
            // pnlButtons
            // 
            this.pnlButtons.AutoSize = true;
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Controls.Add(this.btnRemove);
            this.pnlButtons.Controls.Add(this.btnRename);
            this.pnlButtons.Controls.Add(this.btnNew);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Name = "pnlButtons";
            // 
            // btnNew
            // 
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 23);
            this.btnNew.TabIndex = 2;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnRename
            // 
            this.btnRename.Name = "btnRename";
            this.btnRename.Size = new System.Drawing.Size(75, 23);
            this.btnRename.TabIndex = 3;
            this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 4;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            // 
            // ManageStampsForm
            // 
            this.CancelButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 260);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageStampsForm";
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
