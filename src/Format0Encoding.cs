/// <summary>
/// Maps one-byte character codes to glyphs through a format 0 character map, whose glyph bytes
/// follow a six-byte header with the language word at byte 4. The nested subtable class cuts this
/// map out of a larger buffer and builds the encoding from it, and the nested enumerator yields the
/// codes 0 to 255 in order.
/// </summary>
internal sealed class Format0Encoding : CmapSubtable
{
    protected Format0Encoding(ByteSource data, FontLoadOptions options) : base(data, 0, options)
    {
    }
    public override int GetGlyph(int code)
    {
        // Only 256 codes have an entry, so any other code gets the missing glyph instead of a read
        // past the array.
        if (code < 0 || code > 255)
        {
            return FontConstants.MissingGlyph;
        }
        // Glyph bytes start after the three header words, so code 65 reads byte 71.
        return BinaryBuffer.ReadByte(code + 6);
    }
    public override int GetLanguage()
    {
        return BinaryBuffer.ReadUInt16(4);
    }
    public override EnumeratorBase<int> CreateEnumerator()
    {
        return new Format0Encoding.Format0Enumerator();
    }
    internal sealed class Format0Subtable : CmapSubtable.CmapSubtableBase
    {
        /// <summary>
        /// The slice length comes from the subtable's own length word at offset + 2.
        /// </summary>
        internal Format0Subtable(BigEndianWriter data, int offset, FontLoadOptions options) : base(data == null ? null : (BigEndianWriter)data.Slice(offset, data.ReadUInt16(offset + 2)), CmapFormat.Format0, options)
        {
        }
        internal Format0Subtable(ByteSource data, int offset, FontLoadOptions options) : base(data == null ? null : (ByteSource)data.Slice(offset, data.ReadUInt16(offset + 2)), CmapFormat.Format0, options)
        {
        }
        protected override CmapSubtable CreateSubtable(ByteSource data)
        {
            return new Format0Encoding(data, GetId());
        }
    }
    internal sealed class Format0Enumerator : EnumeratorBase<int>
    {
        private int current;
        public Format0Enumerator()
        {
        }
        /// <summary>
        /// Steps through every code a format 0 subtable maps, 0 to byteLimit.
        /// </summary>
        public override bool MoveNext()
        {
            // current runs one ahead of the code returned, so the last true step raises it to 256
            // and GetCurrent gives 255.
            if (current > byteLimit)
            {
                return false;
            }
            current++;
            return true;
        }
        public override int GetCurrent()
        {
            return current - 1;
        }
        protected static int byteLimit = 255;
    }
}
