/// <summary>
/// Names a font source in log messages.
/// </summary>
internal static class FontDisplayName
{
    /// <summary>
    /// The full name of the font, or its family name when the full name is empty.
    /// </summary>
    public static string GetDisplayName(FontFile4 font)
    {
        string name = font.GetFullName();
        if (string.IsNullOrEmpty(name))
        {
            name = font.GetFamilyName();
        }
        return name;
    }
}
