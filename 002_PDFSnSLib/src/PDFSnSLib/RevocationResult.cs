using System;

namespace PDFSnSLib
{
    /// <summary>
    /// Defines the result of a revocation check on certificate.
    /// </summary>
    internal class RevocationResult
    {
        /// <summary>
        /// Defaults to none. RevocationReason numbers its members from none at 0, so unspecified is
        /// 1 and there is no gap before removeFromCRL. A numeric CRL reason code therefore cannot
        /// be cast straight to this enum.
        /// </summary>
        private RevocationReason _revocation_reason;
        /// <summary>
        /// Defaults to TRUSTED, the zero value, until assigned.
        /// </summary>
        private TrustStatus _trust_status;
        /// <summary>
        /// No constructor sets this, so a new instance starts at the enum's zero value, which is
        /// GOOD, not NOTSET. Assign NOTSET explicitly when the status is still to be determined.
        /// </summary>
        private RevocationStatus _revocation_status;

        public RevocationReason Revocation_Reason { get { return _revocation_reason; } set { _revocation_reason = value; } }
        public TrustStatus Trust_Status { get { return _trust_status; } set { _trust_status = value; } }
        public RevocationStatus Revocation_Status { get { return _revocation_status; } set { _revocation_status = value; } }

        /// <summary>
        /// Defines the reason of revocation status.
        /// </summary>
        public enum RevocationReason
        {
            /// <summary>
            /// Not defined.
            /// </summary>
            none,
            /// <summary>
            /// No reason.
            /// </summary>
            unspecified,
            /// <summary>
            /// Certificate was compromised.
            /// </summary>
            keyCompromise,
            /// <summary>
            /// Certificate authority was compromised.
            /// </summary>
            cACompromise,
            /// <summary>
            /// Changed affiliation.
            /// </summary>
            affiliationChanged,
            /// <summary>
            /// Superseded.
            /// </summary>
            superseded,
            /// <summary>
            /// Operation ceased.
            /// </summary>
            cessationOfOperation,
            /// <summary>
            /// Certificate is on hold.
            /// </summary>
            certificateHold,
            /// <summary>
            /// Removed from the revocation list.
            /// </summary>
            removeFromCRL,
            /// <summary>
            /// Withdrawn privilege.
            /// </summary>
            privilegeWithdrawn,
            /// <summary>
            /// Attribute authority was compromised.
            /// </summary>
            aACompromise
        }

        /// <summary>
        /// The revocation status of the parent certificate.
        /// </summary>
        public enum RevocationStatus
        {
            /// <summary>
            /// Set to -1 so that GOOD, REVOKED and UNKNOWN keep the values 0, 1 and 2.
            /// </summary>
            NOTSET = -1,
            GOOD,
            REVOKED,
            UNKNOWN
        }

        /// <summary>
        /// The trust status of the parent certificate.
        /// </summary>
        public enum TrustStatus
        {
            TRUSTED,
            NOT_TRUSTED
        }

    }
}
