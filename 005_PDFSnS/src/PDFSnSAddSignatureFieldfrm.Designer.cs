using System;
using System.Collections.Generic;
using System.Drawing;
using PDFSnS.XML;
using System.Windows.Forms;

namespace PDFSnS {
  partial class PDFSnSAddSignatureFieldfrm {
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
      this.components = new System.ComponentModel.Container();
      this.lblSigFieldName = new System.Windows.Forms.Label();
      this.txtSignatureFieldName = new System.Windows.Forms.TextBox();
      this.lblSelectedPages = new System.Windows.Forms.Label();
      this.chkSavePrfSigLoc = new System.Windows.Forms.CheckBox();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.errSignatureFieldName = new System.Windows.Forms.ErrorProvider(this.components);
      this.lstSelectedPages = new System.Windows.Forms.ListBox();
      this.btnPreSigApp = new System.Windows.Forms.Button();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
      ((System.ComponentModel.ISupportInitialize)(this.errSignatureFieldName)).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.tableLayoutPanel3.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblSigFieldName
      // 
      this.lblSigFieldName.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.lblSigFieldName.AutoSize = true;
      this.lblSigFieldName.Location = new System.Drawing.Point(10, 15);
      this.lblSigFieldName.Margin = new System.Windows.Forms.Padding(10, 15, 3, 0);
      this.lblSigFieldName.Name = "lblSigFieldName";
      this.lblSigFieldName.Size = new System.Drawing.Size(108, 13);
      this.lblSigFieldName.TabIndex = 0;
      this.lblSigFieldName.Text = "Signature Field Name";
      // 
      // txtSignatureFieldName
      // 
      this.txtSignatureFieldName.Location = new System.Drawing.Point(10, 31);
      this.txtSignatureFieldName.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
      this.txtSignatureFieldName.Name = "txtSignatureFieldName";
      this.txtSignatureFieldName.Size = new System.Drawing.Size(271, 20);
      this.txtSignatureFieldName.TabIndex = 0;
      this.txtSignatureFieldName.Text = "Signature - 1";
      this.txtSignatureFieldName.Validating += new System.ComponentModel.CancelEventHandler(this.txtSignatureFieldName_Validating);
      // 
      // lblSelectedPages
      // 
      this.lblSelectedPages.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.lblSelectedPages.AutoSize = true;
      this.lblSelectedPages.Location = new System.Drawing.Point(10, 54);
      this.lblSelectedPages.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
      this.lblSelectedPages.Name = "lblSelectedPages";
      this.lblSelectedPages.Size = new System.Drawing.Size(82, 13);
      this.lblSelectedPages.TabIndex = 2;
      this.lblSelectedPages.Text = "Selected Pages";
      // 
      // chkSavePrfSigLoc
      // 
      this.chkSavePrfSigLoc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.chkSavePrfSigLoc.AutoSize = true;
      this.chkSavePrfSigLoc.CausesValidation = false;
      this.chkSavePrfSigLoc.Location = new System.Drawing.Point(10, 3);
      this.chkSavePrfSigLoc.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
      this.chkSavePrfSigLoc.Name = "chkSavePrfSigLoc";
      this.chkSavePrfSigLoc.Size = new System.Drawing.Size(198, 17);
      this.chkSavePrfSigLoc.TabIndex = 2;
      this.chkSavePrfSigLoc.Text = "Save as Preferred Signature Bounds";
      this.chkSavePrfSigLoc.UseVisualStyleBackColor = true;
      this.chkSavePrfSigLoc.CheckedChanged += new System.EventHandler(this.chkSavePrfSigLoc_CheckedChanged);
      // 
      // btnOk
      // 
      this.btnOk.AutoSize = true;
      this.btnOk.Location = new System.Drawing.Point(124, 3);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 23);
      this.btnOk.TabIndex = 3;
      this.btnOk.Text = "OK";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.AutoSize = true;
      this.btnCancel.CausesValidation = false;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(205, 3);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 4;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // errSignatureFieldName
      // 
      this.errSignatureFieldName.ContainerControl = this;
      // 
      // lstSelectedPages
      // 
      this.lstSelectedPages.CausesValidation = false;
      this.lstSelectedPages.FormattingEnabled = true;
      this.lstSelectedPages.Items.AddRange(new object[] {
            "First",
            "Last",
            "All Pages"});
      this.lstSelectedPages.Location = new System.Drawing.Point(10, 70);
      this.lstSelectedPages.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
      this.lstSelectedPages.Name = "lstSelectedPages";
      this.lstSelectedPages.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.lstSelectedPages.Size = new System.Drawing.Size(271, 160);
      this.lstSelectedPages.TabIndex = 1;
      // 
      // btnPreSigApp
      // 
      this.btnPreSigApp.AutoSize = true;
      this.btnPreSigApp.CausesValidation = false;
      this.btnPreSigApp.Enabled = false;
      this.btnPreSigApp.Location = new System.Drawing.Point(40, 26);
      this.btnPreSigApp.Margin = new System.Windows.Forms.Padding(40, 3, 3, 3);
      this.btnPreSigApp.Name = "btnPreSigApp";
      this.btnPreSigApp.Size = new System.Drawing.Size(185, 23);
      this.btnPreSigApp.TabIndex = 5;
      this.btnPreSigApp.Text = "Preferred Signature Appearance";
      this.btnPreSigApp.UseVisualStyleBackColor = true;
      this.btnPreSigApp.Click += new System.EventHandler(this.btnPreSigApp_Click);
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.AutoSize = true;
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 5);
      this.tableLayoutPanel1.Controls.Add(this.lblSigFieldName, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.txtSignatureFieldName, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.lblSelectedPages, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.lstSelectedPages, 0, 3);
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 4);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 6;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(289, 325);
      this.tableLayoutPanel1.TabIndex = 6;
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.AutoSize = true;
      this.tableLayoutPanel2.ColumnCount = 3;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.Controls.Add(this.btnCancel, 2, 0);
      this.tableLayoutPanel2.Controls.Add(this.btnOk, 1, 0);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 294);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 1;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel2.Size = new System.Drawing.Size(283, 29);
      this.tableLayoutPanel2.TabIndex = 0;
      // 
      // tableLayoutPanel3
      // 
      this.tableLayoutPanel3.AutoSize = true;
      this.tableLayoutPanel3.ColumnCount = 1;
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel3.Controls.Add(this.btnPreSigApp, 0, 1);
      this.tableLayoutPanel3.Controls.Add(this.chkSavePrfSigLoc, 0, 0);
      this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 236);
      this.tableLayoutPanel3.Name = "tableLayoutPanel3";
      this.tableLayoutPanel3.RowCount = 2;
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel3.Size = new System.Drawing.Size(283, 52);
      this.tableLayoutPanel3.TabIndex = 1;
      // 
      // PDFSnSAddSignatureFieldfrm
      // 
      this.AcceptButton = this.btnOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(289, 325);
      this.Controls.Add(this.tableLayoutPanel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PDFSnSAddSignatureFieldfrm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "PDF S&S - Add Signature Field";
      this.Load += new System.EventHandler(this.PDFSnSAddSignatureFieldfrm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.errSignatureFieldName)).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.tableLayoutPanel3.ResumeLayout(false);
      this.tableLayoutPanel3.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private Label lblSigFieldName;
    private TextBox txtSignatureFieldName;
    private Label lblSelectedPages;
    private CheckBox chkSavePrfSigLoc;
    private Button btnOk;
    private Button btnCancel;
    public Rectangle DrawingRectangle;
    private ErrorProvider errSignatureFieldName;
    private ListBox lstSelectedPages;
    private Button btnPreSigApp;
    private int _pdfPages;
    private int _CurrentPage;
    private int _SignatureNumber;
    private List<int> _SelectedPageNumber;
    private SignatureAppearance _sigAppearanceObject;
    private PrefferedSigLocInfo _prefferedSigLocInfo;
    private Dictionary<int, List<Control>> _formFields;
    private FormFieldsManager _formFieldManager;
    private SignatureAppearances _signatureAppearances;
    public int selectedIndex;
    private TableLayoutPanel tableLayoutPanel1;
    private TableLayoutPanel tableLayoutPanel2;
    private TableLayoutPanel tableLayoutPanel3;

  }
}
