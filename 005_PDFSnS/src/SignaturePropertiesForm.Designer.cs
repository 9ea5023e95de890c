namespace PDFSnS
{
    partial class SignaturePropertiesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tabSignatureProperties = new System.Windows.Forms.TabControl();
            this.tabpageSummary = new System.Windows.Forms.TabPage();
            this.tlpnlSummary = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.btnShowCertificate = new System.Windows.Forms.Button();
            this.txtSignedBySummary = new System.Windows.Forms.TextBox();
            this.lblSignedBy = new System.Windows.Forms.Label();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.txtReasonSummary = new System.Windows.Forms.TextBox();
            this.lblReason = new System.Windows.Forms.Label();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.lblLocation = new System.Windows.Forms.Label();
            this.txtDateSummary = new System.Windows.Forms.TextBox();
            this.lblDate = new System.Windows.Forms.Label();
            this.txtLocationSummary = new System.Windows.Forms.TextBox();
            this.grpboxSummary = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.pbValiditySummaryDateTime = new System.Windows.Forms.PictureBox();
            this.pbValiditySummaryDocument = new System.Windows.Forms.PictureBox();
            this.pbValiditySummarySigner = new System.Windows.Forms.PictureBox();
            this.lblValiditySummaryDocument = new System.Windows.Forms.Label();
            this.lblValiditySummarySigner = new System.Windows.Forms.Label();
            this.lblValiditySummaryDateTime = new System.Windows.Forms.Label();
            this.tabpageDocument = new System.Windows.Forms.TabPage();
            this.tlpnlDocument = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this.lblDocumentStatus = new System.Windows.Forms.Label();
            this.pbDocumentStatus = new System.Windows.Forms.PictureBox();
            this.grpBoxDocVersioning = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
            this.lblDocumentRevision = new System.Windows.Forms.Label();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this.lblRevisionStatus = new System.Windows.Forms.Label();
            this.pbDocumentRevision = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel13 = new System.Windows.Forms.TableLayoutPanel();
            this.lblDocumentVerStatic = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.tabpageSigner = new System.Windows.Forms.TabPage();
            this.tlpnlSigner = new System.Windows.Forms.TableLayoutPanel();
            this.gbValidityDetails = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel19 = new System.Windows.Forms.TableLayoutPanel();
            this.pbSignerRevocationStatus = new System.Windows.Forms.PictureBox();
            this.pbSignerTrustStatus = new System.Windows.Forms.PictureBox();
            this.lblSignerTrustStatus = new System.Windows.Forms.Label();
            this.lblSignerRevocationStatus = new System.Windows.Forms.Label();
            this.tableLayoutPanel15 = new System.Windows.Forms.TableLayoutPanel();
            this.lblSignerIdentity = new System.Windows.Forms.Label();
            this.pbSignerIdentity = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel16 = new System.Windows.Forms.TableLayoutPanel();
            this.btnShowSignerCert = new System.Windows.Forms.Button();
            this.txtSigner = new System.Windows.Forms.TextBox();
            this.lblSigner = new System.Windows.Forms.Label();
            this.tableLayoutPanel17 = new System.Windows.Forms.TableLayoutPanel();
            this.lblViewSignerCertificate = new System.Windows.Forms.Label();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel18 = new System.Windows.Forms.TableLayoutPanel();
            this.txtContactInfo = new System.Windows.Forms.TextBox();
            this.lblSignerContactInfo = new System.Windows.Forms.Label();
            this.tabpageDateTime = new System.Windows.Forms.TabPage();
            this.tlpnlDateTime = new System.Windows.Forms.TableLayoutPanel();
            this.gbTimestamp = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel23 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel24 = new System.Windows.Forms.TableLayoutPanel();
            this.lblViewTSAuthorityCertificate = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel25 = new System.Windows.Forms.TableLayoutPanel();
            this.btnShowTSACert = new System.Windows.Forms.Button();
            this.txtTSA = new System.Windows.Forms.TextBox();
            this.lblTSA = new System.Windows.Forms.Label();
            this.tableLayoutPanel21 = new System.Windows.Forms.TableLayoutPanel();
            this.lblDateTime = new System.Windows.Forms.Label();
            this.pbDateTime = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel22 = new System.Windows.Forms.TableLayoutPanel();
            this.txtDateTime = new System.Windows.Forms.TextBox();
            this.lblDateTime_Date = new System.Windows.Forms.Label();
            this.tabpageLegal = new System.Windows.Forms.TabPage();
            this.lblLegalNotice = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblValiditySignature = new System.Windows.Forms.Label();
            this.pbValiditySignature = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox12 = new System.Windows.Forms.PictureBox();
            this.lblPageNumber = new System.Windows.Forms.Label();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.btnValidateSignature = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabSignatureProperties.SuspendLayout();
            this.tabpageSummary.SuspendLayout();
            this.tlpnlSummary.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.grpboxSummary.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbValiditySummaryDateTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbValiditySummaryDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbValiditySummarySigner)).BeginInit();
            this.tabpageDocument.SuspendLayout();
            this.tlpnlDocument.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDocumentStatus)).BeginInit();
            this.grpBoxDocVersioning.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            this.tableLayoutPanel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDocumentRevision)).BeginInit();
            this.tableLayoutPanel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.tabpageSigner.SuspendLayout();
            this.tlpnlSigner.SuspendLayout();
            this.gbValidityDetails.SuspendLayout();
            this.tableLayoutPanel19.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSignerRevocationStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSignerTrustStatus)).BeginInit();
            this.tableLayoutPanel15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSignerIdentity)).BeginInit();
            this.tableLayoutPanel16.SuspendLayout();
            this.tableLayoutPanel17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
            this.tableLayoutPanel18.SuspendLayout();
            this.tabpageDateTime.SuspendLayout();
            this.tlpnlDateTime.SuspendLayout();
            this.gbTimestamp.SuspendLayout();
            this.tableLayoutPanel23.SuspendLayout();
            this.tableLayoutPanel24.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tableLayoutPanel25.SuspendLayout();
            this.tableLayoutPanel21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDateTime)).BeginInit();
            this.tableLayoutPanel22.SuspendLayout();
            this.tabpageLegal.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbValiditySignature)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).BeginInit();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.tabSignatureProperties, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(615, 459);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tabSignatureProperties
            // 
            this.tabSignatureProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabSignatureProperties.Controls.Add(this.tabpageSummary);
            this.tabSignatureProperties.Controls.Add(this.tabpageDocument);
            this.tabSignatureProperties.Controls.Add(this.tabpageSigner);
            this.tabSignatureProperties.Controls.Add(this.tabpageDateTime);
            this.tabSignatureProperties.Controls.Add(this.tabpageLegal);
            this.tabSignatureProperties.Location = new System.Drawing.Point(10, 63);
            this.tabSignatureProperties.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.tabSignatureProperties.Name = "tabSignatureProperties";
            this.tabSignatureProperties.SelectedIndex = 0;
            this.tabSignatureProperties.Size = new System.Drawing.Size(595, 348);
            this.tabSignatureProperties.TabIndex = 3;
            // 
            // tabpageSummary
            // 
            this.tabpageSummary.Controls.Add(this.tlpnlSummary);
            this.tabpageSummary.Location = new System.Drawing.Point(4, 22);
            this.tabpageSummary.Name = "tabpageSummary";
            this.tabpageSummary.Padding = new System.Windows.Forms.Padding(3);
            this.tabpageSummary.Size = new System.Drawing.Size(587, 322);
            this.tabpageSummary.TabIndex = 0;
            this.tabpageSummary.Text = "Summary";
            this.tabpageSummary.UseVisualStyleBackColor = true;
            // 
            // tlpnlSummary
            // 
            this.tlpnlSummary.AutoSize = true;
            this.tlpnlSummary.ColumnCount = 1;
            this.tlpnlSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpnlSummary.Controls.Add(this.tableLayoutPanel5, 0, 0);
            this.tlpnlSummary.Controls.Add(this.tableLayoutPanel6, 0, 1);
            this.tlpnlSummary.Controls.Add(this.tableLayoutPanel7, 0, 2);
            this.tlpnlSummary.Controls.Add(this.grpboxSummary, 0, 3);
            this.tlpnlSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpnlSummary.Location = new System.Drawing.Point(3, 3);
            this.tlpnlSummary.Name = "tlpnlSummary";
            this.tlpnlSummary.RowCount = 4;
            this.tlpnlSummary.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpnlSummary.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpnlSummary.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpnlSummary.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpnlSummary.Size = new System.Drawing.Size(581, 316);
            this.tlpnlSummary.TabIndex = 0;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.AutoSize = true;
            this.tableLayoutPanel5.ColumnCount = 3;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.Controls.Add(this.btnShowCertificate, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.txtSignedBySummary, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.lblSignedBy, 0, 0);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.Size = new System.Drawing.Size(575, 43);
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // btnShowCertificate
            // 
            this.btnShowCertificate.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnShowCertificate.AutoSize = true;
            this.btnShowCertificate.Location = new System.Drawing.Point(428, 10);
            this.btnShowCertificate.Margin = new System.Windows.Forms.Padding(10);
            this.btnShowCertificate.Name = "btnShowCertificate";
            this.btnShowCertificate.Size = new System.Drawing.Size(118, 23);
            this.btnShowCertificate.TabIndex = 6;
            this.btnShowCertificate.Text = "Show Certificate...";
            this.btnShowCertificate.UseVisualStyleBackColor = true;
            this.btnShowCertificate.Click += new System.EventHandler(this.btnShowCertificate_Click);
            // 
            // txtSignedBySummary
            // 
            this.txtSignedBySummary.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtSignedBySummary.Location = new System.Drawing.Point(73, 11);
            this.txtSignedBySummary.Margin = new System.Windows.Forms.Padding(3, 10, 10, 10);
            this.txtSignedBySummary.Name = "txtSignedBySummary";
            this.txtSignedBySummary.ReadOnly = true;
            this.txtSignedBySummary.Size = new System.Drawing.Size(317, 20);
            this.txtSignedBySummary.TabIndex = 5;
            // 
            // lblSignedBy
            // 
            this.lblSignedBy.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblSignedBy.AutoSize = true;
            this.lblSignedBy.Location = new System.Drawing.Point(10, 15);
            this.lblSignedBy.Margin = new System.Windows.Forms.Padding(10, 10, 3, 10);
            this.lblSignedBy.Name = "lblSignedBy";
            this.lblSignedBy.Size = new System.Drawing.Size(57, 13);
            this.lblSignedBy.TabIndex = 4;
            this.lblSignedBy.Text = "Signed by:";
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.AutoSize = true;
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.Controls.Add(this.txtReasonSummary, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.lblReason, 0, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 52);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel6.Size = new System.Drawing.Size(575, 40);
            this.tableLayoutPanel6.TabIndex = 1;
            // 
            // txtReasonSummary
            // 
            this.txtReasonSummary.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtReasonSummary.Location = new System.Drawing.Point(73, 10);
            this.txtReasonSummary.Margin = new System.Windows.Forms.Padding(8, 10, 23, 10);
            this.txtReasonSummary.Name = "txtReasonSummary";
            this.txtReasonSummary.ReadOnly = true;
            this.txtReasonSummary.Size = new System.Drawing.Size(474, 20);
            this.txtReasonSummary.TabIndex = 6;
            // 
            // lblReason
            // 
            this.lblReason.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblReason.AutoSize = true;
            this.lblReason.Location = new System.Drawing.Point(10, 13);
            this.lblReason.Margin = new System.Windows.Forms.Padding(10, 10, 3, 10);
            this.lblReason.Name = "lblReason";
            this.lblReason.Size = new System.Drawing.Size(47, 13);
            this.lblReason.TabIndex = 5;
            this.lblReason.Text = "Reason:";
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 4;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel7.Controls.Add(this.lblLocation, 2, 0);
            this.tableLayoutPanel7.Controls.Add(this.txtDateSummary, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.lblDate, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.txtLocationSummary, 3, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(3, 98);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel7.Size = new System.Drawing.Size(575, 40);
            this.tableLayoutPanel7.TabIndex = 2;
            // 
            // lblLocation
            // 
            this.lblLocation.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblLocation.AutoSize = true;
            this.lblLocation.Location = new System.Drawing.Point(303, 13);
            this.lblLocation.Margin = new System.Windows.Forms.Padding(10, 10, 3, 10);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(51, 13);
            this.lblLocation.TabIndex = 8;
            this.lblLocation.Text = "Location:";
            // 
            // txtDateSummary
            // 
            this.txtDateSummary.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtDateSummary.Location = new System.Drawing.Point(73, 10);
            this.txtDateSummary.Margin = new System.Windows.Forms.Padding(27, 10, 10, 10);
            this.txtDateSummary.Name = "txtDateSummary";
            this.txtDateSummary.ReadOnly = true;
            this.txtDateSummary.Size = new System.Drawing.Size(210, 20);
            this.txtDateSummary.TabIndex = 7;
            // 
            // lblDate
            // 
            this.lblDate.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(10, 13);
            this.lblDate.Margin = new System.Windows.Forms.Padding(10, 10, 3, 10);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(33, 13);
            this.lblDate.TabIndex = 6;
            this.lblDate.Text = "Date:";
            // 
            // txtLocationSummary
            // 
            this.txtLocationSummary.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtLocationSummary.Location = new System.Drawing.Point(377, 10);
            this.txtLocationSummary.Margin = new System.Windows.Forms.Padding(3, 10, 10, 10);
            this.txtLocationSummary.Name = "txtLocationSummary";
            this.txtLocationSummary.ReadOnly = true;
            this.txtLocationSummary.Size = new System.Drawing.Size(171, 20);
            this.txtLocationSummary.TabIndex = 9;
            // 
            // grpboxSummary
            // 
            this.grpboxSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpboxSummary.AutoSize = true;
            this.grpboxSummary.Controls.Add(this.tableLayoutPanel8);
            this.grpboxSummary.Location = new System.Drawing.Point(15, 144);
            this.grpboxSummary.Margin = new System.Windows.Forms.Padding(15, 3, 20, 3);
            this.grpboxSummary.Name = "grpboxSummary";
            this.grpboxSummary.Size = new System.Drawing.Size(546, 165);
            this.grpboxSummary.TabIndex = 13;
            this.grpboxSummary.TabStop = false;
            this.grpboxSummary.Text = "Validity Summary";
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.AutoSize = true;
            this.tableLayoutPanel8.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel8.ColumnCount = 2;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel8.Controls.Add(this.pbValiditySummaryDateTime, 0, 2);
            this.tableLayoutPanel8.Controls.Add(this.pbValiditySummaryDocument, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.pbValiditySummarySigner, 0, 1);
            this.tableLayoutPanel8.Controls.Add(this.lblValiditySummaryDocument, 1, 0);
            this.tableLayoutPanel8.Controls.Add(this.lblValiditySummarySigner, 1, 1);
            this.tableLayoutPanel8.Controls.Add(this.lblValiditySummaryDateTime, 1, 2);
            this.tableLayoutPanel8.Location = new System.Drawing.Point(13, 19);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 3;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.Size = new System.Drawing.Size(497, 127);
            this.tableLayoutPanel8.TabIndex = 0;
            // 
            // pbValiditySummaryDateTime
            // 
            this.pbValiditySummaryDateTime.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pbValiditySummaryDateTime.Image = global::PDFSnS.Properties.Resources.note;
            this.pbValiditySummaryDateTime.Location = new System.Drawing.Point(3, 100);
            this.pbValiditySummaryDateTime.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.pbValiditySummaryDateTime.Name = "pbValiditySummaryDateTime";
            this.pbValiditySummaryDateTime.Size = new System.Drawing.Size(16, 16);
            this.pbValiditySummaryDateTime.TabIndex = 6;
            this.pbValiditySummaryDateTime.TabStop = false;
            // 
            // pbValiditySummaryDocument
            // 
            this.pbValiditySummaryDocument.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pbValiditySummaryDocument.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbValiditySummaryDocument.Image = global::PDFSnS.Properties.Resources.valid_altered_small;
            this.pbValiditySummaryDocument.Location = new System.Drawing.Point(3, 17);
            this.pbValiditySummaryDocument.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.pbValiditySummaryDocument.Name = "pbValiditySummaryDocument";
            this.pbValiditySummaryDocument.Size = new System.Drawing.Size(16, 16);
            this.pbValiditySummaryDocument.TabIndex = 4;
            this.pbValiditySummaryDocument.TabStop = false;
            // 
            // pbValiditySummarySigner
            // 
            this.pbValiditySummarySigner.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pbValiditySummarySigner.Image = global::PDFSnS.Properties.Resources.unknown_pencil_small;
            this.pbValiditySummarySigner.Location = new System.Drawing.Point(3, 62);
            this.pbValiditySummarySigner.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.pbValiditySummarySigner.Name = "pbValiditySummarySigner";
            this.pbValiditySummarySigner.Size = new System.Drawing.Size(16, 16);
            this.pbValiditySummarySigner.TabIndex = 5;
            this.pbValiditySummarySigner.TabStop = false;
            // 
            // lblValiditySummaryDocument
            // 
            this.lblValiditySummaryDocument.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblValiditySummaryDocument.AutoSize = true;
            this.lblValiditySummaryDocument.Location = new System.Drawing.Point(25, 10);
            this.lblValiditySummaryDocument.Margin = new System.Windows.Forms.Padding(3, 10, 10, 15);
            this.lblValiditySummaryDocument.MaximumSize = new System.Drawing.Size(485, 0);
            this.lblValiditySummaryDocument.Name = "lblValiditySummaryDocument";
            this.lblValiditySummaryDocument.Size = new System.Drawing.Size(462, 26);
            this.lblValiditySummaryDocument.TabIndex = 7;
            this.lblValiditySummaryDocument.Text = "The revision of the document that was covered by this signature has not been altered; however, there have been subsequent changes to the document.";
            // 
            // lblValiditySummarySigner
            // 
            this.lblValiditySummarySigner.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblValiditySummarySigner.AutoSize = true;
            this.lblValiditySummarySigner.Location = new System.Drawing.Point(25, 61);
            this.lblValiditySummarySigner.Margin = new System.Windows.Forms.Padding(3, 10, 10, 15);
            this.lblValiditySummarySigner.MaximumSize = new System.Drawing.Size(485, 0);
            this.lblValiditySummarySigner.Name = "lblValiditySummarySigner";
            this.lblValiditySummarySigner.Size = new System.Drawing.Size(422, 13);
            this.lblValiditySummarySigner.TabIndex = 8;
            this.lblValiditySummarySigner.Text = "The Signer's Identity was valid when it was issued. Revocation checking is not enabled.";
            // 
            // lblValiditySummaryDateTime
            // 
            this.lblValiditySummaryDateTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblValiditySummaryDateTime.AutoSize = true;
            this.lblValiditySummaryDateTime.Location = new System.Drawing.Point(25, 99);
            this.lblValiditySummaryDateTime.Margin = new System.Windows.Forms.Padding(3, 10, 10, 15);
            this.lblValiditySummaryDateTime.MaximumSize = new System.Drawing.Size(485, 0);
            this.lblValiditySummaryDateTime.Name = "lblValiditySummaryDateTime";
            this.lblValiditySummaryDateTime.Size = new System.Drawing.Size(311, 13);
            this.lblValiditySummaryDateTime.TabIndex = 9;
            this.lblValiditySummaryDateTime.Text = "Signature date/time are from the clock on the Signer's computer.";
            // 
            // tabpageDocument
            // 
            this.tabpageDocument.Controls.Add(this.tlpnlDocument);
            this.tabpageDocument.Location = new System.Drawing.Point(4, 22);
            this.tabpageDocument.Name = "tabpageDocument";
            this.tabpageDocument.Padding = new System.Windows.Forms.Padding(3);
            this.tabpageDocument.Size = new System.Drawing.Size(587, 322);
            this.tabpageDocument.TabIndex = 1;
            this.tabpageDocument.Text = "Document";
            this.tabpageDocument.UseVisualStyleBackColor = true;
            // 
            // tlpnlDocument
            // 
            this.tlpnlDocument.AutoSize = true;
            this.tlpnlDocument.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpnlDocument.ColumnCount = 1;
            this.tlpnlDocument.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpnlDocument.Controls.Add(this.tableLayoutPanel10, 0, 0);
            this.tlpnlDocument.Controls.Add(this.grpBoxDocVersioning, 0, 1);
            this.tlpnlDocument.Location = new System.Drawing.Point(0, 0);
            this.tlpnlDocument.Name = "tlpnlDocument";
            this.tlpnlDocument.RowCount = 2;
            this.tlpnlDocument.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpnlDocument.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpnlDocument.Size = new System.Drawing.Size(547, 238);
            this.tlpnlDocument.TabIndex = 0;
            // 
            // tableLayoutPanel10
            // 
            this.tableLayoutPanel10.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel10.AutoSize = true;
            this.tableLayoutPanel10.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel10.ColumnCount = 2;
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel10.Controls.Add(this.lblDocumentStatus, 0, 0);
            this.tableLayoutPanel10.Controls.Add(this.pbDocumentStatus, 0, 0);
            this.tableLayoutPanel10.Location = new System.Drawing.Point(10, 10);
            this.tableLayoutPanel10.Margin = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            this.tableLayoutPanel10.RowCount = 1;
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel10.Size = new System.Drawing.Size(428, 36);
            this.tableLayoutPanel10.TabIndex = 0;
            // 
            // lblDocumentStatus
            // 
            this.lblDocumentStatus.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblDocumentStatus.AutoSize = true;
            this.lblDocumentStatus.Location = new System.Drawing.Point(46, 11);
            this.lblDocumentStatus.Margin = new System.Windows.Forms.Padding(10);
            this.lblDocumentStatus.MaximumSize = new System.Drawing.Size(400, 0);
            this.lblDocumentStatus.Name = "lblDocumentStatus";
            this.lblDocumentStatus.Size = new System.Drawing.Size(372, 13);
            this.lblDocumentStatus.TabIndex = 7;
            this.lblDocumentStatus.Text = "The document has been altered or corrupted since the signature was applied.";
            // 
            // pbDocumentStatus
            // 
            this.pbDocumentStatus.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pbDocumentStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbDocumentStatus.Image = global::PDFSnS.Properties.Resources.valid_altered_small;
            this.pbDocumentStatus.Location = new System.Drawing.Point(10, 10);
            this.pbDocumentStatus.Margin = new System.Windows.Forms.Padding(10);
            this.pbDocumentStatus.Name = "pbDocumentStatus";
            this.pbDocumentStatus.Size = new System.Drawing.Size(16, 16);
            this.pbDocumentStatus.TabIndex = 6;
            this.pbDocumentStatus.TabStop = false;
            // 
            // grpBoxDocVersioning
            // 
            this.grpBoxDocVersioning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxDocVersioning.AutoSize = true;
            this.grpBoxDocVersioning.Controls.Add(this.tableLayoutPanel11);
            this.grpBoxDocVersioning.Location = new System.Drawing.Point(10, 59);
            this.grpBoxDocVersioning.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.grpBoxDocVersioning.Name = "grpBoxDocVersioning";
            this.grpBoxDocVersioning.Size = new System.Drawing.Size(534, 176);
            this.grpBoxDocVersioning.TabIndex = 5;
            this.grpBoxDocVersioning.TabStop = false;
            this.grpBoxDocVersioning.Text = "Document Versioning";
            // 
            // tableLayoutPanel11
            // 
            this.tableLayoutPanel11.AutoSize = true;
            this.tableLayoutPanel11.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel11.ColumnCount = 1;
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel11.Controls.Add(this.lblDocumentRevision, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.tableLayoutPanel12, 0, 1);
            this.tableLayoutPanel11.Controls.Add(this.tableLayoutPanel13, 0, 2);
            this.tableLayoutPanel11.Location = new System.Drawing.Point(7, 20);
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            this.tableLayoutPanel11.RowCount = 3;
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel11.Size = new System.Drawing.Size(521, 137);
            this.tableLayoutPanel11.TabIndex = 0;
            // 
            // lblDocumentRevision
            // 
            this.lblDocumentRevision.AutoSize = true;
            this.lblDocumentRevision.Location = new System.Drawing.Point(10, 10);
            this.lblDocumentRevision.Margin = new System.Windows.Forms.Padding(10);
            this.lblDocumentRevision.Name = "lblDocumentRevision";
            this.lblDocumentRevision.Size = new System.Drawing.Size(119, 13);
            this.lblDocumentRevision.TabIndex = 6;
            this.lblDocumentRevision.Text = "Document revision 1 of ";
            // 
            // tableLayoutPanel12
            // 
            this.tableLayoutPanel12.AutoSize = true;
            this.tableLayoutPanel12.ColumnCount = 2;
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel12.Controls.Add(this.lblRevisionStatus, 0, 0);
            this.tableLayoutPanel12.Controls.Add(this.pbDocumentRevision, 0, 0);
            this.tableLayoutPanel12.Location = new System.Drawing.Point(3, 36);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.RowCount = 1;
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel12.Size = new System.Drawing.Size(515, 46);
            this.tableLayoutPanel12.TabIndex = 7;
            // 
            // lblRevisionStatus
            // 
            this.lblRevisionStatus.AutoSize = true;
            this.lblRevisionStatus.Location = new System.Drawing.Point(46, 10);
            this.lblRevisionStatus.Margin = new System.Windows.Forms.Padding(10);
            this.lblRevisionStatus.MaximumSize = new System.Drawing.Size(460, 0);
            this.lblRevisionStatus.Name = "lblRevisionStatus";
            this.lblRevisionStatus.Size = new System.Drawing.Size(459, 26);
            this.lblRevisionStatus.TabIndex = 8;
            this.lblRevisionStatus.Text = "The revision of the document that was covered by this signature has not been altered; however, there have been subsequent changes to the document.";
            // 
            // pbDocumentRevision
            // 
            this.pbDocumentRevision.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbDocumentRevision.Image = global::PDFSnS.Properties.Resources.valid_altered_small;
            this.pbDocumentRevision.Location = new System.Drawing.Point(10, 10);
            this.pbDocumentRevision.Margin = new System.Windows.Forms.Padding(10);
            this.pbDocumentRevision.Name = "pbDocumentRevision";
            this.pbDocumentRevision.Size = new System.Drawing.Size(16, 16);
            this.pbDocumentRevision.TabIndex = 7;
            this.pbDocumentRevision.TabStop = false;
            // 
            // tableLayoutPanel13
            // 
            this.tableLayoutPanel13.AutoSize = true;
            this.tableLayoutPanel13.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel13.ColumnCount = 2;
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel13.Controls.Add(this.lblDocumentVerStatic, 0, 0);
            this.tableLayoutPanel13.Controls.Add(this.pictureBox5, 0, 0);
            this.tableLayoutPanel13.Location = new System.Drawing.Point(3, 88);
            this.tableLayoutPanel13.Name = "tableLayoutPanel13";
            this.tableLayoutPanel13.RowCount = 1;
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel13.Size = new System.Drawing.Size(514, 46);
            this.tableLayoutPanel13.TabIndex = 8;
            // 
            // lblDocumentVerStatic
            // 
            this.lblDocumentVerStatic.AutoSize = true;
            this.lblDocumentVerStatic.Location = new System.Drawing.Point(46, 10);
            this.lblDocumentVerStatic.Margin = new System.Windows.Forms.Padding(10);
            this.lblDocumentVerStatic.MaximumSize = new System.Drawing.Size(460, 0);
            this.lblDocumentVerStatic.Name = "lblDocumentVerStatic";
            this.lblDocumentVerStatic.Size = new System.Drawing.Size(458, 26);
            this.lblDocumentVerStatic.TabIndex = 10;
            this.lblDocumentVerStatic.Text = "For integrity purposes, you should always verify, what was signed version of the document. This is not necessary when you are viewing the final version of a document.";
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox5.Image = global::PDFSnS.Properties.Resources.info_image_16x16;
            this.pictureBox5.Location = new System.Drawing.Point(10, 10);
            this.pictureBox5.Margin = new System.Windows.Forms.Padding(10);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(16, 16);
            this.pictureBox5.TabIndex = 9;
            this.pictureBox5.TabStop = false;
            // 
            // tabpageSigner
            // 
            this.tabpageSigner.Controls.Add(this.tlpnlSigner);
            this.tabpageSigner.Location = new System.Drawing.Point(4, 22);
            this.tabpageSigner.Name = "tabpageSigner";
            this.tabpageSigner.Padding = new System.Windows.Forms.Padding(3);
            this.tabpageSigner.Size = new System.Drawing.Size(587, 322);
            this.tabpageSigner.TabIndex = 2;
            this.tabpageSigner.Text = "Signer";
            this.tabpageSigner.UseVisualStyleBackColor = true;
            // 
            // tlpnlSigner
            // 
            this.tlpnlSigner.AutoSize = true;
            this.tlpnlSigner.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpnlSigner.ColumnCount = 1;
            this.tlpnlSigner.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpnlSigner.Controls.Add(this.gbValidityDetails, 0, 3);
            this.tlpnlSigner.Controls.Add(this.tableLayoutPanel15, 0, 0);
            this.tlpnlSigner.Controls.Add(this.tableLayoutPanel16, 0, 1);
            this.tlpnlSigner.Controls.Add(this.tableLayoutPanel17, 0, 2);
            this.tlpnlSigner.Controls.Add(this.tableLayoutPanel18, 0, 4);
            this.tlpnlSigner.Location = new System.Drawing.Point(0, 0);
            this.tlpnlSigner.Name = "tlpnlSigner";
            this.tlpnlSigner.RowCount = 5;
            this.tlpnlSigner.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpnlSigner.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpnlSigner.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpnlSigner.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpnlSigner.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpnlSigner.Size = new System.Drawing.Size(546, 323);
            this.tlpnlSigner.TabIndex = 0;
            // 
            // gbValidityDetails
            // 
            this.gbValidityDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbValidityDetails.AutoSize = true;
            this.gbValidityDetails.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbValidityDetails.Controls.Add(this.tableLayoutPanel19);
            this.gbValidityDetails.Location = new System.Drawing.Point(15, 138);
            this.gbValidityDetails.Margin = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.gbValidityDetails.Name = "gbValidityDetails";
            this.gbValidityDetails.Size = new System.Drawing.Size(516, 134);
            this.gbValidityDetails.TabIndex = 32;
            this.gbValidityDetails.TabStop = false;
            this.gbValidityDetails.Text = "Validity Details";
            // 
            // tableLayoutPanel19
            // 
            this.tableLayoutPanel19.AutoSize = true;
            this.tableLayoutPanel19.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel19.ColumnCount = 2;
            this.tableLayoutPanel19.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel19.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel19.Controls.Add(this.pbSignerRevocationStatus, 0, 1);
            this.tableLayoutPanel19.Controls.Add(this.pbSignerTrustStatus, 0, 0);
            this.tableLayoutPanel19.Controls.Add(this.lblSignerTrustStatus, 1, 0);
            this.tableLayoutPanel19.Controls.Add(this.lblSignerRevocationStatus, 1, 1);
            this.tableLayoutPanel19.Location = new System.Drawing.Point(13, 19);
            this.tableLayoutPanel19.Name = "tableLayoutPanel19";
            this.tableLayoutPanel19.RowCount = 2;
            this.tableLayoutPanel19.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel19.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel19.Size = new System.Drawing.Size(237, 96);
            this.tableLayoutPanel19.TabIndex = 0;
            // 
            // pbSignerRevocationStatus
            // 
            this.pbSignerRevocationStatus.Image = global::PDFSnS.Properties.Resources.unknown_pencil_small;
            this.pbSignerRevocationStatus.Location = new System.Drawing.Point(3, 58);
            this.pbSignerRevocationStatus.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.pbSignerRevocationStatus.Name = "pbSignerRevocationStatus";
            this.pbSignerRevocationStatus.Size = new System.Drawing.Size(16, 16);
            this.pbSignerRevocationStatus.TabIndex = 35;
            this.pbSignerRevocationStatus.TabStop = false;
            // 
            // pbSignerTrustStatus
            // 
            this.pbSignerTrustStatus.Image = global::PDFSnS.Properties.Resources.unknown_pencil_small;
            this.pbSignerTrustStatus.Location = new System.Drawing.Point(3, 10);
            this.pbSignerTrustStatus.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.pbSignerTrustStatus.Name = "pbSignerTrustStatus";
            this.pbSignerTrustStatus.Size = new System.Drawing.Size(16, 16);
            this.pbSignerTrustStatus.TabIndex = 33;
            this.pbSignerTrustStatus.TabStop = false;
            // 
            // lblSignerTrustStatus
            // 
            this.lblSignerTrustStatus.AutoSize = true;
            this.lblSignerTrustStatus.Location = new System.Drawing.Point(25, 10);
            this.lblSignerTrustStatus.Margin = new System.Windows.Forms.Padding(3, 10, 10, 25);
            this.lblSignerTrustStatus.MaximumSize = new System.Drawing.Size(485, 0);
            this.lblSignerTrustStatus.Name = "lblSignerTrustStatus";
            this.lblSignerTrustStatus.Size = new System.Drawing.Size(191, 13);
            this.lblSignerTrustStatus.TabIndex = 34;
            this.lblSignerTrustStatus.Text = "Path successfully built to a Trusted CA.";
            // 
            // lblSignerRevocationStatus
            // 
            this.lblSignerRevocationStatus.AutoSize = true;
            this.lblSignerRevocationStatus.Location = new System.Drawing.Point(25, 58);
            this.lblSignerRevocationStatus.Margin = new System.Windows.Forms.Padding(3, 10, 10, 25);
            this.lblSignerRevocationStatus.MaximumSize = new System.Drawing.Size(485, 0);
            this.lblSignerRevocationStatus.Name = "lblSignerRevocationStatus";
            this.lblSignerRevocationStatus.Size = new System.Drawing.Size(202, 13);
            this.lblSignerRevocationStatus.TabIndex = 36;
            this.lblSignerRevocationStatus.Text = "Revocation checking was not performed.";
            // 
            // tableLayoutPanel15
            // 
            this.tableLayoutPanel15.AutoSize = true;
            this.tableLayoutPanel15.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel15.ColumnCount = 2;
            this.tableLayoutPanel15.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel15.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel15.Controls.Add(this.lblSignerIdentity, 0, 0);
            this.tableLayoutPanel15.Controls.Add(this.pbSignerIdentity, 0, 0);
            this.tableLayoutPanel15.Location = new System.Drawing.Point(10, 10);
            this.tableLayoutPanel15.Margin = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel15.Name = "tableLayoutPanel15";
            this.tableLayoutPanel15.RowCount = 1;
            this.tableLayoutPanel15.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel15.Size = new System.Drawing.Size(457, 36);
            this.tableLayoutPanel15.TabIndex = 0;
            // 
            // lblSignerIdentity
            // 
            this.lblSignerIdentity.AutoSize = true;
            this.lblSignerIdentity.Location = new System.Drawing.Point(25, 10);
            this.lblSignerIdentity.Margin = new System.Windows.Forms.Padding(3, 10, 10, 10);
            this.lblSignerIdentity.MaximumSize = new System.Drawing.Size(485, 0);
            this.lblSignerIdentity.Name = "lblSignerIdentity";
            this.lblSignerIdentity.Size = new System.Drawing.Size(422, 13);
            this.lblSignerIdentity.TabIndex = 32;
            this.lblSignerIdentity.Text = "The Signer's Identity was valid when it was issued. Revocation checking is not enabled.";
            // 
            // pbSignerIdentity
            // 
            this.pbSignerIdentity.Image = global::PDFSnS.Properties.Resources.unknown_pencil_small;
            this.pbSignerIdentity.Location = new System.Drawing.Point(3, 10);
            this.pbSignerIdentity.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.pbSignerIdentity.Name = "pbSignerIdentity";
            this.pbSignerIdentity.Size = new System.Drawing.Size(16, 16);
            this.pbSignerIdentity.TabIndex = 31;
            this.pbSignerIdentity.TabStop = false;
            // 
            // tableLayoutPanel16
            // 
            this.tableLayoutPanel16.AutoSize = true;
            this.tableLayoutPanel16.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel16.ColumnCount = 3;
            this.tableLayoutPanel16.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel16.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel16.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel16.Controls.Add(this.btnShowSignerCert, 0, 0);
            this.tableLayoutPanel16.Controls.Add(this.txtSigner, 0, 0);
            this.tableLayoutPanel16.Controls.Add(this.lblSigner, 0, 0);
            this.tableLayoutPanel16.Location = new System.Drawing.Point(10, 56);
            this.tableLayoutPanel16.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.tableLayoutPanel16.Name = "tableLayoutPanel16";
            this.tableLayoutPanel16.RowCount = 1;
            this.tableLayoutPanel16.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel16.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel16.Size = new System.Drawing.Size(526, 43);
            this.tableLayoutPanel16.TabIndex = 1;
            // 
            // btnShowSignerCert
            // 
            this.btnShowSignerCert.Location = new System.Drawing.Point(398, 10);
            this.btnShowSignerCert.Margin = new System.Windows.Forms.Padding(10);
            this.btnShowSignerCert.Name = "btnShowSignerCert";
            this.btnShowSignerCert.Size = new System.Drawing.Size(118, 23);
            this.btnShowSignerCert.TabIndex = 14;
            this.btnShowSignerCert.Text = "Show Certificate...";
            this.btnShowSignerCert.UseVisualStyleBackColor = true;
            this.btnShowSignerCert.Click += new System.EventHandler(this.btnShowCertificate_Click);
            // 
            // txtSigner
            // 
            this.txtSigner.Location = new System.Drawing.Point(73, 10);
            this.txtSigner.Margin = new System.Windows.Forms.Padding(3, 10, 10, 10);
            this.txtSigner.Name = "txtSigner";
            this.txtSigner.ReadOnly = true;
            this.txtSigner.Size = new System.Drawing.Size(305, 20);
            this.txtSigner.TabIndex = 13;
            // 
            // lblSigner
            // 
            this.lblSigner.AutoSize = true;
            this.lblSigner.Location = new System.Drawing.Point(10, 13);
            this.lblSigner.Margin = new System.Windows.Forms.Padding(10, 13, 3, 3);
            this.lblSigner.Name = "lblSigner";
            this.lblSigner.Size = new System.Drawing.Size(57, 13);
            this.lblSigner.TabIndex = 5;
            this.lblSigner.Text = "Signed by:";
            // 
            // tableLayoutPanel17
            // 
            this.tableLayoutPanel17.AutoSize = true;
            this.tableLayoutPanel17.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel17.ColumnCount = 2;
            this.tableLayoutPanel17.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel17.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel17.Controls.Add(this.lblViewSignerCertificate, 0, 0);
            this.tableLayoutPanel17.Controls.Add(this.pictureBox9, 0, 0);
            this.tableLayoutPanel17.Location = new System.Drawing.Point(10, 99);
            this.tableLayoutPanel17.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.tableLayoutPanel17.Name = "tableLayoutPanel17";
            this.tableLayoutPanel17.RowCount = 1;
            this.tableLayoutPanel17.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel17.Size = new System.Drawing.Size(480, 29);
            this.tableLayoutPanel17.TabIndex = 2;
            // 
            // lblViewSignerCertificate
            // 
            this.lblViewSignerCertificate.AutoSize = true;
            this.lblViewSignerCertificate.Location = new System.Drawing.Point(25, 10);
            this.lblViewSignerCertificate.Margin = new System.Windows.Forms.Padding(3, 10, 10, 3);
            this.lblViewSignerCertificate.Name = "lblViewSignerCertificate";
            this.lblViewSignerCertificate.Size = new System.Drawing.Size(445, 13);
            this.lblViewSignerCertificate.TabIndex = 18;
            this.lblViewSignerCertificate.Text = "Click Show Certificate for more information about the signer's certificate and its validity details.";
            // 
            // pictureBox9
            // 
            this.pictureBox9.Image = global::PDFSnS.Properties.Resources.bulb;
            this.pictureBox9.Location = new System.Drawing.Point(3, 10);
            this.pictureBox9.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.Size = new System.Drawing.Size(16, 16);
            this.pictureBox9.TabIndex = 17;
            this.pictureBox9.TabStop = false;
            // 
            // tableLayoutPanel18
            // 
            this.tableLayoutPanel18.AutoSize = true;
            this.tableLayoutPanel18.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel18.ColumnCount = 2;
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel18.Controls.Add(this.txtContactInfo, 0, 0);
            this.tableLayoutPanel18.Controls.Add(this.lblSignerContactInfo, 0, 0);
            this.tableLayoutPanel18.Location = new System.Drawing.Point(3, 285);
            this.tableLayoutPanel18.Name = "tableLayoutPanel18";
            this.tableLayoutPanel18.RowCount = 1;
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel18.Size = new System.Drawing.Size(512, 35);
            this.tableLayoutPanel18.TabIndex = 33;
            // 
            // txtContactInfo
            // 
            this.txtContactInfo.Location = new System.Drawing.Point(154, 5);
            this.txtContactInfo.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.txtContactInfo.Name = "txtContactInfo";
            this.txtContactInfo.ReadOnly = true;
            this.txtContactInfo.Size = new System.Drawing.Size(355, 20);
            this.txtContactInfo.TabIndex = 22;
            // 
            // lblSignerContactInfo
            // 
            this.lblSignerContactInfo.AutoSize = true;
            this.lblSignerContactInfo.Location = new System.Drawing.Point(13, 3);
            this.lblSignerContactInfo.Margin = new System.Windows.Forms.Padding(13, 3, 3, 10);
            this.lblSignerContactInfo.Name = "lblSignerContactInfo";
            this.lblSignerContactInfo.Size = new System.Drawing.Size(135, 13);
            this.lblSignerContactInfo.TabIndex = 21;
            this.lblSignerContactInfo.Text = "Signer Contact Information:";
            // 
            // tabpageDateTime
            // 
            this.tabpageDateTime.Controls.Add(this.tlpnlDateTime);
            this.tabpageDateTime.Location = new System.Drawing.Point(4, 22);
            this.tabpageDateTime.Name = "tabpageDateTime";
            this.tabpageDateTime.Padding = new System.Windows.Forms.Padding(3);
            this.tabpageDateTime.Size = new System.Drawing.Size(587, 322);
            this.tabpageDateTime.TabIndex = 3;
            this.tabpageDateTime.Text = "Date/Time";
            this.tabpageDateTime.UseVisualStyleBackColor = true;
            // 
            // tlpnlDateTime
            // 
            this.tlpnlDateTime.AutoSize = true;
            this.tlpnlDateTime.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpnlDateTime.ColumnCount = 1;
            this.tlpnlDateTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpnlDateTime.Controls.Add(this.gbTimestamp, 0, 2);
            this.tlpnlDateTime.Controls.Add(this.tableLayoutPanel21, 0, 0);
            this.tlpnlDateTime.Controls.Add(this.tableLayoutPanel22, 0, 1);
            this.tlpnlDateTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpnlDateTime.Location = new System.Drawing.Point(3, 3);
            this.tlpnlDateTime.Name = "tlpnlDateTime";
            this.tlpnlDateTime.RowCount = 3;
            this.tlpnlDateTime.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpnlDateTime.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpnlDateTime.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpnlDateTime.Size = new System.Drawing.Size(581, 316);
            this.tlpnlDateTime.TabIndex = 0;
            // 
            // gbTimestamp
            // 
            this.gbTimestamp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbTimestamp.AutoSize = true;
            this.gbTimestamp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbTimestamp.Controls.Add(this.tableLayoutPanel23);
            this.gbTimestamp.Location = new System.Drawing.Point(15, 101);
            this.gbTimestamp.Margin = new System.Windows.Forms.Padding(15, 13, 15, 13);
            this.gbTimestamp.Name = "gbTimestamp";
            this.gbTimestamp.Size = new System.Drawing.Size(551, 122);
            this.gbTimestamp.TabIndex = 11;
            this.gbTimestamp.TabStop = false;
            this.gbTimestamp.Text = "Timestamp";
            this.gbTimestamp.Visible = false;
            // 
            // tableLayoutPanel23
            // 
            this.tableLayoutPanel23.AutoSize = true;
            this.tableLayoutPanel23.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel23.ColumnCount = 1;
            this.tableLayoutPanel23.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel23.Controls.Add(this.tableLayoutPanel24, 0, 0);
            this.tableLayoutPanel23.Controls.Add(this.tableLayoutPanel25, 0, 1);
            this.tableLayoutPanel23.Location = new System.Drawing.Point(6, 19);
            this.tableLayoutPanel23.Margin = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel23.Name = "tableLayoutPanel23";
            this.tableLayoutPanel23.RowCount = 2;
            this.tableLayoutPanel23.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel23.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel23.Size = new System.Drawing.Size(490, 77);
            this.tableLayoutPanel23.TabIndex = 0;
            // 
            // tableLayoutPanel24
            // 
            this.tableLayoutPanel24.AutoSize = true;
            this.tableLayoutPanel24.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel24.ColumnCount = 2;
            this.tableLayoutPanel24.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel24.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel24.Controls.Add(this.lblViewTSAuthorityCertificate, 0, 0);
            this.tableLayoutPanel24.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel24.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel24.Name = "tableLayoutPanel24";
            this.tableLayoutPanel24.RowCount = 1;
            this.tableLayoutPanel24.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel24.Size = new System.Drawing.Size(484, 36);
            this.tableLayoutPanel24.TabIndex = 0;
            // 
            // lblViewTSAuthorityCertificate
            // 
            this.lblViewTSAuthorityCertificate.AutoSize = true;
            this.lblViewTSAuthorityCertificate.Location = new System.Drawing.Point(46, 10);
            this.lblViewTSAuthorityCertificate.Margin = new System.Windows.Forms.Padding(10);
            this.lblViewTSAuthorityCertificate.Name = "lblViewTSAuthorityCertificate";
            this.lblViewTSAuthorityCertificate.Size = new System.Drawing.Size(428, 13);
            this.lblViewTSAuthorityCertificate.TabIndex = 19;
            this.lblViewTSAuthorityCertificate.Text = "Click Show Certificate to view details regarding the verification of the timestamp signature.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::PDFSnS.Properties.Resources.bulb;
            this.pictureBox1.Location = new System.Drawing.Point(10, 10);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 18;
            this.pictureBox1.TabStop = false;
            // 
            // tableLayoutPanel25
            // 
            this.tableLayoutPanel25.AutoSize = true;
            this.tableLayoutPanel25.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel25.ColumnCount = 3;
            this.tableLayoutPanel25.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel25.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel25.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel25.Controls.Add(this.btnShowTSACert, 0, 0);
            this.tableLayoutPanel25.Controls.Add(this.txtTSA, 0, 0);
            this.tableLayoutPanel25.Controls.Add(this.lblTSA, 0, 0);
            this.tableLayoutPanel25.Location = new System.Drawing.Point(3, 45);
            this.tableLayoutPanel25.Name = "tableLayoutPanel25";
            this.tableLayoutPanel25.RowCount = 1;
            this.tableLayoutPanel25.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel25.Size = new System.Drawing.Size(459, 29);
            this.tableLayoutPanel25.TabIndex = 1;
            // 
            // btnShowTSACert
            // 
            this.btnShowTSACert.Location = new System.Drawing.Point(343, 3);
            this.btnShowTSACert.Name = "btnShowTSACert";
            this.btnShowTSACert.Size = new System.Drawing.Size(113, 23);
            this.btnShowTSACert.TabIndex = 13;
            this.btnShowTSACert.Text = "Show Certificate...";
            this.btnShowTSACert.UseVisualStyleBackColor = true;
            this.btnShowTSACert.Click += new System.EventHandler(this.btnShowTSACert_Click);
            // 
            // txtTSA
            // 
            this.txtTSA.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtTSA.Location = new System.Drawing.Point(114, 4);
            this.txtTSA.Name = "txtTSA";
            this.txtTSA.ReadOnly = true;
            this.txtTSA.Size = new System.Drawing.Size(223, 20);
            this.txtTSA.TabIndex = 12;
            // 
            // lblTSA
            // 
            this.lblTSA.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblTSA.AutoSize = true;
            this.lblTSA.Location = new System.Drawing.Point(3, 8);
            this.lblTSA.Name = "lblTSA";
            this.lblTSA.Size = new System.Drawing.Size(105, 13);
            this.lblTSA.TabIndex = 11;
            this.lblTSA.Text = "Timestamp Authority:";
            // 
            // tableLayoutPanel21
            // 
            this.tableLayoutPanel21.AutoSize = true;
            this.tableLayoutPanel21.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel21.ColumnCount = 2;
            this.tableLayoutPanel21.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel21.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel21.Controls.Add(this.lblDateTime, 1, 0);
            this.tableLayoutPanel21.Controls.Add(this.pbDateTime, 0, 0);
            this.tableLayoutPanel21.Location = new System.Drawing.Point(10, 10);
            this.tableLayoutPanel21.Margin = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel21.Name = "tableLayoutPanel21";
            this.tableLayoutPanel21.RowCount = 1;
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel21.Size = new System.Drawing.Size(346, 36);
            this.tableLayoutPanel21.TabIndex = 0;
            // 
            // lblDateTime
            // 
            this.lblDateTime.AutoSize = true;
            this.lblDateTime.Location = new System.Drawing.Point(25, 10);
            this.lblDateTime.Margin = new System.Windows.Forms.Padding(3, 10, 10, 10);
            this.lblDateTime.MaximumSize = new System.Drawing.Size(485, 0);
            this.lblDateTime.Name = "lblDateTime";
            this.lblDateTime.Size = new System.Drawing.Size(311, 13);
            this.lblDateTime.TabIndex = 7;
            this.lblDateTime.Text = "Signature date/time are from the clock on the Signer's computer.";
            // 
            // pbDateTime
            // 
            this.pbDateTime.Image = global::PDFSnS.Properties.Resources.note;
            this.pbDateTime.Location = new System.Drawing.Point(3, 10);
            this.pbDateTime.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.pbDateTime.Name = "pbDateTime";
            this.pbDateTime.Size = new System.Drawing.Size(16, 16);
            this.pbDateTime.TabIndex = 8;
            this.pbDateTime.TabStop = false;
            // 
            // tableLayoutPanel22
            // 
            this.tableLayoutPanel22.AutoSize = true;
            this.tableLayoutPanel22.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel22.ColumnCount = 2;
            this.tableLayoutPanel22.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel22.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel22.Controls.Add(this.txtDateTime, 0, 0);
            this.tableLayoutPanel22.Controls.Add(this.lblDateTime_Date, 0, 0);
            this.tableLayoutPanel22.Location = new System.Drawing.Point(3, 59);
            this.tableLayoutPanel22.Name = "tableLayoutPanel22";
            this.tableLayoutPanel22.RowCount = 1;
            this.tableLayoutPanel22.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel22.Size = new System.Drawing.Size(336, 26);
            this.tableLayoutPanel22.TabIndex = 1;
            // 
            // txtDateTime
            // 
            this.txtDateTime.Location = new System.Drawing.Point(109, 3);
            this.txtDateTime.Name = "txtDateTime";
            this.txtDateTime.ReadOnly = true;
            this.txtDateTime.Size = new System.Drawing.Size(224, 20);
            this.txtDateTime.TabIndex = 7;
            // 
            // lblDateTime_Date
            // 
            this.lblDateTime_Date.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDateTime_Date.AutoSize = true;
            this.lblDateTime_Date.Location = new System.Drawing.Point(70, 3);
            this.lblDateTime_Date.Margin = new System.Windows.Forms.Padding(70, 3, 3, 0);
            this.lblDateTime_Date.Name = "lblDateTime_Date";
            this.lblDateTime_Date.Size = new System.Drawing.Size(33, 13);
            this.lblDateTime_Date.TabIndex = 6;
            this.lblDateTime_Date.Text = "Date:";
            // 
            // tabpageLegal
            // 
            this.tabpageLegal.Controls.Add(this.lblLegalNotice);
            this.tabpageLegal.Location = new System.Drawing.Point(4, 22);
            this.tabpageLegal.Name = "tabpageLegal";
            this.tabpageLegal.Padding = new System.Windows.Forms.Padding(3);
            this.tabpageLegal.Size = new System.Drawing.Size(587, 322);
            this.tabpageLegal.TabIndex = 4;
            this.tabpageLegal.Text = "Legal";
            this.tabpageLegal.UseVisualStyleBackColor = true;
            // 
            // lblLegalNotice
            // 
            this.lblLegalNotice.AutoSize = true;
            this.lblLegalNotice.Location = new System.Drawing.Point(8, 23);
            this.lblLegalNotice.MaximumSize = new System.Drawing.Size(500, 0);
            this.lblLegalNotice.Name = "lblLegalNotice";
            this.lblLegalNotice.Size = new System.Drawing.Size(499, 26);
            this.lblLegalNotice.TabIndex = 0;
            this.lblLegalNotice.Text = "When validating digital signatures, you should evaluate the version of the document that was signed and the Signer Identity.";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.lblValiditySignature, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.pbValiditySignature, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(609, 54);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // lblValiditySignature
            // 
            this.lblValiditySignature.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblValiditySignature.AutoSize = true;
            this.lblValiditySignature.Location = new System.Drawing.Point(71, 20);
            this.lblValiditySignature.Margin = new System.Windows.Forms.Padding(10);
            this.lblValiditySignature.Name = "lblValiditySignature";
            this.lblValiditySignature.Size = new System.Drawing.Size(100, 13);
            this.lblValiditySignature.TabIndex = 4;
            this.lblValiditySignature.Text = "Signature validity is ";
            // 
            // pbValiditySignature
            // 
            this.pbValiditySignature.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pbValiditySignature.Image = global::PDFSnS.Properties.Resources.unknown_big;
            this.pbValiditySignature.Location = new System.Drawing.Point(10, 10);
            this.pbValiditySignature.Margin = new System.Windows.Forms.Padding(10);
            this.pbValiditySignature.Name = "pbValiditySignature";
            this.pbValiditySignature.Size = new System.Drawing.Size(41, 34);
            this.pbValiditySignature.TabIndex = 3;
            this.pbValiditySignature.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Controls.Add(this.pictureBox12, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblPageNumber, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 2, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 417);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(609, 39);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // pictureBox12
            // 
            this.pictureBox12.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBox12.Image = global::PDFSnS.Properties.Resources.info_image_16x16;
            this.pictureBox12.Location = new System.Drawing.Point(10, 11);
            this.pictureBox12.Margin = new System.Windows.Forms.Padding(10);
            this.pictureBox12.Name = "pictureBox12";
            this.pictureBox12.Size = new System.Drawing.Size(18, 16);
            this.pictureBox12.TabIndex = 4;
            this.pictureBox12.TabStop = false;
            // 
            // lblPageNumber
            // 
            this.lblPageNumber.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblPageNumber.AutoSize = true;
            this.lblPageNumber.Location = new System.Drawing.Point(48, 13);
            this.lblPageNumber.Margin = new System.Windows.Forms.Padding(10);
            this.lblPageNumber.Name = "lblPageNumber";
            this.lblPageNumber.Size = new System.Drawing.Size(204, 13);
            this.lblPageNumber.TabIndex = 5;
            this.lblPageNumber.Text = "The Signature was found on Page No 15:";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.Controls.Add(this.btnValidateSignature, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnClose, 1, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(402, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(204, 33);
            this.tableLayoutPanel4.TabIndex = 8;
            // 
            // btnValidateSignature
            // 
            this.btnValidateSignature.AutoSize = true;
            this.btnValidateSignature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnValidateSignature.Location = new System.Drawing.Point(3, 3);
            this.btnValidateSignature.Name = "btnValidateSignature";
            this.btnValidateSignature.Size = new System.Drawing.Size(110, 27);
            this.btnValidateSignature.TabIndex = 6;
            this.btnValidateSignature.Text = "Validate Signature ";
            this.btnValidateSignature.UseVisualStyleBackColor = true;
            this.btnValidateSignature.Click += new System.EventHandler(this.btnVerifySignature_Click);
            // 
            // btnClose
            // 
            this.btnClose.AutoSize = true;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClose.Location = new System.Drawing.Point(119, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(83, 27);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Close  ";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // SignaturePropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(616, 459);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignaturePropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PDF Sign&Seal - Signature Properties";
            this.Load += new System.EventHandler(this.SignaturePropertiesForm_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SignaturePropertiesForm_KeyPress);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabSignatureProperties.ResumeLayout(false);
            this.tabpageSummary.ResumeLayout(false);
            this.tabpageSummary.PerformLayout();
            this.tlpnlSummary.ResumeLayout(false);
            this.tlpnlSummary.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.grpboxSummary.ResumeLayout(false);
            this.grpboxSummary.PerformLayout();
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbValiditySummaryDateTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbValiditySummaryDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbValiditySummarySigner)).EndInit();
            this.tabpageDocument.ResumeLayout(false);
            this.tabpageDocument.PerformLayout();
            this.tlpnlDocument.ResumeLayout(false);
            this.tlpnlDocument.PerformLayout();
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDocumentStatus)).EndInit();
            this.grpBoxDocVersioning.ResumeLayout(false);
            this.grpBoxDocVersioning.PerformLayout();
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDocumentRevision)).EndInit();
            this.tableLayoutPanel13.ResumeLayout(false);
            this.tableLayoutPanel13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.tabpageSigner.ResumeLayout(false);
            this.tabpageSigner.PerformLayout();
            this.tlpnlSigner.ResumeLayout(false);
            this.tlpnlSigner.PerformLayout();
            this.gbValidityDetails.ResumeLayout(false);
            this.gbValidityDetails.PerformLayout();
            this.tableLayoutPanel19.ResumeLayout(false);
            this.tableLayoutPanel19.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSignerRevocationStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSignerTrustStatus)).EndInit();
            this.tableLayoutPanel15.ResumeLayout(false);
            this.tableLayoutPanel15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSignerIdentity)).EndInit();
            this.tableLayoutPanel16.ResumeLayout(false);
            this.tableLayoutPanel16.PerformLayout();
            this.tableLayoutPanel17.ResumeLayout(false);
            this.tableLayoutPanel17.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            this.tableLayoutPanel18.ResumeLayout(false);
            this.tableLayoutPanel18.PerformLayout();
            this.tabpageDateTime.ResumeLayout(false);
            this.tabpageDateTime.PerformLayout();
            this.tlpnlDateTime.ResumeLayout(false);
            this.tlpnlDateTime.PerformLayout();
            this.gbTimestamp.ResumeLayout(false);
            this.gbTimestamp.PerformLayout();
            this.tableLayoutPanel23.ResumeLayout(false);
            this.tableLayoutPanel23.PerformLayout();
            this.tableLayoutPanel24.ResumeLayout(false);
            this.tableLayoutPanel24.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tableLayoutPanel25.ResumeLayout(false);
            this.tableLayoutPanel25.PerformLayout();
            this.tableLayoutPanel21.ResumeLayout(false);
            this.tableLayoutPanel21.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDateTime)).EndInit();
            this.tableLayoutPanel22.ResumeLayout(false);
            this.tableLayoutPanel22.PerformLayout();
            this.tabpageLegal.ResumeLayout(false);
            this.tabpageLegal.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbValiditySignature)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).EndInit();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.PictureBox pbValiditySignature;
        private System.Windows.Forms.Label lblValiditySignature;
        private System.Windows.Forms.TabControl tabSignatureProperties;
        private System.Windows.Forms.TabPage tabpageSummary;
        private System.Windows.Forms.TabPage tabpageDocument;
        private System.Windows.Forms.TabPage tabpageSigner;
        private System.Windows.Forms.TabPage tabpageDateTime;
        private System.Windows.Forms.TabPage tabpageLegal;
        private System.Windows.Forms.Label lblLegalNotice;
        private System.Windows.Forms.TableLayoutPanel tlpnlSummary;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Label lblSignedBy;
        private System.Windows.Forms.TextBox txtSignedBySummary;
        private System.Windows.Forms.Button btnShowCertificate;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Label lblReason;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.TextBox txtDateSummary;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.TextBox txtLocationSummary;
        private System.Windows.Forms.GroupBox grpboxSummary;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.PictureBox pbValiditySummaryDocument;
        private System.Windows.Forms.PictureBox pbValiditySummarySigner;
        private System.Windows.Forms.PictureBox pbValiditySummaryDateTime;
        private System.Windows.Forms.Label lblValiditySummaryDocument;
        private System.Windows.Forms.Label lblValiditySummarySigner;
        private System.Windows.Forms.Label lblValiditySummaryDateTime;
        private System.Windows.Forms.TableLayoutPanel tlpnlDocument;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
        private System.Windows.Forms.PictureBox pbDocumentStatus;
        private System.Windows.Forms.Label lblDocumentStatus;
        private System.Windows.Forms.GroupBox grpBoxDocVersioning;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
        private System.Windows.Forms.Label lblDocumentRevision;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel13;
        private System.Windows.Forms.PictureBox pbDocumentRevision;
        private System.Windows.Forms.Label lblRevisionStatus;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Label lblDocumentVerStatic;
        private System.Windows.Forms.TableLayoutPanel tlpnlSigner;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel15;
        private System.Windows.Forms.PictureBox pbSignerIdentity;
        private System.Windows.Forms.Label lblSignerIdentity;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel16;
        private System.Windows.Forms.Label lblSigner;
        private System.Windows.Forms.TextBox txtSigner;
        private System.Windows.Forms.Button btnShowSignerCert;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel17;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.Label lblViewSignerCertificate;
        private System.Windows.Forms.GroupBox gbValidityDetails;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel18;
        private System.Windows.Forms.Label lblSignerContactInfo;
        private System.Windows.Forms.TextBox txtContactInfo;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel19;
        private System.Windows.Forms.PictureBox pbSignerTrustStatus;
        private System.Windows.Forms.Label lblSignerTrustStatus;
        private System.Windows.Forms.PictureBox pbSignerRevocationStatus;
        private System.Windows.Forms.Label lblSignerRevocationStatus;
        private System.Windows.Forms.TableLayoutPanel tlpnlDateTime;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel21;
        private System.Windows.Forms.Label lblDateTime;
        private System.Windows.Forms.PictureBox pbDateTime;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel22;
        private System.Windows.Forms.TextBox txtDateTime;
        private System.Windows.Forms.Label lblDateTime_Date;
        private System.Windows.Forms.GroupBox gbTimestamp;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel23;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel24;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel25;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblViewTSAuthorityCertificate;
        private System.Windows.Forms.Label lblTSA;
        private System.Windows.Forms.TextBox txtTSA;
        private System.Windows.Forms.Button btnShowTSACert;
        private System.Windows.Forms.TextBox txtReasonSummary;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.PictureBox pictureBox12;
        private System.Windows.Forms.Label lblPageNumber;
        private System.Windows.Forms.Button btnValidateSignature;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
    }
}
