/*
 * Shows a dialog after a failed connection to the registration server and lets the user choose to
 * configure a proxy, register manually, or cancel. The caller sets Operation before showing the
 * form, because the Load handler reads it once to pick the wording of the manual button and its
 * label, replacing the designer text. Each button stores its choice in DialogAction, sets
 * DialogResult and closes the form, so the caller reads DialogAction after ShowDialog returns.
 */
using System;
using System.Windows.Forms;
using PDFSnSBizRules;

namespace PDFSnSLib
{
    internal class ConnectionErrorMsgBox : Form
    {
        internal enum Action
        {
            ConfigureProxy,
            ManualActivation,
            Exit
        }

        private PDFSnSLicenseManager.LicenseOperation _Operation;
        /// <summary>
        /// Keeps its default, ConfigureProxy, when the form is closed by Escape or the title bar
        /// instead of a button; DialogResult then reads Cancel for a modal form.
        /// </summary>
        private Action _DialogAction;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblConnectionError;
        private System.Windows.Forms.Label lblConfigureProxy;
        private System.Windows.Forms.Label lblManualActivation;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnManualActivation;
        private System.Windows.Forms.Button btnConfigureProxy;


        #region Properties

        /// <summary>
        /// Write-only, and it must be set before the form loads, since the Load handler reads it
        /// only at that moment.
        /// </summary>
        internal PDFSnSLicenseManager.LicenseOperation Operation
        {
            set { _Operation = value; }
        }
        
        internal Action DialogAction
        {
            get { return _DialogAction; }
        }
        
        #endregion // Properties


        #region Constructor

        internal ConnectionErrorMsgBox()
        {
            InitializeComponent();
        }
        #endregion // Constructor

        #region Event Handlers

        private void btnConfigureProxy_Click(object sender, EventArgs e)
        {
            _DialogAction = Action.ConfigureProxy;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void btnManualActivation_Click(object sender, EventArgs e)
        {
            _DialogAction = Action.ManualActivation;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            _DialogAction = Action.Exit;
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }


        private void ConnectionErrorMsgBox_Load(object sender, EventArgs e)
        {
            Text = "SnS SDK";
            
            string mgrBtnTxt = "";
            // For any operation other than these two, mgrBtnTxt stays empty, so the manual button
            // gets no text.
            if (_Operation == PDFSnSLicenseManager.LicenseOperation.Registring)
            {
                mgrBtnTxt = "Manual Activation";
            }
            else if (_Operation == PDFSnSLicenseManager.LicenseOperation.ReleasingCopyProtection)
            {
                mgrBtnTxt = "Manual Registration";
            }

            // The doubled ampersand shows as one, because a Label treats a single & as a mnemonic
            // prefix.
            lblConnectionError.Text = "Unable to connect with the PDF Sign&&Seal Registration Server.  Please check your network connection.";
            lblConfigureProxy.Text = "If your Internet connection is via a proxy machine then configure the proxy settings by pressing the " +
                "Configure Proxy Settings button below.  Ensure you restart PDF Sign&&Seal after configuring these settings.";
            lblManualActivation.Text = "Alternatively you can register the product using a manual process by clicking the " +
                mgrBtnTxt + " button below:";

            btnConfigureProxy.Text = "Configure Proxy Settings";
            btnManualActivation.Text = mgrBtnTxt;
            btnCancel.Text = "Cancel";
        }


        private void ConnectionErrorMsgBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 27 is Escape; KeyPreview, set in InitializeComponent, lets the form see
            // the key before the focused button does.
            if (e.KeyChar == (char)27)
            {
                this.Close();
            }
        }
        #endregion // Event Handlers

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text set here is overwritten at runtime by the Load handler; for example, the title
        /// "SDK" becomes "SnS SDK".
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionErrorMsgBox));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblConnectionError = new System.Windows.Forms.Label();
            this.lblConfigureProxy = new System.Windows.Forms.Label();
            this.lblManualActivation = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnManualActivation = new System.Windows.Forms.Button();
            this.btnConfigureProxy = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 46);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // lblConnectionError
            // 
            this.lblConnectionError.Location = new System.Drawing.Point(66, 12);
            this.lblConnectionError.Name = "lblConnectionError";
            this.lblConnectionError.Size = new System.Drawing.Size(486, 26);
            this.lblConnectionError.TabIndex = 1;
            this.lblConnectionError.Text = "Unable to connect with the PDF Sign&&Seal Registration Server.  Please check your network connection.";
            // 
            // lblConfigureProxy
            // 
            this.lblConfigureProxy.Location = new System.Drawing.Point(66, 46);
            this.lblConfigureProxy.Name = "lblConfigureProxy";
            this.lblConfigureProxy.Size = new System.Drawing.Size(486, 40);
            this.lblConfigureProxy.TabIndex = 2;
            this.lblConfigureProxy.Text = "If your Internet connection is via a proxy machine then configure the proxy settings by pressing the Configure Proxy Settings button below.  Ensure you restart PDF Sign&&Seal after configuring these settings.";
            // 
            // lblManualActivation
            // 
            this.lblManualActivation.Location = new System.Drawing.Point(66, 94);
            this.lblManualActivation.Name = "lblManualActivation";
            this.lblManualActivation.Size = new System.Drawing.Size(486, 26);
            this.lblManualActivation.TabIndex = 4;
            this.lblManualActivation.Text = "Alternatively you can register the product using a manual process by clicking the Manual Activation button below:";
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.Location = new System.Drawing.Point(477, 136);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnManualActivation
            // 
            this.btnManualActivation.AutoSize = true;
            this.btnManualActivation.Location = new System.Drawing.Point(356, 136);
            this.btnManualActivation.Name = "btnManualActivation";
            this.btnManualActivation.Size = new System.Drawing.Size(115, 23);
            this.btnManualActivation.TabIndex = 6;
            this.btnManualActivation.Text = "Manual Activation";
            this.btnManualActivation.UseVisualStyleBackColor = true;
            this.btnManualActivation.Click += new System.EventHandler(this.btnManualActivation_Click);
            // 
            // btnConfigureProxy
            // 
            this.btnConfigureProxy.AutoSize = true;
            this.btnConfigureProxy.Location = new System.Drawing.Point(208, 136);
            this.btnConfigureProxy.Name = "btnConfigureProxy";
            this.btnConfigureProxy.Size = new System.Drawing.Size(142, 23);
            this.btnConfigureProxy.TabIndex = 7;
            this.btnConfigureProxy.Text = "Configure Proxy Settings";
            this.btnConfigureProxy.UseVisualStyleBackColor = true;
            this.btnConfigureProxy.Click += new System.EventHandler(this.btnConfigureProxy_Click);
            // 
            // ConnectionErrorMsgBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 171);
            this.Controls.Add(this.btnConfigureProxy);
            this.Controls.Add(this.btnManualActivation);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblManualActivation);
            this.Controls.Add(this.lblConfigureProxy);
            this.Controls.Add(this.lblConnectionError);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectionErrorMsgBox";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SDK";
            this.Load += new System.EventHandler(this.ConnectionErrorMsgBox_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ConnectionErrorMsgBox_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion // Designer
    }
}
