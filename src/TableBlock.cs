using System.Collections.Generic;

/// <summary>
/// The attachment point list of the glyph definition table: a coverage of glyphs and, for each
/// covered glyph in coverage order, the contour point indices where other glyphs attach.
/// </summary>
internal sealed class TableBlock : BinaryRecord
{
    private CmapTable2 coverage;

    private List<List<ushort>> points = new List<List<ushort>>();

    internal TableBlock(long baseOffset, long relativeOffset) : base(baseOffset, relativeOffset)
    {
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)offset);
        int coverageOffset = input.ReadUInt16();
        // The offsets of the point lists are relative to this table's start.
        List<ushort> pointOffsets = BinaryRecord.ReadUShortList(input);
        coverage = BinaryRecord.ReadRecord<CmapTable2>(new CmapTable2((long)offset, (long)coverageOffset), input);
        for (int i = 0; i < pointOffsets.Count; i++)
        {
            input.Seek((long)(offset + pointOffsets[i]));
            points.Add(BinaryRecord.ReadUShortList(input));
        }
    }
}
