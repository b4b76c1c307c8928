/// <summary>
/// Writes a Type 1 font as the font program it was read from, byte for byte; the metrics file
/// that came with it is not written.
/// </summary>
internal sealed class Type1FontWriter : CffFontWriter
{
    /// <summary>
    /// The program is found as the loader finds it: a lone source without an extension, or the
    /// first source with either program extension.
    /// </summary>
    protected override FileEntry FindProgram(FileEntry[] entries)
    {
        if (entries.Length == 1 && entries[0].Extension() == null)
        {
            return entries[0];
        }
        foreach (FileEntry entry in entries)
        {
            if (entry.Extension() == LocaleStrings.GetLabelFirst() || entry.Extension() == LocaleStrings.GetLabelSecond())
            {
                return entry;
            }
        }
        return null;
    }
}
