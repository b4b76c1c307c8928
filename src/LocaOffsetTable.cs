/// <summary>
/// The 'loca' table of a TrueType font: where each glyph starts in 'glyf', one offset more than
/// there are glyphs so that the last glyph ends at the last offset.
/// </summary>
internal class LocaOffsetTable : GlyphTableBase
{
    private readonly GlyphOffsets offsets = new GlyphOffsets();

    internal LocaOffsetTable(FontFace face, uint checksum, uint offset, uint length) : base(face, checksum, offset, length)
    {
    }

    internal virtual GlyphOffsets Offsets()
    {
        EnsureLoaded();
        return offsets;
    }

    /// <summary>
    /// Short offsets are stored halved. The count comes from 'maxp'.
    /// </summary>
    internal override void ReadBody(BinaryInput input)
    {
        base.ReadBody(input);
        bool longOffsets = Font().Head().IndexToLocFormat() == 1;
        int count = Font().Maxp().GetCount() + 1;
        input.Seek(GetOffset());
        for (int i = 0; i < count; i++)
        {
            offsets.Add(longOffsets ? input.plc() : (uint)input.ReadUShort() * 2u);
        }
    }
}
