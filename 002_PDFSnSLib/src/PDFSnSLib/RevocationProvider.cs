/*
 * Lists three revocation providers, with Windows as the zero default.
 */
namespace PDFSnSLib
{
    public enum RevocationProvider
    {
        Windows = 0,
        ARP = 1,
        PSS = 2
    }
}
