using System.Collections.Generic;

/// <summary>
/// The mark glyph sets of the glyph definition table: a format word, a count and one 32-bit offset
/// per set to the coverage that lists the set's glyphs, each relative to this table's start.
/// </summary>
internal sealed class MetaBlock : BinaryRecord
{
    private CmapTable2[] sets = new CmapTable2[0];

    internal MetaBlock(long baseOffset, long relativeOffset) : base(baseOffset, relativeOffset)
    {
    }

    /// <summary>
    /// One coverage per mark glyph set, at the set's index.
    /// </summary>
    public CmapTable2[] GetFontRefs()
    {
        return sets;
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)offset);
        // The format word is always 1.
        input.ReadUInt16();
        int count = input.ReadUInt16();
        List<long> offsets = new List<long>(count);
        for (int i = 0; i < count; i++)
        {
            offsets.Add((long)input.ReadUInt32());
        }
        // All offsets are read before any coverage, because reading one moves the input away.
        sets = new CmapTable2[count];
        for (int i = 0; i < count; i++)
        {
            sets[i] = BinaryRecord.ReadRecord<CmapTable2>(new CmapTable2((long)offset, offsets[i]), input);
        }
    }
}
