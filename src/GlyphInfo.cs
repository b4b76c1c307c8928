/// <summary>
/// Horizontal metrics of one glyph in font units.
/// </summary>
internal struct GlyphInfo
{
    public int AdvanceWidth;

    public int LeftSideBearing;

    public GlyphInfo(int advanceWidth, int leftSideBearing)
    {
        AdvanceWidth = advanceWidth;
        LeftSideBearing = leftSideBearing;
    }
}
