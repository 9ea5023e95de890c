using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NLog;
using PDFSnSBizRules;
using PDFSnSBizRules.Upgrade;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>
    /// Check for Updates as the main program's button runs it (PSSUpgradeManager.UpgradePSS) against the
    /// stand-in upgrade service; an offered upgrade is downloaded by PSSUpgradeDownloader.exe (011).
    /// </summary>
    public class UpgradeTests : IDisposable, IClassFixture<UserDataFolder>
    {
        private readonly List<string> _messages = new List<string>();
        private readonly HashSet<Form> _answered = new HashSet<Form>();

        public UpgradeTests()
        {
            Application.Idle += Answer;
        }

        public void Dispose()
        {
            Application.Idle -= Answer;
            PreferencesSingleton.Instance.Preferences.SoftwareUpdateService.Link = "";
        }

        /// <summary>Answers as a user would: Download on the offered upgrade, OK on a message; the check's own window closes itself.</summary>
        private void Answer(object sender, EventArgs e)
        {
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is PSSCheckForUpgradeForm) && _answered.Add(f)).ToList())
            {
                PSSUpgradeForm offer = dialog as PSSUpgradeForm;
                _messages.Add(offer != null ? "offer:" + offer.UpgradeMessage : string.Join("|", dialog.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                    .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(dialog))));
                if (offer != null)
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "Download").PerformClick();
                else
                    dialog.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>Check for Updates with the service's link in the preferences, as btnCheckforUpdates_Click does it.</summary>
        private void CheckForUpdates(string link)
        {
            PreferencesSingleton.Instance.Load();
            PreferencesSingleton.Instance.Preferences.SoftwareUpdateService.Link = link;
            PreferencesSingleton.Instance.Save();
            PSSUpgradeManager upgradeManager = new PSSUpgradeManager(new PDFSnSLicenseManager(LogManager.Configuration), LogManager.Configuration);
            upgradeManager.UpgradeWebServiceLink = PreferencesSingleton.Instance.Preferences.SoftwareUpdateService.Link;
            upgradeManager.UpgradePSS();
        }

        [Fact]
        public void CheckForUpdates_NewerVersion_IsDownloadedAndOfferedForInstalling()
        {
            string zip = Path.Combine(PDFUtils.InstallPath, "Upgrade", "PSSUpgrade_99.0.zip");
            using (UpgradeServer.UpgradeServer server = new UpgradeServer.UpgradeServer("99.0").Start())
            try
            {
                CheckForUpdates(server.Url);

                Assert.StartsWith("offer:PDF Sign&Seal 99.0 is available", Assert.Single(_messages));
                // The downloader's second window, which offers to install, tells the service at its start.
                for (int i = 0; i < 600 && server.Finalized.Count == 0; i++)
                    Thread.Sleep(100);
                Assert.Single(server.Finalized);
                Assert.True(File.Exists(zip));
            }
            finally
            {
                // The downloader waits on its install offer: ended here, found by the download URL it was given.
                foreach (Process process in Process.GetProcesses())
                {
                    try
                    {
                        if (File.ReadAllText("/proc/" + process.Id + "/cmdline").Contains("127.0.0.1:" + server.Port + "/download/"))
                            process.Kill();
                    }
                    catch (Exception)
                    {
                        // gone meanwhile, or not ours to read
                    }
                }
                File.Delete(zip);
            }
        }

        [Fact]
        public void CheckForUpdates_LatestVersionOrNoAnswer_SaysSo()
        {
            string version, build;
            PDFUtils.GetVersionIfo(out version, out build);
            using (UpgradeServer.UpgradeServer server = new UpgradeServer.UpgradeServer(version).Start())
                CheckForUpdates(server.Url);
            Assert.Contains(PSSLanguageManager.Instance["MSG_PU_INFO_LATEST_VERSION"] + " [205]", Assert.Single(_messages));

            // A service that doesn't answer: nothing listens at its address any more.
            int port;
            using (UpgradeServer.UpgradeServer gone = new UpgradeServer.UpgradeServer(version))
                port = gone.Port;
            CheckForUpdates("http://127.0.0.1:" + port + "/UpgradeService.asmx");
            Assert.Contains(PSSLanguageManager.Instance["MSG_PU_CONNECTION_FAILURE"] + " [212]", _messages.Last());
        }
    }
}
