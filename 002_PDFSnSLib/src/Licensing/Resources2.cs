namespace Licensing
{
    /// <summary>
    /// Look-up of the licence dialog's hidden strings. It decodes nothing: it hands back what it is
    /// given, and a string that was blanked reads as null.
    /// </summary>
    internal static class Resources2
    {
        internal static string auh(string value)
        {
            return value == string.Empty ? null : value;
        }
    }
}
