/// <summary>
/// The 'hhea' table of a TrueType font, as far as the glyph tables need it: the widest advance,
/// taken for a glyph the font has no metrics for, and the number of full metric records in
/// 'hmtx'.
/// </summary>
internal sealed class GlyphLocaTable : GlyphTableBase
{
    private ushort advanceWidthMax;
    private ushort metricCount;

    internal GlyphLocaTable(FontFace face, uint checksum, uint offset, uint length) : base(face, checksum, offset, length)
    {
    }

    public ushort DefaultAdvance()
    {
        EnsureLoaded();
        return advanceWidthMax;
    }

    public ushort MetricCount()
    {
        EnsureLoaded();
        return metricCount;
    }

    public void SetMetricCount(ushort value)
    {
        EnsureLoaded();
        metricCount = value;
    }

    internal override void ReadBody(BinaryInput input)
    {
        base.ReadBody(input);
        input.Seek(GetOffset() + 10L);
        advanceWidthMax = input.ReadUShort();
        input.Seek(GetOffset() + 34L);
        metricCount = input.ReadUShort();
    }
}
