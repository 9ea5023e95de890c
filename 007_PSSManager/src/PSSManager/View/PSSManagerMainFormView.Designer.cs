namespace PSSManager.View
{
    partial class PSSManagerMainFormView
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

        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tblLORoot = new System.Windows.Forms.TableLayoutPanel();
            this.exListView1 = new EXControls.EXListView();
            this.tblLOLastRow = new System.Windows.Forms.TableLayoutPanel();
            this.btnDone = new System.Windows.Forms.Button();
            this.tblLOWorkingFilePath = new System.Windows.Forms.TableLayoutPanel();
            this.lblWorkingFilePath = new System.Windows.Forms.Label();
            this.txtWorkingFilePath = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tblLORoot.SuspendLayout();
            this.tblLOLastRow.SuspendLayout();
            this.tblLOWorkingFilePath.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(518, 80);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // tblLORoot
            // 
            this.tblLORoot.ColumnCount = 1;
            this.tblLORoot.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLORoot.Controls.Add(this.pictureBox1, 0, 0);
            this.tblLORoot.Controls.Add(this.exListView1, 0, 2);
            this.tblLORoot.Controls.Add(this.tblLOLastRow, 0, 3);
            this.tblLORoot.Controls.Add(this.tblLOWorkingFilePath, 0, 1);
            this.tblLORoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblLORoot.Location = new System.Drawing.Point(0, 0);
            this.tblLORoot.Name = "tblLORoot";
            this.tblLORoot.RowCount = 4;
            this.tblLORoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLORoot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tblLORoot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLORoot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tblLORoot.Size = new System.Drawing.Size(524, 382);
            this.tblLORoot.TabIndex = 1;
            // 
            // exListView1
            // 
            this.exListView1.ControlPadding = 4;
            this.exListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exListView1.EnableSorting = false;
            this.exListView1.FullRowSelect = true;
            this.exListView1.Location = new System.Drawing.Point(3, 139);
            this.exListView1.Name = "exListView1";
            this.exListView1.OwnerDraw = true;
            this.exListView1.Size = new System.Drawing.Size(518, 204);
            this.exListView1.TabIndex = 1;
            this.exListView1.UseCompatibleStateImageBehavior = false;
            this.exListView1.View = global::System.Windows.Forms.View.Details;
            // 
            // tblLOLastRow
            // 
            this.tblLOLastRow.ColumnCount = 3;
            this.tblLOLastRow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblLOLastRow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 103F));
            this.tblLOLastRow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 107F));
            this.tblLOLastRow.Controls.Add(this.btnDone, 2, 0);
            this.tblLOLastRow.Controls.Add(this.btnCancel, 1, 0);
            this.tblLOLastRow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblLOLastRow.Location = new System.Drawing.Point(3, 349);
            this.tblLOLastRow.Name = "tblLOLastRow";
            this.tblLOLastRow.RowCount = 1;
            this.tblLOLastRow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblLOLastRow.Size = new System.Drawing.Size(518, 30);
            this.tblLOLastRow.TabIndex = 2;
            // 
            // btnDone
            // 
            this.btnDone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDone.Location = new System.Drawing.Point(414, 3);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(101, 24);
            this.btnDone.TabIndex = 0;
            this.btnDone.Text = "Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // tblLOWorkingFilePath
            // 
            this.tblLOWorkingFilePath.ColumnCount = 2;
            this.tblLOWorkingFilePath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLOWorkingFilePath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLOWorkingFilePath.Controls.Add(this.lblWorkingFilePath, 0, 0);
            this.tblLOWorkingFilePath.Controls.Add(this.txtWorkingFilePath, 1, 0);
            this.tblLOWorkingFilePath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblLOWorkingFilePath.Location = new System.Drawing.Point(3, 89);
            this.tblLOWorkingFilePath.Name = "tblLOWorkingFilePath";
            this.tblLOWorkingFilePath.RowCount = 1;
            this.tblLOWorkingFilePath.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLOWorkingFilePath.Size = new System.Drawing.Size(518, 44);
            this.tblLOWorkingFilePath.TabIndex = 3;
            // 
            // lblWorkingFilePath
            // 
            this.lblWorkingFilePath.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblWorkingFilePath.AutoSize = true;
            this.lblWorkingFilePath.Location = new System.Drawing.Point(3, 3);
            this.lblWorkingFilePath.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblWorkingFilePath.Name = "lblWorkingFilePath";
            this.lblWorkingFilePath.Size = new System.Drawing.Size(90, 13);
            this.lblWorkingFilePath.TabIndex = 0;
            this.lblWorkingFilePath.Text = "Working file path:";
            // 
            // txtWorkingFilePath
            // 
            this.txtWorkingFilePath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtWorkingFilePath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtWorkingFilePath.Enabled = false;
            this.txtWorkingFilePath.Location = new System.Drawing.Point(99, 3);
            this.txtWorkingFilePath.Multiline = true;
            this.txtWorkingFilePath.Name = "txtWorkingFilePath";
            this.txtWorkingFilePath.Size = new System.Drawing.Size(416, 38);
            this.txtWorkingFilePath.TabIndex = 1;
            this.txtWorkingFilePath.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCancel.Location = new System.Drawing.Point(311, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(97, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PSSManagerMainFormView
            // 
            this.AcceptButton = this.btnDone;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(524, 382);
            this.Controls.Add(this.tblLORoot);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PSSManagerMainFormView";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "PSSManagerMainForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PSSManagerMainFormView_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tblLORoot.ResumeLayout(false);
            this.tblLOLastRow.ResumeLayout(false);
            this.tblLOWorkingFilePath.ResumeLayout(false);
            this.tblLOWorkingFilePath.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TableLayoutPanel tblLORoot;
        private EXControls.EXListView exListView1;
        private System.Windows.Forms.TableLayoutPanel tblLOLastRow;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.TableLayoutPanel tblLOWorkingFilePath;
        private System.Windows.Forms.Label lblWorkingFilePath;
        private System.Windows.Forms.TextBox txtWorkingFilePath;
        private System.Windows.Forms.Button btnCancel;
    }
}
