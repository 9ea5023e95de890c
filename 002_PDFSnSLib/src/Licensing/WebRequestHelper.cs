/*
 * Fetches revocation and timestamp data over the network: CRLs by HTTP GET or an LDAP path, OCSP
 * responses by HTTP POST, and timestamp responses by HTTP POST, plus plain file and byte uploads
 * through WebClient. Each fetch first assigns the process-wide ServicePointManager certificate
 * callback and Expect100Continue, so these are shared global state that also governs every other
 * HTTPS request in the process. A non-null ConnectionInfo supplies a timeout in seconds and the
 * proxy choice. CreateProxy builds that proxy for the CRL, OCSP and upload paths, while
 * RequestTimestamp repeats the logic inline. GetCRL and SendOcspRequest wrap failures in their own
 * exception types, while RequestTimestamp lets exceptions pass through.
 */
using System;
using System.Net;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Security.Certificates;
using Org.BouncyCastle.Tsp;
using NLog;
using PDFSnSLib;

namespace Licensing {
    class WebRequestHelper
    {
        /// <summary>
        /// Every failure in either path, including an empty LDAP result, surfaces as a CrlException
        /// whose message starts with "Can't retrieve CRL." and whose inner exception is the cause.
        /// </summary>
        internal static X509Crl GetCRL(string crlUrl, ConnectionInfo connectionInfo, Logger logger)
        {
            try
            {
                // Replaces the process-wide callback, so any HTTPS request made afterwards accepts
                // a server certificate only when no SSL policy error is reported.
                ServicePointManager.ServerCertificateValidationCallback =
                    new RemoteCertificateValidationCallback(ValidateRemoteCertificate);

                // LDAP URLs never reach HttpWebRequest: the returned bytes are parsed in memory,
                // so connectionInfo's timeout and proxy are not applied to them.
                if (crlUrl.ToLower().Contains("ldap://"))
                {
                    crlUrl = crlUrl.Replace("ldap://", "dap://");

                    byte[] res = LdapCommunication.GetCRL(crlUrl);
                    // A null or zero-length result counts as failure; this throw is caught below
                    // and rewrapped with the standard message.
                    if (res == null || res.Length <= 0)
                        throw new CrlException("");
                    X509CrlParser crlParser = new X509CrlParser();
                    return crlParser.ReadCrl(res);
                }

                logger.Info("Create HttpWebRequest");
                HttpWebRequest wReq = (HttpWebRequest) HttpWebRequest.Create(crlUrl);

                wReq.Method = "GET";
                // Global setting; with it off, POST bodies are sent at once instead of waiting for
                // a 100 Continue reply.
                ServicePointManager.Expect100Continue = false;
                if(connectionInfo != null)
                {
                    // Timeout is given in seconds: 30 becomes 30000 ms, and 0 becomes -1, which
                    // HttpWebRequest treats as no limit. With connectionInfo null, the request
                    // keeps its own default timeout and proxy.
                    wReq.Timeout = connectionInfo.Timeout == 0 ? -1 : connectionInfo.Timeout * 1000;
                    logger.Info("Timeout: " + wReq.Timeout.ToString());
                    // A null from CreateProxy sets no proxy at all, so the request connects
                    // directly.
                    wReq.Proxy = CreateProxy(connectionInfo, logger);
                }

                logger.Debug("Load X509CRL");
                // GetResponse throws for an error status code; the parser reads the entire CRL
                // before the buffered stream is disposed.
                using(Stream stream = new BufferedStream(wReq.GetResponse().GetResponseStream()))
                {
                    X509CrlParser crlParser = new X509CrlParser();
                    return crlParser.ReadCrl(stream);
                }
            } catch ( Exception e)
            {
                throw new CrlException("Can't retrieve CRL. " + e.Message, e);
            }
        }

