// Starts the stand-in revocation servers (TSA, OCSP responder, CRL source, ARP server) on
// 127.0.0.1 from the command line, for trying the programs by hand:
//   RevocationServers.exe --ca ca.pfx --password PW [--revoked HEX,HEX] [--tsa PORT] [--ocsp PORT] [--crl PORT] [--arp PORT]
// The CA's certificate and key come from the PKCS#12 file; each server named is started on its port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;

namespace RevocationServers
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
                options[args[i].TrimStart('-')] = args[i + 1];
            if (!options.ContainsKey("ca"))
            {
                Console.Error.WriteLine("usage: RevocationServers --ca ca.pfx --password PW [--revoked HEX,HEX] [--tsa PORT] [--ocsp PORT] [--crl PORT] [--arp PORT]");
                return 2;
            }

            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            using (FileStream file = File.OpenRead(options["ca"]))
                store.Load(file, (options.ContainsKey("password") ? options["password"] : "").ToCharArray());
            string alias = store.Aliases.First(store.IsKeyEntry);
            string revoked;
            TestAuthority authority = new TestAuthority(store.GetCertificate(alias).Certificate, store.GetKey(alias).Key,
                options.TryGetValue("revoked", out revoked) ? revoked.Split(',').Select(serial => new BigInteger(serial, 16)) : null);

            List<IDisposable> servers = new List<IDisposable>();
            string port;
            if (options.TryGetValue("tsa", out port))
                servers.Add(Report("TSA", new TimestampServer(authority, int.Parse(port)).Start()));
            if (options.TryGetValue("ocsp", out port))
                servers.Add(Report("OCSP", new OcspResponder(authority, int.Parse(port)).Start()));
            if (options.TryGetValue("crl", out port))
                servers.Add(Report("CRL", new CrlServer(authority, int.Parse(port)).Start()));
            if (options.TryGetValue("arp", out port))
            {
                ArpServer arp = new ArpServer(authority, int.Parse(port)).Start();
                Console.WriteLine("ARP  127.0.0.1:" + arp.Port);
                servers.Add(arp);
            }

            Console.WriteLine("Press Enter to stop.");
            if (Console.ReadLine() == null) // input at its end (a background job): runs until killed
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            servers.ForEach(server => server.Dispose());
            return 0;
        }

        private static HttpStandIn Report(string name, HttpStandIn server)
        {
            Console.WriteLine(name.PadRight(5) + server.Url);
            return server;
        }
    }
}
