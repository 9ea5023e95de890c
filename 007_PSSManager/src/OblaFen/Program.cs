/*
 * Entry point that lets only one Sign&Seal operation run at a time and passes the command line to
 * the operations controller. A named mutex that another process can see acts as the lock, and a
 * second instance shows a message and exits. The arguments choose either a file-store path or a
 * list of input files, plus operation codes and a flag for shell launches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PSSManagerSDK;
using System.Threading;

namespace OblaFen
{
    static class Program
    {
       
        static Mutex mutex = new Mutex(true, "{6d73455e-4236-4ebe-b493-518589714aa8}");

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] argv)
        {
            // A zero timeout makes this return at once, so a second instance gets the message and
            // does not wait.
            if (mutex.WaitOne(TimeSpan.Zero, true))
            {
                InterpretCommandLineArguments(argv);
                mutex.ReleaseMutex();
            }
            else
            {
                MessageBox.Show("Another PDF Sign&Seal operation is already in progress. Please retry after that operation completes.", "PDF Sign&Seal Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private static void InterpretCommandLineArguments(string[] argv)
        {
            // Apart from this empty check, every branch reads argv[1], so a non-empty command line
            // needs at least two arguments.
            if (argv == null || argv.Length <= 0)
                return;

            List<string> strInputFiles = new List<string>();
            
            String FileStoreInCommandLine = null;
            PSSOperationCodes cCodes = null;
            bool bIsFromUnc = false;
            
            string FirstArg = argv[0].Trim();
            if (FirstArg.Equals("false", StringComparison.OrdinalIgnoreCase) || FirstArg.Equals("true", StringComparison.OrdinalIgnoreCase))
            {
                // A first argument of "true" or "false" means the file store sits at a fixed path
                // under the app data Temp folder; its literal value is not passed on.
                FileStoreInCommandLine = PDFSnSBizRules.PDFUtils.PDFSnSAppDataPath + "Temp" + @"\" + "FileStore.dat";
                cCodes = new PSSOperationCodes(argv[1], true);
            }
            else if (FirstArg.Equals("UNCODE_FORMAT_FILEPATH", StringComparison.OrdinalIgnoreCase))
            {
                // In this mode every argument from the third onward is an input file, and that
                // includes a "SHELL" token.
                for (int index = 2; index < argv.Length; index++)
                {
                    strInputFiles.Add(argv[index]);
                }
                bIsFromUnc = true;
                cCodes = new PSSOperationCodes(argv[1], false);
            }
            else
            {
                FileStoreInCommandLine = argv[0];
                cCodes = new PSSOperationCodes(argv[1], false);
            }

          
            bool fromshell;


            // "SHELL" may appear at any position, with any casing; for example {"true", "X",
            // "SHELL"} sets fromshell to true.
            string shellStr = Array.Find(argv, delegate(string s) { return (s.Equals("SHELL", StringComparison.OrdinalIgnoreCase)); });
            if (string.IsNullOrEmpty(shellStr))
            {
                fromshell = false;
            }
            else
            {
                fromshell = true;
            }

            PSSManager.Controller.OperationsController ctrlOperations = new PSSManager.Controller.OperationsController();


            if (!bIsFromUnc)
            {
                ctrlOperations.start(FileStoreInCommandLine, cCodes, fromshell);
            }

            else
            {
                // The list overload gets no fromshell value, so the SHELL flag has no effect in
                // this mode.
                ctrlOperations.start(strInputFiles, cCodes);
            }
        }
    }
}
