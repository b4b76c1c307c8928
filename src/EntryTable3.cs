using System;

/// <summary>
///     Represents a segmented coverage mapping table, which is appropriate when some characters in the font
///     extend beyond the Basic Multilingual Plane
/// </summary>
internal sealed class EntryTable3 : CmapSubtable
{
    /// <summary>
    ///     Represents number of the font groupings.
    /// </summary>
    private int groupCount;

    /// <summary>
    ///     Initializes new instance of the <see cref="EntryTable3"/> class.
    /// </summary>
    /// <param name="dataStream">The data stream containing the source data.</param>
    /// <param name="index">
    ///     The <see cref="FontLoadOptions"/>
    ///     to be used for internal mapping.
    /// </param>
    protected EntryTable3(ByteSource dataStream, FontLoadOptions index)
        : base(dataStream, 12, index)
    {
        // The group count sits at byte 12 of the subtable, right after the 12-byte header passed
        // to the base.
        this.groupCount = BinaryBuffer.ReadUInt32AsInt(12);
    }

    /// <summary>
    ///     Gets the start character of specified font grouping.
    /// </summary>
    /// <param name="i">Index of font grouping.</param>
    /// <returns>Start character of specified font grouping.</returns>
    private int GetGroupStartChar(int i)
    {
        // Groups start at byte 16 and are 12 bytes each: start char, end char, start glyph. Group
        // 2 begins at 16 + 2 * 12 = 40.
        return BinaryBuffer.ReadUInt32AsInt(16 + (i * 12));
    }

    /// <summary>
    ///     Gets the end character of specified font grouping.
    /// </summary>
    /// <param name="i">Index of font grouping.</param>
    /// <returns>End character of specified font grouping.</returns>
    private int GetGroupEndChar(int i)
    {
        // End character is the second 4-byte field of a group.
        return BinaryBuffer.ReadUInt32AsInt(16 + (i * 12) + 4);
    }

    /// <summary>
    ///     Gets start glyph index of specified font grouping.
    /// </summary>
    /// <param name="i">Index of font grouping.</param>
    /// <returns>Start glyph index of specified font grouping.</returns>
    private int GetGroupStartGlyph(int i)
    {
        // Start glyph is the third 4-byte field of a group.
        return BinaryBuffer.ReadUInt32AsInt(16 + (i * 12) + 8);
    }

    /// <summary>
    ///     Gets a glyph index for the specified character code.
    /// </summary>
    /// <param name="character">The character code used for lookup.</param>
    /// <returns>The glyph id for the specified character code.</returns>
    public override int GetGlyph(int character)
    {
        // Searches groupCount records of 12 bytes from offset 16 for the character; -1 means no
        // group covers it.
        int groupIndex = BinaryBuffer.SearchRanges(16, 12, 20, 12, this.groupCount, character);
        // A miss yields FontConstants.MissingGlyph. A hit returns the group's start glyph without adding
        // the character's distance from the group start, so every character in a group maps to one
        // glyph.
        return (groupIndex == -1)
                   ? FontConstants.MissingGlyph
                   : this.GetGroupStartGlyph(groupIndex);
    }

    /// <summary>
    ///     Gets count of character mappings in the table.
    /// </summary>
    /// <returns> Count of character mappings in the table. </returns>
    public override int GetLanguage()
    {
        // The value read at byte 8 is taken as the mapping count; it is not derived from
        // groupCount.
        return BinaryBuffer.ReadUInt32AsInt(8);
    }

    /// <summary>
    ///     Gets enumerator for current table.
    /// </summary>
    /// <returns> Enumerator for the table. </returns>
    public override EnumeratorBase<int> CreateEnumerator()
    {
        return new EntryEnumerator(this);
    }

    /// <summary>
    /// Both constructors slice the stream from coverageOffset, with the length read 4 bytes past
    /// it, and tag the slice as format 13. A null stream passes null to the base.
    /// </summary>
    internal sealed class TableHeaderReader : CmapSubtable.CmapSubtableBase
    {
        /// <summary>
        ///     Initializes new instance of the <see cref="TableHeaderReader"/> class.
        /// </summary>
        /// <param name="dataStream">The data stream of the font collection.</param>
        /// <param name="coverageOffset">The position of the beginning of the table within the data stream.</param>
        /// <param name="index">The <see cref="FontLoadOptions"/> to be used for internal mapping.</param>
        internal TableHeaderReader(BigEndianWriter dataStream, int coverageOffset, FontLoadOptions index)
            : base(dataStream == null ? null : (BigEndianWriter)dataStream.Slice(coverageOffset, dataStream.ReadUInt32AsInt(coverageOffset + 4)), CmapFormat.Format13, index)
        {
        }

        /// <summary>
        ///     Initializes new instance of the <see cref="TableHeaderReader"/> class.
        /// </summary>
        /// <param name="dataStream">The data stream containing the source data.</param>
        /// <param name="coverageOffset">
        ///     The position of the begining of the
        ///     cmap table within the data stream.
        /// </param>
        /// <param name="index">
        ///     The <see cref="FontLoadOptions"/>
        ///     to be used for internal mapping.
        /// </param>
        internal TableHeaderReader(ByteSource dataStream, int coverageOffset, FontLoadOptions index)
            : base(dataStream == null ? null : (ByteSource)dataStream.Slice(coverageOffset, dataStream.ReadUInt32AsInt(coverageOffset + 4)), CmapFormat.Format13, index)
        {
        }

        protected override CmapSubtable CreateSubtable(ByteSource data)
        {
            return new EntryTable3(data, GetId());
        }
    }

    /// <summary>
    ///     Represents enumerator class for the <see cref="EntryTable3"/> class.
    /// </summary>
    private sealed class EntryEnumerator : EnumeratorBase<int>
    {
        /// <summary>
        ///     Index of the current font grouping.
        /// </summary>
        private int currentGroup;

        /// <summary>
        ///     End character of the current font grouping.
        /// </summary>
        private int groupEnd;

        /// <summary>
        ///     Order of the charcater range of the current font grouping.
        /// </summary>
        private bool rangeOrder;

        /// <summary>
        ///     Start character of the current font grouping.
        /// </summary>
        private int groupStart;

        /// <summary>
        ///     The source <see cref="EntryTable3"/> object.
        /// </summary>
        private EntryTable3 table;

        /// <summary>
        ///     Initializes new instance of the <see cref="EntryEnumerator"/> class.
        /// </summary>
        /// <param name="table">The source table.</param>
        public EntryEnumerator(EntryTable3 table)
        {
            // currentGroup is still zero here, so the enumerator starts at the first group. This
            // read assumes at least one group exists.
            this.table = table;
            this.groupStart = this.table.GetGroupStartChar(this.currentGroup);
            this.groupEnd = this.table.GetGroupEndChar(this.currentGroup);
            this.rangeOrder = true;
        }

        /// <summary>
        ///     rangeOrder marks the first character of the current grouping as not yet returned.
        /// </summary>
        public override bool MoveNext()
        {
            if (this.currentGroup >= this.table.groupCount)
            {
                return false;
            }
            if (this.rangeOrder)
            {
                this.rangeOrder = false;
                return true;
            }
            if (this.groupStart < this.groupEnd)
            {
                this.groupStart++;
                return true;
            }
            this.currentGroup++;
            if (this.currentGroup >= this.table.groupCount)
            {
                return false;
            }
            this.groupStart = this.table.GetGroupStartChar(this.currentGroup);
            this.groupEnd = this.table.GetGroupEndChar(this.currentGroup);
            return true;
        }

        public override int GetCurrent()
        {
            return this.groupStart;
        }
    }
}
