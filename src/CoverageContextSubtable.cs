using System.Collections.Generic;

/// <summary>
/// A context subtable of coverage format (format 3): after the format word, the number of input
/// glyphs, the number of nested lookups, one coverage offset per input glyph (relative to this
/// subtable) and the nested lookups as (input position, lookup index) pairs.
/// </summary>
internal sealed class CoverageContextSubtable : ShapeElement
{
    private readonly List<CmapTable2> coverages = new List<CmapTable2>();

    private readonly List<Segment2> records = new List<Segment2>();

    internal CoverageContextSubtable(long offset, int kind) : base(offset, kind)
    {
    }

    /// <summary>
    /// The coverages of the input glyphs, in order.
    /// </summary>
    public List<CmapTable2> GetCoverages()
    {
        return coverages;
    }

    public Segment2[] GetRecords()
    {
        return records.ToArray();
    }

    internal override string Describe()
    {
        return GetType().Name;
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)(offset + 2u));
        int count = input.ReadUInt16();
        int lookupCount = input.ReadUInt16();
        List<ushort> coverageOffsets = new List<ushort>(count);
        for (int i = 0; i < count; i++)
        {
            coverageOffsets.Add(input.ReadUInt16());
        }
        for (int i = 0; i < lookupCount; i++)
        {
            ushort position = input.ReadUInt16();
            ushort lookupIndex = input.ReadUInt16();
            records.Add(new Segment2(position, lookupIndex));
        }
        foreach (ushort coverageOffset in coverageOffsets)
        {
            coverages.Add(BinaryRecord.ReadRecord<CmapTable2>(new CmapTable2((long)offset, (long)coverageOffset), input));
        }
    }
}
