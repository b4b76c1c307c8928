/// <summary>
/// The 'head' table of a TrueType font, as far as the glyph tables need it: the units per em,
/// which the hinting engine also takes as its pixels per em since it works on unscaled outlines,
/// and whether 'loca' stores 16-bit or 32-bit offsets.
/// </summary>
internal sealed class FontHeadTable : GlyphTableBase
{
    private ushort unitsPerEm;
    private short indexToLocFormat;
    private uint fontRevision;

    internal FontHeadTable(FontFace face, uint checksum, uint offset, uint length) : base(face, checksum, offset, length)
    {
    }

    /// <summary>
    /// The head of a font made in memory: the em square of 2048 units TrueType fonts customarily
    /// use, 32-bit 'loca' offsets and revision 1.0.
    /// </summary>
    internal FontHeadTable(FontFileInfo info, FontFile2 file) : base(info, file)
    {
        unitsPerEm = 2048;
        indexToLocFormat = 1;
        fontRevision = 0x10000u;
    }

    /// <summary>
    /// The font revision, a 16.16 fixed-point number.
    /// </summary>
    internal double Revision()
    {
        EnsureLoaded();
        return fontRevision / 65536d;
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
        input.Seek(GetOffset() + 4L);
        fontRevision = input.ReadUInt32();
        input.Seek(GetOffset() + 18L);
        unitsPerEm = input.ReadUShort();
        input.Seek(GetOffset() + 50L);
        indexToLocFormat = input.ReadShort();
    }

    /// <summary>
    /// A table read from a file is written as it stands there. A table made in memory is written
    /// whole (54 bytes) with its own values; the dates, bounds and style it does not keep are 0, the
    /// checksum adjustment is left for the file writer.
    /// </summary>
    internal override void Export(out byte[] data, out uint length, out uint checksum)
    {
        if (Source() != null)
        {
            base.Export(out data, out length, out checksum);
            return;
        }
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
        {
            using (BigEndianWriter2 writer = new BigEndianWriter2(stream, false))
            {
                writer.WriteUInt32(0x10000u);
                writer.WriteUInt32(fontRevision);
                writer.WriteUInt32(0u);
                writer.WriteUInt32(0x5F0F3CF5u);
                writer.WriteUInt16(0);
                writer.WriteUInt16(unitsPerEm);
                for (int i = 0; i < 16; i++)
                {
                    writer.WriteByte(0);
                }
                for (int i = 0; i < 4; i++)
                {
                    writer.Write((short)0);
                }
                writer.WriteUInt16(0);
                writer.WriteUInt16(0);
                writer.Write((short)2);
                writer.Write(indexToLocFormat);
                writer.Write((short)0);
                WriteBytes(writer, stream, out data, out length, out checksum);
            }
        }
    }
}
