/// <summary>
/// Glyph loader of a font whose glyphs are drawn from charstrings: it belongs to the font whose
/// charstrings it reads.
/// </summary>
internal sealed class GlyphLoaderAdapter : IGlyphLoader
{
    private readonly FontFile3 font;

    public GlyphLoaderAdapter(FontFile3 font)
    {
        this.font = font;
    }
}
