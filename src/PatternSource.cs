using System.Collections.Generic;

/// <summary>
/// A chained context rule of coverage format (format 3): coverage tables for the glyphs before the
/// input (nearest first), for the input glyphs and for the glyphs after them, then the nested
/// lookups to run at input positions. Coverage offsets count from the start of the rule.
/// </summary>
internal sealed class PatternSource : BinaryRecord
{
    private readonly List<CmapTable2> backtrack = new List<CmapTable2>();
    private readonly List<CmapTable2> input = new List<CmapTable2>();
    private readonly List<CmapTable2> lookahead = new List<CmapTable2>();
    private readonly List<Segment2> lookups = new List<Segment2>();

    internal PatternSource(long position) : base(position)
    {
    }

    /// <summary>
    /// The coverages of the input glyphs, in order.
    /// </summary>
    public List<CmapTable2> GetInputCoverages()
    {
        return input;
    }

    /// <summary>
    /// The coverages of the glyphs before the input, the nearest first.
    /// </summary>
    public List<CmapTable2> GetBacktrackCoverages()
    {
        return backtrack;
    }

    /// <summary>
    /// The coverages of the glyphs after the input, in order.
    /// </summary>
    public List<CmapTable2> GetLookaheadCoverages()
    {
        return lookahead;
    }

    /// <summary>
    /// The nested lookups: input position and lookup index.
    /// </summary>
    public Segment2[] GetLookupRecords()
    {
        return lookups.ToArray();
    }

    /// <summary>
    /// Reads from two bytes past the rule's offset (after the format number): the three coverage
    /// offset lists, then the lookup records.
    /// </summary>
    internal override void ReadBody(BinaryInput source)
    {
        source.Seek((long)(offset + 2u));
        List<ushort> backtrackOffsets = BinaryRecord.ReadUShortList(source);
        List<ushort> inputOffsets = BinaryRecord.ReadUShortList(source);
        List<ushort> lookaheadOffsets = BinaryRecord.ReadUShortList(source);
        int lookupCount = source.ReadUInt16();
        for (int i = 0; i < lookupCount; i++)
        {
            ushort position = source.ReadUInt16();
            ushort lookupIndex = source.ReadUInt16();
            lookups.Add(new Segment2(position, lookupIndex));
        }
        ReadCoverages(source, backtrackOffsets, backtrack);
        ReadCoverages(source, inputOffsets, input);
        ReadCoverages(source, lookaheadOffsets, lookahead);
    }

    private void ReadCoverages(BinaryInput source, List<ushort> offsets, List<CmapTable2> target)
    {
        foreach (ushort relative in offsets)
        {
            target.Add(BinaryRecord.ReadRecord<CmapTable2>(new CmapTable2((long)offset, (long)relative), source));
        }
    }
}
