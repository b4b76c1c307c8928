/// <summary>Represents an OpenType character map subtable of format 12 with 32-bit character codes.</summary>
internal sealed class Format12CmapSubtable : CmapSubtable
{
    private int groupCount;
    /// <summary>
    /// The group count is read from byte 12 of the subtable, and the group records begin at byte
    /// 16.
    /// </summary>
    protected Format12CmapSubtable(ByteSource ab, FontLoadOptions bd) : base(ab, 12, bd)
    {
        groupCount = BinaryBuffer.ReadUInt32AsInt(12);
    }
    /// <summary>Start character code for the group with index iGroup.</summary>
    private int GetStartCharCode(int iGroup)
    {
        // Each group record is 12 bytes: start code, end code, then start glyph ID, each read as a
        // 32-bit integer.
        return BinaryBuffer.ReadUInt32AsInt((16 + iGroup * 12));
    }
    /// <summary>Last character code for the group with index iGroup.</summary>
    private int GetEndCharCode(int iGroup)
    {
        return BinaryBuffer.ReadUInt32AsInt((16 + iGroup * 12 + 4));
    }
    /// <summary>Glyph ID for first character in the group.</summary>
    private int GetStartGlyphId(int iGroup)
    {
        return BinaryBuffer.ReadUInt32AsInt((16 + iGroup * 12 + 8));
    }
    /// <summary>Map character code to glyph index.</summary>
    /// <remarks>Returns the missing glyph index if the character is not covered by this cmap.</remarks>
    public override int GetGlyph(int ch)
    {
        // Arguments are the first group offset, the record size, the offset of the end code used
        // as a search key, the record size again, the group count and the code sought; -1 means no
        // group covers the code.
        int num = BinaryBuffer.SearchRanges(16, 12, 20, 12, groupCount, ch);
        if (num == -1)
            return FontConstants.MissingGlyph;
        // The glyph index is an offset within the group; for example, start code 0x41 with start
        // glyph 10 maps 0x43 to 12.
        return GetStartGlyphId(num) + (ch - GetStartCharCode(num));
    }
    /// <summary>Gets the language field of this subtable.</summary>
    public override int GetLanguage()
    {
        return BinaryBuffer.ReadUInt32AsInt(8);
    }
    /// <summary>
    /// Get counted list of all character codes in this cmap.  In 32-bit format.
    /// </summary>
    public override EnumeratorBase<int> CreateEnumerator()
    {
        return new CodePointEnumerator(this);
    }

    /// <summary>
    /// Wraps a format 12 subtable read from a buffer.
    /// </summary>
    internal sealed class Format12Wrapper : CmapSubtable.CmapSubtableBase
    {
        /// <summary>
        /// The slice length is the 32-bit value at offset b + 4, so the slice covers only this
        /// subtable; a null source produces a null slice.
        /// </summary>
        internal Format12Wrapper(BigEndianWriter a, int b, FontLoadOptions g) : base(a == null ? null : (BigEndianWriter)a.Slice(b, a.ReadUInt32AsInt(b + 4)), CmapFormat.Format12, g)
        {
        }
        internal Format12Wrapper(ByteSource a, int b, FontLoadOptions g) : base(a == null ? null : (ByteSource)a.Slice(b, a.ReadUInt32AsInt(b + 4)), CmapFormat.Format12, g)
        {
        }
        protected override CmapSubtable CreateSubtable(ByteSource a)
        {
            return new Format12CmapSubtable(a, GetId());
        }
    }

    /// <summary>
    /// Enumerates the character codes of a format 12 subtable.
    /// </summary>
    private sealed class CodePointEnumerator : EnumeratorBase<int>
    {
        private int groupIndex;
        private int endCharCode;
        private bool hasCurrent;
        private int currentCharCode;

        private Format12CmapSubtable owner;

        /// <summary>
        /// Initializes a new instance starting at the first group.
        /// </summary>
        public CodePointEnumerator(Format12CmapSubtable a)
        {
            owner = a;
            // The enumerator opens on group 0 without checking the group count, so it reads the
            // first record even when the subtable has no groups.
            currentCharCode = owner.GetStartCharCode(groupIndex);
            endCharCode = owner.GetEndCharCode(groupIndex);
            hasCurrent = true;
        }

        /// <summary>
        /// hasCurrent marks the first code of the current group as not yet returned.
        /// </summary>
        public override bool MoveNext()
        {
            if (groupIndex >= owner.groupCount)
                return false;
            if (hasCurrent)
            {
                hasCurrent = false;
                return true;
            }
            if (currentCharCode < endCharCode)
            {
                currentCharCode++;
                return true;
            }
            groupIndex++;
            if (groupIndex >= owner.groupCount)
                return false;
            currentCharCode = owner.GetStartCharCode(groupIndex);
            endCharCode = owner.GetEndCharCode(groupIndex);
            return true;
        }

        public override int GetCurrent()
        {
            return currentCharCode;
        }
    }
}
