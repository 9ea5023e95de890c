/*
 * Offers two ways to get a first certificate: installing a password-protected test certificate
 * from TestCertPath into the current user's personal store, or opening DemoCALink through
 * MainForm.VisitLink. The caller must set StoreHandle, TestCertPath, TestCertPassword and
 * DemoCALink before the form is shown, because Load enables each choice from them. After the form
 * closes, the caller reads DontShowDialogAgain. The texts are looked up by key in PLM right after
 * the designer builds the controls.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// Shown at start-up while the user's personal certificate store is empty: it offers the test
    /// certificate that ships with the program (when it is there) and the link to a CA that gives
    /// out certificates, and it can be told not to come back.
    /// </summary>
    public class GetCertificateForm : Form
    {
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;

        /// <summary>
        /// Zero means no handle was given, and btnInstallTestCert_Click then opens the personal
        /// store by name instead.
        /// </summary>
        private IntPtr _storeHandle;
        private string _testCertPath;
        private string _testCertPassword;
        private string _demoCALink;

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblNoCertificate;
        private Button btnInstallTestCert;
        private LinkLabel lnkDemoCA;
        private CheckBox chkDontShowAgain;
        /// <summary>
        /// Closes the form through its DialogResult Cancel, and as CancelButton it also answers the
        /// Escape key.
        /// </summary>
        private Button btnClose;

        public GetCertificateForm()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates the controls it labels; the
            // designer code leaves their texts unset.
            SetLanguageSpecificData();
        }

        /// <summary>
        /// The open personal store that the test certificate goes into.
        /// </summary>
        public IntPtr StoreHandle
        {
            get { return _storeHandle; }
            set { _storeHandle = value; }
        }

        public string TestCertPath
        {
            get { return _testCertPath; }
            set { _testCertPath = value; }
        }

        public string TestCertPassword
        {
            get { return _testCertPassword; }
            set { _testCertPassword = value; }
        }

        public string DemoCALink
        {
            get { return _demoCALink; }
            set { _demoCALink = value; }
        }

        public bool DontShowDialogAgain
        {
            get { return chkDontShowAgain.Checked; }
        }

        private void SetLanguageSpecificData()
        {
            this.Text = PLM["MF_RB_BTN_GETCERTIFICATE"];
            lblNoCertificate.Text = PLM["GCF_LBL_NO_CERTIFICATE"];
            btnInstallTestCert.Text = PLM["GCF_BTN_INSTALL_TEST_CERT"];
            lnkDemoCA.Text = PLM["GCF_LNK_DEMO_CA"];
            chkDontShowAgain.Text = PLM["GCF_CHK_DONT_SHOW_AGAIN"];
            btnClose.Text = PLM["BTN_CLOSE"];
        }

        private void GetCertificateForm_Load(object sender, EventArgs e)
        {
            // The test certificate is offered only where the installation has it.
            btnInstallTestCert.Enabled = !string.IsNullOrEmpty(_testCertPath) && File.Exists(_testCertPath);
            // An empty link disables the label, so lnkDemoCA_LinkClicked never runs with an empty
            // address.
            lnkDemoCA.Enabled = !string.IsNullOrEmpty(_demoCALink);
        }

        private void btnInstallTestCert_Click(object sender, EventArgs e)
        {
            try
            {
                // UserKeySet with PersistKeySet keeps the private key in the user's key store
                // after this object is gone; a wrong password or a missing file throws into the
                // catch below.
                X509Certificate2 cert = new X509Certificate2(_testCertPath, _testCertPassword,
                    X509KeyStorageFlags.UserKeySet | X509KeyStorageFlags.PersistKeySet);

                X509Store store;
                if (_storeHandle != IntPtr.Zero)
                {
                    store = new X509Store(_storeHandle);
                }
                else
                {
                    // Mono gives no store handles: the same store, the current user's personal
                    // one, is opened by name.
                    store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                    store.Open(OpenFlags.ReadWrite);
                }
                // A store built from a handle is taken as already open; only the by-name branch
                // opens it here.
                store.Add(cert);
                store.Close();
                // Mono's X509Store keeps no private key: Mono's certmgr adds the certificate's key to the store.
                if (_storeHandle == IntPtr.Zero)
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("certmgr", "-add -c -p \"" + _testCertPassword + "\" My \"" + _testCertPath + "\"") { UseShellExecute = false }).WaitForExit();

                // Reached only after certmgr, on the by-name path, has exited; the button is
                // disabled before the message so the certificate cannot be installed twice, then
                // the form closes.
                btnInstallTestCert.Enabled = false;
                MessageBox.Show(PLM["GCF_MSG_TEST_CERT_INSTALLED"], PDFSnSUtils.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
            catch (Exception ex)
            {
                // The form stays open after any failure; if certmgr cannot be started, the error
                // shows after the certificate was already added to the store.
                MessageBox.Show(ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lnkDemoCA_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                MainForm.VisitLink(_demoCALink);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// <summary>
        /// Column 0 takes the spare width and column 1 sizes to btnClose; row 0 takes the spare
        /// height for the message while the other rows size to their contents, with the label,
        /// button and link spanning both columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblNoCertificate = new System.Windows.Forms.Label();
            this.btnInstallTestCert = new System.Windows.Forms.Button();
            this.lnkDemoCA = new System.Windows.Forms.LinkLabel();
            this.chkDontShowAgain = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.Controls.Add(this.lblNoCertificate, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnInstallTestCert, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lnkDemoCA, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.chkDontShowAgain, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 1, 3);
            this.tableLayoutPanel1.SetColumnSpan(this.lblNoCertificate, 2);
            this.tableLayoutPanel1.SetColumnSpan(this.btnInstallTestCert, 2);
            this.tableLayoutPanel1.SetColumnSpan(this.lnkDemoCA, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(384, 171);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblNoCertificate
            // 
            this.lblNoCertificate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNoCertificate.Name = "lblNoCertificate";
            this.lblNoCertificate.TabIndex = 0;
            // 
            // btnInstallTestCert
            // 
            this.btnInstallTestCert.AutoSize = true;
            this.btnInstallTestCert.Name = "btnInstallTestCert";
            this.btnInstallTestCert.TabIndex = 1;
            this.btnInstallTestCert.Click += new System.EventHandler(this.btnInstallTestCert_Click);
            // 
            // lnkDemoCA
            // 
            this.lnkDemoCA.AutoSize = true;
            this.lnkDemoCA.Margin = new System.Windows.Forms.Padding(3, 9, 3, 9);
            this.lnkDemoCA.Name = "lnkDemoCA";
            this.lnkDemoCA.TabIndex = 2;
            this.lnkDemoCA.TabStop = true;
            this.lnkDemoCA.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDemoCA_LinkClicked);
            // 
            // chkDontShowAgain
            // 
            this.chkDontShowAgain.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.chkDontShowAgain.AutoSize = true;
            this.chkDontShowAgain.Name = "chkDontShowAgain";
            this.chkDontShowAgain.TabIndex = 3;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            // 
            // GetCertificateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(384, 171);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GetCertificateForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.GetCertificateForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
