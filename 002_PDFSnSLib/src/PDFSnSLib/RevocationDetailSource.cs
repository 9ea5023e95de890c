/*
 * Lists four sources of revocation detail, numbered 0 to 3 in order.
 */
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Ocsp;

namespace PDFSnSLib
{
    public enum RevocationDetailSource
    {
        PSS = 0,
        CAPI = 1,
        ARP = 2,
        Embedded = 3
    }
}
