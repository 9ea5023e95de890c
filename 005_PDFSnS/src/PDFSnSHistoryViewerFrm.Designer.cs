namespace PDFSnS {
	partial class PDFSnSHistoryViewerFrm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			_lstHistory = new System.Windows.Forms.ListView();
			chSerial = new System.Windows.Forms.ColumnHeader();
			chStatus = new System.Windows.Forms.ColumnHeader();
			chDate = new System.Windows.Forms.ColumnHeader();
			chTime = new System.Windows.Forms.ColumnHeader();
			chSigner = new System.Windows.Forms.ColumnHeader();
			chFileName = new System.Windows.Forms.ColumnHeader();
			chFilePath = new System.Windows.Forms.ColumnHeader();
			chAction = new System.Windows.Forms.ColumnHeader();
			btnClose = new System.Windows.Forms.Button();
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			tableLayoutPanel1.SuspendLayout();
			SuspendLayout();
			// 
			// _lstHistory
			// 
			_lstHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { chSerial, chStatus, chDate, chTime, chSigner, chFileName, chFilePath, chAction });
			_lstHistory.FullRowSelect = true;
			_lstHistory.GridLines = true;
			_lstHistory.Location = new System.Drawing.Point(3, 3);
			_lstHistory.Name = "_lstHistory";
			_lstHistory.OwnerDraw = true;
			_lstHistory.Size = new System.Drawing.Size(843, 423);
			_lstHistory.TabIndex = 0;
			_lstHistory.UseCompatibleStateImageBehavior = false;
			_lstHistory.View = System.Windows.Forms.View.Details;
			_lstHistory.DrawSubItem += _lstHistory_DrawSubItem;
			_lstHistory.DrawColumnHeader += _lstHistory_DrawColumnHeader;
			// 
			// chSerial
			// 
			chSerial.Text = "S No.";
			chSerial.Width = 40;
			// 
			// chStatus
			// 
			chStatus.Text = "Status";
			chStatus.Width = 40;
			// 
			// chDate
			// 
			chDate.Text = "Date";
			chDate.Width = 80;
			// 
			// chTime
			// 
			chTime.Text = "Time";
			chTime.Width = 90;
			// 
			// chSigner
			// 
			chSigner.Text = "Signer";
			chSigner.Width = 150;
			// 
			// chFileName
			// 
			chFileName.Text = "File Name";
			chFileName.Width = 120;
			// 
			// chFilePath
			// 
			chFilePath.Text = "Path";
			chFilePath.Width = 237;
			// 
			// chAction
			// 
			chAction.Text = "Action";
			// 
			// btnClose
			// 
			btnClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			btnClose.AutoSize = true;
			btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnClose.Location = new System.Drawing.Point(762, 432);
			btnClose.Name = "btnClose";
			btnClose.Size = new System.Drawing.Size(87, 25);
			btnClose.TabIndex = 1;
			btnClose.Text = "&Close";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += btnClose_Click;
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableLayoutPanel1.Controls.Add(_lstHistory, 0, 0);
			tableLayoutPanel1.Controls.Add(btnClose, 0, 1);
			tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.Size = new System.Drawing.Size(852, 463);
			tableLayoutPanel1.TabIndex = 2;
			// 
			// PDFSnSHistoryViewerFrm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoSize = true;
			ClientSize = new System.Drawing.Size(852, 463);
			Controls.Add(tableLayoutPanel1);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			KeyPreview = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "PDFSnSHistoryViewerFrm";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "History Viewer";
			KeyPress += PDFSnSHistoryViewerFrm_KeyPress;
			Load += PDFSnSHistoryViewerFrm_Load;
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ListView _lstHistory;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.ColumnHeader chSerial;
		private System.Windows.Forms.ColumnHeader chDate;
		private System.Windows.Forms.ColumnHeader chTime;
		private System.Windows.Forms.ColumnHeader chSigner;
		private System.Windows.Forms.ColumnHeader chFileName;
		private System.Windows.Forms.ColumnHeader chFilePath;
		private System.Windows.Forms.ColumnHeader chAction;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
	}
}