        /// <summary>
        /// Posts the encoded OCSP request bytes and parses the reply; every failure is rethrown as
        /// BouncyCastle's OcspException with the cause as its inner exception.
        /// </summary>
        internal static OcspResp SendOcspRequest(byte[] reqData, string url, ConnectionInfo connectionInfo, Logger logger)
        {
            try
            {
                // Same global callback rule as for CRLs, applied through
                // ValidateRemoteCertificateOCSP.
                ServicePointManager.ServerCertificateValidationCallback =
                    new RemoteCertificateValidationCallback(ValidateRemoteCertificateOCSP);
                logger.Info("URI is: " + url);
                HttpWebRequest con;
                try
                {
                    con = (HttpWebRequest) HttpWebRequest.Create(url);
                }
                catch (UriFormatException)
                {
                    // A URL that does not parse, such as a bare host name, is retried as an http
                    // URI with that text as its host.
                    UriBuilder builder = new UriBuilder(Uri.UriSchemeHttp, url);
                    con = (HttpWebRequest) HttpWebRequest.Create(builder.Uri);
                }

                con.Method = "POST";
                con.ContentType = "application/ocsp-request";
                con.Accept = "application/ocsp-response";
                // ContentLength must equal the number of bytes written below, or the write or the
                // send fails.
                con.ContentLength = reqData.Length;
                ServicePointManager.Expect100Continue = false;
                if (connectionInfo != null)
                {
                    con.Timeout = connectionInfo.Timeout == 0 ? -1 : connectionInfo.Timeout * 1000;
                    logger.Info("Timeout: " + con.Timeout.ToString());
                    con.Proxy = CreateProxy(connectionInfo, logger);
                }

                // The request stream is closed before GetResponse so the whole body is sent first.
                using (var str = con.GetRequestStream())
                {
                    str.Write(reqData, 0, reqData.Length);
                }

                HttpWebResponse respons = (HttpWebResponse) con.GetResponse();
                using(Stream stream = new BufferedStream(respons.GetResponseStream()))
                {
                    // The OCSP response status inside is not examined here; the parsed object is
                    // returned as is.
                    OcspResp resp = new OcspResp(stream);
                    return resp;
                }
            }
            catch (Exception e)
            {
                throw new Org.BouncyCastle.Ocsp.OcspException("Can't get OCSP response. " + e.Message, e);
            }
        }

        /// <summary>
        /// Unlike the CRL and OCSP fetches, nothing here is caught, and the address is not retried
        /// with an http scheme. A bad address, a WebException for an error status, or a parse
        /// failure reaches the caller unwrapped.
        /// </summary>
        internal static TimeStampResponse RequestTimestamp(TimestampingAuthorityInfo timestampingAuthority, 
            byte[] tsqData, ConnectionInfo connectionInfo)
        {
            ServicePointManager.ServerCertificateValidationCallback = ValidateRemoteCertificateTSA;

            HttpWebRequest con = (HttpWebRequest) HttpWebRequest.Create(timestampingAuthority.Address);

            con.Method = "POST";
            con.ContentType = "application/timestamp-query";
            con.ContentLength = tsqData.Length;
            ServicePointManager.Expect100Continue = false;
            if (connectionInfo != null)
            {
                con.Timeout = connectionInfo.Timeout == 0 ? -1 : connectionInfo.Timeout * 1000;
                // Same proxy choice as CreateProxy, written inline, with one difference: when
                // neither option applies, the request keeps its default proxy instead of having
                // none.
                if (connectionInfo.UseIEProxySettings)
                {
                    con.Proxy = WebRequest.DefaultWebProxy;
                }
                else
                {
                    if (connectionInfo.Proxy != null)
                    {
                        ProxyInfo proxyInfo = connectionInfo.Proxy;
                        WebProxy proxy = new WebProxy(proxyInfo.Address, (int)proxyInfo.Port);
                        proxy.BypassProxyOnLocal = proxyInfo.BypassForLocalAddresses;
                        if (proxyInfo.Authenticate)
                            proxy.Credentials = new NetworkCredential(proxyInfo.Username, proxyInfo.Password);
                        con.Proxy = proxy;
                    }
                }
            }

            // Basic credentials are bound to the exact TSA address in a CredentialCache and are
            // offered only when the server challenges.
            if (timestampingAuthority.HttpAuthenticationRequired)
            {
                CredentialCache cache = new CredentialCache();
                cache.Add(new Uri(timestampingAuthority.Address), "Basic", new NetworkCredential(timestampingAuthority.Username, timestampingAuthority.Password));
                con.Credentials = cache;
            }

            // With the flag set but no certificate, the request goes out without client
            // authentication.
            if (timestampingAuthority.SslAuthenticationRequired && timestampingAuthority.SslClientAuthCert != null)
                con.ClientCertificates.Add(timestampingAuthority.SslClientAuthCert);

            using (var str = con.GetRequestStream())
            {
                str.Write(tsqData, 0, tsqData.Length);
            }

            HttpWebResponse respons = (HttpWebResponse) con.GetResponse();
            using (Stream stream = new BufferedStream(respons.GetResponseStream()))
            {
                // The timestamp response status is not checked here.
                TimeStampResponse timeStampResponse = new TimeStampResponse(stream);
                return timeStampResponse;
            }
        }

