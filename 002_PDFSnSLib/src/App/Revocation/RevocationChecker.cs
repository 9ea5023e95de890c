/*
 * Asks a list of ARP servers, in order, for the revocation status of args.TargetCert and returns
 * the first answer as a RevocationDetail. Each server gets a new ARPClient built from its host,
 * port and SSL flag plus the shared timeout from args.ConnectionInfo. A socket or I/O failure is
 * logged and turned into an error detail by PdfHelpers.CreateRevocationDetail, and then the next
 * server is tried. When every server fails, the detail from the last failure is returned.
 */
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.X509;
using PDFSnSLib;
using PDFSnSLib.ARP;
using Licensing;

namespace App.Revocation
{
    internal sealed class RevocationChecker : IRevocationChecker
    {
		public RevocationDetail CheckRevocation(RevArgs args)
        {
            RevocationDetail retDetail = null;

            List<ARPServerInfo> listServers = args.ARPServerInfo;
            // A null list returns null, and so does an empty list, since the loop body never runs.
            if (listServers == null) return retDetail;


            foreach (ARPServerInfo info in listServers)
            {
                ARPClient ac = new ARPClient(info.HostName, info.Port, args.ConnectionInfo.Timeout, info.UseSSL);

                try
                {
                    retDetail = new RevocationDetail();
                    ARPRequest ar = new ArpCertificateRequestV2("NETWORK_KEY_PLACEHOLDER", args.TargetCert, args.IssuerCert);
                    args.Logger.Info("Sending ARP Request to: " + info.HostName + ":" + info.Port + " for: " + args.TargetCert.GetNameInfo(X509NameType.SimpleName, false));
                    ExtendedRevocationResponse resp = ac.SendRequest(ar) as ExtendedRevocationResponse;
                    // Any other response type is raised as an IOException, so the catch below
                    // records it and the loop moves on to the next server.
                    if (resp == null)
                        throw new IOException("Unexpected response type from ARP server.");
                    args.Logger.Info("ARP Response: ");
                    args.Logger.Info("Cert: " + args.TargetCert.GetNameInfo(X509NameType.SimpleName, false));
                    retDetail.RevStatus = resp.CertificateStatus;
                    retDetail.RevocationReason = resp.RevocationReason;
                    retDetail.ErrorMessage = resp.ErrorMessage;
                    retDetail.CertChainSummary = resp.CertChainSummary;
                    retDetail.RevocationSummary = resp.RevocationSummary;
                    // The first server that answers ends the search, and later servers in the list
                    // are not contacted.
                    return retDetail;
                }
                catch (SocketException se)
                {
                    args.Logger.ErrorException(string.Empty, se);
                    X509CertificateParser cParser = new X509CertificateParser();

                    // CreateRevocationDetail takes a BouncyCastle certificate, so the .NET
                    // certificate is re-parsed from its raw DER bytes.
                    Org.BouncyCastle.X509.X509Certificate clientCert = cParser.ReadCertificate(new MemoryStream(args.TargetCert.GetRawCertData()));

                    retDetail = PdfHelpers.CreateRevocationDetail("ARP connection issue, " + se.Message, clientCert);
                }
                catch (IOException ie)
                {
                    args.Logger.ErrorException(string.Empty, ie);
                    X509CertificateParser cParser = new X509CertificateParser();

                    Org.BouncyCastle.X509.X509Certificate clientCert = cParser.ReadCertificate(new MemoryStream(args.TargetCert.GetRawCertData()));

                    retDetail = PdfHelpers.CreateRevocationDetail("ARP request issue, " + ie.Message, clientCert);
                }

            }

            // This is reached only when every server threw a SocketException or IOException, and
            // it holds the error detail of the last server tried.
            return retDetail;
        }
    }
}
