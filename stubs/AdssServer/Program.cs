// Starts the stand-in ADSS server on 127.0.0.1 from the command line, for trying the ADSS client by hand:
//   AdssServer.exe PORT
// It makes its own test CA and signing key at start and prints its URL.
using System;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using RevocationServers;

namespace AdssServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            AdssServer server = new AdssServer(NewAuthority(), args.Length > 0 ? int.Parse(args[0]) : 0);
            server.Start();
            Console.WriteLine("ADSS " + server.Url);
            Console.WriteLine("Press Enter to stop.");
            if (Console.ReadLine() == null) // input at its end (a background job): runs until killed
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            server.Dispose();
            return 0;
        }

        /// <summary>A fresh self-signed test CA.</summary>
        public static TestAuthority NewAuthority()
        {
            AsymmetricCipherKeyPair key = AdssServer.NewKey();
            X509Certificate ca = AdssServer.Issue("CN=ADSS Test CA", key.Public, new X509Name("CN=ADSS Test CA"), key.Private, true, 10);
            return new TestAuthority(ca, key.Private);
        }
    }
}
