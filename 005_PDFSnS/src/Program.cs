/*
 * The application's entry point. It installs handlers for unhandled and UI-thread exceptions, then
 * checks for a running instance: if one exists, the command-line arguments are sent to its window
 * and this process exits. Otherwise it sets up visual styles and runs MainForm with the arguments
 * as PDF files and a timestamped start-up log. On exit paths it calls TerminateSplash, which kills
 * the first process running under the splash name unless this process itself has that name.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using PDFSnSLib;
using System.Resources;

using PDFSnSBizRules;
using SingleInstance;

namespace PDFSnS
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Timestamped start-up steps are collected here and handed to MainForm, which receives
            // the log built so far.
            StringBuilder debugLog = new StringBuilder();
            debugLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\t" + "Starting to load application");

            debugLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\t" + "Adding unhandled exception and thread exception handlers");
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

            try
            {
                debugLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\t" + "Checking whether instance is already launched");
                if (!SingleApplication.Run())
                {
                    // A second launch passes its arguments to the window of the instance already
                    // running and then ends without showing any UI.
                    CopyData.SendMessage(args, SingleApplication.GetCurrentInstanceWindowHandle());
                    TerminateSplash();
                    return;
                }
            }
            catch (Exception ex)
            {
                // An error during the single-instance check is shown and ends start-up, so no
                // second main window is created.
                MessageBox.Show(ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                TerminateSplash();
                return;
            }

            debugLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\t" + "Enabling Visual styles for application.");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            debugLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\t" + "Creating MainForm object");
            MainForm objMain = new MainForm(debugLog);
            // The raw command-line arguments are treated as the list of PDF files to open.
            objMain.PdfFiles = args;
            Application.Run(objMain);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                var ex = (Exception)e.ExceptionObject;

                NLog.Logger LogWriter = NLog.LogManager.GetCurrentClassLogger();
                LogWriter.DebugException(ex.Message, ex);

                MessageBox.Show(ex.Message, PDFUtils.ApplicationName + " - Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs even if logging or the message box throws, so the splash is closed and the
                // application exits after any unhandled exception.
                TerminateSplash();
                Application.Exit();
            }
        }
        public static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // Abort is only the starting value; the message box offers only OK, so the exit below
            // runs only when logging or showing the box fails before result is reassigned.
            DialogResult result = DialogResult.Abort;
            try
            {
                NLog.Logger LogWriter = NLog.LogManager.GetCurrentClassLogger();
                LogWriter.DebugException(e.Exception.Message, e.Exception);

                result = MessageBox.Show(e.Exception.Message, PDFUtils.ApplicationName + " - Application Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (result == DialogResult.Abort)
                {
                    TerminateSplash();
                    Application.Exit();
                }
            }
        }
        public static void TerminateSplash()
        {
            String pdfSnSProcName = "PDF Sign&Seal";

            // This program runs under the splash's name itself, so a process of that name is this
            // one or the running instance, never the splash.
            if (Process.GetCurrentProcess().ProcessName == pdfSnSProcName)
                return;

            // Only the first matching process is killed; the break ends the loop after one Kill.
            Process[] proc_array = Process.GetProcessesByName(pdfSnSProcName);
            foreach (var proc in proc_array)
            {
                proc.Kill();
                break;
            }
        }
    }

}
