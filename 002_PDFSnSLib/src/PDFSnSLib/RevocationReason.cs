using System;

namespace PDFSnSLib
{
    public enum RevocationReason
    {
        /// <summary>
        /// Revocation reason not specified
        /// </summary>
        unspecified = 0,

        /// <summary>
        /// Certificate private key has been compromised
        /// </summary>
        keyCompromise = 1,

        /// <summary>
        /// CA private key has been compromised
        /// </summary>
        cACompromise = 2,

        /// <summary>
        /// Affiliation with the CA subject has changed
        /// </summary>
        affiliationChanged = 3,

        /// <summary>
        /// Certificate has been superseded
        /// </summary>
        superseded = 4,

        /// <summary>
        /// Certificate holder is no longer a
        /// subject of the CA
        /// </summary>
        cessationOfOperation = 5,

        /// <summary>
        /// Certificate status is on hold
        /// </summary>
        certificateHold = 6,

        /// <summary>
        /// Certificate has been removed from the
        /// CRL (valid only in a delta CRL)
        /// </summary>
        removeFromCRL = 8,

        /// <summary>
        /// Privilege granted by this certificate was withdrawn
        /// </summary>
        privilegeWithdrawn = 9,

        /// <summary>
        /// Attribute authority compromised
        /// </summary>
        aACompromise = 10
    }
}
