/// <summary>
/// Char map of a TrueType font: characters map to numbered glyphs through the preferred subtable of
/// the font's 'cmap' table.
/// </summary>
internal sealed class TrueTypeCharMap : CharMapBase2
{
    private readonly FontFile2 font;

    public TrueTypeCharMap(FontFile2 font)
    {
        this.font = font;
    }

    /// <summary>
    /// The preferred subtable; null when the font has no 'cmap' or it holds no subtable.
    /// </summary>
    private CharMapBase3 Subtable()
    {
        return font.Cmap() == null ? null : font.Cmap().GetPrimary();
    }

    /// <summary>
    /// Glyph 0, the missing glyph, for a character the font does not map.
    /// </summary>
    public CodePoint GetGlyph(char c)
    {
        CharMapBase3 subtable = Subtable();
        return new CodePointRange(subtable == null ? 0 : subtable.GetGlyphIndex(c));
    }

    /// <summary>
    /// The character alone selects the glyph, so the source is not consulted.
    /// </summary>
    public CodePoint GetGlyphWithSource(GlyphSource2 source, char c)
    {
        return GetGlyph(c);
    }

    /// <summary>
    /// Adds the mapping to the preferred subtable, which is then written with it.
    /// </summary>
    public void SetGlyphIndex(ushort index, char c)
    {
        Subtable().AddMapping((ushort)c, index);
        font.Cmap().SetModified(true);
    }

    /// <summary>
    /// The lowest character mapped to the glyph, or '\0' when none is.
    /// </summary>
    public char GetCharFromGlyph(CodePoint glyph)
    {
        CodePointRange range = glyph as CodePointRange;
        CharMapBase3 subtable = Subtable();
        if (range == null || range.Value() == 0 || subtable == null)
        {
            return '\0';
        }
        foreach (uint code in subtable.GetCodePoints())
        {
            if (subtable.GetGlyphIndex((char)code) == range.Value())
            {
                return (char)code;
            }
        }
        return '\0';
    }

    /// <summary>
    /// TrueType glyphs are found by the character's code, not by its names.
    /// </summary>
    public CodePoint FindGlyphForChar(char c)
    {
        return GetGlyph(c);
    }
}
