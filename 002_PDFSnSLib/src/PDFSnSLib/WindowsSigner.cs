/*
 * Produces CMS signatures with a certificate from the current user's personal Windows store. The
 * constructor finds the certificate by subject name or thumbprint, rejects it if it has expired
 * and builds its chain. Sign calls sign_cms, which uses the managed SignedCms API. sign_ex_cms
 * does the same job through native CryptSignMessage, and BuildCryptAttributes and
 * FreeCryptAttributes move the attribute dictionaries into and out of unmanaged memory. Both
 * dictionaries are read at signing time, so they can be filled between construction and signing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.Xml;

using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;

using App.Verification;
using Licensing;




namespace PDFSnSLib
{
    public class WindowsSigner : Signer
    {
        public override X509Certificate2 SignerCert
        {
            get
            {
                return m_signerCert;
            }
        }

        public override List<X509Certificate2> CertChain
        {
            get
            {
                return m_certChain;
            }
        }


        public override Dictionary<string, byte[]> SignedAttributes
        {
            get
            {
                return m_SignedAtt;
            }
            set
            {
                m_SignedAtt = value;
            }
        }

        public override Dictionary<string, byte[]> UnsignedAttributes
        {
            get
            {
                return m_UnsignedAtt;
            }

            set
            {
                m_UnsignedAtt = value;
            }
        }

        /// <summary>
        /// Accepts any certificate whose version is not 3 without looking at its extensions. A
        /// version 3 certificate without a key usage extension throws "Empty Key Usage". One whose
        /// key usage allows neither non-repudiation nor digital signature falls through to "Invalid
        /// Key Usage". The method never returns false.
        /// </summary>
        private bool CheckCertificate(X509Certificate2 aCert)
        {
            int version = 3;
            X509Certificate2 cert = aCert as X509Certificate2;
            int _version = cert.Version;

            if (version == _version)
            {
                X509ExtensionCollection ext = cert.Extensions;
                X509KeyUsageExtension keyUsage = ext["2.5.29.15"] as X509KeyUsageExtension;
                if (keyUsage != null)
                {
                    bool allow_nonrep = (keyUsage.KeyUsages & X509KeyUsageFlags.NonRepudiation) != 0;
                    bool allow_digsig = (keyUsage.KeyUsages & X509KeyUsageFlags.DigitalSignature) != 0;
                    if (allow_nonrep || allow_digsig)
                        return true;
                }
                else
                    throw new CertificateValidationException("Empty Key Usage");
            }
            else
                return true;

            throw new CertificateValidationException("Invalid Key Usage");
        }

        /// <summary>
        /// certId is tried as a subject name first and as a thumbprint only if that finds nothing,
        /// and the first match wins. Both searches include expired and untrusted certificates, so
        /// the NotAfter test against local time is the only validity check made here.
        /// </summary>
        public WindowsSigner(string certId)
        {

            //SEARCH IN MY STORE
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection certs = store.Certificates;

            // FindBySubjectName matches any subject that contains certId, so a short value can
            // match several certificates.
            certs = certs.Find(X509FindType.FindBySubjectName, certId, false);

            if (certs.Count < 1)
            {
                certs = store.Certificates;

                certs = certs.Find(X509FindType.FindByThumbprint, certId, false);

                if (certs.Count < 1)
                    throw new SignerNotFoundException("No signer found");
                else
                    m_signerCert = certs[0];

            }
            else
                m_signerCert = certs[0];

            //CHECK CERT EXPIRE DATA
            if (m_signerCert.NotAfter < DateTime.Now)
                throw new CertificateExpireException("Invalid NotAfter Date");

            //BUILD CERT CHAIN
            X509Chain cmsSignerChain = new X509Chain();
            // Revocation is not checked, so building the chain needs no network access. If Build
            // returns false, m_certChain is not assigned here, and when it is null both signing
            // methods embed only the signer certificate.
            cmsSignerChain
                .ChainPolicy
                .RevocationMode = X509RevocationMode.NoCheck;

            if (cmsSignerChain.Build(m_signerCert))
            {
                m_certChain = new List<X509Certificate2>();

                // Chain elements run from the signer certificate at index 0 to the root as the
                // last entry.
                foreach (X509ChainElement h in cmsSignerChain.ChainElements)
                {
                    m_certChain.Add(h.Certificate);
                }
            }

            store.Close();

            m_SignedAtt = new Dictionary<string, byte[]>();
            m_UnsignedAtt = new Dictionary<string, byte[]>();
        }

        /// <summary>
        /// Builds an attached CMS message that embeds data, signs it with m_signerCert's private
        /// key and returns the DER bytes from Encode.
        /// </summary>
        private byte[] sign_cms(byte[] data, SignatureAlgorithms sa)
        {
            ContentInfo contentInfo = new ContentInfo(data);

            SignedCms cms = new SignedCms(contentInfo, false);

            //CMS SIGNER INFO
            CmsSigner cmsSigner = new CmsSigner(m_signerCert);
            // With IncludeOption None the API adds no certificates by itself, so the explicit list
            // below decides exactly what is embedded.
            cmsSigner.IncludeOption = X509IncludeOption.None;

            // Example: a chain of signer, intermediate and root (Count 3) adds indices 0 and 1; a
            // null chain or a chain of one adds the signer alone.
            if (m_certChain != null && m_certChain.Count > 1)
            {
                //ADD THE ENTIRE CHAIN EXCEPT THE ROOT
                for (Int32 i = 0; i < m_certChain.Count - 1; i++)
                    cmsSigner.Certificates.Add(m_certChain[i]);
            }
            else
                //ADD ONE CERT
                cmsSigner.Certificates.Add(m_signerCert);

            //SIGNED ATTRIBUTES
            if (m_SignedAtt.Count > 0)
            {
                // Once the caller supplies any signed attribute, no signing-time attribute is
                // added; each key is used as an attribute OID and each value as its encoded bytes.
                foreach (KeyValuePair<string, byte[]> h in m_SignedAtt)
                {
                    Pkcs9AttributeObject at = new Pkcs9AttributeObject(h.Key, h.Value);

                    cmsSigner.SignedAttributes.Add(at);
                }
            }
            else
                cmsSigner.SignedAttributes.Add(new Pkcs9SigningTime());

            //UNSIGNED ATTRIBUTES
            foreach (KeyValuePair<string, byte[]> h in m_UnsignedAtt)
            {
                Pkcs9AttributeObject at = new Pkcs9AttributeObject(h.Key, h.Value);

                cmsSigner.UnsignedAttributes.Add(at);
            }

            // PdfHelpers.GetDigestAlgorithm maps sa to the digest OID.
            cmsSigner.DigestAlgorithm = PdfHelpers.GetDigestAlgorithm(sa);

            // silent is false, so Windows may show a prompt, such as a smart card PIN dialog,
            // while it uses the private key.
            cms.ComputeSignature(cmsSigner, false);

            return cms.Encode();
        }


        /// <summary>
        /// Lays the attributes out as one block of CryptAttribute structs, each pointing to its own
        /// one-element CryptoBlob array and value buffer, all taken from AllocHGlobal. The caller
        /// owns this memory and releases the inner blocks with FreeCryptAttributes, using the same
        /// count.
        /// </summary>
        private static IntPtr BuildCryptAttributes(Dictionary<string, byte[]> attList)
        {
            IntPtr cryptAttributes = Marshal.AllocHGlobal(attList.Count
                * Marshal.SizeOf(typeof(Crypt32Interop.CryptAttribute)));

            int i = 0;
            foreach (KeyValuePair<string, byte[]> att in attList)
            {

                Crypt32Interop.CryptoBlob valueBlob = new Crypt32Interop.CryptoBlob();
                valueBlob.Data = Marshal.AllocHGlobal(att.Value.Length);
                valueBlob.Length = Convert.ToUInt32(att.Value.Length);

                Marshal.Copy(att.Value, 0, valueBlob.Data, att.Value.Length);

                Crypt32Interop.CryptAttribute attribute = new Crypt32Interop.CryptAttribute();
                attribute.ObjectId = att.Key;
                attribute.ValueCount = 1;
                attribute.Values = Marshal.AllocHGlobal(attribute.ValueCount * Marshal.SizeOf(typeof(Crypt32Interop.CryptoBlob)));

                Marshal.StructureToPtr(valueBlob, attribute.Values, false);

                IntPtr attributePtr = new IntPtr(cryptAttributes.ToInt32() + (i * Marshal.SizeOf(typeof(Crypt32Interop.CryptAttribute))));
                Marshal.StructureToPtr(attribute, attributePtr, false);
                i++;
            }

            return cryptAttributes;
        }


        /// <summary>
        /// Walks the layout that BuildCryptAttributes creates, freeing each value buffer, each
        /// values array and the marshalled fields of each attribute struct; attributeCount must
        /// equal the number of structs written.
        /// </summary>
        private static void FreeCryptAttributes(IntPtr cryptAttributes, int attributeCount)
        {
            for (int i = 0; i < attributeCount; i++)
            {
                IntPtr attributePtr = new IntPtr(cryptAttributes.ToInt32() + (i * Marshal.SizeOf(typeof(Crypt32Interop.CryptAttribute))));
                Crypt32Interop.CryptAttribute attribute = (Crypt32Interop.CryptAttribute)Marshal.PtrToStructure(attributePtr, typeof(Crypt32Interop.CryptAttribute));

                for (int o = 0; o < attribute.ValueCount; o++)
                {
                    IntPtr valuePtr = new IntPtr((attribute.Values).ToInt32() + (o * Marshal.SizeOf(typeof(Crypt32Interop.CryptoBlob))));
                    Marshal.FreeHGlobal(((Crypt32Interop.CryptoBlob)Marshal.PtrToStructure(valuePtr, typeof(Crypt32Interop.CryptoBlob))).Data);
                    Marshal.DestroyStructure(valuePtr, typeof(Crypt32Interop.CryptoBlob));

                }
                Marshal.FreeHGlobal(attribute.Values);
                Marshal.DestroyStructure(attributePtr, typeof(Crypt32Interop.CryptAttribute));
            }

        }

        /// <summary>
        /// Native counterpart of sign_cms: it uses a fixed hash OID rather than a parameter and
        /// adds no signing-time attribute. CryptSignMessage runs twice, first with a null buffer to
        /// get the size in pcbEncodedBlob and then to fill a buffer of that size.
        /// </summary>
        private byte[] sign_ex_cms(byte[] data)
        {
            Crypt32Interop.SignMessageParameters si = new Crypt32Interop.SignMessageParameters();
            si.Size = Marshal.SizeOf(si);
            si.MessageEncodingType = Crypt32Interop.X509AsnEncoding | Crypt32Interop.Pkcs7AsnEncoding;
            si.InnerContentType = 0;
            si.MessageCrlCount = 0;
            si.Flags = 0;
            si.HashAuxInfo = IntPtr.Zero;

            si.SigningCertificate = m_signerCert.Handle;

            si.HashAlgorithm.ObjectId = "2.16.840.1.101.3.4.2.1";
            si.HashAlgorithm.Parameters.Length = 0;

            List<IntPtr> ptrList = new List<IntPtr>();
            // Embeds the same certificates as sign_cms: the chain without its last element, or the
            // signer alone.
            if (m_certChain == null || m_certChain.Count <= 1)
                ptrList.Add(m_signerCert.Handle);
            else
            {
                for (int i = 0; i < m_certChain.Count - 1; i++)
                {
                    ptrList.Add(m_certChain[i].Handle);
                }
            }

            si.MessageCertificateCount = ptrList.Count;

            // Pinning keeps the handle array and the data at fixed addresses while native code
            // reads them through raw pointers.
            GCHandle pinnedArray = GCHandle.Alloc(ptrList.ToArray(), GCHandleType.Pinned);
            GCHandle pinnedData = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                si.MessageCertificates = pinnedArray.AddrOfPinnedObject();

                si.AuthAttributeCount = Convert.ToUInt32(this.m_SignedAtt.Count);
                if(this.m_SignedAtt.Count > 0)
                    si.AuthAttributes = BuildCryptAttributes(this.m_SignedAtt);

                si.UnauthAttributeCount = Convert.ToUInt32(this.m_UnsignedAtt.Count);
                if(this.m_UnsignedAtt.Count > 0)
                    si.UnauthAttributes = BuildCryptAttributes(this.m_UnsignedAtt);

                IntPtr[] rgMessageToBeSigned = new IntPtr[1];
                rgMessageToBeSigned[0] = pinnedData.AddrOfPinnedObject();
                int[] rgcbMessageToBeSigned = new int[1];
                rgcbMessageToBeSigned[0] = data.Length;
                int pcbEncodedBlob = 0;

                bool status;

                // false requests an attached signature, and 1u is the number of entries in the two
                // message arrays.
                status = Crypt32Interop.CryptSignMessage(ref si,
                       false,
                       1u,
                       rgMessageToBeSigned,
                       rgcbMessageToBeSigned,
                       null,
                       ref pcbEncodedBlob);

                // On failure the Win32 error code is wrapped in a Win32Exception, and the finally
                // block still releases the pinned handles and the attribute memory.
                if (!status)
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());

                byte[] _signedMessage = new Byte[pcbEncodedBlob];

                status = Crypt32Interop.CryptSignMessage(ref si,
                       false,
                       1u,
                       rgMessageToBeSigned,
                       rgcbMessageToBeSigned,
                       _signedMessage,
                       ref pcbEncodedBlob);

                if (!status)
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());

                return _signedMessage;

            }
            finally
            {
                pinnedArray.Free();
                pinnedData.Free();
                FreeCryptAttributes(si.AuthAttributes, Convert.ToInt32(si.AuthAttributeCount));
                FreeCryptAttributes(si.UnauthAttributes, Convert.ToInt32(si.UnauthAttributeCount));
            }

        }

        /// <summary>
        /// Delegates to sign_cms, so the digest follows sa.
        /// </summary>
        public override byte[] Sign(byte[] data, SignatureAlgorithms sa)
        {
            return sign_cms(data, sa);

        }


    }

}
