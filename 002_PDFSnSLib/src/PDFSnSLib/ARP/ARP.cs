/*
 * Checks a certificate's revocation status by asking each configured ARP server in turn and
 * copying the first usable detailed response into a RevocationDetail. Servers are tried in list
 * order. A socket or IO failure on one server is logged and turned into an error detail, and the
 * loop moves on to the next server, while the first success stops the loop. The returned detail is
 * therefore either the first successful answer or the error from the last server that failed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PDFSnSLib.Utility;
using PDFSnSLib.StarterUI;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Org.BouncyCastle.X509;
using System.IO;


namespace PDFSnSLib.ARP
{
    internal sealed class ARP : IRevProvider
    {
        public RevocationDetail CheckRevocation(RevArgs RevArgs)
        {
            RevocationDetail RevDetail = null;

            List<ARPServerInfo> ARPServerInfo = RevArgs.ARPServerInfo;
            // A missing server list yields null rather than an error detail, and an empty list
            // also falls through the loop and returns null.
            if (ARPServerInfo == null)
            { 
                return RevDetail;
            }

            foreach (ARPServerInfo ARPServerInfoItem in ARPServerInfo)
            {
                // Each server gets its own client built from its host, port and SSL flag, while
                // all servers share the one timeout from the connection info.
                ARPClient ARPClient = new ARPClient(ARPServerInfoItem.HostName, ARPServerInfoItem.Port, RevArgs.ConnectionInfo.Timeout, ARPServerInfoItem.UseSSL);
                try
                {
                    // A fresh detail replaces any error detail left by an earlier failed server,
                    // so an old error is never mixed into a later success.
                    RevDetail = new RevocationDetail();
                    ARPRequest AVPRequest = new DetailedRevocationRequest("PDF Sign&Seal", RevArgs.TargetCert, RevArgs.IssuerCert);
                    RevArgs.Logger.Info("Connecting to ARP server: " + ARPServerInfoItem.HostName + ":" + ARPServerInfoItem.Port + "for " + RevArgs.TargetCert.GetNameInfo(X509NameType.SimpleName, false));

                    // The as-cast gives null if the server returns another response type, which is
                    // then handled as an IO failure so the next server is tried.
                    DetailedRevocationResponse DetailedRevocationResponse = ARPClient.SendRequest(AVPRequest) as DetailedRevocationResponse;
                    if (DetailedRevocationResponse == null)
                        throw new IOException("Unexpected response type from ARP server.");
                    RevArgs.Logger.Info("Successfully received revocation details from ARP server.");
                    RevArgs.Logger.Info("Populating revocation details of " + RevArgs.TargetCert.GetNameInfo(X509NameType.SimpleName, false));
                    RevDetail.RevStatus = DetailedRevocationResponse.CertificateStatus;
                    RevDetail.RevocationReason = DetailedRevocationResponse.RevocationReason;
                    RevDetail.ErrorMessage = DetailedRevocationResponse.ErrorMessage;
                    RevDetail.CertChainSummary = DetailedRevocationResponse.CertChainSummary;
                    RevDetail.RevocationSummary = DetailedRevocationResponse.RevocationSummary;
                    break; //stop checking with av again...already have the results.
                }
                catch (SocketException ex)
                {
                    RevArgs.Logger.ErrorException(string.Empty, ex);
                    // The target certificate is parsed again into a BouncyCastle certificate
                    // because the error-detail helper takes that type; exception types other than
                    // these two are not caught here and leave the method.
                    var TargetBouncyCert = new X509CertificateParser().ReadCertificate(RevArgs.TargetCert.GetRawCertData());
                    RevDetail = Utils.GetErrorRevDetail("Failed to communicate withe ARP. Reason: " + ex.Message, TargetBouncyCert);
                }
                catch (IOException ex)
                {
                    RevArgs.Logger.ErrorException(string.Empty, ex);
                    var TargetBouncyCert = new X509CertificateParser().ReadCertificate(RevArgs.TargetCert.GetRawCertData());
                    RevDetail = Utils.GetErrorRevDetail("Failed to communicate withe ARP. Reason: " + ex.Message, TargetBouncyCert);
                }
            }
            return RevDetail;
        }

    }
}
