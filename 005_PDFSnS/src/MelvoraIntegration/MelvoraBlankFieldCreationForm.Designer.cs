namespace PDFSnS.MelvoraIntegration
{
    partial class MelvoraBlankFieldCreationForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MelvoraBlankFieldCreationForm));
            this.tlpRootPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tlpFieldNamePanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblFieldName = new System.Windows.Forms.Label();
            this.txtFieldName = new System.Windows.Forms.TextBox();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabPageIndividuals = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnAddContact = new System.Windows.Forms.Button();
            this.lblNote = new System.Windows.Forms.Label();
            this.lstvIndividuals = new System.Windows.Forms.ListView();
            this.tabPageGroups = new System.Windows.Forms.TabPage();
            this.atvGroups = new DevComponents.AdvTree.AdvTree();
            this.node1 = new DevComponents.AdvTree.Node();
            this.node2 = new DevComponents.AdvTree.Node();
            this.node3 = new DevComponents.AdvTree.Node();
            this.node4 = new DevComponents.AdvTree.Node();
            this.node5 = new DevComponents.AdvTree.Node();
            this.node6 = new DevComponents.AdvTree.Node();
            this.node7 = new DevComponents.AdvTree.Node();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.tlpButtonsPanel = new System.Windows.Forms.TableLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.chkIWillSign = new System.Windows.Forms.CheckBox();
            this.tlpRootPanel.SuspendLayout();
            this.tlpFieldNamePanel.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tabPageIndividuals.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabPageGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.atvGroups)).BeginInit();
            this.tlpButtonsPanel.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpRootPanel
            // 
            this.tlpRootPanel.ColumnCount = 1;
            this.tlpRootPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRootPanel.Controls.Add(this.tlpFieldNamePanel, 0, 0);
            this.tlpRootPanel.Controls.Add(this.tabMain, 0, 1);
            this.tlpRootPanel.Controls.Add(this.tlpButtonsPanel, 0, 2);
            this.tlpRootPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpRootPanel.Location = new System.Drawing.Point(0, 0);
            this.tlpRootPanel.Name = "tlpRootPanel";
            this.tlpRootPanel.RowCount = 3;
            this.tlpRootPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpRootPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRootPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 47F));
            this.tlpRootPanel.Size = new System.Drawing.Size(374, 393);
            this.tlpRootPanel.TabIndex = 0;
            // 
            // tlpFieldNamePanel
            // 
            this.tlpFieldNamePanel.ColumnCount = 2;
            this.tlpFieldNamePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 27.98913F));
            this.tlpFieldNamePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 72.01087F));
            this.tlpFieldNamePanel.Controls.Add(this.lblFieldName, 0, 0);
            this.tlpFieldNamePanel.Controls.Add(this.txtFieldName, 1, 0);
            this.tlpFieldNamePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpFieldNamePanel.Location = new System.Drawing.Point(3, 3);
            this.tlpFieldNamePanel.Name = "tlpFieldNamePanel";
            this.tlpFieldNamePanel.RowCount = 1;
            this.tlpFieldNamePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpFieldNamePanel.Size = new System.Drawing.Size(368, 29);
            this.tlpFieldNamePanel.TabIndex = 0;
            // 
            // lblFieldName
            // 
            this.lblFieldName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblFieldName.AutoSize = true;
            this.lblFieldName.Location = new System.Drawing.Point(36, 9);
            this.lblFieldName.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblFieldName.Name = "lblFieldName";
            this.lblFieldName.Size = new System.Drawing.Size(63, 13);
            this.lblFieldName.TabIndex = 0;
            this.lblFieldName.Text = "Field Name:";
            // 
            // txtFieldName
            // 
            this.txtFieldName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtFieldName.Location = new System.Drawing.Point(105, 4);
            this.txtFieldName.Name = "txtFieldName";
            this.txtFieldName.Size = new System.Drawing.Size(204, 20);
            this.txtFieldName.TabIndex = 1;
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tabPageIndividuals);
            this.tabMain.Controls.Add(this.tabPageGroups);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(3, 38);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(368, 305);
            this.tabMain.TabIndex = 1;
            // 
            // tabPageIndividuals
            // 
            this.tabPageIndividuals.Controls.Add(this.tableLayoutPanel1);
            this.tabPageIndividuals.Location = new System.Drawing.Point(4, 22);
            this.tabPageIndividuals.Name = "tabPageIndividuals";
            this.tabPageIndividuals.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageIndividuals.Size = new System.Drawing.Size(360, 279);
            this.tabPageIndividuals.TabIndex = 0;
            this.tabPageIndividuals.Text = "Individuals";
            this.tabPageIndividuals.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lstvIndividuals, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblNote, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 77.41936F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 61F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(354, 273);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // btnAddContact
            // 
            this.btnAddContact.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnAddContact.Location = new System.Drawing.Point(252, 3);
            this.btnAddContact.Name = "btnAddContact";
            this.btnAddContact.Size = new System.Drawing.Size(99, 21);
            this.btnAddContact.TabIndex = 0;
            this.btnAddContact.Text = "Add Contact";
            this.btnAddContact.UseVisualStyleBackColor = true;
            this.btnAddContact.Click += new System.EventHandler(this.btnAddContact_Click);
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Location = new System.Drawing.Point(3, 226);
            this.lblNote.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(340, 39);
            this.lblNote.TabIndex = 8;
            this.lblNote.Text = resources.GetString("lblNote.Text");
            // 
            // lstvIndividuals
            // 
            this.lstvIndividuals.CheckBoxes = true;
            this.lstvIndividuals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstvIndividuals.Location = new System.Drawing.Point(3, 3);
            this.lstvIndividuals.Name = "lstvIndividuals";
            this.lstvIndividuals.Size = new System.Drawing.Size(348, 188);
            this.lstvIndividuals.TabIndex = 6;
            this.lstvIndividuals.UseCompatibleStateImageBehavior = false;
            this.lstvIndividuals.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstvIndividuals_ItemChecked);
            // 
            // tabPageGroups
            // 
            this.tabPageGroups.Controls.Add(this.atvGroups);
            this.tabPageGroups.Location = new System.Drawing.Point(4, 22);
            this.tabPageGroups.Name = "tabPageGroups";
            this.tabPageGroups.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGroups.Size = new System.Drawing.Size(360, 279);
            this.tabPageGroups.TabIndex = 1;
            this.tabPageGroups.Text = "Groups";
            this.tabPageGroups.UseVisualStyleBackColor = true;
            // 
            // atvGroups
            // 
            this.atvGroups.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.atvGroups.AllowDrop = true;
            this.atvGroups.BackColor = System.Drawing.SystemColors.Window;
            this.atvGroups.BackgroundStyle.Class = "TreeBorderKey";
            this.atvGroups.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.atvGroups.Dock = System.Windows.Forms.DockStyle.Top;
            this.atvGroups.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.atvGroups.Location = new System.Drawing.Point(3, 3);
            this.atvGroups.Name = "atvGroups";
            this.atvGroups.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node1,
            this.node4});
            this.atvGroups.NodesConnector = this.nodeConnector1;
            this.atvGroups.NodeStyle = this.elementStyle1;
            this.atvGroups.PathSeparator = ";";
            this.atvGroups.Size = new System.Drawing.Size(354, 270);
            this.atvGroups.Styles.Add(this.elementStyle1);
            this.atvGroups.TabIndex = 0;
            this.atvGroups.Text = "advTree1";
            this.atvGroups.SelectedIndexChanged += new System.EventHandler(this.atvGroups_SelectedIndexChanged);
            // 
            // node1
            // 
            this.node1.CheckBoxVisible = true;
            this.node1.Expanded = true;
            this.node1.Name = "node1";
            this.node1.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node2,
            this.node3});
            this.node1.Text = "node1";
            // 
            // node2
            // 
            this.node2.Name = "node2";
            this.node2.Text = "sdfsdf";
            // 
            // node3
            // 
            this.node3.Name = "node3";
            this.node3.Text = "sdfsdf";
            // 
            // node4
            // 
            this.node4.CheckBoxVisible = true;
            this.node4.Expanded = true;
            this.node4.Name = "node4";
            this.node4.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node5,
            this.node6,
            this.node7});
            this.node4.Text = "sdfsdfsfss";
            // 
            // node5
            // 
            this.node5.Name = "node5";
            this.node5.Text = "ddddd";
            // 
            // node6
            // 
            this.node6.Name = "node6";
            this.node6.Text = "ddfffff";
            // 
            // node7
            // 
            this.node7.Name = "node7";
            this.node7.Text = "sssss";
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.Class = "";
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // tlpButtonsPanel
            // 
            this.tlpButtonsPanel.ColumnCount = 3;
            this.tlpButtonsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtonsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            this.tlpButtonsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.tlpButtonsPanel.Controls.Add(this.btnOK, 1, 0);
            this.tlpButtonsPanel.Controls.Add(this.btnCancel, 2, 0);
            this.tlpButtonsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.tlpButtonsPanel.Location = new System.Drawing.Point(3, 349);
            this.tlpButtonsPanel.Name = "tlpButtonsPanel";
            this.tlpButtonsPanel.RowCount = 1;
            this.tlpButtonsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtonsPanel.Size = new System.Drawing.Size(368, 41);
            this.tlpButtonsPanel.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(181, 9);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(89, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(279, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.btnAddContact, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.chkIWillSign, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 194);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(354, 27);
            this.tableLayoutPanel2.TabIndex = 9;
            // 
            // chkIWillSign
            // 
            this.chkIWillSign.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.chkIWillSign.AutoSize = true;
            this.chkIWillSign.Location = new System.Drawing.Point(3, 5);
            this.chkIWillSign.Name = "chkIWillSign";
            this.chkIWillSign.Size = new System.Drawing.Size(112, 17);
            this.chkIWillSign.TabIndex = 8;
            this.chkIWillSign.Text = "I will sign this field.";
            this.chkIWillSign.UseVisualStyleBackColor = true;
            this.chkIWillSign.CheckedChanged += new System.EventHandler(this.chkIWillSign_CheckedChanged);
            // 
            // MelvoraBlankFieldCreationForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(374, 393);
            this.Controls.Add(this.tlpRootPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MelvoraBlankFieldCreationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Dallanix Docs - Draw a signature field";
            this.tlpRootPanel.ResumeLayout(false);
            this.tlpFieldNamePanel.ResumeLayout(false);
            this.tlpFieldNamePanel.PerformLayout();
            this.tabMain.ResumeLayout(false);
            this.tabPageIndividuals.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabPageGroups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.atvGroups)).EndInit();
            this.tlpButtonsPanel.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tlpRootPanel;
        private System.Windows.Forms.TableLayoutPanel tlpFieldNamePanel;
        private System.Windows.Forms.Label lblFieldName;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tabPageIndividuals;
        private System.Windows.Forms.TabPage tabPageGroups;
        private System.Windows.Forms.TableLayoutPanel tlpButtonsPanel;
        private System.Windows.Forms.TextBox txtFieldName;
        private System.Windows.Forms.Button btnAddContact;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private DevComponents.AdvTree.AdvTree atvGroups;
        private DevComponents.AdvTree.Node node1;
        private DevComponents.AdvTree.Node node2;
        private DevComponents.AdvTree.Node node3;
        private DevComponents.AdvTree.Node node4;
        private DevComponents.AdvTree.Node node5;
        private DevComponents.AdvTree.Node node6;
        private DevComponents.AdvTree.Node node7;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.ListView lstvIndividuals;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.CheckBox chkIWillSign;
    }
}
