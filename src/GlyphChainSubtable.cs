using System.Collections.Generic;

/// <summary>
/// A chained context subtable of glyph format (format 1): after the format word, the coverage of
/// first glyphs and one rule set offset per covered glyph, in coverage order, all relative to this
/// subtable. The rules list glyphs.
/// </summary>
internal sealed class GlyphChainSubtable : ShapeElement
{
    private CmapTable2 coverage;

    private readonly List<ItemList> sets = new List<ItemList>();

    internal GlyphChainSubtable(long offset, int kind) : base(offset, kind)
    {
    }

    public CmapTable2 GetCoverage()
    {
        return coverage;
    }

    /// <summary>
    /// The rules of the glyph at coverageIndex in the coverage.
    /// </summary>
    public ItemList GetRules(int coverageIndex)
    {
        return sets[coverageIndex];
    }

    internal override string Describe()
    {
        return GetType().Name;
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)(offset + 2u));
        int coverageOffset = input.ReadUInt16();
        List<ushort> setOffsets = BinaryRecord.ReadUShortList(input);
        coverage = BinaryRecord.ReadRecord<CmapTable2>(new CmapTable2((long)offset, (long)coverageOffset), input);
        foreach (ushort setOffset in setOffsets)
        {
            sets.Add(BinaryRecord.ReadRecord<ItemList>(new ItemList(offset + setOffset), input));
        }
    }
}
