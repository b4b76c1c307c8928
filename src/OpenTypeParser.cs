/// <summary>
/// Reads the names of a font with PostScript outlines; its table directory and name table have the
/// same layout as a TrueType font's.
/// </summary>
internal sealed class OpenTypeParser : TrueTypeParser
{
    public OpenTypeParser()
    {
    }

    protected override FontKind Kind()
    {
        return FontKind.OTF;
    }
}
