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

    /// <summary>
    /// The hhea of a font made in memory, with no metrics yet.
    /// </summary>
    internal GlyphLocaTable(FontFileInfo info, FontFile2 file) : base(info, file)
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
        SetModified(true);
    }

    internal override void ReadBody(BinaryInput input)
    {
        base.ReadBody(input);
        input.Seek(GetOffset() + 10L);
        advanceWidthMax = input.ReadUShort();
        input.Seek(GetOffset() + 34L);
        metricCount = input.ReadUShort();
    }

    /// <summary>
    /// A table read from a file is written as it stands there, with the metric count it has now.
    /// A table made in memory is written whole (36 bytes): version 1.0, the widest advance and the
    /// metric count, the other fields 0 but the caret slope, which is upright.
    /// </summary>
    internal override void Export(out byte[] data, out uint length, out uint checksum)
    {
        byte[] original = null;
        if (Source() != null)
        {
            base.Export(out original, out length, out checksum);
        }
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
        {
            using (BigEndianWriter2 writer = new BigEndianWriter2(stream, false))
            {
                if (original != null && original.Length >= 36)
                {
                    writer.Write(original, 34);
                }
                else
                {
                    writer.WriteUInt32(0x10000u);
                    writer.Write((short)0);
                    writer.Write((short)0);
                    writer.Write((short)0);
                    writer.WriteUInt16(DefaultAdvance());
                    writer.Write((short)0);
                    writer.Write((short)0);
                    writer.Write((short)0);
                    writer.Write((short)1);
                    writer.Write((short)0);
                    for (int i = 0; i < 6; i++)
                    {
                        writer.Write((short)0);
                    }
                }
                writer.WriteUInt16(MetricCount());
                if (original != null && original.Length > 36)
                {
                    for (int i = 36; i < original.Length; i++)
                    {
                        writer.WriteByte(original[i]);
                    }
                }
                WriteBytes(writer, stream, out data, out length, out checksum);
            }
        }
    }
}
