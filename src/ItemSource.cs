using System.Collections.Generic;

/// <summary>
/// A mark attachment subtable (a mark to a base glyph, or a mark to a mark): after the format word,
/// the coverages of marks and of the glyphs they attach to, the number of mark classes, and the
/// offsets of the mark array and of the attaching glyphs' anchor array, all relative to this
/// subtable.
/// </summary>
internal sealed class ItemSource : ShapeElement
{
    private CmapTable2 markCoverage;

    private CmapTable2 baseCoverage;

    private int classCount;

    private readonly List<int> markClasses = new List<int>();

    private readonly List<HeaderRecord> markAnchors = new List<HeaderRecord>();

    private readonly List<HeaderRecord[]> baseAnchors = new List<HeaderRecord[]>();

    internal ItemSource(long offset, int kind) : base(offset, kind)
    {
    }

    public CmapTable2 GetMarkCoverage()
    {
        return markCoverage;
    }

    public CmapTable2 GetBaseCoverage()
    {
        return baseCoverage;
    }

    /// <summary>
    /// The class of the mark at markIndex in the mark coverage.
    /// </summary>
    public int GetMarkClass(int markIndex)
    {
        return markClasses[markIndex];
    }

    public HeaderRecord GetMarkAnchor(int markIndex)
    {
        return markAnchors[markIndex];
    }

    /// <summary>
    /// The anchor of the glyph at baseIndex in the base coverage for marks of markClass, or null
    /// when that glyph takes no mark of the class.
    /// </summary>
    public HeaderRecord GetBaseAnchor(int baseIndex, int markClass)
    {
        return baseAnchors[baseIndex][markClass];
    }

    internal override string Describe()
    {
        return GetType().Name;
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)(offset + 2u));
        int markCoverageOffset = input.ReadUInt16();
        int baseCoverageOffset = input.ReadUInt16();
        classCount = input.ReadUInt16();
        long markArray = offset + input.ReadUInt16();
        long baseArray = offset + input.ReadUInt16();
        markCoverage = BinaryRecord.ReadRecord<CmapTable2>(new CmapTable2((long)offset, (long)markCoverageOffset), input);
        baseCoverage = BinaryRecord.ReadRecord<CmapTable2>(new CmapTable2((long)offset, (long)baseCoverageOffset), input);

        // Mark records: a class and an anchor offset relative to the mark array.
        input.Seek(markArray);
        int markCount = input.ReadUInt16();
        List<int> markOffsets = new List<int>(markCount);
        for (int i = 0; i < markCount; i++)
        {
            markClasses.Add(input.ReadUInt16());
            markOffsets.Add(input.ReadUInt16());
        }
        foreach (int markOffset in markOffsets)
        {
            markAnchors.Add(BinaryRecord.ReadRecord<HeaderRecord>(new HeaderRecord(markArray + markOffset), input));
        }

        // Base records: one anchor offset per mark class, relative to the base array; 0 is none.
        input.Seek(baseArray);
        int baseCount = input.ReadUInt16();
        int[] baseOffsets = new int[baseCount * classCount];
        for (int i = 0; i < baseOffsets.Length; i++)
        {
            baseOffsets[i] = input.ReadUInt16();
        }
        for (int i = 0; i < baseCount; i++)
        {
            HeaderRecord[] anchors = new HeaderRecord[classCount];
            for (int j = 0; j < classCount; j++)
            {
                int anchorOffset = baseOffsets[i * classCount + j];
                if (anchorOffset != 0)
                {
                    anchors[j] = BinaryRecord.ReadRecord<HeaderRecord>(new HeaderRecord(baseArray + anchorOffset), input);
                }
            }
            baseAnchors.Add(anchors);
        }
    }
}