        /// <summary>
        /// Returns the system default proxy, a WebProxy built from connectionInfo.Proxy, or null
        /// for a direct connection. connectionInfo is read without a null check, so it must not be
        /// null; UploadFile and UploadData pass theirs straight through.
        /// </summary>
        internal static IWebProxy CreateProxy(ConnectionInfo connectionInfo, Logger logger)
        {
            bool useIEProxySettings = connectionInfo.UseIEProxySettings;
            if (useIEProxySettings)
            {
                return WebRequest.DefaultWebProxy;
            }
            else
            {
                if (connectionInfo.Proxy != null)
                {
                    ProxyInfo proxyInfo = connectionInfo.Proxy;
                    WebProxy proxy = new WebProxy(proxyInfo.Address, (int)connectionInfo.Proxy.Port);
                    proxy.BypassProxyOnLocal = connectionInfo.Proxy.BypassForLocalAddresses;
                    // Credentials are attached only when Authenticate is set; otherwise the proxy
                    // is used without them.
                    if (proxyInfo.Authenticate)
                        proxy.Credentials = new NetworkCredential(proxyInfo.Username, connectionInfo.Proxy.Password);
                    return proxy;
                }
            }
            return null;
        }

        /// <summary>
        /// Uploads with WebClient's default POST. connectionInfo's timeout is not applied, no
        /// certificate callback is set here, so an earlier assignment stays in effect, and any
        /// error propagates.
        /// </summary>
        internal static void UploadFile(string sFilePath, string url, ConnectionInfo connectionInfo, Logger logger)
        {
            WebClient wClient = new WebClient();
            wClient.Proxy = CreateProxy(connectionInfo, logger);
            wClient.UploadFile(url, sFilePath);
        }

        /// <summary>
        /// Posts the bytes the same way and discards the server's reply.
        /// </summary>
        internal static void UploadData(byte[] data, string url, ConnectionInfo connectionInfo, Logger logger)
        {
            WebClient wClient = new WebClient();
            wClient.Proxy = CreateProxy(connectionInfo, logger);
            wClient.UploadData(url, data);
        }

        /// <summary>
        /// Accepts the server certificate only when SslPolicyErrors is None, so a name mismatch, a
        /// chain error or a missing certificate rejects the connection.
        /// </summary>
        private static bool ValidateRemoteCertificate(object sender,  System.Security.Cryptography.X509Certificates.X509Certificate certificate, 
            System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors policyErrors)
        {
            switch (policyErrors)
            {
                case SslPolicyErrors.None:
                    return true;

                default:
                    return false;
            } 
        }

        /// <summary>
        /// Same rule, installed for OCSP requests.
        /// </summary>
        private static bool ValidateRemoteCertificateOCSP(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors policyErrors)
        {
            switch (policyErrors)
            {
                case SslPolicyErrors.None:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Same rule, installed for timestamp requests.
        /// </summary>
        private static bool ValidateRemoteCertificateTSA(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors policyErrors)
        {
            switch (policyErrors)
            {
                case SslPolicyErrors.None:
                    return true;

                default:
                    return false;
            }
        } 


    }
}
