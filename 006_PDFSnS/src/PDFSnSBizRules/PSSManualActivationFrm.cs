/*
 * Runs a two-stage manual license activation as a dialog. The caller assigns the license manager
 * and two authorization codes before showing it, and Load copies those codes into read-only boxes
 * and replaces the designer text with localized strings. Clicking the button submits the first
 * activation code and, only if that stage passes, the second, both through the same license
 * manager. HandleReturnCode turns each vendor return code into true, false or an exception
 * carrying a localized message. The click handler catches those exceptions, shows them, and
 * returns focus to the box whose stage failed.
 */
using System;
using System.Windows.Forms;
using SSCProt;
using PDFSnSLib;


namespace PDFSnSBizRules
{
	public class PSSManualActivationFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Write-only. It must be assigned before the button is clicked, because the click handler
		/// calls it directly.
		/// </summary>
		public PDFSnSLicenseManager LicenseManager { set { _LicenseManager = value; } }	
		/// <summary>
		/// Write-only, like the next property. Its value is copied into a read-only box on Load, so
		/// it has to be set before the form is shown.
		/// </summary>
		public string RCPAuthorizationCode { set { _RCPAuthorizationCode = value; } }	
		public string FVAuthorizationCode { set { _FVAuthorizationCode = value; } }	

		#region  Private data members
		PDFSnSLicenseManager _LicenseManager;
		/// <summary>
		/// Every caption, label and message in this form is looked up by key through this shared
		/// instance.
		/// </summary>
		PDFSnS.PSSLanguageManager PLM = PDFSnS.PSSLanguageManager.Instance;	// subject to initialization
		string _RCPAuthorizationCode;
		string _FVAuthorizationCode;
		#endregion

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox grpReleaseCopyProtection;
		private System.Windows.Forms.Label lblRCPAuthorizationID;
		private System.Windows.Forms.TextBox txtRCPAuthorizationCode;
		private System.Windows.Forms.Label lblRCPActivationCode;
		private System.Windows.Forms.Button btnActivateProduct;
		private System.Windows.Forms.TextBox txtRCPActivationCode;
		private System.Windows.Forms.Label lblNoteAuthorizationID;
		private System.Windows.Forms.GroupBox grpProductAvtivation;
		private System.Windows.Forms.TextBox txtFVAuthorizationCode;
		private System.Windows.Forms.TextBox txtFVActivationCode;
		private System.Windows.Forms.Label lblFVActivationCode;
		private System.Windows.Forms.Label lblFVAuthorizationID;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;

