using System.Collections.Generic;

/// <summary>
/// The 'hmtx' table of a TrueType font: an advance and left side bearing for each of the first
/// glyphs ('hhea' says how many), then only a bearing for each further glyph, which takes the
/// last advance.
/// </summary>
internal sealed class HorizontalMetrics : GlyphTableBase
{
    private readonly RecordList records = new RecordList();
    private short[] bearings = new short[0];

    internal HorizontalMetrics(FontFace face, uint checksum, uint offset, uint length) : base(face, checksum, offset, length)
    {
    }

    public RecordList Records()
    {
        EnsureLoaded();
        return records;
    }

    /// <summary>
    /// The bearings of the glyphs after the last full record.
    /// </summary>
    public short[] Bearings()
    {
        EnsureLoaded();
        return bearings;
    }

    /// <summary>
    /// The advance of the last full record, which the glyphs after it share; 0 without records.
    /// </summary>
    public ushort LastAdvance()
    {
        EnsureLoaded();
        if (records.Count() == 0)
        {
            return 0;
        }
        return records.Get(records.Count() - 1).Advance;
    }

    internal override void ReadBody(BinaryInput input)
    {
        base.ReadBody(input);
        int metricCount = Font().Hhea().MetricCount();
        int glyphCount = Font().Maxp().GetCount();
        input.Seek(GetOffset());
        for (int i = 0; i < metricCount; i++)
        {
            ushort advance = input.ReadUShort();
            short bearing = input.ReadShort();
            records.Add(new LocaRecord(advance, bearing));
        }
        int extra = glyphCount - metricCount;
        bearings = new short[extra > 0 ? extra : 0];
        for (int i = 0; i < bearings.Length; i++)
        {
            bearings[i] = input.ReadShort();
        }
    }

    /// <summary>
    /// The advance width and left side bearing of one glyph.
    /// </summary>
    internal sealed class LocaRecord
    {
        public ushort Advance;
        public short Bearing;

        public LocaRecord(ushort advance, short bearing)
        {
            Advance = advance;
            Bearing = bearing;
        }
    }

    internal sealed class RecordList
    {
        private readonly List<LocaRecord> items = new List<LocaRecord>();

        public int Count()
        {
            return items.Count;
        }

        public LocaRecord Get(int index)
        {
            return items[index];
        }

        public void Add(LocaRecord record)
        {
            items.Add(record);
        }

        /// <summary>
        /// The live list, so changes through it alter the records.
        /// </summary>
        public List<LocaRecord> Items()
        {
            return items;
        }
    }
}
