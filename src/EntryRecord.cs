using System.Collections.Generic;

/// <summary>
/// A chained context subtable of format 2, matched by glyph classes: after the format word, the
/// coverage of first glyphs, the class tables of backtrack, input and lookahead glyphs, and one rule
/// set offset per input class (0 when the class has no rules), all relative to this subtable.
/// </summary>
internal sealed class EntryRecord : ShapeElement
{
    private CmapTable2 coverage;

    private DataBlock2 backtrackClasses;

    private DataBlock2 inputClasses;

    private DataBlock2 lookaheadClasses;

    private readonly List<ItemList> sets = new List<ItemList>();

    internal EntryRecord(long offset, int kind) : base(offset, kind)
    {
    }

    public CmapTable2 GetCoverage()
    {
        return coverage;
    }

    public DataBlock2 GetBacktrackClasses()
    {
        return backtrackClasses;
    }

    public DataBlock2 GetInputClasses()
    {
        return inputClasses;
    }

    public DataBlock2 GetLookaheadClasses()
    {
        return lookaheadClasses;
    }

    /// <summary>
    /// The rules for a first glyph of inputClass, or null when there are none.
    /// </summary>
    public ItemList GetRules(int inputClass)
    {
        if (inputClass < 0 || inputClass >= sets.Count)
        {
            return null;
        }
        return sets[inputClass];
    }

    internal override string Describe()
    {
        return GetType().Name;
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)(offset + 2u));
        int coverageOffset = input.ReadUInt16();
        int backtrackOffset = input.ReadUInt16();
        int inputOffset = input.ReadUInt16();
        int lookaheadOffset = input.ReadUInt16();
        List<ushort> setOffsets = BinaryRecord.ReadUShortList(input);
        coverage = BinaryRecord.ReadRecord<CmapTable2>(new CmapTable2((long)offset, (long)coverageOffset), input);
        // A class table that is absent (offset 0) puts every glyph in class 0.
        backtrackClasses = ReadClasses(backtrackOffset, input);
        inputClasses = ReadClasses(inputOffset, input);
        lookaheadClasses = ReadClasses(lookaheadOffset, input);
        foreach (ushort setOffset in setOffsets)
        {
            sets.Add(setOffset == 0 ? null : BinaryRecord.ReadRecord<ItemList>(new ItemList(offset + setOffset), input));
        }
    }

    private DataBlock2 ReadClasses(int classOffset, BinaryInput input)
    {
        if (classOffset == 0)
        {
            return new DataBlock2((long)offset);
        }
        return BinaryRecord.ReadRecord<DataBlock2>(new DataBlock2((long)offset, (long)classOffset), input);
    }
}
