/// <summary>
/// The sfnt 'glyf' table: the outlines of all glyphs, each found by the offset and length that the
/// 'loca' table gives for it.
/// </summary>
internal sealed class GlyphDataTable : BinaryReaderBase
{
    internal GlyphDataTable(FontDataSource record, ByteSource data) : base(record, data)
    {
    }

    /// <summary>
    /// The glyph held in length bytes from offset: a simple outline, or a composite of other glyphs
    /// when its contour count is negative. A zero length gives an empty simple glyph.
    /// </summary>
    public Segment3 GetGlyph(int offset, int length)
    {
        return Segment3.Create(this, BinaryBuffer, offset, length);
    }
}
