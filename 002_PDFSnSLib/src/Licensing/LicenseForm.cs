/*
 * Shows a modal dialog where a key is typed as four groups of four characters. Each box moves
 * focus to the next box once it holds four characters, and the last box moves focus to OK. OK
 * checks the boxes in order and keeps the dialog open at the first short one; otherwise it sets
 * DialogResult.OK and closes, and the caller then reads License. Cancel and Escape close the
 * dialog, and Load sets all captions again after InitializeComponent has set them.
 */
using System;
namespace Licensing
{
    internal class LicenseForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox firstPartTextBox;
        private System.Windows.Forms.TextBox secondPartTextBox;
        private System.Windows.Forms.TextBox thirdPartTextBox;
        private System.Windows.Forms.TextBox fourthPartTextBox;
        private System.Windows.Forms.TableLayoutPanel mainLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel headerLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel keyLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel buttonLayoutPanel;
        private System.Windows.Forms.Label licenseLabel;
        private System.Windows.Forms.Label headerLabel;
        private System.Windows.Forms.Label hintLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        /// <summary>
        /// Disposes the designer container only on an explicit Dispose, not from the finalizer
        /// path, and then always calls the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            bool flag = disposing;
            if (flag)
            {
                System.ComponentModel.IContainer container = components;
                if (container != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds a three-row main panel holding the header, the key row and the buttons. The key
        /// panel's first row has the label and then the four boxes in columns 1 to 4, and the hint
        /// spans all five columns below them. Layout is suspended on every panel during setup and
        /// resumed at the end, so each panel lays out once.
        /// </summary>
        private void InitializeComponent()
        {
            firstPartTextBox = new System.Windows.Forms.TextBox();
            secondPartTextBox = new System.Windows.Forms.TextBox();
            thirdPartTextBox = new System.Windows.Forms.TextBox();
            fourthPartTextBox = new System.Windows.Forms.TextBox();
            mainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            headerLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            headerLabel = new System.Windows.Forms.Label();
            keyLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            hintLabel = new System.Windows.Forms.Label();
            licenseLabel = new System.Windows.Forms.Label();
            buttonLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            cancelButton = new System.Windows.Forms.Button();
            okButton = new System.Windows.Forms.Button();
            mainLayoutPanel.SuspendLayout();
            headerLayoutPanel.SuspendLayout();
            keyLayoutPanel.SuspendLayout();
            buttonLayoutPanel.SuspendLayout();
            SuspendLayout();
            firstPartTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            firstPartTextBox.Location = new System.Drawing.Point(85, 3);
            firstPartTextBox.MaxLength = 4;
            firstPartTextBox.Name = StringLookup.auh("");
            firstPartTextBox.Size = new System.Drawing.Size(55, 20);
            firstPartTextBox.TabIndex = 1;
            firstPartTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            firstPartTextBox.TextChanged += new System.EventHandler(FirstPartTextBox_TextChanged);
            secondPartTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            secondPartTextBox.Location = new System.Drawing.Point(146, 3);
            secondPartTextBox.MaxLength = 4;
            secondPartTextBox.Name = StringLookup.auh("");
            secondPartTextBox.Size = new System.Drawing.Size(55, 20);
            secondPartTextBox.TabIndex = 2;
            secondPartTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            secondPartTextBox.TextChanged += new System.EventHandler(SecondPartTextBox_TextChanged);
            thirdPartTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            thirdPartTextBox.Location = new System.Drawing.Point(207, 3);
            thirdPartTextBox.MaxLength = 4;
            thirdPartTextBox.Name = StringLookup.auh("");
            thirdPartTextBox.Size = new System.Drawing.Size(55, 20);
            thirdPartTextBox.TabIndex = 3;
            thirdPartTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            thirdPartTextBox.TextChanged += new System.EventHandler(ThirdPartTextBox_TextChanged);
            fourthPartTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            fourthPartTextBox.Location = new System.Drawing.Point(268, 3);
            fourthPartTextBox.MaxLength = 4;
            fourthPartTextBox.Name = StringLookup.auh("");
            fourthPartTextBox.Size = new System.Drawing.Size(55, 20);
            fourthPartTextBox.TabIndex = 4;
            fourthPartTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            fourthPartTextBox.TextChanged += new System.EventHandler(FourthPartTextBox_TextChanged);
            mainLayoutPanel.AutoSize = true;
            mainLayoutPanel.ColumnCount = 1;
            mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            mainLayoutPanel.Controls.Add(headerLayoutPanel, 0, 0);
            mainLayoutPanel.Controls.Add(keyLayoutPanel, 0, 1);
            mainLayoutPanel.Controls.Add(buttonLayoutPanel, 0, 2);
            mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            mainLayoutPanel.Location = new System.Drawing.Point(0, 0);
            mainLayoutPanel.Name = StringLookup.auh("");
            mainLayoutPanel.RowCount = 3;
            mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            mainLayoutPanel.Size = new System.Drawing.Size(425, 99);
            mainLayoutPanel.TabIndex = 13;
            headerLayoutPanel.AutoSize = true;
            headerLayoutPanel.ColumnCount = 1;
            headerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            headerLayoutPanel.Controls.Add(headerLabel, 0, 0);
            headerLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            headerLayoutPanel.Location = new System.Drawing.Point(3, 3);
            headerLayoutPanel.Name = StringLookup.auh("");
            headerLayoutPanel.RowCount = 1;
            headerLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            headerLayoutPanel.Size = new System.Drawing.Size(419, 13);
            headerLayoutPanel.TabIndex = 0;
            headerLabel.AutoSize = true;
            headerLabel.Location = new System.Drawing.Point(3, 0);
            headerLabel.Name = StringLookup.auh("");
            headerLabel.Size = new System.Drawing.Size(401, 13);
            headerLabel.TabIndex = 10;
            headerLabel.Text = StringLookup.auh("");
            keyLayoutPanel.AutoSize = true;
            keyLayoutPanel.ColumnCount = 5;
            keyLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            keyLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            keyLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            keyLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            keyLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            keyLayoutPanel.Controls.Add(fourthPartTextBox, 4, 0);
            keyLayoutPanel.Controls.Add(thirdPartTextBox, 3, 0);
            keyLayoutPanel.Controls.Add(hintLabel, 0, 1);
            keyLayoutPanel.Controls.Add(licenseLabel, 0, 0);
            keyLayoutPanel.Controls.Add(secondPartTextBox, 2, 0);
            keyLayoutPanel.Controls.Add(firstPartTextBox, 1, 0);
            keyLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            keyLayoutPanel.Location = new System.Drawing.Point(3, 22);
            keyLayoutPanel.Name = StringLookup.auh("");
            keyLayoutPanel.RowCount = 2;
            keyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            keyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            keyLayoutPanel.Size = new System.Drawing.Size(419, 39);
            keyLayoutPanel.TabIndex = 1;
            hintLabel.AutoSize = true;
            keyLayoutPanel.SetColumnSpan(hintLabel, 5);
            hintLabel.Location = new System.Drawing.Point(3, 26);
            hintLabel.Name = StringLookup.auh("");
            hintLabel.Size = new System.Drawing.Size(398, 13);
            hintLabel.TabIndex = 10;
            hintLabel.Text = StringLookup.auh("");
            licenseLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            licenseLabel.AutoSize = true;
            licenseLabel.Location = new System.Drawing.Point(3, 6);
            licenseLabel.Name = StringLookup.auh("");
            licenseLabel.Size = new System.Drawing.Size(76, 13);
            licenseLabel.TabIndex = 10;
            licenseLabel.Text = StringLookup.auh("");
            buttonLayoutPanel.AutoSize = true;
            buttonLayoutPanel.ColumnCount = 3;
            buttonLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
            buttonLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            buttonLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            buttonLayoutPanel.Controls.Add(cancelButton, 2, 0);
            buttonLayoutPanel.Controls.Add(okButton, 1, 0);
            buttonLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            buttonLayoutPanel.Location = new System.Drawing.Point(3, 67);
            buttonLayoutPanel.Name = StringLookup.auh("");
            buttonLayoutPanel.RowCount = 1;
            buttonLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            buttonLayoutPanel.Size = new System.Drawing.Size(419, 29);
            buttonLayoutPanel.TabIndex = 2;
            cancelButton.AutoSize = true;
            cancelButton.Location = new System.Drawing.Point(341, 3);
            cancelButton.Name = StringLookup.auh("");
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 9;
            cancelButton.Text = StringLookup.auh("");
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new System.EventHandler(CancelButton_Click);
            okButton.AutoSize = true;
            okButton.Location = new System.Drawing.Point(260, 3);
            okButton.Name = StringLookup.auh("");
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 10;
            okButton.Text = StringLookup.auh("");
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new System.EventHandler(OkButton_Click);
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            base.ClientSize = new System.Drawing.Size(425, 99);
            base.Controls.Add(mainLayoutPanel);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            base.KeyPreview = true;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = StringLookup.auh("");
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = StringLookup.auh("");
            base.Load += new System.EventHandler(LicenseForm_Load);
            base.KeyPress += new System.Windows.Forms.KeyPressEventHandler(LicenseForm_KeyPress);
            mainLayoutPanel.ResumeLayout(false);
            mainLayoutPanel.PerformLayout();
            headerLayoutPanel.ResumeLayout(false);
            headerLayoutPanel.PerformLayout();
            keyLayoutPanel.ResumeLayout(false);
            keyLayoutPanel.PerformLayout();
            buttonLayoutPanel.ResumeLayout(false);
            buttonLayoutPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        /// <summary>
        /// Joins the four box texts in order with a separator between each pair and does no
        /// checking of its own. Read it only after the dialog returns OK, when each part has at
        /// least four characters.
        /// </summary>
        internal string License
        {
            get
            {
                return firstPartTextBox.Text + StringLookup.auh("") + secondPartTextBox.Text + StringLookup.auh("") + thirdPartTextBox.Text + StringLookup.auh("") + fourthPartTextBox.Text;
            }
        }
        internal LicenseForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Sets the window title, labels and button captions again, overwriting the ones assigned
        /// in InitializeComponent.
        /// </summary>
        private void LicenseForm_Load(object sender, EventArgs e)
        {
            Text = StringLookup.auh("");
            headerLabel.Text = StringLookup.auh("");
            licenseLabel.Text = StringLookup.auh("");
            hintLabel.Text = StringLookup.auh("");
            okButton.Text = StringLookup.auh("");
            cancelButton.Text = StringLookup.auh("");
        }
        /// <summary>
        /// Typing the fourth character makes the length 4, so focus jumps to the second box and the
        /// key can be entered without tabbing.
        /// </summary>
        private void FirstPartTextBox_TextChanged(object sender, EventArgs e)
        {
            int length = firstPartTextBox.Text.Length;
            int num = 4;
            if (length >= num)
            {
                System.Windows.Forms.TextBox textBox = secondPartTextBox;
                textBox.Focus();
            }
        }
        private void SecondPartTextBox_TextChanged(object sender, EventArgs e)
        {
            int length = secondPartTextBox.Text.Length;
            int num = 4;
            if (length >= num)
            {
                System.Windows.Forms.TextBox textBox = thirdPartTextBox;
                textBox.Focus();
            }
        }
        private void ThirdPartTextBox_TextChanged(object sender, EventArgs e)
        {
            int length = thirdPartTextBox.Text.Length;
            int num = 4;
            if (length >= num)
            {
                System.Windows.Forms.TextBox textBox = fourthPartTextBox;
                textBox.Focus();
            }
        }
        /// <summary>
        /// A full last group moves focus to OK rather than to another box.
        /// </summary>
        private void FourthPartTextBox_TextChanged(object sender, EventArgs e)
        {
            int length = fourthPartTextBox.Text.Length;
            int num = 4;
            if (length >= num)
            {
                System.Windows.Forms.Button button = okButton;
                button.Focus();
            }
        }
        /// <summary>
        /// Checks the groups from first to fourth and stops at the first one shorter than 4. For
        /// example, with "ABCD" and "EF" a warning is shown, focus returns to the second box and
        /// the dialog stays open.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            int length = firstPartTextBox.Text.Length;
            int num = 4;
            if (length < num)
            {
                System.Windows.Forms.MessageBox.Show(StringLookup.auh(""), StringLookup.auh(""), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                firstPartTextBox.Focus();
                return;
            }
            int length2 = secondPartTextBox.Text.Length;
            int num2 = 4;
            if (length2 < num2)
            {
                System.Windows.Forms.MessageBox.Show(StringLookup.auh(""), StringLookup.auh(""), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                secondPartTextBox.Focus();
                return;
            }
            int length3 = thirdPartTextBox.Text.Length;
            int num3 = 4;
            if (length3 < num3)
            {
                System.Windows.Forms.MessageBox.Show(StringLookup.auh(""), StringLookup.auh(""), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                thirdPartTextBox.Focus();
                return;
            }
            int length4 = fourthPartTextBox.Text.Length;
            int num4 = 4;
            if (length4 < num4)
            {
                System.Windows.Forms.MessageBox.Show(StringLookup.auh(""), StringLookup.auh(""), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                fourthPartTextBox.Focus();
                return;
            }
            // DialogResult is set before Close so that ShowDialog returns OK to the caller.
            base.DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        private void CancelButton_Click(object sender, EventArgs e)
        {
            base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// KeyPreview is on, so the form receives key presses before the focused box does.
        /// Character 27 is Escape, and closing a modal dialog without setting DialogResult makes
        /// ShowDialog return Cancel.
        /// </summary>
        private void LicenseForm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            char keyChar = e.KeyChar;
            int num = 27;
            if (keyChar == num)
            {
                Close();
            }
        }
    }
}
