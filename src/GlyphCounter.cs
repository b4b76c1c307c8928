/// <summary>
/// The 'maxp' table of a TrueType font, as far as the glyph tables need it: the number of glyphs.
/// </summary>
internal sealed class GlyphCounter : GlyphTableBase
{
    private ushort count;

    internal GlyphCounter(FontFace face, uint checksum, uint offset, uint length) : base(face, checksum, offset, length)
    {
    }

    /// <summary>
    /// The maxp of a font made in memory, with no glyphs yet.
    /// </summary>
    internal GlyphCounter(FontFileInfo info, FontFile2 file) : base(info, file)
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
        SetModified(true);
    }

    internal override void ReadBody(BinaryInput input)
    {
        base.ReadBody(input);
        input.Seek(GetOffset() + 4L);
        count = input.ReadUShort();
    }

    /// <summary>
    /// A table read from a file is written as it stands there, unless the count was changed. The
    /// table is then written as version 1.0 (32 bytes) with the count and the maxima it does not
    /// keep as 0.
    /// </summary>
    internal override void Export(out byte[] data, out uint length, out uint checksum)
    {
        if (Source() != null && !IsModified())
        {
            base.Export(out data, out length, out checksum);
            return;
        }
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
        {
            using (BigEndianWriter2 writer = new BigEndianWriter2(stream, false))
            {
                writer.WriteUInt32(0x10000u);
                writer.WriteUInt16(GetCount());
                for (int i = 0; i < 13; i++)
                {
                    writer.WriteUInt16(0);
                }
                WriteBytes(writer, stream, out data, out length, out checksum);
            }
        }
    }
}
