internal sealed class Format0Encoding : CmapSubtable
{
    protected Format0Encoding(ByteSource data, FontLoadOptions options) : base(data, 0, options)
    {
    }
    public override int GetGlyph(int code)
    {
        // Format 0 maps only codes 0 to 255, and codes outside that range get the fallback glyph.
        // The glyph id is a byte stored after a 6-byte header, so code 65 is read at offset 71.
        if (code < 0 || code > 255)
        {
            return FontConstants.fcr;
        }
        return ixi.ruu(code + 6);
    }
    public override int GetTableSize()
    {
        return ixi.mkz(4);
    }
    public override EnumeratorBase<int> CreateEnumerator()
    {
        return new Format0Encoding.Format0Enumerator();
    }
    internal sealed class Format0Subtable : CmapSubtable.CmapSubtableBase
    {
        /// <summary>
        /// The subtable is sliced to the length stored at offset+2.
        /// </summary>
        internal Format0Subtable(BigEndianWriter data, int offset, FontLoadOptions options) : base(data == null ? null : (BigEndianWriter)data.csw(offset, data.mkz(offset + 2)), CmapFormat.Format0, options)
        {
        }
        internal Format0Subtable(ByteSource data, int offset, FontLoadOptions options) : base(data == null ? null : (ByteSource)data.csw(offset, data.mkz(offset + 2)), CmapFormat.Format0, options)
        {
        }
    }
    internal sealed class Format0Enumerator : EnumeratorBase<int>
    {
        private int current;
        public Format0Enumerator()
        {
        }
        protected static int byteLimit = 255;
    }
}
