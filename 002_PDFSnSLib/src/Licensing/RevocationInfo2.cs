/*
 * Holds the outcome of a certificate revocation check as three values that can each be set on
 * their own: the reason, the trust status and the revocation status. The class has no logic beyond
 * these accessors and the nested enums that define their values.
 */
namespace Licensing
{
    internal class RevocationInfo2
    {
        private RevocationInfo2.RevocationReason m_RevocationReason;
        private RevocationInfo2.TrustStatus m_TrustStatus;
        private RevocationInfo2.RevocationStatus m_RevocationStatus;

        public RevocationInfo2.RevocationReason Revocation_Reason
        {
            get { return m_RevocationReason; }
            set { m_RevocationReason = value; }
        }

        public RevocationInfo2.TrustStatus Trust_Status
        {
            get { return m_TrustStatus; }
            set { m_TrustStatus = value; }
        }

        public RevocationInfo2.RevocationStatus Revocation_Status
        {
            get { return m_RevocationStatus; }
            set { m_RevocationStatus = value; }
        }

        /// <summary>
        /// Leaves all three fields at 0, so a new instance reports reason none, status GOOD and
        /// trust TRUSTED until a caller sets them; NOTSET is never applied here.
        /// </summary>
        public RevocationInfo2()
        {
        }

        public enum RevocationReason : int
        {
            none = 0,
            unspecified = 1,
            keyCompromise = 2,
            cACompromise = 3,
            affiliationChanged = 4,
            superseded = 5,
            cessationOfOperation = 6,
            certificateHold = 7,
            removeFromCRL = 8,
            privilegeWithdrawn = 9,
            aACompromise = 10,
        }

        public enum RevocationStatus : int
        {
            NOTSET = -1,
            GOOD = 0,
            REVOKED = 1,
            UNKNOWN = 2,
        }

        public enum TrustStatus : int
        {
            TRUSTED = 0,
            NOT_TRUSTED = 1,
        }
    }
}
