using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace PDFSnS
{
	/// <summary>
	/// About dialog showing product, version, build and licensing information.
	/// </summary>
	public class AboutBoxForm : System.Windows.Forms.Form
	{
		private bool _isEvalaution;
		/// <summary>
		/// Read only in the Load handler, so replacing it after the form has loaded changes nothing
		/// on screen.
		/// </summary>
		private BrandingInfo _brandingInfo;

		private System.Windows.Forms.PictureBox pbBanner;
		private System.Windows.Forms.Label lblProductName;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblLicenseTo;
		private System.Windows.Forms.Label lbllatestInfo;
		private System.Windows.Forms.LinkLabel lnklblCompanyWebsite;
		private DevComponents.DotNetBar.Controls.TextBoxX txtCopyRights;
		private DevComponents.DotNetBar.ButtonX btnOk;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Looks up localized strings by key.
        /// </summary>
        private PSSLanguageManager PLM = 
            PSSLanguageManager.Instance;

		private System.Windows.Forms.Label lblBuild;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        
		public AboutBoxForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Must follow InitializeComponent, since the labels and button it writes to are
            // created there; it also overrides the captions applied from resources.
            SetLanguageSpecificData();
		}

        private void SetLanguageSpecificData()
        {
            this.Text = 
                PLM["MF_RB_BTN_PDFSIGNnSEALABOUT"];
            lbllatestInfo.Text = 
                PLM["PPD_TAB_ABOUT_LBL_COPYRIGHTS"];
            btnOk.Text = 
                PLM["CSA_BTN_OK"];
            
        }
        /// <summary>
		/// Gets\Sets the Branding information.
		/// </summary>
		internal BrandingInfo brandingInfo
		{
			get
			{
				return _brandingInfo;
			}
			set
			{
				_brandingInfo = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the application is an Evalaution copy.
		/// </summary>
		public bool IsEvalaution
		{
			get
			{
				return _isEvalaution;
			}
			set
			{
				_isEvalaution = value;
			}
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{

			try
			{
				VisitLink();
			}
			catch (Exception ex)
			{
				// ex.ToString puts the exception type and stack trace in the message, not just its
				// text.
				MessageBox.Show(string.Format("Unable to open the web site\nReason: {0}", ex.ToString()), "PDF Sign & Seal", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void VisitLink()
		{
			// Change the color of the link text by setting LinkVisited
			// to true.
			lnklblCompanyWebsite.LinkVisited = true;
			//Call the Process.Start method to open the default browser
			//with a URL:
			MainForm.VisitLink(lnklblCompanyWebsite.Text);
		
		}

		private void PDFSnSAboutBoxfrm_Load(object sender, System.EventArgs e)
		{
			if (brandingInfo == null)
				throw new Exception("Branding Information not found");

			pbBanner.Image = brandingInfo.BannerImage;

			// The Label shows "&&" as a single "&", so company "Acme" displays "Acme - PDF
			// Sign&Seal"; the company name "Evaluation" is replaced by a fixed product name.
			lblProductName.Text = (brandingInfo.CompanyName == "Evaluation") ? "Dallanix" : (brandingInfo.CompanyName + " - PDF Sign&&Seal");

			txtCopyRights.Text = brandingInfo.CopyRights;
			lnklblCompanyWebsite.Text = brandingInfo.WebSiteLink;

			string strBuild = string.Empty;
			string strVersion = string.Empty;

			// Both strings come back through out parameters, so their empty starting values are
			// always overwritten.
			PDFSnSUtils.GetVersionIfo(out strVersion, out strBuild);

			lblVersion.Text = PLM["LBL_DLG_ABOUT_VER"] + " " + strVersion;

			// A build of 1234 displays "(Build: 1234)".
			lblBuild.Text = "(Build: " + strBuild + ")";

			if(IsEvalaution)
			{
				lblLicenseTo.Text = PLM["LBL_DLG_ABOUT_LIC_EVALUATION"];
			}
			else
			{
				lblLicenseTo.Visible = false;
			}

			if(brandingInfo.Brand)
			{
				txtCopyRights.Text += "\r\nIncludes PDF technology licensed from Foxit Software Company.\r\nhttp://www.foxitsoftware.com";

				// add iText copy rights
				txtCopyRights.Text += "\r\nIncorporates iText PDF library.\r\nhttp://www.lowagie.com/iText";

			}
			else
			{
				txtCopyRights.Text += "\r\nIncludes PDF signing and verification technology from Dallanix Limited\r\nhttp://www.dallanix.com";
				txtCopyRights.Text += "\r\nIncludes PDF technology licensed from Foxit Software Company.\r\nhttp://www.foxitsoftware.com";
				// add iText copy rights
				txtCopyRights.Text += "\r\nIncorporates iText PDF library.\r\nhttp://www.lowagie.com/iText";
			}

        }

		/// <summary>
		/// Gets the licensed user name from the license file.
		/// </summary>
		/// <returns></returns>
		private string GetUserName()
		{
			// File.OpenRead throws if the licence file is absent, so this method does not fall
			// back to "N/A" in that case.
			StreamReader reader = new StreamReader(File.OpenRead(PDFSnSUtils.InstallPath + "\\License\\LicenseTo.dat"), Encoding.Default);

			string username = reader.ReadLine();
			
			reader.Close();

			// An empty first line, or an empty file where ReadLine returns null, both yield "N/A".
			if (string.IsNullOrEmpty(username))
				return "N/A";

			return username;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBoxForm));
            this.pbBanner = new System.Windows.Forms.PictureBox();
            this.lblProductName = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblLicenseTo = new System.Windows.Forms.Label();
            this.lbllatestInfo = new System.Windows.Forms.Label();
            this.lnklblCompanyWebsite = new System.Windows.Forms.LinkLabel();
            this.txtCopyRights = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnOk = new DevComponents.DotNetBar.ButtonX();
            this.lblBuild = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pbBanner)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbBanner
            // 
            resources.ApplyResources(this.pbBanner, "pbBanner");
            this.pbBanner.Name = "pbBanner";
            this.pbBanner.TabStop = false;
            // 
            // lblProductName
            // 
            resources.ApplyResources(this.lblProductName, "lblProductName");
            this.lblProductName.Name = "lblProductName";
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            // 
            // lblLicenseTo
            // 
            resources.ApplyResources(this.lblLicenseTo, "lblLicenseTo");
            this.tableLayoutPanel1.SetColumnSpan(this.lblLicenseTo, 2);
            this.lblLicenseTo.Name = "lblLicenseTo";
            // 
            // lbllatestInfo
            // 
            resources.ApplyResources(this.lbllatestInfo, "lbllatestInfo");
            this.tableLayoutPanel1.SetColumnSpan(this.lbllatestInfo, 2);
            this.lbllatestInfo.Name = "lbllatestInfo";
            // 
            // lnklblCompanyWebsite
            // 
            resources.ApplyResources(this.lnklblCompanyWebsite, "lnklblCompanyWebsite");
            this.tableLayoutPanel1.SetColumnSpan(this.lnklblCompanyWebsite, 2);
            this.lnklblCompanyWebsite.Name = "lnklblCompanyWebsite";
            this.lnklblCompanyWebsite.TabStop = true;
            this.lnklblCompanyWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // txtCopyRights
            // 
            this.txtCopyRights.Border.Class = "TextBoxBorder";
            this.txtCopyRights.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tableLayoutPanel1.SetColumnSpan(this.txtCopyRights, 2);
            resources.ApplyResources(this.txtCopyRights, "txtCopyRights");
            this.txtCopyRights.Name = "txtCopyRights";
            this.txtCopyRights.ReadOnly = true;
            // 
            // btnOk
            // 
            this.btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            // 
            // lblBuild
            // 
            resources.ApplyResources(this.lblBuild, "lblBuild");
            this.lblBuild.Name = "lblBuild";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblProductName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtCopyRights, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblLicenseTo, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbllatestInfo, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.lnklblCompanyWebsite, 1, 7);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.pbBanner, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.btnOk, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.lblVersion, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblBuild, 1, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // AboutBoxForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOk;
            this.Controls.Add(this.tableLayoutPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBoxForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.PDFSnSAboutBoxfrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbBanner)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
