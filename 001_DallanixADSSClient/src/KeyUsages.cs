/*
 * Holds a list of required key usages and tests a certificate's X509KeyUsageFlags value against
 * it. Callers build the list with Add or by assigning KeyUsage, then call
 * CertificateContainsUsage. That method maps each listed Usage to its matching flag and passes
 * only if every listed flag bit is set in the certificate's value.
 */
using System;
using System.Collections.Generic;

namespace Dallanix.ADSS.Client
{
    public class KeyUsages
    {
        ///<summary>
        ///Enum defines the key usage of certificate 
        ///that is used to authenticate the key
        /// Usage
        ///</summary>
        public enum Usage
        {
            /// <summary>
            /// Members are numbered 0 to 8 and do not match X509KeyUsageFlags bit values, so an
            /// integer cast would give the wrong flag; CertificateContainsUsage maps them through a
            /// switch instead.
            /// </summary>
            CrlSign,
            DataEncipherment,
            DecipherOnly,
            DigitalSignature,
            EncipherOnly,
            KeyAgreement,
            KeyCertSign,
            KeyEncipherment,
            NonRepudiation,
        }

        /// <summary>
        /// Shared by Add and CertificateContainsUsage; duplicates are kept and simply checked
        /// twice. Assigning null through KeyUsage makes both throw NullReferenceException.
        /// </summary>
        private List<Usage> _keyUsages;

        /// <summary>
        /// returns or sets the required key usages
        /// </summary>
        public List<Usage> KeyUsage
        {
            get { return _keyUsages; }
            set { _keyUsages = value; }
        }

        /// <summary>
        /// Starts with an empty list so Add works without first assigning KeyUsage.
        /// </summary>
        public KeyUsages()
        {
            _keyUsages = new List<Usage>();
        }

        public void Add(Usage keyUsage)
        {
            _keyUsages.Add(keyUsage);
        }
        /// <summary>
        /// Checks whether the certificate key usage holds every required usage
        /// </summary>
        public bool CertificateContainsUsage(System.Security.Cryptography.X509Certificates.X509KeyUsageFlags certKeyUsage)
        {

            // An empty list never enters the loop, so any certificate value, even None, passes.
            foreach (Usage keyUsage in _keyUsages)
            {
                // Example: required DigitalSignature and NonRepudiation against flags
                // DigitalSignature | KeyEncipherment. DigitalSignature's AND is nonzero, so the
                // loop continues; NonRepudiation's AND is 0, so false is returned at once and
                // later entries are not checked.
                switch (keyUsage)
                {
                    case Usage.CrlSign:
                        {
                            // Each case masks the certificate value with one flag; a zero result
                            // means that bit is absent and the whole check fails.
                            if ((certKeyUsage & System.Security.Cryptography.X509Certificates.X509KeyUsageFlags.CrlSign) == 0)
                                return false;
                            break;
                        }
                    case Usage.DataEncipherment:
                        {
                            if ((certKeyUsage & System.Security.Cryptography.X509Certificates.X509KeyUsageFlags.DataEncipherment) == 0)
                                return false;
                            break;
                        }
                    case Usage.DecipherOnly:
                        {
                            if ((certKeyUsage & System.Security.Cryptography.X509Certificates.X509KeyUsageFlags.DecipherOnly) == 0)
                                return false;
                            break;
                        }
                    case Usage.DigitalSignature:
                        {
                            if ((certKeyUsage & System.Security.Cryptography.X509Certificates.X509KeyUsageFlags.DigitalSignature) == 0)
                                return false;
                            break;
                        }
                    case Usage.EncipherOnly:
                        {
                            if ((certKeyUsage & System.Security.Cryptography.X509Certificates.X509KeyUsageFlags.EncipherOnly) == 0)
                                return false;
                            break;
                        }
                    case Usage.KeyAgreement:
                        {
                            if ((certKeyUsage & System.Security.Cryptography.X509Certificates.X509KeyUsageFlags.KeyAgreement) == 0)
                                return false;
                            break;
                        }
                    case Usage.KeyCertSign:
                        {
                            if ((certKeyUsage & System.Security.Cryptography.X509Certificates.X509KeyUsageFlags.KeyCertSign) == 0)
                                return false;
                            break;
                        }
                    case Usage.KeyEncipherment:
                        {
                            if ((certKeyUsage & System.Security.Cryptography.X509Certificates.X509KeyUsageFlags.KeyEncipherment) == 0)
                                return false;
                            break;
                        }
                    case Usage.NonRepudiation:
                        {
                            if ((certKeyUsage & System.Security.Cryptography.X509Certificates.X509KeyUsageFlags.NonRepudiation) == 0)
                                return false;
                            break;
                        }
                    // Reached only by values cast from integers outside the nine members; these
                    // are ignored and so count as satisfied.
                    default:
                        {
                            break;
                        }
                } 
            }
            // Action --> return true --> means Ok
            // --> otherwise return false
            return true;
        }
    }
}
