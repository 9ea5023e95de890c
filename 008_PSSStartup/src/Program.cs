/*
 * Registers a handler for console control events that shows a message box naming the event,
 * through Kernel32 or, where that library is missing, through Console.CancelKeyPress. Run then
 * starts a worker thread that, while its running flag stays set, gets the language manager
 * instance, builds a ribbon control and waits five seconds per pass. The main thread waits at most
 * ten seconds for that worker, then clears the flag, so the worker ends only after its current
 * five-second wait.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime;
using DevComponents.DotNetBar;
using System.Windows.Forms;
using System.Threading;
using PDFSnS;

namespace PSSStartup
{
    class Program
    {
        [DllImport("Kernel32")]
        public static extern bool SetConsoleCtrlHandler(HandlerRoutine Handler, bool Add);

        /// <summary>
        /// Implicit values follow the listed ones: CTRL_BREAK_EVENT is 1, CTRL_CLOSE_EVENT is 2 and
        /// CTRL_SHUTDOWN_EVENT is 6.
        /// </summary>
        public enum CtrlTypes
        {
            CTRL_C_EVENT = 0,
            CTRL_BREAK_EVENT,
            CTRL_CLOSE_EVENT,
            CTRL_LOGOFF_EVENT = 5,
            CTRL_SHUTDOWN_EVENT
        }

        public delegate bool HandlerRoutine(CtrlTypes CtrlType);

        /// <summary>
        /// Kept in a static field so the delegate handed to native code stays referenced and is not
        /// collected while still registered.
        /// </summary>
        private static HandlerRoutine ctrlHandler = new HandlerRoutine(ConsoleCtrlCheck);


        static bool ConsoleCtrlCheck(CtrlTypes ctrlType)
        {
            Console.WriteLine("handler is being called.");
            switch (ctrlType)
            {
                case CtrlTypes.CTRL_BREAK_EVENT:
                    MessageBoxEx.Show("BREAK event called");
                    break;
                case CtrlTypes.CTRL_C_EVENT:
                    MessageBoxEx.Show("C event called");
                    break;
                case CtrlTypes.CTRL_CLOSE_EVENT:
                    MessageBoxEx.Show("CLOSE event called");
                    break;
                case CtrlTypes.CTRL_LOGOFF_EVENT:
                    MessageBoxEx.Show("LOGOFF event called");
                    break;
                case CtrlTypes.CTRL_SHUTDOWN_EVENT:
                    MessageBoxEx.Show("SHUTDOWN event called");
                    break;
                default:
                    MessageBoxEx.Show("UNKNOWN event called");
                    break;
            }
            // Returning true marks the event as handled; in the CancelKeyPress fallback it sets
            // e.Cancel, so Ctrl+C does not end the process.
            return true;
        }

        static void Main(string[] args)
        {
            new Program().Run();
        }

        public void Run()
        {
            Console.WriteLine("ive started");

            try
            {
                SetConsoleCtrlHandler(ctrlHandler, true);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // Without Kernel32 (Mono on Linux) the console reports Ctrl+C and Ctrl+Break itself.
                Console.CancelKeyPress += (sender, e) => e.Cancel = ConsoleCtrlCheck(
                    e.SpecialKey == ConsoleSpecialKey.ControlBreak ? CtrlTypes.CTRL_BREAK_EVENT : CtrlTypes.CTRL_C_EVENT);
            }

            Threaded threaded = new Threaded();
            
            threaded.Process = new Thread(threaded.Start);
            threaded.Process.Start();

            // Returns after ten seconds even if the worker is still looping, as it does unless the
            // flag is cleared.
            threaded.Process.Join(10000);

            threaded.Stop();
            Console.WriteLine("im closed.");

        }

        private class Threaded
        {
            private Thread process;
            public Thread Process
            {
                get { return process; }
                set { process = value; }
            }

            bool bRunning = true;

            public void Start()
            {
                int iCONST = 10;
                int iWatcher = iCONST;

                while (bRunning)
                {
                    Console.WriteLine("@@@@@@@@@@@@@@@@@ hi");
                    PSSLanguageManager objLanguageManager = PSSLanguageManager.Instance;
                    DevComponents.DotNetBar.RibbonControl ribbon = new DevComponents.DotNetBar.RibbonControl();
                    DateTime d = DateTime.Now;
                    // A thread joining itself cannot finish first, so this always waits the full
                    // five seconds.
                    Thread.CurrentThread.Join(5000);

                    GC.Collect();
                }

            }
            public void Stop()
            {
                bRunning = false;
            }


            public Threaded()
            {
            }

           
        }


       
    }
}
