/*
 * Fetches revocation and timestamp data over the network: CRLs by LDAP or HTTP GET, OCSP responses
 * and timestamp responses by HTTP POST. It also uploads a file or a byte array with WebClient.
 * Each fetch first replaces the process-wide ServicePointManager certificate callback and turns
 * off Expect100Continue, then applies timeout and proxy settings from ConnectionInfo and parses
 * the response stream with BouncyCastle. ToProxySettings holds the proxy rule used by GetCRL,
 * GetOCSPResponse and the uploads, while GetTimeStampResponse repeats that rule inline. CRL and
 * OCSP failures are rewrapped as CrlException or OcspException; timestamp and upload errors
 * propagate unchanged.
 */
using System;
using System.IO;
using System.Net;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Security.Certificates;
using NLog;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Encoders;

namespace PDFSnSLib
{
    class CommunicationManager
    {
        internal static X509Crl GetCRL(string CRLAddress, ConnectionInfo connectionInfo, Logger logger)
        {
            // Every failure in either branch lands in the catch below, including the CrlException
            // thrown for an empty LDAP result, and comes back as a CrlException whose message
            // carries the inner message.
            try
            {
                // Handling SSL Issues
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(
                    delegate(
                    object sender,
                    System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                    System.Security.Cryptography.X509Certificates.X509Chain chain,
                    System.Net.Security.SslPolicyErrors errors)
                    {
                        // This callback is static and process-wide, so it applies to every later
                        // HTTPS request in the application domain, not just this one. A server
                        // certificate is accepted only when the platform reports no policy errors.
                        if (errors == System.Net.Security.SslPolicyErrors.None)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    });

                // The match is case-insensitive and looks anywhere in the address, so any address
                // containing "ldap" takes this branch, whatever its scheme.
                if (CRLAddress.ToLower().Contains("ldap"))
                {
                    // Percent-encoded spaces are turned back into real spaces before the address
                    // goes to LdapCommunication.
                    CRLAddress = CRLAddress.Replace("%20", " ");
                    byte[] crlBytes = LdapCommunication.GetCRL(CRLAddress);

                    if (crlBytes == null || crlBytes.Length <= 0)
                        throw new CrlException("Failed to download CRL.");

                    X509CrlParser parser = new X509CrlParser();
                    return parser.ReadCrl(crlBytes);
                }
                else
                {
                    logger.Info("Creating HTTP request");
                    System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(CRLAddress);
                    request.Method = "GET";
                    // This is also a global ServicePointManager setting. It stops the request from
                    // waiting for a 100-Continue reply from the server.
                    System.Net.ServicePointManager.Expect100Continue = false;

                    // With no ConnectionInfo, the request keeps the framework's default timeout
                    // and default proxy.
                    if (connectionInfo != null)
                    {
                        // timeout = 0 (no timeout) hence -1 is actually no timeout
                        request.Timeout = (connectionInfo.Timeout == 0) ? -1 : connectionInfo.Timeout * 1000;//seconds
                        // Timeout is given in seconds: 30 becomes 30000 ms, while 0 maps to -1,
                        // which HttpWebRequest treats as no timeout.
                        logger.Info("Timeout for HTTP request is : " + request.Timeout.ToString());
                        // A null result from ToProxySettings sets no proxy, so the request
                        // connects directly instead of using the system default.
                        request.Proxy = ToProxySettings(connectionInfo, logger);
                    }

                    logger.Debug("Creating CRL from the response stream");
                    System.IO.Stream responseStream = new BufferedStream(request.GetResponse().GetResponseStream());
                    // The parser must read the whole CRL before the return completes, because the
                    // using block disposes the buffered stream afterwards.
                    using (responseStream)
                    {
                        X509CrlParser parser = new X509CrlParser();
                        return parser.ReadCrl(responseStream);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new CrlException("Failed to download CRL. Reason: " + ex.Message, ex);
            }
        }

        internal static OcspResp GetOCSPResponse(byte[] ocspReq, string responderAddress, ConnectionInfo connectionInfo, Logger logger)
        {
            try 
            {
                // Handling SSL Issues
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(
                    delegate(
                    object sender,
                    System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                    System.Security.Cryptography.X509Certificates.X509Chain chain,
                    System.Net.Security.SslPolicyErrors errors)
                    {
                        if (errors == System.Net.Security.SslPolicyErrors.None)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    });

                logger.Info("Sending OCSP request to :" + responderAddress);

                HttpWebRequest request;
                try
                {
                    request = (HttpWebRequest)WebRequest.Create(responderAddress);
                }
                catch (UriFormatException)
                {
                    UriBuilder uri = new UriBuilder(Uri.UriSchemeHttp, responderAddress);            
                    // A non-HTTP scheme makes the cast throw InvalidCastException; the outer catch
                    // reports it as an OcspException.
                    request = (HttpWebRequest)HttpWebRequest.Create(uri.Uri); 
                }

                request.Method = "POST";
                request.ContentType = "application/ocsp-request";
                request.Accept = "application/ocsp-response";
                // ContentLength must equal the exact number of bytes written to the request stream
                // below, so it is taken from the same array.
                request.ContentLength = ocspReq.Length;
                System.Net.ServicePointManager.Expect100Continue = false;

                if (connectionInfo != null)
                {
                    // timeout = 0 (no timeout) hence -1 is actually no timeout
                    request.Timeout = (connectionInfo.Timeout == 0) ? -1 : connectionInfo.Timeout * 1000;//seconds
                    logger.Info("Timeout for HTTP request is : " + request.Timeout.ToString());
                    request.Proxy = ToProxySettings(connectionInfo, logger);
                }

                // The request stream is opened only after every header, the timeout and the proxy
                // are set. HttpWebRequest rejects header changes once writing starts.
                using (Stream str = request.GetRequestStream())
                {
                    str.Write(ocspReq, 0, ocspReq.Length);
                }

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                using (System.IO.Stream respStream = new BufferedStream(response.GetResponseStream()))
                {
                    OcspResp ocspResponse = new OcspResp(respStream);
                    return ocspResponse;
                }
            }
            catch (Exception ex)
            {
                throw new OcspException("Unable to get OCSP response. Reason: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Unlike the CRL and OCSP methods, this has no catch block. Web, URI and parse errors
        /// reach the caller as they are, and a null tsa or request array throws before any network
        /// use.
        /// </summary>
        internal static TimeStampResponse GetTimeStampResponse(TimestampingAuthorityInfo tsa, byte[] derTimeStampReq, ConnectionInfo connectionInfo)
        {
            // Handling SSL Issues
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(
                delegate(
                object sender,
                System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain,
                System.Net.Security.SslPolicyErrors errors)
                {
                    if (errors == System.Net.Security.SslPolicyErrors.None)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                });

            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(tsa.Address);
            req.Method = "POST";
            req.ContentType = "application/timestamp-query";
            req.ContentLength = derTimeStampReq.Length;
            System.Net.ServicePointManager.Expect100Continue = false;

            if (connectionInfo != null)
            {
                // timeout = 0 (no timeout) hence -1 is actually no timeout
                req.Timeout = (connectionInfo.Timeout == 0) ? -1 : connectionInfo.Timeout * 1000;//seconds
                // Same precedence as ToProxySettings: the system default proxy wins over an
                // explicit ProxyInfo. Here, though, nothing is logged, and the request keeps its
                // default proxy when neither is set.
                if (connectionInfo.UseIEProxySettings)
                {
                    req.Proxy = WebRequest.DefaultWebProxy;
                }
                else if(connectionInfo.Proxy != null)
                {
                    ProxyInfo proxyInfo = connectionInfo.Proxy;
                    WebProxy proxy = new WebProxy(proxyInfo.Address, (int)proxyInfo.Port);
                    proxy.BypassProxyOnLocal = proxyInfo.BypassForLocalAddresses;
                    if (proxyInfo.Authenticate)
                    {
                        proxy.Credentials = new NetworkCredential(proxyInfo.Username, proxyInfo.Password);
                    }
                    req.Proxy = proxy;
                }
            }

            if (tsa.HttpAuthenticationRequired)
            {
                CredentialCache cache = new CredentialCache();
                // Registers Basic credentials for exactly the TSA address, so they are sent only
                // to that URI prefix.
                cache.Add(new Uri(tsa.Address),   // request url 
                 "Basic" // authentication type 
                 , new NetworkCredential(tsa.Username, tsa.Password));
                req.Credentials = cache;
            }

            // A client certificate is attached only when the flag is set and a certificate is
            // present; the flag alone adds nothing.
            if (tsa.SslAuthenticationRequired && tsa.SslClientAuthCert != null)
            {
                req.ClientCertificates.Add(tsa.SslClientAuthCert);
            }


            System.IO.Stream outputStream = req.GetRequestStream();
            using (outputStream)
            {
                outputStream.Write(derTimeStampReq, 0, derTimeStampReq.Length);
            }

            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();

            // TimeStampResponse parses the stream before the using block disposes it. The
            // HttpWebResponse is not itself placed in a using block.
            using (System.IO.Stream respStream = new BufferedStream(resp.GetResponseStream()))
            {
                TimeStampResponse timeStampResponse = new TimeStampResponse(respStream);
                return timeStampResponse;
            }
        }


        /// <summary>
        /// Checks in order: the system default proxy if UseIEProxySettings is set, otherwise an
        /// explicit WebProxy built from ConnectionInfo.Proxy, otherwise null. connectionInfo must
        /// not be null, since it is dereferenced without a check.
        /// </summary>
        internal static IWebProxy ToProxySettings(ConnectionInfo connectionInfo, Logger logger)
        {
            if (connectionInfo.UseIEProxySettings)
            {
                return WebRequest.DefaultWebProxy;
            }
            else if (connectionInfo.Proxy != null)
            {
                WebProxy proxy = new WebProxy(connectionInfo.Proxy.Address, (int)connectionInfo.Proxy.Port);
                // BypassProxyOnLocal sends local addresses directly instead of through the proxy.
                // Credentials are attached only when Authenticate is set.
                proxy.BypassProxyOnLocal = connectionInfo.Proxy.BypassForLocalAddresses;
                if (connectionInfo.Proxy.Authenticate)
                {
                    proxy.Credentials = new NetworkCredential(connectionInfo.Proxy.Username, connectionInfo.Proxy.Password);
                }
                return proxy;
            }

            return null;
        }
        
        /// <summary>
        /// WebClient.UploadFile sends the file with POST by default, and any server response is
        /// discarded. The null-proxy rule of ToProxySettings applies here too.
        /// </summary>
        internal static void SumbitFile(string fileName, string URI, ConnectionInfo connectionInfo, Logger logger)
        {
            WebClient myWebClient = new WebClient();
            myWebClient.Proxy = ToProxySettings(connectionInfo, logger);
            myWebClient.UploadFile(URI, fileName);
        }

        /// <summary>
        /// UploadData posts the raw bytes as the request body. The server's reply bytes are
        /// returned by WebClient but ignored here.
        /// </summary>
        internal static void SumbitFile(byte[] byteData, string URI, ConnectionInfo connectionInfo, Logger logger)
        {
            WebClient myWebClient = new WebClient();
            myWebClient.Proxy = ToProxySettings(connectionInfo, logger);
            myWebClient.UploadData(URI, byteData);
        }

        private static void UploadProgressChanged(object sender, UploadProgressChangedEventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        private static void UploadDataCompleted(object sender, UploadDataCompletedEventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

    }
}
