#pragma warning disable 1591

namespace PDFSnS
{
    /// <summary>
    /// Creates the controls of the main window: the ribbon, the application menu, the status bar and the MDI tab strip
    /// </summary>
    public partial class MainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region Designer generated code

        private void InitializeComponent()
        {
            this.ribbonMain = new DevComponents.DotNetBar.RibbonControl();
            this.ribbonPnlHome = new DevComponents.DotNetBar.RibbonPanel();
            this.pbHomeLogo = new System.Windows.Forms.PictureBox();
            this.ribbonBarHome = new DevComponents.DotNetBar.RibbonBar();
            this.btnNew = new DevComponents.DotNetBar.ButtonItem();
            this.btnOpen = new DevComponents.DotNetBar.ButtonItem();
            this.btnOpenPdf = new DevComponents.DotNetBar.ButtonItem();
            this.btnOpenPdfFromUrl = new DevComponents.DotNetBar.ButtonItem();
            this.btnSave = new DevComponents.DotNetBar.ButtonItem();
            this.btnSaveAs = new DevComponents.DotNetBar.ButtonItem();
            this.btnRecentFiles = new DevComponents.DotNetBar.ButtonItem();
            this.btnPrint = new DevComponents.DotNetBar.ButtonItem();
            this.btnEmail = new DevComponents.DotNetBar.ButtonItem();
            this.btnConvertToPDF = new DevComponents.DotNetBar.ButtonItem();
            this.btnConvertSingleFileToPDF = new DevComponents.DotNetBar.ButtonItem();
            this.btnConvertMultipleFilesToPDF = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBarSignSeal = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer7 = new DevComponents.DotNetBar.ItemContainer();
            this.btnSign = new DevComponents.DotNetBar.ButtonItem();
            this.btnSeal = new DevComponents.DotNetBar.ButtonItem();
            this.btnSignSeal = new DevComponents.DotNetBar.ButtonItem();
            this.btnOneClickSign = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem9 = new DevComponents.DotNetBar.ButtonItem();
            this.btnVerifySig = new DevComponents.DotNetBar.ButtonItem();
            this.rbnFileSign = new DevComponents.DotNetBar.RibbonBar();
            this.btnCreateFileSign = new DevComponents.DotNetBar.ButtonItem();
            this.btnOpenFileSign = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBarComment = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer16 = new DevComponents.DotNetBar.ItemContainer();
            this.btnStickyNote = new DevComponents.DotNetBar.ButtonItem();
            this.btnStamp = new DevComponents.DotNetBar.ButtonItem();
            this.lblItemStandardStamp = new DevComponents.DotNetBar.LabelItem();
            this.galleryContainer1 = new DevComponents.DotNetBar.GalleryContainer();
            this.galleryGroupStandard = new DevComponents.DotNetBar.GalleryGroup();
            this.lblItemCustomStamp = new DevComponents.DotNetBar.LabelItem();
            this.galleryContainer2 = new DevComponents.DotNetBar.GalleryContainer();
            this.galleryGroupCustom = new DevComponents.DotNetBar.GalleryGroup();
            this.biManageStamps = new DevComponents.DotNetBar.ButtonItem();
            this.biCreateCustomStamp = new DevComponents.DotNetBar.ButtonItem();
            this.btnAttachFile = new DevComponents.DotNetBar.ButtonItem();
            this.btnAddInkStamp = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBarDocument = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer17 = new DevComponents.DotNetBar.ItemContainer();
            this.btnWatermark = new DevComponents.DotNetBar.ButtonItem();
            this.btnRotateLeft = new DevComponents.DotNetBar.ButtonItem();
            this.btnRotateRight = new DevComponents.DotNetBar.ButtonItem();
            this.btnMergeFiles = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportPdfAsImages = new DevComponents.DotNetBar.ButtonItem();
            this.btnCreatePDFFromScan = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonPnlView = new DevComponents.DotNetBar.RibbonPanel();
            this.pbViewLogo = new System.Windows.Forms.PictureBox();
            this.ribbonBarNav = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer14 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer8 = new DevComponents.DotNetBar.ItemContainer();
            this.btnBack = new DevComponents.DotNetBar.ButtonItem();
            this.lblPage = new DevComponents.DotNetBar.LabelItem();
            this.btnNext = new DevComponents.DotNetBar.ButtonItem();
            this.btnHandTool = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBarZoom = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer10 = new DevComponents.DotNetBar.ItemContainer();
            this.btnZoomIn = new DevComponents.DotNetBar.ButtonItem();
            this.btnZoomOut = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBarPageFit = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer13 = new DevComponents.DotNetBar.ItemContainer();
            this.btnActualSize = new DevComponents.DotNetBar.ButtonItem();
            this.btnCustomZoom = new DevComponents.DotNetBar.ButtonItem();
            this.btn100Per = new DevComponents.DotNetBar.ButtonItem();
            this.btn200Per = new DevComponents.DotNetBar.ButtonItem();
            this.btn400Per = new DevComponents.DotNetBar.ButtonItem();
            this.btn800Per = new DevComponents.DotNetBar.ButtonItem();
            this.btn1600Per = new DevComponents.DotNetBar.ButtonItem();
            this.btnFullscreen = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBarFind = new DevComponents.DotNetBar.RibbonBar();
            this.btnHistoryViewer = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer9 = new DevComponents.DotNetBar.ItemContainer();
            this.chkThumbnails = new DevComponents.DotNetBar.CheckBoxItem();
            this.chkBookmarks = new DevComponents.DotNetBar.CheckBoxItem();
            this.chkSignature = new DevComponents.DotNetBar.CheckBoxItem();
            this.ribbonPanel2 = new DevComponents.DotNetBar.RibbonPanel();
            this.pbFormsLogo = new System.Windows.Forms.PictureBox();
            this.rbnFields = new DevComponents.DotNetBar.RibbonBar();
            this.btnTextField = new DevComponents.DotNetBar.ButtonItem();
            this.btnCheckBox = new DevComponents.DotNetBar.ButtonItem();
            this.btnRadiobox = new DevComponents.DotNetBar.ButtonItem();
            this.btnComboBox = new DevComponents.DotNetBar.ButtonItem();
            this.btnListBox = new DevComponents.DotNetBar.ButtonItem();
            this.btnSubmitButton = new DevComponents.DotNetBar.ButtonItem();
            this.btnSigField = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBarDesign = new DevComponents.DotNetBar.RibbonBar();
            this.btnSignatureAppearance = new DevComponents.DotNetBar.ButtonItem();
            this.btnAddAppearance = new DevComponents.DotNetBar.ButtonItem();
            this.btnma = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem7 = new DevComponents.DotNetBar.LabelItem();
            this.btnAddSigField = new DevComponents.DotNetBar.ButtonItem();
            this.btnManualDrawField = new DevComponents.DotNetBar.ButtonItem();
            this.btnApplySavedBlankField = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBarPKI = new DevComponents.DotNetBar.RibbonBar();
            this.btnGetCert = new DevComponents.DotNetBar.ButtonItem();
            this.btnNotaryService = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonPanel1 = new DevComponents.DotNetBar.RibbonPanel();
            this.pbCollaborationLogo = new System.Windows.Forms.PictureBox();
            this.ribbonBarMelvoRa = new DevComponents.DotNetBar.RibbonBar();
            this.btnMelvora = new DevComponents.DotNetBar.ButtonItem();
            this.btnRefreshMelvora = new DevComponents.DotNetBar.ButtonItem();
            this.btnMelvoraHelp = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonPanelHelp = new DevComponents.DotNetBar.RibbonPanel();
            this.pbHelpLogo = new System.Windows.Forms.PictureBox();
            this.ribbonBarTools = new DevComponents.DotNetBar.RibbonBar();
            this.btnPreferences = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer12 = new DevComponents.DotNetBar.ItemContainer();
            this.btnSettings = new DevComponents.DotNetBar.ButtonItem();
            this.btnExport = new DevComponents.DotNetBar.ButtonItem();
            this.btnImport = new DevComponents.DotNetBar.ButtonItem();
            this.btnLanguage = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBarHelp = new DevComponents.DotNetBar.RibbonBar();
            this.btnHelpGuide1 = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBarProduct = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer11 = new DevComponents.DotNetBar.ItemContainer();
            this.btnActivateLicense1 = new DevComponents.DotNetBar.ButtonItem();
            this.btnDeactivateLicense1 = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer18 = new DevComponents.DotNetBar.ItemContainer();
            this.btnCheckforUpdates1 = new DevComponents.DotNetBar.ButtonItem();
            this.btnSupport1 = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer19 = new DevComponents.DotNetBar.ItemContainer();
            this.btnOrder1 = new DevComponents.DotNetBar.ButtonItem();
            this.btnAbout1 = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonTabItmHome = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribbonTabItmView = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribbonTabItemAdvance = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribbonTabItemCollaborate = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribbonTabItemHelp = new DevComponents.DotNetBar.RibbonTabItem();
            this.office2007StartButton1 = new DevComponents.DotNetBar.Office2007StartButton();
            this.itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer2 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer3 = new DevComponents.DotNetBar.ItemContainer();
            this.btnMnuOpen = new DevComponents.DotNetBar.ButtonItem();
            this.btnConvert = new DevComponents.DotNetBar.ButtonItem();
            this.btnConvertSingleFile = new DevComponents.DotNetBar.ButtonItem();
            this.btnConvertMultipleFiles = new DevComponents.DotNetBar.ButtonItem();
            this.btnMnuSave = new DevComponents.DotNetBar.ButtonItem();
            this.btnMnuPrint = new DevComponents.DotNetBar.ButtonItem();
            this.btnMnuClose = new DevComponents.DotNetBar.ButtonItem();
            this.btnHelp = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer4 = new DevComponents.DotNetBar.ItemContainer();
            this.btnHelpGuide = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem8 = new DevComponents.DotNetBar.LabelItem();
            this.btnOrder = new DevComponents.DotNetBar.ButtonItem();
            this.btnActivateLicense = new DevComponents.DotNetBar.ButtonItem();
            this.btnDeactivateLicense = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem9 = new DevComponents.DotNetBar.LabelItem();
            this.btnSupport = new DevComponents.DotNetBar.ButtonItem();
            this.btnCheckforUpdates = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem10 = new DevComponents.DotNetBar.LabelItem();
            this.btnAbout = new DevComponents.DotNetBar.ButtonItem();
            this.itmConMnuRecentDoc = new DevComponents.DotNetBar.ItemContainer();
            this.lblRecentDocuments = new DevComponents.DotNetBar.LabelItem();
            this.itemContainer5 = new DevComponents.DotNetBar.ItemContainer();
            this.btnStyle = new DevComponents.DotNetBar.ButtonItem();
            this.buttonStyleOffice2007Blue = new DevComponents.DotNetBar.ButtonItem();
            this.buttonStyleOffice2007Black = new DevComponents.DotNetBar.ButtonItem();
            this.buttonStyleOffice2007Silver = new DevComponents.DotNetBar.ButtonItem();
            this.buttonStyleOffice2010Blue = new DevComponents.DotNetBar.ButtonItem();
            this.buttonStyleOffice2010Black = new DevComponents.DotNetBar.ButtonItem();
            this.buttonStyleOffice2010Silver = new DevComponents.DotNetBar.ButtonItem();
            this.buttonWindows7Blue = new DevComponents.DotNetBar.ButtonItem();
            this.btnVistaGlassStyle = new DevComponents.DotNetBar.ButtonItem();
            this.buttonStyleCustom = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.btnMnuExit = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSave = new DevComponents.DotNetBar.ButtonItem();
            this.qatCustomizeItem1 = new DevComponents.DotNetBar.QatCustomizeItem();
            this.statusBar = new DevComponents.DotNetBar.Bar();
            this.btnDocProperties = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem6 = new DevComponents.DotNetBar.LabelItem();
            this.progressBarItem1 = new DevComponents.DotNetBar.ProgressBarItem();
            this.itemContainer15 = new DevComponents.DotNetBar.ItemContainer();
            this.sbBtnBack = new DevComponents.DotNetBar.ButtonItem();
            this.sbTextPageStatus = new DevComponents.DotNetBar.TextBoxItem();
            this.sbBtnNext = new DevComponents.DotNetBar.ButtonItem();
            this.sbBtnActualSize = new DevComponents.DotNetBar.ButtonItem();
            this.sbZoomSlider = new DevComponents.DotNetBar.SliderItem();
            this.tabStrpMain = new DevComponents.DotNetBar.TabStrip();
            this.superTooltip = new DevComponents.DotNetBar.SuperTooltip();
            this.superTooltipSigField = new DevComponents.DotNetBar.SuperTooltip();
            this.PSSOperationWorker = new System.ComponentModel.BackgroundWorker();
            this.LicenseValidationWorker = new System.ComponentModel.BackgroundWorker();
            this.PSSOperationWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.PSSOperationWorker_DoWork);
            this.LicenseValidationWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.LicenseValidationWorker_DoWork);
            this.buttonCut = new DevComponents.DotNetBar.ButtonItem();
            this.buttonCopy = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem55 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem3 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem4 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem5 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem6 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem7 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonVistaGlass = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
            this.labelItem3 = new DevComponents.DotNetBar.LabelItem();
            this.labelItem4 = new DevComponents.DotNetBar.LabelItem();
            this.labelItem5 = new DevComponents.DotNetBar.LabelItem();
            this.itemContainer6 = new DevComponents.DotNetBar.ItemContainer();
            this.tabItem1 = new DevComponents.DotNetBar.TabItem();
            this.tabItem2 = new DevComponents.DotNetBar.TabItem();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.ribbonMain.SuspendLayout();
            this.ribbonPnlHome.SuspendLayout();
            this.ribbonPnlView.SuspendLayout();
            this.ribbonPanel2.SuspendLayout();
            this.ribbonPanel1.SuspendLayout();
            this.ribbonPanelHelp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHomeLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbViewLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFormsLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCollaborationLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelpLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonMain
            // 
            this.ribbonMain.Controls.Add(this.ribbonPnlHome);
            this.ribbonMain.Controls.Add(this.ribbonPnlView);
            this.ribbonMain.Controls.Add(this.ribbonPanel2);
            this.ribbonMain.Controls.Add(this.ribbonPanel1);
            this.ribbonMain.Controls.Add(this.ribbonPanelHelp);
            this.ribbonMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonMain.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.ribbonTabItmHome,
            this.ribbonTabItmView,
            this.ribbonTabItemAdvance,
            this.ribbonTabItemCollaborate,
            this.ribbonTabItemHelp});
            this.ribbonMain.Location = new System.Drawing.Point(0, 0);
            this.ribbonMain.Name = "ribbonMain";
            this.ribbonMain.QuickToolbarItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.office2007StartButton1,
            this.buttonSave,
            this.qatCustomizeItem1});
            this.ribbonMain.Size = new System.Drawing.Size(1024, 154);
            this.ribbonMain.TabIndex = 0;
            this.ribbonMain.Text = "ribbonMain";
            // 
            // ribbonPnlHome
            // 
            this.ribbonPnlHome.Controls.Add(this.pbHomeLogo);
            this.ribbonPnlHome.Controls.Add(this.ribbonBarDocument);
            this.ribbonPnlHome.Controls.Add(this.ribbonBarComment);
            this.ribbonPnlHome.Controls.Add(this.rbnFileSign);
            this.ribbonPnlHome.Controls.Add(this.ribbonBarSignSeal);
            this.ribbonPnlHome.Controls.Add(this.ribbonBarHome);
            this.ribbonPnlHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPnlHome.Location = new System.Drawing.Point(0, 56);
            this.ribbonPnlHome.Name = "ribbonPnlHome";
            this.ribbonPnlHome.Size = new System.Drawing.Size(1024, 96);
            this.ribbonPnlHome.TabIndex = 1;
            // 
            // pbHomeLogo
            // 
            this.pbHomeLogo.BackColor = System.Drawing.Color.Transparent;
            this.pbHomeLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbHomeLogo.Location = new System.Drawing.Point(914, 8);
            this.pbHomeLogo.Name = "pbHomeLogo";
            this.pbHomeLogo.Size = new System.Drawing.Size(100, 80);
            this.pbHomeLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbHomeLogo.TabIndex = 2;
            this.pbHomeLogo.TabStop = false;
            this.pbHomeLogo.Click += new System.EventHandler(this.pbLogo_Click);
            // 
            // ribbonBarHome
            // 
            this.ribbonBarHome.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarHome.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnNew,
            this.btnOpen,
            this.btnSave,
            this.btnSaveAs,
            this.btnRecentFiles,
            this.btnPrint,
            this.btnEmail,
            this.btnConvertToPDF});
            this.ribbonBarHome.Location = new System.Drawing.Point(0, 0);
            this.ribbonBarHome.Name = "ribbonBarHome";
            this.ribbonBarHome.Size = new System.Drawing.Size(400, 96);
            this.ribbonBarHome.TabIndex = 3;
            this.ribbonBarHome.Text = "Files";
            // 
            // btnNew
            // 
            this.btnNew.Name = "btnNew";
            this.btnNew.Text = "New";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnOpenPdf,
            this.btnOpenPdfFromUrl});
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += new System.EventHandler(this.OpenPdf);
            // 
            // btnOpenPdf
            // 
            this.btnOpenPdf.Name = "btnOpenPdf";
            this.btnOpenPdf.Text = "Open PDF";
            this.btnOpenPdf.Click += new System.EventHandler(this.OpenPdf);
            // 
            // btnOpenPdfFromUrl
            // 
            this.btnOpenPdfFromUrl.Name = "btnOpenPdfFromUrl";
            this.btnOpenPdfFromUrl.Text = "Open PDF from URL";
            // 
            // btnSave
            // 
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Text = "Save As";
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // btnRecentFiles
            // 
            this.btnRecentFiles.Name = "btnRecentFiles";
            this.btnRecentFiles.Text = "Recent Files";
            this.btnRecentFiles.Click += new System.EventHandler(this.btnRecentFiles_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Text = "Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnEmail
            // 
            this.btnEmail.Name = "btnEmail";
            this.btnEmail.Text = "Email";
            this.btnEmail.Click += new System.EventHandler(this.btnEmail_Click);
            // 
            // btnConvertToPDF
            // 
            this.btnConvertToPDF.Name = "btnConvertToPDF";
            this.btnConvertToPDF.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnConvertSingleFileToPDF,
            this.btnConvertMultipleFilesToPDF});
            this.btnConvertToPDF.Text = "Convert to PDF";
            this.btnConvertToPDF.Click += new System.EventHandler(this.btnConvertMultipleFiles_Click);
            // 
            // btnConvertSingleFileToPDF
            // 
            this.btnConvertSingleFileToPDF.Name = "btnConvertSingleFileToPDF";
            this.btnConvertSingleFileToPDF.Text = "Single File";
            this.btnConvertSingleFileToPDF.Click += new System.EventHandler(this.btnConvertSingleFile_Click);
            // 
            // btnConvertMultipleFilesToPDF
            // 
            this.btnConvertMultipleFilesToPDF.Name = "btnConvertMultipleFilesToPDF";
            this.btnConvertMultipleFilesToPDF.Text = "Multiple Files";
            this.btnConvertMultipleFilesToPDF.Click += new System.EventHandler(this.btnConvertMultipleFiles_Click);
            // 
            // ribbonBarSignSeal
            // 
            this.ribbonBarSignSeal.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarSignSeal.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer7});
            this.ribbonBarSignSeal.Location = new System.Drawing.Point(400, 0);
            this.ribbonBarSignSeal.Name = "ribbonBarSignSeal";
            this.ribbonBarSignSeal.Size = new System.Drawing.Size(250, 96);
            this.ribbonBarSignSeal.TabIndex = 4;
            this.ribbonBarSignSeal.Text = "Sign and Seal";
            // 
            // itemContainer7
            // 
            this.itemContainer7.Name = "itemContainer7";
            this.itemContainer7.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnSign,
            this.btnSeal,
            this.btnSignSeal,
            this.btnOneClickSign,
            this.btnVerifySig});
            // 
            // btnSign
            // 
            this.btnSign.Name = "btnSign";
            this.btnSign.Text = "Sign";
            this.btnSign.Click += new System.EventHandler(this.btnSign_Click);
            // 
            // btnSeal
            // 
            this.btnSeal.Name = "btnSeal";
            this.btnSeal.Text = "Seal";
            this.btnSeal.Click += new System.EventHandler(this.btnSeal_Click);
            // 
            // btnSignSeal
            // 
            this.btnSignSeal.Name = "btnSignSeal";
            this.btnSignSeal.Text = "Sign and Seal";
            this.btnSignSeal.Click += new System.EventHandler(this.btnSignSeal_Click);
            // 
            // btnOneClickSign
            // 
            this.btnOneClickSign.Name = "btnOneClickSign";
            this.btnOneClickSign.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem9});
            this.btnOneClickSign.Text = "One Click Sign";
            this.btnOneClickSign.Click += new System.EventHandler(this.btnClickOnce_Click);
            this.btnOneClickSign.PopupOpen += this.btnOneClickSign_PopupOpen;
            // 
            // buttonItem9
            // 
            this.buttonItem9.Name = "buttonItem9";
            this.buttonItem9.Text = "buttonItem9";
            // 
            // btnVerifySig
            // 
            this.btnVerifySig.Name = "btnVerifySig";
            this.btnVerifySig.Text = "Verify Signatures";
            this.btnVerifySig.Click += new System.EventHandler(this.btnVerifySig_Click);
            // 
            // rbnFileSign
            // 
            this.rbnFileSign.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbnFileSign.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCreateFileSign,
            this.btnOpenFileSign});
            this.rbnFileSign.Location = new System.Drawing.Point(650, 0);
            this.rbnFileSign.Name = "rbnFileSign";
            this.rbnFileSign.Size = new System.Drawing.Size(120, 96);
            this.rbnFileSign.TabIndex = 5;
            this.rbnFileSign.Text = "File Sign and Seal";
            // 
            // btnCreateFileSign
            // 
            this.btnCreateFileSign.Name = "btnCreateFileSign";
            this.btnCreateFileSign.Text = "Create File Sign and Seal";
            this.btnCreateFileSign.Click += new System.EventHandler(this.btnCreateFileSign_Click);
            // 
            // btnOpenFileSign
            // 
            this.btnOpenFileSign.Name = "btnOpenFileSign";
            this.btnOpenFileSign.Text = "Open File Sign and Seal";
            this.btnOpenFileSign.Click += new System.EventHandler(this.btnOpenFileSign_Click);
            // 
            // ribbonBarComment
            // 
            this.ribbonBarComment.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarComment.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer16});
            this.ribbonBarComment.Location = new System.Drawing.Point(770, 0);
            this.ribbonBarComment.Name = "ribbonBarComment";
            this.ribbonBarComment.Size = new System.Drawing.Size(200, 96);
            this.ribbonBarComment.TabIndex = 6;
            this.ribbonBarComment.Text = "Comments";
            // 
            // itemContainer16
            // 
            this.itemContainer16.Name = "itemContainer16";
            this.itemContainer16.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnStickyNote,
            this.btnStamp,
            this.btnAttachFile,
            this.btnAddInkStamp});
            // 
            // btnStickyNote
            // 
            this.btnStickyNote.Name = "btnStickyNote";
            this.btnStickyNote.Text = "Sticky Note";
            this.btnStickyNote.Click += new System.EventHandler(this.btnStickyNote_Click);
            // 
            // btnStamp
            // 
            this.btnStamp.Name = "btnStamp";
            this.btnStamp.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lblItemStandardStamp,
            this.galleryContainer1,
            this.lblItemCustomStamp,
            this.galleryContainer2,
            this.biManageStamps,
            this.biCreateCustomStamp});
            this.btnStamp.Text = "Stamp";
            this.btnStamp.Click += new System.EventHandler(this.btnStamp_Click);
            this.btnStamp.PopupOpen += this.btnStamp_PopupOpen;
            // 
            // lblItemStandardStamp
            // 
            this.lblItemStandardStamp.Name = "lblItemStandardStamp";
            this.lblItemStandardStamp.Text = "Standard Stamps";
            // 
            // galleryContainer1
            // 
            this.galleryContainer1.Name = "galleryContainer1";
            // 
            // galleryGroupStandard
            // 
            this.galleryGroupStandard.Name = "galleryGroupStandard";
            this.galleryGroupStandard.Text = "Standard";
            // 
            // lblItemCustomStamp
            // 
            this.lblItemCustomStamp.Name = "lblItemCustomStamp";
            this.lblItemCustomStamp.Text = "Custom Stamps";
            // 
            // galleryContainer2
            // 
            this.galleryContainer2.Name = "galleryContainer2";
            // 
            // galleryGroupCustom
            // 
            this.galleryGroupCustom.Name = "galleryGroupCustom";
            this.galleryGroupCustom.Text = "Custom";
            // 
            // biManageStamps
            // 
            this.biManageStamps.Name = "biManageStamps";
            this.biManageStamps.Text = "Manage Stamps";
            this.biManageStamps.Click += new System.EventHandler(this.biManageStamps_Click);
            // 
            // biCreateCustomStamp
            // 
            this.biCreateCustomStamp.Name = "biCreateCustomStamp";
            this.biCreateCustomStamp.Text = "Create Custom Stamp";
            this.biCreateCustomStamp.Click += new System.EventHandler(this.biCreateCustomStamp_Click);
            // 
            // btnAttachFile
            // 
            this.btnAttachFile.Name = "btnAttachFile";
            this.btnAttachFile.Text = "Attach File";
            this.btnAttachFile.Click += new System.EventHandler(this.btnAttachFile_Click);
            // 
            // btnAddInkStamp
            // 
            this.btnAddInkStamp.Name = "btnAddInkStamp";
            this.btnAddInkStamp.Text = "Add Ink Stamp";
            this.btnAddInkStamp.Click += new System.EventHandler(this.biAddInkStamp_Click);
            // 
            // ribbonBarDocument
            // 
            this.ribbonBarDocument.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarDocument.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer17});
            this.ribbonBarDocument.Location = new System.Drawing.Point(970, 0);
            this.ribbonBarDocument.Name = "ribbonBarDocument";
            this.ribbonBarDocument.Size = new System.Drawing.Size(300, 96);
            this.ribbonBarDocument.TabIndex = 7;
            this.ribbonBarDocument.Text = "Document";
            // 
            // itemContainer17
            // 
            this.itemContainer17.Name = "itemContainer17";
            this.itemContainer17.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnWatermark,
            this.btnRotateLeft,
            this.btnRotateRight,
            this.btnMergeFiles,
            this.btnExportPdfAsImages,
            this.btnCreatePDFFromScan});
            // 
            // btnWatermark
            // 
            this.btnWatermark.Name = "btnWatermark";
            this.btnWatermark.Text = "Watermark";
            this.btnWatermark.Click += new System.EventHandler(this.btnWatermark_Click);
            // 
            // btnRotateLeft
            // 
            this.btnRotateLeft.Name = "btnRotateLeft";
            this.btnRotateLeft.Text = "Rotate Left";
            this.btnRotateLeft.Click += new System.EventHandler(this.btnRotateLeft_Click);
            // 
            // btnRotateRight
            // 
            this.btnRotateRight.Name = "btnRotateRight";
            this.btnRotateRight.Text = "Rotate Right";
            this.btnRotateRight.Click += new System.EventHandler(this.btnRotateRight_Click);
            // 
            // btnMergeFiles
            // 
            this.btnMergeFiles.Name = "btnMergeFiles";
            this.btnMergeFiles.Text = "Merge Files";
            // 
            // btnExportPdfAsImages
            // 
            this.btnExportPdfAsImages.Name = "btnExportPdfAsImages";
            this.btnExportPdfAsImages.Text = "Export PDF as Images";
            this.btnExportPdfAsImages.Click += new System.EventHandler(this.btnExportPdfAsImages_Click);
            // 
            // btnCreatePDFFromScan
            // 
            this.btnCreatePDFFromScan.Name = "btnCreatePDFFromScan";
            this.btnCreatePDFFromScan.Text = "Create PDF from Scan";
            // 
            // ribbonPnlView
            // 
            this.ribbonPnlView.Controls.Add(this.pbViewLogo);
            this.ribbonPnlView.Controls.Add(this.ribbonBarFind);
            this.ribbonPnlView.Controls.Add(this.ribbonBarPageFit);
            this.ribbonPnlView.Controls.Add(this.ribbonBarZoom);
            this.ribbonPnlView.Controls.Add(this.ribbonBarNav);
            this.ribbonPnlView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPnlView.Location = new System.Drawing.Point(0, 56);
            this.ribbonPnlView.Name = "ribbonPnlView";
            this.ribbonPnlView.Size = new System.Drawing.Size(1024, 96);
            this.ribbonPnlView.TabIndex = 8;
            this.ribbonPnlView.Visible = false;
            // 
            // pbViewLogo
            // 
            this.pbViewLogo.BackColor = System.Drawing.Color.Transparent;
            this.pbViewLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbViewLogo.Location = new System.Drawing.Point(914, 8);
            this.pbViewLogo.Name = "pbViewLogo";
            this.pbViewLogo.Size = new System.Drawing.Size(100, 80);
            this.pbViewLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbViewLogo.TabIndex = 9;
            this.pbViewLogo.TabStop = false;
            this.pbViewLogo.Click += new System.EventHandler(this.pbLogo_Click);
            // 
            // ribbonBarNav
            // 
            this.ribbonBarNav.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarNav.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer14});
            this.ribbonBarNav.Location = new System.Drawing.Point(0, 0);
            this.ribbonBarNav.Name = "ribbonBarNav";
            this.ribbonBarNav.Size = new System.Drawing.Size(160, 96);
            this.ribbonBarNav.TabIndex = 10;
            this.ribbonBarNav.Text = "Navigation";
            // 
            // itemContainer14
            // 
            this.itemContainer14.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer14.Name = "itemContainer14";
            this.itemContainer14.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer8,
            this.btnHandTool});
            // 
            // itemContainer8
            // 
            this.itemContainer8.Name = "itemContainer8";
            this.itemContainer8.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnBack,
            this.lblPage,
            this.btnNext});
            // 
            // btnBack
            // 
            this.btnBack.Name = "btnBack";
            this.btnBack.Text = "Back";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // lblPage
            // 
            this.lblPage.Name = "lblPage";
            this.lblPage.Text = "Page 0/0";
            // 
            // btnNext
            // 
            this.btnNext.Name = "btnNext";
            this.btnNext.Text = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnHandTool
            // 
            this.btnHandTool.Name = "btnHandTool";
            this.btnHandTool.Text = "Hand Tool";
            this.btnHandTool.Click += new System.EventHandler(this.btnHandTool_Click);
            // 
            // ribbonBarZoom
            // 
            this.ribbonBarZoom.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarZoom.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer10});
            this.ribbonBarZoom.Location = new System.Drawing.Point(160, 0);
            this.ribbonBarZoom.Name = "ribbonBarZoom";
            this.ribbonBarZoom.Size = new System.Drawing.Size(90, 96);
            this.ribbonBarZoom.TabIndex = 11;
            this.ribbonBarZoom.Text = "Zoom";
            // 
            // itemContainer10
            // 
            this.itemContainer10.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer10.Name = "itemContainer10";
            this.itemContainer10.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnZoomIn,
            this.btnZoomOut});
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Text = "Zoom In";
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Text = "Zoom Out";
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // ribbonBarPageFit
            // 
            this.ribbonBarPageFit.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarPageFit.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer13,
            this.btnFullscreen});
            this.ribbonBarPageFit.Location = new System.Drawing.Point(250, 0);
            this.ribbonBarPageFit.Name = "ribbonBarPageFit";
            this.ribbonBarPageFit.Size = new System.Drawing.Size(160, 96);
            this.ribbonBarPageFit.TabIndex = 12;
            this.ribbonBarPageFit.Text = "Page Fit";
            // 
            // itemContainer13
            // 
            this.itemContainer13.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer13.Name = "itemContainer13";
            this.itemContainer13.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnActualSize,
            this.btnCustomZoom});
            // 
            // btnActualSize
            // 
            this.btnActualSize.Name = "btnActualSize";
            this.btnActualSize.Text = "Actual Size";
            this.btnActualSize.Click += new System.EventHandler(this.btnActualSize_Click);
            // 
            // btnCustomZoom
            // 
            this.btnCustomZoom.Name = "btnCustomZoom";
            this.btnCustomZoom.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btn100Per,
            this.btn200Per,
            this.btn400Per,
            this.btn800Per,
            this.btn1600Per});
            this.btnCustomZoom.Text = "100%";
            // 
            // btn100Per
            // 
            this.btn100Per.Name = "btn100Per";
            this.btn100Per.Tag = 100;
            this.btn100Per.Text = "100%";
            this.btn100Per.Click += new System.EventHandler(this.btnZoomPer_Click);
            // 
            // btn200Per
            // 
            this.btn200Per.Name = "btn200Per";
            this.btn200Per.Tag = 200;
            this.btn200Per.Text = "200%";
            this.btn200Per.Click += new System.EventHandler(this.btnZoomPer_Click);
            // 
            // btn400Per
            // 
            this.btn400Per.Name = "btn400Per";
            this.btn400Per.Tag = 400;
            this.btn400Per.Text = "400%";
            this.btn400Per.Click += new System.EventHandler(this.btnZoomPer_Click);
            // 
            // btn800Per
            // 
            this.btn800Per.Name = "btn800Per";
            this.btn800Per.Tag = 800;
            this.btn800Per.Text = "800%";
            this.btn800Per.Click += new System.EventHandler(this.btnZoomPer_Click);
            // 
            // btn1600Per
            // 
            this.btn1600Per.Name = "btn1600Per";
            this.btn1600Per.Tag = 1600;
            this.btn1600Per.Text = "1600%";
            this.btn1600Per.Click += new System.EventHandler(this.btnZoomPer_Click);
            // 
            // btnFullscreen
            // 
            this.btnFullscreen.Name = "btnFullscreen";
            this.btnFullscreen.Text = "Fullscreen";
            this.btnFullscreen.Click += new System.EventHandler(this.btnFullscreen_Click);
            // 
            // ribbonBarFind
            // 
            this.ribbonBarFind.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarFind.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnHistoryViewer,
            this.itemContainer9});
            this.ribbonBarFind.Location = new System.Drawing.Point(410, 0);
            this.ribbonBarFind.Name = "ribbonBarFind";
            this.ribbonBarFind.Size = new System.Drawing.Size(200, 96);
            this.ribbonBarFind.TabIndex = 13;
            this.ribbonBarFind.Text = "Find";
            // 
            // btnHistoryViewer
            // 
            this.btnHistoryViewer.Name = "btnHistoryViewer";
            this.btnHistoryViewer.Text = "History Viewer";
            this.btnHistoryViewer.Click += new System.EventHandler(this.btnHistoryViewer_Click);
            // 
            // itemContainer9
            // 
            this.itemContainer9.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer9.Name = "itemContainer9";
            this.itemContainer9.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.chkThumbnails,
            this.chkBookmarks,
            this.chkSignature});
            // 
            // chkThumbnails
            // 
            this.chkThumbnails.Name = "chkThumbnails";
            this.chkThumbnails.Text = "Thumbnails";
            this.chkThumbnails.CheckedChanged += this.chkThumbnails_CheckedChanged;
            // 
            // chkBookmarks
            // 
            this.chkBookmarks.Name = "chkBookmarks";
            this.chkBookmarks.Text = "Bookmarks";
            this.chkBookmarks.CheckedChanged += this.chkBookmarks_CheckedChanged;
            // 
            // chkSignature
            // 
            this.chkSignature.Name = "chkSignature";
            this.chkSignature.Text = "Signatures";
            this.chkSignature.CheckedChanged += this.chkSignature_CheckedChanged;
            // 
            // ribbonPanel2
            // 
            this.ribbonPanel2.Controls.Add(this.pbFormsLogo);
            this.ribbonPanel2.Controls.Add(this.ribbonBarPKI);
            this.ribbonPanel2.Controls.Add(this.ribbonBarDesign);
            this.ribbonPanel2.Controls.Add(this.rbnFields);
            this.ribbonPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanel2.Location = new System.Drawing.Point(0, 56);
            this.ribbonPanel2.Name = "ribbonPanel2";
            this.ribbonPanel2.Size = new System.Drawing.Size(1024, 96);
            this.ribbonPanel2.TabIndex = 14;
            this.ribbonPanel2.Visible = false;
            // 
            // pbFormsLogo
            // 
            this.pbFormsLogo.BackColor = System.Drawing.Color.Transparent;
            this.pbFormsLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbFormsLogo.Location = new System.Drawing.Point(914, 8);
            this.pbFormsLogo.Name = "pbFormsLogo";
            this.pbFormsLogo.Size = new System.Drawing.Size(100, 80);
            this.pbFormsLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbFormsLogo.TabIndex = 15;
            this.pbFormsLogo.TabStop = false;
            this.pbFormsLogo.Click += new System.EventHandler(this.pbLogo_Click);
            // 
            // rbnFields
            // 
            this.rbnFields.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbnFields.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnTextField,
            this.btnCheckBox,
            this.btnRadiobox,
            this.btnComboBox,
            this.btnListBox,
            this.btnSubmitButton,
            this.btnSigField});
            this.rbnFields.Location = new System.Drawing.Point(0, 0);
            this.rbnFields.Name = "rbnFields";
            this.rbnFields.Size = new System.Drawing.Size(380, 96);
            this.rbnFields.TabIndex = 16;
            this.rbnFields.Text = "Fields";
            // 
            // btnTextField
            // 
            this.btnTextField.Name = "btnTextField";
            this.btnTextField.Text = "Text Field";
            this.btnTextField.Click += new System.EventHandler(this.btnAddTxtField_Click);
            // 
            // btnCheckBox
            // 
            this.btnCheckBox.Name = "btnCheckBox";
            this.btnCheckBox.Text = "Check Box";
            this.btnCheckBox.Click += new System.EventHandler(this.btnCheckBox_Click);
            // 
            // btnRadiobox
            // 
            this.btnRadiobox.Name = "btnRadiobox";
            this.btnRadiobox.Text = "Radio Box";
            this.btnRadiobox.Click += new System.EventHandler(this.btnRadiobox_Click);
            // 
            // btnComboBox
            // 
            this.btnComboBox.Name = "btnComboBox";
            this.btnComboBox.Text = "Combo Box";
            this.btnComboBox.Click += new System.EventHandler(this.btnComboBox_Click);
            // 
            // btnListBox
            // 
            this.btnListBox.Name = "btnListBox";
            this.btnListBox.Text = "List Box";
            this.btnListBox.Click += new System.EventHandler(this.btnListBox_Click);
            // 
            // btnSubmitButton
            // 
            this.btnSubmitButton.Name = "btnSubmitButton";
            this.btnSubmitButton.Text = "Submit Button";
            this.btnSubmitButton.Click += new System.EventHandler(this.btnButton_Click);
            // 
            // btnSigField
            // 
            this.btnSigField.Name = "btnSigField";
            this.btnSigField.Text = "Signature Field";
            this.btnSigField.Click += new System.EventHandler(this.btnSigField_Click);
            // 
            // ribbonBarDesign
            // 
            this.ribbonBarDesign.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarDesign.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnSignatureAppearance,
            this.btnAddSigField});
            this.ribbonBarDesign.Location = new System.Drawing.Point(380, 0);
            this.ribbonBarDesign.Name = "ribbonBarDesign";
            this.ribbonBarDesign.Size = new System.Drawing.Size(200, 96);
            this.ribbonBarDesign.TabIndex = 17;
            this.ribbonBarDesign.Text = "Design";
            // 
            // btnSignatureAppearance
            // 
            this.btnSignatureAppearance.Name = "btnSignatureAppearance";
            this.btnSignatureAppearance.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnAddAppearance,
            this.btnma,
            this.labelItem7});
            this.btnSignatureAppearance.Text = "Signature Appearance";
            this.btnSignatureAppearance.Click += new System.EventHandler(this.btnSignatureAppearance_Click);
            this.btnSignatureAppearance.PopupOpen += this.btnSignatureAppearance_PopupOpen;
            // 
            // btnAddAppearance
            // 
            this.btnAddAppearance.Name = "btnAddAppearance";
            this.btnAddAppearance.Text = "Add Appearance";
            this.btnAddAppearance.Click += new System.EventHandler(this.btnAddAppearance_Click);
            // 
            // btnma
            // 
            this.btnma.Name = "btnma";
            this.btnma.Text = "Manage Appearances";
            this.btnma.Click += new System.EventHandler(this.btnManageAppearance_Click);
            // 
            // labelItem7
            // 
            this.labelItem7.Name = "labelItem7";
            this.labelItem7.Text = "Appearances";
            // 
            // btnAddSigField
            // 
            this.btnAddSigField.Name = "btnAddSigField";
            this.btnAddSigField.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnManualDrawField,
            this.btnApplySavedBlankField});
            this.btnAddSigField.Text = "Signature Field";
            this.btnAddSigField.PopupOpen += this.btnAddSigField_PopupOpen;
            // 
            // btnManualDrawField
            // 
            this.btnManualDrawField.Name = "btnManualDrawField";
            this.btnManualDrawField.Text = "Manual Draw Field";
            this.btnManualDrawField.Click += new System.EventHandler(this.InsertSignatureField);
            // 
            // btnApplySavedBlankField
            // 
            this.btnApplySavedBlankField.Name = "btnApplySavedBlankField";
            this.btnApplySavedBlankField.Text = "Apply Saved Blank Field";
            // 
            // ribbonBarPKI
            // 
            this.ribbonBarPKI.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarPKI.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnGetCert,
            this.btnNotaryService});
            this.ribbonBarPKI.Location = new System.Drawing.Point(580, 0);
            this.ribbonBarPKI.Name = "ribbonBarPKI";
            this.ribbonBarPKI.Size = new System.Drawing.Size(130, 96);
            this.ribbonBarPKI.TabIndex = 18;
            this.ribbonBarPKI.Text = "PKI";
            // 
            // btnGetCert
            // 
            this.btnGetCert.Name = "btnGetCert";
            this.btnGetCert.Text = "Get Certificate";
            this.btnGetCert.Click += new System.EventHandler(this.btnGetCert_Click);
            // 
            // btnNotaryService
            // 
            this.btnNotaryService.Name = "btnNotaryService";
            this.btnNotaryService.Text = "Notary Service";
            this.btnNotaryService.Click += new System.EventHandler(this.btnNotaryService_Click);
            // 
            // ribbonPanel1
            // 
            this.ribbonPanel1.Controls.Add(this.pbCollaborationLogo);
            this.ribbonPanel1.Controls.Add(this.ribbonBarMelvoRa);
            this.ribbonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanel1.Location = new System.Drawing.Point(0, 56);
            this.ribbonPanel1.Name = "ribbonPanel1";
            this.ribbonPanel1.Size = new System.Drawing.Size(1024, 96);
            this.ribbonPanel1.TabIndex = 19;
            this.ribbonPanel1.Visible = false;
            // 
            // pbCollaborationLogo
            // 
            this.pbCollaborationLogo.BackColor = System.Drawing.Color.Transparent;
            this.pbCollaborationLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbCollaborationLogo.Location = new System.Drawing.Point(914, 8);
            this.pbCollaborationLogo.Name = "pbCollaborationLogo";
            this.pbCollaborationLogo.Size = new System.Drawing.Size(100, 80);
            this.pbCollaborationLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbCollaborationLogo.TabIndex = 20;
            this.pbCollaborationLogo.TabStop = false;
            this.pbCollaborationLogo.Click += new System.EventHandler(this.pbLogo_Click);
            // 
            // ribbonBarMelvoRa
            // 
            this.ribbonBarMelvoRa.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarMelvoRa.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnMelvora,
            this.btnRefreshMelvora,
            this.btnMelvoraHelp});
            this.ribbonBarMelvoRa.Location = new System.Drawing.Point(0, 0);
            this.ribbonBarMelvoRa.Name = "ribbonBarMelvoRa";
            this.ribbonBarMelvoRa.Size = new System.Drawing.Size(200, 96);
            this.ribbonBarMelvoRa.TabIndex = 21;
            this.ribbonBarMelvoRa.Text = "MelvoRa";
            // 
            // btnMelvora
            // 
            this.btnMelvora.Name = "btnMelvora";
            this.btnMelvora.Text = "Melvora";
            this.btnMelvora.Click += new System.EventHandler(this.btnMelvora_Click);
            // 
            // btnRefreshMelvora
            // 
            this.btnRefreshMelvora.Name = "btnRefreshMelvora";
            this.btnRefreshMelvora.Text = "Refresh Melvora";
            this.btnRefreshMelvora.Click += new System.EventHandler(this.btnRefreshMelvora_Click);
            // 
            // btnMelvoraHelp
            // 
            this.btnMelvoraHelp.Name = "btnMelvoraHelp";
            this.btnMelvoraHelp.Text = "Melvora Help";
            // 
            // ribbonPanelHelp
            // 
            this.ribbonPanelHelp.Controls.Add(this.pbHelpLogo);
            this.ribbonPanelHelp.Controls.Add(this.ribbonBarProduct);
            this.ribbonPanelHelp.Controls.Add(this.ribbonBarHelp);
            this.ribbonPanelHelp.Controls.Add(this.ribbonBarTools);
            this.ribbonPanelHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanelHelp.Location = new System.Drawing.Point(0, 56);
            this.ribbonPanelHelp.Name = "ribbonPanelHelp";
            this.ribbonPanelHelp.Size = new System.Drawing.Size(1024, 96);
            this.ribbonPanelHelp.TabIndex = 22;
            this.ribbonPanelHelp.Visible = false;
            // 
            // pbHelpLogo
            // 
            this.pbHelpLogo.BackColor = System.Drawing.Color.Transparent;
            this.pbHelpLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbHelpLogo.Location = new System.Drawing.Point(914, 8);
            this.pbHelpLogo.Name = "pbHelpLogo";
            this.pbHelpLogo.Size = new System.Drawing.Size(100, 80);
            this.pbHelpLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbHelpLogo.TabIndex = 23;
            this.pbHelpLogo.TabStop = false;
            this.pbHelpLogo.Click += new System.EventHandler(this.pbLogo_Click);
            // 
            // ribbonBarTools
            // 
            this.ribbonBarTools.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarTools.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnPreferences,
            this.itemContainer12});
            this.ribbonBarTools.Location = new System.Drawing.Point(0, 0);
            this.ribbonBarTools.Name = "ribbonBarTools";
            this.ribbonBarTools.Size = new System.Drawing.Size(180, 96);
            this.ribbonBarTools.TabIndex = 24;
            this.ribbonBarTools.Text = "Tools";
            // 
            // btnPreferences
            // 
            this.btnPreferences.Name = "btnPreferences";
            this.btnPreferences.Text = "Preferences";
            this.btnPreferences.Click += new System.EventHandler(this.btnPreferences_Click);
            // 
            // itemContainer12
            // 
            this.itemContainer12.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer12.Name = "itemContainer12";
            this.itemContainer12.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnSettings,
            this.btnLanguage});
            // 
            // btnSettings
            // 
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnExport,
            this.btnImport});
            this.btnSettings.Text = "Settings";
            // 
            // btnExport
            // 
            this.btnExport.Name = "btnExport";
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnImport
            // 
            this.btnImport.Name = "btnImport";
            this.btnImport.Text = "Import";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnLanguage
            // 
            this.btnLanguage.Name = "btnLanguage";
            this.btnLanguage.Text = "Language";
            this.btnLanguage.Click += new System.EventHandler(this.btnLanguage_Click);
            // 
            // ribbonBarHelp
            // 
            this.ribbonBarHelp.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarHelp.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnHelpGuide1});
            this.ribbonBarHelp.Location = new System.Drawing.Point(180, 0);
            this.ribbonBarHelp.Name = "ribbonBarHelp";
            this.ribbonBarHelp.Size = new System.Drawing.Size(70, 96);
            this.ribbonBarHelp.TabIndex = 25;
            this.ribbonBarHelp.Text = "Help";
            // 
            // btnHelpGuide1
            // 
            this.btnHelpGuide1.Name = "btnHelpGuide1";
            this.btnHelpGuide1.Text = "Help Guide";
            this.btnHelpGuide1.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // ribbonBarProduct
            // 
            this.ribbonBarProduct.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarProduct.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer11,
            this.itemContainer18,
            this.itemContainer19});
            this.ribbonBarProduct.Location = new System.Drawing.Point(250, 0);
            this.ribbonBarProduct.Name = "ribbonBarProduct";
            this.ribbonBarProduct.Size = new System.Drawing.Size(330, 96);
            this.ribbonBarProduct.TabIndex = 26;
            this.ribbonBarProduct.Text = "Product";
            // 
            // itemContainer11
            // 
            this.itemContainer11.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer11.Name = "itemContainer11";
            this.itemContainer11.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnActivateLicense1,
            this.btnDeactivateLicense1});
            // 
            // btnActivateLicense1
            // 
            this.btnActivateLicense1.Name = "btnActivateLicense1";
            this.btnActivateLicense1.Text = "Activate License";
            this.btnActivateLicense1.Click += new System.EventHandler(this.btnActivateLicense_Click);
            // 
            // btnDeactivateLicense1
            // 
            this.btnDeactivateLicense1.Name = "btnDeactivateLicense1";
            this.btnDeactivateLicense1.Text = "Deactivate License";
            this.btnDeactivateLicense1.Click += new System.EventHandler(this.btnDeactivateLicense_Click);
            // 
            // itemContainer18
            // 
            this.itemContainer18.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer18.Name = "itemContainer18";
            this.itemContainer18.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCheckforUpdates1,
            this.btnSupport1});
            // 
            // btnCheckforUpdates1
            // 
            this.btnCheckforUpdates1.Name = "btnCheckforUpdates1";
            this.btnCheckforUpdates1.Text = "Check for Updates";
            this.btnCheckforUpdates1.Click += new System.EventHandler(this.btnCheckforUpdates_Click);
            // 
            // btnSupport1
            // 
            this.btnSupport1.Name = "btnSupport1";
            this.btnSupport1.Text = "Support";
            this.btnSupport1.Click += new System.EventHandler(this.btnFeedBack_Click);
            // 
            // itemContainer19
            // 
            this.itemContainer19.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer19.Name = "itemContainer19";
            this.itemContainer19.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnOrder1,
            this.btnAbout1});
            // 
            // btnOrder1
            // 
            this.btnOrder1.Name = "btnOrder1";
            this.btnOrder1.Text = "Order";
            this.btnOrder1.Click += new System.EventHandler(this.btnOrder_Click);
            // 
            // btnAbout1
            // 
            this.btnAbout1.Name = "btnAbout1";
            this.btnAbout1.Text = "About";
            this.btnAbout1.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // ribbonTabItmHome
            // 
            this.ribbonTabItmHome.Name = "ribbonTabItmHome";
            this.ribbonTabItmHome.Panel = this.ribbonPnlHome;
            this.ribbonTabItmHome.Text = "Home";
            // 
            // ribbonTabItmView
            // 
            this.ribbonTabItmView.Name = "ribbonTabItmView";
            this.ribbonTabItmView.Panel = this.ribbonPnlView;
            this.ribbonTabItmView.Text = "View";
            // 
            // ribbonTabItemAdvance
            // 
            this.ribbonTabItemAdvance.Name = "ribbonTabItemAdvance";
            this.ribbonTabItemAdvance.Panel = this.ribbonPanel2;
            this.ribbonTabItemAdvance.Text = "Forms";
            // 
            // ribbonTabItemCollaborate
            // 
            this.ribbonTabItemCollaborate.Name = "ribbonTabItemCollaborate";
            this.ribbonTabItemCollaborate.Panel = this.ribbonPanel1;
            this.ribbonTabItemCollaborate.Text = "Collaborate";
            // 
            // ribbonTabItemHelp
            // 
            this.ribbonTabItemHelp.Name = "ribbonTabItemHelp";
            this.ribbonTabItemHelp.Panel = this.ribbonPanelHelp;
            this.ribbonTabItemHelp.Text = "Help";
            // 
            // office2007StartButton1
            // 
            this.office2007StartButton1.CanCustomize = false;
            this.office2007StartButton1.Name = "office2007StartButton1";
            this.office2007StartButton1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer1});
            this.office2007StartButton1.Text = "File";
            // 
            // itemContainer1
            // 
            this.itemContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer1.Name = "itemContainer1";
            this.itemContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer2,
            this.itemContainer5});
            // 
            // itemContainer2
            // 
            this.itemContainer2.Name = "itemContainer2";
            this.itemContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer3,
            this.itmConMnuRecentDoc});
            // 
            // itemContainer3
            // 
            this.itemContainer3.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer3.Name = "itemContainer3";
            this.itemContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnMnuOpen,
            this.btnConvert,
            this.btnMnuSave,
            this.btnMnuPrint,
            this.btnMnuClose,
            this.btnHelp});
            // 
            // btnMnuOpen
            // 
            this.btnMnuOpen.Name = "btnMnuOpen";
            this.btnMnuOpen.Text = "Open";
            this.btnMnuOpen.Click += new System.EventHandler(this.OpenPdf);
            // 
            // btnConvert
            // 
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnConvertSingleFile,
            this.btnConvertMultipleFiles});
            this.btnConvert.Text = "Convert";
            this.btnConvert.Click += new System.EventHandler(this.btnConvertMultipleFiles_Click);
            // 
            // btnConvertSingleFile
            // 
            this.btnConvertSingleFile.Name = "btnConvertSingleFile";
            this.btnConvertSingleFile.Text = "Single File";
            this.btnConvertSingleFile.Click += new System.EventHandler(this.btnConvertSingleFile_Click);
            // 
            // btnConvertMultipleFiles
            // 
            this.btnConvertMultipleFiles.Name = "btnConvertMultipleFiles";
            this.btnConvertMultipleFiles.Text = "Multiple Files";
            this.btnConvertMultipleFiles.Click += new System.EventHandler(this.btnConvertMultipleFiles_Click);
            // 
            // btnMnuSave
            // 
            this.btnMnuSave.Name = "btnMnuSave";
            this.btnMnuSave.Text = "Save";
            this.btnMnuSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnMnuPrint
            // 
            this.btnMnuPrint.Name = "btnMnuPrint";
            this.btnMnuPrint.Text = "Print";
            this.btnMnuPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnMnuClose
            // 
            this.btnMnuClose.Name = "btnMnuClose";
            this.btnMnuClose.Text = "Close";
            this.btnMnuClose.Click += new System.EventHandler(this.btnMnuClose_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer4});
            this.btnHelp.Text = "Help";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // itemContainer4
            // 
            this.itemContainer4.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer4.Name = "itemContainer4";
            this.itemContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnHelpGuide,
            this.labelItem8,
            this.btnOrder,
            this.btnActivateLicense,
            this.btnDeactivateLicense,
            this.labelItem9,
            this.btnSupport,
            this.btnCheckforUpdates,
            this.labelItem10,
            this.btnAbout});
            // 
            // btnHelpGuide
            // 
            this.btnHelpGuide.Name = "btnHelpGuide";
            this.btnHelpGuide.Text = "Help Guide";
            this.btnHelpGuide.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // labelItem8
            // 
            this.labelItem8.Name = "labelItem8";
            this.labelItem8.Text = "Product";
            // 
            // btnOrder
            // 
            this.btnOrder.Name = "btnOrder";
            this.btnOrder.Text = "Order";
            this.btnOrder.Click += new System.EventHandler(this.btnOrder_Click);
            // 
            // btnActivateLicense
            // 
            this.btnActivateLicense.Name = "btnActivateLicense";
            this.btnActivateLicense.Text = "Activate License";
            this.btnActivateLicense.Click += new System.EventHandler(this.btnActivateLicense_Click);
            // 
            // btnDeactivateLicense
            // 
            this.btnDeactivateLicense.Name = "btnDeactivateLicense";
            this.btnDeactivateLicense.Text = "Deactivate License";
            this.btnDeactivateLicense.Click += new System.EventHandler(this.btnDeactivateLicense_Click);
            // 
            // labelItem9
            // 
            this.labelItem9.Name = "labelItem9";
            this.labelItem9.Text = "Support";
            // 
            // btnSupport
            // 
            this.btnSupport.Name = "btnSupport";
            this.btnSupport.Text = "Support";
            this.btnSupport.Click += new System.EventHandler(this.btnFeedBack_Click);
            // 
            // btnCheckforUpdates
            // 
            this.btnCheckforUpdates.Name = "btnCheckforUpdates";
            this.btnCheckforUpdates.Text = "Check for Updates";
            this.btnCheckforUpdates.Click += new System.EventHandler(this.btnCheckforUpdates_Click);
            // 
            // labelItem10
            // 
            this.labelItem10.Name = "labelItem10";
            this.labelItem10.Text = "About";
            // 
            // btnAbout
            // 
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Text = "About";
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // itmConMnuRecentDoc
            // 
            this.itmConMnuRecentDoc.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itmConMnuRecentDoc.Name = "itmConMnuRecentDoc";
            this.itmConMnuRecentDoc.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lblRecentDocuments});
            // 
            // lblRecentDocuments
            // 
            this.lblRecentDocuments.Name = "lblRecentDocuments";
            this.lblRecentDocuments.Text = "Recent Documents";
            // 
            // itemContainer5
            // 
            this.itemContainer5.Name = "itemContainer5";
            this.itemContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnStyle,
            this.btnMnuExit});
            // 
            // btnStyle
            // 
            this.btnStyle.Name = "btnStyle";
            this.btnStyle.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonStyleOffice2007Blue,
            this.buttonStyleOffice2007Black,
            this.buttonStyleOffice2007Silver,
            this.buttonStyleOffice2010Blue,
            this.buttonStyleOffice2010Black,
            this.buttonStyleOffice2010Silver,
            this.buttonWindows7Blue,
            this.btnVistaGlassStyle,
            this.buttonStyleCustom});
            this.btnStyle.Text = "Style";
            // 
            // buttonStyleOffice2007Blue
            // 
            this.buttonStyleOffice2007Blue.Checked = true;
            this.buttonStyleOffice2007Blue.Name = "buttonStyleOffice2007Blue";
            this.buttonStyleOffice2007Blue.Text = "Office 2007 Blue";
            this.buttonStyleOffice2007Blue.Click += new System.EventHandler(this.StyleChange);
            // 
            // buttonStyleOffice2007Black
            // 
            this.buttonStyleOffice2007Black.Name = "buttonStyleOffice2007Black";
            this.buttonStyleOffice2007Black.Text = "Office 2007 Black";
            this.buttonStyleOffice2007Black.Click += new System.EventHandler(this.StyleChange);
            // 
            // buttonStyleOffice2007Silver
            // 
            this.buttonStyleOffice2007Silver.Name = "buttonStyleOffice2007Silver";
            this.buttonStyleOffice2007Silver.Text = "Office 2007 Silver";
            this.buttonStyleOffice2007Silver.Click += new System.EventHandler(this.StyleChange);
            // 
            // buttonStyleOffice2010Blue
            // 
            this.buttonStyleOffice2010Blue.Name = "buttonStyleOffice2010Blue";
            this.buttonStyleOffice2010Blue.Text = "Office 2010 Blue";
            this.buttonStyleOffice2010Blue.Click += new System.EventHandler(this.StyleChange);
            // 
            // buttonStyleOffice2010Black
            // 
            this.buttonStyleOffice2010Black.Name = "buttonStyleOffice2010Black";
            this.buttonStyleOffice2010Black.Text = "Office 2010 Black";
            this.buttonStyleOffice2010Black.Click += new System.EventHandler(this.StyleChange);
            // 
            // buttonStyleOffice2010Silver
            // 
            this.buttonStyleOffice2010Silver.Name = "buttonStyleOffice2010Silver";
            this.buttonStyleOffice2010Silver.Text = "Office 2010 Silver";
            this.buttonStyleOffice2010Silver.Click += new System.EventHandler(this.StyleChange);
            // 
            // buttonWindows7Blue
            // 
            this.buttonWindows7Blue.Name = "buttonWindows7Blue";
            this.buttonWindows7Blue.Text = "Windows 7 Blue";
            this.buttonWindows7Blue.Click += new System.EventHandler(this.StyleChange);
            // 
            // btnVistaGlassStyle
            // 
            this.btnVistaGlassStyle.Name = "btnVistaGlassStyle";
            this.btnVistaGlassStyle.Text = "Vista Glass";
            this.btnVistaGlassStyle.Click += new System.EventHandler(this.StyleChange);
            // 
            // buttonStyleCustom
            // 
            this.buttonStyleCustom.Name = "buttonStyleCustom";
            this.buttonStyleCustom.Text = "Custom";
            // 
            // btnMnuExit
            // 
            this.btnMnuExit.Name = "btnMnuExit";
            this.btnMnuExit.Text = "Exit";
            this.btnMnuExit.Click += new System.EventHandler(this.btnMnuExit_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Text = "Save";
            this.buttonSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // qatCustomizeItem1
            // 
            this.qatCustomizeItem1.Name = "qatCustomizeItem1";
            // 
            // statusBar
            // 
            this.statusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.statusBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnDocProperties,
            this.labelItem6,
            this.progressBarItem1,
            this.itemContainer15});
            this.statusBar.Location = new System.Drawing.Point(0, 713);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(1024, 25);
            this.statusBar.Stretch = true;
            this.statusBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.statusBar.TabIndex = 27;
            this.statusBar.TabStop = false;
            this.statusBar.Text = "Status Bar";
            // 
            // btnDocProperties
            // 
            this.btnDocProperties.Name = "btnDocProperties";
            this.btnDocProperties.Text = "Document Properties";
            this.btnDocProperties.Click += new System.EventHandler(this.btnDocProperties_Click);
            // 
            // labelItem6
            // 
            this.labelItem6.Name = "labelItem6";
            this.labelItem6.Text = "";
            // 
            // progressBarItem1
            // 
            this.progressBarItem1.Name = "progressBarItem1";
            this.progressBarItem1.Text = "";
            this.progressBarItem1.Visible = false;
            // 
            // itemContainer15
            // 
            this.itemContainer15.Name = "itemContainer15";
            this.itemContainer15.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.sbBtnBack,
            this.sbTextPageStatus,
            this.sbBtnNext,
            this.sbBtnActualSize,
            this.sbZoomSlider});
            // 
            // sbBtnBack
            // 
            this.sbBtnBack.Name = "sbBtnBack";
            this.sbBtnBack.Text = "Back";
            this.sbBtnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // sbTextPageStatus
            // 
            this.sbTextPageStatus.Name = "sbTextPageStatus";
            this.sbTextPageStatus.Text = "Page 0/0";
            // 
            // sbBtnNext
            // 
            this.sbBtnNext.Name = "sbBtnNext";
            this.sbBtnNext.Text = "Next";
            this.sbBtnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // sbBtnActualSize
            // 
            this.sbBtnActualSize.Name = "sbBtnActualSize";
            this.sbBtnActualSize.Text = "Actual Size";
            this.sbBtnActualSize.Click += new System.EventHandler(this.btnActualSize_Click);
            // 
            // sbZoomSlider
            // 
            this.sbZoomSlider.Maximum = 1600;
            this.sbZoomSlider.Minimum = 10;
            this.sbZoomSlider.Name = "sbZoomSlider";
            this.sbZoomSlider.Text = "100 %";
            this.sbZoomSlider.Value = 100;
            this.sbZoomSlider.ValueChanged += this.sbZoomSlider_ValueChanged;
            // 
            // tabStrpMain
            // 
            this.tabStrpMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabStrpMain.Location = new System.Drawing.Point(0, 154);
            this.tabStrpMain.MdiForm = this;
            this.tabStrpMain.Name = "tabStrpMain";
            this.tabStrpMain.Size = new System.Drawing.Size(1024, 26);
            this.tabStrpMain.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Document;
            this.tabStrpMain.TabIndex = 28;
            this.tabStrpMain.TabItemClose += this.tabStrpMain_TabItemClose;
            this.tabStrpMain.TabItemOpen += this.tabStrpMain_TabItemOpen;
            // 
            // superTooltip
            // 
            this.superTooltip.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            // 
            // superTooltipSigField
            // 
            this.superTooltipSigField.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.superTooltipSigField.BeforeTooltipDisplay += this.superTooltipSigField_BeforeTooltipDisplay;
            // 
            // buttonCut
            // 
            this.buttonCut.Name = "buttonCut";
            this.buttonCut.Text = "Cut";
            // 
            // buttonCopy
            // 
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Text = "Copy";
            // 
            // buttonItem55
            // 
            this.buttonItem55.Name = "buttonItem55";
            this.buttonItem55.Text = "buttonItem55";
            // 
            // buttonItem1
            // 
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.Text = "buttonItem1";
            // 
            // buttonItem2
            // 
            this.buttonItem2.Name = "buttonItem2";
            this.buttonItem2.Text = "buttonItem2";
            // 
            // buttonItem3
            // 
            this.buttonItem3.Name = "buttonItem3";
            this.buttonItem3.Text = "buttonItem3";
            // 
            // buttonItem4
            // 
            this.buttonItem4.Name = "buttonItem4";
            this.buttonItem4.Text = "buttonItem4";
            // 
            // buttonItem5
            // 
            this.buttonItem5.Name = "buttonItem5";
            this.buttonItem5.Text = "buttonItem5";
            // 
            // buttonItem6
            // 
            this.buttonItem6.Name = "buttonItem6";
            this.buttonItem6.Text = "buttonItem6";
            // 
            // buttonItem7
            // 
            this.buttonItem7.Name = "buttonItem7";
            this.buttonItem7.Text = "buttonItem7";
            // 
            // buttonVistaGlass
            // 
            this.buttonVistaGlass.Name = "buttonVistaGlass";
            this.buttonVistaGlass.Text = "Vista Glass";
            // 
            // labelItem1
            // 
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Text = "labelItem1";
            // 
            // labelItem2
            // 
            this.labelItem2.Name = "labelItem2";
            this.labelItem2.Text = "labelItem2";
            // 
            // labelItem3
            // 
            this.labelItem3.Name = "labelItem3";
            this.labelItem3.Text = "labelItem3";
            // 
            // labelItem4
            // 
            this.labelItem4.Name = "labelItem4";
            this.labelItem4.Text = "labelItem4";
            // 
            // labelItem5
            // 
            this.labelItem5.Name = "labelItem5";
            this.labelItem5.Text = "labelItem5";
            // 
            // itemContainer6
            // 
            this.itemContainer6.Name = "itemContainer6";
            // 
            // tabItem1
            // 
            this.tabItem1.Name = "tabItem1";
            this.tabItem1.Text = "tabItem1";
            // 
            // tabItem2
            // 
            this.tabItem2.Name = "tabItem2";
            this.tabItem2.Text = "tabItem2";
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(0, 0);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 21);
            this.comboBox1.TabIndex = 29;
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 738);
            this.IsMdiContainer = true;
            this.Controls.Add(this.tabStrpMain);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.ribbonMain);
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.Text = "PDF Sign&Seal";
            this.Load += new System.EventHandler(this.Mainfrm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Mainfrm_DragEnter);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Mainfrm_DragDrop);
            this.MdiChildActivate += new System.EventHandler(this.Mainfrm_MdiChildActivate);
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.ribbonMain.ResumeLayout(false);
            this.ribbonPnlHome.ResumeLayout(false);
            this.ribbonPnlView.ResumeLayout(false);
            this.ribbonPanel2.ResumeLayout(false);
            this.ribbonPanel1.ResumeLayout(false);
            this.ribbonPanelHelp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbHomeLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbViewLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFormsLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCollaborationLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelpLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Commands that have no handler of their own

        /// <summary>
        /// Convert to PDF, one file: the file is picked here and handed to the batch converter.
        /// </summary>
        private void btnConvertSingleFile_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Filter = "All files (*.*)|*.*";
            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                new BatchPDFConverterForm(new string[] { dialog.FileName }).ShowDialog(this);
        }

        /// <summary>
        /// Convert to PDF, several files: the batch converter opens empty and its own buttons add the files.
        /// </summary>
        private void btnConvertMultipleFiles_Click(object sender, System.EventArgs e)
        {
            new BatchPDFConverterForm().ShowDialog(this);
        }

        /// <summary>
        /// Same as F5 in MainForm_KeyDown; Esc leaves fullscreen.
        /// </summary>
        private void btnFullscreen_Click(object sender, System.EventArgs e)
        {
            ToggleFullscreen(true);
        }

        /// <summary>
        /// Saves every page of the active document as a JPEG into a folder the user picks.
        /// </summary>
        private void btnExportPdfAsImages_Click(object sender, System.EventArgs e)
        {
            MDIChildForm child = this.ActiveMdiChild as MDIChildForm;
            if (child == null)
                return;

            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                child.ExportPdfToImages(dialog.SelectedPath);
        }

        /// <summary>
        /// Opens the collaboration login page as an MDI child; the browser form finds this form through MdiParent.
        /// </summary>
        private void btnMelvora_Click(object sender, System.EventArgs e)
        {
            PDFSnS.MelvoraIntegration.MelvoraBrowserForm browser = new PDFSnS.MelvoraIntegration.MelvoraBrowserForm();
            browser.MdiParent = this;
            browser.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            browser.Show();
        }

        #endregion
    }
}
