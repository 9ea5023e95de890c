/*
 * The constructor fills the drop-down with PLM.Languages, selects PLM.CurrentLanguage, and then
 * writes the captions through PLM. The OK button carries DialogResult.OK, so its click handler
 * sets the language and the dialog then closes. It is also the AcceptButton, so Enter does the
 * same.
 */
using System;
using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// Asks on the first launch which language the program speaks. It lists the language files
    /// that PSSLanguageManager finds, with the current one selected; OK makes the chosen one
    /// current, closing the window keeps the current one.
    /// </summary>
    public class LanguageSelectionForm : Form
    {
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblSelectLanguage;
        private ComboBox cboLanguages;
        private Button btnOk;

        public LanguageSelectionForm()
        {
            InitializeComponent();

            cboLanguages.Items.AddRange(PLM.Languages);
            // If the current language is not among the listed ones, nothing is selected, and OK
            // then leaves the language as it is.
            cboLanguages.SelectedItem = PLM.CurrentLanguage;
            SetLanguageSpecificData();
        }

        private void SetLanguageSpecificData()
        {
            this.Text = PLM["MF_RB_BTN_LANGUAGE"];
            lblSelectLanguage.Text = PLM["MF_RB_BTN_LANGUAGE_TT"];
            btnOk.Text = PLM["CSA_BTN_OK"];
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // With no language file at all there is nothing to choose, and the current one stays.
            if (cboLanguages.SelectedItem != null)
            {
                // The cast holds because the list is DropDownList style and holds only the entries
                // PLM.Languages gave, so no typed text can be selected.
                PLM.CurrentLanguage = (string)cboLanguages.SelectedItem;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblSelectLanguage = new System.Windows.Forms.Label();
            this.cboLanguages = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblSelectLanguage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboLanguages, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnOk, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(284, 121);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblSelectLanguage
            // 
            this.lblSelectLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSelectLanguage.Name = "lblSelectLanguage";
            this.lblSelectLanguage.TabIndex = 0;
            this.lblSelectLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboLanguages
            // 
            this.cboLanguages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLanguages.Name = "cboLanguages";
            this.cboLanguages.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // LanguageSelectionForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 121);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LanguageSelectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
