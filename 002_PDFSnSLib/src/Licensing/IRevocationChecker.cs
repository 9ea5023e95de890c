/*
 * Declares one call that turns revocation arguments into a revocation detail.
 */
using PDFSnSLib;
using System.Security.Cryptography.X509Certificates;

namespace Licensing
{
    interface IRevocationChecker
    {
        RevocationDetail CheckRevocation(RevArgs revArgs);
    }
}
