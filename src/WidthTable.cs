/// <summary>
/// The sfnt 'hmtx' table: an advance width and a left side bearing for each of the first glyphs
/// (as many as the 'hhea' table counts), then only bearings; the glyphs after those share the last
/// advance width.
/// </summary>
internal sealed class WidthTable : BinaryReaderBase
{
    private readonly int metricCount;

    /// <summary>
    /// metricCount is numberOfHMetrics of the 'hhea' table.
    /// </summary>
    internal WidthTable(FontDataSource record, ByteSource data, int metricCount) : base(record, data)
    {
        this.metricCount = metricCount;
    }

    /// <summary>
    /// The advance width of a glyph.
    /// </summary>
    public int GetAdvanceWidth(int glyph)
    {
        if (glyph < metricCount)
            return BinaryBuffer.ReadUInt16(4 * glyph);
        return BinaryBuffer.ReadUInt16(4 * (metricCount - 1));
    }
}
