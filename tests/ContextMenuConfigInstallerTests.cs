/*
 * Runs the installer helper's entry point in process against a temporary folder and checks the
 * key=value config file it rewrites. The install path comes from a registry value under
 * HKEY_LOCAL_MACHINE that the tests create and Dispose deletes along with the folder. Arguments
 * are the config file's path, then settings separated by semicolons that replace or add to the
 * file's own.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace PDFSnS.Tests
{
    public class ContextMenuConfigInstallerTests : IDisposable
    {
        private const string SettingsKey = @"Software\Wow6432Node\Dallanix\PDFSignNSeal\settings";
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "cmci-" + Guid.NewGuid().ToString("N"));

        public ContextMenuConfigInstallerTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(SettingsKey, false);
            Directory.Delete(_folder, true);
        }

        private static void RunMain(params string[] args)
        {
            // Calls the assembly's Main through reflection with the argument array, so it runs on
            // the calling thread, and any message box it shows blocks that thread.
            typeof(ContextMenuConfigInstaller.PathManager).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        [Fact]
        public void Main_MergesTheInstallerPathsAndTheArgumentsIntoTheConfigFile()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SettingsKey))
                key.SetValue("InstallPath", _folder);
            string config = Path.Combine(_folder, "ContextMenuConfig.dat");
            File.WriteAllLines(config, new[] { "Existing=kept", "Mode=old" });

            // Mode replaces the file's old value, Extra is added, Existing stays as it was, and
            // two path entries built from the install path are written as well.
            RunMain(config, "Mode=new;Extra=1");

            string[] lines = File.ReadAllLines(config);
            Assert.Contains("Existing=kept", lines);
            Assert.Contains("Mode=new", lines);
            Assert.Contains("Extra=1", lines);
            // The install path is written with forward slashes, followed by the manager
            // executable's relative path.
            Assert.Contains("HandlerPath=" + _folder.Replace('\\', '/') + "/PDFManager/PDFSnSManager.exe", lines);
            Assert.Contains(lines, l => l.StartsWith("ContextMenuFilePath=%appdata%/") && l.EndsWith("/PDF Sign&Seal/Configurations/PSSContextMenu.dat"));
        }

        [Fact]
        public void Main_ValuesHoldingEqualsAndARepeatedKey_KeepEverySetting()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SettingsKey))
                key.SetValue("InstallPath", _folder);
            string config = Path.Combine(_folder, "ContextMenuConfig.dat");
            // Values holding further = signs must be kept whole, and of the two Mode lines the
            // later one survives.
            File.WriteAllLines(config, new[] { "Url=http://host/?a=b", "Mode=old", "Mode=new", "Existing=kept" });

            RunMain(config, "Extra=x=1");

            string[] lines = File.ReadAllLines(config);
            Assert.Contains("Url=http://host/?a=b", lines);
            Assert.Contains("Mode=new", lines);
            Assert.Contains("Existing=kept", lines);
            Assert.Contains("Extra=x=1", lines);
        }

        [Fact]
        public void Main_ConfigFileMissing_ShowsAMessageAndWritesNothing()
        {
            string config = Path.Combine(_folder, "none.dat");
            // Runs on its own STA thread because a missing file shows a modal message box that
            // would block the test; the loop polls up to 600 times at 100 ms, 60 seconds in all,
            // for a form whose type is declared inside MessageBox.
            Thread run = new Thread(() => RunMain(config));
            run.SetApartmentState(ApartmentState.STA);
            run.IsBackground = true;
            run.Start();

            Form message = null;
            for (int i = 0; i < 600 && message == null; i++)
            {
                Thread.Sleep(100);
                message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().DeclaringType == typeof(MessageBox));
            }
            Assert.NotNull(message);
            // Closes the box on its own thread through Invoke; Main must then return within 5
            // seconds without having created the file.
            message.Invoke(new Action(message.Close));
            Assert.True(run.Join(5000));
            Assert.False(File.Exists(config));
        }
    }
}
