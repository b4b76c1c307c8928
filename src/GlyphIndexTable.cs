/*
 * Record holding a list of 16-bit glyph indices read from its offset. ReadBody replaces the empty
 * starting list, and Flags is set and read separately.
 */
using System;
using System.Collections.Generic;

internal sealed class GlyphIndexTable : NamedRecord
{
    private List<ushort> glyphs;

    private ushort format;

    private uint flags;

    internal GlyphIndexTable(long offset, string fontName) : base(offset, fontName)
    {
        glyphs = new List<ushort>();
    }

    public ushort Count()
    {
        // The ushort cast wraps counts above 65535.
        return (ushort)glyphs.Count;
    }

    [System.Runtime.CompilerServices.IndexerName("Glyphs")]
    public ushort this[int index] => glyphs[index];

    public ushort[] ToIndexArray()
    {
        return glyphs.ToArray();
    }

    internal uint Flags()
    {
        return flags;
    }

    internal void SetFlags(uint a)
    {
        flags = a;
    }

    internal override void ReadBody(BinaryInput dataReader)
    {
        // The offset is passed to crv before the format value and the list are read.
        dataReader.crv((long)offset);
        format = dataReader.pli();
        glyphs = BinaryRecord.ReadUShortList(dataReader);
    }
}
