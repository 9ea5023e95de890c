namespace Licensing
{
    /// <summary>
    /// Look-up of hidden resource strings. It decodes nothing: it hands back what it is given, and a
    /// string that was blanked reads as null.
    /// </summary>
    internal static class MyCrypto
    {
        internal const string PTResourcesToken = "";

        internal static string Decrypt64(string value, string token)
        {
            return value == string.Empty ? null : value;
        }
    }
}
