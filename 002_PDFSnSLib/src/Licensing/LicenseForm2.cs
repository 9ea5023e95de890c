/*
 * A dialog that collects a license key typed into four text boxes of four characters each. Focus
 * moves to the next box as each one fills. OK checks the boxes in order and sets DialogResult.OK
 * only when all four are full, and the caller then reads the joined key through License. The texts
 * set at design time are replaced when the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Licensing {
  internal class LicenseForm2 : Form {
    /// <summary>
    /// Characters per key group, equal to each box's MaxLength of 4, so a box at this length is
    /// full.
    /// </summary>
    private const int LicenseLenghtV = 4;
    private System.ComponentModel.IContainer components;
    private Button okButton;
    private Button cancelButton;
    private Label hintLabel;
    private Label licenseLabel;
    private TextBox licensePart1Box;
    private TextBox licensePart2Box;
    private TextBox licensePart3Box;
    private TextBox licensePart4Box;
    private Label captionLabel;
    private TableLayoutPanel mainPanel;
    private TableLayoutPanel licensePanel;
    private TableLayoutPanel buttonPanel;
    protected override void Dispose(bool toDispose) {
      if (toDispose && (components != null))
        components.Dispose();
      base.Dispose(toDispose);
    }
    private void InitializeComponent() {
      licensePart1Box = new System.Windows.Forms.TextBox();
      licensePart2Box = new System.Windows.Forms.TextBox();
      licensePart3Box = new System.Windows.Forms.TextBox();
      licensePart4Box = new System.Windows.Forms.TextBox();
      this.okButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.hintLabel = new System.Windows.Forms.Label();
      this.licenseLabel = new System.Windows.Forms.Label();
      this.captionLabel = new System.Windows.Forms.Label();
      this.mainPanel = new System.Windows.Forms.TableLayoutPanel();
      this.licensePanel = new System.Windows.Forms.TableLayoutPanel();
      this.buttonPanel = new System.Windows.Forms.TableLayoutPanel();
      this.mainPanel.SuspendLayout();
      this.licensePanel.SuspendLayout();
      this.buttonPanel.SuspendLayout();
      this.SuspendLayout();
      licensePart1Box.Anchor = AnchorStyles.Left;
      licensePart1Box.Location = new System.Drawing.Point(85, 3);
      licensePart1Box.MaxLength = 4;
      licensePart1Box.Name = "et";
      licensePart1Box.Size = new System.Drawing.Size(55, 20);
      licensePart1Box.TabIndex = 1;
      licensePart1Box.TextAlign = HorizontalAlignment.Center;
      licensePart1Box.TextChanged += new System.EventHandler(this.LicensePart1Box_TextChanged);
      licensePart2Box.Anchor = AnchorStyles.Left;
      licensePart2Box.Location = new System.Drawing.Point(146, 3);
      licensePart2Box.MaxLength = 4;
      licensePart2Box.Name = "eu";
      licensePart2Box.Size = new System.Drawing.Size(55, 20);
      licensePart2Box.TabIndex = 2;
      licensePart2Box.TextAlign = HorizontalAlignment.Center;
      licensePart2Box.TextChanged += new System.EventHandler(this.LicensePart2Box_TextChanged);
      licensePart3Box.Anchor = AnchorStyles.Left;
      licensePart3Box.Location = new System.Drawing.Point(207, 3);
      licensePart3Box.MaxLength = 4;
      licensePart3Box.Name = "ev";
      licensePart3Box.Size = new System.Drawing.Size(55, 20);
      licensePart3Box.TabIndex = 3;
      licensePart3Box.TextAlign = HorizontalAlignment.Center;
      licensePart3Box.TextChanged += new System.EventHandler(this.LicensePart3Box_TextChanged);
      licensePart4Box.Anchor = AnchorStyles.Left;
      licensePart4Box.Location = new System.Drawing.Point(268, 3);
      licensePart4Box.MaxLength = 4;
      licensePart4Box.Name = "ew";
      licensePart4Box.Size = new System.Drawing.Size(55, 20);
      licensePart4Box.TabIndex = 4;
      licensePart4Box.TextAlign = HorizontalAlignment.Center;
      licensePart4Box.TextChanged += new System.EventHandler(this.LicensePart4Box_TextChanged);
      this.okButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.okButton.AutoSize = true;
      this.okButton.Location = new System.Drawing.Point(256, 3);
      this.okButton.Name = "ex";
      this.okButton.Size = new System.Drawing.Size(75, 23);
      this.okButton.TabIndex = 8;
      this.okButton.Text = "ey";
      this.okButton.Click += new System.EventHandler(this.OkButton_Click);
      this.cancelButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.cancelButton.AutoSize = true;
      this.cancelButton.DialogResult = DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point(337, 3);
      this.cancelButton.Name = "ez";
      this.cancelButton.Size = new System.Drawing.Size(75, 23);
      this.cancelButton.TabIndex = 9;
      this.cancelButton.Text = "f0";
      this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
      this.hintLabel.AutoSize = true;
      this.licensePanel.SetColumnSpan(this.hintLabel, 5);
      this.hintLabel.Location = new System.Drawing.Point(3, 26);
      this.hintLabel.Name = "f9";
      this.hintLabel.Size = new System.Drawing.Size(385, 13);
      this.hintLabel.TabIndex = 10;
      this.hintLabel.Text = "f1";
      this.licenseLabel.Anchor = AnchorStyles.Right;
      this.licenseLabel.AutoSize = true;
      this.licenseLabel.Location = new System.Drawing.Point(3, 6);
      this.licenseLabel.Name = "f2";
      this.licenseLabel.Size = new System.Drawing.Size(76, 13);
      this.licenseLabel.TabIndex = 11;
      this.licenseLabel.Text = "f3";
      this.captionLabel.Anchor = AnchorStyles.Left;
      this.captionLabel.AutoSize = true;
      this.captionLabel.Location = new System.Drawing.Point(5, 10);
      this.captionLabel.Margin = new System.Windows.Forms.Padding(5, 10, 3, 0);
      this.captionLabel.Name = "f5";
      this.captionLabel.Size = new System.Drawing.Size(401, 13);
      this.captionLabel.TabIndex = 12;
      this.captionLabel.Text = "f6";
      this.mainPanel.AutoSize = true;
      this.mainPanel.ColumnCount = 1;
      this.mainPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.mainPanel.Controls.Add(this.captionLabel, 0, 0);
      this.mainPanel.Controls.Add(this.licensePanel, 0, 1);
      this.mainPanel.Controls.Add(this.buttonPanel, 0, 2);
      this.mainPanel.Dock = DockStyle.Fill;
      this.mainPanel.Location = new System.Drawing.Point(0, 0);
      this.mainPanel.Name = "f7";
      this.mainPanel.RowCount = 3;
      this.mainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.mainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.mainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.mainPanel.Size = new System.Drawing.Size(421, 111);
      this.mainPanel.TabIndex = 13;
      this.licensePanel.AutoSize = true;
      this.licensePanel.ColumnCount = 5;
      this.licensePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.licensePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.licensePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.licensePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.licensePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.licensePanel.Controls.Add(this.licensePart4Box, 4, 0);
      this.licensePanel.Controls.Add(this.licenseLabel, 0, 0);
      this.licensePanel.Controls.Add(this.licensePart3Box, 3, 0);
      this.licensePanel.Controls.Add(this.licensePart2Box, 2, 0);
      this.licensePanel.Controls.Add(this.licensePart1Box, 1, 0);
      this.licensePanel.Controls.Add(this.hintLabel, 2, 1);
      this.licensePanel.Dock = DockStyle.Fill;
      this.licensePanel.Location = new System.Drawing.Point(5, 26);
      this.licensePanel.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
      this.licensePanel.Name = "f8";
      this.licensePanel.RowCount = 2;
      this.licensePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.licensePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.licensePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 20F));
      this.licensePanel.Size = new System.Drawing.Size(413, 46);
      this.licensePanel.TabIndex = 13;
      this.buttonPanel.AutoSize = true;
      this.buttonPanel.ColumnCount = 3;
      this.buttonPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100F));
      this.buttonPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.buttonPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.buttonPanel.Controls.Add(this.cancelButton, 2, 0);
      this.buttonPanel.Controls.Add(this.okButton, 1, 0);
      this.buttonPanel.Dock = DockStyle.Fill;
      this.buttonPanel.Location = new System.Drawing.Point(3, 78);
      this.buttonPanel.Name = "f9";
      this.buttonPanel.RowCount = 1;
      this.buttonPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.buttonPanel.Size = new System.Drawing.Size(415, 30);
      this.buttonPanel.TabIndex = 14;
      this.AcceptButton = this.okButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.CancelButton = this.cancelButton;
      this.ClientSize = new System.Drawing.Size(421, 111);
      this.Controls.Add(this.mainPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "fa";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "fb";
      this.Load += new System.EventHandler(this.LicenseForm2_Load);
      this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LicenseForm2_KeyPress);
      this.mainPanel.ResumeLayout(false);
      this.mainPanel.PerformLayout();
      this.licensePanel.ResumeLayout(false);
      this.licensePanel.PerformLayout();
      this.buttonPanel.ResumeLayout(false);
      this.buttonPanel.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    internal string License {
      // Places the literal separator string between each pair of boxes, giving three separators
      // for four groups.
      get { return licensePart1Box.Text + " fc" + licensePart2Box.Text + " fc" + licensePart3Box.Text + " fc" + licensePart4Box.Text; }
    }
    internal LicenseForm2() {
      InitializeComponent();
    }
    private void LicenseForm2_Load(object sender, EventArgs e) {
      // Overwrites every caption assigned in InitializeComponent, so visible texts are decided
      // here.
      this.Text = "fd";
      this.captionLabel.Text = "fe";
      this.licenseLabel.Text = "ff";
      this.hintLabel.Text = "fg";
      this.okButton.Text = "fh";
      this.cancelButton.Text = "fi";
    }
    private void LicensePart1Box_TextChanged(object sender, EventArgs e) {
      // Typing the fourth character moves focus on; boxes 2 and 3 chain the same way, and box 4
      // hands focus to OK.
      if (licensePart1Box.Text.Length >= LicenseLenghtV)
        licensePart2Box.Focus();
    }
    private void LicensePart2Box_TextChanged(object sender, EventArgs e) {
      if (licensePart2Box.Text.Length >= LicenseLenghtV)
        licensePart3Box.Focus();
    }
    private void LicensePart3Box_TextChanged(object sender, EventArgs e) {
      if (licensePart3Box.Text.Length >= LicenseLenghtV)
        licensePart4Box.Focus();
    }
    private void LicensePart4Box_TextChanged(object sender, EventArgs e) {
      if (licensePart4Box.Text.Length >= LicenseLenghtV)
        okButton.Focus();
    }
    private void OkButton_Click(object sender, EventArgs e) {
      // Stops at the first group shorter than four characters and focuses it; for example, groups
      // of 4, 3, 4 and 4 characters stop at the second.
      if (licensePart1Box.Text.Length < LicenseLenghtV) {
        MessageBox.Show("fj", "fk", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        licensePart1Box.Focus(); return;
      }
      if (licensePart2Box.Text.Length < LicenseLenghtV) {
        MessageBox.Show("fl", "fm", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        licensePart2Box.Focus(); return;
      }
      if (licensePart3Box.Text.Length < LicenseLenghtV) {
        MessageBox.Show("fn", "fo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        licensePart3Box.Focus(); return;
      }
      if (licensePart4Box.Text.Length < LicenseLenghtV) {
        MessageBox.Show("fp", "fq", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        licensePart4Box.Focus(); return;
      }
      DialogResult = System.Windows.Forms.DialogResult.OK;
      Close();
    }
    private void CancelButton_Click(object sender, EventArgs e) {
      DialogResult = System.Windows.Forms.DialogResult.Cancel;
      Close();
    }
    private void LicenseForm2_KeyPress(object sender, KeyPressEventArgs e) {
      // Code 27 is Escape; with KeyPreview set, the form sees it before the focused control does.
      if (e.KeyChar == 27)
        Close();
    }
  }
}
