/*
 * Dialog that asks the upgrade service about this copy on a BackgroundWorker once it is shown,
 * then closes itself with OK. The caller must set UpgradeManager before showing it and reads
 * ReturnCode, HasUpgrade, the message, DownloadURL and UpgradeID afterwards. Cancel closes the
 * dialog at once while the worker may still be running.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using UpgradeClasses;

namespace PDFSnSBizRules.Upgrade
{
    /// <summary>Asks the upgrade service about this copy while the user waits; Cancel stops waiting.</summary>
    public class PSSCheckForUpgradeForm : Form
    {
        /// <summary>The server was reached and says an upgrade exists.</summary>
        public const int UpgradeAvailable = 201;

        private readonly BackgroundWorker worker = new BackgroundWorker();

        public PSSUpgradeManager UpgradeManager { get; set; }
        public bool HasUpgrade { get; private set; }
        public string WebServiceUpgradeMessage { get; private set; }
        public string DownloadURL { get; private set; }
        public long UpgradeID { get; private set; }
        /// <summary>
        /// This is the server's code when it answers. Otherwise it is 212, 213 or 214, as chosen in
        /// Check.
        /// </summary>
        public int ReturnCode { get; private set; }

        public PSSCheckForUpgradeForm()
        {
            Text = PDFUtils.ApplicationName;
            ClientSize = new System.Drawing.Size(320, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Text = "Checking for updates...", Left = 12, Top = 15, Width = 296 });
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 233, Top = 55 };
            Controls.Add(cancel);
            CancelButton = cancel;
            // Check returns null, and its results reach the caller only through the properties it
            // sets on the worker thread.
            worker.DoWork += (s, e) => e.Result = Check();
            // Setting DialogResult closes the modal dialog. The IsDisposed check skips this when
            // the user has already cancelled and the form is gone.
            worker.RunWorkerCompleted += (s, e) => { if (!IsDisposed) DialogResult = DialogResult.OK; };
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The query starts here, not in the constructor, so the dialog is already visible and
            // UpgradeManager has been assigned.
            worker.RunWorkerAsync();
        }

        private object Check()
        {
            try
            {
                // A null UpgradeManager throws here, and the general catch turns that into code
                // 212.
                UpgradeService service = new UpgradeService { Url = UpgradeManager.UpgradeWebServiceLink };
                UpgradeInfo info = service.CheckForUpgrade(UpgradeManager.PSSVersion, UpgradeManager.PSSBuild, UpgradeManager.MachineFingerPrint,
                    UpgradeManager.UserName, UpgradeManager.LicenseSerialNumber, UpgradeManager.CompanyName, UpgradeManager.IPAddress);
                ReturnCode = info.ReturnCode;
                WebServiceUpgradeMessage = info.Message;
                DownloadURL = info.DownloadURL;
                UpgradeID = info.UpgradeID;
                // HasUpgrade is true only for 201, and any other server code stays in ReturnCode.
                HasUpgrade = info.ReturnCode == UpgradeAvailable;
            }
            catch (WebException ex)
            {
                WebServiceUpgradeMessage = ex.Message;
                HttpWebResponse response = ex.Response as HttpWebResponse;
                // 213 when the proxy name can't be resolved or the proxy asks for authentication,
                // 214 on a timeout, and 212 for every other web failure.
                ReturnCode = ex.Status == WebExceptionStatus.ProxyNameResolutionFailure
                    || (response != null && response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired) ? 213
                    : ex.Status == WebExceptionStatus.Timeout ? 214 : 212;
            }
            catch (Exception ex)
            {
                WebServiceUpgradeMessage = ex.Message;
                ReturnCode = 212;
            }
            return null;
        }
    }
}
