/// <summary>
/// The maximum profile table. Version 0.5 (CFF outlines) holds only the glyph count; version 1.0
/// (TrueType outlines) adds the limits below, which a subset keeps as they were.
/// </summary>
internal sealed class MaxpTable : FontOptions
{
    internal int version;
    internal ushort numGlyphs;
    internal ushort[] limits;

    internal MaxpTable(FontReader reader)
    {
        version = reader.ReadInt32();
        numGlyphs = reader.ReadUInt16();
        limits = new ushort[version == 65536 ? 13 : 0];
        for (int i = 0; i < limits.Length; i++)
        {
            limits[i] = reader.ReadUInt16();
        }
    }

    internal override void WriteTo(FontWriter writer)
    {
        writer.WriteInt32(version);
        writer.WriteUInt16(numGlyphs);
        foreach (ushort limit in limits)
        {
            writer.WriteUInt16(limit);
        }
    }
}
