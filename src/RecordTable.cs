/*
 * Directory of subtables read from one offset. ReadBody reads a count and a list of tag/offset
 * pairs, then reads one GlyphIndexTable per pair, each at its offset relative to the directory.
 * FindRecord and the indexer give access to the tables afterwards.
 */
using System;
using System.Collections.Generic;
using System.Resources;

internal sealed class RecordTable : BinaryRecord
{
    // Table Entries
    private List<GlyphIndexTable> tableEntries;

    internal RecordTable(long offset) :
        base(offset)
    {
        tableEntries = new List<GlyphIndexTable>();
    }

    #region Properties

    public int GetCount()
    {
        return this.tableEntries.Count;
    }

    [System.Runtime.CompilerServices.IndexerName("TableRecord")]
    public GlyphIndexTable this[int ndx]
    {
        get
        {
            return this.tableEntries[ndx];
        }
    }

    public GlyphIndexTable[] ToArray()
    {
        return this.tableEntries.ToArray();
    }

    #endregion

    /// <summary>
    /// The tag must be exactly four characters, or ArgumentException is thrown. Returns the first
    /// table whose name equals the tag, or null if none does.
    /// </summary>
    public GlyphIndexTable FindRecord(string tag)
    {
        if (tag.Length != 4)
            throw new ArgumentException(StringTable.Lookup(-823279165));
        foreach (GlyphIndexTable table in tableEntries)
        {
            if (table.RecordName().Equals(tag))
                return table;
        }
        return null;
    }

    #region Overriding of base class methods

    internal override void ReadBody(BinaryInput paramReader)
    {
        paramReader.crv(this.offset);
        ushort numTableEntries = paramReader.pli(); // Number of entries in table. 
       
        List<RecordTable.EntryRecord> tables = new List<RecordTable.EntryRecord>(numTableEntries);

        RecordTable.EntryRecord tableDescription;

        for (int i = 0; i < numTableEntries; i++)
        {
            tableDescription = new EntryRecord();
            tableDescription.Tag = paramReader.plj(4);
            tableDescription.Offset = paramReader.pli();
            tables.Add(tableDescription);
        }

        this.tableEntries.Capacity = numTableEntries;
        // All pairs are read before any table, and each table starts at the directory offset plus
        // its stored offset. A directory at 1000 with an entry offset of 24 gives a table at 1024.
        for (int i = 0; i < numTableEntries; i++)
        {
            this.tableEntries.Add(BinaryRecord.ReadRecord(new GlyphIndexTable(this.offset + tables[i].Offset, tables[i].Tag), paramReader));
        }
    }

    

    #endregion

    #region Private Types
    private sealed class EntryRecord
    {
        public ushort Offset;
        public string Tag = string.Empty;
    }
    #endregion
}
