/// <summary>
/// The outline data of one glyph, as stored in the font's glyph data table.
/// </summary>
internal sealed class GlyphFactory
{
    private readonly int glyphIndex;
    private readonly byte[] data;

    public GlyphFactory(int glyphIndex, byte[] data)
    {
        this.glyphIndex = glyphIndex;
        this.data = data;
    }
}
