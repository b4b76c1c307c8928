/// <summary>
/// The 'head' table of a TrueType font, as far as the glyph tables need it: the units per em,
/// which the hinting engine also takes as its pixels per em since it works on unscaled outlines,
/// and whether 'loca' stores 16-bit or 32-bit offsets.
/// </summary>
internal sealed class FontHeadTable : GlyphTableBase
{
    private ushort unitsPerEm;
    private short indexToLocFormat;

    internal FontHeadTable(FontFace face, uint checksum, uint offset, uint length) : base(face, checksum, offset, length)
    {
    }

    internal ushort UnitsPerEm()
    {
        EnsureLoaded();
        return unitsPerEm;
    }

    /// <summary>
    /// 0 for 16-bit offsets (stored halved), 1 for 32-bit offsets.
    /// </summary>
    internal short IndexToLocFormat()
    {
        EnsureLoaded();
        return indexToLocFormat;
    }

    internal override void ReadBody(BinaryInput input)
    {
        base.ReadBody(input);
        input.Seek(GetOffset() + 18L);
        unitsPerEm = input.ReadUShort();
        input.Seek(GetOffset() + 50L);
        indexToLocFormat = input.ReadShort();
    }
}
