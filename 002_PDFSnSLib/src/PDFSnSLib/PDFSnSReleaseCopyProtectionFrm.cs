/*
 * Shows a borderless trial-license dialog with the days of evaluation left and three choices:
 * continue, open a purchase page, or register a serial number. Before showing it, the caller sets
 * ExecutionLimit, ExecutionPerformed, LicenseExpired and LicenseManager. The Load handler turns
 * those values into the usage text and, once the trial has expired, disables the continue choice.
 * Choosing an option sets Operation and DialogResult and closes the form. Escape and the X button
 * close it without choosing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using PDFSnSBizRules;
namespace PDFSnSLib
{
	internal class PDFSnSReleaseCopyProtectionFrm : Form
	{
		/// <summary>
		/// The caller reads this value back through Operation after the dialog closes.
		/// </summary>
		public enum LicenseOperation
		{
			ContinueEvaluation,
			ActivateLicense,
			PurchaseProduct
		}
		private IContainer components;
		private ProgressBar prgBarUsage;
		private Button BTN_X;
		private PictureBox imgContinue;
		private PictureBox imgPurchase;
		private PictureBox imgActivate;
		private Label lblTrialLicense;
		private Label lblUsageLeft;
		private Label lblTooltip;
		private Label lblActivate;
		private Label lblPurchase;
		private Label lblContinue;
		/// <summary>
		/// The number of trial days allowed. Load uses it as the progress bar maximum, so it must
		/// be set before the form is shown.
		/// </summary>
		public int ExecutionLimit;
		/// <summary>
		/// The number of days already used. It may exceed ExecutionLimit, and Load handles that
		/// case separately.
		/// </summary>
		public int ExecutionPerformed;
		private PDFSnSLicenseManager _licenseManager;
		private PDFSnSReleaseCopyProtectionFrm.LicenseOperation _licenseOperation;
		private bool _bLicenseExpired;
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			new ComponentResourceManager(typeof(PDFSnSReleaseCopyProtectionFrm));
			this.prgBarUsage = new ProgressBar();
			this.BTN_X = new Button();
			this.imgContinue = new PictureBox();
			this.imgPurchase = new PictureBox();
			this.imgActivate = new PictureBox();
			this.lblTrialLicense = new Label();
			this.lblUsageLeft = new Label();
			this.lblTooltip = new Label();
			this.lblActivate = new Label();
			this.lblPurchase = new Label();
			this.lblContinue = new Label();
			((ISupportInitialize)this.imgContinue).BeginInit();
			((ISupportInitialize)this.imgPurchase).BeginInit();
			((ISupportInitialize)this.imgActivate).BeginInit();
			base.SuspendLayout();
			this.prgBarUsage.ForeColor = Color.Black;
			this.prgBarUsage.Location = new Point(15, 43);
			this.prgBarUsage.Name = "prgBarUsage";
			this.prgBarUsage.Size = new Size(446, 18);
			this.prgBarUsage.TabIndex = 9;
			this.prgBarUsage.Value = 50;
			this.prgBarUsage.Visible = false;
			this.BTN_X.AccessibleRole = AccessibleRole.PushButton;
			this.BTN_X.DialogResult = DialogResult.Cancel;
			this.BTN_X.Location = new Point(612, 12);
			this.BTN_X.Name = "BTN_X";
			this.BTN_X.Size = new Size(26, 23);
			this.BTN_X.TabIndex = 16;
			this.BTN_X.Text = "X";
			this.BTN_X.Click += new EventHandler(this.BTN_X_Click);
			this.imgContinue.BackColor = Color.Transparent;
			this.imgContinue.Cursor = Cursors.Hand;
			this.imgContinue.Location = new Point(12, 344);
			this.imgContinue.Name = "imgContinue";
			this.imgContinue.Size = new Size(32, 32);
			this.imgContinue.SizeMode = PictureBoxSizeMode.CenterImage;
			this.imgContinue.TabIndex = 17;
			this.imgContinue.TabStop = false;
			this.imgContinue.MouseLeave += new EventHandler(this.imgContinue_MouseLeave);
			this.imgContinue.Click += new EventHandler(this.imgContinue_Click);
			this.imgContinue.MouseEnter += new EventHandler(this.imgContinue_MouseEnter);
			this.imgPurchase.BackColor = Color.Transparent;
			this.imgPurchase.Cursor = Cursors.Hand;
			this.imgPurchase.Location = new Point(12, 394);
			this.imgPurchase.Name = "imgPurchase";
			this.imgPurchase.Size = new Size(32, 32);
			this.imgPurchase.SizeMode = PictureBoxSizeMode.CenterImage;
			this.imgPurchase.TabIndex = 18;
			this.imgPurchase.TabStop = false;
			this.imgPurchase.MouseLeave += new EventHandler(this.imgPurchase_MouseLeave);
			this.imgPurchase.Click += new EventHandler(this.imgPurchase_Click);
			this.imgPurchase.MouseEnter += new EventHandler(this.imgPurchase_MouseEnter);
			this.imgActivate.BackColor = Color.Transparent;
			this.imgActivate.Cursor = Cursors.Hand;
			this.imgActivate.Location = new Point(12, 444);
			this.imgActivate.Name = "imgActivate";
			this.imgActivate.Size = new Size(32, 32);
			this.imgActivate.SizeMode = PictureBoxSizeMode.CenterImage;
			this.imgActivate.TabIndex = 19;
			this.imgActivate.TabStop = false;
			this.imgActivate.MouseLeave += new EventHandler(this.imgActivate_MouseLeave);
			this.imgActivate.Click += new EventHandler(this.imgActivate_Click);
			this.imgActivate.MouseEnter += new EventHandler(this.imgActivate_MouseEnter);
			this.lblTrialLicense.AutoSize = true;
			this.lblTrialLicense.BackColor = Color.Transparent;
			this.lblTrialLicense.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblTrialLicense.ForeColor = SystemColors.Highlight;
			this.lblTrialLicense.Location = new Point(9, 235);
			this.lblTrialLicense.Name = "lblTrialLicense";
			this.lblTrialLicense.Size = new Size(365, 13);
			this.lblTrialLicense.TabIndex = 20;
			this.lblTrialLicense.Text = "You are using a trial license of PDF Sign&&Seal. Do you wish to:";
			this.lblTrialLicense.TextAlign = ContentAlignment.BottomLeft;
			this.lblTrialLicense.Visible = false;
			this.lblUsageLeft.BackColor = Color.Transparent;
			this.lblUsageLeft.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblUsageLeft.ForeColor = SystemColors.Highlight;
			this.lblUsageLeft.Location = new Point(9, 317);
			this.lblUsageLeft.Name = "lblUsageLeft";
			this.lblUsageLeft.Size = new Size(446, 21);
			this.lblUsageLeft.TabIndex = 21;
			this.lblUsageLeft.Text = "Trial Usage Left:";
			this.lblUsageLeft.TextAlign = ContentAlignment.MiddleLeft;
			this.lblTooltip.BackColor = Color.Transparent;
			this.lblTooltip.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblTooltip.ForeColor = SystemColors.Highlight;
			this.lblTooltip.Location = new Point(43, 148);
			this.lblTooltip.Name = "lblTooltip";
			this.lblTooltip.Size = new Size(566, 13);
			this.lblTooltip.TabIndex = 22;
			this.lblTooltip.Text = "Tooltip";
			this.lblTooltip.Visible = false;
			this.lblActivate.BackColor = Color.Transparent;
			this.lblActivate.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblActivate.ForeColor = Color.White;
			this.lblActivate.Location = new Point(50, 454);
			this.lblActivate.Name = "lblActivate";
			this.lblActivate.Size = new Size(566, 13);
			this.lblActivate.TabIndex = 23;
			this.lblActivate.Text = "Tooltip";
			this.lblPurchase.BackColor = Color.Transparent;
			this.lblPurchase.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblPurchase.ForeColor = Color.White;
			this.lblPurchase.Location = new Point(50, 404);
			this.lblPurchase.Name = "lblPurchase";
			this.lblPurchase.Size = new Size(566, 13);
			this.lblPurchase.TabIndex = 24;
			this.lblPurchase.Text = "Tooltip";
			this.lblContinue.BackColor = Color.Transparent;
			this.lblContinue.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblContinue.ForeColor = Color.White;
			this.lblContinue.Location = new Point(50, 354);
			this.lblContinue.Name = "lblContinue";
			this.lblContinue.Size = new Size(566, 13);
			this.lblContinue.TabIndex = 25;
			this.lblContinue.Text = "Tooltip";
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.BTN_X;
			base.ClientSize = new Size(650, 500);
			base.Controls.Add(this.lblContinue);
			base.Controls.Add(this.lblPurchase);
			base.Controls.Add(this.lblActivate);
			base.Controls.Add(this.lblTooltip);
			base.Controls.Add(this.lblUsageLeft);
			base.Controls.Add(this.lblTrialLicense);
			base.Controls.Add(this.imgActivate);
			base.Controls.Add(this.imgPurchase);
			base.Controls.Add(this.imgContinue);
			base.Controls.Add(this.BTN_X);
			base.Controls.Add(this.prgBarUsage);
			base.FormBorderStyle = FormBorderStyle.None;
			base.KeyPreview = true;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "PDFSnSReleaseCopyProtectionFrm";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "SDK – Trial license";
			base.Load += new EventHandler(this.PDFSnSReleaseCopyProtectionFrm_Load);
			base.KeyPress += new KeyPressEventHandler(this.PDFSnSReleaseCopyProtectionFrm_KeyPress);
			((ISupportInitialize)this.imgContinue).EndInit();
			((ISupportInitialize)this.imgPurchase).EndInit();
			((ISupportInitialize)this.imgActivate).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
		/// <summary>
		/// Write-only flag that is read in Load, so setting it after the form has loaded has no
		/// effect.
		/// </summary>
		public bool LicenseExpired
		{
			set
			{
				this._bLicenseExpired = value;
			}
		}
		/// <summary>
		/// Must be set before either activate handler runs, because both call RegisterProduct on it
		/// without a null check.
		/// </summary>
		internal PDFSnSLicenseManager LicenseManager
		{
			set
			{
				this._licenseManager = value;
			}
		}
		public PDFSnSReleaseCopyProtectionFrm.LicenseOperation Operation
		{
			get
			{
				return this._licenseOperation;
			}
		}
		public PDFSnSReleaseCopyProtectionFrm()
		{
			this.InitializeComponent();
			// Clears the designer placeholder so no tooltip text is present until the pointer
			// hovers over an option.
			this.lblTooltip.Text = "";
		}
		private void PDFSnSReleaseCopyProtectionFrm_Load(object sender, EventArgs e)
		{
			this.prgBarUsage.Maximum = this.ExecutionLimit;
			// The value is clamped because a ProgressBar throws when Value exceeds Maximum.
			this.prgBarUsage.Value = Math.Min(this.ExecutionPerformed, this.ExecutionLimit);
			int num = this.ExecutionLimit - this.ExecutionPerformed;
			if (this.ExecutionPerformed > this.ExecutionLimit)
			{
				this.lblUsageLeft.Text = "You are using the trial version of PDF Sign&&Seal for the past " + this.ExecutionPerformed.ToString() + " days.";
			}
			else
			{
				// This shows the current day as still available. With a limit of 30: 10 used gives
				// 20+1 = "21 of 30", 30 used gives "1 of 30", and 0 used stays "30 of 30".
				if (num != this.ExecutionLimit)
				{
					num++;
				}
				this.lblUsageLeft.Text = "Trial Usage Left: " + num.ToString() + " of " + this.ExecutionLimit.ToString() + " Days";
			}
			// This must run before the expired text is set, because it resets lblTrialLicense to
			// the default prompt.
			this.PopulateMultilingualStrings();
			if (this._bLicenseExpired)
			{
				this.imgContinue.Enabled = false;
				string text = "The 30 day trial of SDK has now expired on this computer.\nPlease purchase a license and support from the Dallanix web-site or your local partner and enter the serial number in the relevant screen or alternatively uninstall the software.";
				this.lblTrialLicense.Text = text;
				this.lblTrialLicense.ForeColor = Color.Red;
			}
			this.lblContinue.Text = "Continue using the product";
			this.lblPurchase.Text = "Purchase the product and receive a serial number";
			this.lblActivate.Text = "Activate the product for full usage, assuming you already hold a serial number";
		}
		private void PopulateMultilingualStrings()
		{
			this.Text = "SDK – Trial license";
			this.lblTrialLicense.Text = "You are using a trial license of PDF Sign&&Seal. Do you wish to:";
		}
		private void btnContinue_Click(object sender, EventArgs e)
		{
			this._licenseOperation = PDFSnSReleaseCopyProtectionFrm.LicenseOperation.ContinueEvaluation;
			base.DialogResult = DialogResult.OK;
			base.Close();
		}
		private void btnActivate_Click(object sender, EventArgs e)
		{
			base.Visible = false;
			if (this._licenseManager.RegisterProduct())
			{
				base.DialogResult = DialogResult.OK;
				base.Close();
				return;
			}
			base.Visible = true;
		}
		private void btnPurchase_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("www.dallanix.example");
		}
		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}
		private void BTN_X_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}
		private void imgContinue_Click(object sender, EventArgs e)
		{
			this._licenseOperation = PDFSnSReleaseCopyProtectionFrm.LicenseOperation.ContinueEvaluation;
			base.DialogResult = DialogResult.OK;
			base.Close();
		}
		private void imgPurchase_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("www.dallanix.example");
		}
		/// <summary>
		/// Hides the form while registration runs. It closes with OK only when RegisterProduct
		/// returns true, and otherwise shows the form again so the user can pick another option.
		/// </summary>
		private void imgActivate_Click(object sender, EventArgs e)
		{
			base.Visible = false;
			if (this._licenseManager.RegisterProduct())
			{
				base.DialogResult = DialogResult.OK;
				base.Close();
				return;
			}
			base.Visible = true;
		}
		private void imgContinue_MouseEnter(object sender, EventArgs e)
		{
			this.lblTooltip.Text = "RCP_LBL_CONTINUE";
		}
		private void imgPurchase_MouseEnter(object sender, EventArgs e)
		{
			this.lblTooltip.Text = "RCP_LBL_PURCHASE";
		}
		private void imgActivate_MouseEnter(object sender, EventArgs e)
		{
			this.lblTooltip.Text = "RCP_LBL_ACTIVATE";
		}
		private void imgContinue_MouseLeave(object sender, EventArgs e)
		{
			this.lblTooltip.Text = "";
		}
		private void imgPurchase_MouseLeave(object sender, EventArgs e)
		{
			this.lblTooltip.Text = "";
		}
		private void imgActivate_MouseLeave(object sender, EventArgs e)
		{
			this.lblTooltip.Text = "";
		}
		/// <summary>
		/// KeyPreview is on, so Escape (character 27) reaches the form even when a child control
		/// has focus.
		/// </summary>
		private void PDFSnSReleaseCopyProtectionFrm_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\u001b')
			{
				this.Close();
			}
		}
	}
}
