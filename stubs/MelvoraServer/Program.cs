// Starts the stand-in collaboration server on 127.0.0.1 from the command line, for trying the
// main program's Collaborate tab by hand (its preferences' BaseUrl set to the printed URL):
//   MelvoraServer.exe PORT "SIGNER SUBJECT" [file.pdf ...]
// The PDFs given go into alice's inbox (ids 1001, 1002, ...). Server signing and verifying go
// through PDFSnSLib, so outside the tests they meet its licence check and answer with its message.
using System;
using System.IO;

namespace MelvoraServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            MelvoraServer server = new MelvoraServer(args.Length > 1 ? args[1] : "PDFSnS Test Signer", args.Length > 0 ? int.Parse(args[0]) : 0);
            for (int i = 2; i < args.Length; i++)
                server.AddDocument((1001 + i - 2).ToString(), Path.GetFileName(args[i]), File.ReadAllBytes(args[i]));
            server.Start();
            Console.WriteLine("Collaboration server " + server.Url);
            Console.WriteLine("Press Enter to stop.");
            if (Console.ReadLine() == null) // input at its end (a background job): runs until killed
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            server.Dispose();
            return 0;
        }
    }
}
