/*
 * Runs installer executables as child processes and waits for each to exit, shows a download
 * dialog and reports the saved path, deletes an installer file, and reads a download address from
 * a config file. Install and Remove quietly do nothing when the given file does not exist.
 */
using System.Diagnostics;
using System.IO;

namespace DrabeZa
{
    /// <summary>Provides functions to run the installer</summary>
    public class InstallationManager
    {
        /// <summary>Remove a given product</summary>
        public static void Remove(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return;
            }

            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.FileName = filePath;
            // These fixed switches are the only thing that sets Remove apart from Install, which
            // takes its arguments from the caller.
            processInfo.Arguments = "/silent /norestart";

            Process myProcess = new Process();
            myProcess.StartInfo = processInfo;

            // Start the process.
            myProcess.Start();
            // Blocks the calling thread until the child process exits, so Remove returns only
            // after the uninstaller has finished.
            myProcess.WaitForExit();

            // Deallocate resources associated with the process.
            myProcess.Close();
        }

        /// <summary>Downloads a product</summary>
        /// <returns>returns true if the product successfully downloaded or false if otherwise</returns>
        public static bool Download(out string downloadPath, string URL)
        {
            DownloadForm form = new DownloadForm(URL);

            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                downloadPath = form.DestinationPath;
                return true;
            }

            // An out parameter must be assigned on every path, so any dialog result other than OK
            // gives an empty path and false.
            downloadPath = "";
            return false;
        }

        /// <summary>Installs the given product with the given arguments</summary>
        public static void Install(string filePath, string arguments)
        {
            if (!File.Exists(filePath))
            {
                return;
            }

            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.FileName = filePath;
            processInfo.Arguments = arguments;

            Process myProcess = new Process();
            myProcess.StartInfo = processInfo;

            // Start the process.
            myProcess.Start();
            myProcess.WaitForExit();

            // Deallocate resources associated with the process.
            myProcess.Close();
        }

        public static void DeleteInstallerFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    // Any exception from the delete is caught and ignored, so this method never
                    // throws because of it.
                    File.Delete(filePath);
                }
                catch
                {
                }
            }
        }

        public static string GetDownloadURI()
        {
            // The path is built from the current working directory, so the file is found relative
            // to wherever the process was started.
            string configFile = Directory.GetCurrentDirectory() + @"\Config.dat";
            if (!File.Exists(configFile))
                return string.Empty;

            string[] lines = File.ReadAllLines(configFile);
            if (lines.Length < 3)
                return string.Empty;

            // Drops the first four characters of the third line, so "key=value" becomes "value". A
            // line shorter than four characters makes Remove throw ArgumentOutOfRangeException.
            return lines[2].Remove(0, 4);
        }
    }
}
