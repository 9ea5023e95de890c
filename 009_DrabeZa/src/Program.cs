/*
 * Waits until no msiexec process shows a particular installer window title, then, if a setup
 * executable exists in the current working directory, runs it silently and installs one of two
 * add-in MSI packages from that directory. The add-in variant depends on this process's pointer
 * size and a registry Bitness value. Any exception is shown in a message box.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace DrabeZa
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                bool waiting = true;

                // Polls once a second; waiting is cleared each round and set again only when a
                // matching title is found, so the loop ends after the first check that finds none.
                while(waiting == true)
                {
                    Thread.Sleep(1000);
                    waiting = false;

                    Process[] processes;
                    processes = Process.GetProcessesByName("msiexec");
                    foreach(Process process in processes){
                        if (process.MainWindowTitle.Contains("PDF Sign&Seal - Installation Wizard"))
                        {
                            waiting = true;
                            break;
                        }
                    }
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Without the setup executable in the working directory, nothing is installed, the
                // add-in included.
                if (File.Exists(Directory.GetCurrentDirectory() + @"\PDFSign&SealMake.exe"))
                {
                    InstallationManager.Install(Directory.GetCurrentDirectory() + @"\PDFSign&SealMake.exe", @"/verysilent /norestart");
                    InstallOfficeAddin();
                }
                
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, "PDF Sign&Seal Make", MessageBoxButtons.OK);
            }
        }

        private static void InstallOfficeAddin()
        {

            if (IsOfficeInstalled())
            {
                // The 64-bit package needs both a 64-bit process and an x64 Bitness value; any
                // other combination gets the 32-bit package.
                if (Is64BitPlatform() && IsOffice64Bit())
                {
                    InstallationManager.Install(Directory.GetCurrentDirectory() + @"\PSSOfficeAddinSetup64Bit.msi", "/quiet");
                }
                else
                {
                    InstallationManager.Install(Directory.GetCurrentDirectory() + @"\PSSOfficeAddinSetup32Bit.msi", "/quiet");

                }
            }

        }

        private static bool IsOfficeInstalled()
        {
            RegistryKey rk = Registry.LocalMachine;
            rk = rk.OpenSubKey(@"Software\Microsoft\Office");

            // Only the subkey's existence is checked.
            if (rk != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private static bool Is64BitPlatform()
        {

            // Pointer size is 8 bytes only when this process runs as 64-bit.
            return IntPtr.Size == 8;
        }

        /// <summary>
        /// Detects if Office is x64.
        /// 
        /// Office 12 = 2007
        /// Office 14 = 2010|3
        /// Office 15 = 2013
        /// </summary>
        /// <returns>returns true if office is installed in x64 mode</returns>
        /// 
        private static bool IsOffice64Bit()
        {

            RegistryKey rk = Registry.LocalMachine;
            // Only the 14.0 subkey is read, so other versions return false.
            rk = rk.OpenSubKey(@"Software\Microsoft\Office\14.0\Outlook");

            if (rk != null)
            {
                string bitness = (String)rk.GetValue("Bitness");

                // A missing value gives null, and any string other than exactly x64 counts as not
                // 64-bit.
                if (bitness != null && bitness.Equals("x64"))
                {
                    return true;
                }
            }
            return false; 
        }
    }
}
