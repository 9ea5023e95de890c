/*
 * Runs the DrabeZa program's entry point with the current directory switched to a fresh temporary
 * folder. One test puts an executable shell script there under the installer's file name and
 * checks the arguments it was started with. The other checks that, with no installer in the
 * folder, the program leaves the folder empty.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using DrabeZa;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>
    /// xUnit does not run tests of one collection in parallel, so other classes in this collection
    /// cannot change the process-wide current directory while these tests run.
    /// </summary>
    [Collection("CurrentDirectory")]
    public class DrabeZaTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "drabeza-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the directory from
        /// before the switch, and Dispose returns to it.
        /// </summary>
        private readonly string _oldFolder = Directory.GetCurrentDirectory();

        public DrabeZaTests()
        {
            Directory.CreateDirectory(_folder);
            Directory.SetCurrentDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_oldFolder);
            Directory.Delete(_folder, true);
        }

        private static void RunMain()
        {
            // Main takes a string array, so the empty array is wrapped as the single element of
            // Invoke's argument list.
            typeof(InstallationManager).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        }

        [Fact]
        public void Main_RunsTheInstallerInTheCurrentFolderSilently()
        {
            string installer = Path.Combine(_folder, "PDFSign&SealMake.exe");
            // The script writes its own arguments to installer-args.txt beside itself.
            File.WriteAllText(installer, "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/installer-args.txt\"\n");
            File.SetAttributes(installer, FileAttributes.Normal);
            // chmod marks the script as executable, and WaitForExit makes sure that is done before
            // Main starts it.
            System.Diagnostics.Process.Start("chmod", "+x \"" + installer + "\"").WaitForExit();

            RunMain();

            // Trim removes the newline that echo adds.
            Assert.Equal("/verysilent /norestart", File.ReadAllText(Path.Combine(_folder, "installer-args.txt")).Trim());
        }

        [Fact]
        public void Main_WithoutInstaller_RunsNothing()
        {
            RunMain();

            Assert.Empty(Directory.GetFileSystemEntries(_folder));
        }
    }
}
