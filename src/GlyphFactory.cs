/// <summary>
/// The outline of one glyph: either its data as stored in the font's glyph data table, or, for a
/// face whose file could not be read, its character, which the framework draws in the face's family
/// and style. Outlines are built in GlyphFactory.Outline.cs.
/// </summary>
internal sealed partial class GlyphFactory
{
    private readonly int glyphIndex;
    private readonly byte[] data;
    private readonly char character;
    private readonly FontMetrics2 face;
    private int unitsPerEm;

    public GlyphFactory(int glyphIndex, byte[] data)
    {
        this.glyphIndex = glyphIndex;
        this.data = data;
    }

    public GlyphFactory(char character, FontMetrics2 face)
    {
        this.character = character;
        this.face = face;
    }

    /// <summary>
    /// The font units per em of the glyph data; outlines are scaled from it to their design space.
    /// </summary>
    internal void SetUnitsPerEm(int value)
    {
        unitsPerEm = value;
    }
}
