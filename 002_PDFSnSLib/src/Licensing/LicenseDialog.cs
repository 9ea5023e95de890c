/*
 * Shows a fixed-size dialog with two read-only authorization codes and one entry box for the
 * activation code that matches each. The caller must set LicenseManager and both authorization
 * codes through the write-only properties before the form is shown, because Load copies the codes
 * into the read-only boxes. The button passes the first entered code, then the second, to
 * LicenseManager.ApplyActivationCode. The dialog closes with DialogResult.OK only when both codes
 * report activation.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
namespace Licensing {
    internal partial class LicenseDialog : Form {
        private LicenseManager licenseManager; private string rcpAuthorizationCode; private string fvAuthorizationCode;
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private Label label1;
        private TextBox textBox1;
        private Label label2;
        private Button button1;
        private TextBox textBox3;
        private Label label5;
        private GroupBox groupBox2;
        private TextBox textBox4;
        private TextBox textBox2;
        private Label label3;
        private Label label4;
        internal LicenseManager LicenseManager { set { this.licenseManager = value; } }
        internal string RCPAuthorizationCode { set { this.rcpAuthorizationCode = value; } }
        internal string FVAuthorizationCode { set { this.fvAuthorizationCode = value; } }
        internal LicenseDialog() {
            this.InitializeComponent();
        }
        /// <summary>
        /// Any exception in the try lands in the catch, including the one IsCodeAccepted throws for
        /// a rejected code. The catch uses firstCodeAccepted to decide which box to refocus, so the
        /// user retypes only the code that failed.
        /// </summary>
        private void button1_Click(object sender, EventArgs by) {
            bool firstCodeAccepted = false;
            try {
                int result;
                bool accepted;
                result = this.licenseManager.ApplyActivationCode(this.textBox3.Text);
                accepted = this.IsCodeAccepted(result);
                if (accepted) {
                    firstCodeAccepted = true;
                    // This is reached only after the first code was accepted, so the second code
                    // is never applied when the first one is rejected.
                    result = this.licenseManager.ApplyActivationCode(this.textBox2.Text);
                    bool secondAccepted;
                    secondAccepted = this.IsCodeAccepted(result);
                    if (secondAccepted) {
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
            } catch (Exception e) {
                System.Windows.Forms.MessageBox.Show(e.Message, Resources2.auh(""), MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (firstCodeAccepted) {
                    this.textBox2.Focus();
                    this.textBox2.SelectAll();
                } else {
                    this.textBox3.Focus();
                    this.textBox3.SelectAll();
                }
            }
        }
        /// <summary>
        /// Returns true only for MA_SUCCESS_ACTIVATED. Every other return code throws with the
        /// number in the message, so callers never get false.
        /// </summary>
        private bool IsCodeAccepted(int result) {
            if (result == (int)SSCProt.RETURNCODES.MA_SUCCESS_ACTIVATED) {
                return true;
            }
            throw new Exception("The activation code was not accepted, return code: " + result.ToString());
        }
        private void LicenseDialog_Load(object sender, System.EventArgs e) {
            this.textBox1.Text = this.rcpAuthorizationCode;
            this.textBox4.Text = this.fvAuthorizationCode;
            this.Text = Resources2.auh("");
            this.groupBox1.Text = Resources2.auh("");
            this.label1.Text = Resources2.auh("");
            this.label2.Text = Resources2.auh("");
            this.groupBox2.Text = Resources2.auh("");
            this.label4.Text = Resources2.auh("");
            this.label3.Text = Resources2.auh("");
            this.label5.Text = Resources2.auh("");
            this.button1.Text = Resources2.auh("");
        }
        /// <summary>
        /// Character 27 is Escape. KeyPreview is set in InitializeComponent so the form receives
        /// the key even while a text box has focus. Closing this way never sets DialogResult to OK.
        /// </summary>
        private void LicenseDialog_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            char i = e.KeyChar; int h = 27;
            if (i == h) {
                this.Close();
            }
        }
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseDialog));
            this.groupBox1 = new GroupBox();
            this.textBox1 = new TextBox();
            this.textBox3 = new TextBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.button1 = new Button();
            this.label5 = new Label();
            this.groupBox2 = new GroupBox();
            this.textBox4 = new TextBox();
            this.textBox2 = new TextBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.textBox3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = Resources2.auh("");
            this.groupBox1.Size = new Size(377, 86);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = Resources2.auh("");
            this.textBox1.Location = new Point(150, 19);
            this.textBox1.Name = Resources2.auh("");
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(186, 20);
            this.textBox1.TabIndex = 2;
            this.textBox3.Location = new Point(150, 54);
            this.textBox3.Name = Resources2.auh("");
            this.textBox3.Size = new Size(186, 20);
            this.textBox3.TabIndex = 2;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(36, 57);
            this.label2.Name = Resources2.auh("");
            this.label2.Size = new Size(85, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = Resources2.auh("");
            this.label1.AutoSize = true;
            this.label1.Location = new Point(36, 22);
            this.label1.Name = Resources2.auh("");
            this.label1.Size = new Size(99, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = Resources2.auh("");
            this.button1.Location = new Point(272, 212);
            this.button1.Name = Resources2.auh("");
            this.button1.Size = new Size(120, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = Resources2.auh("");
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 196);
            this.label5.Name = Resources2.auh("");
            this.label5.Size = new Size(362, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = Resources2.auh("");
            this.groupBox2.Controls.Add(this.textBox4);
            this.groupBox2.Controls.Add(this.textBox2);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new Point(15, 104);
            this.groupBox2.Name = Resources2.auh("");
            this.groupBox2.Size = new Size(377, 86);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = Resources2.auh("");
            this.textBox4.Location = new Point(147, 19);
            this.textBox4.Name = Resources2.auh("");
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new Size(186, 20);
            this.textBox4.TabIndex = 2;
            this.textBox2.Location = new Point(147, 54);
            this.textBox2.Name = Resources2.auh("");
            this.textBox2.Size = new Size(186, 20);
            this.textBox2.TabIndex = 2;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(36, 57);
            this.label3.Name = Resources2.auh("");
            this.label3.Size = new Size(85, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = Resources2.auh("");
            this.label4.AutoSize = true;
            this.label4.Location = new Point(36, 22);
            this.label4.Name = Resources2.auh("");
            this.label4.Size = new Size(99, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = Resources2.auh("");
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(404, 247);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject(Resources2.auh(""));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = Resources2.auh("");
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Resources2.auh("");
            this.Load += new EventHandler(this.LicenseDialog_Load);
            this.KeyPress += new KeyPressEventHandler(this.LicenseDialog_KeyPress);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
