/*
 * Reads a table made of one header record followed by subtables found through a list of offsets.
 * ReadBody must run before the accessors return anything; until then the subtable list is empty
 * and the header is null.
 */
using System.Collections.Generic;

internal sealed class IndexedTable2 : ShapeElement
{
    private CmapTable2 header;
    private List<LigatureSet> subtables = new List<LigatureSet>();

    internal IndexedTable2(long offset, int length) : base(offset, length)
    {
    }

    public CmapTable2 GetHeader()
    {
        return header;
    }

    public int GetEntryCount()
    {
        return subtables.Count;
    }

    public LigatureSet this[int index]
    {
        get
        {
            return subtables[index];
        }
    }

    public LigatureSet[] GetEntries()
    {
        return subtables.ToArray();
    }

    internal override string Describe()
    {
        return StringTable.Lookup(-823277037);
    }

    internal override void ReadBody(BinaryInput input)
    {
        // The body starts two bytes past the table offset; for example, offset 100 means reading
        // starts at 102. The code seeks only when the input is not already there.
        if (input.GetPosition() != (long)(offset + 2u))
        {
            input.Seek((long)(offset + 2u));
        }
        // Reads a 16-bit header length and then the offset list. It then reads the header record
        // at the table offset with that length, and finally each subtable at its listed offset
        // relative to the table, in list order.
        int headerLength = input.ReadUInt16();
        List<ushort> subtableOffsets = BinaryRecord.ReadUShortList(input);
        header = BinaryRecord.ReadRecord<CmapTable2>(new CmapTable2((long)offset, (long)headerLength), input);
        for (int index = 0; index < subtableOffsets.Count; index++)
        {
            subtables.Add(BinaryRecord.ReadRecord<LigatureSet>(new LigatureSet(offset, subtableOffsets[index]), input));
        }
    }
}
