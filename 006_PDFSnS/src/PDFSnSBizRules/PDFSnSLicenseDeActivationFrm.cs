using System;

namespace PDFSnSBizRules
{
    /// <summary>
    /// Asks for the serial number of a manually activated license, to report it to the licensing
    /// service while deactivating. It closes with DialogResult.OK and the number in License, or
    /// with Cancel.
    /// </summary>
    public class PDFSnSLicenseDeActivationFrm : PDFSnSLicenseActivationFrm
    {
        protected override void PDFSnSLicenseActivationFrm_Load(object sender, EventArgs e)
        {
            base.PDFSnSLicenseActivationFrm_Load(sender, e);
            this.Text = PLM["PSS_LDP_MAIN_TITLE"];
            lblLicense.Text = PLM["PSS_LDP_CONFIRMATION_MESSAGE_5"];
            btnOK.Text = PLM["MF_RB_BTN_DEACTIVATE_LICENSE"];
        }
    }
}
