/*
 * Reads a table whose 8-byte entries follow a 4-byte header and turns each entry into a
 * CmapSubtable. Each entry holds a 16-bit start, a 16-bit end and a 32-bit offset to a subtable.
 * RangeCache.Create reads the format number at an entry's offset and constructs the matching
 * subtable builder, which ReadRangeAt then builds. RangeEnumerator walks the entries in order,
 * testing each start/end pair with an optional IRangeFilter before building anything. FindRange
 * uses an ExactRangeFilter to return the first equal match, and Describe renders the header and
 * every entry that can be built.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;

internal sealed partial class FontConstants : ConnectionBase, ITableEnumerable<CmapSubtable>
{
    public static int SharedCount;

    /// <summary>
    /// The glyph id a cmap subtable gives a code it does not map: glyph 0, the .notdef glyph.
    /// </summary>
    public const int MissingGlyph = 0;

    private FontConstants(FontDataSource source, ByteSource bytes) : base(source, bytes) { }


    /// <summary>
    /// Reads the 16-bit value at byte 0; enumeration and Describe count entries with ReadEntryCount
    /// instead.
    /// </summary>
    public int ReadRangeCount()
    {
        return BinaryBuffer.ReadUInt16(0);
    }

    public int ReadEntryCount()
    {
        return BinaryBuffer.ReadUInt16(2);
    }

    /// <summary>
    /// Entries follow a 4-byte header and take 8 bytes each. Index 2 gives 4 + 2*8 = 20, so its
    /// start is at 20, its end at 22 and its 32-bit offset at 24.
    /// </summary>
    static int EntryOffset(int index)
    {
        return 4 + index * 8;
    }

    /// <summary>
    /// Filters compare this pair, so testing an entry needs no subtable to be built.
    /// </summary>
    public FontLoadOptions GetRange(int index)
    {
        return FontLoadOptions.Create(ReadStartGlyph(index), ReadEndGlyph(index));
    }

    public int ReadStartGlyph(int index)
    {
        return BinaryBuffer.ReadUInt16(EntryOffset(index));
    }

    public int ReadEndGlyph(int index)
    {
        return BinaryBuffer.ReadUInt16(2 + EntryOffset(index));
    }

    public int ReadValueOffset(int index)
    {
        return BinaryBuffer.ReadUInt32AsInt(4 + EntryOffset(index));
    }

    public EnumeratorBase<CmapSubtable> CreateEnumerator()
    {
        return new RangeEnumerator(this);
    }

    public EnumeratorBase<CmapSubtable> CreateFilteredEnumerator(IRangeFilter filter)
    {
        return new RangeEnumerator(this, filter);
    }

    public string Describe()
    {
        StringBuilder returnValue = new StringBuilder(DescribeHeader());
        returnValue.Append(StringTable.Lookup(-823328072));
        // The entry count is read again on each pass. An entry whose subtable cannot be built,
        // such as an unknown format that makes Create throw IOException, is left out of the text.
        for (int i = 0; i < ReadEntryCount(); i++)
        {
            CmapSubtable subtable;
            try
            {
                subtable = ReadRangeAt(i);
            }
            catch (IOException)
            {
                continue;
            }

            returnValue.Append(StringTable.Lookup(-823328084));
            returnValue.Append(string.Format(StringTable.Lookup(-823312539), ReadValueOffset(i)));
            returnValue.Append(StringTable.Lookup(-823328090));
            returnValue.Append(subtable);
            // Every entry but the last gets a separator, and the last closes the list with ']'.
            if (i < ReadEntryCount() - 1)
            {
                returnValue.Append(StringTable.Lookup(-823327912));
            }
            else
            {
                returnValue.Append(']');
            }
        }
        returnValue.Append(StringTable.Lookup(-823327918));
        return returnValue.ToString();
    }

    public CmapSubtable ReadRangeAt(int index)
    {
        // Each call constructs a new builder through RangeCache.Create, so the entry is parsed
        // again every time.
        return (CmapSubtable)RangeCache.Create(GetData(), index).Build();
    }

    public CmapSubtable FindRangeByBounds(int start, int end)
    {
        return this.FindRange(FontLoadOptions.Create(start, end));
    }

    /// <summary>
    /// Returns the first entry in table order whose pair equals range under FontLoadOptions.Equals,
    /// or null when none does.
    /// </summary>
    public CmapSubtable FindRange(FontLoadOptions range)
    {
        EnumeratorBase<CmapSubtable> enumerator = this.CreateFilteredEnumerator(new ExactRangeFilter(range));
        if (enumerator.MoveNext())
            return enumerator.Current;
        return null;
    }

    internal sealed partial class RangeCache : ConnectionBase.SessionBase
    {
        int count;
        Dictionary<FontLoadOptions, CmapSubtable.CmapSubtableBase> subtables;

        protected RangeCache(FontDataSource source, BigEndianWriter writer) : base(source, writer) { }

        protected RangeCache(FontDataSource source, ByteSource bytes) : base(source, bytes) { }

        /// <summary>
        /// The builder of the subtable listed at entry index of the cmap bytes, chosen by the
        /// format number at the entry's offset. Formats without a subtable class here are refused.
        /// </summary>
        internal static CmapSubtable.CmapSubtableBase Create(ByteSource data, int index)
        {
            // The subtable offset counts from the start of data, so the format number is read at
            // exactly that position.
            FontLoadOptions id = FontLoadOptions.Create(data.ReadUInt16(EntryOffset(index)), data.ReadUInt16(2 + EntryOffset(index)));
            int offset = data.ReadUInt32AsInt(4 + EntryOffset(index));
            switch ((CmapFormat)data.ReadUInt16(offset))
            {
                case CmapFormat.Format0:
                    return new Format0Encoding.Format0Subtable(data, offset, id);
                case CmapFormat.Format6:
                    return new CmapSubtable2.Format6Subtable(data, offset, id);
                case CmapFormat.Format8:
                    return new EntryTable2.EntryView(data, offset, id);
                case CmapFormat.Format10:
                    return new ChunkTable.ChunkEntry(data, offset, id);
                case CmapFormat.Format12:
                    return new Format12CmapSubtable.Format12Wrapper(data, offset, id);
                case CmapFormat.Format13:
                    return new EntryTable3.TableHeaderReader(data, offset, id);
                case CmapFormat.Format14:
                    return new CmapFormat14.CmapFormat14Wrapper(data, offset, id);
                default:
                    throw new IOException();
            }
        }
    }

    internal sealed partial class ExactRangeFilter : IRangeFilter
    {
        FontLoadOptions range;

        public ExactRangeFilter(FontLoadOptions range)
        {
            this.range = range;
        }

        public bool Accepts(FontLoadOptions range)
        {
            return this.range.Equals(range);
        }
    }

    sealed partial class RangeEnumerator : EnumeratorBase<CmapSubtable>
    {
        /// <summary>
        /// Position of the next entry to test; it starts at 0 and only grows.
        /// </summary>
        int index;
        IRangeFilter filter;
        FontConstants anchor;

        internal RangeEnumerator(FontConstants owner)
        {
            anchor = owner;
        }

        internal RangeEnumerator(FontConstants owner, IRangeFilter filter)
        {
            this.filter = filter;
            anchor = owner;
        }

        CmapSubtable current;

        /// <summary>
        /// Moves to the next subtable whose platform and encoding the filter accepts; without a
        /// filter every subtable is taken.
        /// </summary>
        public override bool MoveNext()
        {
            while (index < anchor.ReadEntryCount())
            {
                // index advances before the test, so a rejected entry is never retested and the
                // next call resumes after a match. Exceptions from ReadRangeAt are not caught here
                // and reach the caller.
                int entry = index++;
                if (filter == null || filter.Accepts(anchor.GetRange(entry)))
                {
                    current = anchor.ReadRangeAt(entry);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Null until MoveNext first returns true; after MoveNext returns false it still holds the
        /// last match.
        /// </summary>
        public override CmapSubtable GetCurrent()
        {
            return current;
        }
    }

    internal interface IRangeFilter
    {
        bool Accepts(FontLoadOptions range);
    }
}
