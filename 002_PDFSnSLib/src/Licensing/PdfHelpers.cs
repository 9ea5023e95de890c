/*
 * Static helpers for a PDF signing and encryption library. They read streams into byte arrays,
 * find certificates in the current user's Windows stores, build OCSP requests with an optional
 * nonce and an optional RSA signature, and inspect certificates for issuer, CA status and embedded
 * URIs. They also validate strings with regular expressions, choose fonts that can reuse fonts
 * already embedded in a PDF, convert screen rectangles to PDF coordinates, hash data by algorithm
 * OID and collect the bytes a signature covers. The class holds no state, so methods can be called
 * in any order. A few call each other: CreateOcspRequest uses FindCertificateByThumbprint,
 * GetBaseFont uses IsFontAlreadyEmbedded and FontHasAllChars, and IsCertificateAuthority uses
 * IsSelfIssued.
 */
using System;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using System.Collections;
using iTextSharp.text;
using System.Drawing;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Security.Cryptography.Pkcs;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;
using PDFSnSLib;
using PDFSnSLib.Policy;
using NLog;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Esf;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Parameters;
using System.Collections.Generic;
namespace Licensing
{
    /// <summary>
    /// Has only static members and no fields, so no call depends on an earlier one.
    /// </summary>
    internal sealed class PdfHelpers
    {
        /// <summary>
        /// Internal method to read a stream
        /// </summary>
        /// <param name="memoryStream">Stream to be read</param>
        /// <returns>byte[] containing stream bytes</returns>
        internal static byte[] ReadAllBytes(System.IO.Stream memoryStream)
        {
            // Copies in 32 KB chunks, starting at the stream's current position; the stream is not
            // rewound first.
            byte[] buffer = new byte[32768];

            using (MemoryStream ms = new MemoryStream())
            {
                while (true)
                {
                    // Read can return fewer bytes than asked for, so the loop runs until it
                    // returns zero. For example, a 70,000-byte stream is read as 32768, 32768 and
                    // 4464 bytes, then 0.
                    int read = memoryStream.Read(buffer, 0, buffer.Length);
                    // ToArray returns a copy of the bytes gathered so far, so the result stays
                    // valid after the MemoryStream is disposed.
                    if (read <= 0)
                        return ms.ToArray();

                    ms.Write(buffer, 0, read);
                }
            }
        }
        /// <summary>
        /// Creates a revocation detail with an unknown status for a given certificate
        /// </summary>
        /// <param name="errorMessage">Error message</param>
        /// <param name="cert">The certificate</param>
        /// <returns>RevocationDetail</returns>
        internal static RevocationDetail CreateRevocationDetail(string errorMessage, Org.BouncyCastle.X509.X509Certificate cert)
        {
            // The overall status stays NotSet, while the single per-certificate entry below is
            // marked Unknown.
            RevocationDetail revDet = new RevocationDetail();
            revDet.ErrorMessage = errorMessage;
            revDet.RevStatus = RevocationStatus.NotSet;

            RevocationInfo info = new RevocationInfo();
            info.RevStatus = RevocationStatus.Unknown;

            // The BouncyCastle subject name is re-encoded to DER and wrapped as a .NET
            // distinguished name, so the summary is keyed by the certificate's subject.
            revDet.RevocationSummary.Add(new X500DN(
                new System.Security.Cryptography.X509Certificates.X500DistinguishedName(cert.SubjectDN.GetDerEncoded())), info);

            return revDet;
        }

        /// <summary>
        /// Finds and returns collection of certificates that match a given distinguished name in the current user's CA or Root store
        /// </summary>
        /// <param name="subjectDistinguishedName">certificate subject distinguished name</param>
        /// <returns>X509Certificate2Collection</returns>
        internal static X509Certificate2Collection FindCertificatesBySubject(X500DistinguishedName subjectDistinguishedName)
        {
            // Searches the current user's intermediate CA store first.
            X509Store store = new X509Store(StoreName.CertificateAuthority, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);


            // validOnly is false, so expired or untrusted certificates with a matching subject
            // name string are also returned.
            X509Certificate2Collection coll = store.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, subjectDistinguishedName.Name, false);
            int count = coll.Count;

