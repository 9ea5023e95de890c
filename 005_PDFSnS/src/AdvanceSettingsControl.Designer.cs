namespace PDFSnS
{
    partial class AdvanceSettingsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl generalSettings;
        private System.Windows.Forms.TabPage GeneralSettingsTab;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox chkAutoCloseFile;
        private System.Windows.Forms.CheckBox chkDeleteOrignalFile;
        private System.Windows.Forms.CheckBox chkMaintainActionHistory;
        private System.Windows.Forms.CheckBox chkEnableInstantSigning;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblInstantSigningNote;
        private System.Windows.Forms.CheckBox chkAutoClose;
        private System.Windows.Forms.TabPage ContextMenuTab;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.GroupBox grpShowContextMenu;
        private System.Windows.Forms.GroupBox grpCreateMenuItems;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.CheckedListBox chklstContextMenu;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
        private System.Windows.Forms.Button btnSaveItem;
        private System.Windows.Forms.Button btnCreateNewItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
        private System.Windows.Forms.CheckBox chkCreatePDF;
        private System.Windows.Forms.CheckBox chkSignPDF;
        private System.Windows.Forms.CheckBox chkSealPDF;
        private System.Windows.Forms.CheckBox chkOpenPDF;
        private System.Windows.Forms.CheckBox chkEmailPDF;
        private System.Windows.Forms.TextBox txtNewItemName;
        private System.Windows.Forms.Label lblSelectOperations;
        private System.Windows.Forms.Label lblNewItemName;
        private System.Windows.Forms.CheckBox chkRightToLeft;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Label lblRTLFont;
        private System.Windows.Forms.ComboBox cboRTLFont;
        private System.Windows.Forms.CheckBox chkShowInformationPanel;
        private System.Windows.Forms.CheckBox chkEnablePDFA;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private System.Windows.Forms.RadioButton rdoPDFA1A;
        private System.Windows.Forms.RadioButton rdoPDFA1B;
        private System.Windows.Forms.CheckBox chkReportError;
        private System.Windows.Forms.Label lblNoteTransImg;
        private System.Windows.Forms.CheckBox chkEnableSigDevice;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.generalSettings = new System.Windows.Forms.TabControl();
            this.GeneralSettingsTab = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.chkEnableSigDevice = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this.rdoPDFA1A = new System.Windows.Forms.RadioButton();
            this.rdoPDFA1B = new System.Windows.Forms.RadioButton();
            this.chkReportError = new System.Windows.Forms.CheckBox();
            this.lblNoteTransImg = new System.Windows.Forms.Label();
            this.chkEnablePDFA = new System.Windows.Forms.CheckBox();
            this.chkAutoCloseFile = new System.Windows.Forms.CheckBox();
            this.chkDeleteOrignalFile = new System.Windows.Forms.CheckBox();
            this.chkMaintainActionHistory = new System.Windows.Forms.CheckBox();
            this.chkEnableInstantSigning = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblInstantSigningNote = new System.Windows.Forms.Label();
            this.chkAutoClose = new System.Windows.Forms.CheckBox();
            this.chkRightToLeft = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.cboRTLFont = new System.Windows.Forms.ComboBox();
            this.lblRTLFont = new System.Windows.Forms.Label();
            this.chkShowInformationPanel = new System.Windows.Forms.CheckBox();
            this.ContextMenuTab = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.grpCreateMenuItems = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.lblNote = new System.Windows.Forms.Label();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
            this.btnSaveItem = new System.Windows.Forms.Button();
            this.btnCreateNewItem = new System.Windows.Forms.Button();
            this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this.chkCreatePDF = new System.Windows.Forms.CheckBox();
            this.chkSignPDF = new System.Windows.Forms.CheckBox();
            this.chkSealPDF = new System.Windows.Forms.CheckBox();
            this.chkOpenPDF = new System.Windows.Forms.CheckBox();
            this.chkEmailPDF = new System.Windows.Forms.CheckBox();
            this.txtNewItemName = new System.Windows.Forms.TextBox();
            this.lblNewItemName = new System.Windows.Forms.Label();
            this.lblSelectOperations = new System.Windows.Forms.Label();
            this.grpShowContextMenu = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.chklstContextMenu = new System.Windows.Forms.CheckedListBox();
            this.generalSettings.SuspendLayout();
            this.GeneralSettingsTab.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel12.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.ContextMenuTab.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.grpCreateMenuItems.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            this.grpShowContextMenu.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // generalSettings
            // 
            this.generalSettings.Controls.Add(this.GeneralSettingsTab);
            this.generalSettings.Controls.Add(this.ContextMenuTab);
            this.generalSettings.Location = new System.Drawing.Point(5, 4);
            this.generalSettings.Name = "generalSettings";
            this.generalSettings.SelectedIndex = 0;
            this.generalSettings.Size = new System.Drawing.Size(684, 388);
            this.generalSettings.TabIndex = 0;
            // 
            // GeneralSettingsTab
            // 
            this.GeneralSettingsTab.BackColor = System.Drawing.SystemColors.Control;
            this.GeneralSettingsTab.Controls.Add(this.tableLayoutPanel1);
            this.GeneralSettingsTab.Location = new System.Drawing.Point(4, 22);
            this.GeneralSettingsTab.Name = "GeneralSettingsTab";
            this.GeneralSettingsTab.Padding = new System.Windows.Forms.Padding(3);
            this.GeneralSettingsTab.Size = new System.Drawing.Size(676, 362);
            this.GeneralSettingsTab.TabIndex = 0;
            this.GeneralSettingsTab.Text = "General settings";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.chkEnableSigDevice, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel12, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.chkEnablePDFA, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.chkAutoCloseFile, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.chkDeleteOrignalFile, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.chkMaintainActionHistory, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.chkEnableInstantSigning, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.chkAutoClose, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.chkRightToLeft, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel6, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.chkShowInformationPanel, 0, 8);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 12;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 97F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(670, 356);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // chkEnableSigDevice
            // 
            this.chkEnableSigDevice.AutoSize = true;
            this.chkEnableSigDevice.Location = new System.Drawing.Point(20, 336);
            this.chkEnableSigDevice.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.chkEnableSigDevice.Name = "chkEnableSigDevice";
            this.chkEnableSigDevice.Size = new System.Drawing.Size(174, 17);
            this.chkEnableSigDevice.TabIndex = 16;
            this.chkEnableSigDevice.Text = "Enable Wacom signature tablet";
            this.chkEnableSigDevice.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel12
            // 
            this.tableLayoutPanel12.ColumnCount = 2;
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.797601F));
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 95.2024F));
            this.tableLayoutPanel12.Controls.Add(this.rdoPDFA1A, 1, 0);
            this.tableLayoutPanel12.Controls.Add(this.rdoPDFA1B, 1, 1);
            this.tableLayoutPanel12.Controls.Add(this.chkReportError, 1, 3);
            this.tableLayoutPanel12.Controls.Add(this.lblNoteTransImg, 1, 2);
            this.tableLayoutPanel12.Location = new System.Drawing.Point(3, 239);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.RowCount = 4;
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel12.Size = new System.Drawing.Size(667, 89);
            this.tableLayoutPanel12.TabIndex = 16;
            // 
            // rdoPDFA1A
            // 
            this.rdoPDFA1A.AutoSize = true;
            this.rdoPDFA1A.Checked = true;
            this.rdoPDFA1A.Enabled = false;
            this.rdoPDFA1A.Location = new System.Drawing.Point(35, 3);
            this.rdoPDFA1A.Name = "rdoPDFA1A";
            this.rdoPDFA1A.Size = new System.Drawing.Size(219, 17);
            this.rdoPDFA1A.TabIndex = 1;
            this.rdoPDFA1A.TabStop = true;
            this.rdoPDFA1A.Text = "Digitally sign using PDF/A 1a compliance";
            this.rdoPDFA1A.UseVisualStyleBackColor = true;
            // 
            // rdoPDFA1B
            // 
            this.rdoPDFA1B.AutoSize = true;
            this.rdoPDFA1B.Enabled = false;
            this.rdoPDFA1B.Location = new System.Drawing.Point(35, 27);
            this.rdoPDFA1B.Name = "rdoPDFA1B";
            this.rdoPDFA1B.Size = new System.Drawing.Size(219, 17);
            this.rdoPDFA1B.TabIndex = 2;
            this.rdoPDFA1B.Text = "Digitally sign using PDF/A 1b compliance";
            this.rdoPDFA1B.UseVisualStyleBackColor = true;
            // 
            // chkReportError
            // 
            this.chkReportError.AutoSize = true;
            this.chkReportError.Checked = true;
            this.chkReportError.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReportError.Enabled = false;
            this.chkReportError.Location = new System.Drawing.Point(35, 69);
            this.chkReportError.Name = "chkReportError";
            this.chkReportError.Size = new System.Drawing.Size(554, 17);
            this.chkReportError.TabIndex = 16;
            this.chkReportError.Text = "Report a signature failure if the signature image or signature font fails the PDF" +
                "/A compliance rule selected above";
            this.chkReportError.UseVisualStyleBackColor = true;
            // 
            // lblNoteTransImg
            // 
            this.lblNoteTransImg.AutoSize = true;
            this.lblNoteTransImg.Enabled = false;
            this.lblNoteTransImg.Location = new System.Drawing.Point(52, 50);
            this.lblNoteTransImg.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.lblNoteTransImg.Name = "lblNoteTransImg";
            this.lblNoteTransImg.Size = new System.Drawing.Size(337, 13);
            this.lblNoteTransImg.TabIndex = 17;
            this.lblNoteTransImg.Text = "Note:  No transparent images allowed, signing font must be embedded";
            // 
            // chkEnablePDFA
            // 
            this.chkEnablePDFA.AutoSize = true;
            this.chkEnablePDFA.Location = new System.Drawing.Point(20, 216);
            this.chkEnablePDFA.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.chkEnablePDFA.Name = "chkEnablePDFA";
            this.chkEnablePDFA.Size = new System.Drawing.Size(179, 17);
            this.chkEnablePDFA.TabIndex = 15;
            this.chkEnablePDFA.Text = "Enable PDF/A compliant signing";
            this.chkEnablePDFA.UseVisualStyleBackColor = true;
            this.chkEnablePDFA.CheckedChanged += new System.EventHandler(this.chkEnablePDFA_CheckedChanged);
            // 
            // chkAutoCloseFile
            // 
            this.chkAutoCloseFile.AutoSize = true;
            this.chkAutoCloseFile.Checked = true;
            this.chkAutoCloseFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoCloseFile.Location = new System.Drawing.Point(20, 114);
            this.chkAutoCloseFile.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.chkAutoCloseFile.Name = "chkAutoCloseFile";
            this.chkAutoCloseFile.Size = new System.Drawing.Size(257, 17);
            this.chkAutoCloseFile.TabIndex = 9;
            this.chkAutoCloseFile.Text = "Close document immediately after signing/sealing";
            this.chkAutoCloseFile.UseVisualStyleBackColor = true;
            // 
            // chkDeleteOrignalFile
            // 
            this.chkDeleteOrignalFile.AutoSize = true;
            this.chkDeleteOrignalFile.Location = new System.Drawing.Point(20, 68);
            this.chkDeleteOrignalFile.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.chkDeleteOrignalFile.Name = "chkDeleteOrignalFile";
            this.chkDeleteOrignalFile.Size = new System.Drawing.Size(406, 17);
            this.chkDeleteOrignalFile.TabIndex = 7;
            this.chkDeleteOrignalFile.Text = "After signing/sealing, delete the original file when saving under different file" +
                " name";
            this.chkDeleteOrignalFile.UseVisualStyleBackColor = true;
            // 
            // chkMaintainActionHistory
            // 
            this.chkMaintainActionHistory.AutoSize = true;
            this.chkMaintainActionHistory.Checked = true;
            this.chkMaintainActionHistory.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMaintainActionHistory.Location = new System.Drawing.Point(20, 45);
            this.chkMaintainActionHistory.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.chkMaintainActionHistory.Name = "chkMaintainActionHistory";
            this.chkMaintainActionHistory.Size = new System.Drawing.Size(397, 17);
            this.chkMaintainActionHistory.TabIndex = 5;
            this.chkMaintainActionHistory.Text = "Maintain signing/sealing action history (accessible from PDF Sign&&Seal toolbar)" +
                "";
            this.chkMaintainActionHistory.UseVisualStyleBackColor = true;
            // 
            // chkEnableInstantSigning
            // 
            this.chkEnableInstantSigning.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.chkEnableInstantSigning.AutoSize = true;
            this.chkEnableInstantSigning.Location = new System.Drawing.Point(20, 3);
            this.chkEnableInstantSigning.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.chkEnableInstantSigning.Name = "chkEnableInstantSigning";
            this.chkEnableInstantSigning.Size = new System.Drawing.Size(360, 17);
            this.chkEnableInstantSigning.TabIndex = 3;
            this.chkEnableInstantSigning.Text = "Enable instant signing (i.e. the PDF Sign&&Seal dialog will not be shown)";
            this.chkEnableInstantSigning.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.lblInstantSigningNote, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 26);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(667, 13);
            this.tableLayoutPanel2.TabIndex = 4;
            // 
            // lblInstantSigningNote
            // 
            this.lblInstantSigningNote.AutoSize = true;
            this.lblInstantSigningNote.Location = new System.Drawing.Point(52, 0);
            this.lblInstantSigningNote.Margin = new System.Windows.Forms.Padding(20, 0, 3, 0);
            this.lblInstantSigningNote.Name = "lblInstantSigningNote";
            this.lblInstantSigningNote.Size = new System.Drawing.Size(30, 13);
            this.lblInstantSigningNote.TabIndex = 8;
            this.lblInstantSigningNote.Text = "Note";
            // 
            // chkAutoClose
            // 
            this.chkAutoClose.AutoSize = true;
            this.chkAutoClose.Checked = true;
            this.chkAutoClose.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoClose.Location = new System.Drawing.Point(20, 91);
            this.chkAutoClose.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.chkAutoClose.Name = "chkAutoClose";
            this.chkAutoClose.Size = new System.Drawing.Size(283, 17);
            this.chkAutoClose.TabIndex = 8;
            this.chkAutoClose.Text = "Automatically close result progress window on success";
            this.chkAutoClose.UseVisualStyleBackColor = true;
            // 
            // chkRightToLeft
            // 
            this.chkRightToLeft.AutoSize = true;
            this.chkRightToLeft.Location = new System.Drawing.Point(20, 137);
            this.chkRightToLeft.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.chkRightToLeft.Name = "chkRightToLeft";
            this.chkRightToLeft.Size = new System.Drawing.Size(235, 17);
            this.chkRightToLeft.TabIndex = 11;
            this.chkRightToLeft.Text = "Enable right to left text entry (e.g. Arabic etc)";
            this.chkRightToLeft.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 11.84408F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 88.15592F));
            this.tableLayoutPanel6.Controls.Add(this.cboRTLFont, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.lblRTLFont, 0, 0);
            this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 161);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(667, 26);
            this.tableLayoutPanel6.TabIndex = 12;
            // 
            // cboRTLFont
            // 
            this.cboRTLFont.FormattingEnabled = true;
            this.cboRTLFont.Location = new System.Drawing.Point(82, 3);
            this.cboRTLFont.Name = "cboRTLFont";
            this.cboRTLFont.Size = new System.Drawing.Size(170, 21);
            this.cboRTLFont.TabIndex = 1;
            // 
            // lblRTLFont
            // 
            this.lblRTLFont.AutoSize = true;
            this.lblRTLFont.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblRTLFont.Location = new System.Drawing.Point(45, 6);
            this.lblRTLFont.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblRTLFont.Name = "lblRTLFont";
            this.lblRTLFont.Size = new System.Drawing.Size(31, 20);
            this.lblRTLFont.TabIndex = 0;
            this.lblRTLFont.Text = "Font:";
            // 
            // chkShowInformationPanel
            // 
            this.chkShowInformationPanel.AutoSize = true;
            this.chkShowInformationPanel.Location = new System.Drawing.Point(20, 193);
            this.chkShowInformationPanel.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.chkShowInformationPanel.Name = "chkShowInformationPanel";
            this.chkShowInformationPanel.Size = new System.Drawing.Size(349, 17);
            this.chkShowInformationPanel.TabIndex = 14;
            this.chkShowInformationPanel.Text = "Show panel bar if document contains signatures or fillable form fields.";
            this.chkShowInformationPanel.UseVisualStyleBackColor = true;
            // 
            // ContextMenuTab
            // 
            this.ContextMenuTab.BackColor = System.Drawing.SystemColors.Control;
            this.ContextMenuTab.Controls.Add(this.tableLayoutPanel3);
            this.ContextMenuTab.Location = new System.Drawing.Point(4, 22);
            this.ContextMenuTab.Name = "ContextMenuTab";
            this.ContextMenuTab.Padding = new System.Windows.Forms.Padding(3);
            this.ContextMenuTab.Size = new System.Drawing.Size(676, 362);
            this.ContextMenuTab.TabIndex = 1;
            this.ContextMenuTab.Text = "Context menu settings";
            this.ContextMenuTab.Click += new System.EventHandler(this.ContextMenuTab_Click);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 44.82759F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55.17241F));
            this.tableLayoutPanel3.Controls.Add(this.grpCreateMenuItems, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.grpShowContextMenu, 0, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(6, 6);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(667, 348);
            this.tableLayoutPanel3.TabIndex = 2;
            // 
            // grpCreateMenuItems
            // 
            this.grpCreateMenuItems.BackColor = System.Drawing.SystemColors.Control;
            this.grpCreateMenuItems.Controls.Add(this.tableLayoutPanel9);
            this.grpCreateMenuItems.Controls.Add(this.tableLayoutPanel7);
            this.grpCreateMenuItems.Location = new System.Drawing.Point(302, 3);
            this.grpCreateMenuItems.Name = "grpCreateMenuItems";
            this.grpCreateMenuItems.Size = new System.Drawing.Size(360, 342);
            this.grpCreateMenuItems.TabIndex = 2;
            this.grpCreateMenuItems.TabStop = false;
            this.grpCreateMenuItems.Text = "Create menu items";
            // 
            // tableLayoutPanel9
            // 
            this.tableLayoutPanel9.ColumnCount = 1;
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel9.Controls.Add(this.lblNote, 0, 0);
            this.tableLayoutPanel9.Location = new System.Drawing.Point(6, 276);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.RowCount = 1;
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel9.Size = new System.Drawing.Size(348, 60);
            this.tableLayoutPanel9.TabIndex = 11;
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblNote.Location = new System.Drawing.Point(3, 5);
            this.lblNote.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(290, 55);
            this.lblNote.TabIndex = 8;
            this.lblNote.Text = "Note: the creation operation will be automatically used when\r\nprocessing non-PDF " +
                "documents.";
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 2;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29.88506F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70.11494F));
            this.tableLayoutPanel7.Controls.Add(this.tableLayoutPanel8, 1, 1);
            this.tableLayoutPanel7.Controls.Add(this.txtNewItemName, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.lblNewItemName, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.lblSelectOperations, 0, 1);
            this.tableLayoutPanel7.Location = new System.Drawing.Point(6, 19);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 3;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.87215F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 88.12785F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(348, 254);
            this.tableLayoutPanel7.TabIndex = 10;
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.ColumnCount = 1;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel11, 0, 1);
            this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel10, 0, 0);
            this.tableLayoutPanel8.Location = new System.Drawing.Point(107, 32);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 2;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 82.85714F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.14286F));
            this.tableLayoutPanel8.Size = new System.Drawing.Size(238, 210);
            this.tableLayoutPanel8.TabIndex = 6;
            // 
            // tableLayoutPanel11
            // 
            this.tableLayoutPanel11.AutoSize = true;
            this.tableLayoutPanel11.ColumnCount = 2;
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 74F));
            this.tableLayoutPanel11.Controls.Add(this.btnSaveItem, 1, 0);
            this.tableLayoutPanel11.Controls.Add(this.btnCreateNewItem, 0, 0);
            this.tableLayoutPanel11.Dock = System.Windows.Forms.DockStyle.Right;
            this.tableLayoutPanel11.Location = new System.Drawing.Point(52, 176);
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            this.tableLayoutPanel11.RowCount = 1;
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel11.Size = new System.Drawing.Size(183, 31);
            this.tableLayoutPanel11.TabIndex = 7;
            // 
            // btnSaveItem
            // 
            this.btnSaveItem.AutoSize = true;
            this.btnSaveItem.Enabled = false;
            this.btnSaveItem.Location = new System.Drawing.Point(112, 3);
            this.btnSaveItem.Name = "btnSaveItem";
            this.btnSaveItem.Size = new System.Drawing.Size(66, 23);
            this.btnSaveItem.TabIndex = 6;
            this.btnSaveItem.Text = "Save item";
            this.btnSaveItem.UseVisualStyleBackColor = true;
            this.btnSaveItem.Click += new System.EventHandler(this.btnSaveItem_Click);
            // 
            // btnCreateNewItem
            // 
            this.btnCreateNewItem.AutoSize = true;
            this.btnCreateNewItem.Location = new System.Drawing.Point(3, 3);
            this.btnCreateNewItem.Name = "btnCreateNewItem";
            this.btnCreateNewItem.Size = new System.Drawing.Size(103, 23);
            this.btnCreateNewItem.TabIndex = 5;
            this.btnCreateNewItem.Text = "Create new item";
            this.btnCreateNewItem.UseVisualStyleBackColor = true;
            this.btnCreateNewItem.Click += new System.EventHandler(this.btnCreateNewItem_Click);
            // 
            // tableLayoutPanel10
            // 
            this.tableLayoutPanel10.ColumnCount = 1;
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel10.Controls.Add(this.chkCreatePDF, 0, 0);
            this.tableLayoutPanel10.Controls.Add(this.chkSignPDF, 0, 1);
            this.tableLayoutPanel10.Controls.Add(this.chkSealPDF, 0, 2);
            this.tableLayoutPanel10.Controls.Add(this.chkOpenPDF, 0, 3);
            this.tableLayoutPanel10.Controls.Add(this.chkEmailPDF, 0, 4);
            this.tableLayoutPanel10.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            this.tableLayoutPanel10.RowCount = 5;
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 48.97959F));
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 51.02041F));
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel10.Size = new System.Drawing.Size(226, 146);
            this.tableLayoutPanel10.TabIndex = 5;
            // 
            // chkCreatePDF
            // 
            this.chkCreatePDF.AutoSize = true;
            this.chkCreatePDF.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkCreatePDF.Location = new System.Drawing.Point(3, 3);
            this.chkCreatePDF.Name = "chkCreatePDF";
            this.chkCreatePDF.Size = new System.Drawing.Size(81, 25);
            this.chkCreatePDF.TabIndex = 2;
            this.chkCreatePDF.Text = "Create PDF";
            this.chkCreatePDF.UseVisualStyleBackColor = true;
            // 
            // chkSignPDF
            // 
            this.chkSignPDF.AutoSize = true;
            this.chkSignPDF.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkSignPDF.Location = new System.Drawing.Point(3, 34);
            this.chkSignPDF.Name = "chkSignPDF";
            this.chkSignPDF.Size = new System.Drawing.Size(71, 26);
            this.chkSignPDF.TabIndex = 4;
            this.chkSignPDF.Text = "Sign PDF";
            this.chkSignPDF.UseVisualStyleBackColor = true;
            // 
            // chkSealPDF
            // 
            this.chkSealPDF.AutoSize = true;
            this.chkSealPDF.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkSealPDF.Location = new System.Drawing.Point(3, 66);
            this.chkSealPDF.Name = "chkSealPDF";
            this.chkSealPDF.Size = new System.Drawing.Size(71, 22);
            this.chkSealPDF.TabIndex = 5;
            this.chkSealPDF.Text = "Seal PDF";
            this.chkSealPDF.UseVisualStyleBackColor = true;
            // 
            // chkOpenPDF
            // 
            this.chkOpenPDF.AutoSize = true;
            this.chkOpenPDF.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkOpenPDF.Location = new System.Drawing.Point(3, 94);
            this.chkOpenPDF.Name = "chkOpenPDF";
            this.chkOpenPDF.Size = new System.Drawing.Size(76, 25);
            this.chkOpenPDF.TabIndex = 6;
            this.chkOpenPDF.Text = "Open PDF";
            this.chkOpenPDF.UseVisualStyleBackColor = true;
            // 
            // chkEmailPDF
            // 
            this.chkEmailPDF.AutoSize = true;
            this.chkEmailPDF.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkEmailPDF.Location = new System.Drawing.Point(3, 125);
            this.chkEmailPDF.Name = "chkEmailPDF";
            this.chkEmailPDF.Size = new System.Drawing.Size(75, 18);
            this.chkEmailPDF.TabIndex = 7;
            this.chkEmailPDF.Text = "Email PDF";
            this.chkEmailPDF.UseVisualStyleBackColor = true;
            // 
            // txtNewItemName
            // 
            this.txtNewItemName.Location = new System.Drawing.Point(112, 3);
            this.txtNewItemName.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.txtNewItemName.Name = "txtNewItemName";
            this.txtNewItemName.Size = new System.Drawing.Size(226, 20);
            this.txtNewItemName.TabIndex = 13;
            // 
            // lblNewItemName
            // 
            this.lblNewItemName.AutoSize = true;
            this.lblNewItemName.Location = new System.Drawing.Point(3, 7);
            this.lblNewItemName.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblNewItemName.Name = "lblNewItemName";
            this.lblNewItemName.Size = new System.Drawing.Size(83, 13);
            this.lblNewItemName.TabIndex = 19;
            this.lblNewItemName.Text = "New item name:";
            // 
            // lblSelectOperations
            // 
            this.lblSelectOperations.AutoSize = true;
            this.lblSelectOperations.Location = new System.Drawing.Point(3, 39);
            this.lblSelectOperations.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblSelectOperations.Name = "lblSelectOperations";
            this.lblSelectOperations.Size = new System.Drawing.Size(92, 13);
            this.lblSelectOperations.TabIndex = 18;
            this.lblSelectOperations.Text = "Select operations:";
            // 
            // grpShowContextMenu
            // 
            this.grpShowContextMenu.BackColor = System.Drawing.SystemColors.Control;
            this.grpShowContextMenu.Controls.Add(this.tableLayoutPanel5);
            this.grpShowContextMenu.Controls.Add(this.tableLayoutPanel4);
            this.grpShowContextMenu.Location = new System.Drawing.Point(3, 3);
            this.grpShowContextMenu.Name = "grpShowContextMenu";
            this.grpShowContextMenu.Size = new System.Drawing.Size(293, 342);
            this.grpShowContextMenu.TabIndex = 1;
            this.grpShowContextMenu.TabStop = false;
            this.grpShowContextMenu.Text = "Show these in context menu";
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 3;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 138F));
            this.tableLayoutPanel5.Controls.Add(this.btnRemove, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.btnUp, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.btnDown, 1, 0);
            this.tableLayoutPanel5.Location = new System.Drawing.Point(6, 306);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(278, 30);
            this.tableLayoutPanel5.TabIndex = 5;
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(143, 3);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 11;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(3, 3);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(64, 23);
            this.btnUp.TabIndex = 9;
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(73, 3);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(64, 23);
            this.btnDown.TabIndex = 10;
            this.btnDown.Text = "Down";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.chklstContextMenu, 0, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(6, 19);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 281F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(281, 281);
            this.tableLayoutPanel4.TabIndex = 4;
            // 
            // chklstContextMenu
            // 
            this.chklstContextMenu.FormattingEnabled = true;
            this.chklstContextMenu.Location = new System.Drawing.Point(3, 3);
            this.chklstContextMenu.Name = "chklstContextMenu";
            this.chklstContextMenu.Size = new System.Drawing.Size(275, 274);
            this.chklstContextMenu.TabIndex = 1;
            this.chklstContextMenu.SelectedIndexChanged += new System.EventHandler(this.chklstContextMenu_SelectedIndexChanged);
            // 
            // AdvanceSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.generalSettings);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(694, 389);
            this.Name = "AdvanceSettingsControl";
            this.Size = new System.Drawing.Size(694, 395);
            this.Load += new System.EventHandler(this.PreferencesAdvanceSettings_Load);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.AdvanceSettingsControl_Validating);
            this.generalSettings.ResumeLayout(false);
            this.GeneralSettingsTab.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.ContextMenuTab.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.grpCreateMenuItems.ResumeLayout(false);
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel10.PerformLayout();
            this.grpShowContextMenu.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
