using System.Collections.Generic;

/// <summary>
/// A context subtable of glyph format (1) or class format (2): after the format word, the coverage
/// of first glyphs, for format 2 the class table of input glyphs, then one rule set offset per
/// covered glyph (format 1) or per class (format 2, 0 when the class has no rules), all relative to
/// this subtable.
/// </summary>
internal sealed class ContextSubtable : ShapeElement
{
    private CmapTable2 coverage;

    private DataBlock2 classes;

    private readonly List<ContextRuleSet> sets = new List<ContextRuleSet>();

    internal ContextSubtable(long offset, int kind) : base(offset, kind)
    {
    }

    public CmapTable2 GetCoverage()
    {
        return coverage;
    }

    /// <summary>
    /// The class table of input glyphs; null for glyph rules.
    /// </summary>
    public DataBlock2 GetClasses()
    {
        return classes;
    }

    /// <summary>
    /// The rules at index (a coverage index or a class), or null when there are none.
    /// </summary>
    public ContextRuleSet GetRules(int index)
    {
        if (index < 0 || index >= sets.Count)
        {
            return null;
        }
        return sets[index];
    }

    internal override string Describe()
    {
        return GetType().Name;
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)(offset + 2u));
        int coverageOffset = input.ReadUInt16();
        int classOffset = kind == 2 ? input.ReadUInt16() : 0;
        List<ushort> setOffsets = BinaryRecord.ReadUShortList(input);
        coverage = BinaryRecord.ReadRecord<CmapTable2>(new CmapTable2((long)offset, (long)coverageOffset), input);
        if (kind == 2)
        {
            classes = BinaryRecord.ReadRecord<DataBlock2>(new DataBlock2((long)offset, (long)classOffset), input);
        }
        foreach (ushort setOffset in setOffsets)
        {
            sets.Add(setOffset == 0 ? null : BinaryRecord.ReadRecord<ContextRuleSet>(new ContextRuleSet(offset + setOffset), input));
        }
    }
}