            // The Root store is searched only when the CA store has no match, so the result always
            // comes from a single store; it is empty when neither store matches.
            if (count == 0)
            {
                store.Close();
                store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);
                coll = store.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, subjectDistinguishedName.Name, false);

            }

            store.Close();
            return coll;
        }
        /// <summary>
        /// Finds and returns the certificate from OCSP packet that verifies the response signature
        /// </summary>
        /// <param name="basicResp">OCSP packet</param>
        /// <returns>certificate if found</returns>
        internal static Org.BouncyCastle.X509.X509Certificate FindOcspSignerCertificate(BasicOcspResp basicResp)
        {
            // Only the certificates carried inside the OCSP response are tried; no local store is
            // consulted.
            Org.BouncyCastle.X509.X509Certificate[] certs = basicResp.GetCerts();

            // A missing or empty certificate list raises the same exception as finding no
            // verifying certificate.
            if (certs == null || certs.Length <= 0)
                throw new OCSPValidationException(LocalizationHandler.GetString("CouldNotFindOCSPSigningCert", LocalizationHandler.CultureInfo));

            foreach (Org.BouncyCastle.X509.X509Certificate c in certs)
            {
                // Returns the first certificate whose public key verifies the response signature,
                // so when several would verify, the order of GetCerts decides.
                if (basicResp.Verify(c.GetPublicKey()))
                {
                    return c;
                }
            }

            throw new OCSPValidationException(LocalizationHandler.GetString("CouldNotFindOCSPSigningCert", LocalizationHandler.CultureInfo));
        }
        /// <summary>
        /// Determines whether a given X509Certificate is self issued or not.
        /// </summary>
        /// <param name="cert">certificate to inspect</param>
        /// <returns>true if OK and false if not</returns>
        internal static bool IsSelfIssued(Org.BouncyCastle.X509.X509Certificate cert)
        {
            try
            {
                // Compares subject and issuer by value; any exception during the comparison is
                // treated as not self-issued.
                return cert.SubjectDN.Equivalent(cert.IssuerDN);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether a given X509Certificate is a Certificate Authority Cert or not
        /// </summary>
        /// <param name="cert">certificate to inspect</param>
        /// <returns>true if OK and false if not</returns>
        internal static bool IsCertificateAuthority(Org.BouncyCastle.X509.X509Certificate cert)
        {
            // Version 1 certificates have no extensions, so the CA test falls back to whether the
            // certificate issued itself.
            if (cert.Version == 1)
                return IsSelfIssued(cert);

            try
            {
                // Without a basic constraints extension the method returns false; parse errors are
                // swallowed and also give false.
                Asn1OctetString asn1Octet = cert.GetExtensionValue(new DerObjectIdentifier(MyOID.X509V3Extensions_BasicConstraints));
                if (asn1Octet != null)
                {
                    BasicConstraints bs = BasicConstraints.GetInstance(Org.BouncyCastle.X509.Extension.X509ExtensionUtilities.FromExtensionValue(asn1Octet));
                    return bs.IsCA();
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Gets the URI held by a general name (an OCSP responder or CRL distribution point address)
        /// </summary>
        /// <param name="name">General name</param>
        /// <returns>the URI, or null when the name is not a URI</returns>
        internal static string GetGeneralName(GeneralName name)
        {
            // Returns null for a null name and for every other kind of general name, such as a DNS
            // or directory name.
            if (name == null || name.TagNo != GeneralName.UniformResourceIdentifier)
                return null;

            // A URI general name is stored as an IA5String, which is unwrapped here to a .NET
            // string.
            return DerIA5String.GetInstance(name.Name).GetString();
        }

        /// <summary>
        /// Gets BouncyCastle SignerInformation from a given SignedCms object
        /// </summary>
        /// <param name="cmsSignedData">SignedCms object</param>
        /// <returns>SignerInformation</returns>
        internal static SignerInformation GetFirstSigner(CmsSignedData cmsSignedData)
        {
            System.Collections.Generic.ICollection<SignerInformation> c = cmsSignedData.GetSignerInfos().GetSigners();

            if (c.Count > 0)
            {
                // Returns the first signer the collection enumerates; the method returns null when
                // the signed data has no signers.
                foreach (SignerInformation item in c)
                {
                    return item;
                }
            }

            return null;
        }
        /// <summary>
        /// Extracts X509 certificates from a given timed stamp
        /// </summary>
        /// <param name="token">Time stamp token</param>
        /// <returns>Collection of certificates</returns>
        internal static Org.BouncyCastle.X509.X509Certificate[] GetTimeStampCertificates(TimeStampToken token)
        {
            // Passing null to EnumerateMatches selects every certificate in the token's store.
            Org.BouncyCastle.Utilities.Collections.IStore<Org.BouncyCastle.X509.X509Certificate> tSACertificates = token.GetCertificates();
            System.Collections.Generic.ICollection<Org.BouncyCastle.X509.X509Certificate> certificates = new List<Org.BouncyCastle.X509.X509Certificate>(tSACertificates.EnumerateMatches(null));
            // Returns null rather than an empty array when the token carries no certificates, so
            // callers must check for null.
            if (certificates.Count > 0)
            {
                Org.BouncyCastle.X509.X509Certificate[] certs = new Org.BouncyCastle.X509.X509Certificate[certificates.Count];

                int i = 0;
                foreach (Org.BouncyCastle.X509.X509Certificate item in certificates)
                {
                    certs[i++] = item;
                }

                return certs;
            }

            return null;
        }
        /// <summary>
        /// Finds and returns an X509Certificate2 object given a thumbprint in My windows certificate store
        /// </summary>
        /// <param name="thumprint">certificate thumprint to find</param>
        /// <returns>the X509 certificate</returns>
        internal static X509Certificate2 FindCertificateByThumbprint(string thumprint)
        {
            // Only the current user's personal store is searched.
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);

            store.Open(OpenFlags.ReadOnly);

            X509Certificate2Collection certCol = store.Certificates;

            foreach (X509Certificate2 cert in certCol)
            {
                // string.Equals is an ordinal, case-sensitive comparison, so the given thumbprint
                // must match the store's hex string exactly, with no spaces and in the same letter
                // case.
                if (string.Equals(cert.Thumbprint, thumprint))
                {
                    // The store is closed before the match is returned.
                    store.Close();
                    return cert;
                }
            }

            store.Close();
            // No match raises a general Exception; inside CreateOcspRequest it becomes the inner
            // exception of an OcspException.
            throw new Exception(LocalizationHandler.GetString("UnableToFindCert", LocalizationHandler.CultureInfo));
        }

        /// <summary>
        /// Generates an OCSP request for a given certificate
        /// </summary>
        /// <param name="cert">certificate for which OCSP request will be created</param>
        /// <param name="issuerCert">issuer certificate</param>
        /// <param name="signerInfo">OCSP signer</param>
        /// <param name="useNonce">Add a nonce to the request</param>
        /// <param name="logger">Logger</param>
        /// <returns>An OCSP request packet</returns>
        internal static OcspReq CreateOcspRequest(Org.BouncyCastle.X509.X509Certificate cert, Org.BouncyCastle.X509.X509Certificate issuerCert, OCSPSignerInfo signerInfo, bool useNonce, NLog.Logger logger)
        {
            try
            {
                // Generate the id for the certificate we are looking for
                OcspReqGenerator gen = new OcspReqGenerator();

                // The certificate ID is built from SHA-1 hashes of the issuer's name and key plus
                // the serial number, so issuerCert must really be the certificate's issuer or the
                // responder cannot match the request.
                CertificateID id = new CertificateID(CertificateID.HashSha1, issuerCert, cert.SerialNumber);

                // When the certificate has an Authority Information Access extension, its content
                // is wrapped in a service locator together with the certificate's issuer name.
                Asn1OctetString ocspUrlOctet = cert.GetExtensionValue(X509Extensions.AuthorityInfoAccess);
                if (ocspUrlOctet != null)
                {
                    logger.Info(LocalizationHandler.GetString("AddingServiceLocator", LocalizationHandler.CultureInfo));

                    List<DerObjectIdentifier> oids = new List<DerObjectIdentifier>();
                    List<Org.BouncyCastle.Asn1.X509.X509Extension> values = new List<Org.BouncyCastle.Asn1.X509.X509Extension>();

                    oids.Add(OcspObjectIdentifiers.PkixOcspServiceLocator);

                    Asn1Object obj = Org.BouncyCastle.X509.Extension.X509ExtensionUtilities.FromExtensionValue(ocspUrlOctet);

                    ServiceLocator sl = new ServiceLocator(cert.IssuerDN, obj);

                    // The service locator extension is marked non-critical.
                    values.Add(new Org.BouncyCastle.Asn1.X509.X509Extension(false, new DerOctetString(sl.ToAsn1Object())));

                    X509Extensions slext = new X509Extensions(oids, values);
                    // The locator goes on this single request entry, not on the request as a
                    // whole.
                    gen.AddRequest(id, slext);
                }
                else
                {
                    gen.AddRequest(id);
                }

                // The nonce is a request-level extension, separate from the per-entry service
                // locator above.
                if (useNonce)
                {
                    logger.Debug(LocalizationHandler.GetString("AddingNonce", LocalizationHandler.CultureInfo));

                    List<DerObjectIdentifier> oids = new List<DerObjectIdentifier>();
                    List<Org.BouncyCastle.Asn1.X509.X509Extension> values = new List<Org.BouncyCastle.Asn1.X509.X509Extension>();

                    oids.Add(OcspObjectIdentifiers.PkixOcspNonce);

                    // Four random bytes from the system RNG make up the nonce value.
                    byte[] nonceBytes = new byte[4];
                    using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
                        rng.GetBytes(nonceBytes);

                    // The mask clears the sign bit, so the value is between 0 and int.MaxValue,
                    // and BigInteger.ToByteArray gives its shortest big-endian form of 1 to 4
                    // bytes. For example, bytes 01 00 00 80 read little-endian give 0x80000001;
                    // the mask leaves 1, which encodes as the single byte 01.
                    values.Add(new Org.BouncyCastle.Asn1.X509.X509Extension(false, new DerOctetString(
                        Org.BouncyCastle.Math.BigInteger.ValueOf(BitConverter.ToInt32(nonceBytes, 0) & int.MaxValue).ToByteArray()
                        )));

                    X509Extensions exts = new X509Extensions(oids, values);
                    gen.SetRequestExtensions(exts);
                }

                // The unsigned request is built first because its TBS encoding is the data that
                // gets signed.
                OcspReq req;
                // First we generate an internal (Non Signed) OCSP request
                req = gen.Generate();

                // Create signed OCSP request

                if (signerInfo.SignRequest)
                {
                    logger.Debug(LocalizationHandler.GetString("GeneratingOCSPSignedRequest", LocalizationHandler.CultureInfo));

                    //OCSP request data to be signed by certificate
                    byte[] tbsRequest = req.GetTbsRequest();

                    // The signing certificate must be in the current user's personal store with a
                    // private key.
                    X509Certificate2 signingCert = FindCertificateByThumbprint(signerInfo.SignerThumbprint);

                    AsymmetricAlgorithm aa = signingCert.PrivateKey;

                    // The cast requires an RSA key from a CryptoServiceProvider; any other key
                    // type throws here and is wrapped in an OcspException by the catch below.
                    RSACryptoServiceProvider privKey = (RSACryptoServiceProvider)aa;
                    logger.Info(LocalizationHandler.GetString("SigningThumbprint", LocalizationHandler.CultureInfo) + signingCert.FriendlyName);

                    // The hash is SHA-1 with RSA, which matches the algorithm identifier written
                    // into the Signature below.
                    byte[] binarySignature = privKey.SignData(tbsRequest, new SHA1CryptoServiceProvider());

                    X509CertificateParser x509Parser = new X509CertificateParser();
                    Org.BouncyCastle.X509.X509Certificate x509SignerCert = x509Parser.ReadCertificate((signingCert.RawData));
                    // Only the signer's own certificate is placed in the signature's certificate
                    // sequence; no chain is added.
                    Asn1Sequence certificateChain = Asn1Sequence.GetInstance(Asn1Object.FromByteArray(x509SignerCert.GetEncoded()));

                    Signature signature = new Signature(
                                  new Org.BouncyCastle.Asn1.X509.AlgorithmIdentifier(Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.Sha1WithRsaEncryption),
                                  new DerBitString(binarySignature),
                                      new DerSequence((Asn1Encodable)certificateChain));

                    // Add signature to the OCSP request and encode the request
                    TbsRequest tbs = TbsRequest.GetInstance(Asn1Object.FromByteArray(tbsRequest));
                    // The request is rebuilt from the same TBS bytes plus the signature, so the
                    // signed data and the encoded request stay identical.
                    OcspRequest ocspReq = new OcspRequest(tbs, signature);
                    req = new OcspReq(ocspReq);
                }

                return req;
            }
            catch (Exception e)
            {
                // Every failure, including a missing certificate or a wrong key type, is rethrown
                // as an OcspException that keeps the original as its inner exception.
                throw new Org.BouncyCastle.Ocsp.OcspException(LocalizationHandler.GetString("ErrorWhenCreatingOCSPRequest", LocalizationHandler.CultureInfo), e);
            }
        }
        #region Validation
        public static bool IsInteger(string s)
        {
            Regex r = new Regex(@"^-[0-9]+$");
            Regex r2 = new Regex(@"^[0-9]+$");
            Regex r3 = new Regex(@"^[1-9]+[0-9]*$");
            String sPointFlotant = @"^-[0-9]+\.[0-9]+$";
            String sVirguleFlotant = @"^[0-9]+\.[0-9]+$";
            Regex r4 = new Regex(@"^-[0-9]+" + sPointFlotant + @"$|^[0-9]+" + sVirguleFlotant + "$");

            if ((r.IsMatch(s)) || (r2.IsMatch(s)) || (r3.IsMatch(s)))
                return false;

            return r4.IsMatch(s);

        }

        /// <summary>
        /// The first digit must be 1 to 9, so "10" matches while "0", "007", "-5", "+5" and "" do
        /// not.
        /// </summary>
        public static bool IsWholeNumber(string s)
        {
            Regex r = new Regex(@"^[1-9]+[0-9]*$");
            return r.IsMatch(s);
        }

        public static bool IsDateTime(string s)
        {
            Regex r = new Regex(@"^((((((0[13578])|(1[02]))[\/]?(([0-2][0-9])|(3[01])))|(((0[469])|(11))[\/]?(([0-2][0-9])|(30)))|(02[\/]?[0-2][0-9]))[\/]?\d{2}|(02[\/]?29)[\/]?(([02468][048])|([13579][26])))|((902[\/]?29)[\/]?(([02468][048])|([13579][26]))))$");
            return r.IsMatch(s);
        }

        public static bool IsTime(string s)
        {
            Regex r = new Regex(@"^((0?[13578]|10|12)(-|\/)(([1-9])|(0[1-9])|([12])([0-9]?)|(3[01]?))(-|\/)((19)([2-9])(\d{1})|(20)([01])(\d{1})|([8901])(\d{1}))|(0?[2469]|11)(-|\/)(([1-9])|(0[1-9])|([12])([0-9]?)|(3[0]?))(-|\/)((19)([2-9])(\d{1})|(20)([01])(\d{1})|([8901])(\d{1})))$");
            return r.IsMatch(s);
        }
        /// <summary>
        /// Validates input to represent US ZIP codes.
        /// </summary>
        /// <param name="s">String to be validated</param>
        /// <returns>True if successful, false if unsuccessful</returns>
        public static bool IsZipCode(string s)
        {
            // Exactly five digits with nothing else. In .NET, \d also matches non-ASCII Unicode
            // digits.
            Regex r = new Regex(@"^\d{5}$");
            return r.IsMatch(s);
        }

        public static bool IsZipCode4(string s)
        {
            // Five digits, optionally followed by a hyphen and exactly four digits. "12345" and
            // "12345-6789" match; "12345-678" and "123456789" do not.
            Regex r = new Regex(@"^\d{5}(-\d{4})?$");
            return r.IsMatch(s);
        }
        /// <summary>
        /// Validates input to represent SSNs.
        /// </summary>
        public static bool IsSSN(string s)
        {
            // Hyphens are required and the first digit must be 0 to 8, so "123-45-6789" matches
            // while "123456789" and "912-45-6789" do not.
            Regex r = new Regex(@"^[0-8][0-9]{2}-[0-9]{2}-[0-9]{4}$");
            return r.IsMatch(s);
        }


        #endregion

        #region Static Utility Functions
        public static FormFieldAction ToAction(PdfAction act)
        {
            // Copies the action field by field. The flags are cast to ActionFlags without any
            // check, so bits the enum does not define are kept.
            FormFieldAction ffAction = new FormFieldAction();

            ffAction.ActionEvent = act.ActionTriggerOn;
            ffAction.Fields = act.Fields;
            ffAction.ActionType = act.ActionType;
            ffAction.ActionFlags = (ActionFlags)act.Flags;
            ffAction.URI = act.URI;

            return ffAction;
        }

        public static void SetConformance(PdfStamper stam, PDFConformanceCheckInfo info)
        {
            // A null info leaves the stamper's conformance settings unchanged.
            if (info != null)
            {
                if (info.EnablePDFA)
                {
                    // The enum's numeric value is used directly as the stamper's conformance
                    // constant.
                    stam.PDFXConformance = (int)info.ConformanceLevel;
                    stam.ThrowError = info.ReportError;
                }
                else
                {
                    // With conformance off, the stamper gets PDFXNONE and ThrowError is always
                    // true, whatever ReportError says.
                    stam.PDFXConformance = PdfWriter.PDFXNONE;
                    stam.ThrowError = true;
                }
            }
        }

        /// <summary>
        /// Screen coordinates have y growing downward from the top, while PDF coordinates grow
        /// upward from the bottom, so x is offset by the page's left edge and y is flipped against
        /// the page top. For example, a page of 0,0,612,792 and a screen rectangle at left 10, top
        /// 20, size 100x50 give 10,722,110,772.
        /// </summary>
        public static iTextSharp.text.Rectangle ScreenRectToPDFRect(System.Drawing.RectangleF ptScreenRect, iTextSharp.text.Rectangle pageSize)
        {
            return new iTextSharp.text.Rectangle(
                ptScreenRect.Left + pageSize.Left,
                pageSize.Top - ptScreenRect.Bottom,
                ptScreenRect.Right + pageSize.Left,
                pageSize.Top - ptScreenRect.Top);
        }

        /// <summary>
        /// Keys of the embedded-font table are indirect references and values are compared by their
        /// ToString text. The first match wins, and Hashtable enumeration order is not defined.
        /// </summary>
        public static bool IsEmbeddedFont(String fontName, iTextSharp.text.pdf.PdfReader reader, out PrIndirectReference embeddedRef)
        {
            Hashtable ht = reader.EmbeddedFonts;

            foreach (DictionaryEntry de in ht)
            {
                if (de.Value.ToString().Equals(fontName))
                {
                    embeddedRef = (PrIndirectReference)de.Key;
                    return true;
                }
            }
            embeddedRef = null;
            return false;
        }
        /// <summary>
        /// Same lookup as IsEmbeddedFont with the parameters in a different order; GetBaseFont uses
        /// this one.
        /// </summary>
        public static bool IsFontAlreadyEmbedded(iTextSharp.text.pdf.PdfReader reader, out PrIndirectReference embeddedRef, String fontName)
        {
            embeddedRef = null;
            foreach (DictionaryEntry de in reader.EmbeddedFonts)
            {
                if (de.Value.ToString().Equals(fontName))
                {
                    embeddedRef = (PrIndirectReference)de.Key;
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Gets the base font to use for a given font, reusing an embedded font when it holds all characters
        /// </summary>
        /// <param name="reader">PDF reader</param>
        /// <param name="font">Font to convert</param>
        /// <param name="embedFonts">Embed fonts</param>
        /// <param name="keyword">Text that the font must be able to render</param>
        /// <returns>BaseFont</returns>
        public static iTextSharp.text.pdf.BaseFont GetBaseFont(iTextSharp.text.pdf.PdfReader reader, System.Drawing.Font font, bool embedFonts, string keyword)
        {
            iTextSharp.text.Font itsFont = null;

            // The embed flag is passed to FontFactory, so the created font is embedded only when
            // embedFonts is true.
            if (embedFonts)
                itsFont = iTextSharp.text.FontFactory.GetFont(font.Name, "", true, font.Size);
            else
                itsFont = iTextSharp.text.FontFactory.GetFont(font.Name, "", false, font.Size);

            PrIndirectReference fontRef;
            // The PostScript name of this newly created font is the key used to look for a font
            // already embedded in the document.
            BaseFont Font = itsFont.GetCalculatedBaseFont(false);
            // An embedded font is reused only when embedding is requested and the font is found.
            // It is kept only if it can draw every character of keyword, which matters because
            // embedded fonts may be subsets; otherwise a fresh font is created.
            if (IsFontAlreadyEmbedded(reader, out fontRef, Font.PostscriptFontName) && embedFonts)
            {
                Font = BaseFont.CreateFont(fontRef);
                if (FontHasAllChars(Font, keyword))
                    return Font;

                Font = itsFont.GetCalculatedBaseFont(false);
            }

            return Font;
        }

        /// <summary>
        /// An empty keyword gives true. Each UTF-16 code unit is checked separately, so a surrogate
        /// pair is tested as two halves.
        /// </summary>
        public static bool FontHasAllChars(iTextSharp.text.pdf.BaseFont bf, String keyword)
        {
            char[] c = keyword.ToCharArray();

            foreach (char ch in c)
            {
                if (!bf.CharExists((int)ch))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns center of given rectangle
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static Point Center(System.Drawing.Rectangle r)
        {
            // Integer division truncates, so a rectangle at left 0 with width 5 has its center at
            // x 2.
            return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
        }

        /// <summary>
        /// Calculates hash for a given byte array based in digest algorithm passed in
        /// </summary>
        /// <param name="stream">Byte array to be hashed</param>
        /// <param name="digestAlgorithm">Hash algorithm</param>
        /// <returns></returns>
        public static byte[] CalculateHash(byte[] stream, string digestAlgorithm)
        {
            // The algorithm is picked by exact comparison with the OID strings. An unknown OID
            // throws an ArgumentException whose message starts with the OID itself.
            if (digestAlgorithm == MyOID.MD5)
            {
                return new MD5CryptoServiceProvider().ComputeHash(stream);
            }
            else if (digestAlgorithm == MyOID.SHA_1)
            {
                return new SHA1Managed().ComputeHash(stream);
            }
            else if (digestAlgorithm == MyOID.SHA_256)
            {
                SHA256Managed sha256Managed = new SHA256Managed();
                return (sha256Managed.ComputeHash(stream));
            }
            else if (digestAlgorithm == MyOID.SHA_384)
            {
                return new SHA384Managed().ComputeHash(stream);
            }
            else if (digestAlgorithm == MyOID.SHA_512)
            {
                return new SHA512Managed().ComputeHash(stream);
            }
            else
            {
                throw new System.ArgumentException(digestAlgorithm + LocalizationHandler.GetString("DoesNotExist", LocalizationHandler.CultureInfo));
            }
        }

        /// <summary>
        /// Calculates hash for a given stream based in digest algorithm passed in
        /// </summary>
        /// <param name="stream">Stream to be hashed</param>
        /// <param name="digestAlgorithm">Hash algorithm</param>
        /// <returns></returns>
        public static byte[] CalculateHash(System.IO.Stream stream, string digestAlgorithm)
        {

            // Same dispatch as the byte-array overload; the stream is hashed from its current
            // position to its end.
            if (digestAlgorithm == MyOID.MD5)
            {
                return new MD5CryptoServiceProvider().ComputeHash(stream);
            }
            else if (digestAlgorithm == MyOID.SHA_1)
            {
                return new SHA1Managed().ComputeHash(stream);
            }
            else if (digestAlgorithm == MyOID.SHA_256)
            {
                SHA256Managed sha256Managed = new SHA256Managed();
                return (sha256Managed.ComputeHash(stream));
            }
            else if (digestAlgorithm == MyOID.SHA_384)
            {
                return new SHA384Managed().ComputeHash(stream);
            }
            else if (digestAlgorithm == MyOID.SHA_512)
            {
                return new SHA512Managed().ComputeHash(stream);
            }
            else
            {
                throw new System.ArgumentException(digestAlgorithm + LocalizationHandler.GetString("DoesNotExist", LocalizationHandler.CultureInfo));
            }
        }
        /// <summary>
        /// Reads the signed byte ranges of a given signature revision
        /// </summary>
        /// <param name="inputFileName">Signature field name</param>
        /// <param name="reader">PDF reader</param>
        /// <param name="credentials">Document credentials</param>
        /// <returns>Signed content bytes</returns>
        public static byte[] GetSHA1OfSignedPdfContent(string inputFileName, PdfReader reader, PDFCredentials credentials)
        {
            // ExtractRevision returns the file as it stood when this signature was applied.
            AcroFields af = reader.AcroFields;
            Stream tempOutputStream = af.ExtractRevision(inputFileName);
            PdfReader readerTemp = null;

            if (credentials != null)
            {
                PasswordCredentials pc = credentials as PasswordCredentials;

                // The owner password is converted to bytes as ASCII before the revision is opened.
                if (pc != null)
                    readerTemp = new PdfReader(tempOutputStream, System.Text.Encoding.ASCII.GetBytes(pc.OwnerPassword));
            }
            else
                readerTemp = new PdfReader(tempOutputStream);

            PdfDictionary signatureDictionary = af.GetSignatureDictionary(inputFileName);
            // ByteRange holds pairs of offset and length. For example, [0 1000 3000 500] yields
            // bytes 0 to 999 followed by bytes 3000 to 3499, 1500 bytes in all.
            PdfArray pdfArr = (PdfArray)PdfReader.GetPdfObject(signatureDictionary.Get(PdfName.Byterange));
            RandomAccessFileOrArray raf = readerTemp.SafeFile;
            MemoryStream baos = new MemoryStream();
            raf.ReOpen();
            byte[] buf = new byte[8192];
            IList<PdfObject> ss = pdfArr.ArrayList;
            int n = 0;
            // idx moves forward twice per pass, once here and once in the length lookup, so each
            // pass consumes one offset and length pair.
            for (int idx = 0; idx < ss.Count; ++idx)
            {
                int start = ((PdfNumber)ss[idx]).IntValue;
                int length = ((PdfNumber)ss[++idx]).IntValue;
                raf.Seek(start);
                while (length > 0)
                {
                    // Reads at most 8192 bytes per call; a read of zero ends the current range
                    // early instead of looping forever.
                    n = raf.Read(buf, 0, Math.Min(length, buf.Length));
                    if (n > 0)
                    {
                        baos.Write(buf, 0, n);
                        length -= n;
                    }
                    else
                        break;
                }
            }

            af = null;
            // Closes the extracted revision stream, the file access and the temporary reader once
            // the bytes are collected.
            tempOutputStream.Close();
            signatureDictionary = null;
            pdfArr = null;
            raf.Close();
            readerTemp.Close();
            baos.Flush();
            return baos.ToArray();
        }

        /// <summary>
        /// Used for testing. Debugger interaction is somewhat problematic with
        /// the security dialog. Used to save c# memory stream to physical location
        /// for access from a viewer for example.
        /// </summary>
        /// <param name="fileName">Target file</param>
        /// <param name="stream">Stream to save</param>
        public static void SaveStreamToFile(string fileName, Stream stream)
        {
            // An empty stream creates no file.
            if (stream.Length == 0)
                return;

            using (FileStream outStream = File.Create(fileName,(int)stream.Length))
            {
                // The whole stream, from its current position, is loaded into one array sized to
                // its Length and written in a single call.
                byte[] pByte = new byte[stream.Length];
                stream.Read(pByte, 0, pByte.Length);
                stream.Flush();
                outStream.Write(pByte, 0, pByte.Length);
            }
        }
        /// <summary>
        /// Gets Oid providing signature generation algorithm
        /// </summary>
        /// <param name="sigAlgorithm">Signature algorithm</param>
        /// <returns>Oid</returns>
        public static Oid GetDigestAlgorithm(SignatureAlgorithms sigAlgorithm)
        {
            // The digest OID matches the hash part of the RSA signature algorithm; any other value
            // falls back to SHA-1.
            switch (sigAlgorithm)
            {
                case SignatureAlgorithms.SHA1withRSAEncryption:
                    return new Oid(MyOID.SHA_1);
                case SignatureAlgorithms.SHA256withRSAEncryption:
                    return new Oid(MyOID.SHA_256);
                case SignatureAlgorithms.SHA384withRSAEncryption:
                    return new Oid(MyOID.SHA_384);
                case SignatureAlgorithms.SHA512withRSAEncryption:
                    return new Oid(MyOID.SHA_512);
            }

            return new Oid(MyOID.SHA_1);
        }
        /// <summary>
        /// Gets Encryption provider Oid
        /// </summary>
        /// <param name="eAlgo">key source</param>
        /// <returns>encryption provider Oid</returns>
        public static Oid GetEncryptionAlgo(EncryptionAlgorithm eAlgo)
        {
            Oid algo = null;

            // Each value is mapped to its OID with a friendly name; an unlisted value falls back
            // to triple DES.
            switch (eAlgo)
            {
                case EncryptionAlgorithm.AES_128:
                    algo = new Oid(MyOID.AES_CBC, MyOID.AES_CBC_FRIENDLY_NAME);
                    break;
                case EncryptionAlgorithm.AES_192:
                    algo = new Oid(MyOID.AES192_CBC, MyOID.AES192_CBC_FRIENDLY_NAME);
                    break;
                case EncryptionAlgorithm.AES_256:
                    algo = new Oid(MyOID.AES256_CBC, MyOID.AES256_CBC_FRIENDLY_NAME);
                    break;
                case EncryptionAlgorithm.TRIPLE_DES:
                    algo = new Oid(MyOID.RSA_3DES, MyOID.RSA_3DES_FRIENDLY_NAME);
                    break;
                default:
                    algo = new Oid(MyOID.RSA_3DES, MyOID.RSA_3DES_FRIENDLY_NAME);
                    break;
            }

            return algo;
        }

        #region Helpers Required for Enveloped PDF files

        public static System.Security.Cryptography.Pkcs.AlgorithmIdentifier ToAlgorithmID(EncryptionAlgorithm encAlgorithm)
        {
            // An unlisted value falls back to AES-128 here, while GetEncryptionAlgo falls back to
            // triple DES.
            switch (encAlgorithm)
            {
                case EncryptionAlgorithm.TRIPLE_DES:
                    return new System.Security.Cryptography.Pkcs.AlgorithmIdentifier(CryptoOids.RSA_ThreeDES);

                case EncryptionAlgorithm.AES_128:
                    return new System.Security.Cryptography.Pkcs.AlgorithmIdentifier(CryptoOids.AES128_CBC);

                case EncryptionAlgorithm.AES_192:
                    return new System.Security.Cryptography.Pkcs.AlgorithmIdentifier(CryptoOids.AES192_CBC);

                case EncryptionAlgorithm.AES_256:
                    return new System.Security.Cryptography.Pkcs.AlgorithmIdentifier(CryptoOids.AES256_CBC);

            }

            return new System.Security.Cryptography.Pkcs.AlgorithmIdentifier(CryptoOids.AES128_CBC);
        }
        #endregion
        #endregion
    }
}
