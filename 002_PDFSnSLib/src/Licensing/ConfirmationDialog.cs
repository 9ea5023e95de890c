/*
 * A fixed-size Windows Forms confirmation dialog with an icon, four text labels and OK and Cancel
 * buttons. The constructor first builds the controls in InitializeComponent and then replaces the
 * title and every label and button text with values from StringLookup. OK closes with
 * DialogResult.OK, Cancel closes with DialogResult.Cancel, and Escape closes the form from the
 * form-level key handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Licensing
{
    internal class ConfirmationDialog : Form
    {
        private IContainer components;
        private TableLayoutPanel mainLayout;
        private Label headingLabel;
        private Label messageLabel;
        private Label infoLabel;
        private Label questionLabel;
        private Button okButton;
        private TableLayoutPanel buttonLayout;
        private Button cancelButton;
        private PictureBox iconPictureBox;

        /// <summary>
        /// The texts are assigned after InitializeComponent so they replace the ones set there;
        /// reversing the order would leave the values from InitializeComponent on screen.
        /// </summary>
        internal ConfirmationDialog()
        {
            InitializeComponent();

            Text = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");

            headingLabel.Text = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");

            messageLabel.Text = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");

            infoLabel.Text = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");

            questionLabel.Text = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");

            okButton.Text = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");

            cancelButton.Text = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// KeyPreview is enabled in InitializeComponent, so this handler sees keys before the
        /// focused button does; character 27 is Escape, and every other key is left alone.
        /// </summary>
        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            char ch = e.KeyChar;

            if (ch == (char)27)
                Close();
            else
                return;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))

                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfirmationDialog));
            this.mainLayout = new TableLayoutPanel();
            this.headingLabel = new Label();
            this.messageLabel = new Label();
            this.infoLabel = new Label();
            this.questionLabel = new Label();
            this.buttonLayout = new TableLayoutPanel();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.iconPictureBox = new PictureBox();
            this.mainLayout.SuspendLayout();
            this.buttonLayout.SuspendLayout();
            ((ISupportInitialize)(this.iconPictureBox)).BeginInit();
            this.SuspendLayout();
            this.mainLayout.AutoSize = true;
            this.mainLayout.ColumnCount = 2;
            this.mainLayout.ColumnStyles.Add(new ColumnStyle());
            this.mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.mainLayout.Controls.Add(this.headingLabel, 1, 0);
            this.mainLayout.Controls.Add(this.messageLabel, 1, 1);
            this.mainLayout.Controls.Add(this.infoLabel, 1, 2);
            this.mainLayout.Controls.Add(this.questionLabel, 1, 3);
            this.mainLayout.Controls.Add(this.buttonLayout, 1, 4);
            this.mainLayout.Controls.Add(this.iconPictureBox, 0, 0);
            this.mainLayout.Dock = DockStyle.Fill;
            this.mainLayout.Location = new Point(0, 0);
            this.mainLayout.Name = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            this.mainLayout.RowCount = 5;
            this.mainLayout.RowStyles.Add(new RowStyle());
            this.mainLayout.RowStyles.Add(new RowStyle());
            this.mainLayout.RowStyles.Add(new RowStyle());
            this.mainLayout.RowStyles.Add(new RowStyle());
            this.mainLayout.RowStyles.Add(new RowStyle());
            this.mainLayout.Size = new Size(550, 193);
            this.mainLayout.TabIndex = 0;
            this.headingLabel.AutoSize = true;
            this.headingLabel.Location = new Point(61, 10);
            this.headingLabel.Margin = new Padding(3, 10, 3, 0);
            this.headingLabel.Name = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            this.headingLabel.Size = new Size(475, 26);
            this.headingLabel.TabIndex = 0;
            this.headingLabel.Text = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            this.messageLabel.AutoSize = true;
            this.messageLabel.Location = new Point(61, 46);
            this.messageLabel.Margin = new Padding(3, 10, 3, 0);
            this.messageLabel.Name = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            this.messageLabel.Size = new Size(485, 65);
            this.messageLabel.TabIndex = 1;
            this.messageLabel.Text = resources.GetString(StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5"));
            this.infoLabel.AutoSize = true;
            this.infoLabel.Location = new Point(61, 121);
            this.infoLabel.Margin = new Padding(3, 10, 3, 0);
            this.infoLabel.Name = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            this.infoLabel.Size = new Size(383, 13);
            this.infoLabel.TabIndex = 2;
            this.infoLabel.Text = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            this.questionLabel.AutoSize = true;
            this.questionLabel.Location = new Point(61, 144);
            this.questionLabel.Margin = new Padding(3, 10, 3, 0);
            this.questionLabel.Name = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            this.questionLabel.Size = new Size(258, 13);
            this.questionLabel.TabIndex = 3;
            this.questionLabel.Text = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            this.buttonLayout.AutoSize = true;
            this.buttonLayout.ColumnCount = 3;
            this.buttonLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.buttonLayout.ColumnStyles.Add(new ColumnStyle());
            this.buttonLayout.ColumnStyles.Add(new ColumnStyle());
            this.buttonLayout.Controls.Add(this.okButton, 1, 0);
            this.buttonLayout.Controls.Add(this.cancelButton, 2, 0);
            this.buttonLayout.Dock = DockStyle.Fill;
            this.buttonLayout.Location = new Point(61, 160);
            this.buttonLayout.Name = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            this.buttonLayout.RowCount = 1;
            this.buttonLayout.RowStyles.Add(new RowStyle());
            this.buttonLayout.Size = new Size(486, 30);
            this.buttonLayout.TabIndex = 6;
            this.okButton.AutoSize = true;
            this.okButton.Location = new Point(327, 3);
            this.okButton.MinimumSize = new Size(75, 23);
            this.okButton.Name = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(OnOkClick);
            this.cancelButton.AutoSize = true;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(408, 3);
            this.cancelButton.MinimumSize = new Size(75, 23);
            this.cancelButton.Name = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(OnCancelClick);
            this.iconPictureBox.Location = new Point(15, 15);
            this.iconPictureBox.Margin = new Padding(15, 15, 3, 3);
            this.iconPictureBox.Name = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            this.mainLayout.SetRowSpan(this.iconPictureBox, 5);
            this.iconPictureBox.Size = new Size(40, 37);
            this.iconPictureBox.TabIndex = 7;
            this.iconPictureBox.TabStop = false;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;

            AutoSize = true;
            ClientSize = new Size(550, 193);
            this.Controls.Add(mainLayout);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MaximumSize = new Size(556, 400);
            this.Name = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            StartPosition = FormStartPosition.CenterScreen;

            Text = StringLookup.auh("d9176336cb5e61cfa11f778a68b1f167b1f97c0001042af5ba65aa4c0e0d89f3c3d27ea2bb8f2f60b5");
            this.KeyPress += new KeyPressEventHandler(OnKeyPress);
            this.mainLayout.ResumeLayout(false);
            this.mainLayout.PerformLayout();
            this.buttonLayout.ResumeLayout(false);
            this.buttonLayout.PerformLayout();
            ((ISupportInitialize)(this.iconPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
