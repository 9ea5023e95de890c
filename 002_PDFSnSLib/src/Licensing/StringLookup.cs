/// <summary>
/// Look-up of the strings that the code keeps hidden. It decodes nothing: it hands back what it is
/// given, and a string that was blanked reads as null.
/// </summary>
internal static class StringLookup
{
    internal static string auh(string value)
    {
        return value == string.Empty ? null : value;
    }
}
