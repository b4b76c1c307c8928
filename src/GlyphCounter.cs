/// <summary>
/// The 'maxp' table of a TrueType font, as far as the glyph tables need it: the number of glyphs.
/// </summary>
internal sealed class GlyphCounter : GlyphTableBase
{
    private ushort count;

    internal GlyphCounter(FontFace face, uint checksum, uint offset, uint length) : base(face, checksum, offset, length)
    {
    }

    public ushort GetCount()
    {
        EnsureLoaded();
        return count;
    }

    public void SetCount(ushort value)
    {
        EnsureLoaded();
        count = value;
    }

    internal override void ReadBody(BinaryInput input)
    {
        base.ReadBody(input);
        input.Seek(GetOffset() + 4L);
        count = input.ReadUShort();
    }
}
