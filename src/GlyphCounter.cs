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
    /// A table read from a file is written as it stands there, with the count patched in when it
    /// was changed, so the maxima the hinting programs rely on stay. A table made in memory is
    /// written as version 1.0 (32 bytes) with the count, two zones and the other maxima as 0.
    /// </summary>
    internal override void Export(out byte[] data, out uint length, out uint checksum)
    {
        byte[] original = null;
        if (Source() != null)
        {
            base.Export(out original, out length, out checksum);
            if (!IsModified())
            {
                data = original;
                return;
            }
        }
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
        {
            using (BigEndianWriter2 writer = new BigEndianWriter2(stream, false))
            {
                if (original != null && original.Length >= 6)
                {
                    byte[] patched = (byte[])original.Clone();
                    patched[4] = (byte)(GetCount() >> 8);
                    patched[5] = (byte)GetCount();
                    writer.Write(patched);
                }
                else
                {
                    writer.WriteUInt32(0x10000u);
                    writer.WriteUInt16(GetCount());
                    for (int i = 0; i < 13; i++)
                    {
                        // maxZones (the fifth maximum) is 2 for a font with twilight points.
                        writer.WriteUInt16((ushort)(i == 4 ? 2 : 0));
                    }
                }
                WriteBytes(writer, stream, out data, out length, out checksum);
            }
        }
    }
}
