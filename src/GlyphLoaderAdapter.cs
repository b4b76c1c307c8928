/// <summary>
/// Glyph loader of a compact font: it belongs to the font whose charstrings it reads.
/// </summary>
internal sealed class GlyphLoaderAdapter : IGlyphLoader
{
    private readonly CffFont font;

    public GlyphLoaderAdapter(CffFont font)
    {
        this.font = font;
    }
}
