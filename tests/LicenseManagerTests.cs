/*
 * Builds a PDFSnSLicenseManager from freshly loaded preferences and checks two refusals.
 * Validation without a user interface throws the missing-licence message. Registration through the
 * serial-number dialog throws the invalid-serial message. After both, the manager still reports an
 * evaluation copy.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using NLog.Config;
using PDFSnSBizRules;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>The desktop licence manager on the SSCProt stand-in, which refuses everything.</summary>
    public class LicenseManagerTests
    {
        private static PDFSnSLicenseManager NewManager()
        {
            // The manager reads the connection settings from the user's preferences.
            PreferencesSingleton.Instance.Load();
            // An empty LoggingConfiguration is passed.
            return new PDFSnSLicenseManager(new LoggingConfiguration());
        }

        [Fact]
        public void ValidateLicense_WithoutGui_ReportsAnUnlicensedCopy()
        {
            PDFSnSLicenseManager manager = NewManager();
            // No Idle handler answers dialogs in this test, so the assertion below relies on
            // ValidateLicense throwing while ShowGUI is false.
            manager.ShowGUI = false;

            Exception ex = Assert.Throws<Exception>(() => manager.ValidateLicense());
            Assert.Equal(PSSLanguageManager.Instance["MSG_MISSING_MAIN_LF"], ex.Message);
            Assert.True(manager.IsEvaluation);
            Assert.Equal(PDFSnSLicenseStatus.Notset, manager.LicenseDetails.LicenseStatus);
        }

        [Fact]
        public void RegisterProduct_WithASerialNumber_Fails()
        {
            PDFSnSLicenseManager manager = NewManager();
            // Answers the serial-number dialog as a user would.
            EventHandler answer = null;
            // The handler is first declared as null so that the lambda can refer to itself and
            // unsubscribe.
            answer = (sender, e) =>
            {
                PDFSnSLicenseActivationFrm form = Application.OpenForms.OfType<PDFSnSLicenseActivationFrm>().FirstOrDefault();
                // Idle fires before the activation form has opened, so the handler returns until
                // the form appears in OpenForms.
                if (form == null)
                    return;
                // Idle fires again and again, so the handler unsubscribes before typing the
                // serial; otherwise it would click the button on every idle pass.
                Application.Idle -= answer;
                form.Controls.Find("txtLicense", true)[0].Text = "AAAA-BBBB-CCCC-DDDD";
                ((Button)form.AcceptButton).PerformClick();
            };
            Application.Idle += answer;
            try
            {
                Exception ex = Assert.Throws<Exception>(() => manager.RegisterProduct());
                Assert.Equal(PSSLanguageManager.Instance["MSG_INVALID_SERIAL_NO"], ex.Message);
                Assert.True(manager.IsEvaluation);
            }
            finally
            {
                // This covers the case where the form never opened and the handler is still
                // subscribed; without it, the handler would act in later tests.
                Application.Idle -= answer;
            }
        }
    }
}
