using System.Collections.Generic;

/// <summary>
/// The 'hmtx' table of a TrueType font: an advance and left side bearing for each of the first
/// glyphs ('hhea' says how many), then only a bearing for each further glyph, which takes the
/// last advance.
/// </summary>
internal sealed class HorizontalMetrics : GlyphTableBase, IMetricsProvider
{
    private readonly RecordList records = new RecordList();
    private short[] bearings = new short[0];

    internal HorizontalMetrics(FontFace face, uint checksum, uint offset, uint length) : base(face, checksum, offset, length)
    {
    }

    /// <summary>
    /// The metrics of a font made in memory, with no glyphs yet.
    /// </summary>
    internal HorizontalMetrics(FontFileInfo info, FontFile2 file) : base(info, file)
    {
    }

    /// <summary>
    /// The advance of the glyph: its own record's, or the last record's for a glyph past the
    /// records.
    /// </summary>
    public ushort GetAdvance(int glyph)
    {
        EnsureLoaded();
        if (glyph >= 0 && glyph < records.Count())
        {
            return records.Get(glyph).Advance;
        }
        return LastAdvance();
    }

    /// <summary>
    /// A table read from a file and not changed is written as it stands there; otherwise the
    /// records and then the lone bearings are written.
    /// </summary>
    internal override void Export(out byte[] data, out uint length, out uint checksum)
    {
        if (Source() != null && !IsModified())
        {
            base.Export(out data, out length, out checksum);
            return;
        }
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
        {
            using (BigEndianWriter2 writer = new BigEndianWriter2(stream, false))
            {
                foreach (LocaRecord record in Records().Items())
                {
                    writer.WriteUInt16(record.Advance);
                    writer.Write(record.Bearing);
                }
                foreach (short bearing in Bearings())
                {
                    writer.Write(bearing);
                }
                WriteBytes(writer, stream, out data, out length, out checksum);
            }
        }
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
