/*
 * Tests the main program's start, both inside this process and as separate Mono processes.
 * UserDataFolder moves the user's data folder aside for the length of a test and moves it back
 * afterwards. The in-process tests create MainForm, answer its first-launch dialogs from
 * Application.Idle, and wait by pumping messages. They also check that AppSettings recovers when
 * its file is corrupt. The two-process test starts the program once, waits for its lock file, then
 * starts it again with a file name. It expects the second process to exit and the first one to log
 * that file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using PDFSnS;
using PDFSnSBizRules;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>
    /// Puts the user's data folder aside, under a name of its own, while tests run the program in this
    /// process, and gives it its own logging set-up back.
    /// </summary>
    public sealed class UserDataFolder : IDisposable
    {
        /// <summary>
        /// Backslashes become slashes and the trailing slash is dropped. Appending a suffix then
        /// names a sibling folder rather than a folder inside this one.
        /// </summary>
        public readonly string Folder = PDFUtils.PDFSnSAppDataPath.Replace('\\', '/').TrimEnd('/');
        private readonly string _backup;

        public UserDataFolder()
        {
            // The program's own logging set-up, as at its start (other tests' code replaces it).
            NLog.LogManager.Configuration = new NLog.Config.XmlLoggingConfiguration(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NLog.config"));
            // The GUID makes the backup name unique, so a backup left by an earlier run is not
            // overwritten.
            _backup = Folder + ".test-backup-" + Guid.NewGuid().ToString("N");
            if (Directory.Exists(Folder))
                Directory.Move(Folder, _backup);
        }

        public void Dispose()
        {
            // The folder the test filled is deleted first; only then can the backup move back to
            // the same name. With no backup, the folder is simply removed.
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
            if (Directory.Exists(_backup))
                Directory.Move(_backup, Folder);
        }
    }

    /// <summary>
    /// The main program's start. In this process it runs on an empty data folder (the user's own is
    /// put aside meanwhile); started programs get a data folder of their own (Mono reads
    /// XDG_CONFIG_HOME as %APPDATA%).
    /// </summary>
    public class MainProgramTests : IDisposable
    {
        private readonly string _home = Path.Combine(Path.GetTempPath(), "pss-home-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Each test instance moves the user's folder aside as soon as it is created; Dispose
        /// restores it after deleting _home.
        /// </summary>
        private readonly UserDataFolder _userData = new UserDataFolder();

        public MainProgramTests()
        {
            Directory.CreateDirectory(_home);
        }

        public void Dispose()
        {
            Directory.Delete(_home, true);
            _userData.Dispose();
        }

        private string Configurations
        {
            get { return Path.Combine(_userData.Folder, "Configurations"); }
        }

        /// <summary>Pumps the window's messages until the condition holds.</summary>
        private static void WaitFor(Func<bool> condition)
        {
            // Up to 1200 passes of 50 ms is about one minute. The final Assert checks the
            // condition once more, so a timeout fails the test.
            for (int i = 0; i < 1200 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(condition());
        }

        [Fact]
        public void Start_FirstRun_ShowsTheMainWindowWithItsRibbonTexts_AndMakesTheFirstRunFiles()
        {
            // The first-launch dialogs are answered as a user would.
            EventHandler answer = (sender, e) =>
            {
                // ToList copies the list before the loop, because setting DialogResult closes the
                // form and changes OpenForms.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is MainForm)).ToList())
                    dialog.DialogResult = DialogResult.OK;
            };
            Application.Idle += answer;
            MainForm window = new MainForm(new StringBuilder());
            try
            {
                window.PdfFiles = new string[0];
                window.Show();
                // The appearance of AppSettingsBackup.xml is taken as the sign that the first-run
                // work is done.
                WaitFor(() => window.Visible && File.Exists(Path.Combine(Configurations, "AppSettingsBackup.xml")));

                // btnOpen is a private field, so it is read through reflection.
                ButtonItem open = (ButtonItem)typeof(MainForm).GetField("btnOpen", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
                Assert.Equal(PSSLanguageManager.Instance["MF_RB_BTN_OPEN"], open.Text);
            }
            finally
            {
                window.Close();
                Application.Idle -= answer;
            }
            // The settings are read again from disk after Close, which shows that FirstLaunch was
            // saved as false.
            Assert.False(new AppSettings(Path.Combine(Configurations, "AppSettings.xml")).FirstLaunch);
        }

        [Fact]
        public void AppSettings_Corrupt_RecoversFromTheBackup()
        {
            Directory.CreateDirectory(Configurations);
            string path = Path.Combine(Configurations, "AppSettings.xml");
            // The XML is cut off and the value is not a boolean, so loading fails.
            File.WriteAllText(path, "<AppSettings><FirstLaunch>not a bool");

            AppSettings settings = new AppSettings(path);

            Assert.True(settings.FirstLaunch);
            // The corrupt file is expected to be replaced by the contents of the backup, and
            // FirstLaunch to read true.
            Assert.Equal(File.ReadAllText(Path.Combine(Configurations, "AppSettingsBackup.xml")), File.ReadAllText(path));
        }

        [Fact]
        public void AppSettings_CorruptBackupToo_KeepsTheDefaultsInsteadOfRestoringAgain()
        {
            Directory.CreateDirectory(Configurations);
            string path = Path.Combine(Configurations, "AppSettings.xml");
            // With both files corrupt, the expected result is FirstLaunch false and
            // ShowAddTestCert true.
            File.WriteAllText(Path.Combine(Configurations, "AppSettingsBackup.xml"), "<AppSettings><FirstLaunch>not a bool");
            File.WriteAllText(path, "<AppSettings><FirstLaunch>not a bool");

            AppSettings settings = new AppSettings(path);

            Assert.False(settings.FirstLaunch);
            Assert.True(settings.ShowAddTestCert);
        }

        [Fact]
        public void SecondStart_HandsItsFileNamesToTheRunningWindow()
        {
            // The child processes read XDG_CONFIG_HOME as their application-data folder, so their
            // settings live under _home. These settings mark the first launch as done.
            string configurations = Path.Combine(_home, "Dallanix", "PDF Sign&Seal", "Configurations");
            Directory.CreateDirectory(configurations);
            File.WriteAllText(Path.Combine(configurations, "AppSettings.xml"),
                "<AppSettings><ShowAddTestCert>false</ShowAddTestCert><FirstLaunch>false</FirstLaunch></AppSettings>");
            string temp = Path.Combine(_home, "tmp");
            // TMPDIR points the children at this folder, where the test looks for the lock file.
            Directory.CreateDirectory(temp);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PDF Sign&Seal.exe");
            string log = Path.Combine(_home, "Dallanix", "PDF Sign&Seal", "logs", "logfile.txt");

            using (Process first = Start(exe, temp, ""))
            {
                try
                {
                    string lockFile = Directory.GetFiles(temp, "*.lock").FirstOrDefault();
                    // This waits up to 60 s for a .lock file to exist and hold at least 16 bytes,
                    // and only then starts the second process.
                    for (int i = 0; i < 600 && (lockFile == null || new FileInfo(lockFile).Length < 16); i++)
                    {
                        Thread.Sleep(100);
                        lockFile = Directory.GetFiles(temp, "*.lock").FirstOrDefault();
                    }

                    using (Process second = Start(exe, temp, "\"/nowhere/handed-over.pdf\""))
                        Assert.True(second.WaitForExit(30000));

                    // The log belongs to the first process; it is polled for up to 60 s for the
                    // handed-over name.
                    for (int i = 0; i < 600 && !File.ReadAllText(log).Contains("handed-over.pdf"); i++)
                        Thread.Sleep(100);
                    Assert.Contains("Starting thread to load PDF:/nowhere/handed-over.pdf", File.ReadAllText(log));
                    Assert.False(first.HasExited);
                }
                finally
                {
                    // The first process keeps its window open, so it is killed even when an
                    // assertion fails.
                    first.Kill();
                }
            }
        }

        private Process Start(string exe, string temp, string arguments)
        {
            // The path is quoted because it contains a space and an &. UseShellExecute must be
            // false for EnvironmentVariables to take effect.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { UseShellExecute = false };
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = _home;
            start.EnvironmentVariables["TMPDIR"] = temp;
            return Process.Start(start);
        }
    }
}
