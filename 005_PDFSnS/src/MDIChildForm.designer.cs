#pragma warning disable 1591

namespace PDFSnS
{
    /// <summary>
    /// Represents the MDIChildForm Class and instantiates all the required controls on the MDIChildForm
    /// </summary>
    public partial class MDIChildForm : DevComponents.DotNetBar.Office2007Form,ITabForm
    {
        #region Designer generated code

        protected void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFSnS.MDIChildForm));
            this.barManager = new DevComponents.DotNetBar.DotNetBarManager(this.components);
            this.dockSiteBottom = new DevComponents.DotNetBar.DockSite();
            this.barSignatures = new DevComponents.DotNetBar.Bar();
            this.panelDockSignatures = new DevComponents.DotNetBar.PanelDockContainer();
            this.lstSignatures = new System.Windows.Forms.ListView();
            this.colhdStatus = new System.Windows.Forms.ColumnHeader();
            this.colhdSigner = new System.Windows.Forms.ColumnHeader();
            this.colhdDateTime = new System.Windows.Forms.ColumnHeader();
            this.colhdSignatureName = new System.Windows.Forms.ColumnHeader();
            this.colhdSigningReason = new System.Windows.Forms.ColumnHeader();
            this.colhdSigningLocation = new System.Windows.Forms.ColumnHeader();
            this.colhdContactInfo = new System.Windows.Forms.ColumnHeader();
            this.colhdRevocationInfoEmbedded = new System.Windows.Forms.ColumnHeader();
            this.colhdVisible = new System.Windows.Forms.ColumnHeader();
            this.cxtMenuSignatures = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miSignerName = new System.Windows.Forms.ToolStripMenuItem();
            this.miSigningTime = new System.Windows.Forms.ToolStripMenuItem();
            this.miRevStatusEmbedded = new System.Windows.Forms.ToolStripMenuItem();
            this.miFieldName = new System.Windows.Forms.ToolStripMenuItem();
            this.miSigningReason = new System.Windows.Forms.ToolStripMenuItem();
            this.miSigningLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.miContactInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListSigatureStatus = new System.Windows.Forms.ImageList(this.components);
            this.pnlDockConBlankSigFields = new DevComponents.DotNetBar.PanelDockContainer();
            this.tvBlankSigFields = new System.Windows.Forms.TreeView();
            this.pnlDockConComments = new DevComponents.DotNetBar.PanelDockContainer();
            this.advtreeComments = new DevComponents.AdvTree.AdvTree();
            this.chText = new DevComponents.AdvTree.ColumnHeader();
            this.chAuthor = new DevComponents.AdvTree.ColumnHeader();
            this.chSubject = new DevComponents.AdvTree.ColumnHeader();
            this.chModified = new DevComponents.AdvTree.ColumnHeader();
            this.imglstComments = new System.Windows.Forms.ImageList(this.components);
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbtnExpandAll = new System.Windows.Forms.ToolStripButton();
            this.tsbtnCollapseAll = new System.Windows.Forms.ToolStripButton();
            this.tsbtnDelete = new System.Windows.Forms.ToolStripButton();
            this.tsddbtnGroupBy = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiDate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAuthor = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiType = new System.Windows.Forms.ToolStripMenuItem();
            this.dockConSignatures = new DevComponents.DotNetBar.DockContainerItem();
            this.dockConBlankSigFields = new DevComponents.DotNetBar.DockContainerItem();
            this.dockConComments = new DevComponents.DotNetBar.DockContainerItem();
            this.dockSiteLeft = new DevComponents.DotNetBar.DockSite();
            this.barThumbnails = new DevComponents.DotNetBar.Bar();
            this.panelDockThumbnails = new DevComponents.DotNetBar.PanelDockContainer();
            this.lstThumbnails = new PDFThumbnailViewer();
            this.panelDockBookMarks = new DevComponents.DotNetBar.PanelDockContainer();
            this.tvBookMarks = new System.Windows.Forms.TreeView();
            this.imglstBookmarks = new System.Windows.Forms.ImageList(this.components);
            this.dockConThumbnails = new DevComponents.DotNetBar.DockContainerItem();
            this.dockConBookMarks = new DevComponents.DotNetBar.DockContainerItem();
            this.dockSite2 = new DevComponents.DotNetBar.DockSite();
            this.dockSite8 = new DevComponents.DotNetBar.DockSite();
            this.dockSite5 = new DevComponents.DotNetBar.DockSite();
            this.dockSite6 = new DevComponents.DotNetBar.DockSite();
            this.dockSite7 = new DevComponents.DotNetBar.DockSite();
            this.dockSite3 = new DevComponents.DotNetBar.DockSite();
            this.pdfLoadWorker = new System.ComponentModel.BackgroundWorker();
            this.dockContainerItem1 = new DevComponents.DotNetBar.DockContainerItem();
            this.PSSOperationsWorker = new System.ComponentModel.BackgroundWorker();
            this.VerifySignaturesWorker = new System.ComponentModel.BackgroundWorker();
            this.verifyPdfOnlineWorker = new System.ComponentModel.BackgroundWorker();
            this.superTooltip = new DevComponents.DotNetBar.SuperTooltip();
            this.deleteAnnotationWorker = new System.ComponentModel.BackgroundWorker();
            this.pnlPDFViewer = new PDFViewer();
            this.dockSiteBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barSignatures)).BeginInit();
            this.barSignatures.SuspendLayout();
            this.panelDockSignatures.SuspendLayout();
            this.cxtMenuSignatures.SuspendLayout();
            this.pnlDockConBlankSigFields.SuspendLayout();
            this.pnlDockConComments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advtreeComments)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.dockSiteLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barThumbnails)).BeginInit();
            this.barThumbnails.SuspendLayout();
            this.panelDockThumbnails.SuspendLayout();
            this.panelDockBookMarks.SuspendLayout();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.AlwaysShowFullMenus = true;
            this.barManager.AutoDispatchShortcuts.AddRange(new DevComponents.DotNetBar.eShortcut[] {
            DevComponents.DotNetBar.eShortcut.F1,
            DevComponents.DotNetBar.eShortcut.CtrlC,
            DevComponents.DotNetBar.eShortcut.CtrlA,
            DevComponents.DotNetBar.eShortcut.CtrlV,
            DevComponents.DotNetBar.eShortcut.CtrlX,
            DevComponents.DotNetBar.eShortcut.CtrlZ,
            DevComponents.DotNetBar.eShortcut.CtrlY,
            DevComponents.DotNetBar.eShortcut.Del,
            DevComponents.DotNetBar.eShortcut.Ins});
            this.barManager.BottomDockSite = this.dockSiteBottom;
            this.barManager.LeftDockSite = this.dockSiteLeft;
            this.barManager.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.barManager.ParentForm = this;
            this.barManager.RightDockSite = this.dockSite2;
            this.barManager.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.barManager.ToolbarBottomDockSite = this.dockSite8;
            this.barManager.ToolbarLeftDockSite = this.dockSite5;
            this.barManager.ToolbarRightDockSite = this.dockSite6;
            this.barManager.ToolbarTopDockSite = this.dockSite7;
            this.barManager.TopDockSite = this.dockSite3;
            // 
            // dockSiteBottom
            // 
            this.dockSiteBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSiteBottom.Controls.Add(this.barSignatures);
            this.dockSiteBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockSiteBottom.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer(new DevComponents.DotNetBar.DocumentBaseContainer[] {
            new DevComponents.DotNetBar.DocumentBarContainer(this.barSignatures, 897, 190)}, DevComponents.DotNetBar.eOrientation.Vertical);
            this.dockSiteBottom.Location = new System.Drawing.Point(259, 499);
            this.dockSiteBottom.Name = "dockSiteBottom";
            this.dockSiteBottom.Size = new System.Drawing.Size(897, 193);
            this.dockSiteBottom.TabIndex = 12;
            this.dockSiteBottom.TabStop = false;
            // 
            // barSignatures
            // 
            this.barSignatures.AccessibleDescription = "DotNetBar Bar (barSignatures)";
            this.barSignatures.AccessibleName = "DotNetBar Bar";
            this.barSignatures.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuBar;
            this.barSignatures.AutoSyncBarCaption = true;
            this.barSignatures.BarType = DevComponents.DotNetBar.eBarType.DockWindow;
            this.barSignatures.CanCustomize = false;
            this.barSignatures.CanDockBottom = false;
            this.barSignatures.CanDockLeft = false;
            this.barSignatures.CanDockRight = false;
            this.barSignatures.CanDockTab = false;
            this.barSignatures.CanDockTop = false;
            this.barSignatures.CanReorderTabs = false;
            this.barSignatures.CanUndock = false;
            this.barSignatures.CloseSingleTab = true;
            this.barSignatures.Controls.Add(this.panelDockSignatures);
            this.barSignatures.Controls.Add(this.pnlDockConBlankSigFields);
            this.barSignatures.Controls.Add(this.pnlDockConComments);
            this.barSignatures.DisplayMoreItemsOnMenu = true;
            this.barSignatures.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barSignatures.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Caption;
            this.barSignatures.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.dockConSignatures,
            this.dockConBlankSigFields,
            this.dockConComments});
            this.barSignatures.LayoutType = DevComponents.DotNetBar.eLayoutType.DockContainer;
            this.barSignatures.Location = new System.Drawing.Point(0, 3);
            this.barSignatures.MenuBar = true;
            this.barSignatures.Name = "barSignatures";
            this.barSignatures.SelectedDockTab = 0;
            this.barSignatures.Size = new System.Drawing.Size(897, 190);
            this.barSignatures.Stretch = true;
            this.barSignatures.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.barSignatures.TabIndex = 0;
            this.barSignatures.TabNavigation = true;
            this.barSignatures.TabStop = false;
            this.barSignatures.Text = "Signatures";
            this.barSignatures.DockChanged += new System.EventHandler(this.bars_DockChanged);
            this.barSignatures.AutoHideChanged += new System.EventHandler(this.bars_DockChanged);
            // 
            // panelDockSignatures
            // 
            this.panelDockSignatures.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelDockSignatures.Controls.Add(this.lstSignatures);
            this.panelDockSignatures.Location = new System.Drawing.Point(3, 23);
            this.panelDockSignatures.Name = "panelDockSignatures";
            this.panelDockSignatures.Size = new System.Drawing.Size(891, 139);
            this.panelDockSignatures.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDockSignatures.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelDockSignatures.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelDockSignatures.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelDockSignatures.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelDockSignatures.Style.GradientAngle = 90;
            this.panelDockSignatures.TabIndex = 0;
            // 
            // lstSignatures
            // 
            this.lstSignatures.AllowColumnReorder = true;
            this.lstSignatures.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhdStatus,
            this.colhdSigner,
            this.colhdDateTime,
            this.colhdSignatureName,
            this.colhdSigningReason,
            this.colhdSigningLocation,
            this.colhdContactInfo,
            this.colhdRevocationInfoEmbedded,
            this.colhdVisible});
            this.lstSignatures.ContextMenuStrip = this.cxtMenuSignatures;
            this.lstSignatures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstSignatures.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstSignatures.FullRowSelect = true;
            this.lstSignatures.GridLines = true;
            this.lstSignatures.Location = new System.Drawing.Point(0, 0);
            this.lstSignatures.MultiSelect = false;
            this.lstSignatures.Name = "lstSignatures";
            this.lstSignatures.OwnerDraw = true;
            this.lstSignatures.Size = new System.Drawing.Size(891, 139);
            this.lstSignatures.SmallImageList = this.imageListSigatureStatus;
            this.lstSignatures.TabIndex = 2;
            this.lstSignatures.UseCompatibleStateImageBehavior = false;
            this.lstSignatures.View = System.Windows.Forms.View.Details;
            this.lstSignatures.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstSignature_MouseDoubleClick);
            this.lstSignatures.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.lstSignatures_DrawColumnHeader);
            this.lstSignatures.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.lstSignatures_DrawItem);
            this.lstSignatures.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lstSignatures_MouseClick);
            this.lstSignatures.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstSignatures_ColumnClick);
            this.lstSignatures.ColumnReordered += new System.Windows.Forms.ColumnReorderedEventHandler(this.lstSignatures_ColumnReordered);
            this.lstSignatures.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.lstSignatures_DrawSubItem);
            // 
            // colhdStatus
            // 
            this.colhdStatus.Text = "Status";
            this.colhdStatus.Width = 75;
            // 
            // colhdSigner
            // 
            this.colhdSigner.Text = "Signer Name";
            this.colhdSigner.Width = 141;
            // 
            // colhdDateTime
            // 
            this.colhdDateTime.Text = "Signing Time";
            this.colhdDateTime.Width = 187;
            // 
            // colhdSignatureName
            // 
            this.colhdSignatureName.Text = "Field Name";
            this.colhdSignatureName.Width = 85;
            // 
            // colhdSigningReason
            // 
            this.colhdSigningReason.Text = "Signing Reason";
            this.colhdSigningReason.Width = 163;
            // 
            // colhdSigningLocation
            // 
            this.colhdSigningLocation.Text = "Signing Bounds";
            this.colhdSigningLocation.Width = 117;
            // 
            // colhdContactInfo
            // 
            this.colhdContactInfo.Text = "Contact Info";
            this.colhdContactInfo.Width = 116;
            // 
            // colhdRevocationInfoEmbedded
            // 
            this.colhdRevocationInfoEmbedded.Text = "Long Term Signature";
            this.colhdRevocationInfoEmbedded.Width = 119;
            // 
            // colhdVisible
            // 
            this.colhdVisible.Text = "Visible";
            this.colhdVisible.Width = 119;
            // 
            // cxtMenuSignatures
            // 
            this.cxtMenuSignatures.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSignerName,
            this.miSigningTime,
            this.miRevStatusEmbedded,
            this.miFieldName,
            this.miSigningReason,
            this.miSigningLocation,
            this.miContactInfo});
            this.cxtMenuSignatures.Name = "cxtMenuSignatures";
            this.cxtMenuSignatures.Size = new System.Drawing.Size(227, 158);
            this.cxtMenuSignatures.Opening += new System.ComponentModel.CancelEventHandler(this.cxtMenuSignatures_Opening);
            // 
            // miSignerName
            // 
            this.miSignerName.Checked = true;
            this.miSignerName.CheckOnClick = true;
            this.miSignerName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miSignerName.Name = "miSignerName";
            this.miSignerName.Size = new System.Drawing.Size(226, 22);
            this.miSignerName.Text = "Signer Name";
            this.miSignerName.CheckedChanged += new System.EventHandler(this.miSigningReason_CheckedChanged);
            // 
            // miSigningTime
            // 
            this.miSigningTime.Checked = true;
            this.miSigningTime.CheckOnClick = true;
            this.miSigningTime.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miSigningTime.Name = "miSigningTime";
            this.miSigningTime.Size = new System.Drawing.Size(226, 22);
            this.miSigningTime.Text = "Signing Time";
            this.miSigningTime.CheckedChanged += new System.EventHandler(this.miSigningReason_CheckedChanged);
            // 
            // miRevStatusEmbedded
            // 
            this.miRevStatusEmbedded.Checked = true;
            this.miRevStatusEmbedded.CheckOnClick = true;
            this.miRevStatusEmbedded.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miRevStatusEmbedded.Name = "miRevStatusEmbedded";
            this.miRevStatusEmbedded.Size = new System.Drawing.Size(226, 22);
            this.miRevStatusEmbedded.Text = "Revocation Status Embedded";
            this.miRevStatusEmbedded.CheckedChanged += new System.EventHandler(this.miSigningReason_CheckedChanged);
            // 
            // miFieldName
            // 
            this.miFieldName.Checked = true;
            this.miFieldName.CheckOnClick = true;
            this.miFieldName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miFieldName.Name = "miFieldName";
            this.miFieldName.Size = new System.Drawing.Size(226, 22);
            this.miFieldName.Text = "Field Name";
            this.miFieldName.CheckedChanged += new System.EventHandler(this.miSigningReason_CheckedChanged);
            // 
            // miSigningReason
            // 
            this.miSigningReason.Checked = true;
            this.miSigningReason.CheckOnClick = true;
            this.miSigningReason.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miSigningReason.Name = "miSigningReason";
            this.miSigningReason.Size = new System.Drawing.Size(226, 22);
            this.miSigningReason.Text = "Signing Reason";
            this.miSigningReason.CheckedChanged += new System.EventHandler(this.miSigningReason_CheckedChanged);
            // 
            // miSigningLocation
            // 
            this.miSigningLocation.Checked = true;
            this.miSigningLocation.CheckOnClick = true;
            this.miSigningLocation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miSigningLocation.Name = "miSigningLocation";
            this.miSigningLocation.Size = new System.Drawing.Size(226, 22);
            this.miSigningLocation.Text = "Signing Bounds";
            this.miSigningLocation.CheckedChanged += new System.EventHandler(this.miSigningReason_CheckedChanged);
            // 
            // miContactInfo
            // 
            this.miContactInfo.Checked = true;
            this.miContactInfo.CheckOnClick = true;
            this.miContactInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miContactInfo.Name = "miContactInfo";
            this.miContactInfo.Size = new System.Drawing.Size(226, 22);
            this.miContactInfo.Text = "Contact Info";
            this.miContactInfo.CheckedChanged += new System.EventHandler(this.miSigningReason_CheckedChanged);
            // 
            // imageListSigatureStatus
            // 
            this.imageListSigatureStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSigatureStatus.ImageStream")));
            this.imageListSigatureStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSigatureStatus.Images.SetKeyName(0, "small-tick-16x16.png");
            this.imageListSigatureStatus.Images.SetKeyName(1, "cross-16x16.png");
            this.imageListSigatureStatus.Images.SetKeyName(2, "question-mark-16x16.png");
            this.imageListSigatureStatus.Images.SetKeyName(3, "tick-excalmation-16x16.png");
            this.imageListSigatureStatus.Images.SetKeyName(4, "ribbon-16x16.png");
            this.imageListSigatureStatus.Images.SetKeyName(5, "BlankSigField-16x16.png");
            // 
            // pnlDockConBlankSigFields
            // 
            this.pnlDockConBlankSigFields.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.pnlDockConBlankSigFields.Controls.Add(this.tvBlankSigFields);
            this.pnlDockConBlankSigFields.Location = new System.Drawing.Point(3, 23);
            this.pnlDockConBlankSigFields.Name = "pnlDockConBlankSigFields";
            this.pnlDockConBlankSigFields.Size = new System.Drawing.Size(891, 139);
            this.pnlDockConBlankSigFields.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnlDockConBlankSigFields.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.pnlDockConBlankSigFields.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pnlDockConBlankSigFields.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pnlDockConBlankSigFields.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnlDockConBlankSigFields.Style.GradientAngle = 90;
            this.pnlDockConBlankSigFields.TabIndex = 2;
            // 
            // tvBlankSigFields
            // 
            this.tvBlankSigFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvBlankSigFields.HideSelection = false;
            this.tvBlankSigFields.ImageIndex = 5;
            this.tvBlankSigFields.ImageList = this.imageListSigatureStatus;
            this.tvBlankSigFields.Indent = 34;
            this.tvBlankSigFields.Location = new System.Drawing.Point(0, 0);
            this.tvBlankSigFields.Name = "tvBlankSigFields";
            this.tvBlankSigFields.SelectedImageIndex = 5;
            this.tvBlankSigFields.ShowLines = false;
            this.tvBlankSigFields.ShowPlusMinus = false;
            this.tvBlankSigFields.ShowRootLines = false;
            this.tvBlankSigFields.Size = new System.Drawing.Size(891, 139);
            this.tvBlankSigFields.TabIndex = 0;
            this.tvBlankSigFields.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvBlankSigFields_BeforeCollapse);
            this.tvBlankSigFields.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvBlankSigFields_NodeMouseClick);
            // 
            // pnlDockConComments
            // 
            this.pnlDockConComments.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.pnlDockConComments.Controls.Add(this.advtreeComments);
            this.pnlDockConComments.Controls.Add(this.toolStrip1);
            this.pnlDockConComments.Location = new System.Drawing.Point(3, 23);
            this.pnlDockConComments.Name = "pnlDockConComments";
            this.pnlDockConComments.Size = new System.Drawing.Size(891, 139);
            this.pnlDockConComments.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnlDockConComments.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.pnlDockConComments.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pnlDockConComments.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pnlDockConComments.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnlDockConComments.Style.GradientAngle = 90;
            this.pnlDockConComments.TabIndex = 4;
            // 
            // advtreeComments
            // 
            this.advtreeComments.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.advtreeComments.AllowDrop = true;
            this.advtreeComments.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.advtreeComments.BackgroundStyle.Class = "TreeBorderKey";
            this.advtreeComments.Columns.Add(this.chText);
            this.advtreeComments.Columns.Add(this.chAuthor);
            this.advtreeComments.Columns.Add(this.chSubject);
            this.advtreeComments.Columns.Add(this.chModified);
            this.advtreeComments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advtreeComments.ImageList = this.imglstComments;
            this.advtreeComments.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.advtreeComments.Location = new System.Drawing.Point(0, 25);
            this.advtreeComments.Name = "advtreeComments";
            this.advtreeComments.NodesConnector = this.nodeConnector1;
            this.advtreeComments.NodeStyle = this.elementStyle1;
            this.advtreeComments.PathSeparator = ";";
            this.advtreeComments.Size = new System.Drawing.Size(891, 114);
            this.advtreeComments.Styles.Add(this.elementStyle1);
            this.advtreeComments.TabIndex = 1;
            this.advtreeComments.Text = "advTree1";
            this.advtreeComments.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advtreeComments_AfterNodeSelect);
            this.advtreeComments.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.advtreeComments_NodeClick);
            this.advtreeComments.AfterNodeDeselect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advtreeComments_AfterNodeDeselect);
            // 
            // chText
            // 
            this.chText.Name = "chText";
            this.chText.Text = "Text";
            this.chText.Width.Absolute = 450;
            // 
            // chAuthor
            // 
            this.chAuthor.Name = "chAuthor";
            this.chAuthor.Text = "Author";
            this.chAuthor.Width.Absolute = 150;
            // 
            // chSubject
            // 
            this.chSubject.Name = "chSubject";
            this.chSubject.Text = "Subject";
            this.chSubject.Width.Absolute = 150;
            // 
            // chModified
            // 
            this.chModified.Name = "chModified";
            this.chModified.Text = "Modified";
            this.chModified.Width.Absolute = 150;
            // 
            // imglstComments
            // 
            this.imglstComments.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstComments.ImageStream")));
            this.imglstComments.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstComments.Images.SetKeyName(0, "sticky-notes-16x16.png");
            this.imglstComments.Images.SetKeyName(1, "rubber-stamp-16x16.png");
            this.imglstComments.Images.SetKeyName(2, "attachment-16x16.png");
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.Class = "";
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnExpandAll,
            this.tsbtnCollapseAll,
            this.tsbtnDelete,
            this.tsddbtnGroupBy});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(891, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbtnExpandAll
            // 
            this.tsbtnExpandAll.Image = global::PDFSnS.Properties.Resources.expand_all_32x32;
            this.tsbtnExpandAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnExpandAll.Name = "tsbtnExpandAll";
            this.tsbtnExpandAll.Size = new System.Drawing.Size(77, 22);
            this.tsbtnExpandAll.Text = "Expand All";
            this.tsbtnExpandAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsbtnExpandAll.Click += new System.EventHandler(this.tsbtnExpandAll_Click);
            // 
            // tsbtnCollapseAll
            // 
            this.tsbtnCollapseAll.Image = global::PDFSnS.Properties.Resources.collapse_32x32;
            this.tsbtnCollapseAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnCollapseAll.Name = "tsbtnCollapseAll";
            this.tsbtnCollapseAll.Size = new System.Drawing.Size(81, 22);
            this.tsbtnCollapseAll.Text = "Collapse All";
            this.tsbtnCollapseAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsbtnCollapseAll.Click += new System.EventHandler(this.tsbtnCollapseAll_Click);
            // 
            // tsbtnDelete
            // 
            this.tsbtnDelete.Enabled = false;
            this.tsbtnDelete.Image = global::PDFSnS.Properties.Resources.delete16x16;
            this.tsbtnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnDelete.Name = "tsbtnDelete";
            this.tsbtnDelete.Size = new System.Drawing.Size(58, 22);
            this.tsbtnDelete.Text = "Delete";
            this.tsbtnDelete.Click += new System.EventHandler(this.tsbtnDelete_Click);
            // 
            // tsddbtnGroupBy
            // 
            this.tsddbtnGroupBy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDate,
            this.tsmiAuthor,
            this.tsmiPage,
            this.tsmiType});
            this.tsddbtnGroupBy.Image = global::PDFSnS.Properties.Resources.sort_by_16x16;
            this.tsddbtnGroupBy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbtnGroupBy.Name = "tsddbtnGroupBy";
            this.tsddbtnGroupBy.Size = new System.Drawing.Size(80, 22);
            this.tsddbtnGroupBy.Text = "Group By";
            this.tsddbtnGroupBy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tsmiDate
            // 
            this.tsmiDate.Name = "tsmiDate";
            this.tsmiDate.Size = new System.Drawing.Size(118, 22);
            this.tsmiDate.Text = "Date";
            this.tsmiDate.Click += new System.EventHandler(this.tsmiDate_Click);
            // 
            // tsmiAuthor
            // 
            this.tsmiAuthor.Name = "tsmiAuthor";
            this.tsmiAuthor.Size = new System.Drawing.Size(118, 22);
            this.tsmiAuthor.Text = "Author";
            this.tsmiAuthor.Click += new System.EventHandler(this.tsmiAuthor_Click);
            // 
            // tsmiPage
            // 
            this.tsmiPage.Name = "tsmiPage";
            this.tsmiPage.Size = new System.Drawing.Size(118, 22);
            this.tsmiPage.Text = "Page";
            this.tsmiPage.Click += new System.EventHandler(this.tsmiPage_Click);
            // 
            // tsmiType
            // 
            this.tsmiType.Name = "tsmiType";
            this.tsmiType.Size = new System.Drawing.Size(118, 22);
            this.tsmiType.Text = "Type";
            this.tsmiType.Click += new System.EventHandler(this.tsmiType_Click);
            // 
            // dockConSignatures
            // 
            this.dockConSignatures.Control = this.panelDockSignatures;
            this.dockConSignatures.Name = "dockConSignatures";
            this.dockConSignatures.Text = "Signatures";
            // 
            // dockConBlankSigFields
            // 
            this.dockConBlankSigFields.Control = this.pnlDockConBlankSigFields;
            this.dockConBlankSigFields.Name = "dockConBlankSigFields";
            this.dockConBlankSigFields.Text = "Blank Signature Fields";
            // 
            // dockConComments
            // 
            this.dockConComments.Control = this.pnlDockConComments;
            this.dockConComments.Name = "dockConComments";
            this.dockConComments.Text = "Comments";
            // 
            // dockSiteLeft
            // 
            this.dockSiteLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSiteLeft.Controls.Add(this.barThumbnails);
            this.dockSiteLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockSiteLeft.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer(new DevComponents.DotNetBar.DocumentBaseContainer[] {
            new DevComponents.DotNetBar.DocumentBarContainer(this.barThumbnails, 256, 692)}, DevComponents.DotNetBar.eOrientation.Horizontal);
            this.dockSiteLeft.Location = new System.Drawing.Point(0, 0);
            this.dockSiteLeft.Name = "dockSiteLeft";
            this.dockSiteLeft.Size = new System.Drawing.Size(259, 692);
            this.dockSiteLeft.TabIndex = 9;
            this.dockSiteLeft.TabStop = false;
            // 
            // barThumbnails
            // 
            this.barThumbnails.AccessibleDescription = "DotNetBar Bar (barThumbnails)";
            this.barThumbnails.AccessibleName = "DotNetBar Bar";
            this.barThumbnails.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.barThumbnails.AutoHideAnimationTime = 0;
            this.barThumbnails.AutoSyncBarCaption = true;
            this.barThumbnails.CanCustomize = false;
            this.barThumbnails.CanDockBottom = false;
            this.barThumbnails.CanDockLeft = false;
            this.barThumbnails.CanDockRight = false;
            this.barThumbnails.CanDockTab = false;
            this.barThumbnails.CanDockTop = false;
            this.barThumbnails.CanReorderTabs = false;
            this.barThumbnails.CanUndock = false;
            this.barThumbnails.CloseSingleTab = true;
            this.barThumbnails.Controls.Add(this.panelDockBookMarks);
            this.barThumbnails.Controls.Add(this.panelDockThumbnails);
            this.barThumbnails.Dock = System.Windows.Forms.DockStyle.Left;
            this.barThumbnails.DockOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.barThumbnails.DockTabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Top;
            this.barThumbnails.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Caption;
            this.barThumbnails.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.dockConThumbnails,
            this.dockConBookMarks});
            this.barThumbnails.LayoutType = DevComponents.DotNetBar.eLayoutType.DockContainer;
            this.barThumbnails.Location = new System.Drawing.Point(0, 0);
            this.barThumbnails.Name = "barThumbnails";
            this.barThumbnails.SelectedDockTab = 1;
            this.barThumbnails.Size = new System.Drawing.Size(256, 692);
            this.barThumbnails.Stretch = true;
            this.barThumbnails.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.barThumbnails.TabIndex = 0;
            this.barThumbnails.TabStop = false;
            this.barThumbnails.Text = "Bookmarks";
            this.barThumbnails.DockChanged += new System.EventHandler(this.bars_DockChanged);
            this.barThumbnails.AutoHideChanged += new System.EventHandler(this.bars_DockChanged);
            // 
            // panelDockThumbnails
            // 
            this.panelDockThumbnails.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelDockThumbnails.Controls.Add(this.lstThumbnails);
            this.panelDockThumbnails.Location = new System.Drawing.Point(28, 23);
            this.panelDockThumbnails.Name = "panelDockThumbnails";
            this.panelDockThumbnails.Size = new System.Drawing.Size(225, 666);
            this.panelDockThumbnails.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDockThumbnails.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelDockThumbnails.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelDockThumbnails.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelDockThumbnails.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelDockThumbnails.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelDockThumbnails.Style.GradientAngle = 90;
            this.panelDockThumbnails.StyleMouseDown.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDockThumbnails.StyleMouseDown.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.panelDockThumbnails.StyleMouseDown.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.panelDockThumbnails.StyleMouseDown.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBorder;
            this.panelDockThumbnails.StyleMouseDown.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelDockThumbnails.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDockThumbnails.StyleMouseOver.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelItemHotBackground;
            this.panelDockThumbnails.StyleMouseOver.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelItemHotBackground2;
            this.panelDockThumbnails.StyleMouseOver.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelDockThumbnails.StyleMouseOver.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelDockThumbnails.TabIndex = 0;
            // 
            // lstThumbnails
            // 
            this.lstThumbnails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstThumbnails.HideSelection = false;
            this.lstThumbnails.Location = new System.Drawing.Point(0, 0);
            this.lstThumbnails.MultiSelect = false;
            this.lstThumbnails.Name = "lstThumbnails";
            this.lstThumbnails.PDFRenderer = null;
            this.lstThumbnails.ShowThumbnails = false;
            this.lstThumbnails.Size = new System.Drawing.Size(225, 666);
            this.lstThumbnails.TabIndex = 1;
            this.lstThumbnails.UseCompatibleStateImageBehavior = false;
            this.lstThumbnails.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lstThumbnails_MouseClick);
            // 
            // panelDockBookMarks
            // 
            this.panelDockBookMarks.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelDockBookMarks.Controls.Add(this.tvBookMarks);
            this.panelDockBookMarks.Location = new System.Drawing.Point(28, 23);
            this.panelDockBookMarks.Name = "panelDockBookMarks";
            this.panelDockBookMarks.Size = new System.Drawing.Size(225, 666);
            this.panelDockBookMarks.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDockBookMarks.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelDockBookMarks.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelDockBookMarks.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelDockBookMarks.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelDockBookMarks.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelDockBookMarks.Style.GradientAngle = 90;
            this.panelDockBookMarks.StyleMouseDown.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDockBookMarks.StyleMouseDown.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.panelDockBookMarks.StyleMouseDown.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.panelDockBookMarks.StyleMouseDown.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBorder;
            this.panelDockBookMarks.StyleMouseDown.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelDockBookMarks.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.panelDockBookMarks.StyleMouseOver.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelItemHotBackground;
            this.panelDockBookMarks.StyleMouseOver.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelItemHotBackground2;
            this.panelDockBookMarks.StyleMouseOver.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelDockBookMarks.StyleMouseOver.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelDockBookMarks.TabIndex = 2;
            // 
            // tvBookMarks
            // 
            this.tvBookMarks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvBookMarks.HideSelection = false;
            this.tvBookMarks.ImageIndex = 0;
            this.tvBookMarks.ImageList = this.imglstBookmarks;
            this.tvBookMarks.Location = new System.Drawing.Point(0, 0);
            this.tvBookMarks.Name = "tvBookMarks";
            this.tvBookMarks.SelectedImageIndex = 0;
            this.tvBookMarks.ShowNodeToolTips = true;
            this.tvBookMarks.Size = new System.Drawing.Size(225, 666);
            this.tvBookMarks.TabIndex = 0;
            this.tvBookMarks.TabStop = false;
            this.tvBookMarks.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvBookMarks_AfterSelect);
            // 
            // imglstBookmarks
            // 
            this.imglstBookmarks.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstBookmarks.ImageStream")));
            this.imglstBookmarks.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstBookmarks.Images.SetKeyName(0, "");
            this.imglstBookmarks.Images.SetKeyName(1, "");
            // 
            // dockConThumbnails
            // 
            this.dockConThumbnails.Control = this.panelDockThumbnails;
            this.dockConThumbnails.GlobalItem = true;
            this.dockConThumbnails.Name = "dockConThumbnails";
            this.dockConThumbnails.Text = "Thumbnails";
            // 
            // dockConBookMarks
            // 
            this.dockConBookMarks.Control = this.panelDockBookMarks;
            this.dockConBookMarks.GlobalItem = true;
            this.dockConBookMarks.Name = "dockConBookMarks";
            this.dockConBookMarks.Text = "Bookmarks";
            // 
            // dockSite2
            // 
            this.dockSite2.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite2.Dock = System.Windows.Forms.DockStyle.Right;
            this.dockSite2.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite2.Location = new System.Drawing.Point(1156, 0);
            this.dockSite2.Name = "dockSite2";
            this.dockSite2.Size = new System.Drawing.Size(0, 692);
            this.dockSite2.TabIndex = 10;
            this.dockSite2.TabStop = false;
            // 
            // dockSite8
            // 
            this.dockSite8.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockSite8.Location = new System.Drawing.Point(0, 692);
            this.dockSite8.Name = "dockSite8";
            this.dockSite8.Size = new System.Drawing.Size(1156, 0);
            this.dockSite8.TabIndex = 16;
            this.dockSite8.TabStop = false;
            // 
            // dockSite5
            // 
            this.dockSite5.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite5.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockSite5.Location = new System.Drawing.Point(0, 0);
            this.dockSite5.Name = "dockSite5";
            this.dockSite5.Size = new System.Drawing.Size(0, 692);
            this.dockSite5.TabIndex = 13;
            this.dockSite5.TabStop = false;
            // 
            // dockSite6
            // 
            this.dockSite6.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite6.Dock = System.Windows.Forms.DockStyle.Right;
            this.dockSite6.Location = new System.Drawing.Point(1156, 0);
            this.dockSite6.Name = "dockSite6";
            this.dockSite6.Size = new System.Drawing.Size(0, 692);
            this.dockSite6.TabIndex = 14;
            this.dockSite6.TabStop = false;
            // 
            // dockSite7
            // 
            this.dockSite7.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite7.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockSite7.Location = new System.Drawing.Point(0, 0);
            this.dockSite7.Name = "dockSite7";
            this.dockSite7.Size = new System.Drawing.Size(1156, 0);
            this.dockSite7.TabIndex = 15;
            this.dockSite7.TabStop = false;
            // 
            // dockSite3
            // 
            this.dockSite3.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite3.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockSite3.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite3.Location = new System.Drawing.Point(0, 0);
            this.dockSite3.Name = "dockSite3";
            this.dockSite3.Size = new System.Drawing.Size(1156, 0);
            this.dockSite3.TabIndex = 11;
            this.dockSite3.TabStop = false;
            // 
            // pdfLoadWorker
            // 
            this.pdfLoadWorker.WorkerSupportsCancellation = true;
            this.pdfLoadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.pdfLoadWorker_DoWork);
            this.pdfLoadWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.pdfLoadWorker_RunWorkerCompleted);
            // 
            // dockContainerItem1
            // 
            this.dockContainerItem1.Name = "dockContainerItem1";
            this.dockContainerItem1.Text = "Blank Signature Field (1)";
            // 
            // PSSOperationsWorker
            // 
            this.PSSOperationsWorker.WorkerSupportsCancellation = true;
            this.PSSOperationsWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.PSSOperationsWorker_DoWork);
            this.PSSOperationsWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.PSSOperationsWorker_RunWorkerCompleted);
            // 
            // VerifySignaturesWorker
            // 
            this.VerifySignaturesWorker.WorkerSupportsCancellation = true;
            this.VerifySignaturesWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.VerifySignaturesWorker_DoWork);
            this.VerifySignaturesWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.VerifySignaturesWorker_RunWorkerCompleted);
            // 
            // verifyPdfOnlineWorker
            // 
            this.verifyPdfOnlineWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.verifyPdfOnlineWorker_DoWork);
            this.verifyPdfOnlineWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.verifyPdfOnlineWorker_RunWorkerCompleted);
            // 
            // superTooltip
            // 
            this.superTooltip.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            // 
            // deleteAnnotationWorker
            // 
            this.deleteAnnotationWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.deleteAnnotationWorker_DoWork);
            this.deleteAnnotationWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.deleteAnnotationWorker_RunWorkerCompleted);
            // 
            // pnlPDFViewer
            // 
            this.pnlPDFViewer.BackColor = System.Drawing.Color.Transparent;
            this.pnlPDFViewer.ClickedStamp = null;
            this.pnlPDFViewer.CreateTextFieldClicked = false;
            this.pnlPDFViewer.currentPage = 0;
            this.pnlPDFViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPDFViewer.FileAttachmentClicked = false;
            this.pnlPDFViewer.FormFieldDefaultBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.pnlPDFViewer.FormFieldHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.pnlPDFViewer.Location = new System.Drawing.Point(259, 0);
            this.pnlPDFViewer.Name = "pnlPDFViewer";
            this.pnlPDFViewer.PdfDocument = null;
            this.pnlPDFViewer.PDFRenderer = null;
            this.pnlPDFViewer.RotationAngle = 0;
            this.pnlPDFViewer.ScrollMouseDown = false;
            this.pnlPDFViewer.Size = new System.Drawing.Size(897, 499);
            this.pnlPDFViewer.StampClicked = false;
            this.pnlPDFViewer.StickyNoteClicked = false;
            this.pnlPDFViewer.TabIndex = 8;
            this.pnlPDFViewer.zoomFactor = 0F;
            // 
            // MDIChildForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1156, 692);
            this.Controls.Add(this.pnlPDFViewer);
            this.Controls.Add(this.dockSiteBottom);
            this.Controls.Add(this.dockSiteLeft);
            this.Controls.Add(this.dockSite2);
            this.Controls.Add(this.dockSite3);
            this.Controls.Add(this.dockSite5);
            this.Controls.Add(this.dockSite6);
            this.Controls.Add(this.dockSite7);
            this.Controls.Add(this.dockSite8);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MDIChildForm";
            this.ShowIcon = false;
            this.Text = "MDIfrm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MDIChildForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MDIChildfrm_FormClosing);
            this.dockSiteBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barSignatures)).EndInit();
            this.barSignatures.ResumeLayout(false);
            this.panelDockSignatures.ResumeLayout(false);
            this.cxtMenuSignatures.ResumeLayout(false);
            this.pnlDockConBlankSigFields.ResumeLayout(false);
            this.pnlDockConComments.ResumeLayout(false);
            this.pnlDockConComments.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advtreeComments)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.dockSiteLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barThumbnails)).EndInit();
            this.barThumbnails.ResumeLayout(false);
            this.panelDockThumbnails.ResumeLayout(false);
            this.panelDockBookMarks.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
