using System.Collections;

/// <summary>
/// The glyphs of a font chosen for a subset, keyed and ordered by glyph index.
/// </summary>
internal sealed class GlyphSubset
{
    private readonly FontFile2 source;
    private readonly SortedList glyphs;

    public GlyphSubset(FontFile2 source, SortedList glyphs)
    {
        this.source = source;
        this.glyphs = glyphs;
    }

    /// <summary>
    /// The font the glyphs are taken from.
    /// </summary>
    public FontFile2 GetSource()
    {
        return source;
    }

    public SortedList GetGlyphs()
    {
        return glyphs;
    }

    /// <summary>
    /// Whether the glyph with the index is in the subset.
    /// </summary>
    public bool ContainsGlyph(int glyph)
    {
        return glyphs.Contains(glyph);
    }
}
