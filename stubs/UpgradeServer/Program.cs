// Starts the stand-in upgrade service on 127.0.0.1 from the command line, for trying the program's
// Check for Updates by hand:
//   UpgradeServer.exe LATEST_VERSION [PORT]
// It prints the service's URL, which goes into the preferences' SoftwareUpdateService link.
using System;

namespace UpgradeServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            UpgradeServer server = new UpgradeServer(args.Length > 0 ? args[0] : "99.0", args.Length > 1 ? int.Parse(args[1]) : 0).Start();
            Console.WriteLine("Upgrade service " + server.Url);
            Console.WriteLine("Press Enter to stop.");
            if (Console.ReadLine() == null) // input at its end (a background job): runs until killed
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            server.Dispose();
            return 0;
        }
    }
}