		public PSSManualActivationFrm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The stages run in order: the second activation code is submitted only when
		/// HandleReturnCode returns true for the first. The form closes with OK only when both
		/// stages return true. If the first stage returns false (deactivated or cancelled), the
		/// handler ends quietly and the dialog stays open.
		/// </summary>
		private void btnActivateProduct_Click(object sender, System.EventArgs e)
		{
			// Tells the catch block which stage failed. For example, if the first code succeeds
			// and the second throws an invalid-activation-code exception, this is true and the
			// second code box is selected.
			bool RCPActivation = false;

			try
			{
				int return_code;

				return_code = _LicenseManager.ActivateLicenseUsingAuthorizationID(txtRCPActivationCode.Text);	// activate the release copy protection

				if (HandleReturnCode(return_code))
				{
					// Set before the second call, so an exception from that call is attributed to
					// the second stage.
					RCPActivation = true;

					return_code = _LicenseManager.ActivateLicenseUsingAuthorizationID(txtFVActivationCode.Text);	// activate the product.

					if (HandleReturnCode(return_code) == true)
					{
						DialogResult = System.Windows.Forms.DialogResult.OK;
						this.Close();
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);

				// Selects the failing box's whole text, so the user can type over the rejected
				// code.
				if (RCPActivation)
				{
					txtFVActivationCode.Focus();
					txtFVActivationCode.SelectAll();
				}
				else
				{
					txtRCPActivationCode.Focus();
					txtRCPActivationCode.SelectAll();
				}
			}
		}

		/// <summary>
		/// Runs when the form loads. The setters must already have been called, or the
		/// authorization boxes show empty text.
		/// </summary>
		private void PSSManualActivationFrm_Load(object sender, System.EventArgs e)
		{
			txtRCPAuthorizationCode.Text = _RCPAuthorizationCode;
			txtFVAuthorizationCode.Text = _FVAuthorizationCode;

			// read all labels from PLM
			this.Text = PLM["LBL_PSSLICENSEMA_MANUAL_ACTIVATION"];
			grpReleaseCopyProtection.Text = PLM["LBL_PSSLICENSEMA_AD_RCP"];
			lblRCPAuthorizationID.Text = PLM["LBL_PSSLICENSEMA_AUTHORIZATION_ID"];
			lblRCPActivationCode.Text = PLM["LBL_PSSLICENSEMA_ACTIVATION_CODE"];
			grpProductAvtivation.Text = PLM["LBL_PSSLICENSEMA_AD_APFV"];
			lblFVAuthorizationID.Text = PLM["LBL_PSSLICENSEMA_AUTHORIZATION_ID"];
			lblFVActivationCode.Text = PLM["LBL_PSSLICENSEMA_ACTIVATION_CODE"];
			PDFSnS.BrandingInfo bi = PDFSnS.BrandingInfo.Instance;
			// The note is the localized text, a space, and then the branding support address.
			lblNoteAuthorizationID.Text = PLM["LBL_PSSLICENSEMA_NOTE_STEP1"] + " " + bi.SupportAddress;
			btnActivateProduct.Text = PLM["BTN_PSSLICENSEMA_ACTIVATION_PRODUCT"];
		}

		/// <summary>
		/// Return contract: true means continue, false means stop without an error, and every other
		/// outcome throws an Exception with a localized message for the caller to display. Codes
		/// without a specific message key get the generic unknown-error text plus the vendor-code
		/// text plus the number. For example, an unlisted code 42 reaches the default case and
		/// produces that text ending in "42".
		/// </summary>
		private bool HandleReturnCode(int return_code)
		{
			string s;

			switch (return_code)
			{
				case (int)RETURNCODES.SSLPROT_SUCCESS:
					// Success is the only case that shows the activated message. A full two-stage
					// activation calls this twice, so the message appears twice.
					MessageBox.Show(PLM["MSG_PSSLICENSEMA_PRODUCT_ACTIVATED"], PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Information);
					return true;
				// Treated as success, and no message is shown.
				case (int)RETURNCODES.SSLPROT_READONLYFILE:
					// Continuing because MLF is only in synchronize with server, outdated info is better than nothing.
					return true;
				// These storage-access and sync-pending codes are all treated as success without
				// telling the user.
				case (int)RETURNCODES.SSLPROT_READONLYDIRECTORY:
				case (int)RETURNCODES.SSLPROT_READONLY_REGISTRY:
				case (int)RETURNCODES.SSLPROT_ACCESS_DENIED_FILE:
				case (int)RETURNCODES.SSLPROT_ACCESS_DENIED_DIRECTORY:
				case (int)RETURNCODES.SSLPROT_ACCESS_DENIED_REGISTRY:
				case (int)RETURNCODES.SSLPROT_SYNCHRONIZATION_PENDING:
					// Hide it because this is a background process, user don't have to be worried about this information.
					return true;
				case (int)RETURNCODES.SSLPROT_ERROR_INVALID_INSTALL_DATE:
					throw(new Exception(PLM["MSG_INSTALL_DATE_INVALID"]));
				case (int)RETURNCODES.SSLPROT_ERROR_OTHER:
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSLPROT_ERROR_BUSY:
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSLPROT_MLF_OLD_SERIAL_NO:
					// Hide it because this is a background process, user don't have to be worried about this information.
					return true;
				case (int)RETURNCODES.SSLPROT_MLF_CLONED:
					throw(new Exception(PLM["MSG_MISSING_MAIN_LF"]));
				case (int)RETURNCODES.SSLPROT_MLF_DATA_ERROR:
					throw(new Exception(PLM["MSG_SYSTEM_NOT_AUTHORIZED"]));
				case (int)RETURNCODES.SSLPROT_ERROR_MULTIPLE_USER:
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSLPROT_ERROR_DONGLE_NOT_FOUND:
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSLPROT_ERROR_EXPIRY:
					throw(new Exception(PLM["MSG_FALSE_CLOCK_TURNED_BACK"]));
				case (int)RETURNCODES.SSLPROT_LICENSE_DEACTIVATED:
					// The three parts are separated by blank lines and shown as information.
					// Returning false instead of throwing keeps the dialog open and skips the
					// focus handling in the catch block.
					s = PLM["LDA_MSG_LICENSE_DEACTIVATED_PART_I"] + "\r\n" +
						"\r\n" +
						PLM["LDA_MSG_LICENSE_DEACTIVATED_PART_II"] + "\r\n" +
						"\r\n" +
						PLM["LDA_MSG_LICENSE_DEACTIVATED_PART_III"];
					MessageBox.Show(s, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				case (int)RETURNCODES.SSLPROT_ERROR_MISSING_OS_PATH:
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSLPROT_ERROR_SUBSYSTEM_REQUIRES_ADMIN_PRIVILEGES:
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSLPROT_ERROR_JAMMED:
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSPROT_CLONED_SYSTEM:
					throw(new Exception(PLM["MSG_SYSTEM_NOT_AUTHORIZED"]));
				case (int)RETURNCODES.SSLPROT_LICENSE_NEEDS_RECOVER:
					throw(new Exception(PLM["MSG_LICENSE_NEEDS_RECOVERY"]));
                case (int)RETURNCODES.SSLPROT_ERROR_INVALID_ENCRYPTION_ALGORITHM:
                    throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSLPROT_ERROR_VARIABLE_NOT_DEFINED:
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSLPROT_ERROR_HOOK_FUNCTION_MISSING:
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSLPROT_READONLY_INI:
				case (int)RETURNCODES.SSLPROT_READONLY_INI_DIRECTORY:
					// Hide it because this is a background process, user don't have to be worried about this information.
					return true;
				case (int)RETURNCODES.SSLPROT_INVALID_LOAD_LIBRARY:
					throw(new Exception(PLM["MSG_MLF_ACCESS_DENIED"]));
				case (int)RETURNCODES.SSLPROT_ERROR_INVALID_ENCRYPTION_KEY:
					throw(new Exception(PLM["MSG_MLF_READONLY"]));
				case (int)RETURNCODES.SSLPROT_ERROR_MOUSE_FILE_NOT_FOUND:
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSLPROT_ERROR_TOO_LONG_ACTIVATION_ID:
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSLPROT_ERROR_CF_OPEN:
					throw(new Exception(PLM["MSG_PSSLICENSEMA_INVALID_ACTIVATION_CODE"]));
				case (int)RETURNCODES.SSLPROT_ERROR_CF_NOT_FOUND:
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSLPROT_ERROR_CF_INVALID:
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSLPROT_ERROR_CF_WRITE_FAILED:
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSLPROT_ERROR_INVALID_ACTIVATION_CODE:
					throw(new Exception(PLM["MSG_PSSLICENSEMA_INVALID_ACTIVATION_CODE"]));
				case (int)RETURNCODES.SSLPROT_ERROR_INVALID_MAGIC_WORD_GIVEN:
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
				case (int)RETURNCODES.SSLPROT_ERROR_NO_SERIAL_NUMBER_PROVIDED:
					throw(new Exception(PLM["MSG_NO_SERIAL_NUMBER_PROVIDED"]));
				case (int)RETURNCODES.SSLPROT_ERROR_INVALID_SERIAL_NUMBER:
					throw(new Exception(PLM["MSG_INVALID_SERIAL_NO"]));
				case (int)RETURNCODES.SSLPROT_ERROR_NO_CS_URL:
					throw(new Exception(PLM["MSG_NO_CS_URL"]));
				// Cancellation stops the flow with no message at all.
				case (int)RETURNCODES.SSLPROT_ACTIVATION_CANCELLED:
					return false;
				default:
					// Any code not listed above ends here, so an unexpected code always becomes an
					// error rather than a silent success.
					throw(new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
			}
		}

		/// <summary>
		/// Sees key presses from the child controls as well, because KeyPreview is enabled in
		/// InitializeComponent. Closing this way does not end the dialog with OK.
		/// </summary>
		private void PSSManualActivationFrm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == 27)	// Escape key
			{
				this.Close();
			}
		}

		/// <summary>
		/// Releases the designer components container, if one was created, before the base form's
		/// disposal.
		/// </summary>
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
		/// Stacks the two group boxes, the note and the button in the four rows of the outer table.
		/// Each group box holds a two-by-two table of labels and text boxes, with the authorization
		/// boxes read-only. It also wires up the Load, KeyPress and Click handlers that the rest of
		/// the form depends on.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PSSManualActivationFrm));
			this.grpReleaseCopyProtection = new System.Windows.Forms.GroupBox();
			this.txtRCPAuthorizationCode = new System.Windows.Forms.TextBox();
			this.txtRCPActivationCode = new System.Windows.Forms.TextBox();
			this.lblRCPActivationCode = new System.Windows.Forms.Label();
			this.lblRCPAuthorizationID = new System.Windows.Forms.Label();
			this.btnActivateProduct = new System.Windows.Forms.Button();
			this.lblNoteAuthorizationID = new System.Windows.Forms.Label();
			this.grpProductAvtivation = new System.Windows.Forms.GroupBox();
			this.lblFVActivationCode = new System.Windows.Forms.Label();
			this.lblFVAuthorizationID = new System.Windows.Forms.Label();
			this.txtFVAuthorizationCode = new System.Windows.Forms.TextBox();
			this.txtFVActivationCode = new System.Windows.Forms.TextBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.grpReleaseCopyProtection.SuspendLayout();
			this.grpProductAvtivation.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpReleaseCopyProtection
			// 
			this.grpReleaseCopyProtection.AutoSize = true;
			this.grpReleaseCopyProtection.Controls.Add(this.tableLayoutPanel3);
			this.grpReleaseCopyProtection.Location = new System.Drawing.Point(6, 3);
			this.grpReleaseCopyProtection.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
			this.grpReleaseCopyProtection.Name = "grpReleaseCopyProtection";
			this.grpReleaseCopyProtection.Size = new System.Drawing.Size(354, 80);
			this.grpReleaseCopyProtection.TabIndex = 0;
			this.grpReleaseCopyProtection.TabStop = false;
			this.grpReleaseCopyProtection.Text = "Release Copy Protection";
			// 
			// txtRCPAuthorizationCode
			// 
			this.txtRCPAuthorizationCode.Location = new System.Drawing.Point(128, 8);
			this.txtRCPAuthorizationCode.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
			this.txtRCPAuthorizationCode.Name = "txtRCPAuthorizationCode";
			this.txtRCPAuthorizationCode.ReadOnly = true;
			this.txtRCPAuthorizationCode.Size = new System.Drawing.Size(216, 20);
			this.txtRCPAuthorizationCode.TabIndex = 2;
			// 
			// txtRCPActivationCode
			// 
			this.txtRCPActivationCode.Location = new System.Drawing.Point(128, 38);
			this.txtRCPActivationCode.Name = "txtRCPActivationCode";
			this.txtRCPActivationCode.Size = new System.Drawing.Size(216, 20);
			this.txtRCPActivationCode.TabIndex = 2;
			// 
			// lblRCPActivationCode
			// 
			this.lblRCPActivationCode.AutoSize = true;
			this.lblRCPActivationCode.Location = new System.Drawing.Point(3, 40);
			this.lblRCPActivationCode.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.lblRCPActivationCode.Name = "lblRCPActivationCode";
			this.lblRCPActivationCode.Size = new System.Drawing.Size(85, 13);
			this.lblRCPActivationCode.TabIndex = 1;
			this.lblRCPActivationCode.Text = "Activation Code:";
			// 
			// lblRCPAuthorizationID
			// 
			this.lblRCPAuthorizationID.AutoSize = true;
			this.lblRCPAuthorizationID.Location = new System.Drawing.Point(3, 5);
			this.lblRCPAuthorizationID.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.lblRCPAuthorizationID.Name = "lblRCPAuthorizationID";
			this.lblRCPAuthorizationID.Size = new System.Drawing.Size(99, 13);
			this.lblRCPAuthorizationID.TabIndex = 0;
			this.lblRCPAuthorizationID.Text = "Authorization Code:";
			// 
			// btnActivateProduct
			// 
			this.btnActivateProduct.AutoSize = true;
			this.btnActivateProduct.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnActivateProduct.Location = new System.Drawing.Point(248, 199);
			this.btnActivateProduct.Name = "btnActivateProduct";
			this.btnActivateProduct.Size = new System.Drawing.Size(120, 22);
			this.btnActivateProduct.TabIndex = 5;
			this.btnActivateProduct.Text = "Activate Product";
			this.btnActivateProduct.UseVisualStyleBackColor = true;
			this.btnActivateProduct.Click += new System.EventHandler(this.btnActivateProduct_Click);
			// 
			// lblNoteAuthorizationID
			// 
			this.lblNoteAuthorizationID.AutoSize = true;
			this.lblNoteAuthorizationID.Location = new System.Drawing.Point(3, 179);
			this.lblNoteAuthorizationID.Margin = new System.Windows.Forms.Padding(3);
			this.lblNoteAuthorizationID.Name = "lblNoteAuthorizationID";
			this.lblNoteAuthorizationID.Size = new System.Drawing.Size(362, 13);
			this.lblNoteAuthorizationID.TabIndex = 4;
			this.lblNoteAuthorizationID.Text = "Note: Please provide the above Authorization Codes to the product vendor.";
			// 
			// grpProductAvtivation
			// 
			this.grpProductAvtivation.AutoSize = true;
			this.grpProductAvtivation.Controls.Add(this.tableLayoutPanel2);
			this.grpProductAvtivation.Location = new System.Drawing.Point(6, 101);
			this.grpProductAvtivation.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
			this.grpProductAvtivation.Name = "grpProductAvtivation";
			this.grpProductAvtivation.Size = new System.Drawing.Size(354, 72);
			this.grpProductAvtivation.TabIndex = 6;
			this.grpProductAvtivation.TabStop = false;
			this.grpProductAvtivation.Text = "Product Activation";
			// 
			// lblFVActivationCode
			// 
			this.lblFVActivationCode.AutoSize = true;
			this.lblFVActivationCode.Location = new System.Drawing.Point(3, 32);
			this.lblFVActivationCode.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.lblFVActivationCode.Name = "lblFVActivationCode";
			this.lblFVActivationCode.Size = new System.Drawing.Size(85, 13);
			this.lblFVActivationCode.TabIndex = 1;
			this.lblFVActivationCode.Text = "Activation Code:";
			// 
			// lblFVAuthorizationID
			// 
			this.lblFVAuthorizationID.AutoSize = true;
			this.lblFVAuthorizationID.Location = new System.Drawing.Point(3, 5);
			this.lblFVAuthorizationID.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.lblFVAuthorizationID.Name = "lblFVAuthorizationID";
			this.lblFVAuthorizationID.Size = new System.Drawing.Size(99, 13);
			this.lblFVAuthorizationID.TabIndex = 0;
			this.lblFVAuthorizationID.Text = "Authorization Code:";
			// 
			// txtFVAuthorizationCode
			// 
			this.txtFVAuthorizationCode.Location = new System.Drawing.Point(128, 3);
			this.txtFVAuthorizationCode.Name = "txtFVAuthorizationCode";
			this.txtFVAuthorizationCode.ReadOnly = true;
			this.txtFVAuthorizationCode.Size = new System.Drawing.Size(216, 20);
			this.txtFVAuthorizationCode.TabIndex = 2;
			// 
			// txtFVActivationCode
			// 
			this.txtFVActivationCode.Location = new System.Drawing.Point(128, 30);
			this.txtFVActivationCode.Name = "txtFVActivationCode";
			this.txtFVActivationCode.Size = new System.Drawing.Size(216, 20);
			this.txtFVActivationCode.TabIndex = 2;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.grpReleaseCopyProtection, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.lblNoteAuthorizationID, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.grpProductAvtivation, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.btnActivateProduct, 0, 3);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 55.76923F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 44.23077F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(371, 224);
			this.tableLayoutPanel1.TabIndex = 7;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36.18421F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 63.81579F));
			this.tableLayoutPanel2.Controls.Add(this.txtFVAuthorizationCode, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.lblFVAuthorizationID, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.lblFVActivationCode, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.txtFVActivationCode, 1, 1);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 2;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50.98039F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 49.01961F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(348, 53);
			this.tableLayoutPanel2.TabIndex = 8;
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.AutoSize = true;
			this.tableLayoutPanel3.ColumnCount = 2;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36.18421F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 63.81579F));
			this.tableLayoutPanel3.Controls.Add(this.lblRCPActivationCode, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.txtRCPActivationCode, 1, 1);
			this.tableLayoutPanel3.Controls.Add(this.lblRCPAuthorizationID, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.txtRCPAuthorizationCode, 1, 0);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 2;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 57.40741F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 42.59259F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(348, 61);
			this.tableLayoutPanel3.TabIndex = 9;
			// 
			// PSSManualActivationFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(371, 224);
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "PSSManualActivationFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PDFSign&Seal Manual Activation";
			this.Load += new System.EventHandler(this.PSSManualActivationFrm_Load);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PSSManualActivationFrm_KeyPress);
			this.grpReleaseCopyProtection.ResumeLayout(false);
			this.grpReleaseCopyProtection.PerformLayout();
			this.grpProductAvtivation.ResumeLayout(false);
			this.grpProductAvtivation.PerformLayout();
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
	}
}
