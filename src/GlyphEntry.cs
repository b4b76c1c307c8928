/// <summary>
/// One glyph of a glyph run: the glyph id, the index of the source character it came from, and
/// the placement adjustments positioning lookups add to it.
/// </summary>
internal sealed class GlyphEntry
{
    private CodePoint glyph;
    private ulong cluster;
    private Margins margins = new Margins();

    internal GlyphEntry(CodePoint glyph) : this(glyph, 0UL)
    {
    }

    internal GlyphEntry(CodePoint glyph, ulong cluster)
    {
        this.glyph = glyph;
        this.cluster = cluster;
    }

    public CodePoint GetGlyph()
    {
        return glyph;
    }

    /// <summary>
    /// The adjustments are kept by reference, so positioning lookups add to them in place.
    /// </summary>
    public Margins GetAdjustments()
    {
        return margins;
    }
}
