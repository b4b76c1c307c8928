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

    /// <summary>
    /// The loca of a font made in memory, with no offsets yet.
    /// </summary>
    internal LocaOffsetTable(FontFileInfo info, FontFile2 file) : base(info, file)
    {
    }

    /// <summary>
    /// A table read from a file and not changed is written as it stands there; otherwise each
    /// offset is written in the form the font's 'head' gives, short offsets halved.
    /// </summary>
    internal override void Export(out byte[] data, out uint length, out uint checksum)
    {
        if (Source() != null && !IsModified())
        {
            base.Export(out data, out length, out checksum);
            return;
        }
        bool longOffsets = Font().Head().IndexToLocFormat() == 1;
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
        {
            using (BigEndianWriter2 writer = new BigEndianWriter2(stream, false))
            {
                GlyphOffsets offsets = Offsets();
                for (int i = 0; i < offsets.Count(); i++)
                {
                    if (longOffsets)
                    {
                        writer.WriteUInt32(offsets.Get(i));
                    }
                    else
                    {
                        writer.WriteUInt16((ushort)(offsets.Get(i) / 2u));
                    }
                }
                WriteBytes(writer, stream, out data, out length, out checksum);
            }
        }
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
            offsets.Add(longOffsets ? input.ReadUInt32() : (uint)input.ReadUShort() * 2u);
        }
    }
}
